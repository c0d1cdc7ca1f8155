/*
 * Describes a long-running service controlled only through Start and Stop.
 */
namespace zalletro.Services
{
    public interface ILongRuningService
    {
        void Start();
        void Stop();
    }
}
