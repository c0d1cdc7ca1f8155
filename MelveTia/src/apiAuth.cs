/**
 *  .NET wrapper for the API Auth values.
 *  
 *  Auth (a.k.a. API Key and Secret) are required by all API class calls. 
 */
namespace MelveTia {
    /**
     * Constructor for apiAuth
     *
     * @param None
     * @return An apiAuth object with default values
     */
    public class apiAuth {

        /**
         * Set/Get the APIKey - an alpha numeric set of characters that allows the user to access Parse.com 
         * 
         */
        public string APIKey { set; get; }
        /**
        * Set/Get the Secret - an alpha numeric set of characters that allows the user to access Parse.com 
        * 
        * validated on the server side
        */
        public string Secret { set; get; }

        /// <summary>
        /// Both values start as empty strings rather than null, so a new instance carries no
        /// credentials until the caller assigns them.
        /// </summary>
        public apiAuth() {
            APIKey = "";    // Always requires a value
            Secret = "";    // Always requires a value
        }
    }
}
