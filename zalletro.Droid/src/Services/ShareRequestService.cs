/*
 * Shares a stored file as a PNG image through the Android share chooser. The file is exposed by a
 * FileProvider content URI instead of a raw path.
 */
using Android.Content;
using Android.Net;
using AndroidX.Core.Content;
using Java.IO;
using System;
using zalletro.Services;
using Xamarin.Forms;
using Intent = Android.Content.Intent;

namespace zalletro.Droid.Services
{
	public class ShareRequestService : IShareRequestService
	{
		protected Android.App.Activity CurrentActivity
		{
			get
			{
				return Xamarin.Forms.Forms.Context as Android.App.Activity;
			}
		}
		public void NativeImage(string fileName)
		{
			var updatedPath = FileStore.GetAbsolutePath(fileName);
			Java.IO.File file = new Java.IO.File(updatedPath);

			// The authority is the package name plus ".provider", which must match a FileProvider
			// declared with that authority.
			Android.Net.Uri uri = FileProvider.GetUriForFile(CurrentActivity, $"{CurrentActivity.PackageName}.provider", file);

			Intent sendIntent = new Intent(Intent.ActionSend);
			sendIntent.SetType("image/png");
			sendIntent.PutExtra(Intent.ExtraStream, uri);
			CurrentActivity.StartActivity(Intent.CreateChooser(sendIntent, "Share"));
		}
	}
}
