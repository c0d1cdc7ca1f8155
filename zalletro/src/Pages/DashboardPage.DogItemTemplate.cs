using System;
using System.Linq;
using System.Threading.Tasks;
using Sharpnado.Presentation.Forms.Effects;
using zalletro.Controls;
#if OTHER_PROGRAM
using zalletro.Interfaces;
#endif
using zalletro.Models;
#if OTHER_PROGRAM
using zalletro.Pages.Popups;
using zalletro.Pages.Treat;
using AlmeroClient;
#endif
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;


namespace zalletro.Pages
{
    public partial class DashboardPage : BadgeContentPage, ITabPageWithCurrentPage
    {
        // The members up to CreateDogItemTemplate belong to another program (its list view,
        // sniffs, visits, analytics, session logic and pages), which is not part of this app.
#if OTHER_PROGRAM
        DashboardListView _dashboardListView;

        public DashboardPage ()
		{					
			InitializeComponent ();

			DashboardListView dashboardListView = DependencyService.Get<DashboardListView> ();
            _dashboardListView = dashboardListView;
        }

        void OnResumeActive(object sender, EventArgs e)
        {
            DoOnResumeActive();
        }

        async void DoOnResumeActive()
        {
            _dashboardListView.UpdateAggregatedSnifftoolsView();

            int pendingSniffs = await SniffManager.GetPendingUploadedSniffsCount();
            // The badge sums the user's pending uploads and the locally pending sniffs, clamped so
            // it never shows below zero: 2 + 3 shows "5", -4 + 1 shows "0".
            TrophyToolbarItem.BadgeText = Math.Max(0, UserVisits.MyUser.PendingSniffUploads + pendingSniffs) + "";

            // The user info refresh comes after the badge is set, so the badge uses the counts
            // from before this refresh.
            await UserVisits.MyUser.UpdateUserInfo();
        }

        void OnResumeInactive(object sender, EventArgs e)
        {
        }

        protected override void OnAppearing()
		{	
			Helpers.AnalyticsHelper.TrackPage ("Dashboard");
			
            // Each appearance runs the same refresh as a resume.
            OnResumeActive (null, null);		
		}

        protected override bool OnBackButtonPressed()
        {
            App app = App.Current as App;
            // Every back press is reported, whether or not a quit question follows.
            app.Logic.ButtonPressed(AlmeroClient.HomeButton.Back);

            if (app.Logic.CurrentSession == null)
            {
                // Are you sure you want to quit?
                Device.BeginInvokeOnMainThread( async () =>
                {
                    bool toQuit = await this.DisplayAlert("","Are you sure you want to quit?","yes","no");
                    if (toQuit)
                    {
                        if (Device.RuntimePlatform == Device.Android)
                        {
                            // Only Android closes the app here; a second Back is reported on every
                            // platform.
                            DependencyService.Get<ICloseApplication>().Close();
                        }
                        ((App)App.Current).Logic.ButtonPressed(AlmeroClient.HomeButton.Back);
                    }
                });
                // Returning true consumes this back press at once, while the quit question is
                // answered later on the UI thread.
                return true;
            }

            return base.OnBackButtonPressed();
        }


        void SelectCommand(object obj)
        {
            if (((App)(App.Current)).Logic.HasSession)
            {
                Navigation.PushModalAsync(new JumpingPage());
            }
            else
            {
                Navigation.PushModalAsync(new EnrollmentPage());
            }
        }
#endif

        DataTemplate CreateDogItemTemplate()
        {
            return new DataTemplate(() =>
            {
                StackLayout itemLayout = new StackLayout
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Center,
                    Orientation = StackOrientation.Vertical,
                    Spacing = 0
                };
                itemLayout.SetBinding(TapCommandEffect.TapProperty, "SelectCommand");
                // The whole item is passed as the tap parameter.
                itemLayout.SetBinding(TapCommandEffect.TapParameterProperty, ".");

                Image9path dogImage = new Image9path
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Center,
                    Aspect = Aspect.AspectFill,
                    HeightRequest = GetResourceDouble("dashboarDogAddImageWidth"),
                    WidthRequest = GetResourceDouble("dashboarDogAddImageWidth")
                };
                dogImage.SetBinding(Image9path.BorderColorProperty, "BackgroundColor");
                dogImage.SetValue(Image9path.BorderWidthProperty, 4);
                dogImage.SetValue(Image9path.IsRoundedImageProperty, true);
                // Dogs without a picture show default_dog.png.
                dogImage.SetBinding(Image9path.SourceProperty, new Binding("PictureImageSource") { TargetNullValue = "default_dog.png" });
                itemLayout.Children.Add(dogImage);

                Label nameLabel = new Label
                {
                    Margin = new Thickness(0, 7, 0, 0),
                    HorizontalOptions = LayoutOptions.Center,
                    FontSize = GetResourceDouble("font_size_12"),
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = Color.Black
                };
                nameLabel.SetBinding(Label.TextProperty, "Dog.Name");
                itemLayout.Children.Add(nameLabel);

                return new ViewCell { View = itemLayout };
            });
        }

        double GetResourceDouble(string key)
        {
            // Page resources win over application resources; the value must be boxed as a double
            // or the cast throws.
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return (double)value;
            }
            return (double)Application.Current.Resources[key];
        }
    }
}
