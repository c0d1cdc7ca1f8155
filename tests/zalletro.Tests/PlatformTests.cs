using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Firebase.Iid;
using Xamarin.Forms;
using Xunit;
using zalletro.Droid;
using zalletro.Models;
using zalletro.Services;

namespace zalletro.Tests
{
    /// <summary>A Firebase message shown as a notification, a refreshed Firebase token saved for the
    /// user on the server, and a permission asked through the activity; the app started through the host's Phone
    /// against a fresh WfadServer.</summary>
    public class PlatformTests : AppTest
    {
        T Done<T>(Task<T> task)
        {
            Assert.True(phone.WaitFor(() => task.IsCompleted));
            return task.Result;
        }

        /// <summary>An enrolled user with no dog, known to the server as the app enrolls one; the app started again.</summary>
        void EnrolledUser()
        {
            phone.Start(url);
            var objectId = Done(DependencyService.Get<IDataBaseService>().CreateNewUser("ann@example.com", "ann@example.com", "ann@example.com", "Ann", "Lee", DateTime.Now)).Split('|')[0];
            RestartWith(new People { ActiveInd = "Y", objectId = objectId, FirstName = "Ann", LastName = "Lee", ConfirmedEmail = "ann@example.com", UserId = "ann@example.com", Username = "ann@example.com", emailConfirmed = "YES" });
            Assert.True(phone.WaitFor("Start Walk For A Dog!"));
        }

        [Fact]
        public void APushMessageShowsOneNotificationOnTheAppsChannel()
        {
            phone.Start(url);

            phone.Push("Time for a walk with Rex!");

            var shown = Assert.Single(NotificationManager.Posted);
            Assert.Equal("Time for a walk with Rex!", shown.Notification.ContentText);
            Assert.Equal(MainActivity.CHANNEL_ID, shown.Notification.ChannelId);
            Assert.Contains("notification MelveTia: Time for a walk with Rex!", phone.Screen());

            // A message with a data payload only, and so no text, takes the notification's place.
            new MyFirebaseMessagingService().OnMessageReceived(new Firebase.Messaging.RemoteMessage("firebase", new Dictionary<string, string> { ["walk"] = "now" }, null));
            Assert.Null(Assert.Single(NotificationManager.Posted).Notification.ContentText);
        }

        [Fact]
        public void ARefreshedTokenIsSavedForTheUserOnTheServer()
        {
            EnrolledUser();

            FirebaseInstanceId.Instance.Token = "token-1";
            new MyFirebaseIIDService().OnTokenRefresh();

            var database = DependencyService.Get<IDataBaseService>();
            Assert.True(phone.WaitFor(() => Done(database.LogInUser("ann@example.com")).DeviceToken == "token-1"));
            Assert.Equal("token-1", DependencyService.Get<IUserService>().GetUser().PushDeviceToken);
        }

        [Fact]
        public void LocationAskedDuringSignUpIsGrantedThroughTheActivity()
        {
            EnrolledUser();
            phone.Tap("Start Walk For A Dog!");
            Assert.True(phone.WaitFor(() => phone.Top == "page SignUpStep1Page"));
            phone.Tap("SKIP");
            Assert.True(phone.WaitFor(() => phone.Top == "page SignUpStep2Page"));
            phone.Tap("NO THANKS");
            Assert.True(phone.WaitFor(() => phone.Top == "page SignUpStep4Page"));

            phone.Tap("ALLOW ACCESS");
            Assert.Equal("alert Location permissions request", phone.Top);
            phone.Tap("Ok");

            Assert.Equal(PermissionStatus.Granted, Done(DependencyService.Get<IPermission>().CheckForLocationPermission()));
            Assert.True(phone.WaitFor(() => phone.Top == "page SignUpStep5Page"));
        }
    }
}
