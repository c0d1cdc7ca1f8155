using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using MelveTia;
using Rg.Plugins.Popup.Services;
using Sharpnado.Presentation.Forms.RenderedViews;
using Xamarin.Forms;
using Xunit;
using zalletro.Controls;
using zalletro.ViewModels;

namespace zalletro.Tests
{
    /// <summary>The community ranks, the winning walkers popup and the challenges page of a signed-up user
    /// whose shelter has other walkers on the server; started as StartTests starts it, against a fresh WfadServer.</summary>
    public class CommunityTests : AppTest
    {
        /// <summary>A walker on the server: saved (unless id names one), updated with a shelter and a walk state, with one
        /// walk of the minutes.</summary>
        async Task Walker(string name, string shelterId, string shelter, string state, int minutes, string id = null)
        {
            var user = new apiUsers { email = name.ToLower() + "@example.com", username = name.ToLower() + "@example.com", FirstName = name };
            user.objectId = id ?? (await WfadClient.SaveUser(user, key)).Split('|')[0];
            user.ShelterObjectId = shelterId;
            user.ShelterName = shelter;
            user.ShelterState = "Pennsylvania";
            user.WorkoutState = state;
            await WfadClient.UpdateUser(user, key);
            await WfadClient.SaveWorkout(new apiWorkoutHistory { objectId = "w" + name, User = user.objectId, WorkoutState = Utils.SAVED_WORKOUTSTATE, TotalWorkoutMinutes = minutes.ToString(), CreatedAt = DateTime.Now }, key);
        }

        /// <summary>Ann (150 minutes), Bob (320, walking now) and Cat (40) of one shelter and Dan (500) of another on the
        /// server; Ann is the app's user, signed up with her dog; the app started anew.</summary>
        void StartWithWalkers() => StartSignedUp(onServer: async () =>
        {
            await Walker("Ann", "shPhl00001", "Schuylkill Paws Rescue", Utils.SAVED_WORKOUTSTATE, 150, userId);
            await Walker("Bob", "shPhl00001", "Schuylkill Paws Rescue", Utils.STARTED_WORKOUTSTATE, 320);
            await Walker("Cat", "shPhl00001", "Schuylkill Paws Rescue", Utils.SAVED_WORKOUTSTATE, 40);
            await Walker("Dan", "shPit00002", "Three Rivers Animal Haven", Utils.SAVED_WORKOUTSTATE, 500);
        });

        [Fact]
        public void TheShelterRankListsItsWalkersByPointsWithTheWalkingOneActive()
        {
            StartWithWalkers();

            phone.Tap("Community");
            // The count and the rows come from two calls to the server.
            var shelterRanks = "  Schuylkill Paws Rescue\n  - 1 | Bob | Level 4\n  - 2 | Ann | Level 2\n  - 3 | Cat | Level 1\n";
            Assert.True(phone.WaitFor(() => phone.Screen().Contains("1 Active Walker") && phone.Screen().Contains(shelterRanks)), phone.Screen());
            var screen = phone.Screen();
            Assert.DoesNotContain("Dan", screen);
            var ranks = ((CommunityViewModel)HideableTabbedPage.Instance.CurrentPage.BindingContext).RankData.Cast<CommunityRankViewModel>();
            Assert.Equal(new[] { true, false, false }, ranks.Select(r => r.ActiveWalker));
            // All walkers: Dan of the other shelter first.
            phone.Tap("MELVETIA");
            Assert.True(phone.WaitFor("- 1 | Dan | Level 6"), phone.Screen());
            Assert.Contains("- 1 | Dan | Level 6\n  - 2 | Bob | Level 4\n  - 3 | Ann | Level 2\n  - 4 | Cat | Level 1\n", phone.Screen());
            // The pack's button tapped twice, a moment apart: the second load takes the place of the first, still running.
            var community = (CommunityViewModel)HideableTabbedPage.Instance.CurrentPage.BindingContext;
            community.ShowYourPackCommand.Execute(null);
            System.Threading.Thread.Sleep(200);
            community.ShowYourPackCommand.Execute(null);
            Assert.True(phone.WaitFor(shelterRanks), phone.Screen());
            phone.Wait(2);
            Assert.Equal(3, community.RankData.Count);
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void TheTrophyShowsTheWinningWalkersCardsWithTheServersTextSwipesAndShares()
        {
            StartWithWalkers();

            phone.Tap("Trophy");
            Assert.True(phone.WaitFor("| Dan | PITTSBURGH - PA |"), phone.Screen());
            var cards = phone.Screen().Split('\n').Where(line => line.Contains("Thank you for walking!")).ToList();
            Assert.Equal(new[] { "Ann", "Bob", "Cat", "Dan" }, cards.Select(card => card.Split(" | ")[3]));
            Assert.Contains("| Thank you for walking! | [popup_close] | Ann | PHILADELPHIA - PA | Your walks this week earned a donation for your shelter. | Schuylkill Paws Rescue |", cards[0]);
            // A swipe to the left shows the next card, one to the right the one before.
            var popup = PopupNavigation.Instance.PopupStack.Single();
            var cardList = ((StackLayout)popup.Content).Children.OfType<HorizontalListView>().Single();
            Swipe(popup, SwipeDirection.Left);
            Assert.Equal(1, cardList.CurrentIndex);
            Swipe(popup, SwipeDirection.Right);
            Assert.Equal(0, cardList.CurrentIndex);
            // The card shared: its capture effect (zalletro.Droid's, attached to the card) gives it as a PNG, which the app sends to
            // the share chooser.
            phone.Tap("share_native_icon");
            var send = (Intent)Context.StartedActivities.Last().Extras["android.intent.extra.INTENT"];
            Assert.Equal((Intent.ActionSend, "image/png"), (send.Action, send.Type));
            Assert.EndsWith("/ShareWinningWalkers.png", send.Extras[Intent.ExtraStream].ToString());
            Assert.Empty(phone.Crashes);
        }

        /// <summary>A swipe over the popup, as the platform reports it to the popup's swipe gestures.</summary>
        void Swipe(Rg.Plugins.Popup.Pages.PopupPage popup, SwipeDirection direction)
        {
            var view = popup.Content;
            view.GestureRecognizers.OfType<SwipeGestureRecognizer>().Single(g => g.Direction == direction).SendSwiped(view, direction);
            phone.Pump();
        }

        [Fact]
        public void TheChallengesPageShowsTheUsersChallengesAddress()
        {
            StartWithWalkers();

            phone.Tap("Challenges");
            var address = "http://group.example/default.aspx?User=" + userId;
            Assert.True(phone.WaitFor("web " + address), phone.Screen());
            // The web view loads it (Android's web view renderer reports the navigation first): the page keeps it.
            var web = (WebView)((Grid)((ContentView)((ContentPage)HideableTabbedPage.Instance.CurrentPage).Content).Content).Children.OfType<StackLayout>().Single().Children[0];
            var opened = Forms.OpenedUris.Count;
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, web.Source, address);
            ((IWebViewController)web).SendNavigating(navigating);
            Assert.False(navigating.Cancel);
            Assert.Equal(opened, Forms.OpenedUris.Count);
            Assert.Empty(phone.Crashes);
        }
    }
}
