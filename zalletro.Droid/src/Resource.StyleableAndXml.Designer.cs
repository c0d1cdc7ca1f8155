#pragma warning disable 1591

namespace zalletro.Droid {

	public partial class Resource {

		public partial class Styleable {

			public static int[] ActionBar, ActionBarLayout, ActionMenuItemView, ActionMenuView, ActionMode,
				ActivityChooserView, AdsAttrs, AlertDialog, AnimatedStateListDrawableCompat,
				AnimatedStateListDrawableItem, AnimatedStateListDrawableTransition, AppBarLayout, AppBarLayoutStates,
				AppBarLayout_Layout, AppCompatImageView, AppCompatSeekBar, AppCompatTextHelper, AppCompatTextView,
				AppCompatTheme, Badge, BottomAppBar, BottomNavigationView, BottomSheetBehavior_Layout, ButtonBarLayout,
				CardView, Chip, ChipGroup, CollapsingToolbarLayout, CollapsingToolbarLayout_Layout, ColorStateListItem,
				CompoundButton, CoordinatorLayout, CoordinatorLayout_Layout, DrawerArrowToggle, DrawerLayout,
				ExtendedFloatingActionButton, ExtendedFloatingActionButton_Behavior_Layout, FloatingActionButton,
				FloatingActionButton_Behavior_Layout, FlowLayout, FontFamily, FontFamilyFont, ForegroundLinearLayout,
				Fragment, FragmentContainerView, GradientColor, GradientColorItem, ItemsViewRendererTheme,
				LinearLayoutCompat, LinearLayoutCompat_Layout, ListPopupWindow, LoadingImageView, MapAttrs,
				MaterialAlertDialog, MaterialAlertDialogTheme, MaterialButton, MaterialButtonToggleGroup,
				MaterialCalendar, MaterialCalendarItem, MaterialCardView, MaterialCheckBox, MaterialRadioButton,
				MaterialShape, MaterialTextAppearance, MaterialTextView, MediaRouteButton, MenuGroup, MenuItem, MenuView,
				NavigationView, PopupWindow, PopupWindowBackgroundState, RecycleListView, RecyclerView,
				ScrimInsetsFrameLayout, ScrollingViewBehavior_Layout, ScrollViewRendererTheme, SearchView,
				ShapeAppearance, SignInButton, Snackbar, SnackbarLayout, Spinner, StateListDrawable,
				StateListDrawableItem, SwipeRefreshLayout, SwitchCompat, SwitchMaterial, TabItem, TabLayout,
				TextAppearance, TextInputLayout, ThemeEnforcement, Toolbar, View, ViewBackgroundHelper, ViewPager2,
				ViewStubCompat;

