using MITEVEX.SatelliteTracker.Properties;
using System.Drawing;
using System.Windows.Forms;

namespace MITEVEX.SatelliteTracker {
    partial class FmMain {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmMain));
            this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.BtnOpenFile = new System.Windows.Forms.Button();
            this.BtnMountConnect = new System.Windows.Forms.Button();
            this.BtnMountProp = new System.Windows.Forms.Button();
            this.GbConnect = new System.Windows.Forms.GroupBox();
            this.GbFile = new System.Windows.Forms.GroupBox();
            this.LbFilePath = new System.Windows.Forms.Label();
            this.LayFileInfo = new System.Windows.Forms.TableLayoutPanel();
            this.PaneInterval = new System.Windows.Forms.Panel();
            this.CbOverrideInterval = new System.Windows.Forms.CheckBox();
            this.NudOverrideIntervalMs = new System.Windows.Forms.NumericUpDown();
            this.LbIntervalMs = new System.Windows.Forms.Label();
            this.LabPoints = new System.Windows.Forms.Label();
            this.LabLocFrom = new System.Windows.Forms.Label();
            this.LabLocTo = new System.Windows.Forms.Label();
            this.LabStartTime = new System.Windows.Forms.Label();
            this.LabEndTime = new System.Windows.Forms.Label();
            this.LabIntervalMs = new System.Windows.Forms.Label();
            this.LbPoints = new System.Windows.Forms.Label();
            this.LbLocFrom = new System.Windows.Forms.Label();
            this.LbLocTo = new System.Windows.Forms.Label();
            this.PanStartTime = new System.Windows.Forms.Panel();
            this.LbStartTime = new System.Windows.Forms.Label();
            this.LbEndTime = new System.Windows.Forms.Label();
            this.LbStatus = new System.Windows.Forms.Label();
            this.GbTracking = new System.Windows.Forms.GroupBox();
            this.LabX = new System.Windows.Forms.Label();
            this.NudTestStartTime_NowDelaySec = new System.Windows.Forms.NumericUpDown();
            this.LbStartTimeMessage = new System.Windows.Forms.Label();
            this.PanelTrackingMessage = new System.Windows.Forms.Panel();
            this.LbLogFilePath = new System.Windows.Forms.Label();
            this.LbCameraStatus = new System.Windows.Forms.Label();
            this.CbUseTestStartEndTime = new System.Windows.Forms.CheckBox();
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.BtnStartStop = new System.Windows.Forms.Button();
            this.GbCamera = new System.Windows.Forms.GroupBox();
            this.BtnCameraMoreSettings = new System.Windows.Forms.Button();
            this.LbFramePeriodError = new System.Windows.Forms.Label();
            this.NudFramePeriod = new System.Windows.Forms.NumericUpDown();
            this.NudExposureLength = new System.Windows.Forms.NumericUpDown();
            this.LbFramePeriod = new System.Windows.Forms.Label();
            this.LbExposureLength = new System.Windows.Forms.Label();
            this.BtnChoose = new System.Windows.Forms.Button();
            this.LbDriverId = new System.Windows.Forms.Label();
            this.BtnCameraConnect = new System.Windows.Forms.Button();
            this.BtnCameraProp = new System.Windows.Forms.Button();
            this.GbMountClock = new System.Windows.Forms.GroupBox();
            this.BtnMountClockRead = new System.Windows.Forms.Button();
            this.LbMountClock = new System.Windows.Forms.Label();
            this.BtnMountClockSet = new System.Windows.Forms.Button();
            this.TimerUIClock = new System.Windows.Forms.Timer(this.components);
            this.PanelTop = new System.Windows.Forms.Panel();
            this.GbOffset = new System.Windows.Forms.GroupBox();
            this.LabOffsetDiff = new System.Windows.Forms.Label();
            this.LbOffsetAbs2 = new System.Windows.Forms.Label();
            this.LbOffsetAbs1 = new System.Windows.Forms.Label();
            this.LabOffsetAbs2 = new System.Windows.Forms.Label();
            this.LabOffsetAbs1 = new System.Windows.Forms.Label();
            this.LabOffsetAbs = new System.Windows.Forms.Label();
            this.NudOffsetDiffS = new System.Windows.Forms.NumericUpDown();
            this.NudOffsetDiffM = new System.Windows.Forms.NumericUpDown();
            this.LabOffsetDiffM = new System.Windows.Forms.Label();
            this.LabOffsetDiffD = new System.Windows.Forms.Label();
            this.NudOffsetDiffD = new System.Windows.Forms.NumericUpDown();
            this.LabOffsetDiffS = new System.Windows.Forms.Label();
            this.PanelDir = new System.Windows.Forms.TableLayoutPanel();
            this.BtnD1p = new System.Windows.Forms.Button();
            this.BtnD2p = new System.Windows.Forms.Button();
            this.BtnD1n = new System.Windows.Forms.Button();
            this.BtnD2n = new System.Windows.Forms.Button();
            this.MenuStrip = new System.Windows.Forms.MenuStrip();
            this.MenuLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuLangEn = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuLangZh = new System.Windows.Forms.ToolStripMenuItem();
            this.GbConnect.SuspendLayout();
            this.GbFile.SuspendLayout();
            this.LayFileInfo.SuspendLayout();
            this.PaneInterval.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudOverrideIntervalMs)).BeginInit();
            this.PanStartTime.SuspendLayout();
            this.GbTracking.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudTestStartTime_NowDelaySec)).BeginInit();
            this.PanelTrackingMessage.SuspendLayout();
            this.GbCamera.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudFramePeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudExposureLength)).BeginInit();
            this.GbMountClock.SuspendLayout();
            this.PanelTop.SuspendLayout();
            this.GbOffset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudOffsetDiffS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudOffsetDiffM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudOffsetDiffD)).BeginInit();
            this.PanelDir.SuspendLayout();
            this.MenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // OpenFileDialog
            // 
            resources.ApplyResources(this.OpenFileDialog, "OpenFileDialog");
            // 
            // BtnOpenFile
            // 
            resources.ApplyResources(this.BtnOpenFile, "BtnOpenFile");
            this.BtnOpenFile.Name = "BtnOpenFile";
            this.BtnOpenFile.UseVisualStyleBackColor = true;
            this.BtnOpenFile.Click += new System.EventHandler(this.BtnOpenFile_Click);
            // 
            // BtnMountConnect
            // 
            resources.ApplyResources(this.BtnMountConnect, "BtnMountConnect");
            this.BtnMountConnect.Name = "BtnMountConnect";
            this.BtnMountConnect.UseVisualStyleBackColor = true;
            this.BtnMountConnect.Click += new System.EventHandler(this.BtnMountConnect_Click);
            // 
            // BtnMountProp
            // 
            resources.ApplyResources(this.BtnMountProp, "BtnMountProp");
            this.BtnMountProp.Name = "BtnMountProp";
            this.BtnMountProp.UseVisualStyleBackColor = true;
            this.BtnMountProp.Click += new System.EventHandler(this.BtnMountProp_Click);
            // 
            // GbConnect
            // 
            this.GbConnect.Controls.Add(this.BtnMountConnect);
            this.GbConnect.Controls.Add(this.BtnMountProp);
            resources.ApplyResources(this.GbConnect, "GbConnect");
            this.GbConnect.Name = "GbConnect";
            this.GbConnect.TabStop = false;
            // 
            // GbFile
            // 
            resources.ApplyResources(this.GbFile, "GbFile");
            this.GbFile.Controls.Add(this.LbFilePath);
            this.GbFile.Controls.Add(this.BtnOpenFile);
            this.GbFile.Controls.Add(this.LayFileInfo);
            this.GbFile.Name = "GbFile";
            this.GbFile.TabStop = false;
            // 
            // LbFilePath
            // 
            resources.ApplyResources(this.LbFilePath, "LbFilePath");
            this.LbFilePath.AutoEllipsis = true;
            this.LbFilePath.Name = "LbFilePath";
            // 
            // LayFileInfo
            // 
            resources.ApplyResources(this.LayFileInfo, "LayFileInfo");
            this.LayFileInfo.Controls.Add(this.PaneInterval, 1, 5);
            this.LayFileInfo.Controls.Add(this.LabPoints, 0, 0);
            this.LayFileInfo.Controls.Add(this.LabLocFrom, 0, 1);
            this.LayFileInfo.Controls.Add(this.LabLocTo, 0, 2);
            this.LayFileInfo.Controls.Add(this.LabStartTime, 0, 3);
            this.LayFileInfo.Controls.Add(this.LabEndTime, 0, 4);
            this.LayFileInfo.Controls.Add(this.LabIntervalMs, 0, 5);
            this.LayFileInfo.Controls.Add(this.LbPoints, 1, 0);
            this.LayFileInfo.Controls.Add(this.LbLocFrom, 1, 1);
            this.LayFileInfo.Controls.Add(this.LbLocTo, 1, 2);
            this.LayFileInfo.Controls.Add(this.PanStartTime, 1, 3);
            this.LayFileInfo.Controls.Add(this.LbEndTime, 1, 4);
            this.LayFileInfo.Name = "LayFileInfo";
            // 
            // PaneInterval
            // 
            this.PaneInterval.Controls.Add(this.CbOverrideInterval);
            this.PaneInterval.Controls.Add(this.NudOverrideIntervalMs);
            this.PaneInterval.Controls.Add(this.LbIntervalMs);
            resources.ApplyResources(this.PaneInterval, "PaneInterval");
            this.PaneInterval.Name = "PaneInterval";
            // 
            // CbOverrideInterval
            // 
            resources.ApplyResources(this.CbOverrideInterval, "CbOverrideInterval");
            this.CbOverrideInterval.Name = "CbOverrideInterval";
            this.CbOverrideInterval.UseVisualStyleBackColor = true;
            this.CbOverrideInterval.CheckedChanged += new System.EventHandler(this.OverrideInterval_Changed);
            // 
            // NudOverrideIntervalMs
            // 
            resources.ApplyResources(this.NudOverrideIntervalMs, "NudOverrideIntervalMs");
            this.NudOverrideIntervalMs.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.NudOverrideIntervalMs.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NudOverrideIntervalMs.Name = "NudOverrideIntervalMs";
            this.NudOverrideIntervalMs.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NudOverrideIntervalMs.ValueChanged += new System.EventHandler(this.OverrideInterval_Changed);
            // 
            // LbIntervalMs
            // 
            resources.ApplyResources(this.LbIntervalMs, "LbIntervalMs");
            this.LbIntervalMs.Name = "LbIntervalMs";
            // 
            // LabPoints
            // 
            resources.ApplyResources(this.LabPoints, "LabPoints");
            this.LabPoints.Name = "LabPoints";
            // 
            // LabLocFrom
            // 
            resources.ApplyResources(this.LabLocFrom, "LabLocFrom");
            this.LabLocFrom.Name = "LabLocFrom";
            // 
            // LabLocTo
            // 
            resources.ApplyResources(this.LabLocTo, "LabLocTo");
            this.LabLocTo.Name = "LabLocTo";
            // 
            // LabStartTime
            // 
            resources.ApplyResources(this.LabStartTime, "LabStartTime");
            this.LabStartTime.Name = "LabStartTime";
            // 
            // LabEndTime
            // 
            resources.ApplyResources(this.LabEndTime, "LabEndTime");
            this.LabEndTime.Name = "LabEndTime";
            // 
            // LabIntervalMs
            // 
            resources.ApplyResources(this.LabIntervalMs, "LabIntervalMs");
            this.LabIntervalMs.Name = "LabIntervalMs";
            // 
            // LbPoints
            // 
            resources.ApplyResources(this.LbPoints, "LbPoints");
            this.LbPoints.Name = "LbPoints";
            // 
            // LbLocFrom
            // 
            resources.ApplyResources(this.LbLocFrom, "LbLocFrom");
            this.LbLocFrom.Name = "LbLocFrom";
            // 
            // LbLocTo
            // 
            resources.ApplyResources(this.LbLocTo, "LbLocTo");
            this.LbLocTo.Name = "LbLocTo";
            // 
            // PanStartTime
            // 
            this.PanStartTime.Controls.Add(this.LbStartTime);
            resources.ApplyResources(this.PanStartTime, "PanStartTime");
            this.PanStartTime.Name = "PanStartTime";
            // 
            // LbStartTime
            // 
            resources.ApplyResources(this.LbStartTime, "LbStartTime");
            this.LbStartTime.Name = "LbStartTime";
            // 
            // LbEndTime
            // 
            resources.ApplyResources(this.LbEndTime, "LbEndTime");
            this.LbEndTime.Name = "LbEndTime";
            // 
            // LbStatus
            // 
            resources.ApplyResources(this.LbStatus, "LbStatus");
            this.LbStatus.Name = "LbStatus";
            // 
            // GbTracking
            // 
            resources.ApplyResources(this.GbTracking, "GbTracking");
            this.GbTracking.Controls.Add(this.LabX);
            this.GbTracking.Controls.Add(this.NudTestStartTime_NowDelaySec);
            this.GbTracking.Controls.Add(this.LbStartTimeMessage);
            this.GbTracking.Controls.Add(this.PanelTrackingMessage);
            this.GbTracking.Controls.Add(this.CbUseTestStartEndTime);
            this.GbTracking.Controls.Add(this.ProgressBar);
            this.GbTracking.Controls.Add(this.BtnStartStop);
            this.GbTracking.Name = "GbTracking";
            this.GbTracking.TabStop = false;
            // 
            // LabX
            // 
            resources.ApplyResources(this.LabX, "LabX");
            this.LabX.Name = "LabX";
            // 
            // NudTestStartTime_NowDelaySec
            // 
            resources.ApplyResources(this.NudTestStartTime_NowDelaySec, "NudTestStartTime_NowDelaySec");
            this.NudTestStartTime_NowDelaySec.DataBindings.Add(new System.Windows.Forms.Binding("Value", global::MITEVEX.SatelliteTracker.Properties.Settings.Default, "TestStartTimeDelaySec", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.NudTestStartTime_NowDelaySec.Maximum = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.NudTestStartTime_NowDelaySec.Name = "NudTestStartTime_NowDelaySec";
            this.NudTestStartTime_NowDelaySec.Value = global::MITEVEX.SatelliteTracker.Properties.Settings.Default.TestStartTimeDelaySec;
            this.NudTestStartTime_NowDelaySec.ValueChanged += new System.EventHandler(this.NudTestStartTime_NowDelaySec_ValueChanged);
            // 
            // LbStartTimeMessage
            // 
            resources.ApplyResources(this.LbStartTimeMessage, "LbStartTimeMessage");
            this.LbStartTimeMessage.Name = "LbStartTimeMessage";
            // 
            // PanelTrackingMessage
            // 
            resources.ApplyResources(this.PanelTrackingMessage, "PanelTrackingMessage");
            this.PanelTrackingMessage.Controls.Add(this.LbLogFilePath);
            this.PanelTrackingMessage.Controls.Add(this.LbCameraStatus);
            this.PanelTrackingMessage.Controls.Add(this.LbStatus);
            this.PanelTrackingMessage.Name = "PanelTrackingMessage";
            // 
            // LbLogFilePath
            // 
            resources.ApplyResources(this.LbLogFilePath, "LbLogFilePath");
            this.LbLogFilePath.ForeColor = System.Drawing.SystemColors.GrayText;
            this.LbLogFilePath.Name = "LbLogFilePath";
            // 
            // LbCameraStatus
            // 
            resources.ApplyResources(this.LbCameraStatus, "LbCameraStatus");
            this.LbCameraStatus.Name = "LbCameraStatus";
            // 
            // CbUseTestStartEndTime
            // 
            resources.ApplyResources(this.CbUseTestStartEndTime, "CbUseTestStartEndTime");
            this.CbUseTestStartEndTime.Checked = global::MITEVEX.SatelliteTracker.Properties.Settings.Default.UseTestStartTime;
            this.CbUseTestStartEndTime.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::MITEVEX.SatelliteTracker.Properties.Settings.Default, "UseTestStartTime", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CbUseTestStartEndTime.Name = "CbUseTestStartEndTime";
            this.CbUseTestStartEndTime.UseVisualStyleBackColor = true;
            this.CbUseTestStartEndTime.CheckedChanged += new System.EventHandler(this.CbUseTestStartEndTime_CheckedChanged);
            // 
            // ProgressBar
            // 
            resources.ApplyResources(this.ProgressBar, "ProgressBar");
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // BtnStartStop
            // 
            resources.ApplyResources(this.BtnStartStop, "BtnStartStop");
            this.BtnStartStop.Name = "BtnStartStop";
            this.BtnStartStop.UseVisualStyleBackColor = true;
            this.BtnStartStop.Click += new System.EventHandler(this.BtnStartStop_Click);
            // 
            // GbCamera
            // 
            resources.ApplyResources(this.GbCamera, "GbCamera");
            this.GbCamera.Controls.Add(this.BtnCameraMoreSettings);
            this.GbCamera.Controls.Add(this.LbFramePeriodError);
            this.GbCamera.Controls.Add(this.NudFramePeriod);
            this.GbCamera.Controls.Add(this.NudExposureLength);
            this.GbCamera.Controls.Add(this.LbFramePeriod);
            this.GbCamera.Controls.Add(this.LbExposureLength);
            this.GbCamera.Controls.Add(this.BtnChoose);
            this.GbCamera.Controls.Add(this.LbDriverId);
            this.GbCamera.Controls.Add(this.BtnCameraConnect);
            this.GbCamera.Controls.Add(this.BtnCameraProp);
            this.GbCamera.Name = "GbCamera";
            this.GbCamera.TabStop = false;
            // 
            // BtnCameraMoreSettings
            // 
            resources.ApplyResources(this.BtnCameraMoreSettings, "BtnCameraMoreSettings");
            this.BtnCameraMoreSettings.Name = "BtnCameraMoreSettings";
            this.BtnCameraMoreSettings.UseVisualStyleBackColor = true;
            this.BtnCameraMoreSettings.Click += new System.EventHandler(this.BtnCameraMoreSettings_Click);
            // 
            // LbFramePeriodError
            // 
            resources.ApplyResources(this.LbFramePeriodError, "LbFramePeriodError");
            this.LbFramePeriodError.ForeColor = System.Drawing.Color.Red;
            this.LbFramePeriodError.Name = "LbFramePeriodError";
            // 
            // NudFramePeriod
            // 
            this.NudFramePeriod.DataBindings.Add(new System.Windows.Forms.Binding("Value", global::MITEVEX.SatelliteTracker.Properties.Settings.Default, "CameraPeriodSec", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.NudFramePeriod.DecimalPlaces = 2;
            resources.ApplyResources(this.NudFramePeriod, "NudFramePeriod");
            this.NudFramePeriod.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.NudFramePeriod.Name = "NudFramePeriod";
            this.NudFramePeriod.Value = global::MITEVEX.SatelliteTracker.Properties.Settings.Default.CameraPeriodSec;
            this.NudFramePeriod.ValueChanged += new System.EventHandler(this.NudCamera_ValueChanged);
            // 
            // NudExposureLength
            // 
            this.NudExposureLength.DataBindings.Add(new System.Windows.Forms.Binding("Value", global::MITEVEX.SatelliteTracker.Properties.Settings.Default, "CameraExposureSec", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.NudExposureLength.DecimalPlaces = 3;
            resources.ApplyResources(this.NudExposureLength, "NudExposureLength");
            this.NudExposureLength.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.NudExposureLength.Name = "NudExposureLength";
            this.NudExposureLength.Value = global::MITEVEX.SatelliteTracker.Properties.Settings.Default.CameraExposureSec;
            this.NudExposureLength.ValueChanged += new System.EventHandler(this.NudCamera_ValueChanged);
            // 
            // LbFramePeriod
            // 
            resources.ApplyResources(this.LbFramePeriod, "LbFramePeriod");
            this.LbFramePeriod.Name = "LbFramePeriod";
            // 
            // LbExposureLength
            // 
            resources.ApplyResources(this.LbExposureLength, "LbExposureLength");
            this.LbExposureLength.Name = "LbExposureLength";
            // 
            // BtnChoose
            // 
            resources.ApplyResources(this.BtnChoose, "BtnChoose");
            this.BtnChoose.Name = "BtnChoose";
            this.BtnChoose.UseVisualStyleBackColor = true;
            this.BtnChoose.Click += new System.EventHandler(this.BtnChoose_Click);
            // 
            // LbDriverId
            // 
            resources.ApplyResources(this.LbDriverId, "LbDriverId");
            this.LbDriverId.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LbDriverId.Name = "LbDriverId";
            // 
            // BtnCameraConnect
            // 
            resources.ApplyResources(this.BtnCameraConnect, "BtnCameraConnect");
            this.BtnCameraConnect.Name = "BtnCameraConnect";
            this.BtnCameraConnect.UseVisualStyleBackColor = true;
            this.BtnCameraConnect.Click += new System.EventHandler(this.BtnCameraConnect_Click);
            // 
            // BtnCameraProp
            // 
            resources.ApplyResources(this.BtnCameraProp, "BtnCameraProp");
            this.BtnCameraProp.Name = "BtnCameraProp";
            this.BtnCameraProp.UseVisualStyleBackColor = true;
            this.BtnCameraProp.Click += new System.EventHandler(this.BtnCameraProp_Click);
            // 
            // GbMountClock
            // 
            resources.ApplyResources(this.GbMountClock, "GbMountClock");
            this.GbMountClock.Controls.Add(this.BtnMountClockRead);
            this.GbMountClock.Controls.Add(this.LbMountClock);
            this.GbMountClock.Controls.Add(this.BtnMountClockSet);
            this.GbMountClock.Name = "GbMountClock";
            this.GbMountClock.TabStop = false;
            // 
            // BtnMountClockRead
            // 
            resources.ApplyResources(this.BtnMountClockRead, "BtnMountClockRead");
            this.BtnMountClockRead.Name = "BtnMountClockRead";
            this.BtnMountClockRead.UseVisualStyleBackColor = true;
            this.BtnMountClockRead.Click += new System.EventHandler(this.BtnMountClockRead_Click);
            // 
            // LbMountClock
            // 
            resources.ApplyResources(this.LbMountClock, "LbMountClock");
            this.LbMountClock.Name = "LbMountClock";
            // 
            // BtnMountClockSet
            // 
            resources.ApplyResources(this.BtnMountClockSet, "BtnMountClockSet");
            this.BtnMountClockSet.Name = "BtnMountClockSet";
            this.BtnMountClockSet.UseVisualStyleBackColor = true;
            this.BtnMountClockSet.Click += new System.EventHandler(this.BtnMountClockSet_Click);
            // 
            // TimerUIClock
            // 
            this.TimerUIClock.Enabled = true;
            this.TimerUIClock.Interval = 150;
            this.TimerUIClock.Tick += new System.EventHandler(this.TimerUIClock_Tick);
            // 
            // PanelTop
            // 
            resources.ApplyResources(this.PanelTop, "PanelTop");
            this.PanelTop.Controls.Add(this.GbConnect);
            this.PanelTop.Controls.Add(this.GbCamera);
            this.PanelTop.Name = "PanelTop";
            // 
            // GbOffset
            // 
            resources.ApplyResources(this.GbOffset, "GbOffset");
            this.GbOffset.Controls.Add(this.LabOffsetDiff);
            this.GbOffset.Controls.Add(this.LbOffsetAbs2);
            this.GbOffset.Controls.Add(this.LbOffsetAbs1);
            this.GbOffset.Controls.Add(this.LabOffsetAbs2);
            this.GbOffset.Controls.Add(this.LabOffsetAbs1);
            this.GbOffset.Controls.Add(this.LabOffsetAbs);
            this.GbOffset.Controls.Add(this.NudOffsetDiffS);
            this.GbOffset.Controls.Add(this.NudOffsetDiffM);
            this.GbOffset.Controls.Add(this.LabOffsetDiffM);
            this.GbOffset.Controls.Add(this.LabOffsetDiffD);
            this.GbOffset.Controls.Add(this.NudOffsetDiffD);
            this.GbOffset.Controls.Add(this.LabOffsetDiffS);
            this.GbOffset.Controls.Add(this.PanelDir);
            this.GbOffset.Name = "GbOffset";
            this.GbOffset.TabStop = false;
            // 
            // LabOffsetDiff
            // 
            resources.ApplyResources(this.LabOffsetDiff, "LabOffsetDiff");
            this.LabOffsetDiff.Name = "LabOffsetDiff";
            // 
            // LbOffsetAbs2
            // 
            resources.ApplyResources(this.LbOffsetAbs2, "LbOffsetAbs2");
            this.LbOffsetAbs2.Name = "LbOffsetAbs2";
            // 
            // LbOffsetAbs1
            // 
            resources.ApplyResources(this.LbOffsetAbs1, "LbOffsetAbs1");
            this.LbOffsetAbs1.Name = "LbOffsetAbs1";
            // 
            // LabOffsetAbs2
            // 
            resources.ApplyResources(this.LabOffsetAbs2, "LabOffsetAbs2");
            this.LabOffsetAbs2.Name = "LabOffsetAbs2";
            // 
            // LabOffsetAbs1
            // 
            resources.ApplyResources(this.LabOffsetAbs1, "LabOffsetAbs1");
            this.LabOffsetAbs1.Name = "LabOffsetAbs1";
            // 
            // LabOffsetAbs
            // 
            resources.ApplyResources(this.LabOffsetAbs, "LabOffsetAbs");
            this.LabOffsetAbs.Name = "LabOffsetAbs";
            // 
            // NudOffsetDiffS
            // 
            this.NudOffsetDiffS.DecimalPlaces = 1;
            this.NudOffsetDiffS.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            resources.ApplyResources(this.NudOffsetDiffS, "NudOffsetDiffS");
            this.NudOffsetDiffS.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.NudOffsetDiffS.Name = "NudOffsetDiffS";
            this.NudOffsetDiffS.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // NudOffsetDiffM
            // 
            resources.ApplyResources(this.NudOffsetDiffM, "NudOffsetDiffM");
            this.NudOffsetDiffM.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.NudOffsetDiffM.Name = "NudOffsetDiffM";
            // 
            // LabOffsetDiffM
            // 
            resources.ApplyResources(this.LabOffsetDiffM, "LabOffsetDiffM");
            this.LabOffsetDiffM.Name = "LabOffsetDiffM";
            // 
            // LabOffsetDiffD
            // 
            resources.ApplyResources(this.LabOffsetDiffD, "LabOffsetDiffD");
            this.LabOffsetDiffD.Name = "LabOffsetDiffD";
            // 
            // NudOffsetDiffD
            // 
            resources.ApplyResources(this.NudOffsetDiffD, "NudOffsetDiffD");
            this.NudOffsetDiffD.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.NudOffsetDiffD.Name = "NudOffsetDiffD";
            // 
            // LabOffsetDiffS
            // 
            resources.ApplyResources(this.LabOffsetDiffS, "LabOffsetDiffS");
            this.LabOffsetDiffS.Name = "LabOffsetDiffS";
            // 
            // PanelDir
            // 
            resources.ApplyResources(this.PanelDir, "PanelDir");
            this.PanelDir.Controls.Add(this.BtnD1p, 2, 1);
            this.PanelDir.Controls.Add(this.BtnD2p, 1, 0);
            this.PanelDir.Controls.Add(this.BtnD1n, 0, 1);
            this.PanelDir.Controls.Add(this.BtnD2n, 1, 2);
            this.PanelDir.Name = "PanelDir";
            // 
            // BtnD1p
            // 
            resources.ApplyResources(this.BtnD1p, "BtnD1p");
            this.BtnD1p.Name = "BtnD1p";
            this.BtnD1p.UseVisualStyleBackColor = true;
            this.BtnD1p.Click += new System.EventHandler(this.BtnD_Click);
            // 
            // BtnD2p
            // 
            resources.ApplyResources(this.BtnD2p, "BtnD2p");
            this.BtnD2p.Name = "BtnD2p";
            this.BtnD2p.UseVisualStyleBackColor = true;
            this.BtnD2p.Click += new System.EventHandler(this.BtnD_Click);
            // 
            // BtnD1n
            // 
            resources.ApplyResources(this.BtnD1n, "BtnD1n");
            this.BtnD1n.Name = "BtnD1n";
            this.BtnD1n.UseVisualStyleBackColor = true;
            this.BtnD1n.Click += new System.EventHandler(this.BtnD_Click);
            // 
            // BtnD2n
            // 
            resources.ApplyResources(this.BtnD2n, "BtnD2n");
            this.BtnD2n.Name = "BtnD2n";
            this.BtnD2n.UseVisualStyleBackColor = true;
            this.BtnD2n.Click += new System.EventHandler(this.BtnD_Click);
            // 
            // MenuStrip
            // 
            this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuLanguage});
            resources.ApplyResources(this.MenuStrip, "MenuStrip");
            this.MenuStrip.Name = "MenuStrip";
            // 
            // MenuLanguage
            // 
            this.MenuLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuLangEn,
            this.MenuLangZh});
            this.MenuLanguage.Name = "MenuLanguage";
            resources.ApplyResources(this.MenuLanguage, "MenuLanguage");
            // 
            // MenuLangEn
            // 
            this.MenuLangEn.Name = "MenuLangEn";
            resources.ApplyResources(this.MenuLangEn, "MenuLangEn");
            this.MenuLangEn.Tag = "en-US";
            this.MenuLangEn.Click += new System.EventHandler(this.MenuLangItem_Click);
            // 
            // MenuLangZh
            // 
            this.MenuLangZh.Name = "MenuLangZh";
            resources.ApplyResources(this.MenuLangZh, "MenuLangZh");
            this.MenuLangZh.Tag = "zh-Hans";
            this.MenuLangZh.Click += new System.EventHandler(this.MenuLangItem_Click);
            // 
            // FmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GbOffset);
            this.Controls.Add(this.PanelTop);
            this.Controls.Add(this.GbMountClock);
            this.Controls.Add(this.GbFile);
            this.Controls.Add(this.GbTracking);
            this.Controls.Add(this.MenuStrip);
            this.MainMenuStrip = this.MenuStrip;
            this.Name = "FmMain";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FmMain_FormClosed);
            this.GbConnect.ResumeLayout(false);
            this.GbFile.ResumeLayout(false);
            this.LayFileInfo.ResumeLayout(false);
            this.LayFileInfo.PerformLayout();
            this.PaneInterval.ResumeLayout(false);
            this.PaneInterval.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudOverrideIntervalMs)).EndInit();
            this.PanStartTime.ResumeLayout(false);
            this.PanStartTime.PerformLayout();
            this.GbTracking.ResumeLayout(false);
            this.GbTracking.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudTestStartTime_NowDelaySec)).EndInit();
            this.PanelTrackingMessage.ResumeLayout(false);
            this.PanelTrackingMessage.PerformLayout();
            this.GbCamera.ResumeLayout(false);
            this.GbCamera.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudFramePeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudExposureLength)).EndInit();
            this.GbMountClock.ResumeLayout(false);
            this.GbMountClock.PerformLayout();
            this.PanelTop.ResumeLayout(false);
            this.GbOffset.ResumeLayout(false);
            this.GbOffset.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudOffsetDiffS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudOffsetDiffM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudOffsetDiffD)).EndInit();
            this.PanelDir.ResumeLayout(false);
            this.MenuStrip.ResumeLayout(false);
            this.MenuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private OpenFileDialog OpenFileDialog;
        private Button BtnOpenFile;
        private Button BtnMountConnect;
        private Button BtnMountProp;
        private GroupBox GbConnect;
        private GroupBox GbFile;
        private Label LbStartTime;
        private Label LabStartTime;
        private Label LbLocTo;
        private Label LbLocFrom;
        private Label LbPoints;
        private Label LbStatus;
        private GroupBox GbTracking;
        private Button BtnStartStop;
        private GroupBox GbCamera;
        private Button BtnCameraConnect;
        private Button BtnCameraProp;
        private Label LbDriverId;
        private Button BtnChoose;
        private ProgressBar ProgressBar;
        private Label LabLocFrom;
        private TableLayoutPanel LayFileInfo;
        private Label LabPoints;
        private Label LabLocTo;
        private Label LabEndTime;
        private Label LbEndTime;
        private Label LabIntervalMs;
        private Label LbIntervalMs;
        private Panel PanStartTime;
        private Label LbFilePath;
        private CheckBox CbUseTestStartEndTime;
        private GroupBox GbMountClock;
        private Button BtnMountClockRead;
        private Label LbMountClock;
        private Button BtnMountClockSet;
        private Timer TimerUIClock;
        private Label LbFramePeriodError;
        private NumericUpDown NudFramePeriod;
        private NumericUpDown NudExposureLength;
        private Label LbFramePeriod;
        private Label LbExposureLength;
        private Label LbCameraStatus;
        private Label LbLogFilePath;
        private Button BtnCameraMoreSettings;
        private Panel PanelTop;
        private GroupBox GbOffset;
        private NumericUpDown NudOffsetDiffS;
        private NumericUpDown NudOffsetDiffM;
        private Label LabOffsetDiffM;
        private Label LabOffsetDiffD;
        private NumericUpDown NudOffsetDiffD;
        private Label LabOffsetDiffS;
        private TableLayoutPanel PanelDir;
        private Button BtnD1p;
        private Button BtnD2p;
        private Button BtnD1n;
        private Button BtnD2n;
        private Label LabOffsetDiff;
        private Label LabOffsetAbs2;
        private Label LabOffsetAbs1;
        private Label LabOffsetAbs;
        private Label LbOffsetAbs2;
        private Label LbOffsetAbs1;
        private Panel PanelTrackingMessage;
        private Label LbStartTimeMessage;
        private MenuStrip MenuStrip;
        private ToolStripMenuItem MenuLanguage;
        private ToolStripMenuItem MenuLangEn;
        private ToolStripMenuItem MenuLangZh;
        private NumericUpDown NudTestStartTime_NowDelaySec;
        private Panel PaneInterval;
        private CheckBox CbOverrideInterval;
        private NumericUpDown NudOverrideIntervalMs;
        private Label LabX;
    }
}
