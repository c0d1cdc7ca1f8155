/*
 * Manages the signed-in user both locally and remotely: enrollment status, enrollment, login,
 * saving, email change and confirmation, object id lookup and loading the remote user. Each
 * statistic comes as a pair, a GetCache method and a live method with the same parameters, for
 * points and level, user statistics, shelter and all-user rankings, active walkers, donation cards
 * and donation card text. Ranking, walker and donation results are Tuples that carry a bool
 * alongside the data.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using zalletro.Models;
using static zalletro.Services.UserService;

namespace zalletro.Services
{
    public interface IUserService
    {
        UserEnrollmentStatus IsUserEnrolled();
        People GetUser();
        Task Enroll(People people);
        /// <summary>
        /// force is true when a caller omits it.
        /// </summary>
        Task LogInUser(bool force = true);
        void EmailChanged();
        /// <summary>
        /// saveRemote is true when a caller omits it.
        /// </summary>
        Task SaveUser(People people, bool saveRemote = true);
        Task<bool> ChangeUserEmail(People people);
        Task VerifyEmailConfirmation();
        Task<string> GetUserObjectID();
        Task LoadRemoteUser();
        /// <summary>
        /// The GetCache variant and the live variant share one signature, so a caller can switch
        /// between them without changing arguments.
        /// </summary>
        Task<CurrentUserPointAndLevel> GetCachePointsAndLevelForUser();
        Task<CurrentUserPointAndLevel> GetPointsAndLevelForUser();
        Task<CurrentUserStatistics> GetCacheUserStatistics();
        Task<CurrentUserStatistics> GetUserStatistics();
        /// <summary>
        /// PageSize and PageNumber choose one page of the shelter ranking, the same way as in the
        /// all-user ranking below.
        /// </summary>
        Task<Tuple<List<PointsAndLevelsForShelter>, bool>> GetCachePointsAndLevelsForShelter(int PageSize, int PageNumber);
        Task<Tuple<List<PointsAndLevelsForShelter>, bool>> GetPointsAndLevelsForShelter(int PageSize, int PageNumber);
        Task<Tuple<List<PointsAndLevelsForAllUser>, bool>> GetCachePointsAndLevelsForAllUsers(int PageSize, int PageNumber);
        Task<Tuple<List<PointsAndLevelsForAllUser>, bool>> GetPointsAndLevelsForAllUsers(int PageSize, int PageNumber);
        Task<Tuple<ActiveWalkers, bool>> GetCacheActiveWalkers();
        Task<Tuple<ActiveWalkers, bool>> GetActiveWalkers();
        /// <summary>
        /// The overloads that take shelterObjectId narrow active walkers to one shelter.
        /// </summary>
        Task<Tuple<ActiveWalkers, bool>> GetCacheActiveWalkers(string shelterObjectId);
        Task<Tuple<ActiveWalkers, bool>> GetActiveWalkers(string shelterObjectId);

        /// <summary>
        /// PageSize is 10 and loadMore is false when a caller omits them; the live method below
        /// uses the same defaults.
        /// </summary>
        Task<Tuple<List<DonationCards>, bool>> GetCacheDonationCards(int PageSize = 10, bool loadMore = false);
        Task<Tuple<List<DonationCards>, bool>> GetDonationCards(int PageSize = 10, bool loadMore = false);

        Task<Tuple<DonationCardText, bool>> GetCacheDonationCardText();
        Task<Tuple<DonationCardText, bool>> GetDonationCardText();
    }
}
