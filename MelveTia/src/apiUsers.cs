using Newtonsoft.Json;
using System;
using System.Data.SqlTypes;

namespace MelveTia {
    /*
     .NET business object for the Users endpoint.
    */
    public class apiUsers {

        /// <summary>   Autmatically generated Parse objectId. </summary>
        public string objectId {
            set;
            get;
        }

        /// <summary>   The chosen username for the password that is a Parse email address. </summary>
        public string username {
            set;
            get;
        }

        /// <summary>   Indicates whether or not the email is a verified email address. </summary>
        public string emailVerified {
            // A string, not a bool, so its meaning rests on the text the server sends.
            set;
            get;
        }

        /// <summary>   The first name of the user. </summary>
        public string FirstName {
            set;
            get;
        }

        /// <summary>   The last name of the user. </summary>
        public string LastName {
            set;
            get;
        }

        /// <summary>   The Unique Idenntifier for The User (different than objectId) </summary>
        public string UserId {
            // UserId is separate from objectId, and setting one never changes the other.
            set;
            get;
        }

        /// <summary>   The User's email address. </summary>
        public string email {
            set;
            get;
        }

        /// <summary>   The date the record was created. </summary>
        public DateTime CreatedAt {
            set;
            get;
        }

        /// <summary>   The date the record was updated. </summary>
        public DateTime UpdatedAt {
            set;
            get;
        }

        /// <summary>   Indicates whether an email was sent to the user. </summary>
        public string emailSent {
            set;
            get;
        }

        /// <summary>   The Version on the client for the Android App. </summary>
        public string Android_Version {
            set;
            get;
        }

        /// <summary>   The Version on the client for the iOS App. </summary>
        public string IOS_Version {
            set;
            get;
        }

        /// <summary>   The user's phone number for notifications. </summary>
        public string Phone {
            set;
            get;
        }

        /// <summary>   The version of the PHP-based website. </summary>
        public string WFAD_Version {
            set;
            get;
        }

        /// <summary>   A flag to indicate if the user uses an iPhone (probably not). </summary>
        public string iPhone {
            set;
            get;
        }

        /// <summary>   A flag to used to indicate if OAuth2 (OpenID Connect) is being used for login. (probably not). </summary>
        public string OIDC {
            set;
            get;
        }

        /// <summary>   The OAuth2 (OpenID Connect) provider being used - like Google. </summary>
        public string OIDCProvider {
            set;
            get;
        }

        /// <summary>   The Pointer to the user's workout. </summary>
        public string WorkoutObjectId {
            set;
            get;
        }

        /// <summary>   The date the user's workout was created. </summary>
        public DateTime WorkoutCreatedAt {
            set;
            get;
        }

        /// <summary>   The Pointer to the user's state - which state they are in, expressed in two characters.</summary>
        public string WorkoutState {
            set;
            get;
        }

        /// <summary>   The user's Shelter Name (usually a text value). </summary>
        public string ShelterName {
            set;
            get;
        }

        /// <summary>   The user's two character Shelter State. </summary>
        public string ShelterState {
            set;
            get;
        }

        /// <summary>   The Parse objectId of the user's Shelter. </summary>
        public string ShelterObjectId {
            set;
            get;
        }

        /// <summary>   The user's ShelerUniqueId - for linking the Shelter to the User.</summary>
        public string ShelterUniqueId {
            set;
            get;
        }

        /// <summary>   The date the next notification for the next Local/Donation date is sent. </summary>
        public DateTime NotificationDate {
            set;
            get;
        }

        /// <summary>   The most recent latitude of the User. Not all clients notify the server about this anymore. </summary>
        public string LastKnownLat {
            set;
            get;
        }

        /// <summary>   The most recent longitude of the User. Not all clients notify the server about this anymore. </summary>
        public string LastKnownLong {
            set;
            get;
        }

        /// <summary>   The most recent device token of the user - used to send push notifications. </summary>
        public string DeviceToken {
            set;
            get;
        }

        /// <summary>   The user's weekly walking goal. </summary>
        public string WeeklyWalkingGoal {
            // Also a string, so parse it before doing arithmetic with the goal.
            set;
            get;
        }

        // Constructor
        public apiUsers() {
            objectId = "";
            username = "";
            emailVerified = "";
            FirstName = "";
            LastName = "";
            UserId = "";
            email = "";
            emailSent = "";
            Android_Version = "";
            IOS_Version = "";
            Phone = "";
            WFAD_Version = "";
            iPhone = "";
            OIDC = "";
            OIDCProvider = "";
            CreatedAt = DateTime.Now;
            // Copies the single DateTime.Now read, so both stamps start equal, in local time.
            UpdatedAt = CreatedAt;
            WorkoutObjectId = "";
            // SqlDateTime.MinValue, the earliest SQL Server datetime, marks an unset workout date.
            // CreatedAt uses the clock instead.
            WorkoutCreatedAt = SqlDateTime.MinValue.Value;
            WorkoutState = "";
            // The four shelter fields start null, unlike the other strings, which start empty, so
            // code reading them must handle both null and empty.
            ShelterName = null;
            ShelterState = null;
            ShelterObjectId = null;
            ShelterUniqueId = null;
            // A fixed constant rather than the clock, with DateTimeKind Unspecified, unlike
            // CreatedAt, whose Kind is Local.
            NotificationDate = new DateTime(2019, 1, 1);
            // Latitude and longitude start null, not empty, and are strings that need parsing
            // before use.
            LastKnownLat = null;
            LastKnownLong = null;
            DeviceToken = "";
            WeeklyWalkingGoal = "";
        }
    }
}
