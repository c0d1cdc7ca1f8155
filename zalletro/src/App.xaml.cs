/*
 * Builds the app's shared layout values and picks its first page. The constructor reads the static
 * ScreenWidth and ScreenHeight and derives sizes from them. It writes those sizes into the
 * resource dictionary that InitializeComponent loads, and on iOS screens taller than 568 it also
 * scales the paddings. It then chooses the start page from the user's enrollment status and stored
 * dogs. While the app runs, OnSleep and OnResume publish BackgroundStatusMessage on the messenger,
 * which is fetched as the last step of the constructor.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using zalletro.Controls;
using zalletro.Messages;
using zalletro.Pages;
using zalletro.Services;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using AppCompatApplication = Xamarin.Forms.PlatformConfiguration.AndroidSpecific.AppCompat.Application;
using static zalletro.Services.UserService;
namespace zalletro
{
	public partial class App : Application
	{
        /// <summary>
        /// Assigned only at the end of the constructor, after the start page is chosen; OnSleep and
        /// OnResume depend on it being set by then.
        /// </summary>
        protected readonly  IMessenger _messenger;


		/// <summary>
		/// Read by the constructor, so it must already hold the device height before App is
		/// constructed; every height resource below is a fraction of it.
		/// </summary>
		public static float ScreenHeight { get; set; }
		public static float ScreenWidth { get; set; }
		public static bool IsAndroidDevice { get; set; }

        public App ()
		{
            // On Android, turns off Appearing on resume and Disappearing on pause, so pages get no
            // lifecycle events from app pause and resume; OnSleep and OnResume publish a message
            // for that instead.
            AppCompatApplication.SendAppearingEventOnResume(AppCompatApplication.SendDisappearingEventOnPause(On<Android>(), false), false);

            InitializeComponent();

            IResizeImageService imageService = DependencyService.Get<IResizeImageService>();
            // Width of the banner image as reported by the platform resize service; it is kept as
            // the banner column width unless the screen check further down widens it.
            double red_banner_width = imageService.GetImageSize("login_red_banner.png").Width;

            GridLength red_banner_size = new GridLength(red_banner_width);
            this.Resources["red_banner_size"] = red_banner_size;


            GridLength tab_page_height = new GridLength(imageService.TabPageHeight());

            // The platform check sets IsAndroidDevice; tab_page_height gets a zero GridLength in
            // both branches.
            if (Device.RuntimePlatform == "Android")
            {
                IsAndroidDevice = true;
                this.Resources["tab_page_height"] = new GridLength(0);
            }
            else
            {
                IsAndroidDevice = false;
                this.Resources["tab_page_height"] = new GridLength(0);
            }


            // Widens the banner column to 95% of the screen when the image covers less than that,
            // and otherwise keeps the image width. For example, a 280 banner on a 320 screen gives
            // 0.875, so the column becomes 304; a 310 banner gives 0.97 and stays 310.
            this.Resources["red_banner_size"] = (red_banner_width /(double) ScreenWidth) < 0.95 ? new GridLength((double)ScreenWidth * 0.95) : red_banner_size;



            this.Resources["screen_height_Double"] =  (double)ScreenHeight;
            this.Resources["screen_width_Double"] = (double)ScreenWidth;

            this.Resources["screen_height_77_Double"] = (double)(ScreenHeight*0.77);
            this.Resources["screen_width_80_Double"] = (double)(ScreenWidth * 0.8);
            this.Resources["screen_height_80_Double"] = (double)(ScreenHeight * 0.8);
            this.Resources["screen_height_84_Double"] =(double)(ScreenHeight * 0.84);

            this.Resources["dashboardHorizontalListViewWidth"] = (double)(ScreenWidth*0.7);

            this.Resources["screen_width_90_Double"] = (double)(ScreenWidth *0.9);


            this.Resources["screen_height_80_GridLength"] = new GridLength(ScreenHeight*0.8);



            // Fixed height taken off the screen before sizing the popup; a 568-high screen gives
            // (568 - 160) * 0.93 = 379.44.
            int ypadding = 160;
            this.Resources["WinningWalkersPopup_height"] = (double)((ScreenHeight - ypadding) * 0.93);
            this.Resources["WinningWalkersPopup_height_Double"] =(double)((ScreenHeight - ypadding) * 0.93);

            this.Resources["map_image_witdh"] = (double)(ScreenWidth*0.7375);
            this.Resources["map_image_height"] = (double)(ScreenHeight * 0.4745);
            this.Resources["SignUpPageHeightDouble"] =(double)(ScreenHeight * 0.84);


            // Only iOS screens taller than 568 get the enlarged layout; Android and smaller iOS
            // screens keep the values set above.
            if (ScreenHeight > 568 && Device.RuntimePlatform == "iOS")
            {
                double increment = 1.5;

                // Caps the sign-up page at 568 instead of 84% of the taller screen.
                this.Resources["SignUpPageHeightDouble"] =(double)568;

                // Each padding is read back from the dictionary and multiplied, so every padding
                // key must already exist there as a double; a missing key or a value of another
                // type throws here, inside the constructor.
                this.Resources["padding_4"] = (double)this.Resources["padding_4"]*increment;
                this.Resources["padding_8"] = (double)this.Resources["padding_8"] * increment;
                this.Resources["padding_12"] = (double)this.Resources["padding_12"] * increment;
                this.Resources["padding_16"] = (double)this.Resources["padding_16"] * increment;
                this.Resources["padding_20"] = (double)this.Resources["padding_20"] * increment;
                this.Resources["padding_24"] = (double)this.Resources["padding_24"] * increment;
                this.Resources["padding_32"] = (double)this.Resources["padding_32"] * increment;
                this.Resources["padding_40"] = (double)this.Resources["padding_40"] * increment;

                // These thicknesses are built from literal sizes, not from the padding resources,
                // so 4 becomes 6 and 40 becomes 60.
                this.Resources["padding_4_top_thickness"] = new Thickness(0, 4*increment,0,0);
                this.Resources["padding_8_top_thickness"] = new Thickness(0, 8 * increment, 0, 0);
                this.Resources["padding_12_top_thickness"] = new Thickness(0, 12 * increment, 0, 0);
                this.Resources["padding_16_top_thickness"] = new Thickness(0, 16 * increment, 0, 0);
                this.Resources["padding_20_top_thickness"] = new Thickness(0, 20 * increment, 0, 0);
                this.Resources["padding_24_top_thickness"] = new Thickness(0, 24 * increment, 0, 0);
                this.Resources["padding_28_top_thickness"] = new Thickness(0, 28* increment, 0, 0);
                this.Resources["padding_32_top_thickness"] = new Thickness(0, 32 * increment, 0, 0);
                this.Resources["padding_40_top_thickness"] = new Thickness(0, 40 * increment, 0, 0);

                this.Resources["share_panel_padding_thickness"] = new Thickness(20 * increment, 20 * increment, 20 * increment, 20 * increment);


                 this.Resources["map_image_height"] = (double)(ScreenHeight * 0.58);

                this.Resources["dashboardHorizontalListViewWidth"] = (double)(ScreenWidth *1.0);

                // On a 375-wide, 667-high screen each dashboard item is 112.5 wide and 133.4 high,
                // and the add-dog image is 112.5 - 10 = 102.5.
                double listViewWidth = (double)(ScreenWidth * 0.3);
                double listViewHeight =(double)(ScreenHeight*0.2);
                this.Resources["dashboardHorizontalListViewItemHeight"] = listViewHeight;
                this.Resources["dashboardHorizontalListViewItemWidth"] =  listViewWidth;

                this.Resources["dashboarDogAddImageWidth"] = (double)(listViewWidth-10);


                // Replaces the 0.93 factor with 0.86; at height 667 this gives (667 - 160) * 0.86
                // = 436.02.
                this.Resources["WinningWalkersPopup_height"] =(double)((ScreenHeight - ypadding) * 0.86);
                this.Resources["WinningWalkersPopup_height_Double"] = (double)((ScreenHeight - ypadding) * 0.86);

                // Screens taller than 667 get a 70 top margin on the history map; those between
                // 569 and 667 get 44.
                if (ScreenHeight > 667)
                {
                    this.Resources["history_map_page_margin"] = new Thickness(0, 70, 0,0);
                }else
                {
                    this.Resources["history_map_page_margin"] = new Thickness(0, 44, 0,0);
                }
            }



            // Hands ThreadHelper the id of the thread running the constructor before any page is
            // created.
            ThreadHelper.Initialize(Environment.CurrentManagedThreadId);
            CheckForNewUser();
            _messenger = DependencyService.Get<IMessenger>();
        }

        /// <summary>
        /// Sends users whose enrollment is not complete to the login page inside a navigation page;
        /// enrolled users go on to the dog check, which sets MainPage.
        /// </summary>
        public async void CheckForNewUser()
        {
            var userService = DependencyService.Get<IUserService>();
            var result = userService.IsUserEnrolled();

            if (result != UserEnrollmentStatus.EnrollmentComplete)
            {
                MainPage = new CustomNavigationPage(new LoginPage());
            }
            else
            {
                await CheckForDogs();
            }
        }

        async Task CheckForDogs()
        {
            IDogService dog_service = DependencyService.Get<IDogService>();
            DependencyService.Get<IPermission>();
            IUserService userService = DependencyService.Get<IUserService>();

            // With no dogs stored, tries ConvertDogs once and counts again. For example, a count
            // of 0 followed by a conversion that yields 2 opens MasterPage, while a count still at
            // 0 falls back to login.
            if (dog_service.DogCount() <= 0)
            {
               dog_service.ConvertDogs();
            }


            if (dog_service.DogCount() <= 0)
            {
                MainPage = new CustomNavigationPage(new LoginPage());
            }else if(dog_service.DogCount() > 0)
            {
                MainPage = new MasterPage();
            }
        }
        protected override void OnStart()
		{
            base.OnStart();

            // Starts App Center with Analytics and Crashes, using one app key per platform in a
            // single semicolon-separated string.
            AppCenter.Start("ios={Your iOS App secret here};" +
               "uwp={Your UWP App secret here};" +
               "android={Your Android App secret here};",
                  typeof(Analytics), typeof(Crashes));


        }

        protected override void OnSleep()
		{
            base.OnSleep();
			// true marks that the app is going to the background; OnResume sends false.
			_messenger.Publish(new BackgroundStatusMessage(this, true));
		}

		protected override void OnResume()
		{
            base.OnResume();
			_messenger.Publish(new BackgroundStatusMessage(this, false));
		}


	}
}
