/*
 * Declares the remote data operations: saving a workout with its dogs, distance and map points;
 * creating and updating users; saving, updating and deleting dogs; and looking up shelters,
 * states, breeds and sponsors. Account calls cover object id lookup, existence and email
 * confirmation checks, email validation, login and logout. Paged queries return workout history
 * and point and level rankings for a shelter or for all users, alongside active walker counts and
 * donation cards.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using zalletro.Models;
using MelveTia;
using static zalletro.Services.UserService;

namespace zalletro.Services
{
    public interface IDataBaseService
    {
        /// <summary>
        /// Besides the history row, this takes the dogs, the total distance, both user identifiers
        /// and the map points; the saveWorkoutHistory flag travels with them, and success comes
        /// back as a bool.
        /// </summary>
        Task<bool> SaveWorkout(WorkoutHistory workoutHistory, SyncedDogs[] dogs, double totalDistance, string userID, string userObjectID, bool saveWorkoutHistory, List<WorkoutMaps> points);
        Task<string> CreateNewUser(string userId, string username, string email, string firstname, string lastname, DateTime timeStamp);
        /// <summary>
        /// Takes every user field in one call; the notification time and coordinates are nullable,
        /// so they can be left empty, and confirmEmail is false unless a caller sets it.
        /// </summary>
        Task<bool> UpdateUser(string objectId, string userId, string username, string email, string firstname, string lastname, string shelter, string shelterState, string shelterObjectId, string shelterUniqueId, TimeSpan? notificationTime, double? lastKnownLatitude, double? lastKnownLongitude, string workoutState, string workoutObjectId, DateTime workoutCreatedAt, DateTime timeStamp, string pushDeviceToken, string dailyGoalMiles, bool confirmEmail = false);
        void CaptureDeviceInfo();
        Task<String> SaveDog(SyncedDogs myDog);
        Task<string> UpdateDog(SyncedDogs myDog);
        Task DeleteDog(SyncedDogs myDog);
        Task<List<Shelters>> GetShelters(string stateName);
        Task<List<States>> GetStates();
        Task<List<SyncedDogs>> GetDogs(string userEmail);
        Task<List<Breeds>> GetBreeds();
        Task<Sponsor> GetSponsorByID(string uniqueID);
        Task<List<Sponsor>> GetSponsorsByUseType(SponsorUseType sponsorUseType);
        Task<Shelters> GetNearestShelter(GeoLocation location);

        Task<string> GetUserObjectID(string email);
        Task<bool> VerifyUserExists(string username);
        Task<bool> VerifyEmailConfirmation(string username);
        Task<bool> ReSendConfirmationEmail(string email, string prevEmail);
        Task<apiEmailValidation> ValidateEmail(string userEmail);
        Task<apiUsers> LogInUser(string email);
        void LogOutUser();
        string TestString();
        /// <summary>
        /// PageSize and PageNumber choose one page of a user's workout history.
        /// </summary>
        Task<List<apiWorkoutHistory>> GetMultipleWorkoutHistory(string UserObjectId, int PageSize, int PageNumber);
        Task<apiUserPointsAndLevel> GetPointsAndLevelForUser(string UserObjectId);
        Task<List<apiUserPointsAndLevel>> GetPointsAndLevelsForShelter(string UserObjectId, int PageSize, int PageNumber);
        Task<List<apiUserPointsAndLevel>> GetPointsAndLevelsForAllUsers(int PageSize, int PageNumber);
        Task<int> GetActiveWalkers();
        /// <summary>
        /// This overload narrows the active walker count to one shelter, given its object id.
        /// </summary>
        Task<int> GetActiveWalkers(string shelterObjectId);
        /// <summary>
        /// PageSize is 10 when a caller omits it.
        /// </summary>
        Task<List<apiDonationCards>> GetDonationCards(int PageSize = 10);
        Task<apiDonationCardText> GetDonationCardText();

        Task<apiUserStatistics> GetUserStatistics(string UserObjectId);
    }
}
