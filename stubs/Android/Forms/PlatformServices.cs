// Stands in for the platform services that Xamarin.Forms' Android platform gives Forms (Device.PlatformServices):
// the main thread is the main looper's (BeginInvokeOnMainThread queues on the looper of the process the calling code
// belongs to: Looper.MainLooper), timers and animation frames run
// in real time and call back on the main thread, the platform is "Android", uris to open are handed to whoever
// records them, named font sizes are Android's, and the app's isolated storage (where UriImageSource caches) is .NET's.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public sealed class PlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();

        readonly Action<Uri> openUri;

        public PlatformServices(Action<Uri> openUri)
        {
            this.openUri = openUri;
        }

        public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Looper.MainLooper.Post(action);

        public Ticker CreateTicker() => new FrameTicker(Looper.MainLooper);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "").ToLowerInvariant();
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Task<System.IO.Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => new IsolatedStorage(System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication());

        public void OpenUriAction(Uri uri) => openUri(uri);

        /// <summary>Calls back on the main thread after each interval for as long as the callback answers true.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            var looper = Looper.MainLooper;
            Task.Delay(interval).ContinueWith(_ => looper.Post(() =>
            {
                if (callback())
                    StartTimer(interval, callback);
            }));
        }

        /// <summary>Android apps do not quit themselves; as on Android, nothing happens.</summary>
        public void QuitApplication()
        {
        }

        /// <summary>No view has a native control to measure here.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

        sealed class IsolatedStorage : IIsolatedStorageFile
        {
            readonly System.IO.IsolatedStorage.IsolatedStorageFile store;

            public IsolatedStorage(System.IO.IsolatedStorage.IsolatedStorageFile store)
            {
                this.store = store;
            }

            public Task CreateDirectoryAsync(string path)
            {
                store.CreateDirectory(path);
                return Task.CompletedTask;
            }

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(store.DirectoryExists(path));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(store.FileExists(path));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(store.GetLastWriteTime(path));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(store.OpenFile(path, mode, access));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(store.OpenFile(path, mode, access, share));
        }

        /// <summary>Animation frames: about 60 a second on the main thread while an animation runs.</summary>
        sealed class FrameTicker : Ticker
        {
            readonly Looper looper;
            int run;

            public FrameTicker(Looper looper)
            {
                this.looper = looper;
            }

            protected override void EnableTimer() => Frame(++run);

            protected override void DisableTimer() => run++;

            void Frame(int current) =>
                Task.Delay(16).ContinueWith(_ => looper.Post(() =>
                {
                    if (current != run)
                        return;
                    SendSignals();
                    Frame(current);
                }));
        }
    }
}
