/*
 * Holds the user-scoped settings, each stored under its own property name with a typed default,
 * and keeps them between starts. One synchronized instance is shared by the whole program. Forms
 * bind their fields to its properties, so an edit lands in it at once. Saving reassigns every
 * property before writing, so values left at their defaults are written too.
 */
using System.Configuration;

namespace MITEVEX.SatelliteTracker.Properties {
    /// <summary>
    /// The user's settings, saved between starts.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase {
        /// <summary>
        /// Synchronized wraps the instance so access from more than one thread is locked; callers
        /// use Default rather than making their own.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        public override void Save() {
            // Mono saves a setting still at its default as an empty value, which then loads as ""
            // or falls back to the default. Assigned its own value, each is saved as it is.
            foreach (SettingsProperty property in Properties) {
                this[property.Name] = this[property.Name];
            }
            // The base save comes after the loop, so the reassigned values are the ones written.
            base.Save();
        }

        /// <summary>
        /// Bound to NudTimeout, which holds it between 100 and 60000 in steps of 100.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1500")]
        public int CommTimeoutMs { get => (int)this[nameof(CommTimeoutMs)]; set => this[nameof(CommTimeoutMs)] = value; }

        /// <summary>
        /// Bound to NudRetries, limited to 0 to 10; Conversation sends a command once plus this
        /// many repeats, so 2 means up to three sends.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2")]
        public int CommRetries { get => (int)this[nameof(CommRetries)]; set => this[nameof(CommRetries)] = value; }

        [UserScopedSetting, DefaultSettingValue("800")]
        public int Form_Width { get => (int)this[nameof(Form_Width)]; set => this[nameof(Form_Width)] = value; }

        [UserScopedSetting, DefaultSettingValue("640")]
        public int Form_Height { get => (int)this[nameof(Form_Height)]; set => this[nameof(Form_Height)] = value; }

        /// <summary>
        /// Empty means no language was chosen, and Program then leaves the UI culture as it is.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string ChosenCulture { get => (string)this[nameof(ChosenCulture)]; set => this[nameof(ChosenCulture)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string CameraDriverId { get => (string)this[nameof(CameraDriverId)]; set => this[nameof(CameraDriverId)] = value; }

        /// <summary>
        /// This default reaches an app running on the same PC.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("127.0.0.1")]
        public string ConnectHost { get => (string)this[nameof(ConnectHost)]; set => this[nameof(ConnectHost)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ConnectSearchDevice { get => (bool)this[nameof(ConnectSearchDevice)]; set => this[nameof(ConnectSearchDevice)] = value; }

        /// <summary>
        /// Where the search for the mount's app sends its command.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("255.255.255.255")]
        public string SearchAddress { get => (string)this[nameof(SearchAddress)]; set => this[nameof(SearchAddress)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool UseTestStartTime { get => (bool)this[nameof(UseTestStartTime)]; set => this[nameof(UseTestStartTime)] = value; }

        [UserScopedSetting, DefaultSettingValue("30")]
        public decimal TestStartTimeDelaySec { get => (decimal)this[nameof(TestStartTimeDelaySec)]; set => this[nameof(TestStartTimeDelaySec)] = value; }

        [UserScopedSetting, DefaultSettingValue("2")]
        public decimal CameraPeriodSec { get => (decimal)this[nameof(CameraPeriodSec)]; set => this[nameof(CameraPeriodSec)] = value; }

        /// <summary>
        /// Decimal keeps a fraction of a second such as 0.5 exact.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0.5")]
        public decimal CameraExposureSec { get => (decimal)this[nameof(CameraExposureSec)]; set => this[nameof(CameraExposureSec)] = value; }
    }
}
