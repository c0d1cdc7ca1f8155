/*
 * Asks for and checks runtime permissions for location, background location, photos, push
 * notifications and tracking authorization, and saves or updates the push token. Ask methods
 * return a bool. Most check methods return the four-state PermissionStatus, but the photo check
 * returns only a bool.
 */
using System.Threading.Tasks;

namespace zalletro.Services
{
    public interface IPermission
    {
        Task<bool> AskForLocationPermission();
        Task<bool> AskForPhotoPermission();
        Task<bool> AskForPushNotificationPermission();
        Task<PermissionStatus> CheckForLocationPermission();
        Task<bool> CheckForPhotoPermission();
        Task<PermissionStatus> CheckForPushNotificationPermission();
        void SavePushNotificationToken(string token);
        void UpdateSavePushNotificationToken();
        void RegisterForRemoteNotifications();
        Task<PermissionStatus> CheckForBackgroundLocationPermission();
        Task<bool> AskForBackgroundLocationPermission();
        Task<bool> CanAutoStartWalkFromBackgroundLocation();
        Task<PermissionStatus> CheckForTrackingAuthorizationPermission();
        Task<bool> AskForTrackingAuthorizationPermission();
    }

    /// <summary>
    /// Backed by uint; by declaration order Denied is 0, Never 1, Granted 2 and Unknown 3, so
    /// default(PermissionStatus) is Denied.
    /// </summary>
    public enum PermissionStatus : uint
	{
		Denied,
		Never,
		Granted,
		Unknown
	}
}
