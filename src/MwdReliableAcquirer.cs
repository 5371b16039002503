/*
 * Reads comma-separated "key:value" messages and builds a record from the WellId, Time, Inc, Azw
 * and TF entries. It is marked obsolete in favour of the WITS message acquirer.
 */
using System.Net;
using static ijw.Next.ObjectToBasicTypeExt;
using ijw.Next.Log;

namespace Lorlatro.DataAcquisition.MWD;

[Obsolete("Use MwdLorlatroMessageAcquirer instead.")]
public class MwdReliableAcquirer : ReliableAcquirerBase<MwdRealtimeRecord>
{
    public override string AcquirerName { get; } = "Sripe定向数据采集器";

    public MwdReliableAcquirer(int localPort, ILogger? logger = null) : base(localPort, logger)
    {
    }

    public MwdReliableAcquirer(IPAddress localAddr, int localPort, ILogger? logger = null) : base(localAddr, localPort,
        logger)
    {
    }

    protected override MwdRealtimeRecord? parse(string msg)
    {
        // Each call to pairs() splits the message again. Items that are not exactly one "key:value"
        // pair are dropped, so a value that itself contains ':' is dropped too.
        IEnumerable<(string key, string value)> pairs()
        {
            string[] split = msg.Split(',');
            foreach (string s in split)
            {
                string[] keyValue = s.Split(':');
                if (keyValue.Length == 2)
                    yield return (keyValue[0], keyValue[1]);
            }
        }

        // Keys must match exactly and are not trimmed, so " Inc" will not match "Inc". A missing
        // key makes First throw InvalidOperationException, and an unparseable time or number
        // throws too. None of these return null; the exception reaches the caller.
        string jth = pairs().First(kv => kv.key == "WellId").value.Trim();
        string datestr = pairs().First(kv => kv.key == "Time").value.Trim();
        DateTime time = DateTime.Parse(datestr);
        decimal inc = pairs().First(kv => kv.key == "Inc").value.Trim().ToDecimal();
        decimal azw = pairs().First(kv => kv.key == "Azw").value.Trim().ToDecimal();
        string toolface = pairs().First(kv => kv.key == "TF").value.Trim();
        return new MwdRealtimeRecord(jth, time, inc, azw, toolface);
    }
}
