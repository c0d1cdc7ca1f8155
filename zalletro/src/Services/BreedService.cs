/*
 * Caches the breed list from the database service in a local SQLite table and serves it sorted by
 * name. UpdateBreeds raises a loading flag, fetches the breeds and replaces the table contents.
 * Its finally block clears the flag and pulses the shared lock. GetBreedList waits on that same
 * lock while the table is empty and a load is running, so an early caller gets the rows instead of
 * an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace zalletro.Services
{
    public class BreedService : IBreedService
    {
        private readonly IWFADSQLiteConnectionService _service;
        private readonly IDataBaseService _databaseService;
        /// <summary>
        /// True from the start of UpdateBreeds until its finally block runs; GetBreedList's wait
        /// loop reads it.
        /// </summary>
        private bool _loadingBreeds = false;

        public BreedService()
        {
            _service = DependencyService.Get<IWFADSQLiteConnectionService>();
            _databaseService = DependencyService.Get<IDataBaseService>();
            lock (_service.GetLock())
            {
                using (var db = _service.Create())
                {
                    db.CreateTable<Models.Breeds>();
                }
            }
        }

        public List<Models.Breeds> GetBreedList()
        {
            var sync = _service.GetLock();
            lock (sync)
            {
                using (var db = _service.Create())
                {
                    // Monitor.Wait releases the lock so UpdateBreeds can insert and pulse. The
                    // loop re-checks its condition because a wake-up can follow a fetch that
                    // stored nothing; in that case the cleared flag ends the wait with an empty
                    // list.
                    while(db.Table<Models.Breeds>().Any() == false && _loadingBreeds == true)   // wait for breeds to load on a race
                    {
                        Monitor.Wait(sync);
                    }
                    return db.Table<Models.Breeds>().OrderBy(br => br.BreedName).ToList();
                }
            }

        }
        public async Task UpdateBreeds()
        {
            try {
                _loadingBreeds = true;

                // The rest runs off the main thread, which GetBreedList may be holding while it
                // waits for these rows.
                var breeds = await _databaseService.GetBreeds().ConfigureAwait(false);
                // A null or empty result leaves the cached rows in place.
                if (breeds != null && breeds.Any())
                {
                    lock (_service.GetLock())
                    {
                        using (var db = _service.Create())
                        {
                            // Delete and insert happen under one hold of the lock, so readers, who
                            // need the same lock, never see the table half replaced.
                            db.DeleteAll<Models.Breeds>();
                            db.InsertAll(breeds, runInTransaction: true);
                        }
                    }
                }
            } finally
            {
                // This runs even when the fetch throws, so waiting readers are always woken and
                // the flag does not stay set.
                var sync = _service.GetLock();
                lock (sync)
                {
                    _loadingBreeds = false;
                    Monitor.PulseAll(sync);
                }
            }
        }
    }
}
