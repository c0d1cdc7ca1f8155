/*
 * Platform hooks that open system or app settings and handle battery optimization and saver mode.
 * They also decide whether to wait for GPS and report an advertising identifier paired with a
 * bool, the OS version, the phone and the WFAD version.
 */
using System.Threading.Tasks;

namespace zalletro.Services
{
    public interface IGoToSettingsService
    {
		void GoToSettings();
		void GotoAppSetting();
		Task<bool> IgnoreBatteryOptimizationsIfNeeded();
		bool IsBatterSaverMode();
        void GoToBatterSaverSettings();
        bool ShouldWaitForGPS();
        Task<System.Tuple<string, bool>> IdentifierForAdvertising();
        string GetOSVersion();
        string GetPhone();
        string GetWFADVersion();
    }
}
