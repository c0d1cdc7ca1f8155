/*
 * Keeps walk tracking alive as an Android foreground service. AndroidLongRuningServiceImpl,
 * registered with DependencyService, starts the service and binds to it. When the connection
 * reports the binding, DoneBinding calls StartForeground, which posts the ongoing notification. If
 * the active walk view model is still alive, StartForeground also takes a partial wake lock and
 * subscribes that model to location and tick messages. Stop or removing the app task undoes this:
 * it releases the lock, unsubscribes, removes the notification and stops the service.
 */
using System;
using zalletro.Droid.Services;
using zalletro.Messages;
using zalletro.Services;
using zalletro.ViewModels;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.App;
using zalletro.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(AndroidLongRuningServiceImpl))]
namespace zalletro.Droid.Services
{
    [Service(ForegroundServiceType = Android.Content.PM.ForegroundService.TypeLocation, Name = "teldalix.melvetia.wfad.androidLongRuningService") ]
    public class AndroidLongRuningService : Service
    {
        protected readonly IMessenger _messenger;
        protected readonly ILocationService _locationService;

        protected PowerManager _powerManager;
        protected PowerManager.WakeLock _wakeLock;

        /// <summary>
        /// Dependencies are resolved once at construction. The partial wake lock, which keeps the
        /// CPU running while the screen is off, is created here but acquired only in
        /// StartForeground.
        /// </summary>
        public AndroidLongRuningService()
        {
            _messenger = DependencyService.Get<IMessenger>();
            _locationService = DependencyService.Get<ILocationService>();

            _powerManager = (PowerManager)Android.App.Application.Context.GetSystemService(Context.PowerService);
            _wakeLock = _powerManager.NewWakeLock(WakeLockFlags.Partial, "MelveTia tracking");
        }
        /// <summary>
        /// Identifies the ongoing notification; a foreground notification id must not be 0.
        /// </summary>
        static int ONGOING_NOTIFICATION_ID = 4000;

        public override Android.App.StartCommandResult OnStartCommand(Android.Content.Intent intent, Android.App.StartCommandFlags flags, int startId)
        {
            // Sticky asks the system to recreate the service after killing it. Nothing in this
            // method posts the notification or subscribes; that happens only through
            // StartForeground.
            return StartCommandResult.Sticky;
        }

        ActiveWalkViewModel activeWalkViewModel;
        
        /// <summary>
        /// Runs only after binding completes, through DoneBinding. On API 26 and above, a service
        /// launched with StartForegroundService must reach the StartForeground call below within a
        /// short system time limit.
        /// </summary>
        public void StartForeground()
        {
            var intent = new Intent(Android.App.Application.Context, typeof(MainActivity));
            intent.AddFlags(ActivityFlags.SingleTop);
            // SingleTop brings an existing MainActivity forward instead of stacking a new one, and
            // UpdateCurrent refreshes the extras of a pending intent already held under request
            // code 10000.
            var pendingIntent = PendingIntent.GetActivity(Android.App.Application.Context, 10000, intent, PendingIntentFlags.UpdateCurrent);

            var CHANNEL_ID = "com.teldalix.melvetia.wfad";

            // Notification channels exist from API 26; creating a channel with an id that already
            // exists does not add a second one.
            if ((int)global::Android.OS.Build.VERSION.SdkInt >= 26)
            {
                var name = "Walk Background Service";
                var description = "Active Background Walk";
                var channel = new NotificationChannel(CHANNEL_ID, name, NotificationImportance.Default);
                channel.Description = description;

                NotificationManager notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
                notificationManager.CreateNotificationChannel(channel);
            }

            var notification = new NotificationCompat.Builder(this, CHANNEL_ID)
                .SetOngoing(true)
                .SetAutoCancel(false)
                .SetContentTitle("MelveTia")
                .SetContentText("MelveTia is tracking your walk.")
                .SetColor(Resources.GetColor(global::Android.Resource.Color.White))
                .SetPriority(NotificationCompat.PriorityMax)
                .SetSmallIcon(global::zalletro.Droid.Resource.Drawable.wtxl) 
                .SetLargeIcon(Android.Graphics.BitmapFactory.DecodeResource(Resources, global::zalletro.Droid.Resource.Mipmap.icon))                
                .SetContentIntent(pendingIntent);


            StartForeground(ONGOING_NOTIFICATION_ID, notification.Build());


            // Instance is a weak reference. If it is null or its target has been collected, no
            // lock is taken and nothing is subscribed, but the notification is still shown.
            if(ActiveWalkViewModel.Instance != null && ActiveWalkViewModel.Instance.TryGetTarget(out var res))
            {
                _wakeLock.Acquire();
                activeWalkViewModel = res;
                // Subscriptions are keyed on this service instance, which is what
                // StopServiceAndStopForeground unsubscribes by.
                _messenger.Subscribe<LocationMessage>(this, activeWalkViewModel.OnLocationMessage);
                _messenger.Subscribe<TickMessage>(this, activeWalkViewModel.OnTick);
                
            }
        }

