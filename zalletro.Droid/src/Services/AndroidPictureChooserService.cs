/*
 * Lets the user pick an image from the gallery or take one with the camera, then returns it as a
 * downscaled, EXIF-rotated JPEG stream. Each request stores its size limit, quality and callbacks
 * in _currentRequestParameters and starts an activity under a request code. ProcessIntentResult
 * receives the result, picks the image URI by that code and passes it to ProcessPictureUri. That
 * method decodes at a sample size derived from MaxPixelDimension, re-encodes at PercentQuality and
 * calls PictureAvailable, or AssumeCancelled on failure, then clears the parameters so one request
 * fires one callback. The Task overloads wrap these callbacks and yield null on cancel.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using AndroidX.Core.Content;
using AndroidX.ExifInterface.Media;
using Android.Provider;
using Java.IO;
using zalletro.Droid.Services;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.Droid.Services
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class AndroidPictureChooserService : IPictureChooserTask
    {
        /// <summary>
        /// Request codes passed to StartActivityForResult; ProcessIntentResult switches on them.
        /// </summary>
        private const int PickFromFile = 1000;
        private const int PickFromCamera = 1001;
        private const int CropImage = 1002;
        /// <summary>
        /// Output URI for the camera, set before the capture intent starts. A PickFromCamera result
        /// reads the image from here and not from the returned intent.
        /// </summary>
        private Android.Net.Uri _cachedUriLocation;
        private RequestParameters _currentRequestParameters;
        /// <summary>
        /// The image handed to the crop activity, together with that image's result code. The
        /// CropImage case falls back to both when the crop returns no URI.
        /// </summary>
        private Android.Net.Uri _cropOriginalUri;
        private Result _resultCodeOriginal;

        /// <summary>
        /// Uses ACTION_GET_CONTENT with an image MIME filter. The callback also receives the file
        /// name without its extension, taken from the URI path.
        /// </summary>
        public void ChoosePictureFromLibrary(int maxPixelDimension, int percentQuality,
            Action<Stream, string> pictureAvailable, Action assumeCancelled)
        {
            var intent = new Intent(Intent.ActionGetContent);
            intent.SetType("image/*");
            ChoosePictureCommon(PickFromFile, intent, maxPixelDimension, percentQuality, pictureAvailable,
                assumeCancelled);
        }

        public void ChoosePictureFromLibrary(int maxPixelDimension, int percentQuality,
            Action<Stream> pictureAvailable, Action assumeCancelled)
        {
            ChoosePictureFromLibrary(maxPixelDimension, percentQuality, (stream, name) => pictureAvailable(stream),
                assumeCancelled);
        }

        public void TakePicture(int maxPixelDimension, int percentQuality, Action<Stream> pictureAvailable,
            Action assumeCancelled)
        {
            // The calling identity is cleared while the output file and intent are built and the
            // activity starts. The finally block restores it even if creating the file throws.
            var callingIdentity = Binder.ClearCallingIdentity();

            try
            {
                var intent = new Intent(MediaStore.ActionImageCapture);

                // grant permission to write to storage
                _cachedUriLocation = GetNewImageUri();

                // Grants read and write access on the new output URI, and the intent itself also
                // carries the same grant flags.
                CurrentActivity.GrantUriPermission(MediaStore.ActionImageCapture, _cachedUriLocation,
                    ActivityFlags.GrantWriteUriPermission | ActivityFlags.GrantReadUriPermission);

                intent.PutExtra(MediaStore.ExtraOutput, _cachedUriLocation);
                intent.PutExtra("outputFormat", Bitmap.CompressFormat.Jpeg.ToString());
                intent.PutExtra("return-data", true);
                intent.AddFlags(ActivityFlags.GrantWriteUriPermission);
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);

                ChoosePictureCommon(PickFromCamera, intent, maxPixelDimension, percentQuality,
                    (stream, name) => pictureAvailable(stream), assumeCancelled);
            }
            finally
            {
                Binder.RestoreCallingIdentity(callingIdentity);
            }
        }

        public Task<Stream> ChoosePictureFromLibrary(int maxPixelDimension, int percentQuality)
        {
            var task = new TaskCompletionSource<Stream>();
            _cachedUriLocation = null;
            _cropOriginalUri = null;
            // The cached URIs are reset so an earlier camera or crop URI cannot be reused. Both
            // outcomes complete the task: a picture sets the stream, and a cancel sets null
            // instead of cancelling the task, so awaiting callers must check for null.
            ChoosePictureFromLibrary(maxPixelDimension, percentQuality, task.SetResult, () => task.SetResult(null));
            return task.Task;
        }

        public Task<Stream> TakePicture(int maxPixelDimension, int percentQuality)
        {
            var task = new TaskCompletionSource<Stream>();
            _cachedUriLocation = null;
            _cropOriginalUri = null;
            // Same wrapping as the library overload: a cancelled or failed capture completes the
            // task with null.
            TakePicture(maxPixelDimension, percentQuality, task.SetResult, () => task.SetResult(null));
            return task.Task;
        }

      
        public void ContinueFileOpenPicker(object args)
        {
         
        }

        private Android.Net.Uri GetNewImageUri()
        {
            var values = new ContentValues();
            Android.Net.Uri uriLocation = null;
            // On API 23 (M) and later, the URI comes from FileProvider with the authority "package
            // name + .provider", which must match a provider the app declares. Older versions get
            // a plain file URI.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                uriLocation = FileProvider.GetUriForFile(CurrentActivity, CurrentActivity.PackageName + ".provider",
                    CreateImageFile());
            }
            else
            {
                uriLocation = Android.Net.Uri.FromFile(CreateImageFile());
            }

            return uriLocation;
        }

        private Java.IO.File CreateImageFile()
        {
            // CreateTempFile inserts its own unique part between the prefix and ".jpg", so two
            // captures in the same second still get different files in the app's external Pictures
            // directory.
            var timeStamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            var imageFileName = "IMG_" + timeStamp + "_";
            var storageDir = CurrentActivity.GetExternalFilesDir(Android.OS.Environment.DirectoryPictures);
            var image = Java.IO.File.CreateTempFile(imageFileName, ".jpg", storageDir);
            return image;
        }

        /// <summary>
        /// The as-cast yields null when Forms.Context is not an Activity, and every use of
        /// CurrentActivity dereferences the result.
        /// </summary>
        public static Activity CurrentActivity => Forms.Context as Activity;

        public void ChoosePictureCommon(int pickId, Intent intent, int maxPixelDimension, int percentQuality,
            Action<Stream, string> pictureAvailable, Action assumeCancelled)
        {
            // Only one request can be in flight. A new call overwrites the parameters of an
            // unanswered earlier request, and that request's callbacks then never run.
            _currentRequestParameters = new RequestParameters(maxPixelDimension, percentQuality, pictureAvailable,
                assumeCancelled);

            CurrentActivity.StartActivityForResult(intent, pickId);
        }

        /// <summary>
        /// Request codes other than the three pick codes are ignored. Any exception thrown while
        /// handling the result is caught here and discarded.
        /// </summary>
        public void ProcessIntentResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                Android.Net.Uri uriLocation;
                switch (requestCode)
                {
                    //File picker
                    case PickFromFile:
                        // data is null when the picker returns nothing. The null URI then makes
                        // ProcessPictureUri report a cancel.
                        uriLocation = data?.Data;
                        break;
                    //Android Image capture
                    case PickFromCamera:
                        uriLocation = _cachedUriLocation;
                        break;
                    //com.android.camera.action.CROP Intent
                    case CropImage:

                        uriLocation = data?.Data;
                        if (uriLocation != null)
                        {
                            ProcessPictureUri(requestCode, resultCode, data, uriLocation);
                        }
                        else
                        {
                            // The crop returned no URI, so the original image is processed with
                            // the original result code and the picture is delivered uncropped.
                            ProcessPictureUri(requestCode, _resultCodeOriginal, data, _cropOriginalUri);
                        }

                        return;
                    default:
                        return;
                }

                ProcessPictureUri(requestCode, resultCode, data, uriLocation);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Starts a square (1:1) crop with MaxPixelDimension as both output sides; its result comes
        /// back under CropImage. The original URI and result code are kept for the fallback. If
        /// starting the crop throws, the original image is processed directly.
        /// </summary>
        private void CropPictureInten(int requestCode, Result resultCode, Intent data, Android.Net.Uri uri)
        {
            _cachedUriLocation = null;
            _cropOriginalUri = null;

            if (_currentRequestParameters == null)
                return;

            var identity = Binder.ClearCallingIdentity();
            try
            {
                if (resultCode != Result.Ok)
                    return;

                if (string.IsNullOrEmpty(uri?.Path))
                    return;


                _cropOriginalUri = uri;
                _resultCodeOriginal = resultCode;
                var intent = new Intent("com.android.camera.action.CROP");
                CurrentActivity.GrantUriPermission("com.android.camera.action.CROP", uri,
                    ActivityFlags.GrantWriteUriPermission | ActivityFlags.GrantReadUriPermission);

                intent.SetFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission);
                intent.SetDataAndType(uri, "image/*");
                intent.PutExtra("crop", "true");
                intent.PutExtra("aspectX", 1);
                intent.PutExtra("aspectY", 1);
                intent.PutExtra("outputX", _currentRequestParameters.MaxPixelDimension);
                intent.PutExtra("outputY", _currentRequestParameters.MaxPixelDimension);
                intent.PutExtra("outputFormat", Bitmap.CompressFormat.Jpeg.ToString());
                intent.PutExtra("return-data", true);
               
                intent.AddFlags(ActivityFlags.GrantWriteUriPermission);
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                CurrentActivity.StartActivityForResult(intent, CropImage);
            }
            catch (Exception ex)
            {
                ProcessPictureUri(requestCode, resultCode, data, uri);
            }
            finally
            {
                Binder.RestoreCallingIdentity(identity);
            }
        }
       
        /// <summary>
        /// A non-Ok result code, an empty path or an image that cannot be decoded all end in
        /// AssumeCancelled through the finally block. A missing parameter object returns before any
        /// callback runs.
        /// </summary>
        private void ProcessPictureUri(int requestCode, Result resultCode, Intent data, Android.Net.Uri uri)
        {
            if (_currentRequestParameters == null)
                return;

            var pictureAvailable = false;

            var identity = Binder.ClearCallingIdentity();
            try
            {
                if (resultCode != Result.Ok)
                    return;

                if (string.IsNullOrEmpty(uri?.Path))
                    return;

                var inMemoryCopy = LoadInMemoryBitmap(uri);

                if (inMemoryCopy == null)
                    return;

                // The flag is set before the callback, so if PictureAvailable throws,
                // AssumeCancelled is not also called.
                pictureAvailable = true;
                _currentRequestParameters.PictureAvailable(inMemoryCopy, System.IO.Path.GetFileNameWithoutExtension(uri.Path));
            }
            finally
            {
                if (!pictureAvailable)
                    _currentRequestParameters.AssumeCancelled();

                _currentRequestParameters = null; // clear this out to prevent the callback from booting twice

                Binder.RestoreCallingIdentity(identity);
            }
        }

        /// <summary>
        /// Returns null when decoding fails. Otherwise the caller owns the returned stream, already
        /// rewound to position 0, and the bitmap is disposed once it is compressed.
        /// </summary>
        private MemoryStream LoadInMemoryBitmap(Android.Net.Uri uri)
        {
            var memStream = new MemoryStream();
            var bitmap = LoadScaledBitmap(uri);

            if (bitmap == null)
                return null;

            using (bitmap)
            {
                bitmap.Compress(Bitmap.CompressFormat.Jpeg, _currentRequestParameters.PercentQuality, memStream);
            }

            memStream.Seek(0, SeekOrigin.Begin);
            return memStream;
        }

        private Bitmap LoadScaledBitmap(Android.Net.Uri uri)
        {
            var contentResolver = CurrentActivity.ApplicationContext.ContentResolver;

            // Each helper opens its own input stream because decoding consumes it: one read for
            // the bounds, one for the pixels and one for the EXIF data.
            var maxWidthHeight = GetMaximumDimension(contentResolver, uri);
            // Example: a 4000x3000 image with a 1024 limit gives 4000 / 1024 = 3.91, rounded up to
            // 4, so one pixel in four is kept each way (1000x750). An 800-pixel image gives 0.78,
            // rounded up to 1, meaning full size. If the bounds cannot be read the dimension is 0,
            // and the method returns null.
            var sampleSize = (int) Math.Ceiling(maxWidthHeight / (double) _currentRequestParameters.MaxPixelDimension);

            if (sampleSize < 1)
                return null;
            var loadedBitmap = LoadResampledBitmap(contentResolver, uri, sampleSize);
            try
            {
                var exifRotatedBitmap = ExifRotateBitmap(contentResolver, uri, loadedBitmap);
                return exifRotatedBitmap;
            }
            catch (Exception ex)
            {
                // If reading EXIF or rotating fails, the unrotated bitmap is returned so the
                // picture is not lost.
                return loadedBitmap;
            }
        }

        private Bitmap LoadResampledBitmap(ContentResolver contentResolver, Android.Net.Uri uri, int sampleSize)
        {
            using (var outputStream = contentResolver.OpenInputStream(uri))
            {
                var options = new BitmapFactory.Options
                {
                    InSampleSize = sampleSize
                };
                return BitmapFactory.DecodeStream(outputStream, null, options);
            }
        }

        private static int GetMaximumDimension(ContentResolver contentResolver, Android.Net.Uri uri)
        {
            using (var outputStream = contentResolver.OpenInputStream(uri))
            {
                var options = new BitmapFactory.Options
                {
                    InJustDecodeBounds = true //Decode image size only
                };

                // With InJustDecodeBounds set, only OutWidth and OutHeight are filled in, and the
                // returned bitmap is ignored.
                var unused = BitmapFactory.DecodeStream(outputStream, null, options);
                var maximumDimension = Math.Max(options.OutWidth, options.OutHeight);
                return maximumDimension;
            }
        }

        private Bitmap ExifRotateBitmap(
            ContentResolver contentResolver, Android.Net.Uri uri,
            Bitmap bitmap)
        {
            if (bitmap == null)
                return null;

            using (var outputStream = contentResolver.OpenInputStream(uri))
            {
                var exif = new ExifInterface(outputStream);
                var orientation = exif.GetAttributeInt(
                    ExifInterface.TagOrientation, ExifInterface.OrientationNormal);

                var rotationDegrees = ExifToDegrees(orientation);

                // With no rotation the same bitmap is returned. Otherwise a new, filtered and
                // rotated copy is created from it.
                if (rotationDegrees == 0)
                    return bitmap;

                using (var matrix = new Matrix())
                {
                    matrix.PreRotate(rotationDegrees);
                    return Bitmap.CreateBitmap(bitmap, 0, 0,
                        bitmap.Width, bitmap.Height, matrix, true);
                }
            }
        }

        /// <summary>
        /// Only the three pure rotations are mapped. Normal, mirrored and transposed orientations
        /// give 0, so those images stay as decoded.
        /// </summary>
        private static int ExifToDegrees(int exifOrientation)
        {
            switch (exifOrientation)
            {
                case ExifInterface.OrientationRotate90:
                    return 90;
                case ExifInterface.OrientationRotate180:
                    return 180;
                case ExifInterface.OrientationRotate270:
                    return 270;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Immutable snapshot of a single request: the size limit, the JPEG quality and the two
        /// callbacks.
        /// </summary>
        private class RequestParameters
        {
            public RequestParameters(int maxPixelDimension, int percentQuality, Action<Stream, string> pictureAvailable,
                Action assumeCancelled)
            {
                PercentQuality = percentQuality;
                MaxPixelDimension = maxPixelDimension;
                AssumeCancelled = assumeCancelled;
                PictureAvailable = pictureAvailable;
            }

            public Action<Stream, string> PictureAvailable { get; }

            public Action AssumeCancelled { get; }

            public int MaxPixelDimension { get; }

            public int PercentQuality { get; }
        }
    }
}
