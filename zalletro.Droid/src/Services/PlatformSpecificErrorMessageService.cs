/*
 * Supplies Android-specific user messages. One of them is a location-accuracy alert that appears
 * once on API 29 and later, tracked by a flag in private shared preferences. The others are fixed
 * text strings chosen by API level or constant.
 */
using Android.Content;
using System;
using System.Threading.Tasks;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.Droid.Services
{
	public class PlatformSpecificErrorMessageService : IPlatformSpecificErrorMessageService
	{
		protected Android.App.Activity CurrentActivity
		{
			get
			{
				return Xamarin.Forms.Forms.Context as Android.App.Activity;
			}
		}

		public async Task<bool> DisplayLocationAccuracyMsg()
		{
			if ((int)Android.OS.Build.VERSION.SdkInt >= 29)
			{
				ISharedPreferences sharedPreferences = CurrentActivity.GetSharedPreferences("DisplayLocationAccuracyMsg", FileCreationMode.Private);

				bool isPresented = sharedPreferences.GetBoolean("DisplayLocationAccuracyMsg", false);
				if (!isPresented)
				{
					ISharedPreferencesEditor editor = sharedPreferences.Edit();
					// The flag is written before the alert is shown, so the alert does not repeat
					// even if it is dismissed or interrupted.
					editor.PutBoolean("DisplayLocationAccuracyMsg", true);
					editor.Apply();

					string message = "Please turn off \"Google Location Accuracy\" in location settings to improve the  mapping of your walks.";

					await Application.Current.MainPage.DisplayAlert("", message, "OK");

					return true;
				}
				else
				{
					return false;
				}
			}
			else
				return false;
		}

		public string TurnOnGPS()
		{
			// API 19 and later get the "high accuracy" mode wording; older versions are told to
			// turn on all location services.
			if ((int)Android.OS.Build.VERSION.SdkInt > 18)
			{
				return "MelveTia requires GPS location services. Go to Settings > Location and turn location services on \"high accuracy\" mode.";
			}
			else
			{
				return "MelveTia requires GPS location services. Go to Settings > Location and turn on all location services.";
			}
		}

		public string TurnOnPhoto()
		{
			return "MelveTia needs permission to access your camera and photos so you can add a photo of your dog.";
		}
	}
}
