/*
 * Runs the whole program or a shown FmMain to check the main window. It covers the saved window
 * width, the chosen language at start, the pass-file labels, refused malformed files, the interval
 * override and the start-time message. Settings are shared across tests, so tests that change the
 * culture set it back.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MITEVEX.SatelliteTracker;
using MITEVEX.SatelliteTracker.Properties;
using Xunit;
using static SatelliteTracker.Tests.Helpers;

namespace SatelliteTracker.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// This fixed pass date gives exact label texts. Ten years earlier (2020) it serves as a
        /// pass already over.
        /// </summary>
        static readonly DateTime Pass2030 = new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc);

        [Fact]
        public void StartOpensTheTitledWindowAndKeepsItsSize()
        {
            Settings.Default.ChosenCulture = "";
            Settings.Default.Form_Width = 820;
            // The width is read from settings at start, and the 840 set before closing is written
            // back when the window closes.
            RunProgram(fm => {
                Assert.EndsWith(" - v1.0.0", fm.Text);
                Assert.Equal(820, fm.Width);
                Assert.Equal("Connect", Field<Button>(fm, "BtnMountConnect").Text);
                Assert.Equal("Satellite file", Field<GroupBox>(fm, "GbFile").Text);
                fm.Width = 840;
            });
            Assert.Equal(840, Settings.Default.Form_Width);
        }

        [Fact]
        public void ChosenLanguageAppliesAtTheNextStart()
        {
            // The culture is applied only at start, so each language is checked in a fresh run of
            // the program.
            Settings.Default.ChosenCulture = "zh-Hans";
            RunProgram(fm => {
                Assert.Equal("连接", Field<Button>(fm, "BtnMountConnect").Text);
                Assert.Equal("卫星文件", Field<GroupBox>(fm, "GbFile").Text);
            });
            Settings.Default.ChosenCulture = "en-US";
            RunProgram(fm => Assert.Equal("Connect", Field<Button>(fm, "BtnMountConnect").Text));
            Settings.Default.ChosenCulture = "";
        }

        [Fact]
        public void OpeningAFileShowsItsPoints()
        {
            using (var fm = ShowMain())
            {
                LoadFile(fm, WriteSatFile(Pass2030, 3, 500));
                Assert.Equal("3", Field<Label>(fm, "LbPoints").Text);
                // Three points: RA runs 10 to 11 and Dec 20 to 20.5, and 0.5 degree is shown as
                // 30m. The end time is the start plus 2 × 500 ms.
                Assert.Equal("010d00m00s  020d00m00s", Field<Label>(fm, "LbLocFrom").Text);
                Assert.Equal("011d00m00s  020d30m00s", Field<Label>(fm, "LbLocTo").Text);
                Assert.Equal("2 Jan 2030 3:04:05.000", Field<Label>(fm, "LbStartTime").Text);
                Assert.Equal("2 Jan 2030 3:04:06.000", Field<Label>(fm, "LbEndTime").Text);
                Assert.Equal("500", Field<Label>(fm, "LbIntervalMs").Text);
            }
        }

        /// <summary>
        /// Each file breaks one rule: a first header cell of Date instead of Time, a row of 3
        /// columns, or only one point.
        /// </summary>
        [Theory]
        [InlineData("Date,Range,RA,Dec\n2030-01-02 3:04:05.000,0,1,2\n2030-01-02 3:04:06.000,0,1,2", "Expected a header row in file")]
        [InlineData("Time,Range,RA,Dec\n2030-01-02 3:04:05.000,1,2\n", "Expected 4 columns")]
        [InlineData("Time,Range,RA,Dec\n2030-01-02 3:04:05.000,0,1,2\n", "Expected at least two points")]
        public void MalformedFileIsRefused(string content, string message)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, content);
            Assert.Equal(message, Assert.Throws<FormatException>(() => SatFileLoader.Load(path)).Message);
        }

        [Fact]
        public void OverriddenIntervalChangesTheEndTime()
        {
            using (var fm = ShowMain())
            {
                var satFile = LoadFile(fm, WriteSatFile(Pass2030, 3, 500));
                Field<CheckBox>(fm, "CbOverrideInterval").Checked = true;
                Field<NumericUpDown>(fm, "NudOverrideIntervalMs").Value = 2000;
                // The override changes the loaded file itself. Three points 2000 ms apart end at
                // 3:04:05 + 4 s = 3:04:09.
                Assert.Equal(2000, satFile.IntervalMillisec);
                Assert.Equal("2 Jan 2030 3:04:09.000", Field<Label>(fm, "LbEndTime").Text);
                Assert.False(Field<Label>(fm, "LbIntervalMs").Visible);
                Field<OpenFileDialog>(fm, "OpenFileDialog").FileName = WriteSatFile(Pass2030, 4, 500);
                WithDialog<Form>(() => Click(fm, "BtnOpenFile"), dialog => dialog.AcceptButton.PerformClick());
                // The override stays ticked for the newly opened 4-point file, so it ends at
                // 3:04:05 + 3 × 2 s = 3:04:11.
                Assert.Equal("2 Jan 2030 3:04:11.000", Field<Label>(fm, "LbEndTime").Text);
            }
        }

        [Fact]
        public void TestStartTimeReplacesTheFilesTimes()
        {
            using (var fm = ShowMain())
            {
                var message = Field<Label>(fm, "LbStartTimeMessage");
                var useTestTime = Field<CheckBox>(fm, "CbUseTestStartEndTime");
                LoadFile(fm, WriteSatFile(DateTime.UtcNow.AddHours(1), 3, 500));
                useTestTime.Checked = true;
                Assert.Equal(Messages.UsingTestStartTrackingTime, message.Text);
                useTestTime.Checked = false;
                // The pass starts an hour from now and a few milliseconds have passed, so the
                // countdown reads 0:59 and some seconds.
                Assert.StartsWith("Tracking starts in 0:59:", message.Text);
                LoadFile(fm, WriteSatFile(Pass2030.AddYears(-10), 3, 500));
                Assert.Equal(Messages.DataExpired, message.Text);
            }
        }
    }
}
