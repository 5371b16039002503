/*
 * Simulates a drilling run by emitting one reading per call for the given well. A depth that only
 * grows is shared across calls, and a tick counter picks which single value, together with its
 * depth field, the record carries. All other properties stay null.
 */
using ijw.Next;
using ijw.Next.Log;
using ijw.DataAcquisition;

namespace Lorlatro.DataAcquisition.MWD;

public class SQMwdAcquirerSimulator:AcquirerSimulatorBase<MwdRealtimeRecord>
{
    /// <summary>
    /// Grows by a random amount in [0, 2) per call and never decreases. For example, NextDouble 0.4
    /// adds 0.8.
    /// </summary>
    private decimal _currentDepth=0;
    readonly Random _r=new ();
    /// <summary>
    /// Persists between calls, and its value after the increment and reset selects the switch arm.
    /// </summary>
    int _tick = 0;
    public SQMwdAcquirerSimulator(string jTH, ILogger? logger): base(jTH, logger, 5000)
    {
    }

    public override string AcquirerName { get; } = "泰和MWD测试器";
    public override string AcquirerDescription { get; } = "泰和MWD测试, 包括随钻LWD数据";

    protected override MwdRealtimeRecord getNextRecord()
    {
        // Depth advances before the record is built, so even the first record has a depth above
        // zero.
        _currentDepth += _r.NextDouble().ToDecimal() * 2;
        _tick++;
        // _tick runs 1..16 and then resets to 0, giving a 17-tick cycle. Values 0, 1, 4, 7 and 13 fall
        // to the default arm, so at-bit gamma is emitted more often than the other readings.
        if (_tick > 16) _tick = 0;
        // Trace: the first call makes _tick 1, which gives at-bit gamma, and the second gives
        // inclination. The seventeenth call reaches 17, resets to 0 and falls to the default arm.
        // Inclination is in [0, 5), azimuth and tool faces are in [0, 1), and every gamma value is
        // in [50, 600).
        return _tick switch
        {
            2 => new MwdRealtimeRecord(_jth,DateTime.Now)
                {
                    IncDep=_currentDepth,
                    Inc = ((decimal)_r.NextDouble()) * 5
                },
            3 => new MwdRealtimeRecord(_jth,DateTime.Now)
                {
                    IncDep=_currentDepth,
                    Azw = ((decimal)_r.NextDouble())
                },
            5 => new MwdRealtimeRecord(_jth,DateTime.Now)
                {
                    IncDep=_currentDepth,
                    GravTF = ((decimal)_r.NextDouble())
                },
            6 => new MwdRealtimeRecord(_jth,DateTime.Now)
                {
                    IncDep=_currentDepth,
                    MagTF = ((decimal)_r.NextDouble())
                },
            8 => new MwdRealtimeRecord(_jth,DateTime.Now)
                {
                    GammaDep=_currentDepth,
                    Gamma = ((decimal)_r.NextDouble()) * 550 + 50
                },
            9 => new MwdRealtimeRecord(_jth,DateTime.Now)
                {
                    GammaDep=_currentDepth,
                    TopGamma = ((decimal)_r.NextDouble()) * 550 + 50
                },
            10 => new MwdRealtimeRecord(_jth,DateTime.Now)
                {
                    GammaDep=_currentDepth,
                    BottomGamma = ((decimal)_r.NextDouble()) * 550 + 50
                },
            11 => new MwdRealtimeRecord(_jth,DateTime.Now)
                {
                    GammaDep=_currentDepth,
                    LeftGamma = ((decimal)_r.NextDouble()) * 550 + 50
                },
            12 => new MwdRealtimeRecord(_jth,DateTime.Now)
                {
                    GammaDep=_currentDepth,
                    RightGamma = ((decimal)_r.NextDouble()) * 550 + 50
                },
            14 => new MwdRealtimeRecord(_jth,DateTime.Now)
                {
                    AtBitGammaDep=_currentDepth,
                    AtBitGamma =((decimal)_r.NextDouble()) * 550 + 50
                },
            15 => new MwdRealtimeRecord(_jth,DateTime.Now)
                {
                    AtBitGammaDep=_currentDepth,
                    AtBitTopGamma = ((decimal)_r.NextDouble()) * 550 + 50
                },
            16 => new MwdRealtimeRecord(_jth,DateTime.Now)
                {
                    AtBitGammaDep=_currentDepth,
                    AtBitBottomGamma = ((decimal)_r.NextDouble()) * 550 + 50
                },
            _ => new MwdRealtimeRecord(_jth,DateTime.Now)
                {
                    AtBitGammaDep=_currentDepth,
                    AtBitGamma = ((decimal)_r.NextDouble()) * 550 + 50
                }
        };
    }   
}
