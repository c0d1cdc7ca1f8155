/*
 * Draws a walk on a Google map as view-model events arrive. New coordinates extend a blue
 * polyline, with a new polyline for each workout segment. The route gets a green start pin and a
 * red end pin, and two circles mark the current position and its accuracy. The view model can also
 * ask the page to reset the camera or to capture the route as an image. Every camera move made by
 * this code first detaches CameraMoveStarted and reattaches it afterwards, so that only other
 * moves reach CameraMovedByUser.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using zalletro.Controls;
using zalletro.Models;
using zalletro.Services;
using zalletro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;

namespace zalletro.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ActiveWalkPage : ContentPage, ITabPageWithCurrentPage
	{
		/// <summary>
		/// Polyline currently being extended; its Tag holds the workout segment as an int, which
		/// CreateNewPolylineWithNeed casts and compares.
		/// </summary>
		private Polyline _polyline;
		/// <summary>
		/// Every polyline of the current workout; emptied when a new workout starts.
		/// </summary>
		private List<Polyline> _polylineList = new List<Polyline>();

		private Pin _startPositionPin;

		private Pin _endPositionPin;

		/// <summary>
		/// Small purple dot at the latest position; the circle below it is a translucent ring sized
		/// by the reported accuracy.
		/// </summary>
		private Circle _currentPossition;
		private Circle _currentPossitionEstimation;
		private ActiveWalkViewModel _activeWalkViewModel;

		protected readonly ILocationService _locationService;
		protected readonly IPermission _permission;

		public ActiveWalkPage()
		{
			InitializeComponent();
			_locationService = DependencyService.Get<ILocationService>();
			_permission = DependencyService.Get<IPermission>();
			map.MapType = MapType.Street;
			map.MyLocationEnabled = false;
			map.UiSettings.CompassEnabled = false;
			map.UiSettings.ZoomControlsEnabled = false;

			InitMap();

			// Neither circle is added to the map here; AddPointToMap and AddPointToMap2 set their
			// centre and radius and add them.
			_currentPossition = new Circle();
			_currentPossition.IsClickable = false;
			_currentPossition.Center = new Position(40.720000, -73.890000);
			_currentPossition.Radius = Distance.FromMeters(10);
			_currentPossition.ZIndex = 3;
			_currentPossition.StrokeColor = Color.Purple;
			_currentPossition.StrokeWidth = 1f;
			_currentPossition.FillColor = Color.Purple;
			_currentPossition.Tag = "_currentPossition";

			_currentPossitionEstimation = new Circle();
			_currentPossitionEstimation.IsClickable = false;
			_currentPossitionEstimation.Center = new Position(40.720000, -73.890000);
			_currentPossitionEstimation.Radius = Distance.FromMeters(10);
			_currentPossitionEstimation.ZIndex = 3;
			_currentPossitionEstimation.StrokeColor = Color.Purple;
			_currentPossitionEstimation.StrokeWidth = 1;
			_currentPossitionEstimation.FillColor = Color.FromRgba(0, 0, 255, 32);
			_currentPossitionEstimation.Tag = "currentPossitionEstimation";

			// Instance is a weak reference, so an existing view model is reused while it is still
			// alive; it is flagged to redraw the map and its map handlers are removed before this
			// page attaches its own.
			if (ActiveWalkViewModel.Instance != null && ActiveWalkViewModel.Instance.TryGetTarget(out var activeWorkoutVM))
			{
				_activeWalkViewModel = activeWorkoutVM;
				_activeWalkViewModel.ForceRedrawMap = true;
				_activeWalkViewModel.RemoveMapHandlers();
			}
			else
			{
				_activeWalkViewModel = new ActiveWalkViewModel(Navigation);
			}

			_activeWalkViewModel.OnNewWookoutEvent += ActiveWalkViewModel_OnNewWookoutEvent;
			_activeWalkViewModel.OnAddPointToMapEvent += ActiveWalkViewModel_OnAddPointToMapEvent;
			// A plain delegate assignment, so it replaces any earlier target rather than adding to
			// it.
			_activeWalkViewModel.OnAddPointToMapAction = AddPointToMap2;
			_activeWalkViewModel.OnEndWookoutEvent += ActiveWalkViewModel_OnEndWookoutEvent;
			_activeWalkViewModel.CaptureMapImage += ActiveWalkViewModel_CaptureMapImage;
			_activeWalkViewModel.ResetCameraToAutoControl += ActiveWalkViewModel_ResetCameraToAutoControl;

			BindingContext = _activeWalkViewModel;
		}

		/// <summary>
		/// Starts at a fixed position unless the permission check returns Granted within 300 ms and
		/// a last known location exists; any exception from the check is swallowed and the fixed
		/// position is kept. The handler is attached only after the first camera move.
		/// </summary>
		private async void InitMap()
		{
			var position = new Position(39.833333, -98.583333);
			try
			{
				var permissionStatus = await _permission.CheckForLocationPermission().TimeoutAfter(TimeSpan.FromMilliseconds(300));
				if (permissionStatus == PermissionStatus.Granted)
				{
					var loc = _locationService.LastKnownLocation;
					if (loc != null)
					{
						position = new Position(loc.Coordinates.Latitude, loc.Coordinates.Longitude);
					}
				}
			}
			catch (Exception) {}

			await map.MoveCamera(CameraUpdateFactory.NewPositionZoom(position, 17));

			map.CameraMoveStarted += Map_CameraMoveStarted;
		}

		/// <summary>
		/// Recentres at zoom 17 with the handler detached, so this move is not reported as a user
		/// move.
		/// </summary>
		private async void ActiveWalkViewModel_ResetCameraToAutoControl(object sender, AddPointToMapEventArgs e)
		{
			var position = new Position(e.Coordinate.Latitude, e.Coordinate.Longitude);
			map.CameraMoveStarted -= Map_CameraMoveStarted;
			await map.MoveCamera(CameraUpdateFactory.NewPositionZoom(position, 17));
			map.CameraMoveStarted += Map_CameraMoveStarted;
		}

		private void Map_CameraMoveStarted(object sender, CameraMoveStartedEventArgs e)
		{
			_activeWalkViewModel.CameraMovedByUser();
		}

		/// <summary>
		/// Returns null when there is no current polyline or it has no points. Otherwise it clears
		/// the position circles so they stay out of the image and applies the image size from app
		/// resources. It then waits 500 ms after layout and snapshots the map fitted to the current
		/// polyline's points.
		/// </summary>
		private async Task<Stream> ActiveWalkViewModel_CaptureMapImage()
		{
			if (_polyline != null && _polyline.Positions.Count > 0)
			{
				map.Circles.Clear();

				_activeWalkViewModel.MapImageWitdh = (double)Application.Current.Resources["map_image_witdh"];
				_activeWalkViewModel.MapImageHeight = (double)Application.Current.Resources["map_image_height"];
				grid.ForceLayout();
				await Task.Delay(500);

				// Carries the snapshot stream out of the background task to the awaiting caller.
				var tcs = new TaskCompletionSource<Stream>();
				Task.Run(async () =>
				{
					var bounds = Xamarin.Forms.GoogleMaps.Bounds.FromPositions(new List<Position>(_polyline.Positions));
					map.CameraMoveStarted -= Map_CameraMoveStarted;
					var stream = await Utils.TakeSnapshotOnMapLoaded(map, bounds);
					map.CameraMoveStarted += Map_CameraMoveStarted;
					tcs.TrySetResult(stream);
				});

				_activeWalkViewModel.MapImageWitdh = -1;
				_activeWalkViewModel.MapImageHeight = -1;
				grid.ForceLayout();
				return await tcs.Task.ConfigureAwait(false);
			}
			return null;
		}
			 
		/// <summary>
		/// Replaces any earlier end pin with a red pin at the event coordinate.
		/// </summary>
		private void ActiveWalkViewModel_OnEndWookoutEvent(object sender, AddPointToMapEventArgs e)
		{
			if (_endPositionPin != null)
			{
				map.Pins.Remove(_endPositionPin);
				_endPositionPin = null;
			}

			_endPositionPin = new Pin
			{
				Type = PinType.Place,
				Label = "",
				Position = new Position(e.Coordinate.Latitude, e.Coordinate.Longitude),
				Tag = "endPositionPin"
			};
			_endPositionPin.ZIndex = 2;
			_endPositionPin.Icon = BitmapDescriptorFactory.DefaultMarker(Color.Red);
			map.Pins.Add(_endPositionPin);
		}

		private void ActiveWalkViewModel_OnAddPointToMapEvent(object sender, AddPointToMapEventArgs e)
		{
			// Runs the drawing through ThreadHelper.RunOnMainThread with the event's flags.
			ThreadHelper.RunOnMainThread(() => AddPointToMap(e.Coordinate, e.WorkoutSegment, e.RecordDataOnMap, e.MoveCameraToPoint));
		}

		/// <summary>
		/// Starts a fresh polyline tagged with the current segment. It is not added to the map
		/// here; AddPointToMap adds it when its first point arrives. All pins, the end pin
		/// included, are cleared.
		/// </summary>
		private void ActiveWalkViewModel_OnNewWookoutEvent(object sender, EventArgs e)
		{
			if (_polyline != null)
			{
				map.Polylines.Clear();
				_polylineList.Clear();
			}

			_polyline = new Polyline
			{
				StrokeColor = Color.Blue,
				StrokeWidth = 6,
				Tag = _activeWalkViewModel.CurrentWorkoutSegment,
				ZIndex = 1
			};

			_polylineList.Add(_polyline);

			map.Pins.Clear();
			_startPositionPin = null;
		}

		/// <summary>
		/// When the point's segment differs from the current polyline's tag, starts a new polyline
		/// holding the point twice so it is drawable at once, and returns true so the caller does
		/// not add the point again. Example: tag 1, segment 2 gives a new polyline [p, p] tagged 2.
		/// Returns false when the segment matches or there is no polyline.
		/// </summary>
		private bool CreateNewPolylineWithNeed(Coordinates newPoint, int workoutSegment)
		{
			if (_polyline != null && (int)_polyline.Tag != workoutSegment)
			{
				_polyline = new Polyline
				{
					StrokeColor = Color.Blue,
					StrokeWidth = 6,
					Tag = _activeWalkViewModel.CurrentWorkoutSegment
				};

				var position = new Position(newPoint.Latitude, newPoint.Longitude);
				_polyline.Positions.Add(position);

				position = new Position(newPoint.Latitude, newPoint.Longitude);
				_polyline.Positions.Add(position);
				// Overwrites the Tag set above with the segment that was passed in.
				_polyline.Tag = workoutSegment;
				_polyline.ZIndex = 1;
				_polylineList.Add(_polyline);
				try
				{
					map.Polylines.Add(_polyline);
				}
				catch (Exception) {}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Appends the point to the end of the current polyline. The start pin goes on the first
		/// recorded point, and the position circles move on every call, whether or not the point is
		/// recorded.
		/// </summary>
		protected async void AddPointToMap(Models.Coordinates newPoint, int workoutSegment, bool recordDataOnMap,
			bool moveCameraToPoint)
		{
			var position = new Position(newPoint.Latitude, newPoint.Longitude);

			if (recordDataOnMap)
			{
				if (_polyline == null)
					ActiveWalkViewModel_OnNewWookoutEvent(this, EventArgs.Empty);

				if (!CreateNewPolylineWithNeed(newPoint, workoutSegment))
				{
					_polyline.Positions.Add(position);
					// On a fresh polyline the point is duplicated to make two positions, and only
					// then is the polyline put on the map.
					if (_polyline.Positions.Count < 2)
					{
						position = new Position(newPoint.Latitude, newPoint.Longitude);
						_polyline.Positions.Add(position);
						map.Polylines.Add(_polyline);
					}
				}

				if (_startPositionPin == null)
				{
					_startPositionPin = new Pin
					{
						Type = PinType.Place,
						Position = position,
						Label = "",
						Tag = "startPositionPin"
					};
					_startPositionPin.ZIndex = 2;
					_startPositionPin.Icon = BitmapDescriptorFactory.DefaultMarker(Color.Green);
					map.Pins.Add(_startPositionPin);
				}

				if (moveCameraToPoint)
				{
					map.CameraMoveStarted -= Map_CameraMoveStarted;
					await map.MoveCamera(CameraUpdateFactory.NewPosition(position));
					map.CameraMoveStarted += Map_CameraMoveStarted;
				}
			}
			else
			{
				if (moveCameraToPoint)
				{
					map.CameraMoveStarted -= Map_CameraMoveStarted;
					await map.MoveCamera(CameraUpdateFactory.NewPosition(position));
					map.CameraMoveStarted += Map_CameraMoveStarted;
				}
			}

			_currentPossition.Center = position;
			_currentPossition.Radius = Distance.FromMeters(5);

			_currentPossitionEstimation.Center = position;
			// Radius is the accuracy with a floor of 10 m: accuracy 4 gives 10, accuracy 25 gives
			// 25, and no accuracy gives 10.
			_currentPossitionEstimation.Radius = Distance.FromMeters(newPoint.Accuracy.HasValue ? Math.Max(newPoint.Accuracy.Value, 10) : 10);

			// Re-adds both circles when fewer than two are on the map, for example after
			// CaptureMapImage cleared them.
			if (map.Circles.Count < 2)
			{
				map.Circles.Clear();
				map.Circles.Add(_currentPossition);
				map.Circles.Add(_currentPossitionEstimation);
			}
		}

		/// <summary>
		/// Like AddPointToMap, but inserts each point at index 0, so the polyline's order is the
		/// reverse of the call order. The start pin is placed only for firstPoint, and the circles
		/// move only for lastPoint.
		/// </summary>
		protected async void AddPointToMap2(Models.Coordinates newPoint, int workoutSegment, bool recordDataOnMap,
			bool moveCameraToPoint, bool firstPoint, bool lastPoint)
		{
			var position = new Position(newPoint.Latitude, newPoint.Longitude);

			if (recordDataOnMap)
			{
				if (_polyline == null)
					ActiveWalkViewModel_OnNewWookoutEvent(this, EventArgs.Empty);

				if (!CreateNewPolylineWithNeed(newPoint, workoutSegment))
				{
					// The duplicate added below makes a lone point into a two-position line before
					// the polyline is put on the map.
					_polyline.Positions.Insert(0, position);
					if (_polyline.Positions.Count < 2)
					{
						_polyline.Positions.Add(position);
						map.Polylines.Add(_polyline);
					}
				}

				if (_startPositionPin == null && firstPoint)
				{
					_startPositionPin = new Pin
					{
						Type = PinType.Place,
						Position = position,
						Label = "",
						Tag = "startPositionPin"
					};
					_startPositionPin.ZIndex = 2;
					_startPositionPin.Icon = BitmapDescriptorFactory.DefaultMarker(Color.Green);
					map.Pins.Add(_startPositionPin);
				}

				if (moveCameraToPoint)
				{
					map.CameraMoveStarted -= Map_CameraMoveStarted;
					await map.MoveCamera(CameraUpdateFactory.NewPosition(position));
					map.CameraMoveStarted += Map_CameraMoveStarted;
				}
			}
			else
			{
				if (moveCameraToPoint)
				{
					map.CameraMoveStarted -= Map_CameraMoveStarted;
					await map.MoveCamera(CameraUpdateFactory.NewPosition(position));
					map.CameraMoveStarted += Map_CameraMoveStarted;
				}
			}

			if (lastPoint)
			{
				_currentPossition.Center = position;
				_currentPossition.Radius = Distance.FromMeters(5);

				_currentPossitionEstimation.Center = position;
				_currentPossitionEstimation.Radius = Distance.FromMeters(newPoint.Accuracy.HasValue ? Math.Max(newPoint.Accuracy.Value, 10) : 10);

				if (map.Circles.Count < 2)
				{
					map.Circles.Clear();
					map.Circles.Add(_currentPossition);
					map.Circles.Add(_currentPossitionEstimation);
				}
			}
		}

		/// <summary>
		/// Passes page lifecycle calls to the bound view model when it is a BaseViewModel.
		/// </summary>
		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			(BindingContext as BaseViewModel)?.OnDisappearing();
		}

		protected override void OnAppearing()
		{
			(BindingContext as BaseViewModel)?.OnAppearing();
			// Makes the tab bar visible again whenever this page appears.
			HideableTabbedPage.SetHiddenTabbedPage(false);
		}

		public void SetCurrentPageNumber(int pageNumber, Page currentPage)
		{
			// True only when the page reported as current is this page; pageNumber is not used.
			_activeWalkViewModel.IsCurrentPage = this == currentPage;
		}
	}
}
