using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MelveTia;
using Xamarin.Forms;
using zalletro.Messages;
using zalletro.Models;

namespace zalletro.Services
{
	/// <summary>
	/// This class is used to add, delete, and find workouts in the database.
	/// It also has some code to send workouts over to the server.
	/// </summary>
	public class WorkoutService : IWorkoutService
	{
		private readonly IDogService _dogService;
		private readonly IWFADSQLiteConnectionService _service;
		private readonly IUserService _userService;
		private readonly IDataBaseService _databaseService;
		private readonly IDistanceService _distanceService;
		protected readonly IMessenger _messenger;
		protected readonly IGPSReallyAvailableService _GPSReallyAvailableService;

		public WorkoutService()
		{
			_dogService = DependencyService.Get<IDogService>();
			_service = DependencyService.Get<IWFADSQLiteConnectionService>();
			_userService = DependencyService.Get<IUserService>();
			_databaseService = DependencyService.Get<IDataBaseService>();
			_distanceService = DependencyService.Get<IDistanceService>();
			_messenger = DependencyService.Get<IMessenger>();
			_GPSReallyAvailableService = DependencyService.Get<IGPSReallyAvailableService>();

			// Every database access takes this shared lock and then opens its own connection.
			// CreateTable creates each missing table and adds missing columns.
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// copy the structure of the classes to the database
					db.CreateTable<WorkoutHistory>();
					db.CreateTable<DogsInWorkouts>();
					db.CreateTable<WorkoutMaps>();
					db.CreateTable<WorkoutPedometerData>();
					db.CreateTable<SharedWorkouts>();
				}
			}
		}

		/// <summary>
		/// Create a new workout in the database and return it
		/// </summary>
		public WorkoutHistory NewWorkout(int workoutTypeID, SyncedDogs[] dogs, string uniqueID)
		{
			// Make an database entry for this workout with the supplied data
			var wh = new WorkoutHistory
			{
				TimeStamp = DateTime.Now,
				WorkoutTypeID = workoutTypeID,
				DogNamesAndIds = string.Join(", ", dogs.Select(d => d.Name)) + "|, " + string.Join(", ", dogs.Select(d => d.DogUUID)) + ",",
				ShelterName = _userService.GetUser().Shelter,
				ShelterUniqueId = _userService.GetUser().ShelterUniqueId,
				SponsorUniqueId = uniqueID,
			};

			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// Add the workout data to the database.  Calling this will also fill in the WorkoutHistoryId in the
					//	workout history object passed into it.  We need this new id to inserft the dogs and the workout maps
					//	after this call.
					db.Insert(wh);

					// At least one dog MUST be included so record each dog
					foreach (var dog in dogs)
					{
						var dw = new DogsInWorkouts
						{
							WorkoutHistoryId = wh.WorkoutHistoryId,
							DogId = dog.DogId,
							DogName = dog.Name
						};

						// Add the dog to the database
						db.Insert(dw);
					}
				}
			}

			// Return the new workout to the caller
			return wh;
		}

		/// <summary>
		/// Record the workout point in the database
		/// </summary>
		/// <returns>The id of the record inserted (WorkoutMapsId)</returns>
		public int RecordStep(WorkoutMaps step)
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// Insert the step into the datatbase
					db.Insert(step);

					// Return the primary key (AUTOINCREMENT)
					return step.WorkoutMapsId;
				}
			}
		}

		/// <summary>
		/// Record the workout point in the database
		/// </summary>
		public void RecordPedometerData(WorkoutPedometerData pedometerData)
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// Update or insert pedometerData
					db.InsertOrReplace(pedometerData);
				}
			}
		}

		public async Task<bool> CopyWorkout(int workoutHistoryId, int numberOfTime)
		{
			return await Task.Run(() =>
			{
				lock (_service.GetLock())
				{
					using (var db = _service.Create())
					{
						for (var i = 0; i < numberOfTime; i++)
						{
							var newWorkoutHistory = GetWorkout(workoutHistoryId, false);
							// The id is reset to 0 so the insert creates a new row. objectId is
							// cleared so the upload pass gives the copy its own GUID, and the copy
							// is marked unsent.
							newWorkoutHistory.WorkoutHistoryId = 0;
							newWorkoutHistory.TimeStamp = DateTime.Now;
							newWorkoutHistory.objectId = null;
							newWorkoutHistory.UploadedToServer = "NO";

							// Should be > 0
							db.Insert(newWorkoutHistory);
							var dogs = GetDogsInWorkout(workoutHistoryId);

							dogs.ForEach(d =>
							{
								d.DogsInWorkoutsId = 0;
								d.WorkoutHistoryId = newWorkoutHistory.WorkoutHistoryId;
							});
							db.InsertAll(dogs);

							// batch process of 100
							var batchSize = 100;
							var list = GetPoints(workoutHistoryId, 0, batchSize);
							do
							{
								foreach (var point in list)
								{
									point.WorkoutHistoryId = newWorkoutHistory.WorkoutHistoryId;
									point.WorkoutMapsId = 0;
									// Each copied point gets a new UUID, because restore skips
									// points whose UUID is already stored.
									point.UUID = Guid.NewGuid().ToString();
								}
								
								db.InsertAll(list);
								// Reads the source points 100 at a time; the skip grows by 100
								// each round until an empty page ends the loop.
								list = GetPoints(workoutHistoryId, batchSize, 100);
								batchSize += 100;
							}
							while (list.Count > 0);
						}
					}
				}

				// Always true when it returns; exceptions surface through the task.
				return true;
			});
		}

		/// <summary>
		/// Record the workout in the history database
		/// </summary>
		public WorkoutHistory RecordWorkoutHistory(int workoutHistoryID, TimeSpan workoutDuration, double totalDistance, 
				string autoEndReason, double caloriesBurned, double averageSpeed, Coordinates startCoordinates,
				Coordinates endCoordinates, string workoutState, bool workoutEnded)
		{
			// First, obtain a lock on the database
			lock (_service.GetLock())
			{
				// Open the database
				using (var db = _service.Create())
				{
					// Get the current workout
					var wh = db.Get<WorkoutHistory>(workoutHistoryID);

					// Update all the fields
					wh.Duration = workoutDuration.TotalSeconds;
					wh.Distance = totalDistance;
					wh.AutoEnded = autoEndReason;
					wh.Calories = caloriesBurned;
					wh.AverageSpeed = averageSpeed;
					wh.WorkoutEnded = workoutEnded;
					wh.WorkoutState = workoutState;
					// Any change marks the walk unsent, so the next upload pass sends it again.
					wh.UploadedToServer = "NO";

					// Update Starting/Ending if they are sent in
					if (startCoordinates != null)
					{
						wh.StartingLatitude = startCoordinates.Latitude;
						wh.StartingLongitude = startCoordinates.Longitude;

						// End should at least use what start has if we don't have a current location.
						if (endCoordinates == null)
						{
							endCoordinates = startCoordinates;
						}

						wh.EndingLatitude = endCoordinates.Latitude;
						wh.EndingLongitude = endCoordinates.Longitude;
					}

					// Update the database
					db.Update(wh);

					return wh;
				}
			}
		}

		private bool RebuildWorkoutCondition(WorkoutHistory history)
		{
			if (!string.IsNullOrWhiteSpace(history.WorkoutState))
			{
				// Walks that have a WorkoutState are rebuilt only when ended, under 0.1 miles and
				// not yet rebuilt. Walks without a state are rebuilt when they have no auto-end
				// reason or are under 0.1 miles. In both cases WorkoutRebuild must be false, and
				// RebuildWorkout sets it, so this check passes at most once per row.
				return (history.WorkoutEnded == true && (history.Distance < 0.1 && history.WorkoutRebuild == false));
			}
			else
			{
				return (string.IsNullOrWhiteSpace(history.AutoEnded) && history.WorkoutRebuild == false) || (history.Distance < 0.1 && history.WorkoutRebuild == false);
			}

		}

		/// <summary>
		/// Task to upload all the workouts that haven't been uploaded to the server
		/// </summary>
		public Task UploadWorkouts()
		{
			// DoUploadWorkouts is moved off the main thread so the database and network work does
			// not block the UI. Callers already on a background thread run it directly.
			if (ThreadHelper.IsOnMainThread) {
				return Task.Run(async () => {
					await DoUploadWorkouts();
				});
			}
			else {
				return DoUploadWorkouts();
			}
		}

		public async Task DoUploadWorkouts()
		{
			await _UploadWorkoutSemaphoreSlim.WaitAsync();

			try
			{
				if (_userService.GetUser() != null)
				{
					if (string.IsNullOrWhiteSpace(_userService.GetUser().objectId) ||
					   string.IsNullOrWhiteSpace(_userService.GetUser().UserId))
					{
						// make sure we are logged in before uploading anything
						await _userService.LogInUser(true);
					}
				}

				var workouts = new List<WorkoutHistory>();

				// Find all the workouts that have to be uploaded
				lock (_service.GetLock())
				{
					using (var db = _service.Create())
					{
						// Picks unsent walks that have ended or have any WorkoutState.
						workouts = db.Table<WorkoutHistory>()
						.Where(wh => (wh.UploadedToServer != "YES" && wh.WorkoutEnded == true) ||
									(wh.UploadedToServer != "YES" && wh.WorkoutState != null)).ToList();
					}
				}


				// Go through any of those workouts and attempt to upload them
				foreach (var workout in workouts)
				{
					// A failure on one walk is swallowed so the rest still upload. The failed walk
					// stays unsent and is retried on the next pass.
					try
					{
						// Save info and exit if no connection
						if (!_GPSReallyAvailableService.HasNetworkConnection())
						{
							// A lost connection ends the whole pass; the finally block still
							// releases the semaphore.
							return;
						}

						var history = workout;

						// Validate and clean up old bad workouts
						if (history.TimeStamp < new DateTime(2019, 3, 1))
						{
							lock (_service.GetLock())
							{
								using (var db = _service.Create())
								{
									history.UploadedToServer = "YES";
									db.Update(history);
								}
							}
							continue;
						}

						// This will not do anything unless the workout is marked as rebuild or the app crashed
						if (RebuildWorkoutCondition(history))
						{
							RebuildWorkout(history);
						}

						SyncedDogs[] dogs = null;
						List<WorkoutMaps> points = null;
						bool uploadPath = false;

						lock (_service.GetLock())
						{
							using (var db = _service.Create())
							{
								var dogIdsInWorkout = db.Table<DogsInWorkouts>().Where(diw => diw.WorkoutHistoryId == history.WorkoutHistoryId).ToList();

								var dList = new List<SyncedDogs>();
								foreach (DogsInWorkouts diw in dogIdsInWorkout)
								{
									SyncedDogs sd = _dogService.GetDog(diw.DogId);
									if (sd != null)
									{
										dList.Add(sd);
									}
								}

								dogs = dList.ToArray();
								points = GetPoints(history.WorkoutHistoryId, 0, 0);

								// This should redundantly/robustly "catch" any update situations where ObjectId was somehow saved as null.  On the server side,
								//  now we will null out ObjectId before we attempt a workout save.  
								history = db.Get<WorkoutHistory>(history.WorkoutHistoryId);
								// A blank objectId gets a new GUID here, before the upload, so
								// every later attempt for this row carries the same id.
								// WorkoutCreatedOnServer is cleared with it, which sends the walk
								// down the create path.
								if (string.IsNullOrWhiteSpace(history.objectId)) {
									history.objectId = Guid.NewGuid().ToString();
									history.WorkoutCreatedOnServer = false;
									db.Update(history);
								}

								// Picks the upload path: a walk the server has not created yet is
								// sent with uploadPath true, together with all its points.
								uploadPath = !history.WorkoutCreatedOnServer;

								// We're trying to save the workouts. Mark storedwalk to true. Later if this fails, mark as false.
								if (uploadPath && history.WorkoutState == Utils.SAVED_WORKOUTSTATE) {
									// Storedwalk is set before the upload of a saved walk.
									history.Storedwalk = true;
									db.Update(history);
								}
							}
						}

						// try and upload the workouts using the database service
						if (await _databaseService.SaveWorkout(history, dogs, history.Distance,
																_userService.GetUser().ConfirmedEmail, _userService.GetUser().objectId,
																uploadPath, points))
						{
							// The data succussfully uploaded so update the database records to show it uploaded successfully
							// If the upload failed for any reason, we don't set it's state so that it gets uploaded next time we
							//	pass through here.  Note that the call above may have returned true, but the server internally
							//	had an error handling the upload.
							lock (_service.GetLock())
							{
								using (var db = _service.Create())
								{
									//Fetch the latest workout and update our objectId
									var updatedHistory = db.Get<WorkoutHistory>(history.WorkoutHistoryId);

									if (!updatedHistory.WorkoutCreatedOnServer && !string.IsNullOrWhiteSpace(updatedHistory.objectId))
									{
										// Server created an objectId, so save it locally to prevent "dupilcating" this workout on server later.  Mark as
										//	created on server so we know the server has this record too.
										updatedHistory.objectId = history.objectId;
										updatedHistory.WorkoutCreatedOnServer = true;
										db.Update(updatedHistory);
									}
									// Keep track of what we've uploaded.  THIS IS THE UPLOADED WORKOUT HISTORY OBJECT, NOT THE WORKOUTSTATE!!!!
									//  The workout can be told to END while we are in the middle of the last save (upload) for a force-end!  (Crashed app scenario)
									//  If we blindly updated to upload YES after the save, we can potentially lose track of the final end time.  We will ALWAYS
									//  save the end time if we mark the workout as Uploaded.
									if (history.WorkoutState == updatedHistory.WorkoutState) {
										updatedHistory.UploadedToServer = "YES";
										db.Update(updatedHistory);
									}
									_messenger.Publish(new WorkoutHistoryChangeMessage(this, history));
								}
							}
						}
					}
					catch (Exception)
					{
						Debug.WriteLine("In Task UploadWorkouts - Happens if DataBase Service fails to connect");
					}
				}
				
			}
			catch (Exception)
			{
				Debug.WriteLine("Connectivity Issue");
			}
			finally
			{
				_UploadWorkoutSemaphoreSlim.Release();
			}
		}

		/// <summary>
		/// Call to rebuilt a workout with the current points in there archive stored in the db.
		/// Typically this is after a fix or a possible fix has been put out there to repair a
		/// workout or multiple workouts.  (Always make sure we only set this house to a new calulated value IF
		/// it's larger than the current calculated distance.  We idicate success on the var of distane via >=
		/// for multiple re-builds over time - needs to apply success.)  
		/// </summary>
		/// <param name="history">The workout to rebuild</param>
		public void RebuildWorkout(WorkoutHistory history)
		{
			double distanceToSet = history.Distance;
			double averageSpeed = 0.0;
			double caloriesBurned = 0.0;
			double miles = 0;
			TimeSpan totalTime;

			// Limit 0 returns every point. No sort is applied, so start and end are the first and
			// last rows in the order the query returns them.
			List<WorkoutMaps> points = GetPoints(history.WorkoutHistoryId, 0, 0);

			if (points != null && points.Count > 0)
			{
				var startPoint = points[0];						// First point
				var endPoint = points[points.Count - 1];		// Last point

				double totalMeters = 0.0;

				WorkoutMaps lastPoint = null;
				Coordinates lastCoords = null;

				// total eclapsed time
				long workoutElapsedMillisecondTime = 0;

				// loop (for now) and calc total distance.
				foreach (var pt in points)
				{
					// The first point and the first point of each new WorkoutSegment only reset
					// the anchor, so gaps between segments add neither distance nor time. Example:
					// points at 10:00:00 and 10:00:30 in one segment add 30000 ms; a third point
					// in the next segment adds nothing.
					if (lastPoint == null || (lastPoint != null && lastPoint.WorkoutSegment != pt.WorkoutSegment))
					{
						lastPoint = pt;
						lastCoords = new Coordinates()
						{
							Latitude = lastPoint.Lat,
							Longitude = lastPoint.Long
						};
						continue;
					}

					// Calc distance 
					var currentCoords = new Coordinates()
					{
						Latitude = pt.Lat,
						Longitude = pt.Long
					};
					totalMeters += _distanceService.CalcDistance(lastCoords, currentCoords);
					lastCoords = currentCoords;

					// Calc time 
					workoutElapsedMillisecondTime += (pt.TimeStamp.Ticks - lastPoint.TimeStamp.Ticks) / TimeSpan.TicksPerMillisecond;
					lastPoint = pt;
				}

				totalTime = TimeSpan.FromMilliseconds(workoutElapsedMillisecondTime);

				// Recalc calories
				caloriesBurned = (totalTime.TotalMinutes * 4.86);

				// Calc total miles
				miles = Utils.MetersToMiles(totalMeters);

				// Calc the average speed
				if (totalTime.TotalSeconds > 0)
				{
					// Meters per second over moving time only. Example: 400 m in 300 s gives about
					// 1.33.
					averageSpeed = totalMeters / totalTime.TotalSeconds;
				}

				history.StartingLatitude = startPoint.Lat;
				history.StartingLongitude = startPoint.Long;
				history.EndingLatitude = endPoint.Lat;
				history.EndingLongitude = endPoint.Long;
			}
			else
			{
				// No points to rebuild from
				totalTime = new TimeSpan(0);
			}

			//only update fixed distrance at agood update.
			history.WorkoutRebuild = true;

			//Priod to run "clean break".
			if (distanceToSet < miles)
			{
				history.Duration = totalTime.TotalSeconds;
				history.Distance = miles;
				history.Calories = caloriesBurned;
				history.AverageSpeed = averageSpeed;

				// Force a re-upload to server, REGARDLESS OF PREVIOUS STATE (This WILL overwrite server data - on purpose)
				history.UploadedToServer = "NO";
			}

			// Update the workout
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					db.Update(history);
				}
			}
		}
