using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Android.Content;
using MelveTia;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xunit;
using zalletro.Controls;
using zalletro.Models;
using zalletro.Pages;
using zalletro.Services;

namespace zalletro.Tests
{
    /// <summary>The history tab of a signed-up user, started as StartTests starts it, against a fresh WfadServer:
    /// the server's walk restored beside the phone's, totals by time frame, a walk's route on its map, a walk shared.</summary>
    public class HistoryTests : AppTest
    {
        [Fact]
        public void TheHistoryRestoresTheServersWalkFiltersOpensItsRouteAndShares()
        {
            // A walk of 20 days ago that only the server holds, its route packed as the app packs it (JSON, gzip, base64).
            var route = new MemoryStream();
            using (var zip = new GZipStream(route, CompressionMode.Compress))
                zip.Write(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new[] { new WorkoutMaps { Lat = 40, Long = -75, UUID = "p1" }, new WorkoutMaps { Lat = 40.01, Long = -75, UUID = "p2" } })));
            WorkoutHistory walk = null;
            var lastPoint = 0;
            // The start uploads the phone's walk, then restores the one the phone lacks.
            StartSignedUp(onServer: () => WfadClient.SaveWorkout(new apiWorkoutHistory
            {
                objectId = "w1", User = userId, WorkoutTypeId = "2", WorkoutState = Utils.SAVED_WORKOUTSTATE, TimeStamp = DateTime.Now.AddDays(-20).ToString(),
                TotalWorkoutMinutes = "30", TrueWorkoutTotalDistance = "1.5", AverageSpeed = "3", DogNamesAndIds = "Rex|, x,", ShelterName = "Schuylkill Paws Rescue",
                AllLatLongs = Convert.ToBase64String(route.ToArray()),
            }, key), onPhone: () =>
            {
                // A walk of now on the phone, stored as a walk stores it: its points, then its end, saved.
                var workouts = DependencyService.Get<IWorkoutService>();
                walk = workouts.NewWorkout(2, DependencyService.Get<IDogService>().GetDogs().ToArray(), "s1");
                for (var i = 0; i < 3; i++)
                    lastPoint = workouts.RecordStep(new WorkoutMaps { WorkoutHistoryId = walk.WorkoutHistoryId, Lat = 39.95 + i * 0.001, Long = -75.16, TimeStamp = DateTime.Now, UUID = Guid.NewGuid().ToString() });
                workouts.RecordWorkoutHistory(walk.WorkoutHistoryId, TimeSpan.FromMinutes(10), 0.25, null, 0, 1.5, null, null, Utils.SAVED_WORKOUTSTATE, true);
            });
            Assert.True(phone.WaitFor(() => DependencyService.Get<IWorkoutService>().GetWorkoutCount() == 2));
            phone.Tap("History");
            phone.Tap("Last 7 Days");
            phone.Tap("All Time");
            Assert.True(phone.WaitFor("Distance: 1.50 Miles | Average Speed: 3.00 MPH | Walking with Rex"), phone.Screen());
            var screen = phone.Screen();
            Assert.Contains("Distance: 0.25 Miles | Average Speed: 1.50 MPH | Walking with Rex", screen);
            Assert.Contains("Distance: 1.75\n  Time: 00:40:00", screen);

            // The older walk opens on the map pages: its route, as the server kept it, on the route map.
            phone.Tap("Distance: 1.50 Miles");
            Assert.True(phone.WaitFor("HistoryMapPage"), phone.Screen());
            TapWhenShown("00:30:00");
            var map = ((RouteMapPage)((NavigationPage)((FlyoutPage)phone.App.MainPage).Detail).CurrentPage).FindByName<MapWithOnMapLoadedCallback>("SnapShotMap");
            Assert.True(phone.WaitFor(() => phone.Top == "page MasterPage > RouteMapPage" && map.Polylines.Count == 1), phone.Screen());
            Assert.Equal(new[] { 40, 40.01 }, map.Pins.Select(p => p.Position.Latitude));
            Assert.Equal(new[] { 40, 40, 40.01 }, map.Polylines[0].Positions.Select(p => p.Latitude));
            phone.Back();

            // The newer walk shared: SHARE asks the capture effect (zalletro.Droid's CaptureScreenshotEffect, attached to the panel)
            // for the panel as a PNG, and the app sends it to the share chooser.
            phone.Tap("map_share_button");
            Assert.Contains("Miles\n  0.25\n", phone.Screen());
            phone.Tap("SHARE");
            var send = (Intent)Context.StartedActivities.Last().Extras["android.intent.extra.INTENT"];
            Assert.Equal((Intent.ActionSend, "image/png"), (send.Action, send.Type));
            var image = (Android.Net.Uri)send.Extras[Intent.ExtraStream];
            Assert.EndsWith($"/ShareMap_{walk.WorkoutHistoryId}_{lastPoint}.png", image.ToString());
            Assert.Equal((byte)0x89, phone.Activity.ContentResolver.OpenInputStream(image).ReadByte());

            // Back on the list, the last 7 days leave out the older walk.
            phone.Tap("popup_close");
            phone.Tap("BACK");
            phone.Tap("All Time");
            phone.Tap("Last 7 Days");
            // The list is emptied and filled again off the main thread.
            Assert.True(phone.WaitFor(() => phone.Screen().Contains("Distance: 0.25 Miles") && !phone.Screen().Contains("Distance: 1.50 Miles")), phone.Screen());
            Assert.Contains("Distance: 0.25\n  Time: 00:10:00", phone.Screen());
            Assert.Empty(phone.Crashes);
        }
    }
}
