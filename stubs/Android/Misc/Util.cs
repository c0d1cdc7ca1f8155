// Stands in for Mono.Android's Android.Util: DisplayMetrics, IAttributeSet and Log.
using System;

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
    }

    public interface IAttributeSet
    {
    }

    public sealed class Log
    {
        public static int Debug(string tag, string msg)
        {
            Console.WriteLine($"D/{tag}: {msg}");
            // Returns 0; Android's Log.d returns the bytes written.
            return 0;
        }
    }
}
