/*
 * Hands the WITS message acquirer base a local endpoint and an MwdWitsStringParser built from the
 * same well id, config and logger.
 */
using ijw.Next.Log;
using Lorlatro.DataAcquisition.WitsMessages;

namespace Lorlatro.DataAcquisition.MWD;

public class MwdLorlatroMessageAcquirer : LorlatroWitsMessageAcquirerBase<MwdRealtimeRecord>
{
    public MwdLorlatroMessageAcquirer(string jth, string localIP, int localPort,
        WitsStringParserConfig? witsStringParserConfig = null, ILogger? logger = null)
        : base(jth, localIP, localPort, new MwdWitsStringParser(jth, witsStringParserConfig, logger), logger)
    {
    }
}
