/*
 * Gets a picture from the library or the camera, limited by a maximum pixel dimension and a
 * percent quality. Callback overloads pass the Stream to pictureAvailable, one of them also a
 * string, or call assumeCancelled. Task overloads return the Stream directly.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace zalletro.Services
{
	public interface IPictureChooserTask
	{
		void ChoosePictureFromLibrary(int maxPixelDimension, int percentQuality, System.Action<Stream, string> pictureAvailable, System.Action assumeCancelled);

		void ChoosePictureFromLibrary(int maxPixelDimension, int percentQuality, System.Action<Stream> pictureAvailable, System.Action assumeCancelled); //NOSONAR

		void TakePicture(int maxPixelDimension, int percentQuality, System.Action<Stream> pictureAvailable, System.Action assumeCancelled);

		Task<Stream> ChoosePictureFromLibrary(int maxPixelDimension, int percentQuality);

		Task<Stream> TakePicture(int maxPixelDimension, int percentQuality);

        /// <summary>
        /// Receives the platform's file-picker continuation arguments as an untyped object.
        /// </summary>
        void ContinueFileOpenPicker(object args);
	}
}
