// Stands in for Mono.Android's Android.Content (all but Context, for which see Context.More.cs): intents,
// the context wrapper, service connections, the content resolver and shared preferences. Shared
// preferences are a dictionary per file name, kept for the process.
using System;
using System.Collections.Generic;
using System.IO;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    public class ContextWrapper : Context
    {
        public ContextWrapper()
        {
        }

        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Returns this context itself, unlike Android, where a wrapper returns the context it
        /// wraps.
        /// </summary>
        public virtual Context BaseContext => this;
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1,
        GrantWriteUriPermission = 2,
        NewTask = 268435456,
        SingleTop = 536870912,
    }

    [Flags]
    public enum Bind
    {
        AutoCreate = 1,
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls)
        {
        }
    }

    public interface IServiceConnection : IJavaObject
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraStream = "android.intent.extra.STREAM";

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri) : this(action)
        {
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        public string Action { get; }

        /// <summary>The class the intent names, when it was made for one (Intent(Context, Type)).</summary>
        public Type ComponentType { get; }

        public Android.Net.Uri Data { get; set; }

        public string Type { get; private set; }

        /// <summary>
        /// Extras is a dictionary that always exists in this stub, unlike Android, where it is a
        /// Bundle and is null until an extra is put.
        /// </summary>
        public IDictionary<string, object> Extras { get; } = new Dictionary<string, object>();

        public static Intent CreateChooser(Intent target, string title)
        {
            var intent = new Intent("android.intent.action.CHOOSER");
            intent.Extras["android.intent.extra.INTENT"] = target;
            intent.Extras["android.intent.extra.TITLE"] = title;
            return intent;
        }

        /// <summary>
        /// These three return the intent unchanged and keep neither the category nor the flags,
        /// unlike Android, which records both on the intent.
        /// </summary>
        public Intent AddCategory(string category) => this;

        public Intent AddFlags(ActivityFlags flags) => this;

        public Intent SetFlags(ActivityFlags flags) => this;

        public Intent SetType(string type)
        {
            Data = null;
            Type = type;
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);

        public Intent PutExtra(string name, int value) => Put(name, value);

        public Intent PutExtra(string name, bool value) => Put(name, value);

        public Intent PutExtra(string name, IParcelable value) => Put(name, value);

        Intent Put(string name, object value)
        {
            Extras[name] = value;
            return this;
        }
    }

    public class ContentValues : Java.Lang.Object
    {
    }

    /// <summary>Opens what a uri names: a file: uri or a content: uri handed out by FileProvider.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        public Stream OpenInputStream(Android.Net.Uri uri) =>
            System.IO.File.OpenRead(AndroidX.Core.Content.FileProvider.GetPathForUri(uri) ?? uri.Path);
    }

    public interface ISharedPreferences
    {
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        long GetLong(string key, long defValue);
    }

    public interface ISharedPreferencesEditor
    {
        void Apply();
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutLong(string key, long value);
    }

    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public bool Contains(string key)
        {
            lock (values)
                return values.ContainsKey(key);
        }

        public ISharedPreferencesEditor Edit() => new Editor(this);

        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);

        public long GetLong(string key, long defValue) => Get(key, defValue);

        T Get<T>(string key, T defValue)
        {
            lock (values)
                return values.TryGetValue(key, out var value) ? (T)value : defValue;
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences owner;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();

            public Editor(SharedPreferences owner)
            {
                this.owner = owner;
            }

            public void Apply()
            {
                lock (owner.values)
                    foreach (var change in changes)
                        owner.values[change.Key] = change.Value;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value)
            {
                changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutLong(string key, long value)
            {
                changes[key] = value;
                return this;
            }
        }
    }
}
