/*
 * Checks the logging, listing-parsing and reply-code exception helpers directly, with no window
 * and no UI thread. The logger test wires a FileLogger into the static Logger and sets the static
 * level, so it changes state shared with any other code that uses Logger. The listing test feeds
 * DateTimeFormat2 whole listings and single lines, and it pins which line shapes give an entry, a
 * folder or null.
 */
using System;
using System.IO;
using App.Errors;
using App.Logging;
using Xunit;

namespace FileBrowser.Tests
{
    public class SupportCodeTests
    {
        [Fact]
        public void LoggerWritesToItsAppendersWhenTheLevelLetsTheMessageThrough()
        {
            string path = Path.GetTempFileName();
            FileLogger appender = new FileLogger(path);
            Logger.AddAppender(appender);
            Logger.Level = LogLevel.Warn;
            Logger log = Logger.GetLogger("ListingTest");

            log.Warn("reached the file");
            log.Debug("held back");
            // Closed before reading, so everything logged has reached the temp file.
            appender.Close();

            string text = File.ReadAllText(path);
            Assert.Contains("WARN [ListingTest] reached the file", text);
            Assert.DoesNotContain("held back", text);
        }

        [Fact]
        public void LevelNamesParseIgnoringCase()
        {
            Assert.Equal(LogLevelCode.Warn, LevelParser.ParseLevel("warn"));
            Assert.Equal(LogLevelCode.Info, LevelParser.ParseLevel("nonsense"));
            Assert.Same(LogLevel.Debug, LogLevel.Parse("Debug"));
            Assert.Null(LogLevel.Parse("nonsense"));
            Assert.True(LogLevel.All.IsAtLeast(LogLevel.Debug));
            Assert.False(LogLevel.Error.IsAtLeast(LogLevel.Warn));
        }

        [Fact]
        public void RollingFileAppenderRollsOverPastMaxFileSizeAndKeepsItsBackups()
        {
            string path = Path.GetTempFileName();
            // Each 600-character line alone is over the 1000 limit, so every size check finds the
            // file too large and rolls it over.
            RollingFileAppender appender = new RollingFileAppender(path, 1000);
            appender.MaxSizeRollBackups = 2;
            // A size check every nine lines of 600 characters: three rollovers
            for (int i = 1; i <= 30; i++)
                appender.Log(string.Format("{0,600}", i));
            appender.Close();

            // Each full file was moved to backup 1, the one before to backup 2, the oldest deleted
            Assert.Equal("10", File.ReadAllLines(path + ".2")[0].Trim());
            Assert.Equal("19", File.ReadAllLines(path + ".1")[0].Trim());
            Assert.Equal(new[] { "28", "29", "30" }, Array.ConvertAll(File.ReadAllLines(path), l => l.Trim()));
            Assert.False(File.Exists(path + ".3"));
        }

        [Fact]
        public void ListingLinesAreRecognisedAndParsedIntoEntries()
        {
            DateTimeFormat2 parser = new DateTimeFormat2();
            Assert.True(parser.IsValidFormat(new[] { "total 2", "owner 10 d t .Ňɋ͓ name;" }));
            Assert.False(parser.IsValidFormat(new[] { "owner 10 d t file name;" }));

            // Leading and repeated spaces are skipped, and the trailing semicolon is not part of
            // the name. The words day and time are not read as a date, so LastModified stays at
            // DateTime.MinValue.
            TimeEntry file = parser.Parse("  owner   1234 day time file readme.txt;");
            Assert.Equal("owner", file.Owner);
            Assert.Equal(1234, file.Size);
            Assert.Equal("readme.txt", file.Name);
            Assert.False(file.IsFolder);
            Assert.Equal(DateTime.MinValue, file.LastModified);

            // A line counts as a folder either through the token in place of file or by ending in
            // a period instead of a semicolon.
            Assert.True(parser.Parse("owner 0 day time .Ňɋ͓ games;").IsFolder);
            Assert.True(parser.Parse("owner 0 day time file saves.").IsFolder);

            // In the shorter form with the other token there is no size column, so the size stays
            // 0. Leaving out the name gives null.
            TimeEntry empty = parser.Parse("owner .Ŏɇ͌ nothing");
            Assert.Equal("nothing", empty.Name);
            Assert.Equal(0, empty.Size);
            Assert.Null(parser.Parse("owner .Ŏɇ͌"));

            // Too few columns, or only whitespace, give null instead of a partial entry.
            Assert.Null(parser.Parse("owner 10 day"));
            Assert.Null(parser.Parse("   "));
        }

        [Fact]
        public void ReplyCodeExceptionMessageCarriesTheCodeOnlyWhenThereIsOne()
        {
            Assert.Equal("Denied550(", new ReplyCodeException("Denied", 550).Message);
            Assert.Equal("Denied", new ReplyCodeException("Denied", "not a code").Message);
            // A reply string that is not a number leaves ReplyCode at -1 and keeps any code out of
            // the message.
            Assert.Equal(-1, new ReplyCodeException("Denied", "not a code").ReplyCode);
        }
    }
}
