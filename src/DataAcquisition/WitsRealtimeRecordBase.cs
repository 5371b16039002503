using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace Lorlatro.DataAcquisition;

/// <summary>
/// The WITS output code that a record property is written under.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class WitsOutputCodeAttribute(string code) : Attribute
{
    public string Code { get; } = code;
}

public abstract class WitsRealtimeRecordBase<T> where T : WitsRealtimeRecordBase<T>
{
    const string NewLine = "\r\n";

    /// <summary>
    /// Property name to WITS output code, for every property of T that has a WitsOutputCode.
    /// </summary>
    public static readonly Dictionary<string, string> Name_Wits;

    static WitsRealtimeRecordBase()
    {
        Name_Wits = typeof(T).GetProperties()
            .Select(p => (p.Name, p.GetCustomAttribute<WitsOutputCodeAttribute>()?.Code))
            .Where(p => p.Code != null)
            .ToDictionary(p => p.Name, p => p.Code!);
        // T's static constructor may add codes of its own. Reading Name_Wits does not run it, so
        // run it here, or those codes would be missing until a T is first used.
        RuntimeHelpers.RunClassConstructor(typeof(T).TypeHandle);
    }

    protected WitsRealtimeRecordBase(string jth, DateTime? time)
    {
        JTH = jth;
        TIME = time;
    }

    public string JTH { get; }
    public DateTime? TIME { get; }

    /// <summary>
    /// Writes the record as a WITS block: "&amp;&amp;", a line of code and value for each field that
    /// is set, in code order (so JTH 0801 and TIME 0802 come first), then "!!". The time is written
    /// as yyMMddHHmmss.
    /// </summary>
    public string ToWitsString()
    {
        var sb = new StringBuilder("&&" + NewLine);
        foreach (var (name, code) in Name_Wits.OrderBy(kv => kv.Value, StringComparer.Ordinal))
        {
            object? value = typeof(T).GetProperty(name)?.GetValue(this);
            if (value != null)
                sb.Append(code).Append(value is DateTime time
                    ? time.ToString("yyMMddHHmmss", CultureInfo.InvariantCulture)
                    : Convert.ToString(value, CultureInfo.InvariantCulture)).Append(NewLine);
        }

        return sb.Append("!!").Append(NewLine).ToString();
    }
}
