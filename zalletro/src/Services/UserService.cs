/*
 * Keeps the app's single active user profile in a local SQLite table and in step with a remote
 * account service. It also caches server data (points and levels, statistics, leaderboards,
 * active-walker counts, donation cards) in local tables. The constructor creates the tables and
 * loads the row whose ActiveInd is 'Y'; that row, held in _storedPeople, and the two status fields
 * drive enrollment, confirmation and login. Remote calls write back through SaveLocalUser, which
 * recomputes the local status, and status changes go out through the messenger. Each fetch method
 * calls the server only when there is a network connection and a stored objectId, caches the
 * result, and usually falls back to the cached read when the call fails or returns nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using zalletro.Messages;
using zalletro.Models;
using MelveTia;
using System.IO;

namespace zalletro.Services
{
	/// <summary>
	/// Every database connection opened in this class is created and used while holding the lock
	/// object from the connection service, and each connection is disposed as soon as its operation
	/// ends.
	/// </summary>
	public class UserService : IUserService
	{
		/// <summary>
		/// Supplies both the per-operation connections and the shared lock object that guards them.
		/// </summary>
		private readonly IWFADSQLiteConnectionService _service;
		private readonly IMessenger _messenger;
		private readonly IHashService _hashService;
		private readonly IDataBaseService _databaseService;
		private readonly IGPSReallyAvailableService _gpsReallyAvailableService;
		/// <summary>
		/// The active user held in memory, and the same object that callers of GetUser receive;
		/// null means no local user exists, which SaveLocalUser reads to choose Insert over Update.
		/// </summary>
		private People _storedPeople;

		/// <summary>
		/// Derived from _storedPeople.emailConfirmed: "YES" gives Confirmed, any other value gives
		/// NoConfirmedEmail, and no stored row gives DoesNotExist.
		/// </summary>
		private UserStatus _localUserStatus;
		/// <summary>
		/// Starts as Unknown, the first enum member, until LoadRemoteUser or a confirmation sets
		/// it; ReSendConfirmationEmail calls LoadRemoteUser first whenever it is still Unknown.
		/// </summary>
		private UserStatus _remoteUserStatus;

		/// <summary>
		/// Primary key under which the all-shelters active-walker count is stored in the
		/// ActiveWalkers table, beside rows keyed by real shelter object ids.
		/// </summary>
		private string GetActiveWalkersIdString = "ALL";

		/// <summary>
		/// Resolves collaborators from DependencyService, then prepares the tables and loads the
		/// held user, so _storedPeople and _localUserStatus are set before any other member runs;
		/// _service is used at once, so it must be resolvable when this is created.
		/// </summary>
		public UserService()
		{
			_service = DependencyService.Get<IWFADSQLiteConnectionService>();
			_messenger = DependencyService.Get<IMessenger>();
			_hashService = DependencyService.Get<IHashService>();
			_databaseService = DependencyService.Get<IDataBaseService>();
            _gpsReallyAvailableService = DependencyService.Get<IGPSReallyAvailableService>();

            lock (_service.GetLock())
            {
                using (var cnn = _service.Create())
                {
                    // Every table is created here, before the first query, so each later read and
                    // write in this class has its table.
                    cnn.CreateTable<People>();
                    cnn.CreateTable<CurrentUserPointAndLevel>();
                    cnn.CreateTable<CurrentUserStatistics>();

                    cnn.CreateTable<PointsAndLevelsForShelter>();
                    cnn.CreateTable<PointsAndLevelsForAllUser>();

                    cnn.CreateTable<ActiveWalkers>();
                    cnn.CreateTable<DonationCards>();
                    cnn.CreateTable<DonationCardText>();
                    

                    // Only rows flagged ActiveInd='Y' count as the current user; if several match,
                    // the first one returned is used.
                    var user = cnn.Query<People>("select * from People where ActiveInd='Y'");

                    if (user.Any())
                    {
                        _storedPeople = user.First();

                        // The confirmation flag is a string and only the exact value "YES" counts
                        // as confirmed, so "yes", "NO" or null all give NoConfirmedEmail.
                        if (_storedPeople.emailConfirmed == "YES")
                            _localUserStatus = UserStatus.Confirmed;
                        else
                            _localUserStatus = UserStatus.NoConfirmedEmail;
                    }
                    else
                    {
                        _storedPeople = null;
                        _localUserStatus = UserStatus.DoesNotExist;
                    }
                }
            }
        }

        

        /// <summary>
        /// Brings _remoteUserStatus up to date for a locally known user and pulls a changed
        /// objectId from the server. With no local user it only marks the remote status Unknown. An
        /// unconfirmed local user is checked against the server: a missing account gives
        /// DoesNotExist, a confirmed one promotes the address, saves the row and publishes the
        /// change, and an unconfirmed one gives NoConfirmedEmail.
        /// </summary>
        public async Task LoadRemoteUser()
        {
            if (_localUserStatus == UserStatus.DoesNotExist)
            {
                _remoteUserStatus = UserStatus.Unknown;
                return;
            }

            var objectID = await _databaseService.GetUserObjectID(GetUserName(_storedPeople));
            // A blank server answer never overwrites the stored objectId; only a different
            // non-blank id is saved.
            if (!string.IsNullOrWhiteSpace(objectID) && objectID != _storedPeople.objectId)
            {
                _storedPeople.objectId = objectID;
                SaveLocalUser(_storedPeople);
            }

            if (_localUserStatus == UserStatus.NoConfirmedEmail)
            {
                if (!await _databaseService.VerifyUserExists(GetUserName(_storedPeople)))
                {
                    _remoteUserStatus = UserStatus.DoesNotExist;
                }
                else
                {
                    if (await _databaseService.VerifyEmailConfirmation(GetUserName(_storedPeople)))
                    {
                        _storedPeople.emailConfirmed = "YES";
                        // The flag is set first; the three address fields then all take
                        // GetUserName's value, which is ConfirmedEmail when that is already filled
                        // and otherwise NonConfirmedEmail.
                        _storedPeople.ConfirmedEmail = GetUserName(_storedPeople);
                        _storedPeople.UserId = GetUserName(_storedPeople);
                        _storedPeople.Username = GetUserName(_storedPeople);
                        _localUserStatus = UserStatus.Confirmed;
                        _remoteUserStatus = UserStatus.Confirmed;
                        SaveLocalUser(_storedPeople);
                        ReportStatusChange();
                    }
                    else
                    {
                        _remoteUserStatus = UserStatus.NoConfirmedEmail;
                    }
                }
            }
            else if (_localUserStatus == UserStatus.Confirmed)
            {
                if (await _databaseService.VerifyEmailConfirmation(GetUserName(_storedPeople)))
                {
                    _remoteUserStatus = UserStatus.Confirmed;
                }
                else
                {
                    _remoteUserStatus = UserStatus.Confirmed;
                }
            }
        }

        /// <summary>
        /// Checks in order: no user or no usable address gives NewUser, a flag other than "YES"
        /// gives AwaitingEmailConfirmation, anything else EnrollmentComplete. It reads only the
        /// held user, not the status fields.
        /// </summary>
        public UserEnrollmentStatus IsUserEnrolled()
        {
            if (_storedPeople == null || string.IsNullOrWhiteSpace(GetUserName(_storedPeople)))
                return UserEnrollmentStatus.NewUser;
            else if (_storedPeople.emailConfirmed != "YES")
                return UserEnrollmentStatus.AwaitingEmailConfirmation;

            return UserEnrollmentStatus.EnrollmentComplete;
        }

        /// <summary>
        /// Public result of IsUserEnrolled; GetUserObjectID and LogInUser act only on
        /// EnrollmentComplete, and VerifyEmailConfirmation only on AwaitingEmailConfirmation.
        /// </summary>
        public enum UserEnrollmentStatus
        {
            NewUser,
            AwaitingEmailConfirmation,
            EnrollmentComplete
        }

        /// <summary>
        /// Shared by the local and remote status fields; the local field is never set to Unknown by
        /// this class, only the remote one.
        /// </summary>
        private enum UserStatus
        {
            Unknown,
            DoesNotExist,
            NoConfirmedEmail,
            Confirmed
        }

        /// <summary>
        /// Returns the held instance itself, so a caller that edits it changes the in-memory user
        /// before any save.
        /// </summary>
        public People GetUser()
            => _storedPeople;

        /// <summary>
        /// Writes locally first, so _storedPeople is the given object before SaveRemoteUser reads
        /// it; pass saveRemote false for a local-only change. The status message is published in
        /// both cases.
        /// </summary>
        public async Task SaveUser(People people, bool saveRemote = true)
        {
            SaveLocalUser(people);
            if (saveRemote)
                await SaveRemoteUser();

            ReportStatusChange();
        }

        /// <summary>
        /// Pushes the held user to the server. The address sent is NonConfirmedEmail when it is
        /// filled and ConfirmedEmail otherwise, and the last argument is true whenever the flag is
        /// not "YES". The result of UpdateUser is not checked here.
        /// </summary>
        private async Task SaveRemoteUser()
        {
            //present in database.
            await _databaseService.UpdateUser(
               _storedPeople.objectId,
               _storedPeople.UserId,
               _storedPeople.Username,
               string.IsNullOrWhiteSpace(_storedPeople.NonConfirmedEmail) ? _storedPeople.ConfirmedEmail : _storedPeople.NonConfirmedEmail,
               _storedPeople.FirstName,
               _storedPeople.LastName,
               _storedPeople.Shelter,
               _storedPeople.ShelterState,
               _storedPeople.ShelterObjectId,
               _storedPeople.ShelterUniqueId,
               _storedPeople.NotificationTime,
               _storedPeople.LastKnownLatitude,
               _storedPeople.LastKnownLongitude,
               _storedPeople.WorkoutState,
               _storedPeople.WorkoutObjectId,
               _storedPeople.WorkoutCreatedAt,
               _storedPeople.TimeStamp,
               _storedPeople.PushDeviceToken,
               _storedPeople.GoalMiles,
               _storedPeople.emailConfirmed != "YES");
        }

        /// <summary>
        /// Persists people and makes it the held user. Update is chosen whenever a user was already
        /// held, so only the first save inserts; the local status is then recomputed from the saved
        /// object's flag.
        /// </summary>
        private void SaveLocalUser(People people)
        {
            lock (_service.GetLock())
            {
                using (var cnn = _service.Create())
                {
                    if (_storedPeople != null)
                        cnn.Update(people);
                    else
                        cnn.Insert(people);
                }
            }
            _storedPeople = people;
            if (_storedPeople.emailConfirmed == "YES")
                _localUserStatus = UserStatus.Confirmed;
            else
                _localUserStatus = UserStatus.NoConfirmedEmail;
        }



        /// <summary>
        /// Registers or re-links an account for the entered address. If the server already knows
        /// the address, server fields are copied onto user, the account is set to await
        /// confirmation, the server is updated and, only if that succeeds, the user is saved and a
        /// confirmation email is forced. Otherwise a new account is created and saved only on a
        /// success reply.
        /// </summary>
        public async Task Enroll(People user)
        {

            var remoteUser = await _databaseService.LogInUser(GetUserName(user));

            // An existing account is recognised by a non-null login result that carries a
            // non-blank objectId.
            if (remoteUser != null && !string.IsNullOrWhiteSpace(remoteUser.objectId))
            {
                //remote user exists.

                //make sure local user data and remote user data match
                user.UserId = remoteUser.UserId;
                user.objectId = remoteUser.objectId;
                // Only the time-of-day part of the server's notification date is kept.
                user.NotificationTime = remoteUser.NotificationDate.TimeOfDay;
                user.GoalMiles = remoteUser.WeeklyWalkingGoal;
                user.Shelter = remoteUser.ShelterName;
                user.ShelterState = remoteUser.ShelterState;
                user.ShelterObjectId = remoteUser.ShelterObjectId;
                user.ShelterUniqueId = remoteUser.ShelterUniqueId;
                user.WorkoutState = remoteUser.WorkoutState;
                user.WorkoutObjectId = remoteUser.WorkoutObjectId;
                user.WorkoutCreatedAt = remoteUser.WorkoutCreatedAt;
                user.Username = remoteUser.username;
                // Re-linking an existing account restarts confirmation: flag "NO", email marked as
                // sent and push token cleared, so the UpdateUser below passes true as its last
                // argument.
                user.emailValidationSent = "YES";
                user.emailConfirmed = "NO";
                user.PushDeviceToken = "";

                //update the server.
                if (await _databaseService.UpdateUser(
                    user.objectId,
                    user.UserId,
                    user.Username,
                    string.IsNullOrWhiteSpace(user.NonConfirmedEmail) ? user.ConfirmedEmail : user.NonConfirmedEmail,
                    user.FirstName,
                    user.LastName,
                    user.Shelter,
                    user.ShelterState,
                    user.ShelterObjectId,
                    user.ShelterUniqueId,
                    user.NotificationTime,
                    user.LastKnownLatitude,
                    user.LastKnownLongitude,
                    user.WorkoutState,
                    user.WorkoutObjectId,
                    user.WorkoutCreatedAt,
                    user.TimeStamp,
                    user.PushDeviceToken,
                    user.GoalMiles,
                    user.emailConfirmed != "YES"))
                {
                    // Saved before the resend because ReSendConfirmationEmail works on
                    // _storedPeople, not on user; with force true it moves any confirmed address
                    // back to NonConfirmedEmail and sends the email.
                    SaveLocalUser(user);
                    await ReSendConfirmationEmail(true);
                }
            }
            else
            {
                //create new remote user
                user.UserId = GetUserName(user);
                user.Username = GetUserName(user);

                var objectId = await _databaseService.CreateNewUser(user.UserId, GetUserName(user), user.NonConfirmedEmail, user.FirstName, user.LastName, user.TimeStamp);
                // The reply is split on '|'; it must contain "SUCCESS" and have at least two
                // parts, the first taken as the object id. For "X1|SUCCESS" the split gives "X1"
                // and "SUCCESS", so objectId becomes "X1". Any other reply leaves nothing saved
                // locally.
                var results = objectId.Split('|');
                if (objectId.Contains("SUCCESS") && results != null && results.Length >= 2)
                {
                    user.objectId = results[0];
                    user.emailValidationSent = "YES";
                    SaveLocalUser(user);
                }
            }
        }

        /// <summary>
        /// Each status change is published as a UserStatusChangedMessage built with this service.
        /// </summary>
        private void ReportStatusChange()
        {
            _messenger.Publish<UserStatusChangedMessage>(new UserStatusChangedMessage(this));
        }

        /// <summary>
        /// ConfirmedEmail wins whenever it holds non-whitespace text; otherwise NonConfirmedEmail
        /// is returned as it is, even when null or blank.
        /// </summary>
        public static string GetUserName(People user)
        {
            //if we have a confirmed email we'll go with it.
            if (!string.IsNullOrWhiteSpace(user.ConfirmedEmail))
                return user.ConfirmedEmail;
            else //otherwise just go with what we are trying.
                return user.NonConfirmedEmail;
        }

        private string CreateUserPassword(People user)
        {
            return CreatePassword(GetUserName(user));
        }

        private string CreatePassword(string passwordSeedData)
        {
            if (!string.IsNullOrWhiteSpace(passwordSeedData) && passwordSeedData.IndexOf("@") > 0)
            {
                string localPart = passwordSeedData.Substring(0, passwordSeedData.IndexOf("@"));//don't use the email host piece.

                string Ascii = "";
                string userEmailRaw;

                foreach (char chInput in localPart)
                {
                    Ascii += Convert.ToInt32(chInput).ToString();
                }

                userEmailRaw = passwordSeedData + Ascii;

                return _hashService.HashSHA1(userEmailRaw);
            }
            else
                return " ";
        }

        /// <summary>
        /// Sends a confirmation email. Without force it runs only while the local user is
        /// unconfirmed. With force the held user is reset to unconfirmed and saved, and both
        /// statuses become NoConfirmedEmail, which makes the send at the end happen.
        /// </summary>
        private async Task ReSendConfirmationEmail(bool force)
        {
            if (!force && _localUserStatus != UserStatus.NoConfirmedEmail)
                return;


            //if there is no remote status load it.
            if (_remoteUserStatus == UserStatus.Unknown)
                await LoadRemoteUser();

            //make sure local is right if we are forcing a change.
            if (force)
            {
                // A forced resend resets the flag even for a user the server had already
                // confirmed.
                _storedPeople.emailConfirmed = "NO";
                if (_localUserStatus == UserStatus.Confirmed)
                {
                    // Moving the address keeps GetUserName returning it after ConfirmedEmail is
                    // cleared.
                    _storedPeople.NonConfirmedEmail = _storedPeople.ConfirmedEmail;
                    _storedPeople.ConfirmedEmail = "";
                }

                _localUserStatus = UserStatus.NoConfirmedEmail;
                _remoteUserStatus = UserStatus.NoConfirmedEmail;
                SaveLocalUser(_storedPeople);
            }

            //if remote status still doesn't work and we've shifted the local status change remote status
            if (_remoteUserStatus == UserStatus.NoConfirmedEmail)
            {
                // Sends the stored Username together with the current address from GetUserName.
                await _databaseService.ReSendConfirmationEmail(_storedPeople.Username, GetUserName( _storedPeople));
            }
        }

        /// <summary>
        /// Asks the server whether the pending address is confirmed. A user not awaiting
        /// confirmation only gets the status republished. On a positive answer the address is
        /// promoted into ConfirmedEmail, UserId and Username, both statuses become Confirmed, and
        /// the row is saved before the message goes out; a negative answer changes nothing.
        /// </summary>
        public async Task VerifyEmailConfirmation()
        {
            if (IsUserEnrolled() != UserEnrollmentStatus.AwaitingEmailConfirmation)
            {
                ReportStatusChange();
                return;
            }

            if (await _databaseService.VerifyEmailConfirmation(GetUserName(_storedPeople)))
            {
                _storedPeople.emailConfirmed = "YES";
                _storedPeople.ConfirmedEmail = GetUserName(_storedPeople);
                _storedPeople.UserId = GetUserName(_storedPeople);
                _storedPeople.Username = GetUserName(_storedPeople);
                _localUserStatus = UserStatus.Confirmed;
                _remoteUserStatus = UserStatus.Confirmed;
                SaveLocalUser(_storedPeople);
                ReportStatusChange();
            }
        }

        /// <summary>
        /// Asks the server on each call instead of returning the stored objectId; users without
        /// complete enrollment get an empty string.
        /// </summary>
        public async Task<string> GetUserObjectID()
        {
            if (this.IsUserEnrolled() == UserEnrollmentStatus.EnrollmentComplete)
                return await _databaseService.GetUserObjectID(GetUserName(_storedPeople));

            return "";
        }

        /// <summary>
        /// Does nothing until enrollment is complete. With force false the server login is skipped
        /// while WfadClient.CurrentUser already has an objectId. A returned account whose UserId or
        /// objectId differs from the held user is copied in and saved; a null result changes
        /// nothing.
        /// </summary>
        public async Task LogInUser(bool force = true)
        {
            //if we are enrolled
            if (this.IsUserEnrolled() == UserEnrollmentStatus.EnrollmentComplete)
            {
                //if we are forcing the login or the current user is not logged in reset it.
                if (force || WfadClient.CurrentUser == null || string.IsNullOrWhiteSpace(WfadClient.CurrentUser.objectId))
                {
                            // Logs in with the current address from GetUserName; the returned
                            // account carries the server's UserId and objectId.
                            var user = await _databaseService.LogInUser(GetUserName(_storedPeople));
                            if (user != null)
                            {
                                if (_storedPeople != null && (_storedPeople.UserId != user.UserId || _storedPeople.objectId != user.objectId))
                                {
                                    _storedPeople.UserId = user.UserId;
                                    _storedPeople.objectId = user.objectId;
                                    SaveLocalUser(_storedPeople);
                                }

                        }
                }
            }
        }

        /// <summary>
        /// Marks the held address as unconfirmed in memory only; nothing is saved. Setting the
        /// remote status to Unknown makes the next ReSendConfirmationEmail call LoadRemoteUser
        /// first.
        /// </summary>
        public void EmailChanged()
        {
            _localUserStatus = UserStatus.NoConfirmedEmail;
            _remoteUserStatus = UserStatus.Unknown;
            ReportStatusChange();
        }

        /// <summary>
        /// Moves the account to people.NonConfirmedEmail when no account already answers for that
        /// address. On a successful server update the change is saved locally and true is returned.
        /// If the address is taken, or the update returns false, control reaches the reload below
        /// and false is returned.
        /// </summary>
        public async Task<bool> ChangeUserEmail(People people)
        {
            //do they have registered email.
            if (string.IsNullOrWhiteSpace((await _databaseService.LogInUser(people.NonConfirmedEmail))?.objectId))
            {

                //now change the email address
                if (await _databaseService.UpdateUser(
                               people.objectId,
                               people.UserId,
                               people.Username,
                               people.NonConfirmedEmail,
                               people.FirstName,
                               people.LastName,
                               people.Shelter,
                               people.ShelterState,
                               people.ShelterObjectId,
                               people.ShelterUniqueId,
                               people.NotificationTime,
                               people.LastKnownLatitude,
                               people.LastKnownLongitude,
                               people.WorkoutState,
                               people.WorkoutObjectId,
                               people.WorkoutCreatedAt,
                               people.TimeStamp,
                               people.PushDeviceToken,
                               people.GoalMiles,
                               people.emailConfirmed != "YES"))
                {
                    //update local
                    people.emailValidationSent = "YES";
                    // SaveLocalUser also recomputes the local status from people.emailConfirmed.
                    this.SaveLocalUser(people);
                    return true;
                }
            }
            // The check keeps the account it finds as WfadClient's current user: the user's own is logged in again.
            else await _databaseService.LogInUser(people.objectId);
            // The caller has already written the refused address into the held user; the stored row, never written, is read back.
            lock (_service.GetLock())
            {
                // Same active-row query as the constructor, so the held user matches what was last
                // saved.
                using (var cnn = _service.Create())
                    _storedPeople = cnn.Query<People>("select * from People where ActiveInd='Y'").First();
            }
            return false;
        }

        /// <summary>
        /// Reads the single cached row, or null when the table is empty; the read runs
        /// synchronously and is wrapped in a completed task.
        /// </summary>
        public Task<CurrentUserPointAndLevel> GetCachePointsAndLevelForUser()
        {
            lock (_service.GetLock())
            {
                using (var cnn = _service.Create())
                {
                    return Task.FromResult(cnn.Table<CurrentUserPointAndLevel>().FirstOrDefault());                    
                }
            }
        }

        /// <summary>
        /// Get the CurrentUser's Points and Level from the webservice and store the data in a local table
        /// Return the data to the caller
        /// If the webservice fails, fall back to retrieving the last dataset from the local table
        /// </summary>
        public async Task<CurrentUserPointAndLevel> GetPointsAndLevelForUser()
        {
            try
            {
                // Guard shared by all fetch methods: network present, a held user and a stored
                // objectId. Failing it reaches the throw below and so the cache.
                if (_gpsReallyAvailableService.HasNetworkConnection() && (_storedPeople != null) && (!string.IsNullOrWhiteSpace(_storedPeople.objectId)))
                {
                    var usrPointsandLvl = await _databaseService.GetPointsAndLevelForUser(_storedPeople.objectId);

                    if (usrPointsandLvl != null)
                    {
                        var cupLvl = new CurrentUserPointAndLevel
                        {
                            UserObjectId = usrPointsandLvl.UserObjectId,
                            FirstName = usrPointsandLvl.FirstName,
                            DogName = usrPointsandLvl.DogName,
                            ShelterName = usrPointsandLvl.ShelterName,
                            TotalPoints = usrPointsandLvl.TotalPoints,
                            PointsTowardsNextLevel = usrPointsandLvl.PointsTowardsNextLevel,
                            PointsNeededForNextLevel = usrPointsandLvl.PointsNeededForNextLevel,
                            CurrentLevel = usrPointsandLvl.CurrentLevel,
                            ActiveWalker = usrPointsandLvl.ActiveWalker
                        };

                        lock (_service.GetLock())
                        {
                            using (var cnn = _service.Create())
                            {
                                // The table keeps one row: the old row is deleted before the fresh
                                // one is inserted.
                                cnn.DeleteAll<CurrentUserPointAndLevel>();
                                cnn.Insert(cupLvl);
                            }
                        }

                        return cupLvl;
                    }
                }

                // The empty exception only routes control to the catch; server errors and a null
                // answer take the same path to the cached row.
                throw new Exception("");
            }
            catch (Exception)
            {
                return await GetCachePointsAndLevelForUser();
            }
        }

        /// <summary>
        /// Same pattern as the points cache: one row, or null when nothing has been cached.
        /// </summary>
        public Task<CurrentUserStatistics> GetCacheUserStatistics()
        {
            lock (_service.GetLock())
            {
                using (var cnn = _service.Create())
                {
                    return Task.FromResult(cnn.Table<CurrentUserStatistics>().FirstOrDefault());
                }
            }
        }

        /// <summary>
        /// Get the CurrentUser's Statistics from the webservice and store the data in a local table
        /// Return the data to the caller
        /// If the webservice fails, fall back to retrieving the last dataset from the local table
        /// </summary>
        /// <returns></returns>
        public async Task<CurrentUserStatistics> GetUserStatistics()
        {
            try
            {
                if (_gpsReallyAvailableService.HasNetworkConnection() && (_storedPeople != null) && (!string.IsNullOrWhiteSpace(_storedPeople.objectId)))
                {
                    var usrStats = await _databaseService.GetUserStatistics(_storedPeople.objectId);

                    if (usrStats != null)
                    {
                        var curStats = new CurrentUserStatistics()
                        {
                            TotalNumOfWorkouts = usrStats.TotalNumOfWorkouts,
                            TotalNumOfMiles = usrStats.TotalNumOfMiles,
                            TotalNumOfWorkoutMinutes = usrStats.TotalNumOfWorkoutMinutes
                        };

                        lock (_service.GetLock())
                        {
                            using (var cnn = _service.Create())
                            {
                                // Replaces the single cached statistics row.
                                cnn.DeleteAll<CurrentUserStatistics>();
                                cnn.Insert(curStats);
                            }
                        }

                        return curStats;
                    }
                }

                throw new Exception("");
            }
            catch (Exception)
            {
                return await GetCacheUserStatistics();
            }
        }
        /// <summary>
        /// Returns the whole cached shelter leaderboard whatever PageSize and PageNumber are, with
        /// true marking that it came from the local table.
        /// </summary>
        public Task<Tuple<List<PointsAndLevelsForShelter>, bool>> GetCachePointsAndLevelsForShelter(int PageSize, int PageNumber)
        {
            lock (_service.GetLock())
            {
                using (var cnn = _service.Create())
                {
                    bool fromDB = true;
                    return Task.FromResult(new Tuple<List<PointsAndLevelsForShelter>, bool>(cnn.Table<PointsAndLevelsForShelter>().ToList(), fromDB));
                }
            }
        }

        /// <summary>
        /// Fetches one page of the shelter leaderboard. Page 1 replaces the table and later pages
        /// are appended, so after pages 1 to 3 the cache holds all three. Page 1 with nothing
        /// fetched falls back to the cache; a later page with nothing fetched returns an empty list
        /// with false, while an exception on any page returns the whole cache.
        /// </summary>
        public async Task<Tuple<List<PointsAndLevelsForShelter>, bool>> GetPointsAndLevelsForShelter(int PageSize, int PageNumber)
        {
            bool fromDB = false;

            try
            {
                if (_gpsReallyAvailableService.HasNetworkConnection() && (_storedPeople != null) && (!string.IsNullOrWhiteSpace(_storedPeople.objectId)))
                {
                    // Scoped by the held user's objectId; the all-users variant sends no user id.
                    var usrPointsandLvl = await _databaseService.GetPointsAndLevelsForShelter(_storedPeople.objectId, PageSize, PageNumber);

                    if (usrPointsandLvl != null && usrPointsandLvl.Count > 0)
                    {
                        List<PointsAndLevelsForShelter> pointsAndLvlForShelter = new List<PointsAndLevelsForShelter>();

                        PointsAndLevelsForShelter cupLvl = null;

                        foreach (var userPoints in usrPointsandLvl)
                        {
                            cupLvl = new PointsAndLevelsForShelter
                            {
                                UserObjectId = userPoints.UserObjectId,
                                FirstName = userPoints.FirstName,
                                DogName = userPoints.DogName,
                                ShelterName = userPoints.ShelterName,
                                TotalPoints = userPoints.TotalPoints,
                                PointsTowardsNextLevel = userPoints.PointsTowardsNextLevel,
                                PointsNeededForNextLevel = userPoints.PointsNeededForNextLevel,
                                CurrentLevel = userPoints.CurrentLevel,
                                ActiveWalker = userPoints.ActiveWalker
                            };

                            pointsAndLvlForShelter.Add(cupLvl);
                        }

                        lock (_service.GetLock())
                        {
                            using (var cnn = _service.Create())
                            {
                                // Only the first page clears the cached rows, so a refresh that
                                // starts at page 1 drops stale entries.
                                if (PageNumber == 1)
                                {
                                    cnn.DeleteAll<PointsAndLevelsForShelter>();
                                }
                                cnn.InsertAll(pointsAndLvlForShelter, true);
                            }
                        }

                        fromDB = false;
                        return new Tuple<List<PointsAndLevelsForShelter>, bool>(pointsAndLvlForShelter, fromDB);
                    }
                }

                // Page 1 with nothing fetched throws to reach the cache; a later page with nothing
                // fetched ends the list with an empty page instead.
                if (PageNumber == 1)
                    throw new Exception("");

                return new Tuple<List<PointsAndLevelsForShelter>, bool>(new List<PointsAndLevelsForShelter>(), fromDB);                
            }
            catch (Exception)
            {
                return await GetCachePointsAndLevelsForShelter(PageSize, PageNumber);
            }
        }
        /// <summary>
        /// Returns the whole cached all-users table, ignoring the paging arguments, with true
        /// marking the local source.
        /// </summary>
        public Task<Tuple<List<PointsAndLevelsForAllUser>, bool>> GetCachePointsAndLevelsForAllUsers(int PageSize, int PageNumber)
        {
            lock (_service.GetLock())
            {
                using (var cnn = _service.Create())
                {
                    bool fromDB = true;
                    return Task.FromResult(new Tuple<List<PointsAndLevelsForAllUser>, bool>(cnn.Table<PointsAndLevelsForAllUser>().ToList(), fromDB));
                }
            }
        }

        /// <summary>
        /// Same paging and fallback rules as GetPointsAndLevelsForShelter, for the leaderboard over
        /// all users; the objectId only takes part in the guard here.
        /// </summary>
        public async Task<Tuple<List<PointsAndLevelsForAllUser>, bool>> GetPointsAndLevelsForAllUsers(int PageSize, int PageNumber)
        {
            bool fromDB = false;

            try
            {
                if (_gpsReallyAvailableService.HasNetworkConnection() && (_storedPeople != null) && (!string.IsNullOrWhiteSpace(_storedPeople.objectId)))
                {
                    var usrPointsandLvl = await _databaseService.GetPointsAndLevelsForAllUsers(PageSize, PageNumber);

                    if (usrPointsandLvl != null && usrPointsandLvl.Count > 0)
                    {
                        List<PointsAndLevelsForAllUser> pointsAndLvlForAllUsers = new List<PointsAndLevelsForAllUser>();

                        PointsAndLevelsForAllUser cupLvl = null;

                        foreach (var userPoints in usrPointsandLvl)
                        {
                            cupLvl = new PointsAndLevelsForAllUser
                            {
                                UserObjectId = userPoints.UserObjectId,
                                FirstName = userPoints.FirstName,
                                DogName = userPoints.DogName,
                                ShelterName = userPoints.ShelterName,
                                TotalPoints = userPoints.TotalPoints,
                                PointsTowardsNextLevel = userPoints.PointsTowardsNextLevel,
                                PointsNeededForNextLevel = userPoints.PointsNeededForNextLevel,
                                CurrentLevel = userPoints.CurrentLevel,
                                ActiveWalker = userPoints.ActiveWalker
                            };

                            pointsAndLvlForAllUsers.Add(cupLvl);
                        }

                        lock (_service.GetLock())
                        {
                            using (var cnn = _service.Create())
                            {
                                if (PageNumber == 1)
                                {
                                    cnn.DeleteAll<PointsAndLevelsForAllUser>();
                                }
                                
                                cnn.InsertAll(pointsAndLvlForAllUsers, true);
                            }
                        }

                        fromDB = false;
                        return new Tuple<List<PointsAndLevelsForAllUser>, bool>(pointsAndLvlForAllUsers, fromDB);
                    }
                }

                if (PageNumber == 1)
                    throw new Exception("");

                return new Tuple<List<PointsAndLevelsForAllUser>, bool>(new List<PointsAndLevelsForAllUser>(), fromDB);                
            }
            catch (Exception)
            {
                return await GetCachePointsAndLevelsForAllUsers(PageSize, PageNumber);
            }
        }

        /// <summary>
        /// Looks up the all-shelters count by the key in GetActiveWalkersIdString; any exception
        /// from the lookup is swallowed, so the item is null and the flag is still true.
        /// </summary>
        public Task<Tuple<ActiveWalkers, bool>> GetCacheActiveWalkers()
        {
            lock (_service.GetLock())
            {
                using (var cnn = _service.Create())
                {
                    bool fromDB = true;
                    ActiveWalkers aw = null;
                    try
                    {
                        aw = cnn.Get<ActiveWalkers>(GetActiveWalkersIdString);
                    }
                    catch
                    {
                        //if we don't find the active walker count
                    }
                    return Task.FromResult(new Tuple<ActiveWalkers, bool>(aw, fromDB));
                }
            }
        }
        /// <summary>
        /// Refreshes the all-shelters active-walker count. A count of zero or more is stored with
        /// InsertOrReplace under the fixed key, so one row per key is kept; a negative count, like
        /// a failure, falls back to the cached row.
        /// </summary>
        public async Task<Tuple<ActiveWalkers, bool>> GetActiveWalkers()
        {
            bool fromDB = false;

            try
            {
                if (_gpsReallyAvailableService.HasNetworkConnection() && (_storedPeople != null) && (!string.IsNullOrWhiteSpace(_storedPeople.objectId)))
                {
                    var activeWalkerCount = await _databaseService.GetActiveWalkers();

                    if (activeWalkerCount >= 0)
                    {
                        // ShelterObjectId serves as the row key; the fixed key marks the overall
                        // count.
                        var activeWalkers = new ActiveWalkers()
                        {
                            ShelterObjectId = GetActiveWalkersIdString,
                            Count = activeWalkerCount
                        };

                        lock (_service.GetLock())
                        {
                            using (var cnn = _service.Create())
                            {
                                cnn.InsertOrReplace(activeWalkers);
                            }
                        }

                        fromDB = false;
                        return new Tuple<ActiveWalkers, bool>(activeWalkers, fromDB);
                    }
                }

                throw new Exception("");
            }
            catch (Exception)
            {
                return await GetCacheActiveWalkers();
            }
        }

        /// <summary>
        /// Per-shelter cache read: the shelter object id is the row key, and any lookup exception
        /// gives a null item.
        /// </summary>
        public Task<Tuple<ActiveWalkers, bool>> GetCacheActiveWalkers(string shelterObjectId)
        {
            lock (_service.GetLock())
            {
                using (var cnn = _service.Create())
                {
                    bool fromDB = true;
                    ActiveWalkers aw = null;
                    try
                    {
                        aw = cnn.Get<ActiveWalkers>(shelterObjectId);
                    }
                    catch
                    {
                        //if we don't find the active walker count
                    }
                    return Task.FromResult(new Tuple<ActiveWalkers, bool>(aw, fromDB));
                }
            }
        }
        /// <summary>
        /// Per-shelter refresh with the same rules as the all-shelters version, storing the count
        /// under shelterObjectId so each shelter keeps its own row beside the fixed key.
        /// </summary>
        public async Task<Tuple<ActiveWalkers, bool>> GetActiveWalkers(string shelterObjectId)
        {
            bool fromDB = false;

            try
            {
                if (_gpsReallyAvailableService.HasNetworkConnection() && (_storedPeople != null) && (!string.IsNullOrWhiteSpace(_storedPeople.objectId)))
                {
                    var activeWalkerCount = await _databaseService.GetActiveWalkers(shelterObjectId);

                    if (activeWalkerCount >= 0)
                    {
                        var activeWalkers = new ActiveWalkers()
                        {
                            ShelterObjectId = shelterObjectId,
                            Count = activeWalkerCount
                        };

                        lock (_service.GetLock())
                        {
                            using (var cnn = _service.Create())
                            {
                                cnn.InsertOrReplace(activeWalkers);
                            }
                        }

                        fromDB = false;
                        return new Tuple<ActiveWalkers, bool>(activeWalkers, fromDB);
                    }                    
                }

                throw new Exception("");
            }
            catch (Exception)
            {
                return await GetCacheActiveWalkers(shelterObjectId);
            }
        }
        /// <summary>
        /// Returns every cached donation card; PageSize and loadMore are ignored here.
        /// </summary>
        public Task<Tuple<List<DonationCards>, bool>> GetCacheDonationCards(int PageSize = 10, bool loadMore = false)
        {
            lock (_service.GetLock())
            {
                using (var cnn = _service.Create())
                {
                    bool fromDB = true;
                    return Task.FromResult(new Tuple<List<DonationCards>, bool>(cnn.Table<DonationCards>().ToList(), fromDB));
                }
            }
        }

        /// <summary>
        /// Fetches PageSize cards. loadMore false replaces the cached cards and true appends to
        /// them. With nothing fetched, a fresh load falls back to the cache while a loadMore call
        /// returns an empty list with false; an exception always returns the cache.
        /// </summary>
        public async Task<Tuple<List<DonationCards>, bool>> GetDonationCards(int PageSize = 10, bool loadMore = false)
        {
            bool fromDB = false;

            try
            {
                if (_gpsReallyAvailableService.HasNetworkConnection() && (_storedPeople != null) && (!string.IsNullOrWhiteSpace(_storedPeople.objectId)))
                {
                    // Only PageSize goes to the server; loadMore affects just local storage and
                    // the empty-result path.
                    var lstDonationCards = await _databaseService.GetDonationCards(PageSize);

                    if (lstDonationCards != null && lstDonationCards.Count > 0)
                    {
                        List<DonationCards> donationCards = new List<DonationCards>();

                        DonationCards cupLvl = null;

                        foreach (var userPoints in lstDonationCards)
                        {
                            cupLvl = new DonationCards
                            {
                                UserObjectId = userPoints.UserObjectId,
                                FirstName = userPoints.FirstName,
                                ShelterName = userPoints.ShelterName,
                                ShelterCity = userPoints.ShelterCity,
                                ShelterState = userPoints.ShelterState
                            };

                            donationCards.Add(cupLvl);
                        }

                        lock (_service.GetLock())
                        {
                            using (var cnn = _service.Create())
                            {
                                if (!loadMore)
                                {
                                    cnn.DeleteAll<DonationCards>();
                                }

                                cnn.InsertAll(donationCards, true);
                            }
                        }

                        fromDB = false;
                        return new Tuple<List<DonationCards>, bool>(donationCards, fromDB);
                    }
                }

                if(!loadMore)
                    throw new Exception("");

                return new Tuple<List<DonationCards>, bool>(new List<DonationCards>(), fromDB);
                
            }
            catch (Exception)
            {
                return await GetCacheDonationCards(PageSize, loadMore);
            }
        }

        /// <summary>
        /// Single cached text row, or a null item when the table is empty.
        /// </summary>
        public Task<Tuple<DonationCardText, bool>> GetCacheDonationCardText()
        {
            lock (_service.GetLock())
            {
                using (var cnn = _service.Create())
                {
                    bool fromDB = true;                    
                    return Task.FromResult(new Tuple<DonationCardText, bool>(cnn.Table<DonationCardText>().FirstOrDefault(), fromDB));
                }
            }
        }

        /// <summary>
        /// Refreshes the donation card title and award text, keeping one cached row; a null answer
        /// or any failure returns the cached row instead.
        /// </summary>
        public async Task<Tuple<DonationCardText, bool>> GetDonationCardText()
        {
            bool fromDB = false;

            try
            {
                if (_gpsReallyAvailableService.HasNetworkConnection() && (_storedPeople != null) && (!string.IsNullOrWhiteSpace(_storedPeople.objectId)))
                {
                    var apiDonationText = await _databaseService.GetDonationCardText();
                    if (apiDonationText != null)
                    {
                        var donationText = new DonationCardText()
                        {
                            Title = apiDonationText.Title,
                            Award = apiDonationText.Award
                        };

                        lock (_service.GetLock())
                        {
                            using (var cnn = _service.Create())
                            {
                                cnn.DeleteAll<DonationCardText>();
                                cnn.Insert(donationText);
                            }
                        }

                        fromDB = false;
                        return new Tuple<DonationCardText, bool>(donationText, fromDB);
                    }
                }
                
                throw new Exception("");
            }
            catch (Exception)
            {
                return await GetCacheDonationCardText();
            }
        }
    }
}
