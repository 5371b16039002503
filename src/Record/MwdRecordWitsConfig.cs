/*
 * Obsolete static maps between field names and output codes, plus a newline literal.
 */
namespace Lorlatro.DataAcquisition.MWD.Record;

[Obsolete("此配置已经写入mwd记录类中的属性attribute")]
public class MwdRecordWitsConfig
{
    public static readonly Dictionary<string, string> Name_Wits;
    public static readonly Dictionary<string, string> Wits_Name;
    public static readonly string New_Line_Literal;


    static MwdRecordWitsConfig()
    {
        New_Line_Literal = "\r\n";
        // A collection initializer calls Add, so a duplicate name would throw when the type
        // initializes. AtBitLeftGamma and AtBitRightGamma have no matching property on
        // MwdRealtimeRecord.
        Name_Wits = new Dictionary<string, string>
        {
            { "JTH", "0801" },
            { "TIME", "0802" },

            { "AtBitGammaDep","0803" },
            { "AtBitGamma","0804" },
            { "AtBitTopGamma","0805" },
            { "AtBitBottomGamma","0806" },
            { "AtBitLeftGamma","0807" },
            { "AtBitRightGamma","0808" },
            // 伽马深度位置不是钻头位置
            { "GammaDep", "0809"},
            { "Gamma","0810" },
            { "TopGamma","0811" },
            { "BottomGamma","0812" },
            { "LeftGamma","0813" },
            { "RightGamma","0814" },

            { "IncDep", "0816" },
            { "Inc", "0817" },
            { "Azw", "0818" },
            { "MagTF", "0819" },
            { "GravTF", "0820" },
           
        };
        // The reverse map is built by iteration, so if two names shared a code, the later one
        // would win. All codes here are distinct, so every entry is kept.
        Wits_Name = new Dictionary<string, string>();
        foreach (var kv in Name_Wits)
        {
            Wits_Name[kv.Value] = kv.Key;
        }
    }
}
