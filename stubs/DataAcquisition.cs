// Stand-in for the ijw.DataAcquisition library, which cannot be had here: only what this library calls.
using ijw.Next.Log;

namespace ijw.DataAcquisition;

[AttributeUsage(AttributeTargets.Property)]
public class DataNameAttribute(string name) : Attribute
{
    public string Name { get; } = name;
}

[AttributeUsage(AttributeTargets.Property)]
public class DataIndexAttribute(int index) : Attribute
{
    public int Index { get; } = index;
}

/// <summary>
/// What a host sees of every acquirer: its name and description, Start, Stop, and the records it raises.
/// </summary>
public abstract class AcquirerBase<T>(ILogger? logger)
{
    protected readonly ILogger? _logger = logger;

    public abstract string AcquirerName { get; }
    public virtual string AcquirerDescription => AcquirerName;

    public event Action<T>? RecordAcquired;

    public abstract void Start();
    public abstract void Stop();

    protected void onRecord(T record) => RecordAcquired?.Invoke(record);
}

/// <summary>
/// Raises a record at once on Start, then one every interval milliseconds until Stop.
/// </summary>
public abstract class AcquirerSimulatorBase<T>(string jth, ILogger? logger, int interval) : AcquirerBase<T>(logger)
{
    protected readonly string _jth = jth;
    Timer? _timer;

    public override void Start() => _timer = new Timer(_ => onRecord(getNextRecord()), null, 0, interval);

    public override void Stop() => _timer?.Dispose();

    protected abstract T getNextRecord();
}
