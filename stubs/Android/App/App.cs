// Stands in for Mono.Android's Android.App: the application, activities, services, pending intents,
// notification channels and the manifest attributes. Permission requests come back granted through the
// activity's OnRequestPermissionsResult; started activities and services are not run (the host does that), but for
// the camera and the gallery, which hand back the picture a test or the host gives them (Activity.NextPicture).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        static Context context;

        public Application()
        {
            context = this;
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            context = this;
        }

        /// <summary>The application's context: the last Application created.</summary>
        public static Context Context => context;

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : ContextWrapper
    {
        public Activity()
        {
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual IWindowManager WindowManager { get; } = new WindowManagerImpl();

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
        }

        /// <summary>The activity is no longer visible (the home button).</summary>
        protected virtual void OnStop()
        {
        }

        /// <summary>The stopped activity comes back (the app reopened).</summary>
        protected virtual void OnRestart()
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        /// <summary>The user grants every permission asked for.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            var results = new Permission[permissions.Length];
            foreach (var permission in permissions)
                Grant(permission);
            OnRequestPermissionsResult(requestCode, permissions, results);
        }

        public virtual bool ShouldShowRequestPermissionRationale(string permission) => false;

        /// <summary>The picture file (a JPEG or PNG on this machine) that the camera takes or the gallery hands back when
        /// the app asks for one; null: the user backs out of them. A test or the host sets it.</summary>
        public static string NextPicture { get; set; }

        /// <summary>The camera (MediaStore.ActionImageCapture) writes the next picture where the intent's output uri
        /// says; the gallery (Intent.ActionGetContent) hands back its uri. Either closes later, on the main thread, with
        /// OnActivityResult: Ok, or Canceled when there is no picture. Other activities are not run.</summary>
        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            var camera = intent.Action == Android.Provider.MediaStore.ActionImageCapture;
            if (!camera && intent.Action != Intent.ActionGetContent)
                return;
            var picture = NextPicture;
            Intent data = null;
            if (picture != null && camera)
            {
                var output = (Android.Net.Uri)intent.Extras[Android.Provider.MediaStore.ExtraOutput];
                System.IO.File.Copy(picture, AndroidX.Core.Content.FileProvider.GetPathForUri(output) ?? output.Path, true);
            }
            else if (picture != null)
                data = new Intent(null, Android.Net.Uri.FromFile(new Java.IO.File(picture)));
            Looper.MainLooper.Post(() => OnActivityResult(requestCode, picture == null ? Result.Canceled : Result.Ok, data));
        }

        sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
        {
            public Display DefaultDisplay { get; } = new Display();
        }
    }

    public abstract class Service : ContextWrapper
    {
        protected Service()
        {
        }

        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract IBinder OnBind(Intent intent);

        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) =>
            StartCommandResult.Sticky;

        public virtual void OnTaskRemoved(Intent rootIntent)
        {
        }

        int foregroundId;

        public void StartForeground(int id, Notification notification)
        {
            foregroundId = id;
            NotificationManager.Post(id, notification);
        }

        /// <summary>The service leaves the foreground; its notification goes too if asked.</summary>
        public void StopForeground(bool removeNotification)
        {
            if (removeNotification)
                NotificationManager.Cancel(foregroundId);
        }

        public void StopSelf()
        {
        }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2,
    }

    public enum StartCommandResult
    {
        Sticky = 1,
    }

    public enum NotificationImportance
    {
        Default = 3,
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 134217728,
        OneShot = 1073741824,
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Intent intent)
        {
            Intent = intent;
        }

        internal Intent Intent { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent(intent);
    }

    /// <summary>A notification as built by NotificationCompat.Builder.</summary>
    public class Notification : Java.Lang.Object
    {
        public string ChannelId { get; set; }
        public string ContentTitle { get; set; }
        public string ContentText { get; set; }
        public PendingIntent ContentIntent { get; set; }
    }

    public sealed class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
        }

        public string Description { get; set; }
    }

    /// <summary>Records the notifications shown, newest last; a channel needs nothing kept.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        static readonly List<(int Id, Notification Notification)> posted = new List<(int, Notification)>();

        public static IReadOnlyList<(int Id, Notification Notification)> Posted
        {
            get { lock (posted) return posted.ToArray(); }
        }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
        }

        internal static void Post(int id, Notification notification)
        {
            lock (posted)
            {
                posted.RemoveAll(p => p.Id == id);
                posted.Add((id, notification));
            }
        }

        internal static void Cancel(int id)
        {
            lock (posted)
                posted.RemoveAll(p => p.Id == id);
        }
    }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public bool UsesCleartextTraffic { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public ForegroundService ForegroundServiceType { get; set; }
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }
}
