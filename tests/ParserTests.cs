/*
 * Tests the parsers and the WITS writer on fixed text blocks: APS and WITS input, the layout of
 * ToWitsString, the static code map and the legacy map's agreement with it, a typed config, and a
 * write-then-read round trip. ListLogger collects trace lines so a test can count how often
 * parsing failed.
 */
using System.Collections.Concurrent;
using System.Runtime.Loader;
using ijw.Next.Log;
using Lorlatro.DataAcquisition.MWD.Record;
using Xunit;

namespace Lorlatro.DataAcquisition.MWD.Tests;

class ListLogger : ILogger
{
    public readonly ConcurrentQueue<string> Lines = new();
    public void WriteTrace(string message) => Lines.Enqueue(message);
}

public class ParserTests
{
    const string Aps = "0705240315\r\n0706101530\r\n071312.5\r\n0715200.1\r\n071645\r\n071730\r\n";

    [Fact]
    public void ApsBlockGivesRecordAndMissingItemGivesNull()
    {
        var logger = new ListLogger();
        var parser = new ApsRawStringParser("W1", logger);

        var record = parser.Parse(Aps)!;
        Assert.Equal(("W1", new DateTime(2024, 3, 15, 10, 15, 30), 12.5m, 200.1m, "30t"),
            (record.JTH, record.TIME, record.Inc, record.Azw, record.ToolFace));
        Assert.Empty(logger.Lines);
        // Magnetic tool face, written bare, stands in when there is no gravity tool face.
        Assert.Equal("45", parser.Parse(Aps.Replace("071730\r\n", ""))!.ToolFace);

        // When the 0713 value is changed to -999.25, the parser returns no record at all. Because
        // the log was empty before, the one logged line belongs to this block.
        Assert.Null(parser.Parse(Aps.Replace("071312.5", "0713-999.25")));
        Assert.Single(logger.Lines);
    }

    [Fact]
    public void RecordIsWrittenAsWitsBlock()
    {
        var record = new MwdRealtimeRecord("W1", new DateTime(2024, 3, 15, 10, 15, 30), 12.5m, 200.1m, "30t")
            { IncDep = 1234.5m, AtBitGamma = 88m };

        // Codes are written in ordinal order, so 0804 comes before 0816. The time 2024-03-15
        // 10:15:30 becomes 240315101530, unset fields are left out, and the final empty string is
        // what follows the "\r\n" after "!!".
        Assert.Equal(["&&", "0801W1", "0802240315101530", "080488", "08161234.5", "081712.5", "0818200.1", "!!", ""],
            record.ToWitsString().Split("\r\n"));
    }

    [Fact]
    public void NameWitsHoldsJthAndTimeBeforeAnyRecordExists()
    {
        // A fresh copy of the library, in which no record has been created yet.
        var context = new AssemblyLoadContext(null, isCollectible: true);
        var assembly = context.LoadFromAssemblyPath(typeof(MwdRealtimeRecord).Assembly.Location);
        var baseType = assembly.GetType(typeof(WitsRealtimeRecordBase<>).FullName!)!
            .MakeGenericType(assembly.GetType(typeof(MwdRealtimeRecord).FullName!)!);
        // Reading the field runs the base static constructor in the fresh context. JTH and TIME
        // carry no WitsOutputCode in the base class, so finding their entries shows that the
        // record's own static constructor ran as well.
        var nameWits = (Dictionary<string, string>)baseType.GetField("Name_Wits")!.GetValue(null)!;

        Assert.Equal(("0801", "0802"), (nameWits["JTH"], nameWits["TIME"]));
        context.Unload();
    }

    [Fact]
    public void LegacyCodeMapAgreesWithRecord()
    {
        foreach (var (name, code) in MwdRecordWitsConfig.Name_Wits)
        {
            if (MwdRealtimeRecord.Name_Wits.TryGetValue(name, out var recordCode))
                Assert.Equal(code, recordCode);
            // The reverse map must send each code back to its name, so no two names in the legacy
            // map can share a code. Names the record does not know are allowed.
            Assert.Equal(name, MwdRecordWitsConfig.Wits_Name[code]);
        }
    }

    [Fact]
    public void TypedConfigReadsThirdPartyFeed()
    {
        const string block = "&&\r\n0705240315\r\n0706101530\r\n07081234.5\r\n071312.5\r\n0715200.1\r\n071645\r\n071730\r\n082488.8\r\n!!\r\n";

        // The date and time items are joined as 240315101530 and read as yyMMddHHmmss. The "&&"
        // and "!!" lines are too short to hold a code.
        var record = new MwdWitsStringParser("W1", new MwdWitsStringParserTypedConfig()).Parse(block)!;
        Assert.Equal(("W1", new DateTime(2024, 3, 15, 10, 15, 30), 1234.5m, 12.5m, 200.1m, 45m, 30m, 88.8m),
            (record.JTH, record.TIME, record.IncDep, record.Inc, record.Azw, record.MagTF, record.GravTF, record.Gamma));

        // A code set after construction is the one read.
        var changed = new MwdWitsStringParser("W1", new MwdWitsStringParserTypedConfig { Inc = "0714" })
            .Parse(block.Replace("0713", "0714"))!;
        Assert.Equal(12.5m, changed.Inc);
    }

    [Fact]
    public void WrittenRecordParsesBackWithNoConfig()
    {
        var written = new MwdRealtimeRecord("OTHER", new DateTime(2024, 3, 15, 10, 15, 30))
            { Inc = 12.5m, Azw = 200.1m, GammaDep = 30m, AtBitBottomGamma = 77.7m };

        // With no config, the parser reads the record's own output codes and skips 0801. So the
        // read record's block is expected to differ from the written one only in its well id.
        var read = new MwdWitsStringParser("W1").Parse(written.ToWitsString())!;
        Assert.Equal("W1", read.JTH);
        Assert.Equal(written.ToWitsString().Replace("0801OTHER", "0801W1"), read.ToWitsString());
    }

    [Fact]
    public void TextWithNoKnownCodeGivesNull()
    {
        var logger = new ListLogger();
        // "hello" is long enough to be taken as code "hell", but that code is not configured and
        // there is no date or time. So nothing is set, and the parser logs once.
        Assert.Null(new MwdWitsStringParser("W1", null, logger).Parse("&&\r\nhello\r\n!!\r\n"));
        Assert.Single(logger.Lines);
    }
}
