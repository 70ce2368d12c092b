using System.Windows.Forms;

namespace MITEVEX.SatelliteTracker {
    partial class FmMountSettings {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmMountSettings));
            this.CbSearchDevice = new System.Windows.Forms.CheckBox();
            this.LabSearchAddress = new System.Windows.Forms.Label();
            this.TbSearchAddress = new System.Windows.Forms.TextBox();
            this.LabHost = new System.Windows.Forms.Label();
            this.TbHost = new System.Windows.Forms.TextBox();
            this.LabTimeout = new System.Windows.Forms.Label();
            this.NudTimeout = new System.Windows.Forms.NumericUpDown();
            this.LabRetries = new System.Windows.Forms.Label();
            this.NudRetries = new System.Windows.Forms.NumericUpDown();
            this.BtnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.NudTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudRetries)).BeginInit();
            this.SuspendLayout();
            // 
            // CbSearchDevice
            // 
            resources.ApplyResources(this.CbSearchDevice, "CbSearchDevice");
            this.CbSearchDevice.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::MITEVEX.SatelliteTracker.Properties.Settings.Default, "ConnectSearchDevice", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CbSearchDevice.Name = "CbSearchDevice";
            // 
            // LabSearchAddress
            // 
            resources.ApplyResources(this.LabSearchAddress, "LabSearchAddress");
            this.LabSearchAddress.Name = "LabSearchAddress";
            // 
            // TbSearchAddress
            // 
            resources.ApplyResources(this.TbSearchAddress, "TbSearchAddress");
            this.TbSearchAddress.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::MITEVEX.SatelliteTracker.Properties.Settings.Default, "SearchAddress", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.TbSearchAddress.Name = "TbSearchAddress";
            // 
            // LabHost
            // 
            resources.ApplyResources(this.LabHost, "LabHost");
            this.LabHost.Name = "LabHost";
            // 
            // TbHost
            // 
            resources.ApplyResources(this.TbHost, "TbHost");
            this.TbHost.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::MITEVEX.SatelliteTracker.Properties.Settings.Default, "ConnectHost", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.TbHost.Name = "TbHost";
            // 
            // LabTimeout
            // 
            resources.ApplyResources(this.LabTimeout, "LabTimeout");
            this.LabTimeout.Name = "LabTimeout";
            // 
            // NudTimeout
            // 
            resources.ApplyResources(this.NudTimeout, "NudTimeout");
            this.NudTimeout.Increment = 100;
            this.NudTimeout.Maximum = 60000;
            this.NudTimeout.Minimum = 100;
            this.NudTimeout.DataBindings.Add(new System.Windows.Forms.Binding("Value", global::MITEVEX.SatelliteTracker.Properties.Settings.Default, "CommTimeoutMs", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.NudTimeout.Name = "NudTimeout";
            // 
            // LabRetries
            // 
            resources.ApplyResources(this.LabRetries, "LabRetries");
            this.LabRetries.Name = "LabRetries";
            // 
            // NudRetries
            // 
            resources.ApplyResources(this.NudRetries, "NudRetries");
            this.NudRetries.Maximum = 10;
            this.NudRetries.DataBindings.Add(new System.Windows.Forms.Binding("Value", global::MITEVEX.SatelliteTracker.Properties.Settings.Default, "CommRetries", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.NudRetries.Name = "NudRetries";
            // 
            // BtnClose
            // 
            resources.ApplyResources(this.BtnClose, "BtnClose");
            this.BtnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.UseVisualStyleBackColor = true;
            // 
            // FmMountSettings
            // 
            this.AcceptButton = this.BtnClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnClose;
            this.Controls.Add(this.CbSearchDevice);
            this.Controls.Add(this.LabSearchAddress);
            this.Controls.Add(this.TbSearchAddress);
            this.Controls.Add(this.LabHost);
            this.Controls.Add(this.TbHost);
            this.Controls.Add(this.LabTimeout);
            this.Controls.Add(this.NudTimeout);
            this.Controls.Add(this.LabRetries);
            this.Controls.Add(this.NudRetries);
            this.Controls.Add(this.BtnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FmMountSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.NudTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NudRetries)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CheckBox CbSearchDevice;
        private Label LabSearchAddress;
        private TextBox TbSearchAddress;
        private Label LabHost;
        private TextBox TbHost;
        private Label LabTimeout;
        private NumericUpDown NudTimeout;
        private Label LabRetries;
        private NumericUpDown NudRetries;
        private Button BtnClose;
    }
}
