/*
 * Adds a new dog built from the form data that the inherited dog view model holds, then syncs it
 * and leaves the page.
 */
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
using zalletro.Services;
using zalletro.Models;

namespace zalletro.ViewModels
{
    public class AddDogViewModel : DogViewModel
    {
        protected readonly IDefaultDogPictureBytesService _defaultDogPicture;
        public AddDogViewModel(INavigation navigation) : base(navigation)
        {
            _defaultDogPicture = DependencyService.Get<IDefaultDogPictureBytesService>();
        }

        protected override async Task DoSaveDogCommand()
        {
            // Nothing is saved and the page stays open when validation fails.
            if(await ValidateInput())
            {
                Processing = true;
                var newDog = this.ToDog();
                // The flag is set before AddDog and SyncDogs run, so the dog already carries it
                // when both see it.
                newDog.NeedUpdateServer = true;
                _dogService.AddDog(newDog);
                await _dogService.SyncDogs();
                Processing = false;
                await Navigation.PopAsync();
            }
        }
    }
}
