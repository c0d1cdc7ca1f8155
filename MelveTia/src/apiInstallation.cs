using System;
using Newtonsoft.Json;


namespace MelveTia {
    /*
     .NET business object for the Installation endpoint.
    */
    public class apiInstallation {
        /// <summary>
        /// UserID, UserObjectID and UserPointer are separate strings with no link enforced here, so
        /// setting one leaves the others unchanged.
        /// </summary>
        public string UserID { set; get; }

        public string UserObjectID { set; get; }

        public string UserPointer { set; get; }

        public string AppIdentifier { set; get; }

        public string AppName { set; get; }

        public string AppVersion { set; get; }

        /// <summary>
        /// Badge is the only non-string field, and it starts at zero.
        /// </summary>
        public int Badge { set; get; }

        /// <summary>
        /// Unlike the DateTime stamps on the other records, CreatedAt and UpdatedAt are strings
        /// here, so the server's text passes through without date parsing.
        /// </summary>
        public string CreatedAt { set; get; }

        public string DeviceToken { set; get; }

        /// <summary>
        /// Free text with no check here, so values other than ios and android are accepted as sent.
        /// </summary>
        public string DeviceType { set; get; }

        public string InstallationId { set; get; }

        public string objectId { set; get; }

        public string Version { set; get; }

        public string TimeZone { set; get; }

        /// <summary>
        /// Compared as text, these stamps order correctly only when the server sends one
        /// fixed-width format.
        /// </summary>
        public string UpdatedAt { set; get; }

        public string PushType { set; get; }

        public string GCMSenderId { set; get; }

        /// <summary>
        /// One string field, so several of the channel tags listed below would have to share a
        /// single text value.
        /// </summary>
        public string Channels { set; get; }

        public string LocalIdentifier { set; get; }

        /// <summary>
        /// Every string starts empty and Badge starts at zero. The notes below describe
        /// server-filled values, not what this constructor sets.
        /// </summary>
        public apiInstallation() {
            // Unique WFAD User ID. Never changes.  Not used for unique identifier for user.
            UserID = "";  // This is never an empty string, will be filled when saving the object.

            // Deprecated in favor of UserPointer field. Only read for backwards compatibility
            UserObjectID = "";

            // // Unique Parse User ObjectId. Never changes.  Useful for linking a Users field to an installation
            // Will always be populated with a valid Parse User ObjectId.
            UserPointer = "";
            
            // Unique WFAD Id for the app as defined on Parse.com
            AppIdentifier = "";

            // Unique WFAD  App Name as defined on Parse.com
            AppName = "";

            // Unique WFAD  App Version as defined on Parse.com
            AppVersion = "";

            // The value used for the icon badge for this device
            Badge = 0;

            // The time this device first began successfully receiving push from WFAD. 
            // This time is used as a reference for the first record entered in a users History.
            // This value can also be used as a reference for a Parse push notification. 
            CreatedAt = "";

            // The device token is not always unique to a device, therefore the Parse push identifier is used.
            // The WFAD  login and screen processing cause the most recent Parse push identifier to be used.
            // This will contain the device token for the most recent device that has been used to access WFAD.
            DeviceToken = "";

            // This identifies the device type this installation is for.
            // WFAD only uses ios and android.
            DeviceType = "";

            // This can be used as a unique identifier in the installation
            // The value is indicative of any string the developer wants to input into the field.
            // 
            InstallationId = "";

            // Unique Parse created Objec Identifier. 
            // This is always populated by the system.
            // This value can also be used as a reference for a Parse push notification.
            objectId = "";

            // This identifies the version of the Parse data structure.
            // I recommend using it for your own version control of whats in the iOS and Android 
            // software (if you wish), but not the strucutre since we have no control over what Parse provides as a version. 
            Version = "";

            // This identifies the timezone that the device is in.
            TimeZone = "";

            // This reflects the most recent time the installation for the device was most recently updated.
            UpdatedAt = "";

            // This identifies the platform type time for push (i.e. SNS)
            // For WFAD  this will always be "apns" (this is virtually replacable by DeviceType)
            PushType = "";

            // Android devices have a specific SenderId for Android. 
            // This is typically set to the app's sender id in the Android device. However, Parse won't necesarily keep a filled in 
            // value.  Luckily, this is also not much needed.
            GCMSenderId = "";

            // This could be piggy backed to allow the developer to specify channels that could be used by push to specify what group of 
            // devices can get a push notification with a specific channel. Parse has their own convention about this which is almost 
            // exactly the same as the following, but assume no prefix, and the standardized tags defined as follows to match any 
            // specific version of the Android or iOS device:
            // pir-<username>
            // pir-<username>-3.0.21
            // pir-<username>-3.0.21-ios
            // pir-<username>-3.0.21-ios-10.2
            // pir-<username>-3.0.21-ios-10.2-qa_one
            // pir-<username>-3.0.21-ios-10.2-qa_one-<bundle id>
            Channels = "";

            // This is always the same value as objectId.
            LocalIdentifier = "";
        }
    }
}
