/*
 * Draws a workout's GPS route onto a Google map that takes no user input, captures the map as an
 * image, and saves a full-size PNG and a resized thumbnail under the Images folder.
 * ProcessWorkoutHistoryCell clears the map, adds a green start pin and a red end pin, and adds
 * blue polylines that split wherever the WorkoutSegment value changes between consecutive points.
 * It then asks Utils.TakeSnapshotOnMapLoaded for an image stream framed by the route's bounds.
 * SnapShotMap_MapLoaded writes that stream to files and passes both paths to the caller's callback
 * on the main thread. A static semaphore lets only one call run at a time, because every call
 * draws on the same SnapShotMap.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using zalletro.Models;
using zalletro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace zalletro.Pages
{
    public partial class HistoryMapPage : ContentPage
    {
        /// <summary>
        /// The semaphore is static, so one count of 1 is shared by every HistoryMapPage instance,
        /// not just this one.
        /// </summary>
        static SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Holds the most recently constructed page weakly, so this static does not keep the page
        /// alive; each new page replaces the previous reference.
        /// </summary>
        public static WeakReference<HistoryMapPage> Instance { get; private set; }

        public HistoryMapPage()
        {
            Instance = new WeakReference<HistoryMapPage>(this);

            InitializeComponent();

            BindingContext = new HistoryMapViewModel(Navigation);

            // With every gesture, the compass, the zoom controls and the location dot turned off,
            // the map shows only what this code draws, and its camera stays where the code puts
            // it.
            SnapShotMap.MapType = MapType.Street;
            SnapShotMap.MyLocationEnabled = false;
            SnapShotMap.UiSettings.CompassEnabled = false;
            SnapShotMap.UiSettings.ZoomControlsEnabled = false;
            SnapShotMap.UiSettings.RotateGesturesEnabled = false;
            SnapShotMap.UiSettings.ScrollGesturesEnabled = false;
            SnapShotMap.UiSettings.TiltGesturesEnabled = false;
            SnapShotMap.UiSettings.ZoomGesturesEnabled = false;
        }

        /// <summary>
        /// doneAction receives the image path and then the thumbnail path. It is never called when
        /// data is null, when there are no map points, or when the snapshot stream is null.
        /// </summary>
        public async Task ProcessWorkoutHistoryCell(WorkoutHistoryCell data, Action<string, string> doneAction)
        {
            // The finally block releases the semaphore even if drawing or the snapshot throws, so
            // later calls are not blocked forever.
            try
            {
                // 只讓最多1個執行緒進入（平行處理數量）
                await semaphoreSlim.WaitAsync();

                if (data != null)
                {
                    // The map is shared between calls, so the previous cell's pins and lines are
                    // removed first. Map collections are changed only on the main thread.
                    await ThreadHelper.RunOnMainThreadAync(() =>
                    {
                        SnapShotMap.Polylines.Clear();
                        SnapShotMap.Pins.Clear();
                    });

                    WorkoutMaps startPoint, endPoint;

                    Pin startPositionPin, endPositionPin;

                    Polyline polyline;

                    // Both the stored count and the actual list must be non-empty. With a single
                    // point, the start and end pins sit on the same position.
                    if (data.MapPointsCount > 0 && data.MapPoints != null && data.MapPoints.Count > 0)
                    {
                        startPoint = data.MapPoints[0];
                        endPoint = data.MapPoints[data.MapPoints.Count - 1];

                        startPositionPin = new Pin
                        {
                            Type = PinType.Place,
                            Label = "",
                            Position = new Position(startPoint.Lat, startPoint.Long),
                            Tag = "startPositionPin"
                        };

                        await ThreadHelper.RunOnMainThreadAync(() =>
                        {
                            startPositionPin.Icon = BitmapDescriptorFactory.DefaultMarker(Color.Green);
                            SnapShotMap.Pins.Add(startPositionPin);
                        });

                        endPositionPin = new Pin
                        {
                            Type = PinType.Place,
                            Label = "",
                            Position = new Position(endPoint.Lat, endPoint.Long),
                            Tag = "endPositionPin"
                        };

                        await ThreadHelper.RunOnMainThreadAync(() =>
                        {
                            endPositionPin.Icon = BitmapDescriptorFactory.DefaultMarker(Color.Red);
                            SnapShotMap.Pins.Add(endPositionPin);
                        });

                        if (data.MapPoints.Count >= 2)
                        {
                            // allPolyline gathers every position only to compute the bounds. It is
                            // never added to the map.
                            Polyline allPolyline = new Polyline();
                            allPolyline.StrokeColor = Color.Blue;
                            allPolyline.StrokeWidth = 6;
                            allPolyline.Tag = "POLYLINE";

                            polyline = null;

                            foreach (var point in data.MapPoints)
                            {
                                Position newPosition = new Position(point.Lat, point.Long);
                                // A new polyline starts at the first point and whenever a point's
                                // segment differs from the current line's Tag, which holds the
                                // segment as a boxed int. For segments 1,1,2, the first line
                                // (p0,p0,p1) is added when p2 arrives; the second (p2,p2) is added
                                // after the loop.
                                if (polyline == null || polyline != null && (int)polyline.Tag != point.WorkoutSegment)
                                {
                                    if (polyline != null)
                                    {
                                        await ThreadHelper.RunOnMainThreadAync(() =>
                                        {
                                            SnapShotMap.Polylines.Add(polyline);
                                        });
                                    }

                                    polyline = new Polyline();
                                    polyline.StrokeColor = Color.Blue;
                                    polyline.StrokeWidth = 6;
                                    polyline.Tag = point.WorkoutSegment;

                                    // Adding the first position twice gives even a one-point
                                    // segment two positions.
                                    polyline.Positions.Add(newPosition);
                                    polyline.Positions.Add(newPosition);
                                }
                                else
                                {
                                    polyline.Positions.Add(newPosition);
                                }
                                allPolyline.Positions.Add(newPosition);
                            }

                            Bounds bound = Xamarin.Forms.GoogleMaps.Bounds.FromPositions(allPolyline.Positions);

                            await ThreadHelper.RunOnMainThreadAync(async () =>
                            {
                                // The camera is centred on the start pin at zoom 15. The last
                                // segment's line is added here, because inside the loop a line is
                                // added only when the next segment begins.
                                await SnapShotMap.MoveCamera(CameraUpdateFactory.NewPositionZoom(startPositionPin.Position, 15));
                                SnapShotMap.Polylines.Add(polyline);
                            });

                            // The bounds of every route point are passed to the snapshot helper
                            // along with the map.
                            var stream = await Utils.TakeSnapshotOnMapLoaded(SnapShotMap, bound);

                            SnapShotMap_MapLoaded(stream, data, doneAction);
                        }
                        else
                        {
                            // With exactly one point, no polyline is drawn, and the bounds come
                            // from that single position.
                            List<Position> positions = new List<Position>();

                            foreach (var point in data.MapPoints)
                            {
                                positions.Add(new Position(point.Lat, point.Long));
                            }

                            Bounds bound = Xamarin.Forms.GoogleMaps.Bounds.FromPositions(positions);

                            var stream = await Utils.TakeSnapshotOnMapLoaded(SnapShotMap, bound);

                            SnapShotMap_MapLoaded(stream, data, doneAction);
                        }
                    }
                }
            }
            finally
            {
                semaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Does nothing when the snapshot helper returned no stream, so doneAction is not invoked
        /// in that case.
        /// </summary>
        void SnapShotMap_MapLoaded(System.IO.Stream stream, WorkoutHistoryCell data, Action<string, string> doneProcessWorkoutHistoryCellAction)
        {
            if (stream != null)
            {
                string filePath;
                string thumbnailFilePath;

                // A stream that is already a MemoryStream is used directly; any other stream is
                // copied from its current position into a new MemoryStream.
                MemoryStream memoryStream = stream as MemoryStream;
                if (memoryStream == null)
                {
                    memoryStream = new MemoryStream();
                    stream.CopyTo(memoryStream);
                }

                byte[] bytes = memoryStream.ToArray();

                // When there is no last map point, the file names use "0" for the last point ID.
                string lastPointID = "0";
                var timeTicks = data.TimeStampTicks;

                var mapLastPoint = data.MapLastPoint;
                if (mapLastPoint != null)
                {
                    lastPointID = mapLastPoint.WorkoutMapsId.ToString();
                }


                // The names are built only from the workout ID, the last point ID and the
                // timestamp ticks. For example, ID 12 with last point 345 gives
                // Map_12_345_<ticks>.png, and the same inputs overwrite the same file.
                string randomFileName = $"Map_{data.WorkoutHistoryID}_{lastPointID}_{timeTicks}.png";

                string thumbnailRandomFileName = $"Thumbnail_Map_{data.WorkoutHistoryID}_{lastPointID}_{timeTicks}.png";

                filePath = System.IO.Path.Combine("Images", randomFileName);

                FileStore.EnsureFolderExists("Images");
                FileStore.WriteAllBytes(filePath, bytes);

                // The thumbnail is made from the same PNG bytes by the platform's
                // IResizeImageService, resolved through DependencyService.
                byte[] thumbnailData = DependencyService.Get<zalletro.Services.IResizeImageService>().ResizeImage(bytes, 60);

                thumbnailFilePath = System.IO.Path.Combine("Images", thumbnailRandomFileName);
                FileStore.WriteAllBytes(thumbnailFilePath, thumbnailData);

                Console.WriteLine("---- randomFileName:" + randomFileName + "----thumbnailRandomFileName:" + thumbnailRandomFileName);


                // The callback is queued on the main thread only after both files have been
                // written.
                Device.BeginInvokeOnMainThread(() =>
                {
                    doneProcessWorkoutHistoryCellAction?.Invoke(filePath, thumbnailFilePath);
                });
            }
        }

        /// <summary>
        /// Forwards the lifecycle event to the view model when it is a BaseViewModel.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            (BindingContext as BaseViewModel)?.OnDisappearing();
        }

        /// <summary>
        /// Like OnDisappearing, this forwards only when the binding context is a BaseViewModel.
        /// </summary>
        protected override void OnAppearing()
        {
            (BindingContext as BaseViewModel)?.OnAppearing();
        }



    }
}
