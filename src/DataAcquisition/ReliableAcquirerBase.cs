using System.Net;
using System.Net.Sockets;
using ijw.DataAcquisition;
using ijw.Next.Log;

namespace Lorlatro.DataAcquisition;

/// <summary>
/// Listens on TCP; each connected client sends messages one a line, and each parsed record is
/// raised. A line that parse throws on is logged and skipped.
/// </summary>
public abstract class ReliableAcquirerBase<T> : AcquirerBase<T> where T : class
{
    readonly TcpListener _listener;

    /// <summary>
    /// Listens on every address.
    /// </summary>
    protected ReliableAcquirerBase(int localPort, ILogger? logger = null) : this(IPAddress.Any, localPort, logger)
    {
    }

    protected ReliableAcquirerBase(IPAddress localAddr, int localPort, ILogger? logger = null) : base(logger)
    {
        _listener = new TcpListener(localAddr, localPort);
    }

    public override void Start()
    {
        _listener.Start();
        _ = acceptAsync();
    }

    public override void Stop() => _listener.Stop();

    protected abstract T? parse(string msg);

    async Task acceptAsync()
    {
        try
        {
            while (true)
                _ = readAsync(await _listener.AcceptTcpClientAsync());
        }
        catch (Exception e) when (e is SocketException or ObjectDisposedException)
        {
            // Stop closed the listener.
        }
    }

    async Task readAsync(TcpClient client)
    {
        using (client)
        using (var reader = new StreamReader(client.GetStream()))
        {
            while (await reader.ReadLineAsync() is { } line)
            {
                try
                {
                    if (parse(line) is { } record)
                        onRecord(record);
                }
                catch (Exception e)
                {
                    _logger?.WriteTrace($"{AcquirerName}: skipped '{line}': {e.Message}");
                }
            }
        }
    }
}
