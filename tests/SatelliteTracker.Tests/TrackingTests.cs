/*
 * Runs SatelliteTrackingTask.RunAsync against a StandIn with short generated satellite files,
 * checking status order, timing, cancellation and the error raised when the app stops answering.
 * It also checks TrackingTimeInfo's start and end rules and the form's Start/Stop state. Run
 * writes and loads a file of count points spaced intervalMs apart from firstUtc, blocks until the
 * task ends, and returns a Recorder of timestamped reports. Expected times are measured from
 * Now().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MITEVEX.SatelliteTracker;
using MITEVEX.SatelliteTracker.Properties;
using Xunit;
using static SatelliteTracker.Tests.Helpers;

namespace SatelliteTracker.Tests
{
    public class TrackingTests
    {
        /// <summary>Keeps each report with its time, as it is made.</summary>
        class Recorder : IProgress<TrackingProgress>
        {
            public readonly List<Tuple<DateTime, GeneralProgress>> Reports = new List<Tuple<DateTime, GeneralProgress>>();
            public Action<GeneralProgress> OnReport = gp => { };
            public void Report(TrackingProgress value)
            {
                if (value.Gp == null)
                    return;
                // Adds are locked against concurrent Report calls; FirstTime and Last read without
                // the lock and are used only after Run returns.
                lock (Reports)
                    Reports.Add(Tuple.Create(DateTime.UtcNow, value.Gp));
                OnReport(value.Gp);
            }
            /// <summary>
            /// Matches by prefix because countdown statuses carry text after the message; First
            /// throws if no report starts with the status.
            /// </summary>
            public DateTime FirstTime(string status) { return Reports.First(r => r.Item2.Status.StartsWith(status)).Item1; }
            public string Last { get { return Reports.Last().Item2.Status; } }
        }

        /// <summary>Now, to the millisecond, as the file's times are written.</summary>
        static DateTime Now()
        {
            var now = DateTime.UtcNow;
            // Drops the sub-millisecond ticks, so 12:00:04.1234567 becomes 12:00:04.123, and
            // expected text formatted with fff matches the file's point times exactly.
            return now.AddTicks(-(now.Ticks % TimeSpan.TicksPerMillisecond));
        }

        static SwMount Connected()
        {
            var mount = new SwMount { CommTimeoutMs = 600, CommRetries = 1 };
            mount.Connect("127.0.0.1");
            return mount;
        }

        static Recorder Run(SwMount mount, DateTime firstUtc, int count, int intervalMs, DateTime userAction, uint? testDelaySec = null,
            Action<GeneralProgress, CancellationTokenSource> onReport = null)
        {
            var satFile = SatFileLoader.Load(WriteSatFile(firstUtc, count, intervalMs));
            var recorder = new Recorder();
            using (var cancel = new CancellationTokenSource())
            {
                if (onReport != null)
                    recorder.OnReport = gp => onReport(gp, cancel);
                // GetAwaiter().GetResult() rethrows the task's exception unwrapped, so
                // Assert.Throws sees OperationCanceledException or TrackingTaskException rather
                // than an AggregateException.
                SatelliteTrackingTask.RunAsync(new TrackParameters {
                    Mount = mount,
                    SatFile = satFile,
                    TrackingTimeInfo = new TrackingTimeInfo {
                        FirstPointTime = satFile.UtcFirst,
                        LastPointTime = satFile.UtcLast,
                        UserActionTime = userAction,
                        TestStartTimeDelaySec = testDelaySec,
                    },
                }, cancel.Token, recorder).GetAwaiter().GetResult();
            }
            return recorder;
        }

        [Fact]
        public void RealPassIsSentCountedDownAndTracked()
        {
            using (var app = new StandIn())
            {
                var now = Now();
                // Three points 500 ms apart start 4 s ahead, so all of them are sent, and tracking
                // must first be reported 3.9 to 4.5 s after now.
                var run = Run(Connected(), now.AddSeconds(4), 3, 500, now);
                Assert.Contains("3 points from " + now.AddSeconds(4).ToString("yyyy-MM-dd HH:mm:ss.fff"), app.Output);
                var statuses = run.Reports.Select(r => r.Item2.Status).ToList();
                Assert.Equal(Messages.SendingDataToSynScanApp, statuses[0]);
                Assert.Contains(Messages.WaitingForMountToFinishReceivingData, statuses);
                Assert.Contains(statuses, s => s.StartsWith(Messages.WaitUntilTrackingTimeStarts));
                Assert.InRange((run.FirstTime(Messages.Tracking) - now).TotalSeconds, 3.9, 4.5);
                Assert.Equal(Messages.TrackingFinished, run.Last);
                Assert.Equal(1.0, run.Reports.Last().Item2.Percent);
            }
        }

        [Fact]
        public void PassUnderWaySendsOnlyThePointsAhead()
        {
            using (var app = new StandIn())
            {
                var now = Now();
                // Eleven points one second apart run from 5 s ago to 5 s ahead. Sending starts at
                // the action time plus 2 s, so the points at +2, +3, +4 and +5 s go out: 4 points.
                var run = Run(Connected(), now.AddSeconds(-5), 11, 1000, now);
                Assert.Contains("4 points from " + now.AddSeconds(2).ToString("yyyy-MM-dd HH:mm:ss.fff"), app.Output);
                Assert.InRange((run.FirstTime(Messages.Tracking) - now).TotalSeconds, 2, 3);
                Assert.Equal(Messages.TrackingFinished, run.Last);
            }
        }

        [Fact]
        public void TestRunSendsAllPointsAndStartsAfterTheDelay()
        {
            using (var app = new StandIn())
            {
                var now = Now();
                // A past file with a 3 s test delay: all 3 points keep their own times, tracking
                // starts 3 to 3.5 s after now, and it ends about 1 s later, since the points span
                // 2 × 500 ms.
                var run = Run(Connected(), new DateTime(2020, 5, 6, 7, 8, 9, DateTimeKind.Utc), 3, 500, now, testDelaySec: 3);
                Assert.Contains("TrailPointsTestRunCountDownSet: test run starts the track at", app.Output);
                Assert.Contains("3 points from 2020-05-06 07:08:09.000", app.Output);
                Assert.InRange((run.FirstTime(Messages.Tracking) - now).TotalSeconds, 3, 3.5);
                Assert.InRange((run.FirstTime(Messages.TrackingFinished) - now).TotalSeconds, 4, 4.5);
            }
        }

        [Fact]
        public void CancelDuringTheCountdownEndsTheRun()
        {
            var now = Now();
            // No mount is given; cancelling at the first recorded report must end the run with
            // OperationCanceledException.
            Assert.Throws<OperationCanceledException>(() => Run(null, now.AddMinutes(1), 3, 500, now,
                onReport: (gp, cancel) => cancel.Cancel()));
        }

        [Fact]
        public void AppThatStopsAnsweringEndsTheRunWithAnError()
        {
            using (var app = new StandIn())
            {
                var now = Now();
                var ex = Assert.Throws<TrackingTaskException>(() => Run(Connected(), now.AddMinutes(1), 3, 500, now,
                    onReport: (gp, cancel) => { if (gp.Percent == null) app.Stop(); }));
                Assert.Equal("Conversation Timeout", ex.Message);
            }
        }

        [Fact]
        public void StartAndEndTimesFollowTheMode()
        {
            var first = new DateTime(2030, 1, 1, 3, 0, 0, DateTimeKind.Utc);
            var info = new TrackingTimeInfo { FirstPointTime = first, LastPointTime = first.AddMinutes(10), UserActionTime = first.AddMinutes(-1) };
            Assert.True(info.IsValid);
            Assert.Equal(first, info.StartTime);
            Assert.Equal(first.AddMinutes(10), info.EndTime);

            info.UserActionTime = first.AddMinutes(5);
            // Acting mid-pass sends from the action time plus 2 s onward; acting after the last
            // point is invalid unless a test delay is set.
            Assert.Equal(first.AddMinutes(5).AddSeconds(2), info.FirstSendPointTime);

            info.UserActionTime = first.AddMinutes(11);
            Assert.False(info.IsValid);

            info.TestStartTimeDelaySec = 30;
            Assert.True(info.IsValid);
            Assert.Equal(first, info.FirstSendPointTime);
            // In test mode the whole file is sent and the track shifts: start is the action time
            // plus 30 s, 11:30 after the first point, and end adds the 10-minute span.
            Assert.Equal(first.AddMinutes(11).AddSeconds(30), info.StartTime);
            Assert.Equal(first.AddMinutes(21).AddSeconds(30), info.EndTime);
        }

        [Fact]
        public void CancelWhileTheMountReceivesStopsTheUploadAndRestoresTheControls()
        {
            // UseTestStartTime is shared and not reset by any constructor here, so the test sets
            // it itself.
            Settings.Default.UseTestStartTime = false;
            using (var app = new StandIn())
            using (var fm = ShowMain())
            {
                Click(fm, "BtnMountConnect");
                LoadFile(fm, WriteSatFile(DateTime.UtcNow.AddMinutes(1), 3, 500));
                var start = Field<Button>(fm, "BtnStartStop");
                var status = Field<Label>(fm, "LbStatus");
                start.PerformClick();
                // Stop is clicked only once the mount is receiving, so the cancel lands during the
                // upload.
                WaitFor(() => status.Text == Messages.WaitingForMountToFinishReceivingData);
                Assert.False(Field<GroupBox>(fm, "GbFile").Enabled);
                start.PerformClick();
                WaitFor(() => status.Text == Messages.Cancelled);
                Assert.Contains("StopTrackingTrailPoints: upload dropped", app.Output);
                Assert.Equal("Start", start.Text);
                Assert.True(Field<GroupBox>(fm, "GbFile").Enabled);
                Assert.True(start.Enabled);
            }
        }

        [Fact]
        public void StartNeedsAFileInTimeAndSomethingToDrive()
        {
            Settings.Default.UseTestStartTime = false;
            using (var app = new StandIn())
            using (var fm = ShowMain())
            {
                var start = Field<Button>(fm, "BtnStartStop");
                LoadFile(fm, WriteSatFile(DateTime.UtcNow.AddMinutes(1), 3, 500));
                Assert.False(start.Enabled);
                Click(fm, "BtnMountConnect");
                Assert.True(start.Enabled);
                LoadFile(fm, WriteSatFile(DateTime.UtcNow.AddMinutes(-1), 3, 500));
                // A file already past disables Start, until test start time is chosen, which
                // shifts the track to begin later.
                Assert.False(start.Enabled);
                Field<CheckBox>(fm, "CbUseTestStartEndTime").Checked = true;
                Assert.True(start.Enabled);
                start.PerformClick();
                // RefreshClockUI is called directly so that the delay control's state for the
                // running task is checked without waiting.
                Call(fm, "RefreshClockUI");
                Assert.False(Field<NumericUpDown>(fm, "NudTestStartTime_NowDelaySec").Enabled);
                start.PerformClick();
                WaitFor(() => Field<NumericUpDown>(fm, "NudTestStartTime_NowDelaySec").Enabled);
                Field<CheckBox>(fm, "CbUseTestStartEndTime").Checked = false;
            }
        }
    }
}
