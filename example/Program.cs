/*
 * Runs the library from the command line. "aps" and "wits" parse one block read from standard
 * input and print it once. The other commands build an acquirer, print each record it raises as
 * WITS until Enter is pressed, and then stop it.
 */
using ijw.DataAcquisition;
using ijw.Next.Log;
using Lorlatro.DataAcquisition.MWD;

// The host's part: create an acquirer or a parser, hand in a logger, and print each record as WITS.
const string jth = "W1";
var logger = new ConsoleLogger();
string command = args.FirstOrDefault() ?? "";

if (command is "aps" or "wits")
{
    string block = Console.In.ReadToEnd();
    MwdRealtimeRecord? record = command == "aps"
        ? new ApsRawStringParser(jth, logger).Parse(block)
        : new MwdWitsStringParser(jth, new MwdWitsStringParserTypedConfig(), logger).Parse(block);
    // Only the fallback text gets a newline added, because a WITS block already ends with one.
    Console.Write(record?.ToWitsString() ?? "nothing was parsed" + Environment.NewLine);
    return;
}

AcquirerBase<MwdRealtimeRecord> acquirer = command switch
{
    "simulator" => new MwdAcquirerSimulator(jth, logger),
    "sq" => new SQMwdAcquirerSimulator(jth, logger),
#pragma warning disable CS0618 // obsolete, but still offered to hosts
    "reliable" => new MwdReliableAcquirer(int.Parse(args[1]), logger),
#pragma warning restore CS0618
    "lorlatro" => new MwdLorlatroMessageAcquirer(jth, args[1], int.Parse(args[2]), logger: logger),
    _ => throw new ArgumentException("usage: simulator | sq | reliable PORT | lorlatro IP PORT | aps | wits")
};
// This handler is attached before Start because a simulator raises its first record as soon as it
// starts.
acquirer.RecordAcquired += record => Console.Write(record.ToWitsString());
acquirer.Start();
Console.WriteLine($"{acquirer.AcquirerName}: {acquirer.AcquirerDescription}; press Enter to stop");
Console.ReadLine();
acquirer.Stop();

class ConsoleLogger : ILogger
{
    /// <summary>
    /// Traces go to standard error, so standard output carries only records.
    /// </summary>
    public void WriteTrace(string message) => Console.Error.WriteLine(message);
}
