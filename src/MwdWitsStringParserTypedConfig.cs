/*
 * Default input codes for each record field, each settable to override it. Some differ from the
 * output codes on MwdRealtimeRecord, for example Inc reads 0713 but writes 0817. The Inc, Azw,
 * MagTF and GravTF defaults match the row prefixes ApsRawStringParser uses.
 */
namespace Lorlatro.DataAcquisition.MWD;

public class MwdWitsStringParserTypedConfig:WitsStringParserTypedConfigBase<MwdWitsStringParserTypedConfig>
{
    public MwdWitsStringParserTypedConfig()
    {
        // DATE and TIME each hold two codes separated by ';'.
        DATE = "0805;0705";
        TIME="0806;0706";
    }
    public string IncDep { get; set; } = "0708";
    public string Inc { get; set; } = "0713";
    public string Azw { get; set; } = "0715";
    public string MagTF { get; set; } = "0716";
    public string GravTF { get; set; } = "0717";
    public string GammaDep { get; set; } = "0821";
    public string Gamma { get; set; } = "0824";
    public string TopGamma { get; set; } = "0850";
    public string BottomGamma { get; set; } = "0851";
    public string LeftGamma { get; set; } = "0852";
    public string RightGamma { get; set; } = "0853";
    public string AtBitGammaDep { get; set; } = "0813";
    public string AtBitGamma { get; set; } = "0918";
    public string AtBitTopGamma { get; set; } = "0815";
    public string AtBitBottomGamma { get; set; } = "0816";

}
