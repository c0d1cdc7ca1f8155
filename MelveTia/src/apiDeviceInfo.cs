using Newtonsoft.Json;
using System;
using System.Data.SqlTypes;

namespace MelveTia {
    /*
     .NET business object for the DeviceInfo endpoint.

     This object accesses the predefined DeviceInformation fields that allow the developer to track Device Information effectively
     that is required for GDPR purposes along with other reasons.

     The definition are as follows from Apple about what they mean:
     AdvertisingIdentifier -> Device Advertising Identifier
     AdvertisingIdClient -> SDK Client Id like 4.0.40
     Email -> UserEmail associaed with this entry, a pointer would be better, and hopefully future support
     IPAddress -> IP Address
     IsAdvertisingTrackingEnabled -> Set if advertising information is allowed to be used
     IsLimitAdTrackingEnabled -> Set if limiting add tracking is going in effect on the device
     user -> Pointer to the user

     Parse Server built-in fields:
     ACL -> Most likely not needed, but if filled in is User pointer with object ID, write: 0, read 1
     CreatedAt -> Parse server determined - date the record was created.
     UpdatedAt -> Parse server determines - date the record was updated.
     objectId -> The Id is a default value set by Parse in adding a record to the DeviceInfo table
    */
    public class apiDeviceInfo {
        public string objectId { set; get; }

        public string AdvertisingIdentifier { set; get; }

        public string AdvertisingIdClient { set; get; }

        public string Email { set; get; }

        public string IPAddress { set; get; }

        /// <summary>
        /// Plain bool, so a value missing from the JSON leaves false and cannot be told apart from
        /// an explicit false.
        /// </summary>
        public bool IsAdvertisingTrackingEnabled { set; get; }

        public bool IsLimitAdTrackingEnabled { set; get; }

        /// <summary>
        /// A plain string, not a nested object, so only identifier text fits here.
        /// </summary>
        public string user { set; get; }
        public DateTime CreatedAt { set; get; }

        public DateTime UpdatedAt { set; get; }

        /// <summary>
        /// Strings start empty and both tracking flags start false, so an unfilled record reads as
        /// tracking not allowed.
        /// </summary>
        public apiDeviceInfo() {
            // Public Variables
            objectId = "";
            AdvertisingIdentifier = "";
            AdvertisingIdClient = "";
            Email = "";
            IPAddress = "";
            IsAdvertisingTrackingEnabled = false;
            IsLimitAdTrackingEnabled = false;
            user = "";

            // Initialized values
            CreatedAt = DateTime.Now;
            // Reuses the single DateTime.Now read, so both stamps are equal and in local time, not
            // UTC.
            UpdatedAt = CreatedAt;
        }
    }
}
