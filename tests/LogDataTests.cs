/*
 * Checks that LogData names its file in the given folder by date according to the mode and appends
 * to it. The two header lines are written only when the file is created. Each test works in a
 * fresh temporary folder from Ui.
 */
using System;
using System.IO;
using DalbeRia;
using Xunit;

namespace Tests
{
    public class LogDataTests
    {
        [Fact]
        public void NewFileGetsHeaderOnceAndLinesAppend()
        {
            using (Ui ui = new Ui())
            {
                using (LogData log = new LogData(0, ui.Dir))
                {
                    log.LogSw.WriteLine("first");
                }
                // The trailing backslash must lead to the same file as the plain folder, so this
                // instance appends instead of creating a new file.
                using (LogData log = new LogData(0, ui.Dir + "\\"))
                {
                    log.LogSw.WriteLine("second");
                }
                string[] lines = File.ReadAllLines(Path.Combine(ui.Dir, string.Format("DalbeRia{0:yyyy-MM-dd}.log", DateTime.Now)));
                // Two header lines plus one line from each instance make 4.
                Assert.Equal(4, lines.Length);
                Assert.StartsWith("日付", lines[0]);
                Assert.StartsWith("-----", lines[1]);
                Assert.Equal(new[] { "first", "second" }, new[] { lines[2], lines[3] });
            }
        }

        [Theory]
        [InlineData(1, "DalbeRia{0:yyyy-MM}.log")]
        [InlineData(2, "DalbeRia{0:yyyy}.log")]
        public void ModeNamesTheFile(int mode, string name)
        {
            using (Ui ui = new Ui())
            {
                // Mode 1 names the file by year and month, and mode 2 by year only. The folder
                // must hold that one file and nothing else.
                new LogData(mode, ui.Dir).Dispose();
                Assert.Equal(new[] { Path.Combine(ui.Dir, string.Format(name, DateTime.Now)) }, Directory.GetFiles(ui.Dir));
            }
        }
    }
}
