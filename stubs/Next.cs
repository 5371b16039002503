// Stand-in for the ijw.Next helper library, which cannot be had here: only what this library calls.
using System.Globalization;

namespace ijw.Next;

public static class ObjectToBasicTypeExt
{
    /// <summary>
    /// Throws on text that is not a number.
    /// </summary>
    public static decimal ToDecimal(this object obj) => Convert.ToDecimal(obj, CultureInfo.InvariantCulture);

    public static decimal? ToDecimalNullable(this object? obj) =>
        decimal.TryParse(obj?.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : null;

    public static int? ToInt32Nullable(this object? obj) =>
        int.TryParse(obj?.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : null;
}

public static class DictionaryExt
{
    public static void AddOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue value) =>
        dict[key] = value;
}
