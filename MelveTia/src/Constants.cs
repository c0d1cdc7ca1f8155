/**
 * The default server to be used for the REST calls
 * 
 * @param None
 * @return A string that identifies the default server to use for REST
 */

namespace MelveTia {
    /// <summary>
    /// Both fields are static but neither const nor readonly, so any code can repoint a base
    /// address at runtime.
    /// </summary>
    public static class Constants {
        // This is the original Wfad Parse server for the Wfad API
        public static string WfadRestUrlBase = "https://api.service.example/api/";

        // Need a second one of the same Wfad Parse servers just in case we have a failure of the first
        public static string WfadRestUrlAltBase = "https://api-alt.service.example/api/";
    }
}
