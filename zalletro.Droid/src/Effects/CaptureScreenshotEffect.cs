/*
 * The Android side of a screenshot effect. On attach, it finds the matching shared effect on the
 * Forms element, subscribes to its capture request event and captures once right away. Each
 * capture renders the native view, or its container, into a PNG byte array and passes it to the
 * shared effect's CaptureImageData callback. On detach, it unsubscribes from the event.
 */
using System;
using System.IO;
using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using zalletro.Droid.Effects;
using zalletro.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportEffect (typeof (zalletro.Droid.Effects.CaptureScreenshotEffect), "CaptureScreenshotEffect")]

namespace zalletro.Droid.Effects
{
    public class CaptureScreenshotEffect : PlatformEffect
    {
        protected override void OnAttached ()
        {
            try
            {
                // If the element carries no such effect, this yields null and the subscription
                // throws; the catch below only logs it.
                var effect = (zalletro.Effects.CaptureScreenshotEffect)Element.Effects.FirstOrDefault (e => e is zalletro.Effects.CaptureScreenshotEffect);

                effect.CaptureImageEvent += Effect_CaptureImageEvent;
                // The immediate capture runs inside this try, so failures on attach, such as an
                // unmeasured view with zero size, are logged instead of thrown. Later captures
                // raised by the event have no such catch.
                Effect_CaptureImageEvent (this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Console.WriteLine ("Cannot set property on attached control. Error: {0}", ex.Message);
            }
        }

        void Effect_CaptureImageEvent (object sender, EventArgs e)
        {
            DoCapture ();
        }

        protected override void OnDetached ()
        {
            try
            {
                var effect = (zalletro.Effects.CaptureScreenshotEffect)Element.Effects.FirstOrDefault (e => e is zalletro.Effects.CaptureScreenshotEffect);
                effect.CaptureImageEvent -= Effect_CaptureImageEvent;
            }
            catch (Exception ex)
            {
                Console.WriteLine ("Cannot set property on attached control. Error: {0}", ex.Message);
            }
        }

        void DoCapture ()
        {
            // Prefers the native control and falls back to the container; with neither present,
            // nothing is captured and the callback is not invoked.
            var view = Control ?? Container;

            if (view == null)
                return;

            var effect = Element.Effects.FirstOrDefault(e => e is zalletro.Effects.CaptureScreenshotEffect) as zalletro.Effects.CaptureScreenshotEffect;

            if (effect != null)
                effect.CaptureImageData?.Invoke(Capture(view));
        }

        protected byte[] Capture (Android.Views.View theView)
        {
            var image = theView;
            byte[] bitmapData;
            // The bitmap uses the measured size and is disposed once the PNG bytes are copied out.
            using (var screenshot = Bitmap.CreateBitmap (image.MeasuredWidth, image.MeasuredHeight, Bitmap.Config.Argb8888))
            {
                var c = new Canvas (screenshot);
                // The background is painted first so the view draws on top of it; without a
                // background, the image starts white.
                Drawable bgDrawable = theView.Background;
                if (bgDrawable != null)
                    bgDrawable.Draw (c);
                else
                    c.DrawColor (Android.Graphics.Color.White);
                // The view is laid out in place; Draw uses the view's own coordinates, so it draws at 0,0 on the canvas.
                image.Layout (image.Left, image.Top, image.Left + image.MeasuredWidth, image.Top + image.MeasuredHeight);
                image.Draw (c);
                using (var stream = new MemoryStream ())
                {
                    // PNG is lossless, so Android ignores the quality value of 90 for this format.
                    screenshot.Compress (Bitmap.CompressFormat.Png, 90, stream);
                    bitmapData = stream.ToArray ();
                }
            }

            return bitmapData;
        }
    }
}
