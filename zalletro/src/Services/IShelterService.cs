/*
 * Looks up shelter data asynchronously: the shelters in a named state, the list of states, or one
 * shelter by its object id and state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using zalletro.Models;

namespace zalletro.Services
{
    public interface IShelterService
    {
        Task<List<Shelters>> GetShelters(string stateName);

        Task<List<States>> GetStates();

        Task<Shelters> GetShelter(string shelterObjectId, string ShelterState);
    }
}
