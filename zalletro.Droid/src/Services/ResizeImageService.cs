/*
 * Converts between dp and pixels with the display density so sizes in the shared code stay in dp.
 * It resizes JPEG data to a target width, reads drawable sizes, and reports the bottom navigation
 * bar height.
 */
using System;
using System.IO;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.Droid.Services
{
	public class ResizeImageService : IResizeImageService
	{
		public ResizeImageService()
		{
		}

		public byte[] ResizeImage(byte[] date, int width)
		{
			float pX = pxFromDp(Forms.Context, width);
			var originalImage = Android.Graphics.BitmapFactory.DecodeByteArray(date, 0, date.Length);
			var originalWidth = originalImage.Width;
			var originalHeight = originalImage.Height;
			// Both sides are scaled by pX / originalWidth to keep the aspect ratio. For example,
			// 100 dp at density 2 gives 200 px, so an 800x600 image becomes 200x150.
			var resizedImage = Android.Graphics.Bitmap.CreateScaledBitmap(originalImage, (int)Math.Floor(originalWidth * (pX / originalWidth)), (int)Math.Floor(originalHeight * (pX / originalWidth)), false);
			using (var ms = new System.IO.MemoryStream())
			{
				// Quality 100 keeps the highest JPEG quality.
				resizedImage.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 100, ms);
				var resizedArray = ms.ToArray();
				return resizedArray;
			}

		}

		public Size GetImageSize(string fileName)
		{
			var options = new Android.Graphics.BitmapFactory.Options { InJustDecodeBounds = true };
			// Turns a file name into a drawable resource name. For example, "my-icon.png" becomes
			// "my_icon".
			fileName = fileName.Replace('-', '_').Replace(".9.png", "").Replace(".png", "");

			var outWidthBuffer = Forms.Context.Resources.GetIdentifier(fileName, "drawable", Forms.Context.PackageName);
			// With InJustDecodeBounds set, only OutWidth and OutHeight are filled and no bitmap is
			// allocated.
			Android.Graphics.BitmapFactory.DecodeResource(Forms.Context.Resources, outWidthBuffer, options);
			return new Size(dpFromPx(Forms.Context, options.OutWidth), dpFromPx(Forms.Context, options.OutHeight));
		}

		public float TabPageHeight()
		{
			
			var identifier = Forms.Context.Resources.GetIdentifier("design_bottom_navigation_height", "dimen", Forms.Context.PackageName);
			int barHeight = 0;
			if (identifier > 0)
			{
				barHeight = Forms.Context.Resources.GetDimensionPixelSize(identifier);
				return dpFromPx(Forms.Context, barHeight);
			}
			// When the dimension resource is not found, 56 is returned as the height in dp.
			return 56;
		}
		public static float pxFromDp(Android.Content.Context context, float dp)
		{
			return dp * context.Resources.DisplayMetrics.Density;
		}
		public static float dpFromPx(Android.Content.Context context, float px)
		{
			return px / context.Resources.DisplayMetrics.Density;
		}
	}
}
