/*
 * Returns the breed list synchronously and refreshes breeds through a separate asynchronous update
 * call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using zalletro.Models;

namespace zalletro.Services
{
    public interface IBreedService
    {
        List<Breeds> GetBreedList();
        Task UpdateBreeds();
    }
}
