/*
 * Replaces the handler for URI image sources with one that loads through the stock
 * ImageLoaderSourceHandler. It then tells a per-source status callback whether a bitmap came back.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Android.Graphics;
using Android.Widget;
using Android.Content;

[assembly: ExportImageSourceHandler(typeof(UriImageSource), typeof(zalletro.Droid.Renderers.ImageLoaderSourceHandlerEx))]
namespace zalletro.Droid.Renderers
{
    public class ImageLoaderSourceHandlerEx : IImageSourceHandler
    {
        private ImageLoaderSourceHandler _imageLoaderSourceHandler;

        public ImageLoaderSourceHandlerEx()
        {
            _imageLoaderSourceHandler = new ImageLoaderSourceHandler();
        }

        public async Task<Bitmap> LoadImageAsync(ImageSource imageSource, Context context, CancellationToken cancelationToken = new CancellationToken())
        {
            Bitmap actionReturn = await _imageLoaderSourceHandler.LoadImageAsync(imageSource, context, cancelationToken);

            // Success means a non-null bitmap. If the load throws or is cancelled, the exception
            // leaves this method before the callback runs.
            bool stausChangedResult = actionReturn != null;

            // The callback is whatever ImageEx.GetStatusChangedHandler returns for this source;
            // when it returns null, the bitmap is returned with no notice.
            var statusChangedHandler = Controls.ImageEx.GetStatusChangedHandler(imageSource);
            if (statusChangedHandler != null)
            {
                statusChangedHandler(imageSource, stausChangedResult);
            }

            return actionReturn;
        }
    }
}
