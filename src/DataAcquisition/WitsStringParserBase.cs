using System.Globalization;
using ijw.DataParser;
using ijw.Next;
using ijw.Next.Log;

namespace Lorlatro.DataAcquisition;

/// <summary>
/// Which WITS input codes carry each record property. Each entry may hold several codes separated
/// by ';', and the first one present in a block wins. DATE is read as yyMMdd and TIME as HHmmss; with
/// no DATE, TIME may hold both.
/// </summary>
public class WitsStringParserConfig
{
    public string? DATE { get; set; }
    public string? TIME { get; set; }

    /// <summary>
    /// Record property name to its input codes.
    /// </summary>
    public virtual IDictionary<string, string> Codes { get; } = new Dictionary<string, string>();
}

/// <summary>
/// A config whose codes are T's own string properties, each named after a record property.
/// </summary>
public abstract class WitsStringParserTypedConfigBase<T> : WitsStringParserConfig
    where T : WitsStringParserTypedConfigBase<T>
{
    // Read when asked, so that a code set after construction is the one used.
    public override IDictionary<string, string> Codes => typeof(T).GetProperties()
        .Where(p => p.DeclaringType == typeof(T))
        .Select(p => (p.Name, Codes: p.GetValue(this) as string))
        .Where(p => p.Codes != null)
        .ToDictionary(p => p.Name, p => p.Codes!);
}

public abstract class WitsStringParserBase<T> : RealtimeRawDataParserBase<string, T> where T : WitsRealtimeRecordBase<T>
{
    readonly WitsStringParserConfig _config;

    /// <summary>
    /// With no config the record's own output codes are read, the codes that ToWitsString writes.
    /// </summary>
    protected WitsStringParserBase(string jth, WitsStringParserConfig? witsConfig = null, ILogger? logger = null)
        : base(jth, logger)
    {
        _config = witsConfig ?? outputCodes();
    }

    static WitsStringParserConfig outputCodes()
    {
        var config = new WitsStringParserConfig { TIME = WitsRealtimeRecordBase<T>.Name_Wits["TIME"] };
        // The well id is the parser's own, so JTH is never read.
        foreach (var (name, code) in WitsRealtimeRecordBase<T>.Name_Wits)
            if (name is not ("JTH" or "TIME"))
                config.Codes[name] = code;
        return config;
    }

    protected override T? parse(string raw)
    {
        // Each line is a 4-digit code and its value; "&&" and "!!" are shorter and carry none.
        var values = new Dictionary<string, string>();
        foreach (string line in raw.Split('\n').Select(l => l.Trim()).Where(l => l.Length >= 4))
            values.TryAdd(line[..4], line[4..]);

        string? find(string? codes) => codes?.Split(';')
            .Select(c => values.GetValueOrDefault(c.Trim())).FirstOrDefault(v => v != null);

        string? date = find(_config.DATE), time = find(_config.TIME);
        var fields = _config.Codes.Select(kv => (property: typeof(T).GetProperty(kv.Key), value: find(kv.Value)))
            .Where(f => f.property != null && f.value != null).ToList();
        if (date == null && time == null && fields.Count == 0)
        {
            _logger?.WriteTrace("no configured WITS code: " + raw);
            return null;
        }

        var record = createRecord(DateTime.TryParseExact(date + time, "yyMMddHHmmss", CultureInfo.InvariantCulture,
            DateTimeStyles.None, out var t) ? t : null);
        foreach (var (property, value) in fields)
            property!.SetValue(record, property.PropertyType == typeof(string) ? value : value.ToDecimalNullable());
        return record;
    }

    protected abstract T createRecord(DateTime? time);
}
