/*
 * Handles the dog list: read all dogs or one by integer id, add, update and count them, plus an
 * asynchronous sync and a conversion step.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using zalletro.Models;

namespace zalletro.Services
{
    public interface IDogService
    {
        List<SyncedDogs> GetDogs();
        void AddDog(SyncedDogs dog);
        void UpdateDog(SyncedDogs dog);
        Task SyncDogs();
        void ConvertDogs();
        SyncedDogs GetDog(int id);
        int DogCount();
    }
}
