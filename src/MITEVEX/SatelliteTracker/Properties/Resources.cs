/*
 * Reads the app icon from the assembly's embedded resources through one shared ResourceManager;
 * each access to Icon looks it up again.
 */
using System.Drawing;
using System.Resources;

namespace MITEVEX.SatelliteTracker.Properties {
    internal static class Resources {
        static readonly ResourceManager ResourceManager = new ResourceManager("MITEVEX.SatelliteTracker.Properties.Resources", typeof(Resources).Assembly);

        internal static Icon Icon => (Icon)ResourceManager.GetObject(nameof(Icon));
    }
}
