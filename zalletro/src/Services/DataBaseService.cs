/*
 * Wraps the remote client calls for workouts, shelters, states, sponsors, dogs, users, device info
 * and leaderboards, each run on the thread pool as a Task. Every remote call first awaits
 * InitializeIfNeeded, which checks the auth key under a static one-slot semaphore and fetches a
 * new one when it is blank or contains "FAILURE". The key is then passed to the matching
 * WfadClient call. Results are mapped from api types into the app's model types. Most methods
 * swallow exceptions and return null, false, an empty list or an error string, while the final
 * group of passthrough methods lets exceptions fault the returned task. CreateNewUser chains
 * saving, logging in and a background device-info capture, which writes a record only when email,
 * advertising id or IP changed since the last capture.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using zalletro.Models;
using MelveTia;

namespace zalletro.Services
{
    class DataBaseService : IDataBaseService
    {
        /// <summary>
        /// Static, so every instance of this service shares one slot (initial and maximum count 1),
        /// and the auth key check and fetch never run at the same time. The key it guards is still
        /// per instance.
        /// </summary>
        static SemaphoreSlim ss = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Starts empty, so the first call to InitializeIfNeeded fetches a key. It is set to null
        /// after two failed attempts, and null also counts as blank, so the next call tries again.
        /// </summary>
        private string AuthKey = "";
        /// <summary>
        /// Fetches an auth key only when the current one is missing or marked as failed. It tries
        /// twice in a row and stores null if both attempts fail. Callers pass AuthKey on even when
        /// it is null, so a failed initialization shows up as a failed client call rather than
        /// here. Any exception from Initialize propagates to the caller after the finally releases
        /// the semaphore.
        /// </summary>
        protected async Task InitializeIfNeeded()
        {
            // Awaited before the check so that two callers cannot both see a blank key and both
            // fetch one.
            await ss.WaitAsync();
            try
            {

            if (string.IsNullOrWhiteSpace(AuthKey) || AuthKey.Contains("FAILURE"))
            {
                AuthKey = await WfadClient.Initialize("YOUR_APPLICATION_ID", "YOUR_CLIENT_KEY");
                // Trimmed so that stray whitespace around the returned key is not sent with later
                // calls and does not affect the checks below.
                AuthKey = AuthKey.Trim();
                if (string.IsNullOrWhiteSpace(AuthKey) || AuthKey.Contains("FAILURE"))
                {
                    AuthKey = await WfadClient.Initialize("YOUR_APPLICATION_ID", "YOUR_CLIENT_KEY");
                    AuthKey = AuthKey.Trim();
                    if (string.IsNullOrWhiteSpace(AuthKey) || AuthKey.Contains("FAILURE"))
                    {
                        // Null marks a key that could not be fetched. The blank test above treats
                        // null as missing, so a later call retries.
                        AuthKey = null;
                    }
                }
            }

            }
            finally
            {
                // Released in finally so that an exception from Initialize does not leave the only
                // slot taken, which would block every later call forever.
                ss.Release();
            }
        }
        private readonly IDistanceService _distanceService;
        /// <summary>
        /// Supplies the OS version, phone model, app version and advertising identifier that are
        /// copied into workout, user and device records.
        /// </summary>
        private readonly IGoToSettingsService _goToSettingsService;
        /// <summary>
        /// Both services are resolved once through Xamarin.Forms DependencyService, so the platform
        /// implementations must be registered before this service is constructed.
        /// </summary>
        public DataBaseService()
        {
            _distanceService = Xamarin.Forms.DependencyService.Get<IDistanceService>();
            _goToSettingsService = Xamarin.Forms.DependencyService.Get<IGoToSettingsService>();
        }
        public string TestString()
        {
            return "";

        }
        /// <summary>
        /// Builds an upload record from the workout and sends it as a new record when
        /// saveWorkoutHistory is true, or as an update otherwise. It returns true only when the
        /// client's reply contains "SUCCESS". A blank userObjectID returns false before any network
        /// call is made. Any other exception, including a null reply, is caught and also returns
        /// false.
        /// </summary>
        public Task<bool> SaveWorkout(WorkoutHistory workoutHistory, SyncedDogs[] dogs, double totalDistance, string userID, string userObjectID, bool saveWorkoutHistory, List<WorkoutMaps> points)
        {
            return Task.Run(async () =>
            {
                try
                {
                    // Checked first so that no record is built and no key is fetched for a caller
                    // without a user object id.
                    if (string.IsNullOrWhiteSpace(userObjectID))
                    {
                        return false;
                    }

                    apiWorkoutHistory myWfadClientWorkoutHistory = new apiWorkoutHistory();
                    myWfadClientWorkoutHistory.objectId = workoutHistory.objectId;
                    myWfadClientWorkoutHistory.User = userObjectID;
                    myWfadClientWorkoutHistory.UserId = userID;
                    myWfadClientWorkoutHistory.currentWorkoutHistoryId = workoutHistory.WorkoutHistoryId.ToString();
                    myWfadClientWorkoutHistory.WorkoutTypeId = workoutHistory.WorkoutTypeID.ToString();
                    // Duration is divided by 60 and rounded to two places before being turned into
                    // text. For example, 1530 becomes 25.5 and is sent as "25.5".
                    myWfadClientWorkoutHistory.TotalWorkoutMinutes = (Math.Round((double)(workoutHistory.Duration / 60.0), 2)).ToString();
                    // The numbers in this record are rounded with Math.Round's default midpoint
                    // rule (to even) and formatted with the current culture.
                    myWfadClientWorkoutHistory.TrueWorkoutTotalDistance = Math.Round(totalDistance, 2).ToString();
                    myWfadClientWorkoutHistory.AverageSpeed = Math.Round(workoutHistory.AverageSpeed, 2).ToString();
                    myWfadClientWorkoutHistory.TimeStamp = workoutHistory.TimeStamp.ToString();
                    myWfadClientWorkoutHistory.AutoEndReason = workoutHistory.AutoEnded;
                    myWfadClientWorkoutHistory.DogNamesAndIds = workoutHistory.DogNamesAndIds;
                    myWfadClientWorkoutHistory.ShelterName = workoutHistory.ShelterName;
                    myWfadClientWorkoutHistory.ShelterUniqueId = workoutHistory.ShelterUniqueId;
                    myWfadClientWorkoutHistory.StartingLatitude = workoutHistory.StartingLatitude.ToString();
                    myWfadClientWorkoutHistory.StartingLongitude = workoutHistory.StartingLongitude.ToString();
                    myWfadClientWorkoutHistory.EndingLatitude = workoutHistory.EndingLatitude.ToString();
                    myWfadClientWorkoutHistory.EndingLongitude = workoutHistory.EndingLongitude.ToString();
                    myWfadClientWorkoutHistory.SponsorUniqId = workoutHistory.SponsorUniqueId;
                    myWfadClientWorkoutHistory.STOREDWALK = workoutHistory.Storedwalk;
                    myWfadClientWorkoutHistory.WorkoutState = workoutHistory.WorkoutState;

                    // The map points are optional payload. Any failure here, including a null
                    // points list, is swallowed, AllLatLongs is left unset, and the workout is
                    // still sent.
                    try
                    {
                        foreach (var thisPoint in points)
                        {
                            // Every point's id is set to 0 before serialization, so the JSON
                            // carries 0 for each id. This also changes the caller's own objects.
                            thisPoint.WorkoutMapsId = 0;
                        }

                        // The points are serialized to JSON, encoded as UTF-8 bytes,
                        // gzip-compressed and then base64-encoded into a single string field.
                        var json = Newtonsoft.Json.JsonConvert.SerializeObject(points);
                        byte[] data = System.Text.Encoding.UTF8.GetBytes(json);

                        byte[] compressed = null;
                        using (var sourceStream = new System.IO.MemoryStream(data))
                        {
                            using (var targetStream = new System.IO.MemoryStream())
                            {
                                // The gzip stream must be disposed before ToArray is read, because
                                // disposing it writes the final compressed block and the footer
                                // into targetStream. Reading the array earlier would give
                                // truncated data.
                                using (var gzipStream = new System.IO.Compression.GZipStream(targetStream, System.IO.Compression.CompressionMode.Compress))
                                {
                                    sourceStream.CopyTo(gzipStream);
                                }

                                compressed = targetStream.ToArray();
                            }
                        }

                        if (compressed != null)
                        {
                            myWfadClientWorkoutHistory.AllLatLongs = System.Convert.ToBase64String(compressed);
                        }
                    }
                    catch (Exception jsonException)
                    {
                        //do nothing more than to skip this data if it won't serialize
                    }

                    // Only one pair of platform fields is filled. On any platform other than iOS
                    // or Android, both pairs stay unset, while the app version is always set.
                    if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
                    {
                        myWfadClientWorkoutHistory.IOS_Version = _goToSettingsService.GetOSVersion();
                        myWfadClientWorkoutHistory.iPhone = _goToSettingsService.GetPhone();
                    }
                    else if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
                    {
                        myWfadClientWorkoutHistory.Android_Version = _goToSettingsService.GetOSVersion();
                        myWfadClientWorkoutHistory.Phone = _goToSettingsService.GetPhone();
                    }
                    myWfadClientWorkoutHistory.WFAD_Version = _goToSettingsService.GetWFADVersion();

                    // Awaited only after the record is fully built, so a key is fetched just
                    // before the remote call that needs it.
                    await InitializeIfNeeded();
                    string saveResults = null;
                    if (saveWorkoutHistory)
                    {
                        saveResults = await WfadClient.SaveWorkout(myWfadClientWorkoutHistory, AuthKey);
                    }
                    else
                    {
                        saveResults = await WfadClient.UpdateWorkout(myWfadClientWorkoutHistory, AuthKey);
                    }

                    // A null reply throws here and is caught by the outer handler, which turns it
                    // into false.
                    if (saveResults.Contains("SUCCESS"))
                    {
                        return true;
                    }

                    return false;
                }
                catch (Exception someException)
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// Maps the shelters for one state into Shelters models. Any failure, including a null
        /// result from the client, returns null. An empty result gives an empty list.
        /// </summary>
        public Task<List<Shelters>> GetShelters(string stateName)
        {
            return Task.Run(async () =>
            {
                try
                {
                    await InitializeIfNeeded();
                    var sheltersForState = await WfadClient.GetSheltersByState(stateName, AuthKey);
                    // ToList runs inside the try, so errors raised while enumerating the query are
                    // also caught and become null.
                    return (from thisShelterRow in sheltersForState
                            select new Shelters()
                            {
                                ShelterName = thisShelterRow.Name,
                                ShelterCity = thisShelterRow.City,
                                ShelterZip = thisShelterRow.Zip,
                                ShelterState = thisShelterRow.State,
                                ShelterObjectId = thisShelterRow.objectId,
                                ShelterUniqueId  = thisShelterRow.UniqueId
                            }).ToList();
                }
                catch (Exception e) { }

                return null;
            });
        }
        /// <summary>
        /// Returns one States entry per state name from the client, or null on any failure.
        /// </summary>
        public Task<List<States>> GetStates()
        {
            return Task.Run(async () =>
            {
                try
                {
                    await InitializeIfNeeded();
                    var returnStates = await WfadClient.GetStates(AuthKey);
                    var states = from thisStateName in returnStates
                                 select new States()
                                 {
                                     StateName = thisStateName
                                 };

                    // The query is deferred, so ToList must stay inside the try. If it were moved
                    // out, enumeration errors would escape this handler.
                    return states.ToList();
                }
                catch (Exception getStatesException)
                {

                }
                return null;
            });
        }

        /// <summary>
        /// Never returns null. If initialization or the fetch fails, the inner catch keeps the
        /// empty list and the result is empty. If the mapping fails partway, for example because
        /// the client returned null, the outer catch returns the sponsors added so far.
        /// </summary>
        public Task<List<Sponsor>> GetSponsorsByUseType(SponsorUseType sponsorUseType)
        {
            return Task.Run (async () =>
            {
                List<Sponsor> sponsors = new List<Sponsor>();
                var WfadClientSponsors = new List<apiSponsor>();
                try
                {
                    try
                    {
                        await InitializeIfNeeded();
                        WfadClientSponsors = await WfadClient.GetSponsorsByUseType(sponsorUseType, AuthKey);
                    }
                    catch
                    {
                    }
                    foreach (var thisSponsor in WfadClientSponsors)
                    {
                        sponsors.Add(ToSponsor(thisSponsor));
                    }
                }
                catch
                {
                }

                return sponsors;

            }) ;
        }

        /// <summary>
        /// Copies the client sponsor's fields into a Sponsor model. A null argument throws, and
        /// every caller catches that.
        /// </summary>
        private Sponsor ToSponsor(apiSponsor thisSponsor)
        {
            return new Sponsor
            {
                Name = thisSponsor.Name,
                UniqueID = thisSponsor.UniqueId,
                ImageURL = thisSponsor.LinkForLogo,
                WebsiteURL = thisSponsor.WebSite,
                ShareImageURL = thisSponsor.WebSite
            };
        }
        /// <summary>
        /// Returns false on any failure. Convert.ToBoolean parses "true" or "false" without regard
        /// to case and turns a null string into false. Any other text throws FormatException, which
        /// is caught and also returns false.
        /// </summary>
        public Task<bool> VerifyEmailConfirmation(string username)
        {
            return Task.Run(async () =>
            {
                try
                {
                    await InitializeIfNeeded();
                    var userRecords = await WfadClient.VerifyEmail(username, AuthKey);

                    return Convert.ToBoolean(userRecords.emailVerified);
                }
                catch
                {
                }

                return false;
            });
        }
        /// <summary>
        /// Uses the client's cached CurrentUser first and logs in by username only when there is
        /// none. So it returns true whenever a current user is already set, whatever username is
        /// passed. It returns false when the login yields null or throws.
        /// </summary>
        public Task<bool> VerifyUserExists(string username)
        {
            return Task.Run(async () =>
            {
                apiUsers user = null;
                try
                {
                    await InitializeIfNeeded();
                    user = WfadClient.CurrentUser;
                    if (user == null)
                    {
                        user = await WfadClient.LogInUser(username, AuthKey);
                    }
                }
                catch
                {
                }

                return (user != null);
            });
        }
        /// <summary>
        /// Returns the client's result, or false if initialization or the request throws.
        /// </summary>
        public Task<bool> ReSendConfirmationEmail(string email, string prevEmail)
        {
            return Task.Run(async () =>
            {
                bool theReturn = false;
                try
                {
                    await InitializeIfNeeded();
                    theReturn = await WfadClient.ReSendConfirmationEmail(email, prevEmail, AuthKey);
                }
                catch
                {
                }

                return theReturn;
                
            });
        }

        /// <summary>
        /// Sends the coordinates as text formatted with the current culture. A null location, a
        /// null reply or any client error returns null.
        /// </summary>
        public Task<Shelters> GetNearestShelter(GeoLocation location)
        {
            return Task.Run(async () =>
            {
                try
                {
                    await InitializeIfNeeded();
                    var returnedShelter = await WfadClient.GetClosestShelter(location.Coordinates.Latitude.ToString(), location.Coordinates.Longitude.ToString(), AuthKey);
                    Shelters nearestShelter = new Shelters
                    {
                        ShelterName = returnedShelter.Name,
                        ShelterCity = returnedShelter.City,
                        ShelterZip = returnedShelter.Zip,
                        ShelterState = returnedShelter.State,
                        ShelterObjectId = returnedShelter.objectId,
                        ShelterUniqueId = returnedShelter.UniqueId
                    };

                    return nearestShelter;
                }
                catch
                {
                }
                return null;
            });
        }
        /// <summary>
        /// The work happens inside the task, and nothing in the task catches errors. So a failed
        /// initialization or fetch faults the returned task instead of producing null.
        /// </summary>
        public Task<List<SyncedDogs>> GetDogs(string OwnerEmail)
        {
            try
            {
                return Task.Run(async () =>
                {
                    await InitializeIfNeeded();
                    var dogs = await WfadClient.GetDogsByOwnerEmail(OwnerEmail, AuthKey);
                    var apiDogs = from OwnersDog in dogs
                                  select new SyncedDogs
                                  {
                                      DogId = OwnersDog.DogId,
                                      Name = OwnersDog.Name,
                                      Gender = OwnersDog.Gender,
                                      Birthdate = OwnersDog.Birthdate,
                                      PicPath = OwnersDog.PicPath,
                                      RemoveAsOptionFromAllActivities = OwnersDog.RemoveAsOptionFromAllActivities,
                                      EnableForAllActivitiesByDefault = OwnersDog.EnableForAllActivitiesByDefault,
                                      PrimaryBreed = OwnersDog.PrimaryBreed,
                                      SecondaryBreed = OwnersDog.SecondaryBreed,
                                      PureBreed = OwnersDog.PureBreed,
                                      Modified = OwnersDog.UpdatedAt,
                                      TimeStamp = OwnersDog.CreatedAt,
                                      objectId = OwnersDog.objectId,
                                      OwnerEmail = OwnersDog.OwnerEmail,
                                      DogUUID = OwnersDog.DogUUID,
                                      Deleted = (((OwnersDog.DeletedTimeStamp != DateTime.MinValue) && (OwnersDog.DeletedTimeStamp != (DateTime)SqlDateTime.MinValue))),
                                      DeletedTimeStamp = OwnersDog.DeletedTimeStamp
                                  };

                    return apiDogs.ToList();
                });

            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Dogs with a blank objectId are skipped without any network call. Errors are swallowed,
        /// so the task always completes normally.
        /// </summary>
        public Task DeleteDog(Models.SyncedDogs myDog)
        {
            return Task.Run(async () =>
            {
                try
                {
                    // Initialization is inside this check, so skipped dogs never trigger a key
                    // fetch.
                    if (!string.IsNullOrWhiteSpace(myDog.objectId))
                    {
                        await InitializeIfNeeded();
                        await WfadClient.DeleteDog(myDog.objectId, AuthKey);
                    }
                }
                catch
                {
                }
            });
        }
        /// <summary>
        /// Creates a remote dog record and returns the client's reply. On failure it returns the
        /// exception's full text instead, so callers get a string either way and must inspect it to
        /// tell success from failure.
        /// </summary>
        public Task<string> SaveDog(Models.SyncedDogs myDog)
        {
            return Task.Run(async () =>
            {
                try
                {
                    // No objectId is copied here, unlike UpdateDog, so the record is sent as a new
                    // one.
                    var thisDog = new apiDogs();
                    thisDog.DogId = myDog.DogId;
                    thisDog.Name = myDog.Name;
                    thisDog.Gender = myDog.Gender;
                    thisDog.Birthdate = myDog.Birthdate;
                    thisDog.PicPath = myDog.PicPath;
                    thisDog.RemoveAsOptionFromAllActivities = myDog.RemoveAsOptionFromAllActivities;
                    thisDog.EnableForAllActivitiesByDefault = myDog.EnableForAllActivitiesByDefault;
                    thisDog.PrimaryBreed = myDog.PrimaryBreed;
                    thisDog.SecondaryBreed = myDog.SecondaryBreed;
                    thisDog.PureBreed = myDog.PureBreed;
                    thisDog.OwnerEmail = myDog.OwnerEmail;
                    thisDog.DogUUID = myDog.DogUUID;
                    thisDog.DeletedTimeStamp = Convert.ToDateTime(myDog.DeletedTimeStamp);
                    thisDog.CreatedAt = myDog.TimeStamp;

                    await InitializeIfNeeded();

                    return await WfadClient.SaveDog(thisDog, AuthKey);
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            });
        }

        /// <summary>
        /// Same mapping as SaveDog, but it also carries objectId so the client can target the
        /// existing record. It returns the client's reply or the exception text.
        /// </summary>
        public Task<string> UpdateDog(Models.SyncedDogs myDog)
        {
            return Task.Run(async () =>
            {
                try
                {
                    var thisDog = new apiDogs();
                    thisDog.objectId = myDog.objectId;
                    thisDog.DogId = myDog.DogId;
                    thisDog.Name = myDog.Name;
                    thisDog.Gender = myDog.Gender;
                    thisDog.Birthdate = myDog.Birthdate;
                    thisDog.PicPath = myDog.PicPath;
                    thisDog.RemoveAsOptionFromAllActivities = myDog.RemoveAsOptionFromAllActivities;
                    thisDog.EnableForAllActivitiesByDefault = myDog.EnableForAllActivitiesByDefault;
                    thisDog.PrimaryBreed = myDog.PrimaryBreed;
                    thisDog.SecondaryBreed = myDog.SecondaryBreed;
                    thisDog.PureBreed = myDog.PureBreed;
                    thisDog.OwnerEmail = myDog.OwnerEmail;
                    thisDog.DogUUID = myDog.DogUUID;
                    thisDog.CreatedAt = myDog.TimeStamp;
                    thisDog.DeletedTimeStamp = Convert.ToDateTime(myDog.DeletedTimeStamp);

                    await InitializeIfNeeded();

                    return await WfadClient.UpdateDog(thisDog, AuthKey);
                }
                catch(Exception e)
                {
                    return e.ToString();
                }
            });

        }
        /// <summary>
        /// Returns the logged-in user from the client, or null when initialization or the login
        /// throws.
        /// </summary>
        public Task<MelveTia.apiUsers> LogInUser(string email)
        {
            return Task.Run(async () =>
            {
                try
                {
                    await InitializeIfNeeded();
                    var loggedInUser = await WfadClient.LogInUser(email, AuthKey);
                    return loggedInUser;
                }
                catch
                {
                    return null;
                }
            });
        }

        /// <summary>
        /// Synchronous and key-free. Any error from the client is swallowed.
        /// </summary>
        public void LogOutUser()
        {
            try
            {
                WfadClient.LogOutUser();
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Maps breed names into Breeds models. Any failure returns null, and an empty result gives
        /// an empty list.
        /// </summary>
        public Task<List<Breeds>> GetBreeds()
        {
            return Task.Run(async () =>
            {
                try
                {
                    await InitializeIfNeeded();
                    var returnedBreeds = await WfadClient.GetBreeds(AuthKey);
                    var breeds = from thisBreed in returnedBreeds
                                  select new Breeds
                                  {
                                      BreedName = thisBreed.BreedName
                                  };

                    return breeds.ToList();
                }
                catch
                {
                }

                return null;
            });
        }

        /// <summary>
        /// Returns null when the fetch fails or the client returns null, since ToSponsor throws on
        /// null.
        /// </summary>
        public Task<Sponsor> GetSponsorByID(string uniqueID)
        {
            return Task.Run(async () =>
            {
                try
                {
                    await InitializeIfNeeded();
                    var returnSponsor = await WfadClient.GetSponsorByID(uniqueID, AuthKey);
                    return ToSponsor(returnSponsor);
                }
                catch
                {
                }

                return null;
            });
        }
        /// <summary>
        /// Logs in only when the cached user has no objectId. The result is read back from
        /// CurrentUser rather than from the login's return value, and blank becomes null. If
        /// CurrentUser is null, reading objectId throws and the method returns null.
        /// </summary>
        public Task<string> GetUserObjectID(string UserEmail)
        {
            return Task.Run(async () =>
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(WfadClient.CurrentUser.objectId))
                    {
                        await InitializeIfNeeded();
                        var loggedInUser = await WfadClient.LogInUser(UserEmail, AuthKey);
                    }

                    return string.IsNullOrWhiteSpace(WfadClient.CurrentUser.objectId) ? null : WfadClient.CurrentUser.objectId;
                }
                catch
                {
                    return null;
                }
            });
        }
        /// <summary>
        /// Saves a new user with emailVerified set to "false", logs that user in through this
        /// service's LogInUser (which swallows its own errors), and then starts the background
        /// device-info capture. It returns the client's save reply, or "ADD USER EXCEPTION: "
        /// followed by the message if a step throws.
        /// </summary>
        public Task<string> CreateNewUser ( string userId, string username, string email, string firstname, string lastname, DateTime timeStamp)
        {
            return Task.Run(async () =>
            {
                string InsertResult = "";
                try
                {
                    var user = new apiUsers();
                    user.FirstName = firstname;
                    user.LastName = lastname;
                    user.UserId = userId;
                    user.email = username;
                    user.username = username;
                    user.emailVerified = "false";
                    user.CreatedAt = timeStamp;

                    if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
                    {
                        user.IOS_Version = _goToSettingsService.GetOSVersion();
                        user.iPhone = _goToSettingsService.GetPhone();
                    }
                    else if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
                    {
                        user.Android_Version = _goToSettingsService.GetOSVersion();
                        user.Phone = _goToSettingsService.GetPhone();
                    }
                    user.WFAD_Version = _goToSettingsService.GetWFADVersion();

                    await InitializeIfNeeded();
                    InsertResult = await WfadClient.SaveUser(user, AuthKey);

                    // Awaited so that CurrentUser is set before the device capture thread reads
                    // its email and objectId.
                    await LogInUser(username);

                    // Not awaited; it starts a thread and returns at once, so this method's result
                    // does not wait for the device record.
                    CaptureDeviceInfo();
                }
                catch (Exception e)
                {
                    InsertResult = "ADD USER EXCEPTION: " + e.Message;
                }

                return InsertResult;
            });
        }
        /// <summary>
        /// Changes the client's CurrentUser object in place and sends it as an update. The objectId
        /// argument is used only when the cached user has none. It returns the client's boolean
        /// reply, or false on any exception, including a null CurrentUser.
        /// </summary>
        public Task<bool> UpdateUser ( string objectId, string userId, string username, string email, string firstname, string lastname, string shelter, string shelterState, string shelterObjectId, string shelterUniqueId, TimeSpan? notificationTime, double? lastKnownLatitude, double? lastKnownLongitude, string workoutState, string workoutObjectId, DateTime workoutCreatedAt, DateTime timeStamp, string pushDeviceToken, string dailyGoalMiles, bool confirmEmail=false)
        {
            return Task.Run(async () =>
            {
                bool UpdateResult = false;
                try
                {
                    var thisUser = WfadClient.CurrentUser;
                    if (string.IsNullOrWhiteSpace (thisUser.objectId))
                    {
                        thisUser.objectId = objectId;
                    }
                    thisUser.UserId = userId;
                    thisUser.username = username;
                    thisUser.email = email;
                    thisUser.FirstName = firstname;
                    thisUser.LastName = lastname;
                    thisUser.ShelterName = shelter;
                    thisUser.ShelterState = shelterState;
                    thisUser.ShelterObjectId = shelterObjectId;
                    thisUser.ShelterUniqueId = shelterUniqueId;
                    // The time of day is carried on a fixed base date. For example, a TimeSpan of
                    // 07:30 yields that date at 07:30, and no value yields its midnight.
                    thisUser.NotificationDate = notificationTime.HasValue ? new DateTime (2019,1,1).Add(notificationTime.Value) : new DateTime(2019, 1, 1);
                    // A null latitude or longitude becomes an empty string, because ToString on an
                    // empty nullable returns "".
                    thisUser.LastKnownLat = lastKnownLatitude.ToString();
                    thisUser.LastKnownLong = lastKnownLongitude.ToString();
                    thisUser.WorkoutState = workoutState;
                    thisUser.WorkoutObjectId = workoutObjectId;
                    thisUser.WorkoutCreatedAt = workoutCreatedAt;
                    thisUser.CreatedAt = timeStamp;
                    thisUser.DeviceToken = pushDeviceToken;
                    thisUser.WeeklyWalkingGoal = dailyGoalMiles;

                    if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
                    {
                        thisUser.IOS_Version = _goToSettingsService.GetOSVersion();
                        thisUser.iPhone = _goToSettingsService.GetPhone();
                    }
                    else if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
                    {
                        thisUser.Android_Version = _goToSettingsService.GetOSVersion();
                        thisUser.Phone = _goToSettingsService.GetPhone();
                    }
                    thisUser.WFAD_Version = _goToSettingsService.GetWFADVersion();

                    await InitializeIfNeeded();

                    // Passing confirmEmail as true marks the email unverified, so a new
                    // confirmation is required. The default, false, marks it verified.
                    if (confirmEmail)
                    {
                        thisUser.emailVerified = "false";
                    }
                    else
                    {
                        thisUser.emailVerified = "true";
                    }
                    UpdateResult = await WfadClient.UpdateUser(thisUser, AuthKey);
                }
                catch (Exception e)
                {
                }

                return UpdateResult;
            });
        }

        /// <summary>
        /// Fetches the address from the client and also writes it into deviceInfo when one is
        /// passed. It returns null on failure, and in that case deviceInfo is left unchanged.
        /// </summary>
        public Task<string> GetIPAddress(MelveTia.apiDeviceInfo deviceInfo)
        {
            return Task.Run(async () =>
            {
                string ipAddress = null;
                try
                {
                    await InitializeIfNeeded();
                    ipAddress = await WfadClient.GetIP(AuthKey);
                    if (deviceInfo !=null)
                    {
                        deviceInfo.IPAddress = ipAddress;
                    }
                }
                catch(Exception e)
                {
                }
                return ipAddress;
            });
        }

        /// <summary>
        /// Reads the advertising identifier (Item1) and the limit-tracking flag (Item2) from the
        /// platform service, with no auth key needed. Both are written into deviceInfo when one is
        /// given. It returns Item1, or an empty string on any failure.
        /// </summary>
        public Task<string> IdentifierForAdvertising(MelveTia.apiDeviceInfo deviceInfo)
        {
            return Task.Run(async () =>
            {
                try
                {
                    var returnValue = await _goToSettingsService.IdentifierForAdvertising();
                    if (deviceInfo != null)
                    {
                        deviceInfo.AdvertisingIdClient = returnValue.Item1;
                        deviceInfo.IsLimitAdTrackingEnabled = returnValue.Item2;
                    }

                    return returnValue.Item1;
                }
                catch
                {
                }
                return "";
            });
        }

        /// <summary>
        /// Static, so the last captured device info is shared by all instances. doCaptureDeviceInfo
        /// compares against it to decide whether a new write is needed.
        /// </summary>
        static MelveTia.apiDeviceInfo lastCaptureDeviceInfo;

        /// <summary>
        /// async void, so callers cannot await it or see its errors, and all exceptions end inside
        /// it. It looks up existing records by email and saves deviceInfo as a new record when
        /// there are none. Otherwise it updates the first record found.
        /// </summary>
        async private void UpdateCaptureDeviceInfoIfNeeded(MelveTia.apiDeviceInfo deviceInfo)
        {
            List<apiDeviceInfo> allDeviceInfoRecords = null;
            try
            {
                try
                {
                    await InitializeIfNeeded();
                    allDeviceInfoRecords = await WfadClient.GetDeviceInfoByEmail(deviceInfo.Email, AuthKey);
                }
                catch
                {
                }

                // When the lookup above failed, the list is still null, so this check throws and
                // the outer catch ends the method without writing anything.
                if (!allDeviceInfoRecords.Any())
                {
                    await InitializeIfNeeded();
                    await WfadClient.SaveDeviceInfo(deviceInfo, AuthKey);
                    return;
                }

                var oldRecord = allDeviceInfoRecords.FirstOrDefault();
                oldRecord.Email = deviceInfo.Email;
                oldRecord.user = deviceInfo.user;
                // A blank new IP keeps the stored one, while the advertising fields below are
                // always overwritten.
                if(!string.IsNullOrWhiteSpace(deviceInfo.IPAddress))
                {
                    oldRecord.IPAddress = deviceInfo.IPAddress;
                }
                oldRecord.AdvertisingIdClient = deviceInfo.AdvertisingIdClient;
                oldRecord.IsLimitAdTrackingEnabled = deviceInfo.IsLimitAdTrackingEnabled;

                await InitializeIfNeeded();
                await WfadClient.SaveDeviceInfo(oldRecord, AuthKey);

                return;
            }
            catch (Exception doUpdateCaptureInfoException)
            {
            }
        }
        /// <summary>
        /// Runs on the thread started by CaptureDeviceInfo. It fills a fresh record with the
        /// advertising id and then the IP, adds the current user's email and objectId, and asks for
        /// a write only on the first capture or when the email, advertising id or IP differ from
        /// the last capture.
        /// </summary>
        async private void doCaptureDeviceInfo ()
        {
            apiDeviceInfo deviceInfo = new apiDeviceInfo();
            // Both helpers write straight into deviceInfo. They are awaited in turn so that both
            // fields are set before the comparison below.
            await IdentifierForAdvertising(deviceInfo);
            await GetIPAddress(deviceInfo);

            lock (myLock)
            {
                try
                {
                    var currentUser = WfadClient.CurrentUser;
                    // With no current user, Email and user stay unset, and the record is still
                    // compared and possibly written.
                    if (currentUser != null)
                    {
                        deviceInfo.Email = currentUser.email;
                        deviceInfo.user = currentUser.objectId;
                    }

                    // are the entries different than the last one we wrote?
                    if (lastCaptureDeviceInfo == null)
                    {
                        // The first capture in the process always attempts a write.
                        UpdateCaptureDeviceInfoIfNeeded(deviceInfo);
                    }
                    else
                    {
                        var ThisEmail = deviceInfo.Email;
                        var ThisAdvertisingIdClient = deviceInfo.AdvertisingIdClient;
                        var ThisIPAddress = deviceInfo.IPAddress;

                        var PreviousEmail = lastCaptureDeviceInfo.Email;
                        var PreviousAdvertisingIdClient = lastCaptureDeviceInfo.AdvertisingIdClient;
                        var PreviousIPAddress = lastCaptureDeviceInfo.IPAddress;



                        // Strings are compared by value. For example, the same email and
                        // advertising id with a new IP still triggers a write.
                        if ((ThisEmail != PreviousEmail) || (ThisAdvertisingIdClient != PreviousAdvertisingIdClient) || (ThisIPAddress != PreviousIPAddress))
                        {
                            // Not awaited, so the lock is released while the write is still
                            // running.
                            UpdateCaptureDeviceInfoIfNeeded(deviceInfo);
                        }
                    }

                    // Recorded whether or not a write happened or succeeded, so the next capture
                    // compares against these values.
                    lastCaptureDeviceInfo = deviceInfo;

                }
                catch (Exception e1)
                {
                }

            }
        }

        /// <summary>
        /// Serializes the compare-and-record step for captures that share this instance.
        /// </summary>
        private object myLock = new object();

        /// <summary>
        /// Starts a dedicated thread and returns at once, so the caller gets no completion signal
        /// and no errors. Because doCaptureDeviceInfo is async void, the thread ends at its first
        /// await and the rest continues on pool threads.
        /// </summary>
        public void CaptureDeviceInfo()
        {
            Thread CaptureDeviceInfo = new Thread(doCaptureDeviceInfo);
            CaptureDeviceInfo.Start();
        }

        /// <summary>
        /// From here to the end, each method only initializes and forwards to the client. None of
        /// them catch errors, so a failure faults the returned task.
        /// </summary>
        public Task<apiEmailValidation> ValidateEmail (string userEmail)
        {
            return Task.Run(async () =>
            {
                await InitializeIfNeeded();
                return await WfadClient.ValidateEmail(userEmail, AuthKey);
            });
        }

        /// <summary>
        /// Page size and page number are passed through unchecked, so their range and whether pages
        /// start at zero or one are left to the client.
        /// </summary>
        public Task<List<MelveTia.apiWorkoutHistory>> GetMultipleWorkoutHistory (string UserObjectId, int PageSize, int PageNumber)
        {
            return Task.Run(async () =>
            {
                await InitializeIfNeeded();
                return await WfadClient.GetMultipleWorkoutHistory(UserObjectId, PageSize, PageNumber, AuthKey);
            });
        }


        public Task<apiUserPointsAndLevel> GetPointsAndLevelForUser (string UserObjectId)
        {
            return Task.Run(async () =>
            {
                await InitializeIfNeeded();
                return await WfadClient.GetPointsAndLevelForUser(UserObjectId, AuthKey);
            });
        }

        public Task<apiUserStatistics> GetUserStatistics(string UserObjectId)
        {
            return Task.Run(async () =>
            {
                await InitializeIfNeeded();
                return await WfadClient.GetUserStatistics(UserObjectId, AuthKey);
            });
        }

        /// <summary>
        /// The same paging arguments as GetMultipleWorkoutHistory apply, scoped by the given user
        /// object id.
        /// </summary>
        public Task<List<apiUserPointsAndLevel>> GetPointsAndLevelsForShelter(string UserObjectId, int PageSize, int PageNumber)
        {
            return Task.Run(async () =>
            {
                await InitializeIfNeeded();
                return await WfadClient.GetPointsAndLevelsForShelter(UserObjectId, PageSize, PageNumber, AuthKey);
            });
        }

        public Task<List<apiUserPointsAndLevel>> GetPointsAndLevelsForAllUsers(int PageSize, int PageNumber)
        {
            return Task.Run(async () =>
            {
                await InitializeIfNeeded();
                return await WfadClient.GetPointsAndLevelsForAllUsers(PageSize, PageNumber, AuthKey);
            });
        }

        /// <summary>
        /// Overload without a shelter. The one below passes a shelter object id to narrow the
        /// count.
        /// </summary>
        public Task<int> GetActiveWalkers()
        {
            return Task.Run(async () =>
            {
                await InitializeIfNeeded();
                return await WfadClient.GetActiveWalkers(AuthKey);
            });
        }

        public Task<int> GetActiveWalkers(string shelterObjectId)
        {
            return Task.Run(async () =>
            {
                await InitializeIfNeeded();
                return await WfadClient.GetActiveWalkers(shelterObjectId, AuthKey);
            });
        }

        /// <summary>
        /// Requests 10 donation cards unless the caller passes another page size.
        /// </summary>
        public Task<List<apiDonationCards>> GetDonationCards(int PageSize = 10)
        {
            return Task.Run(async () =>
            {
                await InitializeIfNeeded();
                return await WfadClient.GetDonationCards(PageSize, AuthKey);
            });
        }

        public Task<apiDonationCardText> GetDonationCardText()
        {
            return Task.Run(async () =>
            {
                await InitializeIfNeeded();
                return await WfadClient.GetDonationCardText(AuthKey);
            });
        }
    }
}
