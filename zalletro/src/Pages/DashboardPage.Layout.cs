/*
 * Builds the dashboard view tree in code: companion carousel, stats card with progress bar, walk
 * button and ad banner, all bound by property name to the page's binding context.
 */
using Sharpnado.Presentation.Forms.RenderedViews;
using zalletro.Controls;
using zalletro.Effects;
using Xamarin.Forms;

namespace zalletro.Pages
{
    public partial class DashboardPage : BadgeContentPage, ITabPageWithCurrentPage
    {
        BadgeToolbarItem TrophyToolbarItem;
        ContentView RootView;
        Grid MainView;
        StackLayout panel;

        /// <summary>
        /// Reads an application-wide resource; the cast throws if the stored value is another type.
        /// </summary>
        private static T FromResources<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Bindings use string paths, so renaming a view-model property silently blanks its
        /// element.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary();

            TrophyToolbarItem = new BadgeToolbarItem
            {
                Order = ToolbarItemOrder.Primary,
                Priority = 0,
                Text = "Trophy",
                Icon = "trophy.png"
            };
            TrophyToolbarItem.SetBinding(BadgeToolbarItem.BadgeValueProperty, "TrophyItemCount");
            TrophyToolbarItem.SetBinding(MenuItem.CommandProperty, "TrophyCommand");
            TrophyToolbarItem.SetBinding(BadgeToolbarItem.NewBadgeValueProperty, "TrophyNewItem");
            ToolbarItems.Add(TrophyToolbarItem);

            RootView = new ContentView
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };

            MainView = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            MainView.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            MainView.RowDefinitions.Add(new RowDefinition { Height = FromResources<GridLength>("tab_page_height") });

            var background = new Image
            {
                Aspect = Aspect.AspectFill,
                Source = "fullgrassbg.png"
            };
            Grid.SetRow(background, 0);
            Grid.SetRowSpan(background, 2);
            Grid.SetColumn(background, 0);
            MainView.Children.Add(background);

