/*
 * Turns one multi-line raw text block into an MwdRealtimeRecord. Each row is matched on its first
 * four characters and the rest of the row is its value. Four prefixes fill decimals through
 * checkNull, and two fill the date and time text that makeDateTime joins. A repeated prefix is
 * overwritten by the later row.
 */
using ijw.DataParser;
using ijw.Next;
using ijw.Next.Log;

namespace Lorlatro.DataAcquisition.MWD;

public class ApsRawStringParser : RealtimeRawDataParserBase<string, MwdRealtimeRecord>
{
    public ApsRawStringParser(string jth, ILogger? logger = null) : base(jth, logger)
    {
    }

    protected override MwdRealtimeRecord? parse(string rawString)
    {
        // 两个时间属性，date的要加入2000
        decimal? inc = null;
        decimal? azw = null;
        decimal? magTF = null;
        decimal? gravTF = null;
        string date = string.Empty;
        string time = string.Empty;
        // CRLF is folded to LF first, so both line endings split the same way and no row keeps a
        // trailing '\r'.
        string[] rows = rawString.Replace("\r\n", "\n").Split('\n');
        foreach (string row in rows)
        {
            if (row.StartsWith("0713"))
                inc = checkNull(row[4..].ToDecimalNullable());
            else if (row.StartsWith("0715"))
                azw = checkNull(row[4..].ToDecimalNullable());
            else if (row.StartsWith("0716"))
                magTF = checkNull(row[4..].ToDecimalNullable());
            else if (row.StartsWith("0717"))
                gravTF = checkNull(row[4..].ToDecimalNullable());
            else if (row.StartsWith("0705"))
                date = row[4..];
            else if (row.StartsWith("0706"))
                time = row[4..];
        }

        var d = makeDateTime(date, time);
        // Time, inclination, azimuth and at least one tool face are all required. If any is
        // missing, the record is logged and null is returned.
        if (d!=null &&azw!=null && inc!=null && (magTF !=null || gravTF!=null) )
        {
            // Gravity tool face wins when both are present and gets a 't' suffix. For example,
            // gravTF 12.5 gives "12.5t", while magTF 30 alone gives "30".
            string defineTF = gravTF != null ? $"{gravTF}t" : $"{magTF}";
            return new MwdRealtimeRecord(_jth, d.Value, inc.Value, azw.Value, defineTF);
        }

        _logger?.WriteTrace("has null: " + rawString);
        return null;
    }

    /// <summary>
    /// Example: date "240315" and time "081502" give 2024-03-15 08:15:02. Text shorter than six
    /// characters, such as the empty default when a row is absent, throws on slicing. Impossible
    /// values such as month 13 throw in the DateTime constructor, and both cases are caught and
    /// yield null.
    /// </summary>
    private static DateTime? makeDateTime(string date, string time)
    {
        try
        {
            int? year = 2000 + date[..2].ToInt32Nullable();
            int? month = date[2..4].ToInt32Nullable();
            int? day = date[4..6].ToInt32Nullable();
            int? hour = time[..2].ToInt32Nullable();
            int? minute = time[2..4].ToInt32Nullable();
            int? sec = time[4..6].ToInt32Nullable();
            if (year != null && month != null && day != null && hour != null && minute != null && sec != null)
            {
                return new DateTime(year.Value, month.Value, day.Value, hour.Value, minute.Value, sec.Value);
            }

            return null;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// A reading equal to -999.25 is treated as absent, so it fails the required-field check like a
    /// missing row.
    /// </summary>
    private static decimal? checkNull(decimal? a)
    {
        return a == -999.25m ? null : a;
    }
}