        public override IBinder OnBind(Intent intent)
        {
            // The binder hands out a direct reference to this object, which works only for callers
            // in the same process.
            return new AndroidLongRuningServiceBinder(this);
        }

        public void StopServiceAndStopForeground()
        {
            // The lock is not held when StartForeground skipped Acquire or it was already
            // released, so it is released only while held.
            if (_wakeLock.IsHeld)
                _wakeLock.Release();
            _messenger.Unsubscribe<LocationMessage>(this);
            _messenger.Unsubscribe<TickMessage>(this);
            activeWalkViewModel = null;
            // Passing true also removes the ongoing notification, and StopSelf then ends the
            // started state of the service.
            StopForeground(true);
            StopSelf();
        }


        public override void OnTaskRemoved(Intent rootIntent)
        {
            // Swiping the app away from recents stops tracking and also stops the location
            // watcher, which Stop on the impl does not do.
            this.StopServiceAndStopForeground();

            var locationService = DependencyService.Get<ILocationService>();
            locationService.StopLocationWatcher();

            base.OnTaskRemoved(rootIntent);
        }


    }

    public class AndroidLongRuningServiceBinder : Binder
    {
        private AndroidLongRuningService service;

        public AndroidLongRuningServiceBinder(AndroidLongRuningService service)
        {
            this.service = service;
        }

        public AndroidLongRuningService GetAndroidLongRuningService()
        {
            return this.service;
        }
    }


    public class AndroidLongRuningServiceConnection : Java.Lang.Object, IServiceConnection
    {
        private readonly IAndroidLongRuningServiceClient _activity;

        public AndroidLongRuningServiceConnection(IAndroidLongRuningServiceClient activity)
        {
            this._activity = activity;
        }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            // The cast succeeds because the binder comes from this service's own OnBind in the
            // same process; any other binder would make this throw.
            var binder = service as AndroidLongRuningServiceBinder;
            _activity.ServiceAndroidLongRuning = binder.GetAndroidLongRuningService();
            _activity.IsBound = true;
            // Binding is complete only now, so this is where the foreground notification and
            // subscriptions are set up.
            _activity.DoneBinding();
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            // Runs when the service process dies unexpectedly; the managed wrapper is disposed and
            // dropped, and the state is marked unbound.
            _activity.ServiceAndroidLongRuning.Dispose();
            _activity.ServiceAndroidLongRuning = null;
            _activity.IsBound = false;
        }
    }

    public class AndroidLongRuningServiceImpl : Java.Lang.Object, ILongRuningService, IAndroidLongRuningServiceClient
    {
        public AndroidLongRuningService ServiceAndroidLongRuning { get; set; }

        public bool IsBound { get; set; }

        AndroidLongRuningServiceConnection _AndroidLongRuningServiceConnection;

        protected Android.Content.Context AppContext => Android.App.Application.Context;

        public void DoneBinding()
        {
           this.ServiceAndroidLongRuning.StartForeground();
        }

        public void Start()
        {
            // IsBound becomes true only when OnServiceConnected runs, so this guard covers only
            // calls made after a binding has finished.
            if (!IsBound)
            {
                Intent AndroidLongRuningServiceIntent = new Intent(Android.App.Application.Context, typeof(AndroidLongRuningService));
                if ((int)global::Android.OS.Build.VERSION.SdkInt >= 26)
                {
                    // From API 26, background apps must use StartForegroundService; the service
                    // then owes the StartForeground call that DoneBinding triggers.
                    AppContext.StartForegroundService(AndroidLongRuningServiceIntent);
                }
                else
                {
                    AppContext.StartService(AndroidLongRuningServiceIntent);

                }
                _AndroidLongRuningServiceConnection = new AndroidLongRuningServiceConnection(this);
                // AutoCreate creates the service for the binding if it is not running yet, and
                // OnServiceConnected arrives asynchronously.
                AppContext.BindService(AndroidLongRuningServiceIntent, _AndroidLongRuningServiceConnection, Bind.AutoCreate);
            }
        }

        public void Stop()
        {
            if (IsBound && _AndroidLongRuningServiceConnection != null)
            {
                try
                {
                    // The service is stopped before unbinding, so it does not stay alive as a
                    // started service once the binding is gone.
                    ServiceAndroidLongRuning?.StopServiceAndStopForeground();
                    AppContext.UnbindService(_AndroidLongRuningServiceConnection);
                }
                catch (Java.Lang.Exception)
                {
                }
                catch 
                {
                }

                // Reset even when stopping or unbinding failed, because both empty catch blocks
                // swallow every exception.
                IsBound = false;
            }
        }
    }
}