/// <summary>
/// Removes a workout from the database
/// </summary>
		public void DeleteWorkout(int workoutHistoryID)
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// Delete the workout history
					db.Delete<WorkoutHistory>(workoutHistoryID);

					// Now find any dogs stored in the database and delete those records
					foreach (var diw in db.Table<DogsInWorkouts>().Where(diw => diw.WorkoutHistoryId == workoutHistoryID).ToList())
					{
						// Points and pedometer data for the walk are not removed here.
						db.Delete<DogsInWorkouts>(diw.DogsInWorkoutsId);
					}

					// We should be left with just the workout points.  These will be deleted manually, if needed, later
				}
			}
		}

		/// <summary>
		/// Gets the ids of the dogs in the workout identified by the workoutHistoryId
		/// </summary>
		/// <returns>a list of all the dog ids in the workout</returns>
		/// <param name="workoutHistoryID">The id of the database workout to get the dogs from</param>
		public List<int> GetDogIDsInWorkout(int workoutHistoryID)
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// Gets all the dogs identified by the workout and converts the list into a list of ids
					return db.Table<DogsInWorkouts>().Where(diw => diw.WorkoutHistoryId == workoutHistoryID)
							.ToList().Select(diw => diw.DogId).ToList();
				}
			}
		}

		/// <summary>
		/// Determines if a workout has been shared with the server already
		/// </summary>
		/// <returns><c>true</c> if is shared the specified workoutHistoryId; otherwise, <c>false</c>.</returns>
		/// <param name="workoutHistoryId">Workout history identifier.</param>
		public bool IsShared(int workoutHistoryId)
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					//Query SharedWorkout database
					var sharedWorkout = db.Table<SharedWorkouts>().Where(sw => sw.WorkoutHistoryID == workoutHistoryId).Take(1).FirstOrDefault()
										?? new SharedWorkouts();

					return sharedWorkout.Shared;
				}
			}
		}

		/// <summary>
		/// Marks a workout as shared with the server
		/// </summary>
		/// <param name="workoutHistoryId">Workout history identifier.</param>
		public void WorkoutShared(int workoutHistoryId)
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					//Query SharedWorkout database
					var sharedWorkout = db.Table<SharedWorkouts>().Where(sw => sw.WorkoutHistoryID == workoutHistoryId).ToList();

					// Either update the record that's there, or insert one
					if (sharedWorkout.Any())
					{
						var shared = sharedWorkout.First();
						shared.Shared = true;
						db.Update(shared);
					}
					else
					{
						db.Insert(new SharedWorkouts()
						{
							WorkoutHistoryID = workoutHistoryId,
							Shared = true
						});
					}
				}
			}
		}

		/// <summary>
		/// Gets the total count, distance, and average speed of a collection of workouts that are from a specific timeframes, workout type
		/// and are owned by the specified dogs
		/// </summary>
		/// <returns>an object with the fields Count, SumDistance, AverageSpeed populated</returns>
		/// <param name="timeFrame">Timeframe of the workout</param>
		/// <param name="workoutType">Type of workout</param>
		/// <param name="dogs">An array of dogs that owned the workouts</param>
		public CountSumDistanceAverageSpeed GetWorkoutsCountSumDistanceAverageSpeed(Timeframes timeFrame, WorkoutTypes workoutType, SyncedDogs[] dogs)
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{

					List<string> dogIdArgs = new List<string>();
					List<object> queryArgs = new List<object>();

					if (dogs != null && dogs.Length > 0)
					{
						foreach (SyncedDogs d in dogs)
						{
							// Each dog adds its own AND group, so a walk must contain every dog
							// given. The first pattern matches an int id written as ", id," and
							// the second matches the UUID anywhere in the string.
							dogIdArgs.Add(" AND ( DogNamesAndIds LIKE ? ");
							dogIdArgs.Add(" OR DogNamesAndIds LIKE ? )");
							queryArgs.Add($"%, {d.DogId},%");
							queryArgs.Add($"%{d.DogUUID}%");
						}
					}

					var timePeriod = (long)0;
					if (timeFrame.Units != "None")
					{
						var timePeriodSpan = DateTime.Now.Subtract(GetTimeSpan(timeFrame));
						timePeriod = timePeriodSpan.Ticks;
					}

					string CountSumDistanceAverageSpeedQuery =

						" SELECT COUNT(*) as NumberOfObject, SUM(Distance) as SumDistance, AVG(AverageSpeed) as AverageSpeed, SUM(Duration) as SumDuration " +

						" FROM WorkoutHistory " +
						" WHERE 1=1 " + // for easy concatenating 
						$" AND (WorkoutHistory.WorkoutState = '{Utils.SAVED_WORKOUTSTATE}' OR WorkoutHistory.WorkoutState IS NULL )" +
						(timeFrame.Units != "None" ? " AND WorkoutHistory.TimeStamp > " + timePeriod.ToString() : " ") +
						(workoutType.WorkoutTypeId != 1 ? " AND WorkoutHistory.WorkoutTypeID = " + workoutType.WorkoutTypeId.ToString() : " ") +
						((dogs != null && dogs.Length > 0) ? string.Join(" ", dogIdArgs.ToArray()) : " ");

					var results = db.Query<CountSumDistanceAverageSpeed>(CountSumDistanceAverageSpeedQuery, queryArgs.ToArray()).Take(1).FirstOrDefault();

					if (results != null)
					{
						return results;
					}
					return new CountSumDistanceAverageSpeed();

				}
			}
		}

		public void FixWorkoutsDogNamesAndIdsString()
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// Query
					string queryString =
						"UPDATE WorkoutHistory " +
						"SET DogNamesAndIds = DogNamesAndIds || ',' WHERE DogNamesAndIds  NOT LIKE '%,'";
					var workoutsV2 = db.Query<int>(queryString).ToList();
				}
			}
		}

		public List<WorkoutHistory> GetWorkouts(Timeframes timeFrame, WorkoutTypes workoutType, SyncedDogs[] dogs, int skip = 0, int limit = -1)
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					List<int> dogIds = new List<int>();
					if (dogs != null && dogs.Length > 0)
					{
						foreach (SyncedDogs d in dogs) {
							dogIds.Add(d.DogId);
						}
					}

					// Query
					string queryString = "SELECT WorkoutHistory.* FROM WorkoutHistory " +
								"LEFT OUTER JOIN DogsInWorkouts ON  WorkoutHistory.WorkoutHistoryId = DogsInWorkouts.WorkoutHistoryId " +
								"WHERE 1=1 " + 				// for easy concatenating 
								$" AND (WorkoutHistory.WorkoutState = '{Utils.SAVED_WORKOUTSTATE}' OR WorkoutHistory.WorkoutState IS NULL )" +
								(timeFrame.Units != "None" ? " AND WorkoutHistory.TimeStamp > ? " : " ") +
								(workoutType.WorkoutTypeId != 1 ? " AND WorkoutHistory.WorkoutTypeID = ? " : " ") +
								((dogs != null && dogs.Length > 0) ? " AND DogsInWorkouts.DogId IN (" + string.Join(",", dogIds.ToArray()) + ") " : " ") +
								" GROUP BY WorkoutHistory.WorkoutHistoryId " +
								" HAVING COUNT(WorkoutHistory.WorkoutHistoryId) >= ? " +
								" ORDER BY WorkoutHistory.TimeStamp DESC " +
								" LIMIT ? OFFSET ?";

					var args = new List<object>();
					if (timeFrame.Units != "None")
					{
						var timeFrameTimeSpan = DateTime.Now.Subtract(GetTimeSpan(timeFrame));
						args.Add(timeFrameTimeSpan.Ticks);
					}

					if (workoutType.WorkoutTypeId != 1)
					{
						args.Add(workoutType.WorkoutTypeId);
					}

					args.Add(dogIds.Count);
					// In SQLite a negative LIMIT, the default -1 here, means no limit.
					args.Add(limit);
					args.Add(skip);

					return db.Query<WorkoutHistory>(queryString, args.ToArray());
				}
			}
		}

		/// <summary>
		/// Gets the number of workouts in the database
		/// </summary>
		/// <returns>The workout count.</returns>
		public int GetWorkoutCount()
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// Find the total amount of workouts from all dogs
					return db.Table<WorkoutHistory>().Count();
				}
			}
		}

		/// <summary>
		/// Gets the number of saved workouts in the database
		/// </summary>
		/// <returns></returns>
		public int GetWorkout2Count()
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// Find the total amount of workouts from all dogs
					return db.Table<WorkoutHistory>().Where(wh => wh.WorkoutState != null).Count();
				}
			}
		}

		/// <summary>
		/// Gets a specific workout out of the database.
		/// </summary>
		/// <returns>The workout.</returns>
		/// <param name="workoutHistoryID">Workout history I.</param>
		public WorkoutHistory GetWorkout(int workoutHistoryID, bool rebuildIfNecessary)
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					var history = db.Get<WorkoutHistory>(workoutHistoryID);
					// Reading a walk with rebuildIfNecessary may rewrite it in the database before
					// it is returned.
					if (rebuildIfNecessary && RebuildWorkoutCondition(history))
					{
						RebuildWorkout(history);
					}
					return history;
				}
			}
		}

		/// <summary>
		/// Gets the first workout in the database
		/// </summary>
		/// <returns>The first workout.</returns>
		public WorkoutHistory GetFirstWorkout()
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// Locate the workout with the lowed id (earliet workout in the database)
					return db.Table<WorkoutHistory>().OrderBy(w => w.WorkoutHistoryId).Take(1).FirstOrDefault();
				}
			}
		}

		/// <summary>
		/// Gets the last workout in the database
		/// </summary>
		/// <returns>The last workout.</returns>
		public WorkoutHistory GetLastWorkout()
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// Locate the workout with the highest date
					return db.Table<WorkoutHistory>().OrderByDescending(w => w.TimeStamp).Take(1).FirstOrDefault();
				}
			}
		}

		/// <summary>
		/// Searches for the last workout
		/// </summary>
		/// <returns>the last workout or null</returns>
		public WorkoutHistory GetLastActiveWorkout()
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// Only walks in the started or stopped state count as active; the newest by
					// TimeStamp wins.
					return db.Table<WorkoutHistory>().Where(w => (w.WorkoutState == Utils.STARTED_WORKOUTSTATE || w.WorkoutState == Utils.STOPPED_WORKOUTSTATE))
						.OrderByDescending(w => w.TimeStamp).Take(1).FirstOrDefault();
				}
			}
		}


		/// <summary>
		/// Gets the number of workout maps in the database for a specific workout.
		/// </summary>
		/// <returns>The workout maps count.</returns>
		/// <param name="workoutHistoryID">Workout history I.</param>
		public int GetWorkoutMapsCount(int workoutHistoryID)
		{
			lock (_service.GetLock()) {
				using (var db = _service.Create())
				{
					// Get all the points that belong to the specified workoutHistoryId
					return db.Table<WorkoutMaps>()
							.Where(wm => wm.WorkoutHistoryId == workoutHistoryID).Count();
				}
			}
		}

		/// <summary>
		/// Gets the points for a workout by ID
		/// </summary>
		/// <returns>An array of all the points for the workout</returns>
		/// <param name="workoutHistoryID">The id of the workout to get the points from</param>
		/// <param name="skip">The number of workout maps to skip</param>
		/// <param name="limit">The number of workout maps to return that belong to the specified workout</param>
		public List<WorkoutMaps> GetPoints(int workoutHistoryID, int skip, int limit)
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// Skip applies even when limit is 0 or less.
					var points = db.Table<WorkoutMaps>().Where(wm => wm.WorkoutHistoryId == workoutHistoryID).Skip(skip);

					// Honor the limit ONLY IF  > 0 (Some source code uses 0 to get them all..?)
					if (limit > 0) {
						points = points.Take(limit);
					}

					return points.ToList();
				}
			}
		}

		/// <summary>
		/// Gets the last point recorded in a workout
		/// </summary>
		/// <returns>The last workout map.</returns>
		/// <param name="workoutHistoryID">Workout history I.</param>
		public WorkoutMaps GetLastPoint(int workoutHistoryID)
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// Find the workoutMaps associated with workoutHistoryID and take the maximum (most recent) one
					return db.Table<WorkoutMaps>().Where(wm => wm.WorkoutHistoryId == workoutHistoryID).OrderByDescending(wm => wm.WorkoutMapsId).Take(1).FirstOrDefault();
				}
			}
		}
		/// <summary>
		/// Gets the number of points in a workout
		/// </summary>
		/// <returns>The points count.</returns>
		/// <param name="workoutHistoryID">Workout history I.</param>
		public int GetPointsCount(int workoutHistoryID)
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					return db.Table<WorkoutMaps>().Where((wm) => wm.WorkoutHistoryId == workoutHistoryID).Count();
				}
			}
		}

		/// <summary>
		/// Gets the pedometer data.
		/// </summary>
		/// <returns>The pedometer data.</returns>
		/// <param name="workoutHistoryID">Workout history I.</param>
		public WorkoutPedometerData GetWorkoutPedometerData(int workoutHistoryID)
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// Find the pedometer data associated with workoutHistoryID
					return db.Table<WorkoutPedometerData>()
							.Where(wm => wm.WorkoutHistoryId == workoutHistoryID).SingleOrDefault();
				}
			}
		}

		/// <summary>
		/// Gets the name of the dog in workout.
		/// </summary>
		/// <returns>The dog name in workout.</returns>
		/// <param name="workoutHistoryId">Workout history identifier.</param>
		public List<string> GetDogNamesInWorkout(int workoutHistoryId)
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// Select all the dogs that belong to the specified workout
					return db.Table<DogsInWorkouts>().Where(diw => diw.WorkoutHistoryId == workoutHistoryId)
							.ToList().Select(diw => diw.DogName).ToList();
				}
			}
		}

		/// <summary>
		/// Gets the dogs in workout.
		/// </summary>
		/// <returns>The dogs in workout.</returns>
		/// <param name="workoutHistoryId">Workout history identifier.</param>
		public List<DogsInWorkouts> GetDogsInWorkout(int workoutHistoryId)
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// Select all the dogs that belong to the specified workout
					return db.Table<DogsInWorkouts>().Where(diw => diw.WorkoutHistoryId == workoutHistoryId).ToList();
				}
			}
		}

		/// <summary>
		/// Converts a timeframe into a timespan
		/// </summary>
		/// <returns>The time span.</returns>
		/// <param name="timeFrame">The timeframe to be converted.</param>
		private TimeSpan GetTimeSpan(Timeframes timeFrame)
		{
			switch (timeFrame.Units)
			{
				case "Hours":
					return TimeSpan.FromHours(timeFrame.Value);
				case "Days":
					return TimeSpan.FromDays(timeFrame.Value);
				// Months are 30 days and years 365. Example: 3 months gives 90 days.
				case "Months":
					// Approximate the number of days in a month
					return TimeSpan.FromDays(timeFrame.Value * 30);
				case "Years":
					return TimeSpan.FromDays(timeFrame.Value * 365);
				// Unknown units fall back to years.
				default:
					// If there is an error, default to a year
					return TimeSpan.FromDays(timeFrame.Value * 365);
			}
		}

		/// <summary>
		/// Saves the map path.
		/// </summary>
		/// <param name="workoutHistoryId">Workout history identifier.</param>
		/// <param name="path">Path.</param>
		public void SaveMapPath(int workoutHistoryId, string path, string thumbnailFilePath)
		{
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					var wh = db.Get<WorkoutHistory>(workoutHistoryId);

					if (wh != null)
					{
						//Multiple threads could cause InvalidOperationException. Only update mapImagePath through this one method.
						wh.MapImagePath = path;
						wh.MapThumbnailImagePath = thumbnailFilePath;
						db.Update(wh);
						_messenger.Publish(new WorkoutHistoryChangeMessage(this, wh));
					}
				}
			}
		}

		// Used for getting work history from Database and storing in work history db
		private static SemaphoreSlim _UploadWorkoutSemaphoreSlim = new SemaphoreSlim(1, 1);

		public async Task RestoreWorkHistories()
		{
			await _UploadWorkoutSemaphoreSlim.WaitAsync();

			try
			{
				// Save info and exit if no connection
				if (!_GPSReallyAvailableService.HasNetworkConnection())
				{
					return;
				}

				// find a workout with objectID matching the current user and return all workoutHistorys
				if (string.IsNullOrWhiteSpace(_userService.GetUser().objectId))
				{
					// Save objectID of user who completed the workout
					await _userService.LogInUser(true);
				}

				// The first call asks for one workout at page local count + 1, so it returns
				// something only when the server holds more walks than this device.
				var workoutCount = GetWorkoutCount() + 1;
				var apiWorkoutList = await _databaseService.GetMultipleWorkoutHistory(_userService.GetUser().objectId, 1, Math.Max(workoutCount, 1));
				// If there are not workouts on the server for this user then do nothing
				if (apiWorkoutList == null || apiWorkoutList.Count <= 0)
				{
					return;
				}

				// it's the first realocation
				int pageCount = 0;
				// Pages are read until one returns fewer than 50 walks. A page of exactly 50 costs
				// one extra request that comes back short.
				int pageSize = 50;

				do {
					// Save info and exit if no connection
					if (!_GPSReallyAvailableService.HasNetworkConnection())
					{
						return;
					}

					pageCount++;

					// Go get the workouts from the API using pages.  We should NEVER have a situation where the person could have more
					//	than some small number, something that would NEECESSITATE this, but hey, let's not have them get them all again and again...
					apiWorkoutList = await _databaseService.GetMultipleWorkoutHistory(_userService.GetUser().objectId, pageSize, pageCount);

					if (apiWorkoutList != null)
					{
						foreach (var workoutHistoryApi in apiWorkoutList)
						{
							try
							{
								// Save as a history record
								TryAndRestoreWorkHistory(workoutHistoryApi);
							}
							catch (Exception) { }
						}
					}
				}
				while (apiWorkoutList.Count == 50);  // End of API Exec for Loop
			}
			catch (Exception)
			{
				// Any failure in the restore publishes WorkoutEndedMessage.
				_messenger.Publish(new WorkoutEndedMessage(this));
			}
			finally
			{
				_UploadWorkoutSemaphoreSlim.Release();
			}
		}

		protected void TryAndRestoreWorkHistory(apiWorkoutHistory workoutHistoryApi)
		{
			WorkoutHistory history = null;

			// Check the database for the same exact workout
			// If there is no match try and put this workout in the database
			lock (_service.GetLock())
			{
				using (var db = _service.Create())
				{
					// There is a match for this particular workout
					// To prevent accidental dupliates, we should stop this loop and check the server 1 bye 1 object until we reach only matches in the database (i.e. the index of our workout count)

					if (db.Table<WorkoutHistory>().Where(wh => wh.objectId == workoutHistoryApi.objectId)
						.Take(1).FirstOrDefault() == null)
					{
						history = new WorkoutHistory
						{
							objectId = workoutHistoryApi.objectId,
							WorkoutTypeID = int.Parse(workoutHistoryApi.WorkoutTypeId),
							Duration = string.IsNullOrWhiteSpace(workoutHistoryApi.TotalWorkoutMinutes) ? 0 : double.Parse(workoutHistoryApi.TotalWorkoutMinutes) * 60,
							Distance = string.IsNullOrWhiteSpace(workoutHistoryApi.TrueWorkoutTotalDistance) ? 0 : double.Parse(workoutHistoryApi.TrueWorkoutTotalDistance),
							AverageSpeed = string.IsNullOrWhiteSpace(workoutHistoryApi.AverageSpeed) ? 0 : double.Parse(workoutHistoryApi.AverageSpeed),
							TimeStamp = string.IsNullOrWhiteSpace(workoutHistoryApi.TimeStamp) ? workoutHistoryApi.CreatedAt : DateTime.Parse(workoutHistoryApi.TimeStamp),
							AutoEnded = workoutHistoryApi.AutoEndReason,
							DogNamesAndIds = workoutHistoryApi.DogNamesAndIds,
							ShelterName = workoutHistoryApi.ShelterName,
							ShelterUniqueId = workoutHistoryApi.ShelterUniqueId,
							StartingLatitude = string.IsNullOrWhiteSpace(workoutHistoryApi.StartingLatitude) ? 0 : double.Parse(workoutHistoryApi.StartingLatitude),
							StartingLongitude = string.IsNullOrWhiteSpace(workoutHistoryApi.StartingLongitude) ? 0 : double.Parse(workoutHistoryApi.StartingLongitude),
							EndingLatitude = string.IsNullOrWhiteSpace(workoutHistoryApi.EndingLatitude) ? 0 : double.Parse(workoutHistoryApi.EndingLatitude),
							EndingLongitude = string.IsNullOrWhiteSpace(workoutHistoryApi.EndingLongitude) ? 0 : double.Parse(workoutHistoryApi.EndingLongitude),
							SponsorUniqueId = workoutHistoryApi.SponsorUniqId,
							WorkoutState = workoutHistoryApi.WorkoutState,
							UploadedToServer = "YES",
							WorkoutEnded = true,
							Storedwalk = workoutHistoryApi.STOREDWALK
						};

						// Put workoutHistory into the db

						db.Insert(history); //workoutHistoryId in C# represents RowId - PrimaryKey in database. 

						// Insert dogs - DogNamesAndIds is the dog names, a '|' separator, then the dog ids

						// Ex. "MyDog, Dog2|, W9mHSDSDFD5uIE, X7kLPQRSTU2aB,"
						string[] mobileDogNames = workoutHistoryApi.DogNamesAndIds.Split(new string[] { "|, ", "|" }, StringSplitOptions.None);

						// Check for bad data, old data or bad entry
						if (mobileDogNames != null && mobileDogNames.Length >= 1)
						{
							//Ex. "MyDog"
							string[] dogNamesFromDevice = mobileDogNames[0].Split(new string[] { ", ", "," }, StringSplitOptions.None);

							//Ex. "4364, W9m3HuIe98"
							string[] dogIdsFromDevice = null;

							//Trying to overwrite Id. Request both!
							if (mobileDogNames.Length >= 2)
								dogIdsFromDevice = mobileDogNames[1].Split(new string[] { ", ", "," }, StringSplitOptions.None);

							if (dogNamesFromDevice != null && dogNamesFromDevice.Length > 0)
							{
								// Iterate through dog names - This way we can save our dogs and their IDs
								for (int i = 0; i < dogNamesFromDevice.Length; i++)
								{
									// Parse out '|' from existing dog Name
									string dogName = dogNamesFromDevice[i].Replace('|', ' ').Trim();
									string dogId = null;
									SyncedDogs dog = null;

									if (dogIdsFromDevice != null && dogIdsFromDevice.Length > i)
									{
										// Parse out '|' from existing IDs
										dogId = dogIdsFromDevice[i].Replace('|', ' ').Trim();
										// An id that parses as an int comes from the older format
										// and is matched by name. Any other id is looked up as a
										// DogUUID first, then by name if no dog has it.
										if (!int.TryParse(dogId, out int temp))	// if it's an int, it's from a OLD workout, use dogName
										{
											// It's a new workout with a UUID
											dog = db.Table<SyncedDogs>().Where(wh => wh.DogUUID == dogId)
															.Take(1).FirstOrDefault();
										}
									}
									
									// Find SyncedDogs by name if no dog was found by its UUID
									if (dog == null)
									{
										// It's an old workout or dog went missing
										dog = db.Table<SyncedDogs>().Where(wh => wh.Name == dogName)
														.Take(1).FirstOrDefault();
									}

									// Dogs that cannot be found locally are left out of
									// DogsInWorkouts.
									if (dog != null)
									{
										DogsInWorkouts workoutDog = new DogsInWorkouts()
										{
											WorkoutHistoryId = history.WorkoutHistoryId,
											DogId = dog.DogId,
											DogName = dog.Name
										};

										// Need for all and completed across devices (and sessions)
										db.Insert(workoutDog);
									}
								}
							}
						}
					}
					else
					{
						// The workout is already in the database
						return;
					}
				}
			}

			// Get WorkoutMaps From The Server and Push into database
			var workoutMaps = workoutHistoryApi.AllLatLongs;
			if (!string.IsNullOrWhiteSpace(workoutMaps))
			{
				string json = null;
				// AllLatLongs is base64 of GZip-compressed UTF-8 JSON holding a list of
				// WorkoutMaps.
				using (var input = new MemoryStream(Convert.FromBase64String(workoutMaps)))
				using (var output = new MemoryStream())
				{
					using (var zip = new GZipStream(input, CompressionMode.Decompress))
					{
						zip.CopyTo(output);
					}
					json = Encoding.UTF8.GetString(output.ToArray());
				}

				if (!string.IsNullOrWhiteSpace(json))
				{
					// Convert the workout into an array of GeoLocations and include the elapsed time
					var workoutMapsFromApi = JsonConvert.DeserializeObject<List<WorkoutMaps>>(json);

					if (workoutMapsFromApi != null && workoutMapsFromApi.Count > 0)
					{
						// take this workout maps and create a wokrout maps in the database with the foreign key we just made with workout history

						foreach (var point in workoutMapsFromApi)
						{
							// The id is reset to 0 so the insert assigns a new local key. Points
							// whose UUID is already stored are skipped, which keeps a repeated
							// restore from duplicating them.
							point.WorkoutMapsId = 0;
							point.WorkoutHistoryId = history.WorkoutHistoryId;

							lock (_service.GetLock())
							{
								using (var db = _service.Create())
								{
									// There is a match for this particular workout maps point
									if (db.Table<WorkoutMaps>().Where(wh => wh.UUID == point.UUID)
										.Take(1).FirstOrDefault() == null)
									{
										db.Insert(point);
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
