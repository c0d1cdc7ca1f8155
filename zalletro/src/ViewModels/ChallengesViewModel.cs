/*
 * Fetches a challenges URL each time the page becomes current and exposes it as Url for binding.
 */
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
using zalletro.Services;
using zalletro.Models;

namespace zalletro.ViewModels
{
    public class ChallengesViewModel : BaseViewModel
    {

        private readonly ICachedCareScreenService _screenService;

        public ChallengesViewModel(INavigation navigation) : base(navigation)
        {
            _screenService = DependencyService.Get<ICachedCareScreenService>();
        }

        public void GetChallengesUrl()
        {
            // Returns at once; Url is set later when the service answers, and SetProperty moves
            // the change notice to the main thread.
            Task.Run(async () =>
           {
               Url = await _screenService.GetChallengesUrl();
           });
        }


        private string _url;
        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                SetProperty(ref _url, value);
            }
        }

        private bool _isCurrentPage;
        public bool IsCurrentPage
        {
            get
            {
                return _isCurrentPage;
            }
            set
            {
                SetProperty(ref _isCurrentPage, value);
                // A fetch starts each time the value changes to true, for example when it goes
                // false and then true again. Setting true while already true is skipped by
                // SetProperty.
                if (IsCurrentPage)
                {
                    GetChallengesUrl();
                }
            }
        }
    }
}
