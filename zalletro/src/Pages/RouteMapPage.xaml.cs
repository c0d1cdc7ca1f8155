/*
 * Shows a recorded workout route on a Google map as a still picture, with a loading popup covering
 * the map while it is drawn. LoadMap runs on a background task. It opens the popup, waits a
 * second, then gets the route points from the view model and clears the map. Next it adds green
 * start and red end pins, draws one blue polyline per workout segment, and fits the camera to the
 * route under a temporary zoom cap. Every exit path, including swallowed exceptions, posts removal
 * of the popup. Page appear and disappear events are passed on to the bound view model.
 */
using System;
using System.Threading.Tasks;
using zalletro.Models;
using zalletro.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup;
using System.Collections.Generic;
using Xamarin.Forms.GoogleMaps;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using zalletro.Controls;
namespace zalletro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RouteMapPage : ContentPage
    {
        /// <summary>
        /// Built with this page's Navigation and also set as the BindingContext, so the lifecycle
        /// handlers below reach the same instance.
        /// </summary>
        RouteMapViewModel _routeMapViewModel;
        /// <summary>
        /// One popup instance is reused across LoadMap calls, so it can be removed before being
        /// pushed again.
        /// </summary>
        LoadingPopupPage loadingPopupPage = new LoadingPopupPage();
        public RouteMapPage()
        {
            InitializeComponent();
            _routeMapViewModel = new RouteMapViewModel(Navigation);
            this.BindingContext = _routeMapViewModel;
            // The map is set up for a static picture: street tiles, with no location dot, compass
            // or zoom buttons.
            SnapShotMap.MapType = MapType.Street;
            SnapShotMap.MyLocationEnabled = false;
            SnapShotMap.UiSettings.CompassEnabled = false;
            SnapShotMap.UiSettings.ZoomControlsEnabled = false;
        }

        public void LoadMap(int workoutHistoryID)
        {
            /*
            Acquiring GPS location and updating the map location on the map could make the image capturing 
            process very slow so show loading popup to reserve some time
            There are anyway nothing for users to do during this process
            */
            Task.Run(async () =>
            {
                // Popup changes must happen on the UI thread. This call is posted and not awaited,
                // so the delay below starts right away.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        // Removing before pushing keeps a popup left by an earlier call from being
                        // stacked twice. Any exception is discarded.
                        PopupNavigation.Instance.RemovePageAsync(loadingPopupPage, true);
                    }
                    catch (Exception) { }
                    try
                    {
                        PopupNavigation.Instance.PushAsync(loadingPopupPage, true);
                    }
                    catch (Exception) { }
                });
                // Waits a fixed second before loading points, as the comment above explains.
                await Task.Delay(1000);

                try
                {
                    // Each point carries Lat, Long and WorkoutSegment. A null or empty result only
                    // clears the map and closes the popup.
                    var points = _routeMapViewModel.LoadMap(workoutHistoryID);

                    try
                    {
                        // Clears the previous route first, so that a reload does not draw over old
                        // pins and lines.
                        await ThreadHelper.RunOnMainThreadAync(() => { SnapShotMap.Polylines.Clear(); SnapShotMap.Pins.Clear(); });

                        if (points != null && points.Count > 0)
                        {
                            var startPointInfo = points[0];
                            // With a single point, start and end are the same point, so the two
                            // pins sit on top of each other.
                            var endPointInfo = points[points.Count - 1];

                            Pin startPositionPin = new Pin
                            {
                                Type = PinType.Place,
                                Label = "",
                                Position = new Position(startPointInfo.Lat, startPointInfo.Long),
                                Tag = "startPositionPin"
                            };
                            await ThreadHelper.RunOnMainThreadAync(() =>
                            {
                                startPositionPin.Icon = BitmapDescriptorFactory.DefaultMarker(Color.Green);
                                SnapShotMap.Pins.Add(startPositionPin);
                            });

                            Pin endPositionPin = new Pin
                            {
                                Type = PinType.Place,
                                Label = "",
                                Position = new Position(endPointInfo.Lat, endPointInfo.Long),
                                Tag = "endPositionPin"
                            };
                            await ThreadHelper.RunOnMainThreadAync(() =>
                            {
                                endPositionPin.Icon = BitmapDescriptorFactory.DefaultMarker(Color.Red);
                                SnapShotMap.Pins.Add(endPositionPin);
                            });

                            if (points.Count >= 2)
                            {
                                // Centres on the start at zoom 15 first. The camera is then fitted
                                // to the whole route after the lines are built.
                                await ThreadHelper.RunOnMainThreadAync(async () => await SnapShotMap.MoveCamera(CameraUpdateFactory.NewPositionZoom(startPositionPin.Position, 15)));

                                // This polyline is never added to the map. It only gathers every
                                // position so the bounds can be worked out.
                                Polyline allPolyline = new Polyline
                                {
                                    StrokeColor = Color.Blue,
                                    StrokeWidth = 6,
                                    Tag = "POLYLINE"
                                };

                                Polyline poly = null;
                                foreach (var _point in points)
                                {
                                    Position newPosition = new Position(_point.Lat, _point.Long);
                                    // A new polyline starts whenever WorkoutSegment changes. For
                                    // segments 1,1,2,2 the first line holds [p0,p0,p1]. It is
                                    // added to the map when p2 arrives, and the second line starts
                                    // as [p2,p2,p3]. Tag is unboxed as int, so a failing cast
                                    // lands in the catch below, which closes the popup.
                                    if (poly == null || (poly != null && ((int)poly.Tag != _point.WorkoutSegment)))
                                    {
                                        //find new segment so add the old Polylines to the map, create new one and add the position
                                        if (poly != null)
                                            await ThreadHelper.RunOnMainThreadAync(() => SnapShotMap.Polylines.Add(poly));
                                        poly = new Polyline
                                        {
                                            StrokeColor = Color.Blue,
                                            StrokeWidth = 6,
                                            Tag = _point.WorkoutSegment
                                        };
                                        //if there are two point, the polyline is able to display so I added one more point to show polyline
                                        poly.Positions.Add(newPosition);
                                        // The first point is added twice so that a segment of one
                                        // point still has two positions.
                                        poly.Positions.Add(newPosition);
                                    }
                                    else
                                    {
                                        //if not, just add the current position
                                        poly.Positions.Add(newPosition);
                                    }

                                    //to zoom the map, add positions to the allPolyline
                                    allPolyline.Positions.Add(newPosition);
                                }
                                // The last segment's polyline is only added here, because the loop
                                // adds a line only when a new segment begins.
                                await ThreadHelper.RunOnMainThreadAync(async () =>
                                {
                                    // Saves the current max zoom so it can be restored. If there
                                    // is no getter, NaN is what gets passed back later.
                                    var prevZoom = SnapShotMap.GetMaxZoom != null ? await SnapShotMap.GetMaxZoom() : double.NaN;
                                    // Caps zoom at 17 while fitting bounds, so a very short route
                                    // is not zoomed in to the map's limit.
                                    SnapShotMap.SetMaxZoom?.Invoke(17);

                                    var latlngBounds = Xamarin.Forms.GoogleMaps.Bounds.FromPositions(allPolyline.Positions);
                                    SnapShotMap.Polylines.Add(poly);
                                    // Padding is 12% of the map width. For a 400-unit-wide map
                                    // that gives 48.
                                    await SnapShotMap.MoveCamera(CameraUpdateFactory.NewBounds(latlngBounds, (int)(SnapShotMap.Width * 0.12)));

                                    SnapShotMap.SetMaxZoom?.Invoke(prevZoom);
                                });
                            }
                            else
                            {
                                //There aren't enough position to create polylines so just show pins on the map and zoom to it 
                                List<Position> position = new List<Position>();
                                // This branch only runs with exactly one point. Adding it twice
                                // gives Bounds.FromPositions two identical positions, so the
                                // camera centres on that point at the capped zoom.
                                foreach (var point in points)
                                {
                                    position.Add(new Position(point.Lat, point.Long));
                                    position.Add(new Position(point.Lat, point.Long));
                                }

                                await ThreadHelper.RunOnMainThreadAync(async () =>
                                {
                                    var prevZoom = SnapShotMap.GetMaxZoom != null ? await SnapShotMap.GetMaxZoom() : double.NaN;
                                    SnapShotMap.SetMaxZoom?.Invoke(17);

                                    var latlngBounds = Xamarin.Forms.GoogleMaps.Bounds.FromPositions(position);
                                    await SnapShotMap.MoveCamera(CameraUpdateFactory.NewBounds(latlngBounds, (int)(SnapShotMap.Width * 0.12)));

                                    SnapShotMap.SetMaxZoom?.Invoke(prevZoom);
                                });

                            }
                        }

                        // Success path: posts removal of the popup on the UI thread.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                PopupNavigation.Instance.RemovePageAsync(loadingPopupPage, true);
                            }
                            catch (Exception) { }
                        });
                    }
                    catch (Exception)
                    {
                        // The map drawing failed, but the popup is still closed so it does not
                        // stay on screen.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                PopupNavigation.Instance.RemovePageAsync(loadingPopupPage, true);
                            }
                            catch (Exception) { }
                        });
                    }
                }
                catch(Exception)
                {
                    // Loading the points failed. The popup is closed in the same way.
                    Device.BeginInvokeOnMainThread(() =>
                     {
                         try
                         {
                             PopupNavigation.Instance.RemovePageAsync(loadingPopupPage, true);
                         }
                         catch (Exception) { }
                     });
                }
            });
        }

        /// <summary>
        /// Passes the event on to the view model when the BindingContext is a BaseViewModel.
        /// Otherwise nothing more is done.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            (BindingContext as BaseViewModel)?.OnDisappearing();
        }

        /// <summary>
        /// Passes the appear event on to the view model in the same way as OnDisappearing.
        /// </summary>
        protected override void OnAppearing()
        {
            (BindingContext as BaseViewModel)?.OnAppearing();
        }
    }
}
