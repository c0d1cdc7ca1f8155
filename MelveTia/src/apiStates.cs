using Newtonsoft.Json;
using System;
using System.Data.SqlTypes;

namespace MelveTia {
    /*
     .NET business object for the States endpoint.
    */
    public class apiStates {

        /// <summary>   Autmatically generated Parse objectId. </summary>
        public string objectId {
            set;
            get;
        }

        /// <summary>   The Two-Character State Abbreviation. </summary>
        public string State {
            // Expected to hold two characters, but nothing here checks the length.
            set;
            get;
        }

        /// <summary>   The date the record was created. Done by the Server. </summary>
        public DateTime CreatedAt {
            set;
            get;
        }

        /// <summary>   The date the record was updated. Done by the Server. </summary>
        public DateTime UpdatedAt {
            set;
            get;
        }

        public apiStates() {
            objectId = "";
            State = "";
            // Uses SqlDateTime.MinValue, not the DateTime.Now or DateTime.MinValue that other
            // records use, so the unset test differs per type.
            CreatedAt = SqlDateTime.MinValue.Value;
            UpdatedAt = CreatedAt;
        }
    }
}
