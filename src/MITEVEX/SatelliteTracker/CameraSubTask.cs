using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using MITEVEX.SatelliteTracker.Properties;

namespace MITEVEX.SatelliteTracker
{
    /// <summary>
    /// The camera's part of a tracking run: one exposure every frame period, each logged.
    /// </summary>
    internal static class CameraSubTask
    {
        public static Task OperateCameraAsync(TrackParameters trackParam, string logFileFolder, CancellationToken cancellationToken, IProgress<string> progress)
        {
            return Task.Run(() => OperateCamera_Blocking(trackParam, logFileFolder, cancellationToken, progress));
        }

        private static void OperateCamera_Blocking(TrackParameters trackParam, string logFileFolder, CancellationToken cancellationToken, IProgress<string> progress)
        {
            var camera = trackParam.Camera;
            // Combine adds the separator Mono needs: there the folder's trailing backslash is part
            // of its name.
            using (var log = new StreamWriter(Path.Combine(logFileFolder, "Camera.log"), true))
            {
                try
                {
                    var frameStart = DateTime.UtcNow;
                    for (var frame = 1; !cancellationToken.IsCancellationRequested; frame++)
                    {
                        camera.StartExposure(trackParam.CameraExposure.TotalSeconds, true);
                        while (!camera.ImageReady)
                        {
                            if (cancellationToken.WaitHandle.WaitOne(10))
                            {
                                return;  // The frame cut short by the end of the run is not logged.
                            }
                        }
                        log.WriteLine("{0},{1},{2}", frame, camera.LastExposureStartTime, trackParam.CameraExposure.TotalSeconds);
                        log.Flush();
                        progress.Report(string.Format(Messages.CameraFrame, frame));

                        // Frames keep to the period from the first one; a late frame starts at once.
                        frameStart += trackParam.CameraPeriod;
                        var wait = frameStart - DateTime.UtcNow;
                        cancellationToken.WaitHandle.WaitOne(wait > TimeSpan.Zero ? wait : TimeSpan.Zero);
                    }
                }
                catch (ASCOM.DriverException ex)
                {
                    // Ends the camera part only; the tracking goes on.
                    progress.Report(Messages.Error + ": " + ex.Message);
                }
            }
        }
    }
}
