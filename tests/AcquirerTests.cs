/*
 * Checks that each acquirer raises records. The simulators do so on their own at Start, and the
 * TCP and UDP acquirers do so once the test sends them data over loopback, after input they cannot
 * parse. Every test goes through first, which stops the acquirer even when an assertion fails, so
 * its socket is closed before the next test.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ijw.DataAcquisition;
using Xunit;

namespace Lorlatro.DataAcquisition.MWD.Tests;

public class AcquirerTests
{
    // Starts the acquirer, runs send, and hands back the first record it raises.
    static MwdRealtimeRecord first(AcquirerBase<MwdRealtimeRecord> acquirer, Action? send = null)
    {
        var records = new BlockingCollection<MwdRealtimeRecord>();
        acquirer.RecordAcquired += records.Add;
        acquirer.Start();
        try
        {
            // Send runs after Start because the TCP listener and the UDP socket are bound in
            // Start. The wait gives up after ten seconds and fails the test instead of hanging.
            send?.Invoke();
            Assert.True(records.TryTake(out var record, 10000));
            return record;
        }
        finally
        {
            acquirer.Stop();
        }
    }

    static int freePort()
    {
        // Port 0 lets the system pick a free port, and the listener is then stopped so the
        // acquirer can take that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    [Fact]
    public void SimulatorRaisesRandomRecordAtStart()
    {
        var record = first(new MwdAcquirerSimulator("W1", new ListLogger()));
        Assert.Equal(("W1", "20e"), (record.JTH, record.ToolFace));
        Assert.InRange(record.Inc!.Value, 0m, 1m);
        Assert.InRange(record.Azw!.Value, 0m, 1m);
    }

    [Fact]
    public void SQSimulatorRaisesOneChannelAtStart()
    {
        var record = first(new SQMwdAcquirerSimulator("W1", null));
        Assert.InRange(record.AtBitGamma!.Value, 50m, 600m);
        Assert.InRange(record.AtBitGammaDep!.Value, 0m, 2m);
        Assert.Null(record.Inc);
    }

    [Fact]
    public void ReliableAcquirerSkipsMalformedLineAndGoesOn()
    {
        var logger = new ListLogger();
        int port = freePort();
        var record = first(new MwdReliableAcquirer(IPAddress.Loopback, port, logger), () =>
        {
            using var client = new TcpClient("127.0.0.1", port);
            client.GetStream().Write(Encoding.UTF8.GetBytes(
                "garbage\nWellId:W1,Time:2024-03-15,Inc:12.5,Azw:200.1,TF:30m\n"));
        });
        Assert.Equal(("W1", new DateTime(2024, 3, 15), 12.5m, 200.1m, "30m"),
            (record.JTH, record.TIME, record.Inc, record.Azw, record.ToolFace));
        // The lines of one connection are handled in turn. So the garbage line is logged before
        // the good line's record is raised, and this count cannot race the wait.
        Assert.Single(logger.Lines);
    }

    [Fact]
    public void LorlatroAcquirerRaisesDatagramRecordWithItsJth()
    {
        // Binding a throwaway UDP client to port 0 finds a free port, which is released when the
        // probe is disposed.
        int port;
        using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            port = ((IPEndPoint)probe.Client.LocalEndPoint!).Port;
        // The well id OTHER is written into the block, but the parser never reads it back, so the
        // raised record is expected to carry W1.
        var sent = new MwdRealtimeRecord("OTHER", new DateTime(2024, 3, 15, 10, 15, 30)) { Inc = 12.5m };

        var record = first(new MwdLorlatroMessageAcquirer("W1", "127.0.0.1", port), () =>
        {
            using var sender = new UdpClient();
            foreach (string datagram in new[] { "junk", sent.ToWitsString() })
                sender.Send(Encoding.UTF8.GetBytes(datagram), new IPEndPoint(IPAddress.Loopback, port));
        });
        Assert.Equal(("W1", sent.TIME, 12.5m), (record.JTH, record.TIME, record.Inc));
    }
}
