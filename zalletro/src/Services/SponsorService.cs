using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using zalletro.Messages;
using zalletro.Models;
using MelveTia;
using Xamarin.Forms;

namespace zalletro.Services
{
	/// <summary>
	/// Service to provide names and urls of sponsors
	/// </summary>
	public class SponsorService : ISponsorService
	{
		private readonly IMessenger _messenger;
		private readonly IUserService _userService;
		private readonly IDataBaseService _databaseService;
		/// <summary>
		/// Values are image downloads started when the sponsor is loaded, so all downloads run at
		/// once. Old tasks are reused after a reload only for sponsors that compare equal as
		/// dictionary keys.
		/// </summary>
		private Dictionary <Sponsor, Task <byte[]>> _sponsors; //Storing the tasks for processing so that image loading happnes simultaneously.  Faster.
		private Dictionary <Sponsor, Task <byte[]>> _postWalkSponsors; //Storing the tasks for processing so that image loading happnes simultaneously.  Faster.
		private string _activePostWalkSponsorID;

		#region constructor
		
		public SponsorService()
        {
			_messenger = DependencyService.Get<IMessenger>();
			_userService = DependencyService.Get<IUserService>();
			_databaseService = DependencyService.Get<IDataBaseService>();
			
			// Either message triggers a full reload of both sponsor lists.
			_messenger.Subscribe<UserStatusChangedMessage>(this, OnUserStatusChanged);
			_messenger.Subscribe<ShelterChosenMessage>(this, OnShelterChosen);
			
			_sponsors = new Dictionary<Sponsor, Task<byte[]>>();
			_postWalkSponsors = new Dictionary<Sponsor, Task<byte[]>>();
		}

		#endregion constructor
		
		#region public methods
		
		/// <summary>
		/// Get the list of sponsors for this user
		/// </summary>
		/// <returns>The list of sponsors</returns>
		public async Task<List<Sponsor>> GetSponsors()
		{
			// The load runs only while the list is empty, so a user with no sponsors hits the
			// database again on every call.
			return await Task.Run(async () =>
            {
				if (!_sponsors.Any())
                {
					await LoadSponsors();
				}
				return _sponsors.Keys.ToList();
			});
		}

		/// <summary>
		/// Get a sponsor that has been selected for display after a walk.
		/// </summary>
		/// <returns>The sponsor.</returns>
		public async Task<Sponsor> GetPostWalkSponsor()
        {
			return await Task.Run(async () =>
			{
				if (!_postWalkSponsors.Any())
				{
					await LoadSponsors();
				}
				if (_postWalkSponsors.Count > 0)
                {
					// Advance to the next sponsor only while the previous one is still in the
					// list. With 3 sponsors and the active one at index 2, the next is (2 + 1) % 3
					// = 0.
					if(!string.IsNullOrEmpty(_activePostWalkSponsorID) && _postWalkSponsors.Keys.Any(s => s.UniqueID == _activePostWalkSponsorID)) //If we have a previous one, move to the next one
                    {
						var sponsors = _postWalkSponsors.Keys.ToList();
						for (var i = 0; i < sponsors.Count; i++)
						{
							if (sponsors[i].UniqueID == _activePostWalkSponsorID)
							{
								_activePostWalkSponsorID = sponsors[(i + 1) % sponsors.Count].UniqueID; //Roll around if we are at the end
								break;
							}
						}
					}
					else //If we don't have one, pick one at random - in case we are starting off with a different active sponsor which is no longer in the list...
                    {
						var randomSponsors = _postWalkSponsors.Keys.ToList();
						// Next(Count) gives an index from 0 to Count - 1.
						_activePostWalkSponsorID = randomSponsors[new System.Random().Next(_postWalkSponsors.Keys.Count)].UniqueID;
					}
				}
				// This is null when there are no post-walk sponsors, because the ID never matches.
				return _postWalkSponsors.Keys.FirstOrDefault(s => s.UniqueID == _activePostWalkSponsorID);
			});
		}

		public async Task<Sponsor> GetSponsor(string uniqueID)
		{
		  return await _databaseService.GetSponsorByID(uniqueID);
		}

		/// <summary>
		/// Get byte[] for the image for a sponsor
		/// </summary>
		/// <returns>The sponsor image bytes.</returns>
		/// <param name="sponsor">Sponsor.</param>
		public async Task<byte[]> GetSponsorImageBytes(Sponsor sponsor)
		{
			return await Task.Run(async () =>
			{
				//if this sponsor is in our dictionary, get it - the tasks will process quickly since they have already started and been awaited whenever the sponsors were loaded
				if (_sponsors.ContainsKey(sponsor))
				{
					// The task was started at load time. Awaiting it again returns the same array
					// without downloading again.
					return await _sponsors[sponsor];
				}
				// An unknown sponsor gives an empty array, not null.
				return new byte[0];
			});
		}

