/*
 * Android's launcher entry point for the Forms app. OnCreate initializes Forms and its plugins,
 * records the screen size in dp, and registers the shared and Android-specific services. It then
 * creates the notification channel and finally builds App. Later system callbacks for permission
 * answers and activity results are forwarded to the services that asked for them.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using zalletro.Droid.Services;
using zalletro.Services;

namespace zalletro.Droid
{
    /// <summary>
    /// Because rotation and screen-size changes are declared as handled here, Android does not
    /// recreate the activity on rotation, so OnCreate and new App() do not run again.
    /// </summary>
    [Activity(Label = "MelveTia", Icon = "@mipmap/icon", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        public const int NOTIFICATION_ID = 100;
        /// <summary>
        /// This is the channel that CreateNotificationChannel registers; from API 26 on, a posted
        /// notification must name a registered channel.
        /// </summary>
        public const string CHANNEL_ID = "my_notification_channel";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Forms has to be initialized before the popup and map plugins and before
            // LoadApplication.
            Forms.Init(this, savedInstanceState);
            Rg.Plugins.Popup.Popup.Init(this);
            Xamarin.FormsGoogleMaps.Init(this, savedInstanceState);

            // App reads the screen size, in dp, while it is constructed.
            App.ScreenWidth = Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Density;
            // For example, 1080 × 2160 px at density 2.625 gives about 411 × 823 dp.
            App.ScreenHeight = Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density;

            // Every registration happens before App is built, so anything it resolves during
            // construction is already registered. Get hands back one shared instance per interface
            // by default.
            DependencyService.Register<IMessenger, MessengerService>();
            DependencyService.Register<IWFADSQLiteConnectionService, WFADSQLiteConnectionService>();
            DependencyService.Register<IDataBaseService, DataBaseService>();
            DependencyService.Register<IHashService, HashService>();
            DependencyService.Register<IUserService, UserService>();
            DependencyService.Register<IDogService, DogService>();
            DependencyService.Register<IWorkoutService, WorkoutService>();
            DependencyService.Register<IShelterService, ShelterService>();
            DependencyService.Register<ITimeFrameService, TimeFrameService>();
            DependencyService.Register<IActivityService, ActivityService>();
            DependencyService.Register<IBreedService, BreedService>();
            DependencyService.Register<ICachedCareScreenService, CachedCareScreenService>();
            DependencyService.Register<ITimerService, TimerService>();
            DependencyService.Register<ISponsorService, SponsorService>();

            // The implementations from here on are the Android-specific ones.
            DependencyService.Register<IPermission, PermissionHelperClass>();
            DependencyService.Register<ILocationService, AndroidLocationService>();
            DependencyService.Register<IPlatformSpecificErrorMessageService, PlatformSpecificErrorMessageService>();
            DependencyService.Register<IResizeImageService, ResizeImageService>();
            DependencyService.Register<IShareRequestService, ShareRequestService>();
            DependencyService.Register<IPictureChooserTask, AndroidPictureChooserService>();
            DependencyService.Register<IAdInterstitial, AdInterstitial_Droid>();

            // The channel exists before App starts, so any notification raised from then on has a
            // channel to use.
            CreateNotificationChannel();

            LoadApplication(new App());
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // PermissionHelperClass is handed the system dialog's answers before the base class
            // handles them.
            PermissionHelperClass.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            (DependencyService.Get<IPictureChooserTask>() as AndroidPictureChooserService)?.ProcessIntentResult(requestCode, resultCode, data);
        }

        void CreateNotificationChannel()
        {
            // Notification channels exist from API 26 on.
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
                return;

            var channel = new NotificationChannel(CHANNEL_ID, "MelveTia", NotificationImportance.Default)
            {
                Description = "MelveTia notifications"
            };

            var notificationManager = (NotificationManager)GetSystemService(NotificationService);
            // Running this on every OnCreate does no harm, because recreating a channel with an
            // existing id changes at most its name and description.
            notificationManager.CreateNotificationChannel(channel);
        }
    }
}
