using System.Windows.Forms;
using ASCOM.DriverAccess;

namespace MITEVEX.SatelliteTracker {
    /// <summary>
    /// The connected camera driver's other settings, read and written on the driver itself.
    /// </summary>
    public partial class FmCameraMoreSettings : Form {
        public FmCameraMoreSettings(Camera camera) {
            InitializeComponent();
            PropertyGrid.SelectedObject = camera;
        }
    }
}
