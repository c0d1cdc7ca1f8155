using Newtonsoft.Json;
using System;
using System.Data.SqlTypes;

namespace MelveTia {
    /*
     .NET business object for the Dogs endpoint.
    */
    public class apiDogs {

        /// <summary>   Autmatically generated Parse objectId. </summary>
        public string objectId {
            set;
            get;
        }

        /// <summary>   The date of birth of the dog. </summary>
        public DateTime Birthdate {
            set;
            get;
        }

        /// <summary>   An internal identifier. </summary>
        public int DogId {
            set;
            get;
        }

        /// <summary>   An uniqe internal identifier for the dog. </summary>
        public string DogUUID {
            // The constructor leaves this null, unlike the other strings, which start empty.
            set;
            get;
        }

        /// <summary>   Specifies that the dog should be enabled for all activities. </summary>
        public bool EnableForAllActivitiesByDefault {
            set;
            get;
        }

        /// <summary> Gender of the dog - synonyms for F: Female, Bitch for M: Male, Dog </summary>
        public string Gender {
            // Free text with no check here, so the F/M letters in the summary are not enforced by
            // this type.
            set;
            get;
        }

        /// <summary>   the dog's name. </summary>
        public string Name {
            set;
            get;
        }

        /// <summary> an internal variable used for linking a specific dog with eventually a specific group.</summary>
        public string OwnerEmail {
            set;
            get;
        }

        /// <summary>   the URL path to the picture of a dog. </summary>
        public string PicPath {
            set;
            get;
        }

        /// <summary>   Primary breed of the dog. </summary>
        public string PrimaryBreed {
            set;
            get;
        }

        /// <summary>   Indicates whether the dog is of pure breeding or a mix. </summary>
        public bool PureBreed {
            set;
            get;
        }

        /// <summary>   Used to remove the dog as an option in all future activities.</summary>
        public bool RemoveAsOptionFromAllActivities {
            set;
            get;
        }

        /// <summary>   Secondarybreed of the dog. Typically just relevant for mixed pure breeds</summary>
        public string SecondaryBreed {
            set;
            get;
        }

        /// <summary>   The time the record was created. This is filled in by Parse. </summary>
        public DateTime CreatedAt {
            set;
            get;
        }

        /// <summary>   The date the record was last updated. This is filled in by Parse.</summary>
        public DateTime UpdatedAt {
            set;
            get;
        }

        /// <summary>   Used if the dog object is deleted. The status is maintained but it sets the time of deletion. </summary>
        public DateTime DeletedTimeStamp {
            set;
            get;
        }

        // Constructor for apiDogs business object
        public apiDogs() {
            objectId = "";
            // Birthdate uses DateTime.MinValue as its unset marker, while DeletedTimeStamp below
            // uses a different minimum, so the two need separate checks.
            Birthdate = DateTime.MinValue;
            DogId = 0;
            EnableForAllActivitiesByDefault = false;
            Gender = "";
            Name = "";
            OwnerEmail = "";
            PicPath = "";
            PrimaryBreed = "";
            PureBreed = false;
            RemoveAsOptionFromAllActivities = false;
            SecondaryBreed = "";
            CreatedAt = DateTime.Now;
            // Copies the one DateTime.Now read, so both stamps start equal, in local time.
            UpdatedAt = CreatedAt;
            // SqlDateTime.MinValue is the earliest value SQL Server's datetime accepts, well above
            // DateTime.MinValue. A stamp still equal to it was never set.
            DeletedTimeStamp = SqlDateTime.MinValue.Value;
        }
    }
}
