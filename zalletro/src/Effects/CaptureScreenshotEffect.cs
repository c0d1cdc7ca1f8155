/*
 * Routing effect found by its registered name, with a capture event and a callback receiving image
 * bytes.
 */
using System;
using Xamarin.Forms;

namespace zalletro.Effects
{
    public class CaptureScreenshotEffect : RoutingEffect
    {
        public EventHandler CaptureImageEvent;
        public Action<byte[]> CaptureImageData;
        public CaptureScreenshotEffect() : base("Melvetia.CaptureScreenshotEffect")
        {

        }
    }
}
