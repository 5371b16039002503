// Stand-in for the ijw.DataParser library, which cannot be had here: only what this library calls.
using ijw.Next.Log;

namespace ijw.DataParser;

/// <summary>
/// Turns one raw piece of a feed into a record of the well jth, or null when it holds none.
/// </summary>
public abstract class RealtimeRawDataParserBase<TRaw, TRecord> where TRecord : class
{
    protected readonly string _jth;
    protected readonly ILogger? _logger;

    protected RealtimeRawDataParserBase(string jth, ILogger? logger = null)
    {
        _jth = jth;
        _logger = logger;
    }

    public TRecord? Parse(TRaw raw) => parse(raw);

    protected abstract TRecord? parse(TRaw raw);
}
