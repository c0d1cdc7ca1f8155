using SQLite;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using zalletro.Controls;
using zalletro.Models;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public class EditDogViewModel : DogViewModel
    {
        protected readonly IDefaultDogPictureBytesService _defaultDogPicture;
        SyncedDogs _originalDogData;
        List<string> DogNames;
        List<SelectableDog> _dogs;
        int _dogID;
        protected bool _saveDone = false;

        public EditDogViewModel(INavigation navigation):base(navigation)
        {
            _defaultDogPicture = DependencyService.Get<IDefaultDogPictureBytesService>();
            // DelayActionAsync returns at once, and so does the constructor. After the delay, the dog
            // list is loaded and the picker is shown on the main thread.
            DelayActionAsync(200, () =>
            {
                SetDogs();
                Device.BeginInvokeOnMainThread(() =>
                {
                    DoDogDialogCommand();
                });
            });
        }

        /// <summary>
        /// Copies a stored dog into the form. Each setter may raise DataChange, so it is cleared
        /// last; loading a dog therefore never counts as an unsaved edit.
        /// </summary>
        void FromDog(SyncedDogs dog)
        {
            _originalDogData = dog;
            DogID = dog.DogId;
            Name = dog.Name;
            Age = GetAge(dog.Birthdate);
            PrimaryBreed = new Breeds { BreedName = dog.PrimaryBreed };
            SecondaryBreed = new Breeds { BreedName = dog.SecondaryBreed };
            // Runs after SecondaryBreed is set, so for a pure-bred dog the PureBreed setter puts
            // the secondary placeholder back.
            PureBreed = dog.PureBreed;
            EnableByDefault = dog.EnableForAllActivitiesByDefault;
            PicturePath = dog.PicPath;
            if (!string.IsNullOrWhiteSpace(PicturePath))
            {
                // A missing or unreadable picture file is swallowed, so the dog still loads, just
                // without a photo.
                try
                {
                    var pictureByteArray = FileStore.ReadAllBytes(PicturePath);
                    if (pictureByteArray != null)
                    {
                        SetImageStream(pictureByteArray);
                    }
                }
                catch (Exception) { }
            }
            
            Gender = dog.Gender;
            RemoveFromAllActivities = dog.RemoveAsOptionFromAllActivities;
            Modified = dog.Modified;
            // DateTime.MinValue and SqlDateTime.MaxValue, the SQL upper bound, both count as unset
            // and are replaced by the current time.
            TimeStamp = dog.TimeStamp != DateTime.MinValue && dog.TimeStamp != (DateTime)SqlDateTime.MaxValue ? dog.TimeStamp : DateTime.Now;
            ObjectID = dog.objectId;
            // The remove button is hidden when there is one dog or none, so the last dog cannot be
            // removed from this screen.
            HideRemoveButton = _dogService.DogCount() <= 1;
            DataChange = false;
        }

        void SetDogs()
        {
            Dogs = _dogService.GetDogs().Select((d)=> {
                return new SelectableDog
                {
                    Dog = d,
                    OnSelected = null
                };
            }).ToList(); 

            // DogNames is built from Dogs in the same order, so an index into one list matches the
            // other.
            DogNames = Dogs.Select((SelectableDog d) => { return d.Dog.Name; }).ToList();
        }
        /// <summary>
        /// Reloads the list, then maps the chosen name back to a dog by position; if two dogs share
        /// a name, IndexOf picks the first. Cancel or dismissing the sheet closes the page.
        /// </summary>
        async void DoDogDialogCommand()
        {
            SetDogs();
            var answer = await ((App)App.Current).MainPage.DisplayActionSheet("Select Dog To Edit", Cancel, null,
                                                                              DogNames.ToArray());
            if (Cancel != answer && !string.IsNullOrWhiteSpace(answer))
            {
                var indexOfElement = DogNames.IndexOf(answer);
                if ((indexOfElement >= 0) && (indexOfElement < DogNames.Count))
                {
                    FromDog(Dogs[indexOfElement].Dog);
                }
                else
                {
                    await ((App)App.Current).MainPage.DisplayAlert("Error", "Error loading dogs", "OK");
                    await Navigation.PopAsync();
                }
            }
            else
            {
                await Navigation.PopAsync();

            }
        }

        public List<SelectableDog> Dogs
        {
            get
            {
                return _dogs;
            }
            set
            {
                SetProperty(ref _dogs, value);
            }
        }

        public int DogID
        {
            get
            {
                return _dogID;
            }
            set
            {
                if (_dogID != value)
                {
                    DataChange = true;
                }
                SetProperty(ref _dogID, value);
            }
        }

        /// <summary>
        /// Adds the id and the deletion state to the base record; DeletedTimeStamp is filled in
        /// only for a removed dog.
        /// </summary>
        protected override SyncedDogs ToDog()
        {
            var d = base.ToDog();
            d.DogId = DogID;
            d.Deleted = _DeletedDog;
            if (_DeletedDog)
            {
                d.DeletedTimeStamp = _DeletedTimeStamp;
            }
            return d;
        }


        protected override async Task DoSaveDogCommand()
        {
            if (await SaveDogDataIfValidateInput())
            {
                await Navigation.PopAsync();
            }
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            ShowSaveDialogIfNeeded();
        }

        protected async Task<bool> SaveDogDataIfValidateInput()
        {
            if (await ValidateInput())
            {
                // Set before saving, so the OnDisappearing prompt triggered by the later PopAsync
                // is skipped.
                _saveDone = true;
                Processing = true;
                SyncedDogs d = ToDog();
                d.NeedUpdateServer = true;
                _dogService.UpdateDog(d);
                await _dogService.SyncDogs();
                Processing = false;
                return true;
            }
            return false;
        }

        protected async void ShowSaveDialogIfNeeded()
        {
            // Asks only when nothing was saved, a dog was loaded and something changed, and then
            // only if the input still validates. Invalid input shows the ValidateInput alert
            // instead of the question.
            var result = (!_saveDone) && (_originalDogData != null) && DataChange;
            if (result)
            {
                result = await ValidateInput();
            }
            if (result)
            {
                var Parent = ((App)App.Current).MainPage;
                if (Parent != null)
                {
                    string title = $"Save the changes to {Name} before closing?";
                    string message = "if you don't save, all changes will be permanently lost.";
                    var answer = await Parent.DisplayAlert(title, message,
                            "YES", "NO");
                    if (answer)
                    {
                        await SaveDogDataIfValidateInput();
                    }
                }
            }

        }

        ICommand _RemoveCommand;
        bool _DeletedDog = false;
        DateTime _DeletedTimeStamp;

        public ICommand RemoveCommand
        {
            get
            {
                _RemoveCommand = _RemoveCommand ?? new Command(async () =>
                {
                    await DoRemoveCommand();
                });
                return _RemoveCommand;
            }
        }
        bool _hideRemoveButton = true;
        public bool HideRemoveButton
        {
            get
            {
                return _hideRemoveButton;
            }
            set
            {
                SetProperty(ref _hideRemoveButton, value);
            }
        }

        protected async Task DoRemoveCommand()
        {
            var Parent = ((App)App.Current).MainPage;
            if (Parent != null)
            {
                var d = ToDog();
                string message = $"Are you sure you want to remove {d.Name} permanently from the app?";
                var answer = await Parent.DisplayAlert($"Remove Dog confirmation", message,
                        "YES", "CANCEL");
                if (answer)
                {
                    _saveDone = true;
                    _DeletedDog = true;
                    _DeletedTimeStamp = DateTime.Now;
                    Processing = true;
                    SyncedDogs _d = ToDog();
                    _d.NeedUpdateServer = true;
                    _dogService.UpdateDog(_d);
                    await _dogService.SyncDogs();
                    Processing = false;
                    await Navigation.PopAsync();
                }
            }
        }

    }
}
