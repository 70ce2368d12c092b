/*
 * Drives a telescope mount and an optional ASCOM camera along the sky positions of a loaded
 * satellite file, and keeps the window in step with their state. The fields mount, driverCamera,
 * satFile, lastMountClockReading and userActionTimeUtc are the shared state: click handlers change
 * them, then call RefreshUI, which recomputes labels and enabled flags from them. RefreshClockUI
 * is the lighter part, run on every tick of the 150 ms UI timer to update the extrapolated mount
 * clock and the start/stop availability. Starting hands everything to
 * SatelliteTrackingTask.RunAsync, and userActionTimeUtc stays non-null exactly while that task
 * runs, which is what IsRunningTask reports.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using MITEVEX.SatelliteTracker.Properties;
using System.Globalization;
using ASCOM.DriverAccess;
using System.Net.Sockets;
using System.Reflection;

namespace MITEVEX.SatelliteTracker {
    public partial class FmMain : Form {
        SwMount mount;
        Camera driverCamera;
        SatFile satFile;
        /// <summary>
        /// Set when tracking starts and cleared when it ends, so a non-null value means a task is
        /// running; in test mode it is also the fixed user action time that RefreshClockUI feeds
        /// into the start and end times.
        /// </summary>
        DateTime? userActionTimeUtc;

        /// <summary>
        /// Holds the mount time together with the local UTC time it was read at, so the displayed
        /// clock can be advanced without asking the mount again; null shows "---".
        /// </summary>
        MountClockReading? lastMountClockReading;

        public FmMain() {
#pragma warning disable CS0618 // Type or member is obsolete
            InitializeComponent();
            Icon = Resources.Icon;

            LbStatus.Text = "";
            LbCameraStatus.Text = "";
            LbLogFilePath.Text = "";

            this.mount = new SwMount() {
                CommTimeoutMs = Properties.Settings.Default.CommTimeoutMs,
                CommRetries = (uint)Properties.Settings.Default.CommRetries
            };
            // Any later change to any setting copies the timeout and retry values again, so edits
            // made in the mount settings dialog reach the already created mount object.
            Settings.Default.PropertyChanged += (s, e) => {
                this.mount.CommTimeoutMs = Properties.Settings.Default.CommTimeoutMs;
                this.mount.CommRetries = (uint)Properties.Settings.Default.CommRetries;
            };

            this.Width = Settings.Default.Form_Width;
            this.Height = Settings.Default.Form_Height;

            var version = Assembly.GetExecutingAssembly().GetName().Version;
            var versionStr = $"{version.Major}.{version.Minor}.{version.Build}";
            this.Text += $" - v{versionStr}";

            RefreshUI();
#pragma warning restore CS0618 // Type or member is obsolete
        }
        private void FmMain_FormClosed(object sender, FormClosedEventArgs e) {
            Settings.Default.Form_Width = this.Size.Width;
            Settings.Default.Form_Height = this.Size.Height;
            Settings.Default.Save();
        }

        private void MenuLangItem_Click(object sender, EventArgs e) {
            var lang = (string)((ToolStripMenuItem)sender).Tag;
            // Choosing the language already in use returns early, so no needless restart happens.
            if (new CultureInfo(lang).Equals(System.Threading.Thread.CurrentThread.CurrentUICulture)) {
                return;
            }
            // The choice is saved before Restart: under Mono, Restart closes this form without
            // FmMain_FormClosed, which saves the settings otherwise.
            Settings.Default.ChosenCulture = lang;
            Settings.Default.Save();
            Application.Restart();
            return;
        }

        private void RefreshUI() {
            RefreshClockUI();

            var camIsConnected = driverCamera != null && driverCamera.Connected;

            // Language switching restarts the application, so the menu is disabled while either
            // the mount or the camera is connected.
            MenuLanguage.Enabled = !(mount.Connected || camIsConnected);

            BtnMountConnect.Text = !mount.Connected ? Messages.Connect : Messages.Disconnect;
            BtnMountConnect.ForeColor = !mount.Connected ? Color.Brown : Color.DarkGreen;

            LbDriverId.Text = Settings.Default.CameraDriverId;
            BtnCameraConnect.Text = !camIsConnected ? Messages.Connect : Messages.Disconnect;
            BtnCameraConnect.ForeColor = !camIsConnected ? Color.Brown : Color.DarkGreen;
            BtnCameraConnect.Enabled = !string.IsNullOrEmpty(Settings.Default.CameraDriverId);
            BtnCameraProp.Enabled = !string.IsNullOrEmpty(Settings.Default.CameraDriverId);
            BtnCameraMoreSettings.Enabled = camIsConnected;
            NudExposureLength.Enabled = camIsConnected;
            // The camera's own minimum, maximum and resolution bound the exposure box, and they
            // can only be read while it is connected.
            if (NudExposureLength.Enabled) {
                NudExposureLength.Minimum = (decimal)driverCamera.ExposureMin;
                NudExposureLength.Maximum = (decimal)driverCamera.ExposureMax;
                NudExposureLength.Increment = (decimal)driverCamera.ExposureResolution;
            }
            // Shown when the exposure is not shorter than the frame period; the same test also
            // makes DriveCamera false.
            LbFramePeriodError.Visible = !CameraParamOk;

            DisplaySatFile();

            BtnMountClockSet.Enabled = mount.Connected;
            BtnMountClockRead.Enabled = mount.Connected;

            PanelDir.Enabled = mount.Connected;
        }

        private void RefreshClockUI() {
            if (!lastMountClockReading.HasValue) {
                LbMountClock.Text = "---";
            }
            else {
                // Mount time is extrapolated: for example, if the mount said 11:59:58 when read at
                // 12:00:00 UTC and it is now 12:00:05, the label shows 12:00:03 converted to local
                // time.
                var passedTime = DateTime.UtcNow.Subtract(lastMountClockReading.Value.ReadTime);
                LbMountClock.Text = lastMountClockReading.Value.MountTime.Add(passedTime).ToLocalTime().ToString();
            }

            bool canStart;
            if (satFile != null) {

                var trackingTimeInfo = new TrackingTimeInfo() {
                    FirstPointTime = satFile.UtcFirst,
                    LastPointTime = satFile.UtcLast,
                    TestStartTimeDelaySec = CbUseTestStartEndTime.Checked ? (uint)NudTestStartTime_NowDelaySec.Value : (uint?)null,
                };
                // In real mode the start check uses the current time, so canStart follows whatever
                // TrackingTimeInfo.IsValid decides for "now"; in test mode starting is always
                // allowed once a file is loaded.
                if (!CbUseTestStartEndTime.Checked) // using real start time
                {
                    // Use "now" as both user time and mount time
                    trackingTimeInfo.UserActionTime = DateTime.UtcNow;
                    LbStartTimeMessage.Text = GetTrackingStartEndTimeMessage(satFile.UtcFirst, satFile.UtcLast);
                    canStart = trackingTimeInfo.IsValid;
                }
                else { // using overridden start time (for testing only)
                    if (userActionTimeUtc.HasValue) {
                        trackingTimeInfo.UserActionTime = userActionTimeUtc.Value;
                    }
                    // The start and end countdown appears only while a test run is going, because
                    // only then is there a fixed user action time to derive StartTime and EndTime
                    // from.
                    LbStartTimeMessage.Text = Messages.UsingTestStartTrackingTime + (!userActionTimeUtc.HasValue ? "" : GetTrackingStartEndTimeMessage(trackingTimeInfo.StartTime, trackingTimeInfo.EndTime));
                    canStart = true;
                }
            }
            else {
                LbStartTimeMessage.Text = "";
                canStart = false;
            }
            NudTestStartTime_NowDelaySec.Enabled = CbUseTestStartEndTime.Checked && !IsRunningTask;
            // While a task runs the button stays enabled because it acts as Cancel; otherwise at
            // least one usable device and a valid start time are required.
            BtnStartStop.Enabled = IsRunningTask || ((DriveMount || DriveCamera) && canStart);
        }

        /// <summary>
        /// Returns one of three messages: time until start when now is before startUtc, time left
        /// when now is before endUtc, and expired otherwise.
        /// </summary>
        private static string GetTrackingStartEndTimeMessage(DateTime startUtc, DateTime endUtc) {
            var nowUtc = DateTime.UtcNow;
            if (nowUtc < startUtc) {
                return string.Format(Messages.TrackingTimeStartsIn, startUtc - nowUtc);
            }
            else { // good
                if (nowUtc < endUtc) {
                    return string.Format(Messages.DataTimeLeft, endUtc - nowUtc);
                }
                else {
                    return Messages.DataExpired;
                }
            }
        }

        private void TimerUIClock_Tick(object sender, EventArgs e) {
            RefreshClockUI();
        }


        /// <summary>
        /// Strict comparison: an exposure of 1.000 s with a period of 1.00 s is rejected, since the
        /// next frame would have to start as the exposure ends.
        /// </summary>
        bool CameraParamOk { get => NudExposureLength.Value < NudFramePeriod.Value; }

        bool DriveMount { get => mount.Connected; }
        /// <summary>
        /// The camera is used only when it is connected and its exposure fits inside the frame
        /// period; the mount only needs to be connected.
        /// </summary>
        bool DriveCamera { get => driverCamera != null && driverCamera.Connected && CameraParamOk; }

        /// <summary>
        /// True from the moment BtnStartStop_Click records the user action time until its finally
        /// block clears it.
        /// </summary>
        bool IsRunningTask { get => userActionTimeUtc != null; }

        #region Interactions

        private void BtnMountConnect_Click(object sender, EventArgs e) {
            try {
                if (!mount.Connected) {
                    // A search that finds nothing leaves the mount disconnected without an
                    // exception; the early return still passes through finally, so the UI is
                    // refreshed.
                    if (Settings.Default.ConnectSearchDevice) {
                        // automatically search
                        mount.SearchConnect();
                        if (!mount.Connected) {
                            return;
                        }
                    }
                    else {
                        mount.Connect(Settings.Default.ConnectHost);
                    }
                }
                else {
                    mount.Disconnect();
                    // A clock reading from a disconnected mount would go on being extrapolated, so
                    // it is dropped.
                    lastMountClockReading = null;
                }
            }
            catch (SocketException) {
                MessageBox.Show(Messages.CannotConnectToSynScanApp);
            }
            catch (ZenvoLix.SSMConversation.ConversationException ex) {
                MessageBox.Show(ex.Message);
            }
            finally {
                RefreshUI();
            }
        }

        private void BtnMountProp_Click(object sender, EventArgs e) {
            using (var dlg = new FmMountSettings()) {
                dlg.ShowDialog(this);
            }
        }

        private void BtnChoose_Click(object sender, EventArgs e) {
            // An empty result keeps the previous driver id.
            var chosenCamDeviceId = Camera.Choose(Settings.Default.CameraDriverId);
            if (!string.IsNullOrEmpty(chosenCamDeviceId)) {
                Settings.Default.CameraDriverId = chosenCamDeviceId;
            }
            // The existing camera object is disposed in every case, so the next connect or
            // properties click creates a fresh one from the current driver id.
            if (driverCamera != null) {
                driverCamera.Dispose();
                driverCamera = null;
            }
            RefreshUI();
        }
        private void BtnCameraConnect_Click(object sender, EventArgs e) {
            // The camera object is created lazily from the stored driver id and then reused until
            // another driver is chosen.
            if (driverCamera == null) {
                driverCamera = new Camera(Settings.Default.CameraDriverId);
            }
            try {
                // The same button toggles the connection; a driver error is shown and the state is
                // left as the driver reports it.
                driverCamera.Connected = !driverCamera.Connected;
            }
            catch (ASCOM.DriverException ex) {
                MessageBox.Show(ex.Message);
            }
            RefreshUI();
        }

        private void BtnCameraProp_Click(object sender, EventArgs e) {
            if (driverCamera == null) {
                driverCamera = new Camera(Settings.Default.CameraDriverId);
            }
            try {
                driverCamera.SetupDialog();
            }
            catch (ASCOM.DriverException ex) {
                MessageBox.Show(ex.Message);
            }
        }
        private void NudCamera_ValueChanged(object sender, EventArgs e) {
            // Both camera boxes go through RefreshUI so the period error label and the start
            // button track the new values.
            RefreshUI();
        }
        private void BtnCameraMoreSettings_Click(object sender, EventArgs e) {
            using (var dlg = new FmCameraMoreSettings(driverCamera)) {
                dlg.ShowDialog(this);
            }
        }

        private void BtnOpenFile_Click(object sender, EventArgs e) {
            if (OpenFileDialog.ShowDialog() == DialogResult.OK) {
                // Cleared before loading so that a failed load leaves no file rather than the
                // previous one.
                satFile = null;
                try {
                    satFile = SatFileLoader.Load(OpenFileDialog.FileName);
                    // The current override choice is applied to the new file, because the checkbox
                    // events only update a file that is already loaded.
                    satFile.IntervalMillisecOverride = CbOverrideInterval.Checked ? (int)NudOverrideIntervalMs.Value : (int?)null;
                }
                catch (System.IO.IOException ex) {
                    MessageBox.Show(ex.Message);
                }
                catch (FormatException ex) {
                    MessageBox.Show(ex.Message);
                }
                RefreshUI();
            }
        }

        private void DisplaySatFile() {
            LayFileInfo.Visible = satFile != null;
            if (satFile != null) {
                var count = satFile.RDDegPoints.Count;
                LbFilePath.Text = satFile.FilePath;

                LbPoints.Text = count.ToString();
                // The first and last points give the route's start and end positions.
                LbLocFrom.Text = FormatRD(satFile.RDDegPoints[0]);
                LbLocTo.Text = FormatRD(satFile.RDDegPoints[count - 1]);
                LbStartTime.Text = satFile.UtcFirst.ToString("d MMM yyyy H:mm:ss.fff");
                LbEndTime.Text = satFile.UtcLast.ToString("d MMM yyyy H:mm:ss.fff");
                LbIntervalMs.Text = satFile.IntervalMillisec.ToString();
            }
            // override
            LbIntervalMs.Visible = !CbOverrideInterval.Checked;
            NudOverrideIntervalMs.Enabled = CbOverrideInterval.Checked;
        }

        static string FormatRD(RADec rdDeg) {
            // Right ascension and declination are both formatted as degrees, minutes and seconds,
            // separated by two spaces.
            return $"{DegreesToDMS(rdDeg.RA)}  {DegreesToDMS(rdDeg.Dec)}" ;
        }

        private void OverrideInterval_Changed(object sender, EventArgs e) {
            satFile.IntervalMillisecOverride = CbOverrideInterval.Checked ? (int)NudOverrideIntervalMs.Value : (int?)null;
            DisplaySatFile();
            RefreshClockUI();
        }

        private void BtnMountClockRead_Click(object sender, EventArgs e) {
            ReadMountClock();
        }

        private void BtnMountClockSet_Click(object sender, EventArgs e) {
            // Cleared first so that if setting the clock fails, the label shows "---" instead of a
            // stale reading.
            lastMountClockReading = null;
            try {
                mount.SyncSWMountClock();
                ReadMountClock();
            }
            catch (ZenvoLix.SSMConversation.ConversationException ) {
                MessageBox.Show(Messages.FailedToSetMountClock);
            }
            RefreshUI();
        }

        void ReadMountClock() {
            lastMountClockReading = null;
            try {
                lastMountClockReading = mount.GetSWMountClock();
            }
            catch (ZenvoLix.SSMConversation.ConversationException ) {
                // Ignore failure usually due to connection failure
            }
            RefreshUI();
        }

        private void CbUseTestStartEndTime_CheckedChanged(object sender, EventArgs e) {
            RefreshClockUI();
        }

        private void NudTestStartTime_NowDelaySec_ValueChanged(object sender, EventArgs e) {
            RefreshClockUI();
        }

        private async void BtnStartStop_Click(object sender, EventArgs e) {
            // One source per run; its token reaches the task, and the temporary click handler
            // below cancels it.
            var cancelSource = new CancellationTokenSource();
            EventHandler cancelHandler = (sender2, e2) => {
                // Cancel
                cancelSource.Cancel();
            };
            Action<TrackingProgress> updateProgress = trackingProgress => {
                if (trackingProgress.Gp != null) {
                    this.ProgressBar.Style = trackingProgress.Gp.Percent == null ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
                    // The percent is clamped to 0..1 and scaled to the bar's Maximum, so 0.42 with
                    // a maximum of 100 gives 42; a null percent switches to marquee style with
                    // value 0.
                    this.ProgressBar.Value = (int)(Math.Max(0, Math.Min(1, trackingProgress.Gp.Percent ?? 0)) * this.ProgressBar.Maximum);
                    this.LbStatus.Text = trackingProgress.Gp.Status;
                }
                if (trackingProgress.CameraStatus != null) {
                    this.LbCameraStatus.Text = trackingProgress.CameraStatus;
                }
                if (trackingProgress.LogFilePath != null) {
                    this.LbLogFilePath.Text = trackingProgress.LogFilePath;
                }
            };

            // The button becomes "Cancel"
            BtnStartStop.Text = Messages.Cancel;
            GbConnect.Enabled = false;
            GbCamera.Enabled = false;
            GbFile.Enabled = false;
            GbMountClock.Enabled = false;
            CbUseTestStartEndTime.Enabled = false;
            NudTestStartTime_NowDelaySec.Enabled = false;
            // The button's handler is swapped so that the next click cancels instead of starting a
            // second run; finally swaps it back.
            BtnStartStop.Click -= BtnStartStop_Click;
            BtnStartStop.Click += cancelHandler;

            try {
                // Recording this time also makes IsRunningTask true, which keeps the start button
                // enabled as Cancel and disables the delay box on each timer tick.
                userActionTimeUtc = DateTime.UtcNow;
                var trackingTimeInfo = new TrackingTimeInfo() {
                    FirstPointTime = satFile.UtcFirst,
                    LastPointTime = satFile.UtcLast,
                    UserActionTime = userActionTimeUtc.Value,
                    TestStartTimeDelaySec = CbUseTestStartEndTime.Checked ? (uint)NudTestStartTime_NowDelaySec.Value : (uint?)null,
                };
                // Each device is passed only if it is usable at this moment; a null device is left
                // out of the run.
                await SatelliteTrackingTask.RunAsync(new TrackParameters() {
                    Mount = DriveMount ? mount : null,
                    Camera = DriveCamera ? driverCamera : null,
                    SatFile = satFile,
                    TrackingTimeInfo = trackingTimeInfo,
                    CameraPeriod = TimeSpan.FromSeconds((double)NudFramePeriod.Value),
                    CameraExposure = TimeSpan.FromSeconds((double)NudExposureLength.Value),
                },
                    cancelSource.Token,
                    // The Progress<TrackingProgress> class has the SynchronizationContext capture behavior we want.
                    // Namely, Report will call updateProgress in context of this UI thread
                    new Progress<TrackingProgress>(updateProgress));
            }
            catch (OperationCanceledException) {
                // Cancellation and task errors end up as a status line with the progress bar reset
                // to zero; any other exception type is not caught here.
                updateProgress(new GeneralProgress(Messages.Cancelled, 0));
            }
            catch (TrackingTaskException ex) {
                updateProgress(new GeneralProgress(Messages.Error + ": " + ex.Message, 0));
            }
            finally {
                userActionTimeUtc = null;
                // The button becomes "Start" again
                BtnStartStop.Text = Messages.Start;
                GbConnect.Enabled = true;
                GbCamera.Enabled = true;
                GbFile.Enabled = true;
                GbMountClock.Enabled = true;
                CbUseTestStartEndTime.Enabled = true;
                // This re-enables the delay box unconditionally, but the RefreshUI call below
                // recomputes it from the checkbox, since IsRunningTask is already false.
                NudTestStartTime_NowDelaySec.Enabled = true;
                BtnStartStop.Click += BtnStartStop_Click;
                BtnStartStop.Click -= cancelHandler;
                cancelSource.Dispose();
                RefreshUI();
            }
        }

        // Fine-tunings
        private void BtnD_Click(object sender, EventArgs e) {
            // The offset step in degrees: 0° 1′ 30″ gives 0 + 1/60 + 30/3600 = 0.025.
            var absDeg = NudOffsetDiffD.Value + NudOffsetDiffM.Value / 60 + NudOffsetDiffS.Value / 3600;
            var offsetDiffDeg = new double[2];
            // The D1 buttons move the first axis and the D2 buttons the second; the "p" buttons
            // add the step and the "n" buttons subtract it, and the other axis gets zero.
            var axisIndex = (sender == BtnD1p || sender == BtnD1n) ? 0 : 1;
            var offsetDiffSign = (sender == BtnD1p || sender == BtnD2p) ? 1 : -1;
            offsetDiffDeg[axisIndex] = offsetDiffSign * (double)absDeg;
            // Created on the UI thread, so the callback runs there even though Report is called
            // from the worker below; a null result shows "---" on both labels.
            IProgress<Tuple<double, double>> progress = new Progress<Tuple<double, double>>(offsetAbsDeg => {
                this.LbOffsetAbs1.Text = offsetAbsDeg == null ? "---" : DegreesToDMS(offsetAbsDeg.Item1);
                this.LbOffsetAbs2.Text = offsetAbsDeg == null ? "---" : DegreesToDMS(offsetAbsDeg.Item2);
                RefreshUI();
            });
            Task.Run(() => {
                Tuple<double, double> offsetAbsDeg = null;
                // The mount call is made off the UI thread while holding the lock on the mount
                // object; a conversation failure leaves the result null.
                lock (mount) {
                    try {
                        offsetAbsDeg = mount.AddTrailPointsOffset(offsetDiffDeg[0], offsetDiffDeg[1]);
                    }
                    catch (ZenvoLix.SSMConversation.ConversationException) {

                    }
                }
                progress.Report(offsetAbsDeg);
            });
        }

        #endregion Interactions


        private static string DegreesToDMS(double Degrees, string DegDelim = "d", string MinDelim = "m", string SecDelim = "s") {
            // Half an arcsecond in degrees; adding it before truncating rounds to the nearest
            // whole second.
            double halfSecondDeg = 1.0 / 3600 / 2;
            // Make a number that is always positive and that is in the middle.
            // 10 -> 10:00:00
            // -10 -> -10:00:00
            // 10.00001 -> 10:00:00
            // 9.99999 -> 10:00:00
            double mid = Math.Abs(Degrees) + halfSecondDeg;
            int d = (int)(Math.Truncate(mid));
            double _min = (mid - d) * 60;
            int m = (int)(Math.Truncate(_min));
            int s = (int)(Math.Truncate((_min - m) * 60));
            // The sign is taken from the input while the digits come from its absolute value, so
            // -10 gives -010d00m00s; degrees are padded to three digits and minutes and seconds to
            // two.
            string sign = Degrees < 0 ? "-" : "";
            return $"{sign}{d:D3}{DegDelim}{m:D2}{MinDelim}{s:D2}{SecDelim}";
        }
    }
}
