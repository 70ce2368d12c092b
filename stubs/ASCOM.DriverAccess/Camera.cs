// Stand-in for the ASCOM platform's camera access (ASCOM.DriverAccess), which is a Windows host
// and its device drivers: it offers one simulated camera whose exposures take their real length.
// It holds only the members the satellite tracker calls.
using System;
using System.Windows.Forms;

namespace ASCOM
{
    public class DriverException : Exception
    {
        public DriverException(string message) : base(message) { }
    }
}

namespace ASCOM.DriverAccess
{
    public class Camera : IDisposable
    {
        /// <summary>The id of the one camera this stand-in simulates.</summary>
        public const string SimulatorId = "ASCOM.StandIn.Camera";

        readonly string driverId;
        bool connected;
        DateTime? exposureStart;
        double exposureDuration;

        /// <summary>
        /// The platform's chooser; the stand-in has only its simulated camera to offer.
        /// </summary>
        public static string Choose(string currentId)
        {
            return SimulatorId;
        }

        public Camera(string driverId)
        {
            this.driverId = driverId;
        }

        public bool Connected
        {
            get { return connected; }
            set
            {
                if (driverId != SimulatorId)
                    throw new DriverException("No camera driver with the id '" + driverId + "'");
                connected = value;
            }
        }

        public double ExposureMin { get { return 0.001; } }
        public double ExposureMax { get { return 3600; } }
        public double ExposureResolution { get { return 0.001; } }

        public short BinX { get; set; } = 1;
        public short BinY { get; set; } = 1;

        public void StartExposure(double duration, bool light)
        {
            if (!connected)
                throw new DriverException("The camera is not connected");
            exposureStart = DateTime.UtcNow;
            exposureDuration = duration;
        }

        public bool ImageReady
        {
            get { return exposureStart.HasValue && DateTime.UtcNow >= exposureStart.Value.AddSeconds(exposureDuration); }
        }

        /// <summary>UTC, in the form yyyy-MM-ddTHH:mm:ss.fff; empty before the first exposure.</summary>
        public string LastExposureStartTime
        {
            get { return exposureStart.HasValue ? exposureStart.Value.ToString("yyyy-MM-ddTHH:mm:ss.fff") : ""; }
        }

        public void SetupDialog()
        {
            using (var dialog = new Form { Text = driverId, Width = 320, Height = 120, StartPosition = FormStartPosition.CenterParent })
            {
                dialog.Controls.Add(new Label { Text = "Simulated camera: nothing to set up.", Dock = DockStyle.Fill });
                dialog.ShowDialog();
            }
        }

        public void Dispose()
        {
            connected = false;
        }
    }
}
