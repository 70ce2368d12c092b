using System;
using ASCOM.DriverAccess;

namespace MITEVEX.SatelliteTracker
{
    /// <summary>
    /// What a tracking run drives and follows; a null Mount or Camera is left out of the run.
    /// </summary>
    internal class TrackParameters
    {
        public SwMount Mount;
        public Camera Camera;
        public SatFile SatFile;
        public TrackingTimeInfo TrackingTimeInfo;
        public TimeSpan CameraPeriod;
        public TimeSpan CameraExposure;
    }
}
