/*
 * Keeps the app's workout types in a local SQLite table and reads them back. The constructor
 * creates the table and seeds it when it is empty. Each read takes the connection service's shared
 * lock, opens a connection, runs one query and disposes the connection. Filtered reads drop the
 * catch-all entry so that only concrete activities remain.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace zalletro.Services
{
    public class ActivityService : IActivityService
    {
        private readonly IWFADSQLiteConnectionService _service;
        public ActivityService()
        {
            _service = DependencyService.Get<IWFADSQLiteConnectionService>();
            // The lock comes from the shared connection service, so creating and seeding the table
            // is serialised with every other caller that uses the same lock.
            lock (_service.GetLock())
            {
                using (var db = _service.Create())
                {
                    db.CreateTable<Models.WorkoutTypes>();
                    // A new database has no workout types: the ones the app offers go in once. The
                    // first (id 1) stands for every activity, so filters leave it out.
                    if (db.Table<Models.WorkoutTypes>().Count() == 0)
                        db.InsertAll(new[]
                        {
                            new Models.WorkoutTypes { WorkoutName = "All Activities", Filter = "Y" },
                            new Models.WorkoutTypes { WorkoutName = "Walking", Filter = "N" },
                        });
                }
            }
        }
        /// <summary>
        /// Builds the query that every read uses, without running it. It keeps rows whose ActiveInd
        /// is "Y". When filtered, it also keeps only rows whose Filter is "N", which leaves out the
        /// seeded "All Activities" row marked "Y".
        /// </summary>
        private SQLite.TableQuery<Models.WorkoutTypes> ActivityTableQuery(SQLite.SQLiteConnection connection, bool filtered)
        {
            if (filtered == true)
            {
                return connection.Table<Models.WorkoutTypes>().Where(wt => wt.Filter == "N" && wt.ActiveInd == "Y");
            }
            return connection.Table<Models.WorkoutTypes>().Where(wt => wt.ActiveInd == "Y");
        }
        public List<Models.WorkoutTypes> GetActivityList(bool filtered)
        {
            lock (_service.GetLock())
            {
                using (var db = _service.Create())
                {
                    var activities = ActivityTableQuery(db, filtered).ToList();
                    return activities;
                }
            }
        }
        public Models.WorkoutTypes GetFistActivity(bool filtered)
        {
            lock (_service.GetLock())
            {
                using (var db = _service.Create())
                {
                    // FirstOrDefault gives null when no row matches. No ordering is applied, so
                    // the first row is whatever order the table yields.
                    return ActivityTableQuery(db, filtered).FirstOrDefault();
                }
            }
        }
        public string GetActivityName(int workoutTypeId)
        {
            lock (_service.GetLock())
            {
                using (var db = _service.Create())
                {
                    // Get looks the row up by primary key and throws when no such id exists,
                    // rather than returning null.
                    var activityName = db.Get<Models.WorkoutTypes>(workoutTypeId).WorkoutName;
                    return activityName;
                }
            }
        }
    }
}
