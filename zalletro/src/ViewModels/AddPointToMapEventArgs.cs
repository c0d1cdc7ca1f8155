/*
 * Carries one map point: its coordinate, the workout segment it belongs to, and flags that say
 * whether to record it on the map and whether to move the camera to it.
 */
using System;
using zalletro.Models;

namespace zalletro.ViewModels
{
    public class AddPointToMapEventArgs : EventArgs
    {
        public AddPointToMapEventArgs(Coordinates coordinate, int currentWorkoutSegment, bool recordDataOnMap, bool moveCameraToPoint)
        {
            Coordinate = coordinate;
            RecordDataOnMap = recordDataOnMap;
            MoveCameraToPoint = moveCameraToPoint;
            WorkoutSegment = currentWorkoutSegment;
        }

        public Coordinates Coordinate { get; set; }

        public bool RecordDataOnMap { get; set; }

        public bool MoveCameraToPoint { get; set; }

        public int WorkoutSegment { get; set; }
    }
}
