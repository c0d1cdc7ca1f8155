// Stands in for Mono.Android's Android.Content.PM: permission results, the package manager (the app's own
// package info) and the foreground service types and configuration changes that attributes name.
using System;

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    [Flags]
    public enum PackageInfoFlags
    {
    }

    [Flags]
    public enum ForegroundService
    {
        TypeLocation = 8,
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        UiMode = 512,
        ScreenSize = 1024,
        SmallestScreenSize = 2048,
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
    }

    public abstract class PackageManager : Java.Lang.Object
    {
        public abstract PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags);
    }
}
