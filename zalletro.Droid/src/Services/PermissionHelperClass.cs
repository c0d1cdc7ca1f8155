/*
 * Implements IPermission on Android through the current Activity taken from Forms.Context.
 * AskForPermission shows at most one explanatory alert and then issues a runtime request. The
 * request awaits a static TaskCompletionSource, which only OnRequestPermissionsResult completes,
 * so the activity must forward its permission callback there. Checks report Granted or Unknown and
 * never Denied. The push, background and tracking members return fixed values, except the
 * token-saving pair, which writes the Firebase token into the stored user.
 */
namespace zalletro.Droid.Services
{
	using Android;
	using Android.App;
	using Android.Content.PM;
	using System.Collections.Generic;
	using System.Threading.Tasks;
	using zalletro.Services;
	using Xamarin.Forms;

    public class PermissionHelperClass : IPermission
	{
		public const int RequestLocationId = 0;
		private static TaskCompletionSource<bool> tcs;

		protected const string BackgroundLocation = Manifest.Permission.AccessBackgroundLocation;

		public static Activity CurrentActivity
		{
			get
			{
				// Null when Forms.Context is not an Activity.
				return Xamarin.Forms.Forms.Context as Activity;
			}
		}

		public static async Task<bool> AskForPermission(string[] thePermission, string message, string tittle)
		{
			try
			{
				// Below API 23, permissions are granted at install time, so there is nothing to
				// request at runtime.
				if ((int)Android.OS.Build.VERSION.SdkInt < 23)
					return true;

				List<string> permissionToRequestList = new List<string>();

				Activity context = CurrentActivity;

				foreach (var permission in thePermission)
				{
					Permission checkSelfPermission = context.CheckSelfPermission(permission);
					if (checkSelfPermission != Permission.Granted)
					{
						//We need to ask for permissions
						permissionToRequestList.Add(permission);
					}
				}

				bool hasBeenShown = false;

				foreach (string permissionToRequest in permissionToRequestList)
				{
					var showRationale = context.ShouldShowRequestPermissionRationale(permissionToRequest);

					// A rationale flag or a location permission shows the alert at most once per
					// call; the rationale case also ends the loop.
					if (showRationale)
					{
						hasBeenShown = true;
						await App.Current.MainPage.DisplayAlert(tittle, message, "Ok");
						break;
					}
					else
					{
						if (permissionToRequest == Manifest.Permission.AccessCoarseLocation || permissionToRequest == Manifest.Permission.AccessFineLocation)
						{
							if (!hasBeenShown)
							{
								hasBeenShown = true;
								await App.Current.MainPage.DisplayAlert(tittle, message, "Ok");
							}
						}
					}
				}

				if (permissionToRequestList.Count > 0)
				{
					// Requests the full array passed in, not only the missing entries, once any
					// entry is missing.
					return await RequestPermissions(thePermission, RequestLocationId);
				}

				return true;
			}
			catch (System.Exception ex)
			{
				// A cancelled pending request also lands here, because SetCanceled in
				// RequestPermissions makes the awaited task throw.
				return false;
			}
		}

		private static async Task<bool> RequestPermissions(string[] permissions, int requestCode)
		{
			// Make sure we're not double-calling
			if ((tcs != null) && !tcs.Task.IsCompleted)
				tcs.SetCanceled();

			tcs = new TaskCompletionSource<bool>();

			var context = CurrentActivity;

			context.RequestPermissions(permissions, RequestLocationId);

			return await tcs.Task.ConfigureAwait(false);
		}

		private static bool CheckPermissions(string permission)
		{
			var context = CurrentActivity;

			var status = AndroidX.Core.Content.ContextCompat.CheckSelfPermission(context, permission);

			return status == Permission.Granted;
		}

		private static PermissionStatus CheckPermissionsStatus(string permission)
		{
			var context = CurrentActivity;

			var status = AndroidX.Core.Content.ContextCompat.CheckSelfPermission(context, permission);

			if (status == Permission.Granted)
				return PermissionStatus.Granted;

			return PermissionStatus.Unknown;
		}

