using System.Net;
using System.Net.Sockets;
using System.Text;
using ijw.DataAcquisition;
using ijw.Next.Log;

namespace Lorlatro.DataAcquisition.WitsMessages;

/// <summary>
/// Receives UDP datagrams on localIP:localPort, each one WITS block, and raises the record that the
/// parser makes of it. A datagram that parses to null raises nothing.
/// </summary>
public abstract class LorlatroWitsMessageAcquirerBase<T> : AcquirerBase<T> where T : WitsRealtimeRecordBase<T>
{
    readonly IPEndPoint _endPoint;
    readonly WitsStringParserBase<T> _parser;
    UdpClient? _udp;

    protected LorlatroWitsMessageAcquirerBase(string jth, string localIP, int localPort, WitsStringParserBase<T> parser,
        ILogger? logger) : base(logger)
    {
        _endPoint = new IPEndPoint(IPAddress.Parse(localIP), localPort);
        _parser = parser;
        AcquirerDescription = $"WITS消息, 井 {jth}, {_endPoint}";
    }

    public override string AcquirerName => "Lorlatro WITS消息采集器";
    public override string AcquirerDescription { get; }

    public override void Start()
    {
        _udp = new UdpClient(_endPoint);
        _ = receiveAsync(_udp);
    }

    public override void Stop() => _udp?.Dispose();

    async Task receiveAsync(UdpClient udp)
    {
        try
        {
            while (true)
            {
                var datagram = await udp.ReceiveAsync();
                if (_parser.Parse(Encoding.UTF8.GetString(datagram.Buffer)) is { } record)
                    onRecord(record);
            }
        }
        catch (Exception e) when (e is SocketException or ObjectDisposedException)
        {
            // Stop closed the socket.
        }
    }
}
