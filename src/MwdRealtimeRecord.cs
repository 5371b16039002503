/*
 * Holds one MWD reading for a well, with every value nullable so a record may carry only a few
 * fields. Attributes give each property a display name, a column index and an output code, and
 * ToolFace alone has no output code. The static constructor adds codes for the well id and time to
 * the inherited Name_Wits map.
 */
using ijw.Next;
using ijw.DataAcquisition;

namespace Lorlatro.DataAcquisition.MWD;

public class MwdRealtimeRecord: WitsRealtimeRecordBase<MwdRealtimeRecord>
{
    /// <summary>
    /// Sets inclination, azimuth and tool face, and leaves the depth and gamma properties null.
    /// </summary>
    public MwdRealtimeRecord(string jth, DateTime time, decimal inc, decimal azw, string toolface) : base(jth,time)
    {
        Inc = inc;
        Azw = azw;
        ToolFace = toolface;
    }

    /// <summary>
    /// Creates an empty record whose values are assigned afterwards. MwdWitsStringParser and
    /// SQMwdAcquirerSimulator build records this way, and the time may be null.
    /// </summary>
    public MwdRealtimeRecord(string jth, DateTime? time) : base(jth,time)
    {
    }

    [DataName("测斜深度")]
    [DataIndex(1)]
    [WitsOutputCode("0816")]
    public decimal? IncDep { get; set; }
    [DataIndex(2)]
    [WitsOutputCode("0817")]
    [DataName("井斜")] 
    public decimal? Inc { get; set; }
    [DataIndex(3)]
    [WitsOutputCode("0818")]
    [DataName("方位")]
    public decimal? Azw { get; set; }
    /// <summary>
    /// ToolFace is text rather than a number, so it can carry a suffix such as the 't'
    /// ApsRawStringParser appends for gravity tool face.
    /// </summary>
    [DataIndex(4)]
    [DataName("工具面")]
    public string? ToolFace { get; set; }
    [DataIndex(5)]
    [WitsOutputCode("0820")]
    [DataName("重力工具面")]
    public decimal? GravTF { get; set; }
    [DataName("磁性工具面")]
    [DataIndex(6)]
    [WitsOutputCode("0819")]
    public decimal? MagTF { get; set; }
    [DataName("伽马深度")]
    [DataIndex(7)]
    [WitsOutputCode("0809")]
    public decimal? GammaDep { get; set; }
    [DataName("自然Gamma")]
    [DataIndex(8)]
    [WitsOutputCode("0810")]
    public decimal? Gamma { get; set; }
    [DataName("上Gamma")]
    [DataIndex(9)]
    [WitsOutputCode("0811")]
    public decimal? TopGamma { get; set; }
    [DataName("下Gamma")]
    [DataIndex(10)]
    [WitsOutputCode("0812")]
    public decimal? BottomGamma { get; set; }
    [DataName("左Gamma")]
    [DataIndex(11)]
    [WitsOutputCode("0813")]
    public decimal? LeftGamma { get; set; }
    [DataName("右Gamma")]
    [DataIndex(12)]
    [WitsOutputCode("0814")]
    public decimal? RightGamma { get; set; }
    [DataName("aBGamma深度")]
    [DataIndex(13)]
    [WitsOutputCode("0803")]
    public decimal? AtBitGammaDep { get; set; }
    [DataName("aB自然Gamma")]
    [DataIndex(14)]
    [WitsOutputCode("0804")]
    public decimal? AtBitGamma { get; set; }
    [DataName("aB上Gamma")]
    [DataIndex(15)]
    [WitsOutputCode("0805")]
    public decimal? AtBitTopGamma { get; set; }
    [DataName("aB下Gamma")]
    [DataIndex(16)]
    [WitsOutputCode("0806")]
    public decimal? AtBitBottomGamma { get; set; }
    /// <summary>
    /// JTH and TIME are not properties with attributes, so their output codes are registered here,
    /// once, before the type is first used.
    /// </summary>
    static MwdRealtimeRecord()
    {
        Name_Wits.AddOrUpdate("JTH", "0801");
        Name_Wits.AddOrUpdate("TIME", "0802");
    }
}
