using System;
using System.Threading;
using System.Threading.Tasks;

namespace MITEVEX.SatelliteTracker
{
    /// <summary>
    /// Timing of a tracking run, either a real pass or a test run started after a delay.
    /// </summary>
    internal struct TrackingTimeInfo
    {
        /// <summary>
        /// Time of the first point in the file; the mount is sent points from here in a test run,
        /// and from StartTime on a real pass.
        /// </summary>
        public DateTime FirstPointTime { get; set; }
        public DateTime LastPointTime { get; set; }
        public DateTime UserActionTime { get; set; }
        public uint? TestStartTimeDelaySec { get; set; }

        public bool IsTesting
        {
            get { return TestStartTimeDelaySec.HasValue; }
        }

        public bool IsValid
        {
            // A real pass is valid only if the user acts before its last point; a test run ignores
            // UserActionTime because it replays the whole path later.
            get { return FirstPointTime < LastPointTime && (IsTesting || UserActionTime < LastPointTime); }
        }

        public DateTime FirstSendPointTime
        {
            // A test run replays the file from its first point, while a real pass skips points
            // already in the past.
            get { return IsTesting ? FirstPointTime : StartTime; }
        }

        public DateTime StartTime
        {
            get
            {
                if (IsTesting)
                {
                    // Example: with a 30 second delay and a user action at 12:00:00, the test
                    // starts at 12:00:30 whatever the file's own times are.
                    return UserActionTime.AddSeconds(TestStartTimeDelaySec.Value);
                }
                // Joining a pass already in progress starts shortly after the user action.
                if (FirstPointTime < UserActionTime && UserActionTime < LastPointTime)
                {
                    return UserActionTime + TimeSpan.FromSeconds(2);
                }
                return FirstPointTime;
            }
        }

        public DateTime EndTime
        {
            // A test run keeps the file's duration but shifts it, so a pass from 03:00 to 03:10
            // started at 12:00:30 ends at 12:10:30.
            get { return IsTesting ? StartTime + (LastPointTime - FirstPointTime) : LastPointTime; }
        }
    }

    internal class GeneralProgress
    {
        public string Status;
        public double? Percent;

        public GeneralProgress(string status, double? percent)
        {
            Status = status;
            Percent = percent;
        }
    }

    internal struct TrackingProgress
    {
        public GeneralProgress Gp;
        public string CameraStatus;
        public string LogFilePath;

        public static implicit operator TrackingProgress(GeneralProgress gp)
        {
            return new TrackingProgress { Gp = gp };
        }
    }

    /// <summary>
    /// Indicates an error on satellite tracking task. Typically error messages are intended to be shown to users.
    /// </summary>
    public class TrackingTaskException : Exception
    {
        public TrackingTaskException() { }
        public TrackingTaskException(string message) : base(message) { }
        public TrackingTaskException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// This class defines the sequence of satellite tracking operations.
    /// </summary>
    internal static class SatelliteTrackingTask
    {
        public static async Task RunAsync(TrackParameters trackParam, CancellationToken cancellationToken, IProgress<TrackingProgress> progress)
        {
            // The blocking sequence runs on a pool thread so the UI thread stays free; its
            // exceptions reach the caller through the awaited task.
            await Task.Run(() => Run_Blocking(trackParam, cancellationToken, progress));
        }

