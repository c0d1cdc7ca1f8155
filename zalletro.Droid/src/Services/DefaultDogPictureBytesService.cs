/*
 * Reads the defaultdog.jpg file bundled in the app's assets into a byte array on a thread-pool
 * task, so the caller's thread is not blocked. Each call reopens and copies the whole asset, and
 * if opening fails, the exception comes out of the awaited task.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using zalletro.Droid.Services;
using zalletro.Services;
using Xamarin.Forms;

[assembly: Dependency(typeof(DefaultDogPictureBytesService))]
namespace zalletro.Droid.Services
{
    public class DefaultDogPictureBytesService : IDefaultDogPictureBytesService
    {
        public async Task<byte[]> GetBytes()
        {
            var bytes= await Task.Run(async () =>
            {
                using (Stream stream = Android.App.Application.Context.Assets.Open ("defaultdog.jpg"))
                {
                    using (MemoryStream ms = new MemoryStream ())
                    {
                        await stream.CopyToAsync (ms);
                        return ms.ToArray ();
                    }
                }
            });
            return bytes;
        }
    }
}
