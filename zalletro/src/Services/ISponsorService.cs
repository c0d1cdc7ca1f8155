/*
 * Gets sponsors and their image bytes asynchronously: the full list, one sponsor by unique id, and
 * the post-walk sponsor, which has its own image-bytes call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using zalletro.Models;

namespace zalletro.Services
{
	public interface ISponsorService
	{
		Task<List<Sponsor>> GetSponsors();

        Task<byte[]> GetSponsorImageBytes(Sponsor sponsor);

        Task<Sponsor> GetSponsor(string uniqueID);

        Task<Sponsor> GetPostWalkSponsor();

        Task<byte[]> GetPostWalkSponsorImageBytes(Sponsor sponsor);
    }
}
