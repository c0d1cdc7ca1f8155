/*
 * Wraps a REST service's actions in static async methods. Each method builds a URL, sends it with
 * a bearer-token HttpClient from GetAnHttpClient, and turns the reply into a model object, list,
 * string, number or flag. Read methods retry once against Constants.WfadRestUrlAltBase, but only
 * when the first attempt throws, and they report failure through the return value rather than an
 * exception: usually an empty default on an error status, and null, -1 or false when both attempts
 * throw. Write methods go through SendApiPostRequest, SendApiPutRequest and SendApiDeleteRequest,
 * which return the raw body, FAILURE or an "EXCEPTION: ..." text; callers then JSON-decode that
 * result and search it for SUCCESS. The only shared state is mCurrentUser, exposed as CurrentUser:
 * LogInUser and a successful SaveUser replace it, and LogOutUser clears it.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Threading;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelveTia
{
    /// <summary>
    /// Each request method creates its own HttpClient, so headers set for one call do not reach
    /// requests made by another. mCurrentUser is a plain static field that is assigned without any
    /// locking.
    /// </summary>
    public static class WfadClient
    {
        /// <summary>
        /// Marker text checked in write-call replies. SaveUser, UpdateUser and SaveWorkout test for
        /// it with Contains, so any reply that includes the word counts. ReSendConfirmationEmail
        /// instead requires the whole raw body to equal it.
        /// </summary>
        public static readonly string SUCCESS = "SUCCESS";
        /// <summary>
        /// A DelegatingHandler that forwards each request to its inner handler. Around that call it
        /// assembles a text record of the request line, request body, response line and response
        /// body. It only takes part in a request when it is passed to an HttpClient constructor.
        /// </summary>
        public class LoggingHandler : DelegatingHandler
        {
            public LoggingHandler(HttpMessageHandler innerHandler)
                : base(innerHandler)
            {
            }
            /// <summary>
            /// Reads the request body before forwarding and the response body after it.
            /// ReadAsStringAsync buffers the content, so the body can still be read by whoever
            /// receives the response.
            /// </summary>
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var myStringBuilder = new System.Text.StringBuilder("--------------------");
                myStringBuilder.Append("\n");
                myStringBuilder.Append("--- Request");
                myStringBuilder.Append("\n");
                myStringBuilder.Append(request.ToString());
                myStringBuilder.Append("\n");
                // A request such as a GET normally carries no content, so the body is read only
                // when content is present.
                if (request.Content != null)
                {
                    myStringBuilder.Append(await request.Content.ReadAsStringAsync());
                }
                myStringBuilder.Append("\n");

                // The inner handler performs the actual send and receives the cancellation token
                // unchanged. If it throws, the exception propagates and the response half of the
                // text is never appended.
                HttpResponseMessage response = await base.SendAsync(request, cancellationToken);

                myStringBuilder.Append("--- Response:");
                myStringBuilder.Append("\n");
                myStringBuilder.Append(response.ToString());
                myStringBuilder.Append("\n");
                if (response.Content != null)
                {
                    myStringBuilder.Append(await response.Content.ReadAsStringAsync());
                }
                myStringBuilder.Append("\n");
                myStringBuilder.Append("--------------------");

                return response;
            }
        }
        /// <summary>
        /// Read-only view of the user last stored by LogInUser or SaveUser. It starts as an empty
        /// apiUsers from the field initializer and becomes null after LogOutUser. A failed login
        /// does not change it.
        /// </summary>
        public static apiUsers CurrentUser
        {
            get
            {
                return mCurrentUser;
            }
        }

        /// <summary>
        /// Posts the API key and secret as JSON to the Auth action under the primary base URL and
        /// returns the reply body. On a success status it returns the body; on any other status it
        /// returns an empty string; it returns null only when both the first attempt and the retry
        /// throw. The retry uses the primary base again, not the alternate base used by the read
        /// methods. No bearer header is sent, because the client is built directly rather than
        /// through GetAnHttpClient.
        /// </summary>
        public static async Task<string> Initialize(string apikey, string secretkey)
        {
            //
            //Get the Authorization Key/Certificate
            //
            string PostResults = "";
            try
            {
                var wfadAuth = new apiAuth();
                wfadAuth.APIKey = apikey;
                wfadAuth.Secret = secretkey;

                // The credentials are serialized once here; the retry below posts this same
                // content object.
                HttpContent content = new StringContent(JsonConvert.SerializeObject(wfadAuth), System.Text.Encoding.UTF8, "application/json");
                // A plain HttpClient with the default timeout and no Authorization or Accept
                // headers, unlike the clients returned by GetAnHttpClient.
                HttpClient client = new HttpClient();

                //If the request throws an exception, try again

                string FormAction = "";
                try
                {
                    // With BaseAddress set, "Auth" is resolved as a relative path. If the base
                    // ends in a slash, Auth is appended to it; otherwise Auth replaces the last
                    // segment of the base path.
                    client.BaseAddress = new Uri(Constants.WfadRestUrlBase);
                    var response = await client.PostAsync("Auth", content);
                    // The body is read before the status check, so the body of an error response
                    // is consumed and then discarded.
                    FormAction = await response.Content.ReadAsStringAsync();
                    if (response.IsSuccessStatusCode)
                    {
                        PostResults = FormAction;

                    }
                    else
                    {
                        PostResults = "";
                    }

                }
                catch (Exception x)
                {
                    // Reached only when the first attempt threw, for example on a network or DNS
                    // failure. An error status does not come here. A new client is created and the
                    // same primary URL is tried once more.
                    try
                    {
                        client = new HttpClient();
                        client.BaseAddress = new Uri(Constants.WfadRestUrlBase);
                        var response = await client.PostAsync("Auth", content);
                        FormAction = await response.Content.ReadAsStringAsync();
                        if (response.IsSuccessStatusCode)
                        {
                            PostResults = FormAction;

                        }
                        else
                        {
                            PostResults = "";
                        }
                    }
                    catch (Exception exception)
                    {
                        // Null marks the case where both attempts threw, as distinct from the
                        // empty string returned for an error status.
                        PostResults = null;
                    }
                }
            }
            catch (Exception E)

            {
                // This outer catch covers failures before the first request, such as building or
                // serializing the apiAuth object. It returns empty rather than null.
                PostResults = "";
            }

            return PostResults;
        }

        /// <summary>
        /// Backing field for CurrentUser. LogInUser writes it after a successful lookup, SaveUser
        /// writes it when the save reply contains SUCCESS, and LogOutUser sets it to null; no other
        /// method in this class assigns it.
        /// </summary>
        static private apiUsers mCurrentUser = new apiUsers();
        public static async Task<apiUsers> LogInUser(String UserEmail, String AuthKey)
        {
            apiUsers GetResults = new apiUsers();
            try
            {
                // The email is placed into the path as given. string.Format does no URL escaping,
                // so any escaping of special characters is left to the Uri constructor.
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "Users2/{0}/", UserEmail));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    GetResults = JsonConvert.DeserializeObject<apiUsers>(await response.Content.ReadAsStringAsync());
                    // Assigned only inside the success branch, so a 404 or 500 reply leaves the
                    // previous current user in place.
                    mCurrentUser = GetResults;
                }
            }
            catch (Exception x)
            {
                // Fallback path. It runs when the primary attempt throws, which includes network
                // failures, the 30-second timeout from GetAnHttpClient, and a JSON decoding error
                // on a success reply. An error status alone does not reach here.
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "Users2/{0}/", UserEmail));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<apiUsers>(jsonString);
                        mCurrentUser = GetResults;
                    }
                }
                catch (Exception exception)
                {
                    // Null here means both hosts failed by exception, so callers have to check for
                    // null as well as for an empty object.
                    GetResults = null;
                }
            }

            return GetResults;
        }

        /// <summary>
        /// Clears only the cached current user. No request is sent to the service.
        /// </summary>
        public static void LogOutUser()
        {
            mCurrentUser = null;
        }

        /// <summary>
        /// Uses the same Users2/{0}/ path as LogInUser, keyed here by an object id, but only reads:
        /// the record is returned without touching mCurrentUser. It returns an empty object on an
        /// error status and null when both hosts throw.
        /// </summary>
        public static async Task<apiUsers> GetUser(String UserObjectId, String AuthKey)
        {
            apiUsers GetResults = new apiUsers();
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "Users2/{0}/", UserObjectId));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    GetResults = JsonConvert.DeserializeObject<apiUsers>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "Users2/{0}/", UserObjectId));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<apiUsers>(jsonString);
                    }
                }
                catch (Exception exception)
                {
                    GetResults = null;
                }
            }

            return GetResults;
        }

        /// <summary>
        /// Calls the GetIp action and decodes the body as a JSON string, so a quoted body "abc"
        /// yields abc. It returns an empty string on an error status and null when both hosts
        /// throw.
        /// </summary>
        public static async Task<string> GetIP(String AuthKey)
        {
            String GetResults = "";
            try
            {
                // The format string has no placeholder, so the string.Empty argument is ignored
                // and the URL is just the base plus GetIp.
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "GetIp", string.Empty));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    GetResults = JsonConvert.DeserializeObject<String>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "GetIp", string.Empty));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<String>(jsonString);
                    }
                }
                catch (Exception exception)
                {
                    GetResults = null;
                }
            }

            return GetResults;
        }
        /// <summary>
        /// Looks up one shelter from a latitude and longitude passed as strings and joined with a
        /// vertical bar in a single path segment. For example, Lat 40.7 and Lng -74.0 give the base
        /// plus ClosestShelter/40.7|-74.0/. The strings are inserted without checks, so their
        /// decimal separator and precision are whatever the caller produced.
        /// </summary>
        public static async Task<apiShelters> GetClosestShelter(String Lat, String Lng, String AuthKey)
        {
            apiShelters GetResults = new apiShelters();
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "ClosestShelter/{0}|{1}/", Lat, Lng));
                HttpClient thisclient = GetAnHttpClient(AuthKey);

                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    GetResults = JsonConvert.DeserializeObject<apiShelters>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "ClosestShelter/{0}|{1}/", Lat, Lng));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);

                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<apiShelters>(jsonString);
                    }
                }
                catch (Exception exception)
                {
                    GetResults = null;
                }
            }

            return GetResults;
        }

        /// <summary>
        /// Fetches one workout by object id from Workouts2/{id}, which has no trailing slash,
        /// unlike the user paths. It returns an empty apiWorkoutHistory on an error status and null
        /// when both hosts throw.
        /// </summary>
        public static async Task<apiWorkoutHistory> GetWorkoutHistory(String WorkoutObjectId, String AuthKey)
        {
            apiWorkoutHistory GetResults = new apiWorkoutHistory();
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "Workouts2/{0}", WorkoutObjectId));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    GetResults = JsonConvert.DeserializeObject<apiWorkoutHistory>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "Workouts2/{0}", WorkoutObjectId));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<apiWorkoutHistory>(jsonString);
                    }
                }
                catch (Exception exception)
                {
                    GetResults = null;
                }
            }

            return GetResults;
        }

        /// <summary>
        /// Pages through a user's workouts: PageSize 20 and PageNumber 3 produce
        /// Workouts2/{id}/20/3. An error status returns an empty list, so an empty list can mean
        /// either no workouts or a rejected request. Null means both hosts threw.
        /// </summary>
        public static async Task<List<apiWorkoutHistory>> GetMultipleWorkoutHistory(String UserObjectId, int PageSize, int PageNumber, String AuthKey)
        {
            List<apiWorkoutHistory> GetResults = new List<apiWorkoutHistory>();
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "Workouts2/{0}/{1}/{2}", UserObjectId, PageSize, PageNumber));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    GetResults = JsonConvert.DeserializeObject<List<apiWorkoutHistory>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "Workouts2/{0}/{1}/{2}", UserObjectId, PageSize, PageNumber));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<List<apiWorkoutHistory>>(jsonString);
                    }
                }
                catch (Exception exception)
                {
                    GetResults = null;
                }
            }


            return GetResults;
        }

		/// <summary>
		/// Loads a list of plain strings from the States action. It returns an empty list on an
		/// error status and null when both attempts throw.
		/// </summary>
		public static async Task<List<string>> GetStates(String AuthKey)
		{
			List<string> GetResults = new List<string>();
			try
			{
				var url = new Uri(string.Format(Constants.WfadRestUrlBase + "States", string.Empty));
				HttpClient thisclient = GetAnHttpClient(AuthKey);
				var response = await thisclient.GetAsync(url);
				if (response.IsSuccessStatusCode)
				{
					GetResults = JsonConvert.DeserializeObject<List<string>>(await response.Content.ReadAsStringAsync());
				}
			}
			catch (Exception x)
			{
				try
				{
					var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "States", string.Empty));
					HttpClient thisclient = GetAnHttpClient(AuthKey);
					var response = await thisclient.GetAsync(url);
					if (response.IsSuccessStatusCode)
					{
						var jsonString = await response.Content.ReadAsStringAsync();
						GetResults = JsonConvert.DeserializeObject<List<string>>(jsonString);
					}
				}
				catch (Exception exception)
				{
					GetResults = null;
				}
			}

			return GetResults;
		}

		/// <summary>
		/// Loads the breed list. Same shape as GetStates, but the reply is decoded into apiBreeds
		/// objects.
		/// </summary>
		public static async Task<List<apiBreeds>> GetBreeds(String AuthKey)
		{
			List<apiBreeds> GetResults = new List<apiBreeds>();
			try
			{
				var url = new Uri(string.Format(Constants.WfadRestUrlBase + "Breeds", string.Empty));
				HttpClient thisclient = GetAnHttpClient(AuthKey);
				var response = await thisclient.GetAsync(url);
				if (response.IsSuccessStatusCode)
				{
					GetResults = JsonConvert.DeserializeObject<List<apiBreeds>>(await response.Content.ReadAsStringAsync());
				}
			}
			catch (Exception x)
			{
				try
				{
					var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "Breeds", string.Empty));
					HttpClient thisclient = GetAnHttpClient(AuthKey);
					var response = await thisclient.GetAsync(url);
					if (response.IsSuccessStatusCode)
					{
						var jsonString = await response.Content.ReadAsStringAsync();
						GetResults = JsonConvert.DeserializeObject<List<apiBreeds>>(jsonString);
					}
				}
				catch (Exception exception)
				{
					GetResults = null;
				}
			}

			return GetResults;
		}

		/// <summary>
		/// Lists the shelters for one state through SheltersInState/{name}/. A name containing a
		/// space, such as New York, goes into the path as typed, and the Uri constructor escapes
		/// it.
		/// </summary>
		public static async Task<List<apiShelters>> GetSheltersByState(String StateName, String AuthKey)
        {
            List<apiShelters> GetResults = new List<apiShelters>();
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "SheltersInState/{0}/", StateName));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    GetResults = JsonConvert.DeserializeObject<List<apiShelters>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "SheltersInState/{0}/", StateName));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<List<apiShelters>>(jsonString);
                    }
                }
                catch (Exception exception)
                {
                    GetResults = null;
                }
            }

            return GetResults;
        }

		/// <summary>
		/// Lists sponsors for one SponsorUseType. string.Format renders the enum through ToString,
		/// so the path carries the member's name, or its number when the value matches no named
		/// member.
		/// </summary>
		public static async Task<List<apiSponsor>> GetSponsorsByUseType(SponsorUseType sponsorUseType, String AuthKey)
        {
            List<apiSponsor> GetResults = new List<apiSponsor>();
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "SponsorsByUseType/{0}/", sponsorUseType));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    GetResults = JsonConvert.DeserializeObject<List<apiSponsor>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "SponsorsByUseType/{0}/", sponsorUseType));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<List<apiSponsor>>(jsonString);
                    }
                }
                catch (Exception exception)
                {
                    GetResults = null;
                }
            }

            return GetResults;
        }

        /// <summary>
        /// Fetches one sponsor by its unique id from SponsorById/{id}/. It returns an empty
        /// apiSponsor on an error status and null when both hosts throw.
        /// </summary>
        public static async Task<apiSponsor> GetSponsorByID(String sponsorUniqueId, String AuthKey)
        {
            apiSponsor GetResults = new apiSponsor();
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "SponsorById/{0}/", sponsorUniqueId));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    GetResults = JsonConvert.DeserializeObject<apiSponsor>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "SponsorById/{0}/", sponsorUniqueId));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<apiSponsor>(jsonString);
                    }
                }
                catch (Exception exception)
                {
                    GetResults = null;
                }
            }

            return GetResults;
        }

		/// <summary>
		/// Lists dogs for an owner email under DogsByOwnerEmail/ActiveDogs/{email}/. The ActiveDogs
		/// segment is fixed in both the primary and the alternate URL.
		/// </summary>
		public static async Task<List<apiDogs>> GetDogsByOwnerEmail(String OwnerEmail, String AuthKey)
		{
			List<apiDogs> GetResults = new List<apiDogs>();
			try
			{
				var url = new Uri(string.Format(Constants.WfadRestUrlBase + "DogsByOwnerEmail/ActiveDogs/{0}/", OwnerEmail));
				HttpClient thisclient = GetAnHttpClient(AuthKey);
				var response = await thisclient.GetAsync(url);
				if (response.IsSuccessStatusCode)
				{
					GetResults = JsonConvert.DeserializeObject<List<apiDogs>>(await response.Content.ReadAsStringAsync());
				}
			}
			catch (Exception x)
			{
				try
				{
					var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "DogsByOwnerEmail/ActiveDogs/{0}/", OwnerEmail));
					HttpClient thisclient = GetAnHttpClient(AuthKey);
					var response = await thisclient.GetAsync(url);
					if (response.IsSuccessStatusCode)
					{
						var jsonString = await response.Content.ReadAsStringAsync();
						GetResults = JsonConvert.DeserializeObject<List<apiDogs>>(jsonString);
					}
				}
				catch (Exception exception)
				{
					GetResults = null;
				}
			}

			return GetResults;
		}

        /// <summary>
        /// Lists the device records for an email from Devices/{email}/. The same Devices action
        /// receives the POST from SaveDeviceInfo and the PUT from UpdateDeviceInfo.
        /// </summary>
        public static async Task<List<apiDeviceInfo>> GetDeviceInfoByEmail(String DeviceInfoEmail, String AuthKey)
        {
            List<apiDeviceInfo> GetResults = new List<apiDeviceInfo>();
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "Devices/{0}/", DeviceInfoEmail));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    GetResults = JsonConvert.DeserializeObject<List<apiDeviceInfo>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "Devices/{0}/", DeviceInfoEmail));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<List<apiDeviceInfo>>(jsonString);
                    }
                }
                catch (Exception exception)
                {
                    GetResults = null;
                }
            }

            return GetResults;
        }
        
        /// <summary>
        /// Returns a count as an int, with -1 standing for every failure: an error status, a body
        /// that is not a plain integer, or both hosts throwing. The body is parsed with
        /// Int32.TryParse rather than as JSON, so a body of 42 yields 42, while a body "42" with
        /// quotes yields -1.
        /// </summary>
        public static async Task<int> GetActiveWalkers(String AuthKey)
        {
            int GetResults = -1;
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "ActiveWalkers"));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    // TryParse writes 0 into GetResults when it fails, so the -1 sentinel has to
                    // be restored explicitly.
                    if (!Int32.TryParse(await response.Content.ReadAsStringAsync(), out GetResults))
                    {
                        GetResults = -1;
                    }
                }
            }
            catch (Exception x)
            {
                // A parse failure above does not throw, so the alternate host is tried only after
                // transport errors and timeouts, not after an unparsable body.
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "ActiveWalkers"));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        if (!Int32.TryParse(await response.Content.ReadAsStringAsync(), out GetResults))
                        {
                            GetResults = -1;
                        }
                    }
                }
                catch (Exception exception)
                {
                    GetResults = -1;
                }
            }

            return GetResults;
        }


        /// <summary>
        /// Overload that counts for one shelter through ActiveWalkers/{id}, with the same -1
        /// convention and TryParse handling. A null id gives the base plus ActiveWalkers/, because
        /// string.Format renders null as empty.
        /// </summary>
        public static async Task<int> GetActiveWalkers(string shelterObjectId, String AuthKey)
        {
            int GetResults = -1;
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "ActiveWalkers/{0}", shelterObjectId));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    if (!Int32.TryParse(await response.Content.ReadAsStringAsync(), out GetResults))
                    {
                        GetResults = -1;
                    }
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "ActiveWalkers/{0}", shelterObjectId));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        if (!Int32.TryParse(await response.Content.ReadAsStringAsync(), out GetResults))
                        {
                            GetResults = -1;
                        }
                    }
                }
                catch (Exception exception)
                {
                    GetResults = -1;
                }
            }

            return GetResults;
        }

        /// <summary>
        /// Fetches statistics for one user from Users2/UserStatistics/{id}. It shares the Users2
        /// prefix with the user lookups and, like them, returns an empty object on an error status
        /// and null when both hosts throw.
        /// </summary>
        public static async Task<apiUserStatistics> GetUserStatistics(String UserObjectId, String AuthKey)
        {
            apiUserStatistics GetResults = new apiUserStatistics();
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "Users2/UserStatistics/{0}", UserObjectId));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    GetResults = JsonConvert.DeserializeObject<apiUserStatistics>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "Users2/UserStatistics/{0}", UserObjectId));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<apiUserStatistics>(jsonString);
                    }
                }
                catch (Exception exception)
                {
                    GetResults = null;
                }
            }

            return GetResults;
        }

        /// <summary>
        /// Reads the points and level for one user from LevelAndPoints/{id}.
        /// GetPointsAndLevelsForAllUsers uses the same prefix with two numeric segments instead of
        /// one id.
        /// </summary>
        public static async Task<apiUserPointsAndLevel> GetPointsAndLevelForUser(String UserObjectId, String AuthKey)
        {
            apiUserPointsAndLevel GetResults = new apiUserPointsAndLevel();
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "LevelAndPoints/{0}", UserObjectId));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    GetResults = JsonConvert.DeserializeObject<apiUserPointsAndLevel>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "LevelAndPoints/{0}", UserObjectId));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<apiUserPointsAndLevel>(jsonString);
                    }
                }
                catch (Exception exception)
                {
                    GetResults = null;
                }
            }

            return GetResults;
        }

        /// <summary>
        /// Pages through the points and levels for a shelter:
        /// ShelterUsersLevelsAndPoints/{id}/{size}/{page}. The first argument fills the first path
        /// segment exactly as given.
        /// </summary>
        public static async Task<List<apiUserPointsAndLevel>> GetPointsAndLevelsForShelter(String UserObjectId, int PageSize, int PageNumber, String AuthKey)
        {
            List<apiUserPointsAndLevel> GetResults = new List<apiUserPointsAndLevel>();
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "ShelterUsersLevelsAndPoints/{0}/{1}/{2}", UserObjectId, PageSize, PageNumber));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    GetResults = JsonConvert.DeserializeObject<List<apiUserPointsAndLevel>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "ShelterUsersLevelsAndPoints/{0}/{1}/{2}", UserObjectId, PageSize, PageNumber));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<List<apiUserPointsAndLevel>>(jsonString);
                    }
                }
                catch (Exception exception)
                {
                    GetResults = null;
                }
            }


            return GetResults;
        }

        /// <summary>
        /// Pages through the points and levels of all users. For example, PageSize 50 and
        /// PageNumber 1 give LevelAndPoints/50/1.
        /// </summary>
        public static async Task<List<apiUserPointsAndLevel>> GetPointsAndLevelsForAllUsers(int PageSize, int PageNumber, String AuthKey)
        {
            List<apiUserPointsAndLevel> GetResults = new List<apiUserPointsAndLevel>();
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "LevelAndPoints/{0}/{1}", PageSize, PageNumber));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    GetResults = JsonConvert.DeserializeObject<List<apiUserPointsAndLevel>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "LevelAndPoints/{0}/{1}", PageSize, PageNumber));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<List<apiUserPointsAndLevel>>(jsonString);
                    }
                }
                catch (Exception exception)
                {
                    GetResults = null;
                }
            }

            return GetResults;
        }

        /// <summary>
        /// Fetches up to PageSize donation cards from DonationCards/{size}. The path has no
        /// page-number segment.
        /// </summary>
        public static async Task<List<apiDonationCards>> GetDonationCards(int PageSize, String AuthKey)
        {
            List<apiDonationCards> GetResults = new List<apiDonationCards>();
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "DonationCards/{0}", PageSize));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    GetResults = JsonConvert.DeserializeObject<List<apiDonationCards>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "DonationCards/{0}", PageSize));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<List<apiDonationCards>>(jsonString);
                    }
                }
                catch (Exception exception)
                {
                    GetResults = null;
                }
            }

            return GetResults;
        }

        /// <summary>
        /// Reads the donation-card text from the WfadConfig/GetDonationCardText action and decodes
        /// it into an apiDonationCardText.
        /// </summary>
        public static async Task<apiDonationCardText> GetDonationCardText(String AuthKey)
        {
            // Unlike the other object readers, this one starts from null. An error status and a
            // double exception therefore both return null, and the caller cannot tell them apart.
            apiDonationCardText GetResults = null;
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "WfadConfig/GetDonationCardText"));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    GetResults = JsonConvert.DeserializeObject<apiDonationCardText>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "WfadConfig/GetDonationCardText"));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<apiDonationCardText>(jsonString);
                    }
                }
                catch (Exception exception)
                {
                    GetResults = null;
                }
            }

            return GetResults;
        }

        /// <summary>
        /// Calls VerifyEmail/{email}/ and decodes the reply as an apiUsers record. It returns an
        /// empty object on an error status and null when both hosts throw.
        /// </summary>
        public static async Task<apiUsers> VerifyEmail(String userEmail, String AuthKey)
        {
            apiUsers GetResults = new apiUsers();
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "VerifyEmail/{0}/", userEmail));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    GetResults = JsonConvert.DeserializeObject<apiUsers>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "VerifyEmail/{0}/", userEmail));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<apiUsers>(jsonString);
                    }
                }
                catch (Exception exception)
                {
                    GetResults = null;
                }
            }

            return GetResults;
        }

        /// <summary>
        /// Checks an email address with the service and turns the string reply into an
        /// apiEmailValidation. VALID sets Valid to true, and any other non-empty text is stored as
        /// Suggestion. An empty or null result (from an error status or from both hosts throwing)
        /// leaves the object as freshly constructed, so the caller gets an object, not null.
        /// </summary>
        public static async Task<apiEmailValidation> ValidateEmail(string userEmail, string AuthKey)
        {
            // Empty string is the "no answer" value. It stays empty on an error status and becomes
            // null if both attempts throw; the checks below treat the two alike.
            string GetResults = "";
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "ValidateEmail/{0}/", userEmail));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    // The reply is JSON-decoded, so the quoted body "VALID" becomes VALID. A body
                    // that cannot be decoded throws and sends the request to the alternate host.
                    GetResults = JsonConvert.DeserializeObject<string>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "ValidateEmail/{0}/", userEmail));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = JsonConvert.DeserializeObject<string>(jsonString);
                    }
                }
                catch (Exception exception)
                {
                    GetResults = null;
                }
            }

            apiEmailValidation EmailValidation = new apiEmailValidation();
            if (GetResults != null && GetResults != "")
            {
                // The comparison is exact and case-sensitive, so valid in lower case, or VALID
                // with a trailing space, would be stored as a Suggestion instead.
                if (GetResults == "VALID")
                {
                    EmailValidation.Valid = true;
                }
                else
                {
                    EmailValidation.Suggestion = GetResults;
                }
            }

            return EmailValidation;
        }

        /// <summary>
        /// Asks the service to resend a confirmation email. The new and previous addresses go into
        /// two path segments: ResendConfirmationEmail/{userEmail}/{prevEmail}/. It returns true
        /// only when the raw reply body equals SUCCESS exactly.
        /// </summary>
        public static async Task<Boolean> ReSendConfirmationEmail(string userEmail, string prevEmail, string AuthKey)
        {
            Boolean GetResults = false;
            try
            {
                var url = new Uri(string.Format(Constants.WfadRestUrlBase + "ResendConfirmationEmail/{0}/{1}/", userEmail, prevEmail));
                HttpClient thisclient = GetAnHttpClient(AuthKey);
                var response = await thisclient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    // The body is compared without JSON decoding, so it must be the bare word
                    // SUCCESS. A JSON string "SUCCESS" with quotes does not match and gives false.
                    GetResults = (await response.Content.ReadAsStringAsync()) == SUCCESS ? true : false;
                }
            }
            catch (Exception x)
            {
                try
                {
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + "ResendConfirmationEmail/{0}/{1}/", userEmail, prevEmail));
                    HttpClient thisclient = GetAnHttpClient(AuthKey);
                    var response = await thisclient.GetAsync(url);
                    if (response.IsSuccessStatusCode)
                    {
                        var jsonString = await response.Content.ReadAsStringAsync();
                        GetResults = jsonString == SUCCESS ? true : false;
                    }
                }
                catch (Exception exception)
                {
                    // Both attempts throwing yields false, the same result as an error status or
                    // any other reply.
                    GetResults = false;
                }
            }

            return GetResults;
        }

        /// <summary>
        /// Creates a user with a POST to Users2 and returns the decoded reply text. If that text
        /// contains SUCCESS, the object passed in becomes the current user. Failures are reported
        /// in the returned string rather than thrown.
        /// </summary>
        public static async Task<string> SaveUser(apiUsers thisUser, String AuthKey)
        {
            // Starts as null. If an exception occurs before a reply is stored, the catch
            // concatenates null, which C# treats as empty, so the result begins with " | LOCAL".
            string SaveResults = null;

            try
            {
                SaveResults = await SendApiPostRequest(new StringContent(JsonConvert.SerializeObject(thisUser), System.Text.Encoding.UTF8, "application/json"), "Users2", AuthKey);
                // A successful reply is expected to be a JSON string. The send step's own markers,
                // FAILURE and "EXCEPTION: ...", are not valid JSON, so decoding them throws while
                // SaveResults still holds the marker. A rejected save therefore returns "FAILURE |
                // LOCAL Saving User EXCEPTION: ...".
                SaveResults = JsonConvert.DeserializeObject<string>(SaveResults);
                if (SaveResults.Contains(SUCCESS))
                {
                    // Stores a reference to the caller's object, so later changes the caller makes
                    // to thisUser are visible through CurrentUser.
                    mCurrentUser = thisUser;
                }
            }
            catch (Exception exception)
            {
                SaveResults = SaveResults + " | LOCAL Saving User EXCEPTION: " + exception.Message;
            }

            return SaveResults;
        }

        /// <summary>
        /// Sends the user with a PUT to Users2 and reduces the reply to a bool: true only when the
        /// decoded text contains SUCCESS. Unlike SaveUser, it does not change the current user,
        /// even on success.
        /// </summary>
        public static async Task<Boolean> UpdateUser(apiUsers thisUser, String AuthKey)
        {
            string UpdateResults = "";

            try
            {
                UpdateResults = await SendApiPutRequest(new StringContent(JsonConvert.SerializeObject(thisUser), System.Text.Encoding.UTF8, "application/json"), "Users2", AuthKey);
                // A FAILURE or EXCEPTION marker from the send step fails JSON decoding, so the
                // catch below keeps the marker and appends the exception text.
                UpdateResults = JsonConvert.DeserializeObject<string>(UpdateResults);
            }
            catch (Exception exception)
            {
                // A FAILURE marker does not contain SUCCESS, so the method returns false in that
                // case.
                UpdateResults = UpdateResults + " | LOCAL Updating User EXCEPTION: " + exception.Message;
            }

            return UpdateResults.Contains(SUCCESS);
        }

        /// <summary>
        /// Creates a workout with a POST to Workouts2. If the service answers that the ObjectId is
        /// a duplicate, the same workout is sent as an update instead, and an update reply
        /// containing SUCCESS is normalized to exactly SUCCESS. Any other reply is returned as
        /// decoded.
        /// </summary>
        public static async Task<String> SaveWorkout(apiWorkoutHistory thisWorkout, String AuthKey)
        {
            string SaveResults = "";
            try
            {
                SaveResults = await SendApiPostRequest(new StringContent(JsonConvert.SerializeObject(thisWorkout), System.Text.Encoding.UTF8, "application/json"), "Workouts2", AuthKey);
                SaveResults = JsonConvert.DeserializeObject<string>(SaveResults);

                // Matched as a substring of the decoded reply, so the switch to an update happens
                // only while the service's wording contains this exact phrase.
                if (SaveResults.Contains("EXCEPTION: Duplicate ObjectId"))
                {
                    // SaveWorkout and UpdateWorkout call each other. This method hands off on a
                    // duplicate id, and UpdateWorkout hands back here when the id does not exist.
                    SaveResults = await UpdateWorkout(thisWorkout, AuthKey);
                    if (SaveResults.Contains("SUCCESS"))
                    {
                        // Any extra text in the update reply is dropped, so callers that compare
                        // the result for equality with SUCCESS get a match.
                        SaveResults = string.Format("SUCCESS");
                    }
                }
            }
            catch (Exception exception)
            {
                // This also catches a FAILURE or EXCEPTION marker from the POST, because decoding
                // those markers throws.
                SaveResults = "Saving Workout EXCEPTION: " + exception.Message;
            }

            return SaveResults;
        }


        /// <summary>
        /// Updates a workout with a PUT to Workouts2. If the service reports that the ObjectId does
        /// not exist, it falls back to SaveWorkout's POST and returns that result. Other replies
        /// are returned decoded, or as "Update Workout EXCEPTION: ..." when sending or decoding
        /// fails.
        /// </summary>
        public static async Task<String> UpdateWorkout(apiWorkoutHistory thisWorkout, String AuthKey)
        {
            string SaveResults = "";
            try
            {
                SaveResults = await SendApiPutRequest(new StringContent(JsonConvert.SerializeObject(thisWorkout), System.Text.Encoding.UTF8, "application/json"), "Workouts2", AuthKey);
                SaveResults = JsonConvert.DeserializeObject<string>(SaveResults);

                if (SaveResults.Contains("EXCEPTION: ObjectId Does Not Exist"))
                {
                    // The result of SaveWorkout is returned as it is, without the SUCCESS
                    // normalization that SaveWorkout applies on its own update path.
                    SaveResults = await SaveWorkout(thisWorkout, AuthKey);
                }
            }
            catch (Exception exception)
            {
                SaveResults = "Update Workout EXCEPTION: " + exception.Message;
            }

            return SaveResults;
        }


        /// <summary>
        /// Creates a shelter with a POST to Shelters and returns the decoded reply. A FAILURE or
        /// EXCEPTION marker from the send step fails JSON decoding and becomes "Saving Shelter
        /// EXCEPTION: ...", so, unlike in SaveUser, the marker text itself is lost.
        /// </summary>
        public static async Task<String> SaveShelter(apiShelters thisShelter, String AuthKey)
        {
            string SaveResults = "";
            try
            {
                SaveResults = await SendApiPostRequest(new StringContent(JsonConvert.SerializeObject(thisShelter), System.Text.Encoding.UTF8, "application/json"), "Shelters", AuthKey);
                SaveResults = JsonConvert.DeserializeObject<string>(SaveResults);
            }
            catch (Exception exception)
            {
                SaveResults = "Saving Shelter EXCEPTION: " + exception.Message;
            }

            return SaveResults;
        }

		/// <summary>
		/// Creates a dog with a POST to Dogs, in the same shape as SaveShelter. The caller reads
		/// the returned text to tell the decoded reply apart from an exception message.
		/// </summary>
		public static async Task<String> SaveDog(apiDogs thisDog, String AuthKey)
		{
			string SaveResults = "";
			try
			{
				SaveResults = await SendApiPostRequest(new StringContent(JsonConvert.SerializeObject(thisDog), System.Text.Encoding.UTF8, "application/json"), "Dogs", AuthKey);
				SaveResults = JsonConvert.DeserializeObject<string>(SaveResults);
			}
			catch (Exception exception)
			{
				SaveResults = "Saving Dog EXCEPTION: " + exception.Message;
			}

			return SaveResults;
		}

		/// <summary>
		/// Updates a dog with a PUT to Dogs. A send failure or an undecodable FAILURE marker
		/// produces a message that starts with "Update Dog EXCEPTION".
		/// </summary>
		public static async Task<String> UpdateDog(apiDogs thisDog, String AuthKey)
		{
			string SaveResults = "";
			try
			{
				SaveResults = await SendApiPutRequest(new StringContent(JsonConvert.SerializeObject(thisDog), System.Text.Encoding.UTF8, "application/json"), "Dogs", AuthKey);
				SaveResults = JsonConvert.DeserializeObject<string>(SaveResults);
			}
			catch (Exception exception)
			{
				SaveResults = "Update Dog EXCEPTION: " + exception.Message;
			}

			return  SaveResults;
		}

        /// <summary>
        /// Deletes a dog by object id with DELETE Dogs/{id}; the id is appended exactly as given.
        /// It returns the decoded reply or a "Deleting Dog Exception" message.
        /// </summary>
        public static async Task<String> DeleteDog(String ObjectId, String AuthKey)
        {
            string DeleteResults = "";
            try
            {

                DeleteResults = await SendApiDeleteRequest("Dogs/" + ObjectId, AuthKey);
                DeleteResults = JsonConvert.DeserializeObject<string>(DeleteResults);

            }
            catch (Exception exception)
            {
                DeleteResults = "Deleting Dog Exception: " + exception.Message;
            }

            return DeleteResults;
        }

        /// <summary>
        /// Sends a device record with a POST to Devices and returns the decoded reply or an
        /// exception message.
        /// </summary>
        public static async Task<String> SaveDeviceInfo(apiDeviceInfo thisDeviceInfo, String AuthKey)
        {
            string SaveResults = "";
            try
            {
                SaveResults = await SendApiPostRequest(new StringContent(JsonConvert.SerializeObject(thisDeviceInfo), System.Text.Encoding.UTF8, "application/json"), "Devices", AuthKey);
                SaveResults = JsonConvert.DeserializeObject<string>(SaveResults);
            }
            catch (Exception exception)
            {
                SaveResults = "Saving Dog EXCEPTION: " + exception.Message;
            }

            return SaveResults;
        }

        /// <summary>
        /// Sends a device record with a PUT to Devices, with the same result convention as
        /// SaveDeviceInfo.
        /// </summary>
        public static async Task<String> UpdateDeviceInfo(apiDeviceInfo thisDeviceInfo, String AuthKey)
        {
            string SaveResults = "";
            try
            {
                SaveResults = await SendApiPutRequest(new StringContent(JsonConvert.SerializeObject(thisDeviceInfo), System.Text.Encoding.UTF8, "application/json"), "Devices", AuthKey);
                SaveResults = JsonConvert.DeserializeObject<string>(SaveResults);
            }
            catch (Exception exception)
            {
                SaveResults = "Updating Dog EXCEPTION: " + exception.Message;
            }

            return SaveResults;
        }

        /// <summary>
        /// Builds a new HttpClient for each request, with a 30-second timeout, an Authorization
        /// header of Bearer plus AuthKey, and an Accept header limited to application/json. It
        /// returns null if setting the headers throws. The calling methods then fail on their first
        /// use of the client, inside their own try blocks.
        /// </summary>
        static HttpClient GetAnHttpClient(String AuthKey)
        {
            HttpClient thisclient = null;
            // The timeout applies to each request sent with this client. When it is exceeded,
            // HttpClient cancels the request and throws, and the calling methods handle that like
            // any other transport error.
            thisclient = new HttpClient() { Timeout = TimeSpan.FromSeconds(30) };

            try
            {

                thisclient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", AuthKey);
                // The Accept list is cleared first, so application/json is its only entry.
                thisclient.DefaultRequestHeaders.Accept.Clear();
                thisclient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                return thisclient;
            }
            catch(Exception exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Posts content to ApiAction under the primary base URL. It returns the raw reply body on
        /// a success status, FAILURE on any other status, or "EXCEPTION: " plus the message when
        /// the retry also throws. The retry uses a new client against the same primary base, not
        /// the alternate one, and posts the same content object. Callers JSON-decode the result
        /// themselves.
        /// </summary>
        static async Task<string> SendApiPostRequest(HttpContent content, string ApiAction, String AuthKey)

        {
            string PostResults = "";

            string thisReturn = "";
            try
            {
                HttpClient client = GetAnHttpClient(AuthKey);
                // ApiAction is a relative path, so a value such as Users2 resolves against this
                // base address in the same way as Auth does in Initialize.
                client.BaseAddress = new Uri(Constants.WfadRestUrlBase);
                var response = await client.PostAsync(ApiAction, content);
                // .Result waits synchronously for the body once the headers have been awaited. The
                // body is captured even on an error status, but it is then replaced by FAILURE.
                thisReturn =  response.Content.ReadAsStringAsync().Result;
                if (response.IsSuccessStatusCode)
                {
                    PostResults = thisReturn;

                }
                else
                {
                    PostResults = "FAILURE";
                }

            }
            catch (Exception x)

            {
                // Reached only when the first attempt threw, including when GetAnHttpClient
                // returned null. An error status does not come here.
                try
                {
                    HttpClient tempclient = GetAnHttpClient(AuthKey);
                    tempclient.BaseAddress = new Uri(Constants.WfadRestUrlBase);
                    var response = await tempclient.PostAsync(ApiAction, content);
                    thisReturn = response.Content.ReadAsStringAsync().Result;
                    if (response.IsSuccessStatusCode)
                    {
                        PostResults = thisReturn;
                    }
                    else
                    {
                        PostResults = "FAILURE";
                    }

                }
                catch(Exception ex)
                {
                    // This marker is not JSON, so callers that decode the result throw on it and
                    // substitute their own exception text.
                    PostResults = "EXCEPTION: " + ex.Message;

                }

            }

            return PostResults;
        }

        /// <summary>
        /// PUT counterpart of SendApiPostRequest, with the same three outcomes: the body, FAILURE,
        /// or "EXCEPTION: " plus the message. One client serves both attempts, and the retry goes
        /// to the alternate base URL.
        /// </summary>
        static async Task<string> SendApiPutRequest(HttpContent content, string ApiAction, String AuthKey)

        {
            string PutResults = "";
            // Created before the try block so that the retry in the catch can reuse the same
            // client and its headers.
            HttpClient client = GetAnHttpClient(AuthKey);

            string thisReturn = "";
            try
            {

                client.BaseAddress = new Uri(Constants.WfadRestUrlBase);
                var response = await client.PutAsync(ApiAction, content);
                thisReturn = response.Content.ReadAsStringAsync().Result;
                if (response.IsSuccessStatusCode)
                {
                    PutResults = thisReturn;
                }
                else
                {
                    PutResults = "FAILURE";
                }

            }
            catch (Exception x)

            {
                try
                {
                    // The client's BaseAddress already points at the primary base, so the retry
                    // builds an absolute URI on the alternate base instead; an absolute request
                    // URI takes precedence over BaseAddress. For ApiAction Dogs, the request goes
                    // to WfadRestUrlAltBase plus Dogs.
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + ApiAction));
                    var response = await client.PutAsync(url, content);
                    thisReturn = response.Content.ReadAsStringAsync().Result;
                    if (response.IsSuccessStatusCode)
                    {
                        PutResults = thisReturn;
                    }
                    else
                    {
                        PutResults = "FAILURE";
                    }

                }
                catch (Exception ex)
                {
                    // Reached when both the primary and the alternate attempt have thrown.
                    PutResults = "EXCEPTION: " + ex.Message;

                }

            }

            return PutResults;
        }

        /// <summary>
        /// DELETE counterpart of the PUT sender. ApiAction carries the id, for example Dogs/abc,
        /// and the same primary-then-alternate order and result strings apply.
        /// </summary>
        static async Task<string> SendApiDeleteRequest(string ApiAction, String AuthKey)

        {
            string DeleteResults = "";
            HttpClient client = GetAnHttpClient(AuthKey);
            string thisReturn = "";
            try
            {

                client.BaseAddress = new Uri(Constants.WfadRestUrlBase);
                var response = await client.DeleteAsync(ApiAction);
                thisReturn = response.Content.ReadAsStringAsync().Result;
                if (response.IsSuccessStatusCode)
                {
                    DeleteResults = thisReturn;
                }
                else
                {
                    DeleteResults = "FAILURE";
                }

            }
            catch (Exception x)

            {
                try
                {
                    // An absolute alternate URL, so the primary BaseAddress set above is bypassed
                    // for this attempt.
                    var url = new Uri(string.Format(Constants.WfadRestUrlAltBase + ApiAction));
                    var response = await client.DeleteAsync(url);
                    thisReturn = response.Content.ReadAsStringAsync().Result;
                    if (response.IsSuccessStatusCode)
                    {
                        DeleteResults = thisReturn;
                    }
                    else
                    {
                        DeleteResults = "FAILURE";
                    }

                }
                catch (Exception ex)
                {
                    DeleteResults = "EXCEPTION: " + ex.Message;

                }

            }

            return DeleteResults;
        }
    }
}
