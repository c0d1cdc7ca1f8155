/*
 * First signup step: the user picks a daily walking goal from a list of 1 to 20 miles. The choice
 * is saved on the user entity as a string such as "3 Miles", and then the app moves to step 2.
 * Skip goes to step 2 without saving. Picking an entry sets GoalNumber and a singular or plural
 * unit word, derived from the entry's position in GoalNumberList.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using zalletro.Models;
using zalletro.Pages;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public class SignUpStep1ViewModel : BaseViewModel
    {
        private readonly IUserService _userService;

        private List<string> _goalNumberList;
        public List<string> GoalNumberList
        {
            get => _goalNumberList;
            set => SetProperty(ref _goalNumberList, value);
        }

        private string _selectedGoalNumber = string.Empty;
        public string SelectedGoalNumber
        {
            get => _selectedGoalNumber;
            set
            {
                SetProperty(ref _selectedGoalNumber, value);
                // The goal comes from the entry's position, not from parsing its text. Picking "3
                // Miles" (index 2) gives GoalNumber "3" and GoalNumberMiles "Miles", while index 0
                // gives "1" and "Mile". A value not in the list (index -1) leaves GoalNumber, the
                // unit and InvalidInput unchanged.
                int index = GoalNumberList.IndexOf(value);
                if (index >= 0)
                {
                    GoalNumber = $"{(index + 1)}";
                    // Becomes true once any listed entry is picked, and no code here sets it back
                    // to false.
                    InvalidInput = true;
                    if (index == 0)
                        GoalNumberMiles = "Mile";
                    else
                        GoalNumberMiles = "Miles";
                }
            }
        }

        private string _goalNumber = "SELECT";
        public string GoalNumber
        {
            get => _goalNumber;
            set => SetProperty(ref _goalNumber, value);
        }

        private bool _invalidInput = false;
        public bool InvalidInput
        {
            get => _invalidInput;
            set => SetProperty(ref _invalidInput, value);
        }

        private string _goalNumberMiles = "Mile";
        public string GoalNumberMiles
        {
            get => _goalNumberMiles;
            set => SetProperty(ref _goalNumberMiles, value);
        }

        ICommand _showSignupStep2Command;
        public ICommand ShowSignupStep2Command
        {
            get
            {
                _showSignupStep2Command = _showSignupStep2Command ?? new Command(DoShowSignupStep2Command);
                return _showSignupStep2Command;
            }
        }
        /// <summary>
        /// Saves GoalMiles as number and unit joined by a space, for example "3 Miles". It awaits
        /// SaveUser before reusing the skip navigation, so the goal is stored before step 2 opens.
        /// </summary>
        async void DoShowSignupStep2Command()
        {
            var userEntity = _userService.GetUser();
            userEntity.GoalMiles = $"{GoalNumber} {GoalNumberMiles}";
            await _userService.SaveUser(userEntity, true);
            DoSkipCommand();
        }

        ICommand _showTimePickerCommand;
        public ICommand ShowTimePickerCommand
        {
            get
            {
                _showTimePickerCommand = _showTimePickerCommand ?? new Command(DoShowTimePickerCommandd);
                return _showTimePickerCommand;
            }
        }
        void DoShowTimePickerCommandd()
        {
            ShowTimePickerAction?.Invoke();
        }
        /// <summary>
        /// Assigned by the view. The time picker command only invokes it and is a no-op while it is
        /// unset.
        /// </summary>
        public Action ShowTimePickerAction { get; set; }

        ICommand _skipCommand;
        public ICommand SkipCommand
        {
            get
            {
                _skipCommand = _skipCommand ?? new Command(DoSkipCommand);
                return _skipCommand;
            }
        }
        async void DoSkipCommand()
        {
            // ConfigureAwait(false) lets the rest run off the UI thread, which is harmless because
            // nothing runs after the push.
            await Navigation.PushAsync(new SignUpStep2Page()).ConfigureAwait(false);
        }

        public SignUpStep1ViewModel(INavigation navigation) : base(navigation)
        {
            _userService = DependencyService.Get<IUserService>();
            _userService.GetUser();
            // Builds 20 entries, "1 Mile" first and then "2 Miles" through "20 Miles", because the
            // loop adds i + 1 for i from 1 to 19.
            List<string> goalNumbers = new List<string>();
            goalNumbers.Add($"{1} Mile");
            for (int i = 1; i < 20; i++)
            {
                goalNumbers.Add($"{i + 1} Miles");
            }
            GoalNumberList = goalNumbers;
        }

    }
}
