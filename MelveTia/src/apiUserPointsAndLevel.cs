/*
 * Carries a user's points and level summary as string properties, along with the user's name,
 * active walker, dog and shelter. The constructor sets every property to an empty string, so a
 * freshly built object holds no null values.
 */
namespace MelveTia {
    /*
     .NET business object for the UserPointsAndLevel endpoint.
    */
    public class apiUserPointsAndLevel {
        public string UserObjectId {
            set;
            get;
        }
        public string FirstName {
            set;
            get;
        }
        public string ActiveWalker {
            set;
            get;
        }
        public string DogName {
            set;
            get;
        }
        public string ShelterName {
            set;
            get;
        }
        /// <summary>
        /// Point totals and the current level are strings, not numbers, so callers must parse them
        /// before doing any arithmetic.
        /// </summary>
        public string TotalPoints {
            set;
            get;
        }
        public string PointsTowardsNextLevel {
            set;
            get;
        }
        public string PointsNeededForNextLevel {
            set;
            get;
        }
        public string CurrentLevel {
            set;
            get;
        }
        public apiUserPointsAndLevel() {
            UserObjectId = "";
            FirstName = "";
            ActiveWalker = "";
            DogName = "";
            ShelterName = "";
            TotalPoints = "";
            PointsTowardsNextLevel = "";
            PointsNeededForNextLevel = "";
            CurrentLevel = "";
        }
    }
}