		public static void OnRequestPermissionsResult(int requestCode, string[] permissions,Android.Content.PM.Permission[] grantResults)
		{
			if (requestCode == RequestLocationId)
			{
				bool permicionGrandted = true;
				// Granted only if every result is Granted; an empty result array leaves the value
				// true.
				foreach (var requestResult in grantResults)
				{
					if (requestResult != Android.Content.PM.Permission.Granted)
						permicionGrandted = false;
				}

				// Set the completion state
				if (tcs != null)
					tcs.TrySetResult(permicionGrandted);
			}
		}

		public Task<bool> AskForPushNotificationPermission()
		{
			return Task.FromResult(true);
		}

		public Task<PermissionStatus> CheckForPushNotificationPermission()
		{
			return Task.FromResult(PermissionStatus.Granted);
		}

		public void SavePushNotificationToken(string token)
		{
			IUserService userService = DependencyService.Get<IUserService>(DependencyFetchTarget.GlobalInstance);

			if (userService != null && userService.GetUser() != null)
			{
				userService.GetUser().PushDeviceToken = token;

				// Saves the user, passing whether emailConfirmed is exactly "YES".
				userService.SaveUser(userService.GetUser(), userService.GetUser().emailConfirmed == "YES");
			}
		}

		public void UpdateSavePushNotificationToken()
		{
			string token = Firebase.Iid.FirebaseInstanceId.Instance.Token;
			// Skips saving when Firebase has no token yet.
			if (!string.IsNullOrEmpty(token))
			{
				SavePushNotificationToken(token);
			}
		}

		public void RegisterForRemoteNotifications()
		{
			//not needed, this is for IOS
		}

		public Task<bool> AskForLocationPermission()
		{
			string[] theRequestPermission = null;
			string messageRequest = null;
			messageRequest = "This app collects location data to enable the tracking of your walk even when the app is running in the background during an active walk. This data may also be used to support advertising. The app does not collect background location data when not actively tracking a walk.";
			theRequestPermission = new string[] { Manifest.Permission.AccessCoarseLocation, Manifest.Permission.AccessFineLocation };

			return AskForPermission(theRequestPermission, messageRequest, "Location permissions request");
		}

		public async Task<bool> AskForPhotoPermission()
		{
			bool allPickPermission = await AskForPermission(new string[] { Manifest.Permission.WriteExternalStorage }, "MelveTia needs access to your camera so you can add a picture of your dog(s).", "Storage permissions request");

			if (allPickPermission)
				allPickPermission = await AskForPermission(new string[] { Manifest.Permission.WriteExternalStorage }, "MelveTia needs access to your camera so you can add a picture of your dog(s).", "Storage permissions request");

			return allPickPermission;
		}

		public Task<PermissionStatus> CheckForLocationPermission()
		{
			// Either coarse or fine location is enough to report Granted.
			var status = CheckPermissions(Manifest.Permission.AccessCoarseLocation) || CheckPermissions(Manifest.Permission.AccessFineLocation);
			return Task.FromResult(status ? PermissionStatus.Granted : PermissionStatus.Unknown);
		}

		public Task<bool> CheckForPhotoPermission()
		{
			// Both read and write storage must be granted.
			var status = CheckPermissions(Manifest.Permission.ReadExternalStorage) && CheckPermissions(Manifest.Permission.WriteExternalStorage);
			return Task.FromResult(status);
		}

		public Task<PermissionStatus> CheckForBackgroundLocationPermission()
		{
			return Task.FromResult(PermissionStatus.Granted);
		}

		public Task<bool> CanAutoStartWalkFromBackgroundLocation()
		{
			return Task.FromResult(true);
		}

		public Task<bool> AskForBackgroundLocationPermission()
		{
			return Task.FromResult(true);
		}

		public Task<PermissionStatus> CheckForTrackingAuthorizationPermission()
		{
			return Task.FromResult(PermissionStatus.Granted);
		}

		public Task<bool> AskForTrackingAuthorizationPermission()
		{
			return Task.FromResult(false);
		}

		private static readonly object lockObject = new object();

	}
}
