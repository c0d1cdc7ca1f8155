/*
 * Image helpers: resize image bytes to a width, read an image file's size, and report the tab page
 * height.
 */
using Xamarin.Forms;

namespace zalletro.Services
{
	public interface IResizeImageService
    {
        byte[] ResizeImage(byte[] date, int width);

        Size GetImageSize(string fileName);

        float TabPageHeight();
    }
}
