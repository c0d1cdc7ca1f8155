/*
 * Records and queries workouts. NewWorkout opens a history for a workout type and set of dogs,
 * RecordStep and RecordPedometerData add samples, and RecordWorkoutHistory writes duration,
 * distance, end reason, calories, speed, start and end coordinates, state and whether the workout
 * ended. Queries filter by time frame, workout type and dogs, or read points, counts and pedometer
 * data for one history id. Other calls upload, delete, copy, rebuild and restore histories, track
 * sharing and store map paths.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using zalletro.Models;

namespace zalletro.Services
{
    public interface IWorkoutService
    {
        WorkoutHistory NewWorkout(int workoutTypeID, SyncedDogs[] dogs, string uniqueID);
        /// <summary>
        /// Takes one map point and returns an int.
        /// </summary>
        int RecordStep(WorkoutMaps step);
        void RecordPedometerData(WorkoutPedometerData pedometerData);
        WorkoutHistory RecordWorkoutHistory(int workoutHistoryID, TimeSpan workoutDuration, double totalDistance, string autoEndReason, double caloriesBurned, double averageSpeed, Coordinates startCoordinates, Coordinates endCoordinates, string workoutState, bool workoutEnded);

        CountSumDistanceAverageSpeed GetWorkoutsCountSumDistanceAverageSpeed(Timeframes timeFrame, WorkoutTypes workoutType, SyncedDogs[] dogs);
        /// <summary>
        /// skip defaults to 0 and limit to -1 when a caller omits them.
        /// </summary>
        List<WorkoutHistory> GetWorkouts(Timeframes timeFrame, WorkoutTypes workoutType, SyncedDogs[] dogs, int skip = 0, int limit = -1);
        WorkoutHistory GetWorkout(int workoutHistoryID, bool rebuildIfNecessary);
        /// <summary>
        /// skip and limit page through one workout's map points, and GetPointsCount gives the total
        /// to page over.
        /// </summary>
        List<WorkoutMaps> GetPoints(int workoutHistoryID, int skip, int limit);
        int GetPointsCount(int workoutHistoryID);
        WorkoutMaps GetLastPoint(int workoutHistoryID);
        WorkoutPedometerData GetWorkoutPedometerData(int workoutHistoryID);
        int GetWorkoutMapsCount(int workoutHistoryID);

        List<string> GetDogNamesInWorkout(int workoutHistoryId);
        Task UploadWorkouts();
        void DeleteWorkout(int workoutHistoryID);
        List<int> GetDogIDsInWorkout(int workoutHistoryID);
        bool IsShared(int workoutHistoryId);
        void WorkoutShared(int workoutHistoryId);
        Task<bool> CopyWorkout(int workoutHistoryId, int numberOfTime);
        void RebuildWorkout(WorkoutHistory history);
        int GetWorkoutCount();

        /// <summary>
        /// Stores both a map path string and a thumbnail file path for one workout history id.
        /// </summary>
        void SaveMapPath(int workoutHistoryId, string path, string thumbnailFilePath);

        WorkoutHistory GetLastWorkout();
        WorkoutHistory GetLastActiveWorkout();
        Task RestoreWorkHistories();
    }
}
