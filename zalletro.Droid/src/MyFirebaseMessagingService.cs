/*
 * Turns each incoming Firebase message into a system notification. OnMessageReceived logs the
 * message and passes its notification body and data map to SendNotification. SendNotification
 * builds a tap intent for MainActivity that carries the data and posts the notification on
 * MainActivity's channel.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Util;
using Firebase.Messaging;
using AndroidX.Core.App;
using Android.Nfc;
using Xamarin.Forms;
using zalletro.Services;

namespace zalletro.Droid
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        const string TAG = "MyFirebaseMsgService";
        public override void OnMessageReceived(RemoteMessage message)
        {
            Log.Debug(TAG, "From: " + message.From);

            // Data-only messages have no notification part, so body is null and the notification
            // is shown without text.
            var body = message.GetNotification()?.Body;
            Log.Debug(TAG, "Notification Message Body: " + body);

            SendNotification(body, message.Data);
        }

        void SendNotification(string messageBody, IDictionary<string, string> data)
        {
            var intent = new Intent(this, typeof(MainActivity));
            // With SingleTop, a tap while MainActivity is on top delivers the intent to that
            // instance instead of starting a new one.
            intent.AddFlags(ActivityFlags.SingleTop);
            // Each data pair becomes a string extra, so the activity reads the payload by the same
            // keys.
            foreach (var key in data.Keys)
            {
                intent.PutExtra(key, data[key]);
            }
            var pendingIntent = PendingIntent.GetActivity(this, MainActivity.NOTIFICATION_ID, intent, PendingIntentFlags.OneShot);

            var notificationBuilder = new NotificationCompat.Builder(this,MainActivity.CHANNEL_ID)
                                      .SetSmallIcon(Resource.Drawable.notifications)
                                      .SetLargeIcon(BitmapFactory.DecodeResource(this.Resources, Resource.Drawable.MyIcon)) // notification message's icon
                                      .SetColor(this.Resources.GetColor(Android.Resource.Color.White)) // small icon background color
                                      .SetContentTitle("MelveTia") //Notification Title
                                      .SetContentText(messageBody) //Notification message body
                                      .SetAutoCancel(true) // Dismiss the notification from the notification area when the user taps on it
                                      .SetContentIntent(pendingIntent); //Include the notification click action

            var notificationManager = NotificationManagerCompat.From(this);
            // Every notification uses the same id, so a new message replaces the one still shown
            // instead of adding another.
            notificationManager.Notify(MainActivity.NOTIFICATION_ID, notificationBuilder.Build());
        }
    }
}
