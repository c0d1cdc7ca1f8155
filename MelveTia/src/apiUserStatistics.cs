using Newtonsoft.Json;

namespace MelveTia {
    /*
     .NET business object for the UserStatistics endpoint.
    */
    public class apiUserStatistics {
        /// <summary>   The total number of workouts for a given subset of the User Workouts . </summary>
        [JsonProperty("UserTotalNumOfWorkouts")]
        public int TotalNumOfWorkouts {
            // Read and written under the JsonProperty name, so renaming this C# property leaves
            // the JSON key unchanged.
            set;
            get;
        }

        /// <summary>   The total number of miles for a given subset of the User Workouts . </summary>
        [JsonProperty("UserTotalNumOfMiles")]
        public double TotalNumOfMiles {
            // No constructor, so all three totals default to zero.
            set;
            get;
        }

        /// <summary>   The total number of workout minutes for a given subset of the User Workouts . </summary>
        [JsonProperty("UserTotalNumOfWorkoutMinutes")]
        public double TotalNumOfWorkoutMinutes {
            set;
            get;
        }
    }
}
