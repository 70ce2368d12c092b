using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using MITEVEX.SatelliteTracker.Properties;

namespace MITEVEX.SatelliteTracker {
    static class Program {
        [STAThread]
        static void Main() {
            // The language chosen in the menu takes effect at the next start.
            if (!string.IsNullOrEmpty(Settings.Default.ChosenCulture)) {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(Settings.Default.ChosenCulture);
            }
            Application.EnableVisualStyles();
            Application.Run(new FmMain());
        }
    }
}
