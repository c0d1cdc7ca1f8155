/*
 * Keeps a local SQLite copy of the user's dogs and reconciles it with a remote store reached
 * through IDataBaseService. Each local read or write takes the lock returned by the connection
 * service and opens a fresh connection for that one step. AddDog, UpdateDog and a sync that
 * reaches the server publish DogsChangedMessage so listeners can reload. ConvertDogs copies rows
 * from the older Dogs table into SyncedDogs and then empties Dogs. SyncDogs runs one pass at a
 * time: it drops duplicate local rows and fills in missing UUIDs and owner emails. It then pulls
 * the server list, pushes newer local changes up and inserts server-only dogs locally.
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
    public class DogService : IDogService
    {
        readonly IWFADSQLiteConnectionService _service;
        readonly IMessenger _messenger;
        readonly IDataBaseService _databaseService;
        readonly IUserService _userService;
        /// <summary>
        /// Guarded by _localLock. SyncDogs sets it on entry and clears it in its finally block, so
        /// a call made while a pass is running returns at once.
        /// </summary>
        private bool _syncInProgress;
        private object _localLock = new object ();


        public DogService()
        {
            _service = DependencyService.Get<IWFADSQLiteConnectionService>();
            _messenger = DependencyService.Get<IMessenger>();
            _databaseService = DependencyService.Get<IDataBaseService>();
            _userService = DependencyService.Get<IUserService>();
         
            // Creates both tables before any other method queries them; the old Dogs table is
            // still needed so that ConvertDogs can read it.
            lock (_service.GetLock ()) {
                using (var connection = _service.Create ()) {
                    connection.CreateTable<SyncedDogs> ();
                    connection.CreateTable<Dogs> ();
                }
            }




        }

        public void ConvertDogs()
        {
            // AddDog below takes this lock again from the same thread. C# Monitor locks are
            // reentrant, so if GetLock returns the same object each time, the nested lock does not
            // block.
            lock (_service.GetLock ()) {
                using (var connection = _service.Create ()) {
                    List<Dogs> oldDogs = connection.Table<Dogs>().ToList();
                    if (oldDogs.Count > 0)
                    {
                        foreach (var oldDog in oldDogs)
                        {
                            int byear;
                            // A year that will not parse, for example null or "abc", falls back to
                            // 1990 and gives a Birthdate of 1 Jan 1990. "2012" gives 1 Jan 2012,
                            // because only the year survives the conversion.
                            if (Int32.TryParse(oldDog.Birthyear, out byear) == false)
                                byear = 1990;
                            SyncedDogs dog = new SyncedDogs
                            {
                                Name = oldDog.Name,
                                Birthdate = new DateTime(byear, 1, 1),
                                EnableForAllActivitiesByDefault = oldDog.EnableForAllActivitiesByDefault,
                                RemoveAsOptionFromAllActivities = oldDog.RemoveAsOptionFromAllActivities,
                                PicPath = oldDog.PicPath,
                                Gender = oldDog.Gender != null ? oldDog.Gender : "Please Choose",
                                PrimaryBreed = oldDog.DogBreed != null ? oldDog.DogBreed : "Tap to select",
                                SecondaryBreed = "Tap to select",
                                PureBreed = oldDog.PureBreed,
                                Deleted = oldDog.Deleted,
                                OwnerEmail = UserService.GetUserName(_userService.GetUser()),
                                DogUUID = System.Guid.NewGuid ().ToString (),
                                TimeStamp = oldDog.TimeStamp,
                            };



                            // AddDog publishes a DogsChangedMessage for every row, so converting
                            // five old dogs sends five messages.
                            AddDog(dog);
                        }

                        // Runs only after every old row has been copied. A later call then finds
                        // an empty table and does nothing.
                        connection.Execute("DELETE FROM Dogs");

                    }



                }
            }



        }

        /// <summary>
        /// Returns null when no row has that DogId. Rows marked Deleted are returned too, unlike
        /// GetDogs.
        /// </summary>
        public SyncedDogs GetDog (int id)
        {
            lock (_service.GetLock ()) {
                using (var connection = _service.Create())
                    return connection.Table<SyncedDogs>().Where (sd => sd.DogId == id).ToList ().FirstOrDefault ();

            }
        }


        /// <summary>
        /// Rows flagged Deleted stay in the table so that sync can see them, and they are excluded
        /// from the count here.
        /// </summary>
        public int DogCount ()
        {
            lock (_service.GetLock ()) {
                using (var connection = _service.Create()) {
                    List<SyncedDogs> allDogs = connection.Table<SyncedDogs>().ToList();
                    List<SyncedDogs> dogs = allDogs.Where(sd => sd.Deleted == false).ToList();
                        
                    return dogs.Count;

                }
            }
        }

        /// <summary>
        /// Loads the whole table, then filters out soft-deleted rows in memory, using the same rule
        /// as DogCount.
        /// </summary>
        public List<SyncedDogs> GetDogs ()
        {
            lock (_service.GetLock ()) {
                
                using (var connection = _service.Create()) {
                    List<SyncedDogs> allDogs = connection.Table<SyncedDogs>().ToList();
                    List<SyncedDogs> dogs = allDogs.Where(sd => sd.Deleted == false).ToList();
                    return dogs;

                }
            }
        }

      

        /// <summary>
        /// Inserts as given: Modified and NeedUpdateServer are not set here, so the caller decides
        /// whether the next sync uploads the dog.
        /// </summary>
        public void AddDog(SyncedDogs dog)
        {
            lock (_service.GetLock ()) {
                using (var connection = _service.Create ()) {
                    connection.Insert (dog);
                }


            }

            // Published after the lock is released, so subscribers that read dogs back do not wait
            // on this call.
            _messenger.Publish (new DogsChangedMessage (this));
        }

        public void UpdateDog(SyncedDogs dog)
        {
            // Update matches rows by DogId, so a dog without a positive id is refused before any
            // write.
            if (dog.DogId <= 0)   
                throw new ArgumentException("Dog must already be in the database");

            // Stored in UTC. SyncDogs compares this against the server copy's Modified to decide
            // which side is newer.
            dog.Modified = DateTime.Now.ToUniversalTime ();

            lock (_service.GetLock ()) {
                using (var connection = _service.Create ()) {
                    connection.Update (dog);
                }


            }
            _messenger.Publish (new DogsChangedMessage (this));
        }

        public async Task SyncDogs()
        {
            // Check and set happen under one lock, so two callers cannot both see the flag as
            // false and start a pass together.
            lock (_localLock) {
               if(_syncInProgress)
                    return;
               _syncInProgress = true;
            }

                
                    try
                    {
                        string returnString;
                 
                        List<SyncedDogs> localDogs;
                        lock (_service.GetLock ()) {
                            using (var connection = _service.Create ()) {
                                localDogs = connection.Table<SyncedDogs> ().ToList ();
                            }
                        }

                        List<SyncedDogs> localDogArrayData = localDogs.ToList();
                        // Starts true when the local table is empty, so a fresh device still pulls
                        // the server's dogs. Otherwise it becomes true only if some row has
                        // NeedUpdateServer set, or if the cleanup below changes a row.
                        bool NeedUpdateServer = localDogArrayData.Count > 0 ? false : true;
                 
                        foreach (var localDog in localDogArrayData)
                        {
                            NeedUpdateServer = NeedUpdateServer || localDog.NeedUpdateServer;
                            // The loop walks a copy, so removing rows from localDogs below is
                            // allowed. This check skips rows already removed as duplicates of an
                            // earlier one.
                            if (localDogs.Contains(localDog))
                            {
                                var selectedDogStringID = localDog.StringID;
         
                                // Duplicates are other rows with the same StringID. If rows 4 and
                                // 9 share one, visiting row 4 deletes row 9 remotely and locally,
                                // and row 9 is skipped when its turn comes.
                                var localDogDup = localDogs.Where(sd => sd.DogId != localDog.DogId && sd.StringID == selectedDogStringID).ToList();
                                foreach (var localDogToRemove in localDogDup)
                                {
                                    // The remote delete is awaited outside the SQLite lock,
                                    // because a lock block cannot contain an await.
                                    await _databaseService.DeleteDog(localDogToRemove);
                                    lock (_service.GetLock ()) {

                                        using (var connection = _service.Create ()) {
                                            connection.Delete<SyncedDogs> (localDogToRemove.DogId);
                                            localDogs.Remove (localDogToRemove);
                                        }
                                    }


                                }
                            }
                
                        }

                        // cleanup entries with no uuid:
              
                        bool needUpdate;
                     
                        foreach (var dog in localDogs)
                        {
                            needUpdate = false;
                            if (string.IsNullOrWhiteSpace(dog.DogUUID))
                            {
                                needUpdate = false;
                                string newDogUUID = System.Guid.NewGuid().ToString();
                                // Regenerates until the new UUID differs from every local row's
                                // UUID.
                                while (localDogs.Any(sd => sd.DogUUID == newDogUUID))
                                {
                                    newDogUUID = System.Guid.NewGuid().ToString();
                                }
                                dog.DogUUID = newDogUUID;
                                dog.Modified = DateTime.Now.ToUniversalTime();
                                dog.NeedUpdateServer = true;
                                needUpdate = true;
                                               
                            }
                            if (string.IsNullOrWhiteSpace(dog.OwnerEmail))
                            {
                                dog.OwnerEmail = UserService.GetUserName(_userService.GetUser());
                                dog.Modified = DateTime.Now.ToUniversalTime();
                                dog.NeedUpdateServer = true;
                                needUpdate = true;
                            }
                         
                            // Only rows changed by the cleanup are written back, and any such
                            // change forces the server pass below.
                            if (needUpdate)
                            {
                                NeedUpdateServer = true;
                                lock (_service.GetLock ()) {
                                    using (var connection = _service.Create ()) {
                                        connection.Update (dog);
                                    }
                                }
                            }
                 
                        }

                        if(NeedUpdateServer)
                        {

                            // Fetches the server's dogs for the current user. A null result skips
                            // reconciliation, but the change message is still published.
                            List<SyncedDogs> dbDogs = await _databaseService.GetDogs(UserService.GetUserName(_userService.GetUser()));
                            if(dbDogs != null)
                            {
                                foreach(var dbDog in dbDogs)
                                {
                                    // A server row matches a local row with the same objectId or,
                                    // for a local row not yet uploaded (no objectId), the same
                                    // DogUUID.
                                    if (localDogs.Any(sd => sd.objectId == dbDog.objectId || (string.IsNullOrWhiteSpace(sd.objectId) && sd.DogUUID == dbDog.DogUUID)))
                                    {
                                        // in both lists;
                                        var localDogToRemove = localDogs.First(sd => sd.objectId == dbDog.objectId || (string.IsNullOrWhiteSpace(sd.objectId) && sd.DogUUID == dbDog.DogUUID));
                                        // The local copy is pushed when it is newer, is flagged
                                        // for upload, or carries a UUID that the server copy
                                        // lacks.
                                        if (dbDog.Modified < localDogToRemove.Modified || localDogToRemove.NeedUpdateServer || (string.IsNullOrWhiteSpace(dbDog.DogUUID) && !string.IsNullOrWhiteSpace(localDogToRemove.DogUUID)))
                                        {
                                            await _databaseService.UpdateDog(localDogToRemove);
                                            lock (_service.GetLock ()) {
                                                using (var connection = _service.Create ()) {
                                                    localDogToRemove.NeedUpdateServer = false;
                                                    connection.Update (localDogToRemove);

                                                }
                                            }

                                        }

                                        // Removing matched rows leaves localDogs holding only dogs
                                        // that the server did not return.
                                        localDogs.Remove(localDogToRemove);
                                    }
                                    else
                                    {
                                        // A server dog that matched nothing is inserted locally,
                                        // unless a remaining local row already has its StringID.
                                        if (!localDogs.Any(sd => sd.StringID == dbDog.StringID))
                                        {
                                            lock (_service.GetLock ()) {
                                                using (var connection = _service.Create ()) {
                                                    connection.Insert (dbDog);
                                                }
                                            }
                                        }

                                    }
                                }

                                // Each remaining local dog is unknown to the server: it is either
                                // uploaded as new or updated by its objectId.
                                foreach (var localDogToRemove in localDogs)
                                {
                                    // Deleted dogs are not uploaded, and their flag is cleared so
                                    // they stop forcing later passes.
                                    if (localDogToRemove.Deleted)
                                    {
                                        localDogToRemove.NeedUpdateServer = false;
                                    }
                                    else
                                    {
                                        if (string.IsNullOrEmpty(localDogToRemove.objectId))
                                        {
                                            returnString = await _databaseService.SaveDog(localDogToRemove);
                                            // On success SaveDog's result is stored as the new
                                            // objectId. A result containing FAILURE or EXCEPTION
                                            // leaves the flag set, so the next sync tries again.
                                            if (!returnString.Contains("FAILURE") && !returnString.Contains("EXCEPTION"))
                                            {
                                                localDogToRemove.objectId = returnString;
                                                localDogToRemove.NeedUpdateServer = false;
                                            }
                                        }
                                        else
                                        {
                                            await _databaseService.UpdateDog(localDogToRemove);
                                            localDogToRemove.NeedUpdateServer = false;
                                        }
                                    }
                                    // Writes every remaining row back, which persists a new
                                    // objectId and the cleared flag.
                                    lock (_service.GetLock ()) {
                                        using (var connection = _service.Create ()) {
                                            connection.Update (localDogToRemove);
                                        }
                                    }
                                }
                            }
                            _messenger.Publish(new DogsChangedMessage(this));
                        }
                    }
                 catch
                 {
                     //do nothing
                 }
                finally
                {
                    // Cleared even when the pass throws; otherwise every later SyncDogs call would
                    // return without syncing.
                    lock (_localLock) { _syncInProgress = false; }
                }
        }


    }
}
