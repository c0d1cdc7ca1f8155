/*
 * Asynchronously supplies the raw bytes of the default dog picture.
 */
using System.Threading.Tasks;

namespace zalletro.Services
{
    public interface IDefaultDogPictureBytesService
    {
        Task<byte[]> GetBytes();
    }
}
