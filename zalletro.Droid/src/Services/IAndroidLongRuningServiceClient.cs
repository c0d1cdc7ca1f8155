/*
 * Client side of a service binding: the service, its bound state, and a completion hook.
 */
namespace zalletro.Droid.Services
{
    public interface IAndroidLongRuningServiceClient
    {
        AndroidLongRuningService ServiceAndroidLongRuning { get; set; }
        bool IsBound { get; set; }

        void DoneBinding();
    }
}
