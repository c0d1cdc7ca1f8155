/*
 * Shares an image natively, given the name of its file.
 */
namespace zalletro.Services
{
    public interface IShareRequestService
    {
        void NativeImage(string fileName);
    }
}
