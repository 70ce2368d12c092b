using System.Windows.Forms;

namespace MITEVEX.SatelliteTracker {
    /// <summary>
    /// How the mount's app is reached. The fields are bound to the settings, so a change applies
    /// at once.
    /// </summary>
    public partial class FmMountSettings : Form {
        public FmMountSettings() {
            InitializeComponent();
        }
    }
}
