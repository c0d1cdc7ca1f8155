/*
 * Supplies the side menu data: a fixed list of six entries, each with an id, title, icon and
 * target page type. It also provides a version string read once from _goToSettingsService when the
 * view model is built. MasterViewMenuItem is a plain holder for one entry.
 */
using System;
using System.Collections.ObjectModel;
using zalletro.Pages;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public class MasterViewModel : BaseViewModel
    {
        readonly IGoToSettingsService _goToSettingsService;

        /// <summary>
        /// Ids run from 0 to 5 in list order. TargetType holds a type, not a page instance.
        /// </summary>
        public ObservableCollection<MasterViewMenuItem> MenuItems { get; set; }

        private string _WFADVersion;
        public string WFADVersion
        {
            get { return _WFADVersion; }
            set { SetProperty(ref _WFADVersion, value); }
        }

        public MasterViewModel(INavigation navigation) : base(navigation)
        {
            _goToSettingsService = DependencyService.Get<IGoToSettingsService>();
            // Read only in the constructor, so the shown version does not refresh while this view
            // model lives.
            WFADVersion = _goToSettingsService.GetWFADVersion();

            MenuItems = new ObservableCollection<MasterViewMenuItem>(new[]
            {
                new MasterViewMenuItem(){ Id = 0, Title = "MY PROFILE", Icon="my_profile_menu.png", TargetType = typeof(MyProfilePage)},
                new MasterViewMenuItem(){ Id = 1, Title = "ANIMAL CHARITY", Icon="my_profile_menu.png", TargetType = typeof(AnimalCharityPage)},
                new MasterViewMenuItem(){ Id = 2, Title = "ADD DOG", Icon="add_dog_menu.png", TargetType = typeof(AddDogPage)},
                new MasterViewMenuItem(){ Id = 3, Title = "EDIT DOG", Icon="edit_dog_menu.png", TargetType = typeof(EditDogPage)},
                new MasterViewMenuItem(){ Id = 4, Title = "ABOUT / FAQ", Icon="about_faq_menu.png", TargetType = typeof(AboutAndFagTargetType)},
                new MasterViewMenuItem(){ Id = 5, Title = "PRIVACY", Icon="privacy_menu.png", TargetType = typeof(PrivacyTargetType)}
            });
        }
    }

    public class MasterViewMenuItem
    {
        public MasterViewMenuItem() { }
        public int Id { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
        /// <summary>
        /// IconOff is never set by this view model, so it stays null for all six entries.
        /// </summary>
        public string IconOff { get; set; }
        public Type TargetType { get; set; }
    }
}