        private static void Run_Blocking(TrackParameters trackParam, CancellationToken cancellationToken, IProgress<TrackingProgress> progress)
        {
            try
            {
                progress.Report(new TrackingProgress { CameraStatus = "" });  // Enable camera status display.

                var tmInfo = trackParam.TrackingTimeInfo;

                // Order of operations:
                // Send data to the mount.
                // Wait for countdown to start.
                // Camera thread (asynchronous operations):
                // Operate the camera at tracking start.
                // Main thread:
                // Countdown till end of tracking.

                // Send tracking data to the mount.
                if (trackParam.Mount != null)
                {
                    // Checked before any mount command, so a cancellation that arrives early
                    // leaves the mount untouched.
                    cancellationToken.ThrowIfCancellationRequested();
                    // Set start time to the mount.
                    if (tmInfo.IsTesting)
                    {
                        lock (trackParam.Mount)
                        {
                            // The mount's internal tick function for test run will call StartTrackingTrailPoints() at the time of start,
                            // so this needs to be called in a timely precise manner. However, as of October 2014, there is no SynchroSAT
                            // command that guarantees its execution on the mount started by a specific time. This method will be just
                            // called before TrackTrailPoints() in the hope of synchronous operation.
                            trackParam.Mount.TrailPointsTestRunCountDownSet((int)tmInfo.TestStartTimeDelaySec.Value * 1000 * 1000);
                        }
                    }
                    // Send data.
                    SendBulkData_Blocking(trackParam, cancellationToken, progress);  // Will cause exceptions: OperationCanceledException, TrackingTaskException
                }

                // Wait for countdown to start.
				CountDown_Blocking(Properties.Messages.WaitUntilTrackingTimeStarts, tmInfo.StartTime, tmInfo.StartTime.Subtract(DateTime.UtcNow), cancellationToken, progress);  // Returns if start time passed.

                // Camera thread (Asynchronous operations)

                // Cancellation source for WaitAsync
                var waitTokenSource = new CancellationTokenSource();  // Cancel() will be called in synchronous: finally { } clause.
                Task cameraTask = null;  // Assign value in synchronous: try { } clause.
                if (trackParam.Camera != null)
                {
                    string logFileFolder = string.Format(@"Tracking Log {0}\", tmInfo.StartTime.ToString("s").Replace(':', '_'));
                    progress.Report(new TrackingProgress { LogFilePath = string.Format(Properties.Messages.LogSavedTo, logFileFolder) });
                    // The folder path is relative and is created under the current working
                    // directory; its name comes from StartTime with ':' replaced, because ':' is
                    // not allowed in Windows folder names.
                    System.IO.Directory.CreateDirectory(logFileFolder);

                    // Operate the camera.
                    cameraTask = CameraSubTask.OperateCameraAsync(trackParam, logFileFolder, waitTokenSource.Token,
                        new Progress<string>((cameraStatus) => { progress.Report(new TrackingProgress { CameraStatus = cameraStatus }); }));
                }

                // Main thread

                try
                {
                    // Countdown till end of tracking.
                    // The percent is computed from the file's duration, so on a pass joined late
                    // the bar starts above zero.
                    CountDown_Blocking(Properties.Messages.Tracking, tmInfo.EndTime, tmInfo.LastPointTime - tmInfo.FirstPointTime, cancellationToken, progress);  // May cause OperationCanceledException
                }
                finally  // To cancel camera task if cancelled or failed.
                {
                    if (trackParam.Camera != null)
                    {
                        waitTokenSource.Cancel();
                        // Waiting here keeps camera logging from outliving the run, and a camera
                        // fault comes out as an AggregateException.
                        cameraTask.Wait();
                    }
                }

                // Done
                progress.Report(new GeneralProgress(Properties.Messages.TrackingFinished, 1.0));
            }
            catch (ZenvoLix.SSMConversation.ConversationException e)
            {
                // Mount and driver errors are rethrown as TrackingTaskException so the caller can
                // show their message to the user; other exceptions, including cancellation, pass
                // through unchanged.
                throw new TrackingTaskException(e.Message, e);  // Exceptions from SSM conversation.
            }
            catch (ASCOM.DriverException e)
            {
                throw new TrackingTaskException(e.Message, e);  // Exceptions from ASCOM DriverAccess.
            }
        }

        internal static void SendBulkData_Blocking(TrackParameters trackParam, CancellationToken cancellationToken, IProgress<TrackingProgress> progress)
        {
            // Send data.
            progress.Report(new GeneralProgress(Properties.Messages.SendingDataToSynScanApp, 0.0));
            try
            {
                // Every mount call is locked on the mount object, so these calls never interleave
                // with each other.
                lock (trackParam.Mount)
                {
                    trackParam.Mount.TrackTrailPoints(trackParam.SatFile, trackParam.TrackingTimeInfo.FirstSendPointTime);  // May cause ConversationException.
                }
            }
            catch (ZenvoLix.SSMConversation.ConversationException e)
            {
                throw new TrackingTaskException(e.Message, e);  // Exceptions from SSM conversation.
            }

            // Wait until the mount is ready to receive the details of TrackPoints
            progress.Report(new GeneralProgress(Properties.Messages.WaitingForMountToFinishReceivingData, null));  // Use ellipsis instead of percent display

            bool cancelled = false;
            try
            {
                while (true)  // Awaits SynScan App's get ready to receive TrackPoints continuous message.
                {
                    cancellationToken.ThrowIfCancellationRequested();
                   
                    TrackTrailPointsStatus status;
                    lock(trackParam.Mount) {
                        status = trackParam.Mount.TrackTrailPointsStatus;
                    }
                    if (status == TrackTrailPointsStatus.statusIdleLastCancelled)
                    {
                        cancelled = true;  // Mount responds that SynScanApp is cancelled.
                        break;
                    }
                    else if (status == TrackTrailPointsStatus.statusIdleLastSucceeded)
                    {
                        break;  // The mount is done.
                    }
                    else
                    {
                        // Polls every 2 seconds, and returns early when cancellation is signalled.
                        cancellationToken.WaitHandle.WaitOne(2000);
                        cancellationToken.ThrowIfCancellationRequested();
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Note: The mount will be stuck in ready to receive trackpoints mode, if app fails to call StopTrackingTrailPoints().
                // SynScanApp does not receive any commands while engaged with mount receiving trackpoints.
                lock(trackParam.Mount) {
                    // Without this stop call the mount stays waiting for trackpoints and the app
                    // accepts no further commands.
                    trackParam.Mount.StopTrackingTrailPoints();
                }
                throw;
            }

            if (cancelled)
            {
                // A cancellation made on the mount side is reported the same way as a user
                // cancellation.
                throw new OperationCanceledException();  // Pass on to the task.
            }
        }

        private static void CountDown_Blocking(string op, DateTime endTimeUtc, TimeSpan span, CancellationToken cancellationToken, IProgress<TrackingProgress> progress)
        {
            while (true)
            {
                TimeSpan tSpan = endTimeUtc.Subtract(DateTime.UtcNow);
                // Returns at once when the target time is already past, so no progress is reported
                // for it.
                if (tSpan.TotalMilliseconds <= 0)
                {
                    break;
                }
				// Example: with 60 s of span and 15 s left, this reports 0.75; the "h" format
				// drops whole days.
				progress.Report(new GeneralProgress(op + tSpan.ToString(@"h\:mm\:ss"), 1.0 - tSpan.TotalMilliseconds / span.TotalMilliseconds));
                cancellationToken.WaitHandle.WaitOne(300);
                cancellationToken.ThrowIfCancellationRequested();
            }
        }
    }
}
