using Newtonsoft.Json;
using System;
using System.Data.SqlTypes;

namespace MelveTia {
    /*
         .NET business object for the WorkoutHistory endpoint.
    */
    public class apiWorkoutHistory {
        /// <summary>   Autmatically generated Parse objectId. </summary>
        public string objectId {
            set;
            get;
        }

        /// <summary>   The reason for the auto end of an activity (i.e. walk). </summary>
        public string AutoEndReason {
            set;
            get;
        }

        /// <summary>   In Miles per Hour, the average speed of the workout. at least in meters per hour. </summary>
        public string AverageSpeed {
            // The numeric values here (speed, coordinates, minutes, distance) are strings, so
            // parse them before any arithmetic or comparison.
            set;
            get;
        }

        /// <summary>   Combination of all of the Dog Names and the Dog Uniqie Ids - a JSON string has escapes. </summary>
        public string DogNamesAndIds {
            // Holds JSON as text, so its quotes arrive escaped and a second parse is needed to
            // read the names and ids.
            set;
            get;
        }

        /// <summary>   The ending latitude of the workout. </summary>
        public string EndingLatitude {
            set;
            get;
        }

        /// <summary>   The ending longitude of the workout. </summary>
        public string EndingLongitude {
            set;
            get;
        }

        /// <summary>   The version of the iOS WFAD  app used. </summary>
        public string IOS_Version {
            set;
            get;
        }

        /// <summary>   The shelter at the time of the workout. </summary>
        public string ShelterName {
            set;
            get;
        }

        /// <summary>   The shelter UniqueId at the time of the workout - used for always finding the shelter when its updated. </summary>
        public string ShelterUniqueId {
            set;
            get;
        }

        /// <summary>   The Sponsor Unique Id - used to indentify the last observed sponsor for this workout. </summary>
        public string SponsorUniqId {
            set;
            get;
        }

        /// <summary>   The starting latitude of the workout. </summary>
        public string StartingLatitude {
            set;
            get;
        }

        /// <summary>   The starting longitude of the workout. </summary>
        public string StartingLongitude {
            set;
            get;
        }

        /// <summary>   The time stamp of the workout. </summary>
        public string TimeStamp {
            // TimeStamp is a string while CreatedAt and UpdatedAt are DateTime, so no date parsing
            // happens for it here.
            set;
            get;
        }

        /// <summary>   The total workout minutes of the workout. </summary>
        public string TotalWorkoutMinutes {
            set;
            get;
        }

        /// <summary>   The total number of worrkout miles in the workout. </summary>
        public string TrueWorkoutTotalDistance {
            set;
            get;
        }

        /// <summary>   The search key which can match the Ids to UserId in UsersTable. </summary>
        public string UserId {
            set;
            get;
        }

        /// <summary>   The version of the Android WFAD  app used. </summary>
        public string WFAD_Version {
            set;
            get;
        }

        /// <summary>   The unique type id describing what type of workout it was - or other types as outlined (in DB). </summary>
        public string WorkoutTypeId {
            set;
            get;
        }

        /// <summary>   The same objectId as the workout - used its known at the same time as the objectId is created. </summary>
        public string currentWorkoutHistoryId {
            set;
            get;
        }

        /// <summary>   The version of the iPhone being used - probably unused. </summary>
        public string iPhone {
            set;
            get;
        }

        /// <summary>   Date the Parse object was created . </summary>
        public DateTime CreatedAt {
            set;
            get;
        }

        /// <summary>   Date the Parse object was updated. </summary>
        public DateTime UpdatedAt {
            set;
            get;
        }

        /// <summary>   The version of the Android WFAD  app used. </summary>
        public string Android_Version {
            set;
            get;
        }

        /// <summary>   The phone used for the workout. </summary>
        public string Phone {
            set;
            get;
        }

        /// <summary>   Pointer to the User Object - make this always up-to-date after a pointer is set. (Ignore the current content). </summary>
        public string User {
            // A string, not a nested object, so a pointer is stored as identifier text only.
            set;
            get;
        }

        /// <summary>   Pointer to the WorkoutState Object - make this always up-to-date after a pointer is set. (Ignore the current content). </summary>
        public string WorkoutState {
            set;
            get;
        }

        /// <summary>
        /// One plain string for all points of the walk. Its inner format is not defined by this
        /// type.
        /// </summary>
        public string AllLatLongs {
            set;
            get;
        }

        /// <summary>
        /// The constructor does not set this, so it starts false.
        /// </summary>
        public bool STOREDWALK {
            set;
            get;
        }

        /// <summary>
        /// Every string starts empty, including the User and WorkoutState pointer fields.
        /// </summary>
        public apiWorkoutHistory() {
            objectId = "";
            AutoEndReason = "";
            AverageSpeed = "";
            DogNamesAndIds = "";
            EndingLatitude = "";
            EndingLongitude = "";
            IOS_Version = "";
            ShelterName = "";
            ShelterUniqueId = "";
            SponsorUniqId = "";
            StartingLatitude = "";
            StartingLongitude = "";
            TimeStamp = "";
            TotalWorkoutMinutes = "";
            TrueWorkoutTotalDistance = "";
            UserId = "";
            WFAD_Version = "";
            WorkoutTypeId = "";
            currentWorkoutHistoryId = "";
            iPhone = "";
            Android_Version = "";
            Phone = "";
            User = "";
            CreatedAt = DateTime.Now;
            // Copies the one DateTime.Now read, so both stamps start equal, in local time.
            UpdatedAt = CreatedAt;
            WorkoutState = "";
            AllLatLongs = "";
        }
    }
}
