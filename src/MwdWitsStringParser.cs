/*
 * Supplies the WITS parser base with empty records for its well id and the given time, which the
 * base then fills.
 */
using ijw.Next.Log;

namespace Lorlatro.DataAcquisition.MWD;

public class MwdWitsStringParser : WitsStringParserBase<MwdRealtimeRecord>
{
    public MwdWitsStringParser(string jth, WitsStringParserConfig?witsConfig = null, ILogger? logger = null) : base(jth, witsConfig, logger)
    {
    }

    protected override MwdRealtimeRecord createRecord(DateTime? time)
    {
        return new MwdRealtimeRecord(_jth,time);
    }   
}
