/*
 * Receives Firebase instance-ID token refreshes, logs the new token and hands it to the
 * IPermission service registered with DependencyService, which stores it.
 */
using Android.App;
using Android.Gms.Common;
using Android.Util;
using Firebase.Iid;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.Droid
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        const string TAG = "MyFirebaseIIDService";
        public override void OnTokenRefresh()
        {
            var refreshedToken = FirebaseInstanceId.Instance.Token;
            Log.Debug(TAG, "Refreshed token: " + refreshedToken);
            SendRegistrationToServer(refreshedToken);
        }

        void SendRegistrationToServer(string token)
        {
            var permission = DependencyService.Get<IPermission>();
            // If no implementation is registered, the refreshed token is dropped without being
            // saved.
            if (permission != null)
            {
                permission.SavePushNotificationToken(token);
            }
        }
    }
}