            var contentStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Vertical,
                Spacing = 0
            };
            Grid.SetRow(contentStack, 0);
            Grid.SetColumn(contentStack, 0);

            var companionsListView = new HorizontalListView
            {
                Margin = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center,
                CollectionPadding = new Thickness(10, 0, 10, 0),
                ItemHeight = FromResources<double>("dashboardHorizontalListViewItemHeight"),
                ItemSpacing = 2,
                ItemWidth = FromResources<double>("dashboardHorizontalListViewItemWidth"),
                SnapStyle = SnapStyle.None,
                WidthRequest = FromResources<double>("dashboardHorizontalListViewWidth")
            };
            companionsListView.SetBinding(HorizontalListView.ItemsSourceProperty, "Companions");
            companionsListView.Effects.Add(new CenterLayoutManagerEffect());
            var companionTemplate = CreateDogItemTemplate();
            companionsListView.ItemTemplate = companionTemplate;
            contentStack.Children.Add(companionsListView);

            var cardGrid = new Grid
            {
                Margin = new Thickness(5, 0, 5, 0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Fill,
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            panel = new StackLayout
            {
                Margin = new Thickness(14, 5, 14, 0),
                Padding = new Thickness(14, 0, 14, 0),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Color.White
            };
            Grid.SetRowSpan(panel, 2);

            var levelLabel = new Label
            {
                Margin = FromResources<Thickness>("padding_28_top_thickness"),
                HorizontalOptions = LayoutOptions.Center,
                FontSize = FromResources<double>("font_size_16"),
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black
            };
            levelLabel.SetBinding(Label.TextProperty, "LevelText");
            panel.Children.Add(levelLabel);

            var levelDivider = new BoxView
            {
                Margin = FromResources<Thickness>("padding_8_top_thickness"),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 2,
                WidthRequest = FromResources<double>("item_size_20"),
                Color = FromResources<Color>("silver")
            };
            panel.Children.Add(levelDivider);

            var activityStack = new StackLayout
            {
                Margin = FromResources<Thickness>("padding_12_top_thickness"),
                Orientation = StackOrientation.Horizontal
            };

            var activityLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            var selectActivityTap = new TapGestureRecognizer();
            selectActivityTap.SetBinding(TapGestureRecognizer.CommandProperty, "SelectActivityCommand");
            activityLabel.GestureRecognizers.Add(selectActivityTap);

            var activityText = new FormattedString();
            var youAreSpan = new Span
            {
                FontSize = FromResources<double>("font_size_14"),
                Text = "YOU'RE ",
                TextColor = FromResources<Color>("hoki")
            };
            activityText.Spans.Add(youAreSpan);
            var workoutTypeSpan = new Span
            {
                FontSize = FromResources<double>("font_size_14"),
                TextColor = FromResources<Color>("hoki"),
                TextDecorations = TextDecorations.Underline
            };
            workoutTypeSpan.SetBinding(Span.TextProperty, "WorkoutTypeText");
            activityText.Spans.Add(workoutTypeSpan);
            var forSpan = new Span
            {
                FontSize = FromResources<double>("font_size_14"),
                Text = " For",
                TextColor = FromResources<Color>("hoki")
            };
            activityText.Spans.Add(forSpan);
            activityLabel.FormattedText = activityText;
            activityStack.Children.Add(activityLabel);

            var activityDivider = new BoxView
            {
                Margin = new Thickness(14, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 1,
                Color = FromResources<Color>("silver")
            };
            activityStack.Children.Add(activityDivider);
            panel.Children.Add(activityStack);

            var shelterGrid = new Grid
            {
                Margin = FromResources<Thickness>("padding_4_top_thickness"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            shelterGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            shelterGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var shelterSpacerTop = new Label
            {
                FontSize = FromResources<double>("font_size_16"),
                LineBreakMode = LineBreakMode.TailTruncation,
                Text = " ",
                TextColor = Color.White
            };
            Grid.SetRow(shelterSpacerTop, 0);
            Grid.SetColumn(shelterSpacerTop, 0);
            shelterGrid.Children.Add(shelterSpacerTop);

            var shelterLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = FromResources<double>("font_size_16"),
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 2,
                TextColor = Color.Black
            };
            shelterLabel.SetBinding(Label.TextProperty, new Binding("ShelterName") { TargetNullValue = "CHANGE ORGANIZATION" });
            var changeShelterTap = new TapGestureRecognizer();
            changeShelterTap.SetBinding(TapGestureRecognizer.CommandProperty, "ChangeShelterCommand");
            shelterLabel.GestureRecognizers.Add(changeShelterTap);
            Grid.SetRow(shelterLabel, 0);
            Grid.SetRowSpan(shelterLabel, 2);
            Grid.SetColumn(shelterLabel, 0);
            shelterGrid.Children.Add(shelterLabel);

            var shelterSpacerBottom = new Label
            {
                FontSize = FromResources<double>("font_size_16"),
                LineBreakMode = LineBreakMode.TailTruncation,
                Text = " ",
                TextColor = Color.White
            };
            Grid.SetRow(shelterSpacerBottom, 1);
            Grid.SetColumn(shelterSpacerBottom, 0);
            shelterGrid.Children.Add(shelterSpacerBottom);
            panel.Children.Add(shelterGrid);

            var selectedCompanionsLabel = new Label
            {
                Margin = FromResources<Thickness>("padding_4_top_thickness"),
                FontSize = 12,
                LineBreakMode = LineBreakMode.WordWrap,
                TextColor = Color.Black
            };
            selectedCompanionsLabel.SetBinding(Label.TextProperty, "SelectedCompanions");
            panel.Children.Add(selectedCompanionsLabel);

            var statsDivider = new BoxView
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 1,
                Color = FromResources<Color>("silver")
            };
            panel.Children.Add(statsDivider);

            var statsLayout = new FlexLayout
            {
                Margin = new Thickness(0, 6, 0, 10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Direction = FlexDirection.Row,
                JustifyContent = FlexJustify.SpaceBetween
            };

            var walksStack = new StackLayout { Orientation = StackOrientation.Vertical };
            FlexLayout.SetGrow(walksStack, 1f);
            var walksCaption = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontSize = FromResources<double>("font_size_11"),
                Text = "WALKS",
                TextColor = FromResources<Color>("bright_gray")
            };
            walksStack.Children.Add(walksCaption);
            var walksValue = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 27,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 1,
                TextColor = Color.Black
            };
            walksValue.SetBinding(Label.TextProperty, "AllWalkCount");
            walksStack.Children.Add(walksValue);
            statsLayout.Children.Add(walksStack);

            var walksSeparator = new BoxView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 1,
                Color = Color.FromRgb(191, 191, 191)
            };
            statsLayout.Children.Add(walksSeparator);

            var milesStack = new StackLayout { Orientation = StackOrientation.Vertical };
            FlexLayout.SetGrow(milesStack, 1f);
            var milesCaption = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontSize = FromResources<double>("font_size_11"),
                Text = "MILES",
                TextColor = FromResources<Color>("bright_gray")
            };
            milesStack.Children.Add(milesCaption);
            var milesValue = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 27,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 1,
                TextColor = Color.Black
            };
            milesValue.SetBinding(Label.TextProperty, "AllWalkDistance");
            milesStack.Children.Add(milesValue);
            statsLayout.Children.Add(milesStack);

            var milesSeparator = new BoxView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 1,
                Color = Color.FromRgb(191, 191, 191)
            };
            statsLayout.Children.Add(milesSeparator);

            var pointsStack = new StackLayout { Orientation = StackOrientation.Vertical };
            FlexLayout.SetGrow(pointsStack, 1f);
            var pointsCaption = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontSize = FromResources<double>("font_size_11"),
                Text = "POINTS",
                TextColor = FromResources<Color>("bright_gray")
            };
            pointsStack.Children.Add(pointsCaption);
            var pointsValue = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 27,
                LineBreakMode = LineBreakMode.TailTruncation,
                MaxLines = 1,
                TextColor = Color.Black
            };
            pointsValue.SetBinding(Label.TextProperty, "TotalPoint");
            pointsStack.Children.Add(pointsValue);
            statsLayout.Children.Add(pointsStack);

            panel.Children.Add(statsLayout);
            cardGrid.Children.Add(panel);

            var cardTop = new BoxView
            {
                BackgroundColor = Color.White,
                CornerRadius = new CornerRadius(10)
            };
            cardGrid.Children.Add(cardTop);

            var pointProgressBar = new Controls.ProgressBar
            {
                Margin = new Thickness(5, 5, 5, 5),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Fill,
                HeightRequest = FromResources<double>("dashboardProgressBackHeight"),
                ProgressBackColor = FromResources<Color>("geyser"),
                ProgressBackCornerRadius = 10,
                ProgressColor = FromResources<Color>("orange_peel"),
                ProgressCornerRadius = 10
            };
            pointProgressBar.SetBinding(Controls.ProgressBar.ProgressValueProperty, "PointProgress");
            cardGrid.Children.Add(pointProgressBar);
            contentStack.Children.Add(cardGrid);

            var startWalkingButton = new ButtonImage9path
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = FromResources<double>("font_size_12"),
                HeightRequest = FromResources<double>("loginBlueButtonHeight"),
                TextColor = Color.White
            };
            startWalkingButton.SetBinding(Button.CommandProperty, "StartWalkingCommand");
            startWalkingButton.SetValue(ButtonImage9path.ImageBackground9pathProperty, ImageSource.FromFile("login_green_button.png"));
            startWalkingButton.SetBinding(Button.TextProperty, "StartWalkingButtonText");
            contentStack.Children.Add(startWalkingButton);

            var adBanner = new AdBanner
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Center,
                Size = AdBanner.Sizes.AdaptiveBannerAdSize
            };
            string adUnitId = null;
            if (Device.RuntimePlatform == Device.iOS)
            {
                adUnitId = "ca-app-pub-0000000000000000/IOS_AD_UNIT_ID";
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                adUnitId = "ca-app-pub-0000000000000000/ANDROID_AD_UNIT_ID";
            }
            adBanner.SetValue(AdBanner.AdUnitIdProperty, adUnitId);
            contentStack.Children.Add(adBanner);

            MainView.Children.Add(contentStack);
            RootView.Content = MainView;
            Content = RootView;
        }
    }
}