		/// <summary>
		/// Gets the image bytes of a post walk sponsor 
		/// </summary>
		/// <returns>The image bytes</returns>
		/// <param name="sponsor">Sponsor.</param>
		public async Task<byte[]> GetPostWalkSponsorImageBytes(Sponsor sponsor)
		{
			return await Task.Run(async () =>
			{
				if (sponsor != null && _postWalkSponsors.ContainsKey(sponsor))
				{
					var imageBytes = await _postWalkSponsors[sponsor];
					// The new bytes are not stored back in the dictionary, so every later call
					// with an empty result downloads again.
					if(imageBytes.Length == 0) //If the imageBytes didn't load for some reason, try to download them again
					{
						imageBytes = await LoadSponsorImageBytes(sponsor);
					}
					return imageBytes;
				}
				return new byte[0];
			});
		}

        #endregion public methods
		
		#region private methods

		/// <summary>
		/// Runs when a shelter has been chosen.
		/// </summary>
		/// <param name="shelterChosenMessage">Message.</param>
		private void OnShelterChosen(ShelterChosenMessage shelterChosenMessage)
		{
			// The returned task is not awaited, so the handler returns before the reload finishes.
			LoadSponsors();
		}

		/// <summary>
		/// Runs when the user's enrollment status changes.
		/// </summary>
		/// <param name="message">Message.</param>
		private void OnUserStatusChanged(UserStatusChangedMessage message)
		{
			LoadSponsors();
		}
		
		/// <summary>
		/// Loads the list of available sponsors for the active user
		/// </summary>
		/// <returns></returns>
		private async Task LoadSponsors()
		{
			// The lists change only for users with complete enrollment. Otherwise both
			// dictionaries stay as they were.
			if (_userService.IsUserEnrolled() == UserService.UserEnrollmentStatus.EnrollmentComplete)
			{
				var sponsorList = await _databaseService.GetSponsorsByUseType(SponsorUseType.DURING_WALK_SCREEN);
				// The old dictionary is kept so that sponsors still in the database reuse their
				// running or finished download.
				var oldSponsors = _sponsors;
				_sponsors = new Dictionary<Sponsor, Task<byte[]>>() ; //hose out our old list of sponsors and start fresh with what is in the DB
				foreach (var sponsor in sponsorList)
				{
					if (sponsor != null)
					{
						if (oldSponsors.ContainsKey(sponsor))
						{
							_sponsors[sponsor] = oldSponsors[sponsor]; //if this sponsor already existed and exists in the new list, keep the task in the list. For sure not awaited.
						}
						else
						{
							_sponsors.Add(sponsor, LoadSponsorImageBytes(sponsor)); //otherwise, start loading the image now.
						}
					}
				}
				// Going from empty to empty sends nothing. Dropping to an empty list still
				// notifies listeners.
				if (oldSponsors.Any() || _sponsors.Any()) //If there's anything in either place, send our message
                {
					_messenger.Publish(new AvailableSponsorsChangedMessage(this));
				}
				
				//Load After-Walk sponsors
				var postWalkSponsorList = await _databaseService.GetSponsorsByUseType(SponsorUseType.MAP_SCREEN);
				// This list is rebuilt the same way, but no change message is published for it.
				var oldPostWalkSponsors = _postWalkSponsors;
				_postWalkSponsors = new Dictionary<Sponsor, Task<byte[]>>() ; //hose out our old list of sponsors and start fresh with what is in the DB
				
			    foreach (var sponsor in postWalkSponsorList)
			    {
				    if (sponsor != null)
				    {
					    if (oldPostWalkSponsors.ContainsKey(sponsor))
					    {
						    _postWalkSponsors[sponsor] = oldPostWalkSponsors[sponsor]; //if this sponsor already existed and exists in the new list, keep the task in the list. For sure not awaited.
					    }
					    else
					    {
						    _postWalkSponsors.Add(sponsor, LoadSponsorImageBytes(sponsor)); //otherwise, start loading the image now.
					    }
				    }
			    }
			}
		}
		
		/// <summary>
		/// Loads a sponsor's image bytes
		/// </summary>
		/// <returns>The sponsor image bytes.</returns>
		/// <param name="newSponsor">New sponsor.</param>
		private async Task<byte[]> LoadSponsorImageBytes(Sponsor newSponsor)
        {
			// Any failure returns an empty array. Callers treat a length of 0 as "not loaded".
			return await Task.Run(async () =>
            {
				try
				{
					var request = WebRequest.CreateHttp(newSponsor.ImageURL);
					// FromAsync wraps the Begin/End request pattern in an awaitable task.
					using (var response = await Task<WebResponse>.Factory.FromAsync(request.BeginGetResponse, request.EndGetResponse, request))
					using (var stream = response.GetResponseStream())
					using (var ms = new System.IO.MemoryStream())
					{
						await stream.CopyToAsync(ms);
						return ms.ToArray();
					}
				}
				catch (Exception)
				{
					//This happens a lot, and we can just re-request a sponsor as needed the next time we see a walk summary.
				}
				return new byte[0];
			});
		}

        #endregion private methods
    }
}
