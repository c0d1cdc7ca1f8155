/*
 * Serves shelter and state lists from a remote store and caches them in local SQLite tables.
 * GetShelters and GetStates fetch through IDataBaseService on a thread-pool task, replace the
 * cached rows with the fresh ones under the connection lock, and return the table's contents. If
 * fetching or caching throws, they return cached rows instead and rethrow only when none exist.
 * GetShelter looks in the cache first and, on a miss, refreshes the list for the given state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using zalletro.Messages;
using zalletro.Models;

using Xamarin.Forms;

namespace zalletro.Services
{
    public class ShelterService : IShelterService
    {
        readonly IWFADSQLiteConnectionService _service;
        readonly IDataBaseService _databaseService;
        

        public ShelterService()
        {
            _service = DependencyService.Get<IWFADSQLiteConnectionService>();
            _databaseService = DependencyService.Get<IDataBaseService>();


            lock (_service.GetLock ()) {
                using (var connection = _service.Create ()) {
                    connection.CreateTable<Shelters>();
                    connection.CreateTable<States>();
                }
            }

        }

        
        

        public async Task<Shelters> GetShelter (string shelterObjectId, string ShelterState)
        {
            using (var connection = _service.Create())
            {
                // A cached row is returned straight away; the remote call below is made only on a
                // miss.
                Shelters sd = connection.Table<Shelters>().Where(shelter => shelter.ShelterObjectId == shelterObjectId).FirstOrDefault();
                if (sd != null)
                    return sd;

            }
            // Returns null when the refreshed list is null or does not contain the requested
            // objectId.
            List<Shelters> shelters = await GetShelters(ShelterState);
            if (shelters != null)
            {
                return shelters.Where(arg => arg.ShelterObjectId == shelterObjectId).FirstOrDefault();
            }
            else 
                return null;
        }

        public async Task<List<Shelters>> GetShelters (string stateName)
        {
            // Runs on a thread-pool task, so the remote call and the SQLite work stay off the
            // caller's thread.
            return await Task.Run(async () =>
            {
                try
                {
                    var shelters = await _databaseService.GetShelters(stateName);
                    lock (_service.GetLock())
                    {
                        using (var connection = _service.Create())
                        {
                            // A null remote result leaves the cache untouched, and whatever is
                            // cached for the state is returned.
                            if (shelters != null)
                            {
                                // Only the requested state's rows are replaced. Refreshing state A
                                // keeps the cached rows for state B.
                                connection.Query<Shelters>("delete from Shelters where ShelterState=?", stateName);
                                foreach (var item in shelters)
                                {
                                    connection.Insert(item);

                                }
                            }
                            return connection.Table<Shelters>().Where(shelter => shelter.ShelterState == stateName).ToList();

                        }
                    }
                }
                catch (Exception)
                {
                    lock (_service.GetLock())
                    {
                        using (var connection = _service.Create())
                        {
                            // The fallback applies only when this state already has cached rows;
                            // otherwise the original exception is rethrown with its stack intact.
                            if (connection.Table<Shelters>().Where(shelter => shelter.ShelterState == stateName).Any())
                            {
                                return connection.Table<Shelters>().Where(shelter => shelter.ShelterState == stateName).ToList();
                            }
                        }
                    }
                    throw;
                }


            });

        }

        public async Task<List<States>> GetStates()
        {
            return await Task.Run(async () =>
            {
                try
                {
                    var states = await _databaseService.GetStates();
                    lock (_service.GetLock())
                    {
                        using (var connection = _service.Create())
                        {
                            if (states != null)
                            {
                                // Clears the whole table because the state list is cached as a
                                // single set, not per region.
                                connection.Query<States>("delete from States");
                                foreach (var item in states)
                                {
                                    connection.Insert(item);

                                }

                            }
                            return connection.Table<States>().ToList();
                        }
                    }
                }
                catch
                {
                    lock (_service.GetLock())
                    {
                        using (var connection = _service.Create())
                        {
                            // As in GetShelters, cached states hide a failed fetch, and with an
                            // empty cache the original exception reaches the caller.
                            if (connection.Table<States>().Any())
                            {
                                return connection.Table<States>().ToList();
                            }
                        }
                    }
                    throw;
                }
            });

        }





    }
}
