using Newtonsoft.Json;

namespace MelveTia {
    /**
            .NET business object for the EmailValidation endpoint.
            This can be used in several ways. We are use it to see if an email is valid. 
        */
    public class apiEmailValidation {
        /// <summary>
        /// No constructor, so Valid defaults to false and Suggestion to empty.
        /// </summary>
        public bool Valid { set; get; }
        public string Suggestion { set; get; } = "";
    }
}
