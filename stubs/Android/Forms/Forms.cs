// Stands in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android.dll of the Xamarin.Forms
// package): Forms.Init and Forms.Context (the activity given to Init), FormsAppCompatActivity (LoadApplication
// makes the app the current one and starts it; stopped and restarted, it puts the app to sleep and resumes
// it), the export attributes that assembly holds, and the
// extension methods the app calls. Init gives Forms its platform services (PlatformServices.cs), a phone idiom
// and screen, the system resources, and the dialogs (PopupManager.cs), and registers the loaded assemblies' exports
// (renderers, image source handlers, effects) with Forms' registrar, so a RoutingEffect resolves to its platform effect.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Xamarin.Forms.Internals;
using AColor = Android.Graphics.Color;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Context Context { get; private set; }

        static readonly List<Uri> openedUris = new List<Uri>();

        /// <summary>The uris the app asked the phone to open (Device.OpenUri), oldest first.</summary>
        public static IReadOnlyList<Uri> OpenedUris
        {
            get { lock (openedUris) return openedUris.ToArray(); }
        }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new Platform.Android.PlatformServices(uri => { lock (openedUris) openedUris.Add(uri); });
            Device.Info = new ScreenInfo(activity.Resources.DisplayMetrics);
            Device.SetIdiom(TargetIdiom.Phone);
            Ticker.SetDefault(null);
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute), typeof(ExportImageSourceHandlerAttribute) });
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Platform.Android.PopupManager.Subscribe(activity);
        }

        sealed class ScreenInfo : DeviceInfo
        {
            public ScreenInfo(Android.Util.DisplayMetrics metrics)
            {
                PixelScreenSize = new Size(metrics.WidthPixels, metrics.HeightPixels);
                ScaledScreenSize = new Size(metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density);
                ScalingFactor = metrics.Density;
            }

            public override Size PixelScreenSize { get; }

            public override Size ScaledScreenSize { get; }

            public override double ScalingFactor { get; }
        }

        /// <summary>The platform's own resources: the app's styles use none of them.</summary>
        sealed class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(System.Type handler, System.Type target) : base(handler, target)
        {
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportImageSourceHandlerAttribute : HandlerAttribute
    {
        public ExportImageSourceHandlerAttribute(System.Type handler, System.Type target) : base(handler, target)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AppCompatActivity
    {
        Application application;

        protected void LoadApplication(Application application)
        {
            this.application = application;
            Application.Current = application;
            application.SendStart();
        }

        // As Xamarin.Forms' activity does: a stopped activity puts the app to sleep, a restarted one resumes it.
        protected override void OnStop()
        {
            base.OnStop();
            application.SendSleep();
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            application.SendResume();
        }
    }

    public static class ColorExtensions
    {
        public static AColor ToAndroid(this Color self) =>
            new AColor((int)(self.A * 255) << 24 | (int)(self.R * 255) << 16 | (int)(self.G * 255) << 8 | (int)(self.B * 255));
    }

    public static class ContextExtensions
    {
        public static double FromPixels(this Context self, double pixels) => pixels / self.Resources.DisplayMetrics.Density;
    }
}
