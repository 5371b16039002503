// Stand-in for the ijw.Next.Log library, which cannot be had here: only what this library calls.
namespace ijw.Next.Log;

/// <summary>
/// The host hands one in to every parser and acquirer.
/// </summary>
public interface ILogger
{
    void WriteTrace(string message);
}