			static Styleable()
			{
				ActionBar = new int[] {
						2130903096,
						2130903103,
						2130903104,
						2130903233,
						2130903234,
						2130903235,
						2130903236,
						2130903237,
						2130903238,
						2130903264,
						2130903273,
						2130903274,
						2130903294,
						2130903354,
						2130903360,
						2130903366,
						2130903367,
						2130903369,
						2130903381,
						2130903394,
						2130903449,
						2130903498,
						2130903517,
						2130903521,
						2130903522,
						2130903585,
						2130903588,
						2130903661,
						2130903671};

				ActionBarLayout = new int[] {
						16842931};

				ActionMenuItemView = new int[] {
						16843071};

				ActionMenuView = new int[] {
						-1};

				ActionMode = new int[] {
						2130903096,
						2130903103,
						2130903202,
						2130903354,
						2130903588,
						2130903671};

				ActivityChooserView = new int[] {
						2130903312,
						2130903382};

				AdsAttrs = new int[] {
						2130903075,
						2130903076,
						2130903077};

				AlertDialog = new int[] {
						16842994,
						2130903144,
						2130903145,
						2130903437,
						2130903438,
						2130903495,
						2130903553,
						2130903555};

				AnimatedStateListDrawableCompat = new int[] {
						16843036,
						16843156,
						16843157,
						16843158,
						16843532,
						16843533};

				AnimatedStateListDrawableItem = new int[] {
						16842960,
						16843161};

				AnimatedStateListDrawableTransition = new int[] {
						16843161,
						16843849,
						16843850,
						16843851};

				AppBarLayout = new int[] {
						16842964,
						16843919,
						16844096,
						2130903294,
						2130903313,
						2130903429,
						2130903430,
						2130903579};

				AppBarLayoutStates = new int[] {
						2130903573,
						2130903574,
						2130903576,
						2130903577};

				AppBarLayout_Layout = new int[] {
						2130903427,
						2130903428};

				AppCompatImageView = new int[] {
						16843033,
						2130903565,
						2130903659,
						2130903660};

				AppCompatSeekBar = new int[] {
						16843074,
						2130903656,
						2130903657,
						2130903658};

				AppCompatTextHelper = new int[] {
						16842804,
						16843117,
						16843118,
						16843119,
						16843120,
						16843666,
						16843667};

				AppCompatTextView = new int[] {
						16842804,
						2130903091,
						2130903092,
						2130903093,
						2130903094,
						2130903095,
						2130903278,
						2130903279,
						2130903280,
						2130903281,
						2130903283,
						2130903284,
						2130903285,
						2130903286,
						2130903337,
						2130903340,
						2130903348,
						2130903412,
						2130903431,
						2130903621,
						2130903648};

				AppCompatTheme = new int[] {
						16842839,
						16842926,
						2130903040,
						2130903041,
						2130903042,
						2130903043,
						2130903044,
						2130903045,
						2130903046,
						2130903047,
						2130903048,
						2130903049,
						2130903050,
						2130903051,
						2130903052,
						2130903054,
						2130903055,
						2130903056,
						2130903057,
						2130903058,
						2130903059,
						2130903060,
						2130903061,
						2130903062,
						2130903063,
						2130903064,
						2130903065,
						2130903066,
						2130903067,
						2130903068,
						2130903069,
						2130903070,
						2130903074,
						2130903078,
						2130903079,
						2130903080,
						2130903081,
						2130903090,
						2130903122,
						2130903137,
						2130903138,
						2130903139,
						2130903140,
						2130903141,
						2130903147,
						2130903148,
						2130903166,
						2130903173,
						2130903209,
						2130903210,
						2130903211,
						2130903212,
						2130903213,
						2130903214,
						2130903215,
						2130903222,
						2130903223,
						2130903230,
						2130903245,
						2130903270,
						2130903271,
						2130903272,
						2130903275,
						2130903277,
						2130903289,
						2130903290,
						2130903291,
						2130903292,
						2130903293,
						2130903366,
						2130903380,
						2130903433,
						2130903434,
						2130903435,
						2130903436,
						2130903439,
						2130903440,
						2130903441,
						2130903442,
						2130903443,
						2130903444,
						2130903445,
						2130903446,
						2130903447,
						2130903507,
						2130903508,
						2130903509,
						2130903516,
						2130903518,
						2130903525,
						2130903527,
						2130903528,
						2130903529,
						2130903540,
						2130903541,
						2130903542,
						2130903543,
						2130903562,
						2130903563,
						2130903593,
						2130903632,
						2130903634,
						2130903635,
						2130903636,
						2130903638,
						2130903639,
						2130903640,
						2130903641,
						2130903644,
						2130903645,
						2130903673,
						2130903674,
						2130903675,
						2130903676,
						2130903693,
						2130903695,
						2130903696,
						2130903697,
						2130903698,
						2130903699,
						2130903700,
						2130903701,
						2130903702,
						2130903703,
						2130903704};

				Badge = new int[] {
						2130903097,
						2130903107,
						2130903109,
						2130903474,
						2130903500};

				BottomAppBar = new int[] {
						2130903105,
						2130903294,
						2130903325,
						2130903326,
						2130903327,
						2130903328,
						2130903329,
						2130903361};

				BottomNavigationView = new int[] {
						2130903105,
						2130903294,
						2130903386,
						2130903389,
						2130903391,
						2130903392,
						2130903395,
						2130903407,
						2130903408,
						2130903409,
						2130903411,
						2130903493};

				BottomSheetBehavior_Layout = new int[] {
						16843840,
						2130903105,
						2130903113,
						2130903114,
						2130903115,
						2130903116,
						2130903118,
						2130903119,
						2130903120,
						2130903544,
						2130903547};

				ButtonBarLayout = new int[] {
						2130903082};

				CardView = new int[] {
						16843071,
						16843072,
						2130903158,
						2130903159,
						2130903160,
						2130903162,
						2130903163,
						2130903164,
						2130903239,
						2130903240,
						2130903241,
						2130903242,
						2130903243};

				Chip = new int[] {
						16842804,
						16842904,
						16842923,
						16843039,
						16843087,
						16843237,
						2130903169,
						2130903170,
						2130903172,
						2130903174,
						2130903175,
						2130903176,
						2130903178,
						2130903179,
						2130903180,
						2130903181,
						2130903182,
						2130903183,
						2130903184,
						2130903189,
						2130903190,
						2130903191,
						2130903193,
						2130903195,
						2130903196,
						2130903197,
						2130903198,
						2130903199,
						2130903200,
						2130903201,
						2130903305,
						2130903359,
						2130903370,
						2130903374,
						2130903532,
						2130903544,
						2130903547,
						2130903551,
						2130903646,
						2130903649};

				ChipGroup = new int[] {
						2130903168,
						2130903185,
						2130903186,
						2130903187,
						2130903556,
						2130903557};

				CollapsingToolbarLayout = new int[] {
						2130903205,
						2130903206,
						2130903244,
						2130903314,
						2130903315,
						2130903316,
						2130903317,
						2130903318,
						2130903319,
						2130903320,
						2130903534,
						2130903536,
						2130903580,
						2130903661,
						2130903662,
						2130903672};

				CollapsingToolbarLayout_Layout = new int[] {
						2130903422,
						2130903423};

				ColorStateListItem = new int[] {
						16843173,
						16843551,
						2130903083};

				CompoundButton = new int[] {
						16843015,
						2130903142,
						2130903149,
						2130903150};

				CoordinatorLayout = new int[] {
						2130903410,
						2130903578};

				CoordinatorLayout_Layout = new int[] {
						16842931,
						2130903419,
						2130903420,
						2130903421,
						2130903424,
						2130903425,
						2130903426};

				DrawerArrowToggle = new int[] {
						2130903088,
						2130903089,
						2130903110,
						2130903208,
						2130903282,
						2130903351,
						2130903561,
						2130903652};

				DrawerLayout = new int[] {
						2130903294};

				ExtendedFloatingActionButton = new int[] {
						2130903294,
						2130903321,
						2130903359,
						2130903551,
						2130903554};

				ExtendedFloatingActionButton_Behavior_Layout = new int[] {
						2130903111,
						2130903112};

				FloatingActionButton = new int[] {
						2130903105,
						2130903106,
						2130903121,
						2130903294,
						2130903305,
						2130903330,
						2130903331,
						2130903359,
						2130903368,
						2130903475,
						2130903520,
						2130903532,
						2130903544,
						2130903547,
						2130903551,
						2130903690};

				FloatingActionButton_Behavior_Layout = new int[] {
						2130903111};

				FlowLayout = new int[] {
						2130903403,
						2130903432};

				FontFamily = new int[] {
						2130903341,
						2130903342,
						2130903343,
						2130903344,
						2130903345,
						2130903346};

				FontFamilyFont = new int[] {
						16844082,
						16844083,
						16844095,
						16844143,
						16844144,
						2130903339,
						2130903347,
						2130903348,
						2130903349,
						2130903681};

				ForegroundLinearLayout = new int[] {
						16843017,
						16843264,
						2130903350};

				Fragment = new int[] {
						16842755,
						16842960,
						16842961};

				FragmentContainerView = new int[] {
						16842755,
						16842961};

				GradientColor = new int[] {
						16843165,
						16843166,
						16843169,
						16843170,
						16843171,
						16843172,
						16843265,
						16843275,
						16844048,
						16844049,
						16844050,
						16844051};

				GradientColorItem = new int[] {
						16843173,
						16844052};

				ItemsViewRendererTheme = new int[] {
						2130903207};

				LinearLayoutCompat = new int[] {
						16842927,
						16842948,
						16843046,
						16843047,
						16843048,
						2130903274,
						2130903276,
						2130903476,
						2130903550};

				LinearLayoutCompat_Layout = new int[] {
						16842931,
						16842996,
						16842997,
						16843137};

				ListPopupWindow = new int[] {
						16843436,
						16843437};

				LoadingImageView = new int[] {
						2130903194,
						2130903378,
						2130903379};

				MapAttrs = new int[] {
						2130903085,
						2130903151,
						2130903152,
						2130903153,
						2130903154,
						2130903155,
						2130903156,
						2130903157,
						2130903413,
						2130903414,
						2130903415,
						2130903416,
						2130903448,
						2130903451,
						2130903682,
						2130903683,
						2130903684,
						2130903685,
						2130903686,
						2130903687,
						2130903688,
						2130903689,
						2130903692,
						2130903708};

				MaterialAlertDialog = new int[] {
						2130903098,
						2130903099,
						2130903100,
						2130903101};

				MaterialAlertDialogTheme = new int[] {
						2130903452,
						2130903453,
						2130903454,
						2130903455,
						2130903456};

				MaterialButton = new int[] {
						16843191,
						16843192,
						16843193,
						16843194,
						16843237,
						2130903105,
						2130903106,
						2130903252,
						2130903294,
						2130903369,
						2130903371,
						2130903372,
						2130903373,
						2130903375,
						2130903376,
						2130903532,
						2130903544,
						2130903547,
						2130903581,
						2130903582};

				MaterialButtonToggleGroup = new int[] {
						2130903167,
						2130903557};

				MaterialCalendar = new int[] {
						16843277,
						2130903265,
						2130903266,
						2130903267,
						2130903268,
						2130903526,
						2130903705,
						2130903706,
						2130903707};

				MaterialCalendarItem = new int[] {
						16843191,
						16843192,
						16843193,
						16843194,
						2130903387,
						2130903396,
						2130903397,
						2130903404,
						2130903405,
						2130903409};

				MaterialCardView = new int[] {
						16843237,
						2130903161,
						2130903169,
						2130903171,
						2130903532,
						2130903544,
						2130903547,
						2130903575,
						2130903581,
						2130903582};

				MaterialCheckBox = new int[] {
						2130903149,
						2130903691};

				MaterialRadioButton = new int[] {
						2130903691};

				MaterialShape = new int[] {
						2130903544,
						2130903547};

				MaterialTextAppearance = new int[] {
						16844159,
						2130903431};

				MaterialTextView = new int[] {
						16842804,
						16844159,
						2130903431};

				MediaRouteButton = new int[] {
						16843071,
						16843072,
						2130903323,
						2130903324,
						2130903480};

				MenuGroup = new int[] {
						16842766,
						16842960,
						16843156,
						16843230,
						16843231,
						16843232};

				MenuItem = new int[] {
						16842754,
						16842766,
						16842960,
						16843014,
						16843156,
						16843230,
						16843231,
						16843233,
						16843234,
						16843235,
						16843236,
						16843237,
						16843375,
						2130903053,
						2130903071,
						2130903073,
						2130903084,
						2130903232,
						2130903375,
						2130903376,
						2130903501,
						2130903549,
						2130903677};

				MenuView = new int[] {
						16842926,
						16843052,
						16843053,
						16843054,
						16843055,
						16843056,
						16843057,
						2130903519,
						2130903583};

				NavigationView = new int[] {
						16842964,
						16842973,
						16843039,
						2130903294,
						2130903353,
						2130903386,
						2130903388,
						2130903390,
						2130903391,
						2130903392,
						2130903393,
						2130903396,
						2130903397,
						2130903398,
						2130903399,
						2130903400,
						2130903401,
						2130903402,
						2130903406,
						2130903409,
						2130903493};

				PopupWindow = new int[] {
						16843126,
						16843465,
						2130903502};

				PopupWindowBackgroundState = new int[] {
						2130903572};

				RecycleListView = new int[] {
						2130903503,
						2130903506};

				RecyclerView = new int[] {
						16842948,
						16842987,
						16842993,
						2130903332,
						2130903333,
						2130903334,
						2130903335,
						2130903336,
						2130903418,
						2130903531,
						2130903560,
						2130903566};

				ScrimInsetsFrameLayout = new int[] {
						2130903383};

				ScrollingViewBehavior_Layout = new int[] {
						2130903117};

				ScrollViewRendererTheme = new int[] {
						2130903537};

				SearchView = new int[] {
						16842970,
						16843039,
						16843296,
						16843364,
						2130903195,
						2130903231,
						2130903269,
						2130903352,
						2130903377,
						2130903417,
						2130903523,
						2130903524,
						2130903538,
						2130903539,
						2130903584,
						2130903589,
						2130903694};

				ShapeAppearance = new int[] {
						2130903247,
						2130903248,
						2130903249,
						2130903250,
						2130903251,
						2130903253,
						2130903254,
						2130903255,
						2130903256,
						2130903257};

				SignInButton = new int[] {
						2130903146,
						2130903226,
						2130903533};

				Snackbar = new int[] {
						2130903558,
						2130903559};

				SnackbarLayout = new int[] {
						16843039,
						2130903072,
						2130903086,
						2130903102,
						2130903294,
						2130903472};

				Spinner = new int[] {
						16842930,
						16843126,
						16843131,
						16843362,
						2130903517};

				StateListDrawable = new int[] {
						16843036,
						16843156,
						16843157,
						16843158,
						16843532,
						16843533};

				StateListDrawableItem = new int[] {
						16843161};

				SwipeRefreshLayout = new int[] {
						2130903590};

				SwitchCompat = new int[] {
						16843044,
						16843045,
						16843074,
						2130903552,
						2130903564,
						2130903591,
						2130903592,
						2130903594,
						2130903653,
						2130903654,
						2130903655,
						2130903678,
						2130903679,
						2130903680};

				SwitchMaterial = new int[] {
						2130903691};

				TabItem = new int[] {
						16842754,
						16842994,
						16843087};

				TabLayout = new int[] {
						2130903595,
						2130903596,
						2130903597,
						2130903598,
						2130903599,
						2130903600,
						2130903601,
						2130903602,
						2130903603,
						2130903604,
						2130903605,
						2130903606,
						2130903607,
						2130903608,
						2130903609,
						2130903610,
						2130903611,
						2130903612,
						2130903613,
						2130903614,
						2130903615,
						2130903616,
						2130903618,
						2130903619,
						2130903620};

				TextAppearance = new int[] {
						16842901,
						16842902,
						16842903,
						16842904,
						16842906,
						16842907,
						16843105,
						16843106,
						16843107,
						16843108,
						16843692,
						16844165,
						2130903340,
						2130903348,
						2130903621,
						2130903648};

				TextInputLayout = new int[] {
						16842906,
						16843088,
						2130903127,
						2130903128,
						2130903129,
						2130903130,
						2130903131,
						2130903132,
						2130903133,
						2130903134,
						2130903135,
						2130903136,
						2130903258,
						2130903259,
						2130903260,
						2130903261,
						2130903262,
						2130903263,
						2130903297,
						2130903298,
						2130903299,
						2130903300,
						2130903301,
						2130903302,
						2130903306,
						2130903307,
						2130903308,
						2130903309,
						2130903310,
						2130903311,
						2130903355,
						2130903356,
						2130903357,
						2130903358,
						2130903362,
						2130903363,
						2130903364,
						2130903365,
						2130903510,
						2130903511,
						2130903512,
						2130903513,
						2130903514,
						2130903544,
						2130903547,
						2130903567,
						2130903568,
						2130903569,
						2130903570,
						2130903571};

				ThemeEnforcement = new int[] {
						16842804,
						2130903303,
						2130903304};

				Toolbar = new int[] {
						16842927,
						16843072,
						2130903143,
						2130903203,
						2130903204,
						2130903233,
						2130903234,
						2130903235,
						2130903236,
						2130903237,
						2130903238,
						2130903449,
						2130903450,
						2130903473,
						2130903493,
						2130903496,
						2130903497,
						2130903517,
						2130903585,
						2130903586,
						2130903587,
						2130903661,
						2130903663,
						2130903664,
						2130903665,
						2130903666,
						2130903667,
						2130903668,
						2130903669,
						2130903670};

				View = new int[] {
						16842752,
						16842970,
						2130903504,
						2130903505,
						2130903650};

				ViewBackgroundHelper = new int[] {
						16842964,
						2130903105,
						2130903106};

				ViewPager2 = new int[] {
						16842948};

				ViewStubCompat = new int[] {
						16842960,
						16842994,
						16842995};

				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
		
		public class Xml {
			
			// aapt resource value: 0x7f110000
			public const int image_share_filepaths = 2131820544;

			// aapt resource value: 0x7f110001
			public const int standalone_badge = 2131820545;
			
			// aapt resource value: 0x7f110002
			public const int standalone_badge_gravity_bottom_end = 2131820546;
			
			// aapt resource value: 0x7f110003
			public const int standalone_badge_gravity_bottom_start = 2131820547;
			
			// aapt resource value: 0x7f110004
			public const int standalone_badge_gravity_top_start = 2131820548;
			static Xml()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml()
			{
			}
		}
	}
}
#pragma warning restore 1591
