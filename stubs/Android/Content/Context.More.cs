// Stands in for Mono.Android's Android.Content.Context (android.content.Context): the members the app calls, as
// one context (the app's package) serves them here. The files directory is this user's personal folder, the
// external files directory a folder under it; system services are one of each per process; a permission counts
// as granted once an activity has asked for it (see Activity.RequestPermissions); started activities are recorded,
// not run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    public partial class Context
    {
        public const string ConnectivityService = "connectivity";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string PowerService = "power";

        static readonly HashSet<string> granted = new HashSet<string>();
        static readonly List<Intent> startedActivities = new List<Intent>();
        static readonly Dictionary<string, ISharedPreferences> preferences = new Dictionary<string, ISharedPreferences>();
        static readonly Resources resources = new Resources();
        static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>
        {
            [ConnectivityService] = new Android.Net.ConnectivityManager(),
            [LocationService] = new Android.Locations.LocationManager(),
            [NotificationService] = new Android.App.NotificationManager(),
            [PowerService] = new PowerManager(),
        };

        public Context()
        {
        }

        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The package name, as the app's AndroidManifest.xml (beside the running program) gives it.</summary>
        public virtual string PackageName => Manifest("package");

        public virtual Context ApplicationContext => Android.App.Application.Context ?? this;

        public virtual Resources Resources => resources;

        public virtual AssetManager Assets { get; } = new AssetManager();

        public virtual ContentResolver ContentResolver { get; } = new ContentResolver();

        public virtual PackageManager PackageManager { get; } = new AppPackageManager();

        public virtual Java.IO.File FilesDir => Directory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal, System.Environment.SpecialFolderOption.Create));

        public virtual Java.IO.File GetExternalFilesDir(string type) =>
            Directory(Path.Combine(FilesDir.AbsolutePath, "external", type ?? ""));

        static Java.IO.File Directory(string path)
        {
            System.IO.Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (preferences)
            {
                if (!preferences.TryGetValue(name, out var prefs))
                    preferences[name] = prefs = new SharedPreferences();
                return prefs;
            }
        }

        public virtual Java.Lang.Object GetSystemService(string name) => services.TryGetValue(name, out var service) ? service : null;

        /// <summary>
        /// Always null in this stub; Android returns the drawable for the id, or throws
        /// Resources.NotFoundException when there is none.
        /// </summary>
        public Drawable GetDrawable(int id) => null;

        public virtual Permission CheckSelfPermission(string permission)
        {
            lock (granted)
                return granted.Contains(permission) ? Permission.Granted : Permission.Denied;
        }

        internal static void Grant(string permission)
        {
            lock (granted)
                granted.Add(permission);
        }

        /// <summary>
        /// Does nothing here; Android grants the package access to the uri.
        /// </summary>
        public virtual void GrantUriPermission(string toPackage, Android.Net.Uri uri, ActivityFlags modeFlags)
        {
        }

        /// <summary>The intents given to StartActivity (settings screens and the like), oldest first.</summary>
        public static IReadOnlyList<Intent> StartedActivities
        {
            get { lock (startedActivities) return startedActivities.ToArray(); }
        }

        public virtual void StartActivity(Intent intent)
        {
            lock (startedActivities)
                startedActivities.Add(intent);
        }

        /// <summary>
        /// Neither call creates or runs a service in this stub; each only builds the component
        /// name. Android starts the service and calls its OnStartCommand.
        /// </summary>
        public virtual ComponentName StartService(Intent service) => Component(service);

        public virtual ComponentName StartForegroundService(Intent service) => Component(service);

        ComponentName Component(Intent service) => new ComponentName(PackageName, service.ComponentType?.FullName);

        /// <summary>Creates the service the intent names and connects it: the connection gets what its OnBind returns.</summary>
        public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags)
        {
            // Each call makes a new service instance without calling OnCreate. The connection is
            // told before BindService returns, unlike Android, where it is told later on the main
            // thread.
            var instance = (Android.App.Service)Activator.CreateInstance(service.ComponentType);
            conn.OnServiceConnected(Component(service), instance.OnBind(service));
            return true;
        }

        public virtual void UnbindService(IServiceConnection conn)
        {
        }

        internal static string Manifest(string attribute)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
            var match = System.IO.File.Exists(file) ? Regex.Match(System.IO.File.ReadAllText(file), "\\s" + attribute + "=\"([^\"]*)\"") : null;
            return match != null && match.Success ? match.Groups[1].Value : null;
        }

        sealed class AppPackageManager : PackageManager
        {
            public override PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) =>
                new PackageInfo { VersionName = Manifest("android:versionName") };
        }
    }
}
