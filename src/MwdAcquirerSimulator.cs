/*
 * Produces stand-alone test records for the given well, each stamped with the current time, random
 * inclination and azimuth in [0, 1), and a fixed tool face "20e".
 */
using ijw.Next.Log;
using ijw.DataAcquisition;

namespace Lorlatro.DataAcquisition.MWD;

public class MwdAcquirerSimulator : AcquirerSimulatorBase<MwdRealtimeRecord>
{
    readonly Random _r = new();
    public MwdAcquirerSimulator(string jTH, ILogger logger) : base(jTH, logger, 5000)
    {
    }

    public override string AcquirerName => "Sripe定向采集模拟器";

    public override string AcquirerDescription => "随机生成的定向数据";

    protected override MwdRealtimeRecord getNextRecord()
    {
        return new MwdRealtimeRecord(_jth, DateTime.Now, (decimal)(_r.NextDouble()),
            (decimal)(_r.NextDouble()), "20e");
    }
}
