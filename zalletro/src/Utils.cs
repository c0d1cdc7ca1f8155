using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms.GoogleMaps;
using zalletro.Controls;

namespace zalletro
{
    public static class Utils
    {
        /// <summary>
        /// Workout states, stored locally and on the server as they are.
        /// </summary>
        public const string SAVED_WORKOUTSTATE = "SAVED";
        public const string STARTED_WORKOUTSTATE = "STARTED";
        public const string STOPPED_WORKOUTSTATE = "STOPPED";

        public static double MetersToMiles(double meters)
        {
            return meters / 1609.344;
        }

        static readonly Dictionary<string, string> _stateAbbreviations = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            {"Alabama", "AL"}, {"Alaska", "AK"}, {"Arizona", "AZ"}, {"Arkansas", "AR"}, {"California", "CA"},
            {"Colorado", "CO"}, {"Connecticut", "CT"}, {"Delaware", "DE"}, {"District of Columbia", "DC"},
            {"Florida", "FL"}, {"Georgia", "GA"}, {"Hawaii", "HI"}, {"Idaho", "ID"}, {"Illinois", "IL"},
            {"Indiana", "IN"}, {"Iowa", "IA"}, {"Kansas", "KS"}, {"Kentucky", "KY"}, {"Louisiana", "LA"},
            {"Maine", "ME"}, {"Maryland", "MD"}, {"Massachusetts", "MA"}, {"Michigan", "MI"}, {"Minnesota", "MN"},
            {"Mississippi", "MS"}, {"Missouri", "MO"}, {"Montana", "MT"}, {"Nebraska", "NE"}, {"Nevada", "NV"},
            {"New Hampshire", "NH"}, {"New Jersey", "NJ"}, {"New Mexico", "NM"}, {"New York", "NY"},
            {"North Carolina", "NC"}, {"North Dakota", "ND"}, {"Ohio", "OH"}, {"Oklahoma", "OK"}, {"Oregon", "OR"},
            {"Pennsylvania", "PA"}, {"Rhode Island", "RI"}, {"South Carolina", "SC"}, {"South Dakota", "SD"},
            {"Tennessee", "TN"}, {"Texas", "TX"}, {"Utah", "UT"}, {"Vermont", "VT"}, {"Virginia", "VA"},
            {"Washington", "WA"}, {"West Virginia", "WV"}, {"Wisconsin", "WI"}, {"Wyoming", "WY"}
        };

        /// <summary>
        /// US state name to its two-letter code, e.g. "New York" gives "NY". A value that is no
        /// state name (such as a code already) is returned as it is.
        /// </summary>
        public static string ConvertStateToAbbreviation(string state)
        {
            if (state != null && _stateAbbreviations.TryGetValue(state.Trim(), out var abbreviation))
                return abbreviation;
            return state;
        }

        /// <summary>
        /// Milliseconds since 1970-01-01 UTC, as Java's getTime().
        /// </summary>
        public static long getTime()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// Moves the camera to fit the bounds (padding 12% of the map width) and takes the map's
        /// snapshot once the map reports it has finished rendering. The report comes through
        /// ReadyMapLoadedEvent, which the platform renderer sets; while it is null the snapshot is
        /// taken right after the move.
        /// </summary>
        public static async Task<Stream> TakeSnapshotOnMapLoaded(MapWithOnMapLoadedCallback map, Bounds bounds)
        {
            var loaded = new TaskCompletionSource<bool>();
            EventHandler onMapLoaded = (sender, e) => loaded.TrySetResult(true);
            map.MapLoaded += onMapLoaded;
            try
            {
                var waitForLoad = false;
                await ThreadHelper.RunOnMainThreadAync(async () =>
                {
                    await map.MoveCamera(CameraUpdateFactory.NewBounds(bounds, (int)(map.Width * 0.12)));
                    if (map.ReadyMapLoadedEvent != null)
                        waitForLoad = await map.ReadyMapLoadedEvent();
                });
                if (waitForLoad)
                    await loaded.Task;

                Stream stream = null;
                await ThreadHelper.RunOnMainThreadAync(async () => stream = await map.TakeSnapshot());
                return stream;
            }
            finally
            {
                map.MapLoaded -= onMapLoaded;
            }
        }
    }
}
