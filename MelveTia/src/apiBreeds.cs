using Newtonsoft.Json;
using System;

namespace MelveTia {
    /*
        .NET business object for the Breeds endpoint.
    */
    public class apiBreeds {

        /// <summary>   Autmatically generated Parse objectId. </summary>
        public string objectId {
            set;
            get;
        }

        /// <summary>   The breed name of the dog. </summary>
        public string BreedName {
            set;
            get;
        }

        /// <summary>   The date the record was created. </summary>
        public DateTime CreatedAt {
            set;
            get;
        }

        /// <summary>   The date the record was last updated. </summary>
        public DateTime UpdatedAt {
            set;
            get;
        }

        /// <summary>   Constructor for apiBreeds. </summary>
        public apiBreeds() {
            // DateTime.MinValue marks an unset stamp here. objectId and BreedName are not assigned
            // and stay null.
            CreatedAt = DateTime.MinValue;
            // Copies CreatedAt so both stamps start equal.
            UpdatedAt = CreatedAt;
        }
    }
}
