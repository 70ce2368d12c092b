/*
 * Tests the window's camera controls and the tracking task's camera work against the simulated
 * Camera driver. FmMain's private buttons, labels and fields are reached by reflection through
 * Helpers. Progress goes through SyncProgress, which calls its callback directly on the reporting
 * thread. Unlike Progress<T>, which posts through the captured synchronization context, every
 * report has therefore been handled by the time Wait returns.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ASCOM.DriverAccess;
using MITEVEX.SatelliteTracker;
using MITEVEX.SatelliteTracker.Properties;
using Xunit;
using static SatelliteTracker.Tests.Helpers;

namespace SatelliteTracker.Tests
{
    public class CameraTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so these settings are reset before each one.
        /// The 2 s period and 0.5 s exposure are the values the frame-period check in
        /// ConnectTakesTheDriversLimitsAndChecksTheFramePeriod starts from.
        /// </summary>
        public CameraTests()
        {
            Settings.Default.CameraDriverId = "";
            Settings.Default.CameraPeriodSec = 2;
            Settings.Default.CameraExposureSec = 0.5m;
        }

        /// <summary>
        /// The stub's Choose returns SimulatorId whatever the current id is, so after BtnChoose the
        /// window holds the simulated camera. Pass connect false for tests that need the driver
        /// chosen but not connected.
        /// </summary>
        static FmMain ShowWithCamera(bool connect)
        {
            var fm = ShowMain();
            Click(fm, "BtnChoose");
            if (connect)
                Click(fm, "BtnCameraConnect");
            return fm;
        }

        [Fact]
        public void ChooseOffersTheSimulatedCamera()
        {
            using (var fm = ShowMain())
            {
                // No driver is chosen yet, so the window keeps Connect disabled until Choose has
                // filled in an id.
                Assert.False(Field<Button>(fm, "BtnCameraConnect").Enabled);
                Click(fm, "BtnChoose");
                Assert.Equal(Camera.SimulatorId, Field<Label>(fm, "LbDriverId").Text);
                Assert.True(Field<Button>(fm, "BtnCameraConnect").Enabled);
                Assert.True(Field<Button>(fm, "BtnCameraProp").Enabled);
            }
        }

        [Fact]
        public void PropertiesOpensTheDriversSetupDialog()
        {
            using (var fm = ShowWithCamera(connect: false))
            {
                WithDialog<Form>(() => Click(fm, "BtnCameraProp"), dialog => Assert.Equal(Camera.SimulatorId, dialog.Text));
            }
        }

        [Fact]
        public void ConnectTakesTheDriversLimitsAndChecksTheFramePeriod()
        {
            using (var fm = ShowWithCamera(connect: true))
            {
                var exposure = Field<NumericUpDown>(fm, "NudExposureLength");
                Assert.Equal("Disconnect", Field<Button>(fm, "BtnCameraConnect").Text);
                Assert.True(exposure.Enabled);
                // 3600 is the stub's ExposureMax, so this shows the window takes the exposure
                // limit from the connected driver.
                Assert.Equal(3600, exposure.Maximum);
                Assert.True(Field<Button>(fm, "BtnCameraMoreSettings").Enabled);
                Assert.False(Field<Label>(fm, "LbFramePeriodError").Visible);

                // An exposure of 2 s against the 2 s period shows the frame-period error, and the
                // window stops driving the camera. The value is set back to 0.5 so the disconnect
                // below starts from a valid state.
                exposure.Value = 2;
                Assert.True(Field<Label>(fm, "LbFramePeriodError").Visible);
                // DriveCamera is a non-public property, and Helpers.Field reads only fields, so it
                // is read through reflection here.
                Assert.False((bool)typeof(FmMain).GetProperty("DriveCamera", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(fm));
                exposure.Value = 0.5m;

                Click(fm, "BtnCameraConnect");
                Assert.Equal("Connect", Field<Button>(fm, "BtnCameraConnect").Text);
                Assert.False(exposure.Enabled);
            }
        }

        [Fact]
        public void MoreSettingsEditsTheConnectedDriver()
        {
            using (var fm = ShowWithCamera(connect: true))
            {
                // BinX is set through TypeDescriptor, the way the PropertyGrid edits it. The
                // second dialog reads 2 back, which shows the window keeps and reuses the same
                // driver object.
                WithDialog<FmCameraMoreSettings>(() => Click(fm, "BtnCameraMoreSettings"), dialog => {
                    var camera = Field<PropertyGrid>(dialog, "PropertyGrid").SelectedObject;
                    Assert.Same(Field<Camera>(fm, "driverCamera"), camera);
                    TypeDescriptor.GetProperties(camera)["BinX"].SetValue(camera, (short)2);
                });
                WithDialog<FmCameraMoreSettings>(() => Click(fm, "BtnCameraMoreSettings"), dialog =>
                    Assert.Equal((short)2, ((Camera)Field<PropertyGrid>(dialog, "PropertyGrid").SelectedObject).BinX));
            }
        }

        static Camera ConnectedCamera()
        {
            // Connected has to be set on the simulator's id: any other id makes the stub throw
            // DriverException.
            return new Camera(Camera.SimulatorId) { Connected = true };
        }

        [Fact]
        public void RunWithTheCameraLogsOneFramePerPeriod()
        {
            // The log is written under the current directory, so a fresh temp folder is made
            // current. The finally block restores the directory because every test in the process
            // shares it.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            var savedFolder = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            try
            {
                // Five points 500 ms apart, starting 0.5 s from now, span 2 s of track. With a 0.5
                // s period that gives 4 or 5 frames, depending on timing.
                var satFile = SatFileLoader.Load(WriteSatFile(DateTime.UtcNow.AddSeconds(0.5), 5, 500));
                string logPath = null, cameraStatus = null;
                SatelliteTrackingTask.RunAsync(new TrackParameters {
                    Camera = ConnectedCamera(),
                    SatFile = satFile,
                    TrackingTimeInfo = new TrackingTimeInfo { FirstPointTime = satFile.UtcFirst, LastPointTime = satFile.UtcLast, UserActionTime = DateTime.UtcNow },
                    CameraPeriod = TimeSpan.FromSeconds(0.5),
                    CameraExposure = TimeSpan.FromSeconds(0.1),
                }, CancellationToken.None, new SyncProgress<TrackingProgress>(p => {
                    // Each report may carry only some of its fields, so ?? keeps the last non-null
                    // value of each.
                    logPath = p.LogFilePath ?? logPath;
                    cameraStatus = p.CameraStatus ?? cameraStatus;
                })).Wait();

                Assert.StartsWith("Log saved to: Tracking Log ", logPath);
                var log = File.ReadAllLines(Directory.GetFiles(Directory.GetDirectories(folder).Single()).Single());
                Assert.InRange(log.Length, 4, 5);
                Assert.Equal("Camera: frame " + log.Length, cameraStatus);
                // Column 2 of each log line is the frame's start time. Consecutive starts must lie
                // 0.45 to 0.6 s apart, around the 0.5 s period. Column 1 is the frame number and
                // column 3 the exposure in seconds.
                var starts = log.Select(l => DateTime.Parse(l.Split(',')[1])).ToArray();
                for (var i = 1; i < starts.Length; i++)
                    Assert.InRange((starts[i] - starts[i - 1]).TotalSeconds, 0.45, 0.6);
                Assert.Equal("1", log[0].Split(',')[0]);
                Assert.Equal("0.1", log[0].Split(',')[2]);
            }
            finally
            {
                Environment.CurrentDirectory = savedFolder;
            }
        }

        [Fact]
        public void CancelEndsTheCameraWithoutWaitingForTheExposure()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            // The token cancels after 300 ms, in the middle of a 5 s exposure. Wait(2000)
            // succeeding shows the task does not wait for the exposure to end, and the log file
            // exists but holds no frame.
            using (var cancel = new CancellationTokenSource(300))
            {
                var task = CameraSubTask.OperateCameraAsync(new TrackParameters { Camera = ConnectedCamera(), CameraPeriod = TimeSpan.FromSeconds(10), CameraExposure = TimeSpan.FromSeconds(5) },
                    folder, cancel.Token, new SyncProgress<string>(s => { }));
                Assert.True(task.Wait(2000));
            }
            Assert.Empty(File.ReadAllLines(Directory.GetFiles(folder).Single()));
        }

        [Fact]
        public void DriverErrorShowsAsTheCameraStatus()
        {
            string status = null;
            // This camera is never connected, so the stub's StartExposure throws DriverException.
            // The task reports its message, prefixed with "Error: ", as the status.
            var task = CameraSubTask.OperateCameraAsync(new TrackParameters { Camera = new Camera(Camera.SimulatorId), CameraPeriod = TimeSpan.FromSeconds(1) },
                Path.GetTempPath(), CancellationToken.None, new SyncProgress<string>(s => status = s));
            Assert.True(task.Wait(2000));
            Assert.Equal("Error: The camera is not connected", status);
        }

        class SyncProgress<T> : IProgress<T>
        {
            readonly Action<T> report;
            public SyncProgress(Action<T> report) { this.report = report; }
            public void Report(T value) { report(value); }
        }
    }
}
