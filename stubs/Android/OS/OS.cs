// Stands in for Mono.Android's Android.OS: the device's build, bundles, binders, the power manager and the
// elapsed-time clock (the main looper is in Looper.cs). The device is fixed: Android 11 (API 30).
using System;
using System.Diagnostics;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        M = 23,
        N = 24,
        O = 26,
        P = 28,
        Q = 29,
        R = 30,
    }

    public partial class Build : Java.Lang.Object
    {
        public static string Model => "Android";

        public partial class VERSION : Java.Lang.Object
        {
            public static string Release => "11";
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
        }
    }

    public sealed class Bundle : Java.Lang.Object
    {
    }

    public interface IParcelable
    {
    }

    public interface IBinder
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
        /// <summary>
        /// Always 0, and RestoreCallingIdentity ignores it; Android returns a token of the caller's
        /// identity.
        /// </summary>
        public static long ClearCallingIdentity() => 0;

        public static void RestoreCallingIdentity(long token)
        {
        }
    }

    public static class Environment
    {
        public static string DirectoryPictures => "Pictures";
    }

    public static class SystemClock
    {
        /// <summary>
        /// Counts from this class's initialisation, not from boot as Android's clock does.
        /// </summary>
        static readonly Stopwatch sinceBoot = Stopwatch.StartNew();

        public static long ElapsedRealtimeNanos() => sinceBoot.Elapsed.Ticks * 100;
    }

    [Flags]
    public enum WakeLockFlags
    {
        Partial = 1,
    }

    public sealed class PowerManager : Java.Lang.Object
    {
        /// <summary>
        /// Always false, unlike Android.
        /// </summary>
        public bool IsPowerSaveMode => false;

        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag) => new WakeLock();

        public sealed class WakeLock : Java.Lang.Object
        {
            int count;

            public bool IsHeld => count > 0;

            public void Acquire() => count++;

            public void Release()
            {
                if (count == 0)
                    throw new Java.Lang.RuntimeException("WakeLock under-locked");
                count--;
            }
        }
    }
}
