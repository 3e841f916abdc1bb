/*
 * Tests that SimpleLogger writes lines to its file in call order, either bare or after a parseable
 * timestamp. Reads poll the file until the expected number of lines has appeared, and they open it
 * with shared read-write access so the logger can go on writing.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace ScientificComputing.Tests
{
    public class SimpleLoggerTests
    {
        private static string[] ReadLines(string file, int count)
        {
            // Polls up to 200 times at 20 ms, about four seconds, until count lines are there,
            // then returns whatever is present so the assertion shows the difference.
            for (int i = 0; i < 200; i++)
            {
                var lines = ReadShared(file);
                if (lines.Length >= count) return lines;
                Thread.Sleep(20);
            }
            return ReadShared(file);
        }

        // reads without locking the logger out of the file
        private static string[] ReadShared(string file)
        {
            using (var reader = new StreamReader(new FileStream(file, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void LinesReachTheFileInOrder_WithAndWithoutStamps()
        {
            string plain = Path.GetTempFileName();
            // With false there is no stamp, so each line is exactly the text logged.
            SimpleLogger.SimpleLogger.Init(plain, false);
            for (int i = 0; i < 50; i++) SimpleLogger.SimpleLogger.Log("line " + i);
            Assert.Equal(Enumerable.Range(0, 50).Select(i => "line " + i), ReadLines(plain, 50));

            string stamped = Path.GetTempFileName();
            // With true each line begins with a stamp, and a space separates it from the text.
            SimpleLogger.SimpleLogger.Init(stamped, true);
            SimpleLogger.SimpleLogger.Log("I am a moose.");
            var line = Assert.Single(ReadLines(stamped, 1));
            Assert.EndsWith(" I am a moose.", line);
            Assert.True(DateTime.TryParse(line.Substring(0, line.Length - " I am a moose.".Length), out _));
        }
    }
}
