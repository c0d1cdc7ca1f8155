/*
 * Supplies platform text for turning on GPS and photos, and shows a location accuracy message.
 */
using System.Threading.Tasks;

namespace zalletro.Services
{
    public interface IPlatformSpecificErrorMessageService
    {
        string TurnOnGPS();
        string TurnOnPhoto();
        Task<bool> DisplayLocationAccuracyMsg();
    }
}
