/*
 * Fetches care screen data and a challenges URL, both asynchronously as strings.
 */
using System.Threading.Tasks;

namespace zalletro.Services
{
    public interface ICachedCareScreenService
    {
        Task<string> GetData();
        Task<string> GetChallengesUrl();
    }
}
