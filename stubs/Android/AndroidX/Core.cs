// Stands in for AndroidX Core (Xamarin.AndroidX.Core) and ExifInterface: notification building and posting
// (notifications are recorded in NotificationManager), permission checks, the file provider (content: uris for
// files, kept so the content resolver can open them) and a JPEG's EXIF orientation.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;

namespace AndroidX.Core.App
{
    public class NotificationCompat : Java.Lang.Object
    {
        public const int PriorityMax = 2;

        public class Builder : Java.Lang.Object
        {
            readonly Notification notification;

            public Builder(Context context, string channelId)
            {
                notification = new Notification { ChannelId = channelId };
            }

            /// <summary>
            /// Unlike the AndroidX builder, which stores each of these settings on the
            /// notification, this stub ignores the argument of SetAutoCancel, SetColor,
            /// SetLargeIcon, SetOngoing, SetPriority and SetSmallIcon.
            /// </summary>
            public Builder SetAutoCancel(bool autoCancel) => this;

            public Builder SetColor(int argb) => this;

            public Builder SetContentIntent(PendingIntent intent)
            {
                notification.ContentIntent = intent;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.ContentText = text;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                notification.ContentTitle = title;
                return this;
            }

            public Builder SetLargeIcon(Bitmap icon) => this;

            public Builder SetOngoing(bool ongoing) => this;

            public Builder SetPriority(int pri) => this;

            public Builder SetSmallIcon(int icon) => this;

            public Notification Build() => notification;
        }
    }

    public sealed class NotificationManagerCompat : Java.Lang.Object
    {
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

        public void Notify(int id, Notification notification) => NotificationManager.Post(id, notification);
    }
}

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
    }

    public class FileProvider : Java.Lang.Object
    {
        static readonly Dictionary<string, string> files = new Dictionary<string, string>();

        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            // Unlike AndroidX, which throws for an authority or file outside the provider's
            // configured paths, this stub accepts any file and keeps only its name, so two files
            // with the same name get one uri and the later path wins.
            var uri = "content://" + authority + "/files/" + System.IO.Path.GetFileName(file.AbsolutePath);
            lock (files)
                files[uri] = file.AbsolutePath;
            return Android.Net.Uri.Parse(uri);
        }

        internal static string GetPathForUri(Android.Net.Uri uri)
        {
            lock (files)
                return files.TryGetValue(uri.ToString(), out var path) ? path : null;
        }
    }
}

namespace AndroidX.ExifInterface.Media
{
    /// <summary>Reads the orientation tag of a JPEG's EXIF block; other images are normal.</summary>
    public class ExifInterface : Java.Lang.Object
    {
        public const int OrientationNormal = 1;
        public const int OrientationRotate180 = 3;
        public const int OrientationRotate90 = 6;
        public const int OrientationRotate270 = 8;
        public const string TagOrientation = "Orientation";

        readonly int orientation;

        public ExifInterface(Stream inputStream)
        {
            var bytes = new MemoryStream();
            inputStream.CopyTo(bytes);
            orientation = Orientation(bytes.ToArray());
        }

        public int GetAttributeInt(string tag, int defaultValue) => tag == TagOrientation && orientation != 0 ? orientation : defaultValue;

        static int Orientation(byte[] d)
        {
            for (var i = 2; d.Length > 1 && d[0] == 0xff && d[1] == 0xd8 && i + 4 < d.Length && d[i] == 0xff;)
            {
                var length = d[i + 2] << 8 | d[i + 3];
                if (d[i + 1] == 0xe1 && i + 10 < d.Length && d[i + 4] == 'E' && d[i + 5] == 'x' && d[i + 6] == 'i' && d[i + 7] == 'f')
                {
                    var tiff = i + 10;
                    var little = d[tiff] == 'I';
                    int U16(int p) => p + 1 < d.Length ? (little ? d[p] | d[p + 1] << 8 : d[p] << 8 | d[p + 1]) : 0;
                    int U32(int p) => U16(little ? p + 2 : p) << 16 | U16(little ? p : p + 2);
                    var ifd = tiff + U32(tiff + 4);
                    for (int n = U16(ifd), e = 0; e < n; e++)
                    {
                        var entry = ifd + 2 + e * 12;
                        if (U16(entry) == 0x0112)
                            return U16(entry + 8);
                    }
                    return 0;
                }
                i += 2 + length;
            }
            return 0;
        }
    }
}
