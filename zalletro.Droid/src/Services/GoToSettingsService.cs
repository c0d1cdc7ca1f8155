/*
 * Android helpers for opening settings screens, reading the battery saver state, reporting device
 * and app details, and fetching the advertising identifier. Settings screens are launched from the
 * application context rather than an activity, which is why each intent carries NewTask.
 * GoToSettings and GotoAppSetting open the same app details screen and swallow failures.
 * GoToBatterSaverSettings does not catch, so a missing settings screen throws to the caller.
 * Battery optimization handling and GPS waiting are both reported as false.
 */
using System;
using Android;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
using AndroidX.AppCompat.App;
using zalletro.Droid.Services;
using zalletro.Services;
using Google.Ads.Identifier;
using Xamarin.Forms;
using AndroidX.Core.Content;

[assembly: Dependency(typeof(GoToSettingsService))]
namespace zalletro.Droid.Services
{
    class GoToSettingsService : IGoToSettingsService
    {
        public void GoToSettings()
        {
            try
            {
                // The package scheme URI selects this app's own details page in system settings.
                var locationSettingsIntent = new Intent("android.settings.APPLICATION_DETAILS_SETTINGS", Android.Net.Uri.FromParts("package", Android.App.Application.Context.PackageName, null));
                locationSettingsIntent.AddCategory("android.intent.category.DEFAULT");
                locationSettingsIntent.AddFlags(ActivityFlags.NewTask);
                Android.App.Application.Context.StartActivity(locationSettingsIntent);
            }
            catch (Exception)
            {

            }
        }

        public void GoToBatterSaverSettings()
        {
            // Nothing catches here, so if no activity handles this action, the exception reaches
            // the caller.
            var locationSettingsIntent = new Intent("android.settings.BATTERY_SAVER_SETTINGS");
            locationSettingsIntent.AddFlags(ActivityFlags.NewTask);
            Android.App.Application.Context.StartActivity(locationSettingsIntent);

        }


        public bool IsBatterSaverMode()
        {
            // PowerManager.IsPowerSaveMode exists only from API 21, so older devices report
            // battery saver as off.
            if ((int)Build.VERSION.SdkInt < 21)
            {
                return false;
            }
            else
            {
                Context context = Android.App.Application.Context;
                PowerManager powerManager = (PowerManager)context.GetSystemService(Context.PowerService);
                return powerManager.IsPowerSaveMode;
            }
        }

        public System.Threading.Tasks.Task<bool> IgnoreBatteryOptimizationsIfNeeded()
        {
            // Completes immediately with false, without prompting the user or changing any
            // setting.
            return System.Threading.Tasks.Task.FromResult(false);
        }

        public bool ShouldWaitForGPS()
        {
            return false;
        }


        public System.Threading.Tasks.Task<Tuple<string, bool>> IdentifierForAdvertising()
        {

            return System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    Context context = Android.App.Application.Context;

                    // GetAdvertisingIdInfo blocks and may not be called on the main thread, which
                    // is why it runs inside Task.Run.
                    var advertisingIdInfo = AdvertisingIdClient.GetAdvertisingIdInfo(context);

                    return new Tuple<string, bool>(advertisingIdInfo.Id, advertisingIdInfo.IsLimitAdTrackingEnabled);
                }
                catch (Exception)
                {
                }
                // Reached only when the lookup threw; the caller then gets an empty id with
                // limited tracking reported as false.
                return new Tuple<string, bool>("", false);
            });
        }

        public string GetOSVersion()
        {
            return Build.VERSION.Release;
        }

        public string GetPhone()
        {
            return Build.Model;
        }

        public string GetWFADVersion()
        {
            // Returns the versionName from the installed package's manifest, read through
            // PackageManager using the app's own package name.
            var version = Android.App.Application.Context.PackageManager.GetPackageInfo(Android.App.Application.Context.PackageName, 0).VersionName;

            return version;
        }

        public void GotoAppSetting()
        {
            try
            {
                var locationSettingsIntent = new Intent("android.settings.APPLICATION_DETAILS_SETTINGS", Android.Net.Uri.FromParts("package", Android.App.Application.Context.PackageName, null));
                locationSettingsIntent.AddCategory("android.intent.category.DEFAULT");
                locationSettingsIntent.AddFlags(ActivityFlags.NewTask);
                Android.App.Application.Context.StartActivity(locationSettingsIntent);
            }
            catch (Exception)
            {

            }
        }
    }
}
