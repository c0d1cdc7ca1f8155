/*
 * Builds a fixed list of five navigation entries, each tying a title and on/off icons to a page
 * type, and exposes one command for choosing an entry. Running the command with an entry creates a
 * new page of that entry's type and publishes it through the messenger service as a detail-page
 * update, with this grid as the sender.
 */
using System.Collections.ObjectModel;
using zalletro.Messages;
using zalletro.Pages;
using zalletro.Services;
using zalletro.ViewModels;
using Xamarin.Forms;

namespace zalletro.Controls
{
    public partial class DashboardPageGrid : Grid
    {
        private Command<MasterViewMenuItem> _menuButtonCommand;

        public ObservableCollection<MasterViewMenuItem> MenuItems { get; set; }

        public Command<MasterViewMenuItem> MenuButtonCommand
        {
            get
            {
                // Created on first read and kept, so every later read returns the same command
                // instance.
                _menuButtonCommand = _menuButtonCommand ?? new Command<MasterViewMenuItem>(DoMenuButtonCommand);
                return _menuButtonCommand;
            }
        }

        public DashboardPageGrid()
        {
            // Filled before InitializeComponent, so the list already exists when the markup loads.
            MenuItems = new ObservableCollection<MasterViewMenuItem>(new[]
{
                new MasterViewMenuItem { Id = 0, Title = "Dashboard", Icon="dashboard_on.png",IconOff="dashboard_off.png", TargetType = typeof(DashboardPage) },
                new MasterViewMenuItem { Id = 1, Title = "Community", Icon="community_on.png",IconOff="community_off.png", TargetType = typeof(CommunityPage) },
                new MasterViewMenuItem { Id = 2, Title = "Walk", Icon="walk_on.png", IconOff="walk_off.png",TargetType = typeof(ActiveWalkPage) },
                new MasterViewMenuItem { Id = 3, Title = "Challenges", Icon="challenges_on.png",IconOff="challenges_off.png", TargetType = typeof(ChallengesPage) },
                new MasterViewMenuItem { Id = 4, Title = "History", Icon="history_on.png",IconOff="history_off.png", TargetType = typeof(HistoryAndMapPage) }

            });
            InitializeComponent();
        }

        private void DoMenuButtonCommand(MasterViewMenuItem menuItem)
        {
            // A missing parameter does nothing.
            if (menuItem == null)
                return;
            // Each press creates a fresh page. The target type needs a public parameterless
            // constructor.
            Page newPage = (Page)System.Activator.CreateInstance(menuItem.TargetType);

            DependencyService.Get<IMessenger>().Publish(new UpdateDetailPageEvent(this, newPage));
        }

    }
}
