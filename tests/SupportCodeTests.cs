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
        public void RollingFileAppenderRollsOverPastMaxFileSize()
        {
            string path = Path.GetTempFileName();
            RollingFileAppender appender = new RollingFileAppender(path, 1000);
            string line = new string('x', 600);
            for (int i = 0; i < 10; i++)
                appender.Log(line);
            appender.Close();

            // The full file was moved aside and a new one begun
            Assert.True(File.Exists(path + ","));
            Assert.True(new FileInfo(path + ",").Length > 1000);
            Assert.True(new FileInfo(path).Length < new FileInfo(path + ",").Length);
        }

        [Fact]
        public void ListingLinesAreRecognisedAndParsedIntoEntries()
        {
            DateTimeFormat2 parser = new DateTimeFormat2();
            Assert.True(parser.IsValidFormat(new[] { "total 2", "owner 10 d t .Ňɋ͓ name;" }));
            Assert.False(parser.IsValidFormat(new[] { "owner 10 d t file name;" }));

            TimeEntry file = parser.Parse("  owner   1234 day time file readme.txt;");
            Assert.Equal("owner", file.Owner);
            Assert.Equal(1234, file.Size);
            Assert.Equal("readme.txt", file.Name);
            Assert.False(file.IsFolder);
            Assert.Equal(DateTime.MinValue, file.LastModified);

            Assert.True(parser.Parse("owner 0 day time .Ňɋ͓ games;").IsFolder);
            Assert.True(parser.Parse("owner 0 day time file saves.").IsFolder);

            TimeEntry empty = parser.Parse("owner .Ŏɇ͌ nothing");
            Assert.Equal("nothing", empty.Name);
            Assert.Equal(0, empty.Size);

            Assert.Null(parser.Parse("owner 10 day"));
            Assert.Null(parser.Parse("   "));
        }

        [Fact]
        public void ReplyCodeExceptionMessageCarriesTheCodeOnlyWhenThereIsOne()
        {
            Assert.Equal("Denied550(", new ReplyCodeException("Denied", 550).Message);
            Assert.Equal("Denied", new ReplyCodeException("Denied", "not a code").Message);
            Assert.Equal(-1, new ReplyCodeException("Denied", "not a code").ReplyCode);
        }
    }
}
