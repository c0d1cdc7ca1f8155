/*
 * Holds the app's data models. Most classes are plain rows for the SQLite-net ORM, marked with its
 * PrimaryKey, AutoIncrement, Indexed and Ignore attributes, while Sponsor, Coordinates,
 * GeoLocation, Shelters, States and Timeframes carry no such attributes. WorkoutHistoryCell and
 * SelectableDog are bindable view models built on BaseViewModel: they fetch their services from
 * DependencyService in their constructors, route property changes through SetProperty and expose
 * commands that only invoke callback actions assigned by their owners. WorkoutHistoryCell lazily
 * loads its map points through IWorkoutService, keyed by its WorkoutHistoryID, and SelectableDog
 * resizes and re-saves a dog's picture when Dog is assigned. DogAgeValueConverter turns a
 * birthdate into an age label for bindings, and back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using SQLite;
using zalletro.Services;
using zalletro.ViewModels;
using zalletro.Messages;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using System.Globalization;

namespace zalletro.Models
{
    public class Sponsor
    {
        public string Name { get; set; }
        public string UniqueID { get; set; }
        public string ImageURL { get; set; }
        public string WebsiteURL { get; set; }
        public string ShareImageURL { get; set; }

        /// <summary>
        /// Two Sponsor objects are equal when their UniqueID strings match, which includes both
        /// being null; any other object falls back to object.Equals, which compares references.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Sponsor)
                return (obj as Sponsor).UniqueID == this.UniqueID;
            else
                return base.Equals(obj);
        }
    }

    public class Coordinates
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        /// <summary>
        /// Latitude and Longitude always hold a value (0 by default), while the nullable members
        /// let a missing reading stay null instead of reading as zero.
        /// </summary>
        public double? Accuracy { get; set; }
        public double? Altitude { get; set; }
        public double? AltitudeAccuracy { get; set; }
        public double? Heading { get; set; }
        public double? HeadingAccuracy { get; set; }
        public double? Speed { get; set; }
        public bool? HasAccuracy { get; set; }
        public int? SignalStrength { get; set; }
    }

    public class GeoLocation
    {
        /// <summary>
        /// Creates an empty Coordinates so the property is never null on a new object, and stamps
        /// the local time; DateTime.Now converts implicitly to a DateTimeOffset carrying the local
        /// offset.
        /// </summary>
        public GeoLocation()
        {
            this.Coordinates = new Coordinates();
            this.Timestamp = DateTime.Now;
        }

        public Coordinates Coordinates { get; set; }

        public DateTimeOffset Timestamp { get; set; }
    }

    public class CurrentUserPointAndLevel
    {
        /// <summary>
        /// The user object id is the primary key, so a second row with the same id cannot be
        /// inserted as a new row; point and level values are kept as strings and need parsing
        /// before any arithmetic.
        /// </summary>
        [PrimaryKey]
        public string UserObjectId { get; set; }

        public string FirstName { get; set; }

        public string ActiveWalker { get; set; }

        public string DogName { get; set; }

        public string ShelterName { get; set; }

        public string TotalPoints { get; set; }

        public string PointsTowardsNextLevel { get; set; }

        public string PointsNeededForNextLevel { get; set; }

        public string CurrentLevel { get; set; }
    }

    public class CurrentUserStatistics
    {
        /// <summary>
        /// Generated by SQLite on insert, so a new object keeps 0 here until it is stored.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public int UserStatisticsId { get; set; }

        public int TotalNumOfWorkouts { get; set; }

        public double TotalNumOfMiles { get; set; }

        public double TotalNumOfWorkoutMinutes { get; set; }
    }

    public class Dogs
    {
        [AutoIncrement, PrimaryKey]
        public int DogId { get; set; }

        public string Name { get; set; }

        public string Gender { get; set; }

        public string Birthyear { get; set; }

        public string PicPath { get; set; }

        public bool RemoveAsOptionFromAllActivities { get; set; }

        public bool EnableForAllActivitiesByDefault { get; set; }

        public string DogBreed { get; set; }

        public bool PureBreed { get; set; }

        public DateTime TimeStamp { get; set; }

        public bool Deleted { get; set; }

        /// <summary>
        /// Stamps the local creation time on every new object, so TimeStamp is not left at
        /// DateTime.MinValue unless a caller sets it.
        /// </summary>
        public Dogs()
        {
            this.TimeStamp = DateTime.Now;
        }
    }

    public class SyncedDogs
    {
        /// <summary>
        /// Backing field for objectId, which the getter fills from ParseID when empty.
        /// </summary>
        private string _objectId;

        [PrimaryKey, AutoIncrement]
        public int DogId { get; set; }

        public string Name { get; set; }

        public string Gender { get; set; }

        public DateTime Birthdate { get; set; }

        public string PicPath { get; set; }

        public bool RemoveAsOptionFromAllActivities { get; set; }

        public bool EnableForAllActivitiesByDefault { get; set; }

        public string PrimaryBreed { get; set; }

        public string SecondaryBreed { get; set; }

        public bool PureBreed { get; set; }

        public DateTime Modified { get; set; }

        public DateTime TimeStamp { get; set; }

        public string objectId
        {
            set
            {
                _objectId = value;
            }

            // When no id has been set (null or empty) and ParseID has text, the getter copies
            // ParseID in and keeps it: with _objectId null and ParseID "a1" it returns "a1", and a
            // later change of ParseID is no longer seen. Setting objectId to an empty string turns
            // the fallback back on.
            get
            {

                if (string.IsNullOrEmpty(_objectId) && !string.IsNullOrEmpty(ParseID))
                    _objectId = ParseID;

                return _objectId;
            }
        }

        public string OwnerEmail { get; set; }

        public string DogUUID { get; set; }

        public bool Deleted { get; set; }

        public DateTime? DeletedTimeStamp { get; set; }

        /// <summary>
        /// SelectableDog sets this to true after it replaces the dog's picture with a resized copy
        /// and saves the dog.
        /// </summary>
        public bool NeedUpdateServer { get; set; }

        /// <summary>
        /// Ignore keeps this computed value out of the table; it joins the fields with no
        /// separator, nulls become empty text, and PureBreed adds "True" or "False".
        /// </summary>
        [Ignore]
        public string StringID
        {
            get
            {
                return this.Name + this.Gender + this.PrimaryBreed + this.SecondaryBreed + PureBreed.ToString();
            }
        }

        public string ParseID { get; set; }
    }

    public class DogAgeValueConverter : IValueConverter
    {
        /// <summary>
        /// Casts the bound value to DateTime, so null or any other type throws, then
        /// integer-divides the whole days since birth by 365: 400 days gives 1 and the text "1",
        /// while 200 days gives 0 and "Puppy". A future birthdate gives 0 or a negative number and
        /// so also "Puppy".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var dogBirthdate = (DateTime)value;
            var age = (DateTime.Now - dogBirthdate).Days / 365;
            if (age<1)
            {
                return "Puppy";
            }
            return age.ToString();
        }

        /// <summary>
        /// "Puppy" maps to exactly one year before now; any other text goes through int.Parse, so
        /// "3" gives now minus three years, while null throws ArgumentNullException and non-numeric
        /// text throws FormatException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var dogAge = (string)value;
            return dogAge == "Puppy" ? DateTime.Now.AddYears(-1) : DateTime.Now.AddYears(-1 * int.Parse(dogAge));
        }
    }

    /// <summary>
    /// Each row ties one DogId, with its name copied alongside, to one WorkoutHistoryId.
    /// </summary>
    public class DogsInWorkouts
    {
        [AutoIncrement, PrimaryKey]
        public int DogsInWorkoutsId { get; set; }

        public int WorkoutHistoryId { get; set; }

        public string DogName { get; set; }

        public int DogId { get; set; }
    }

    public class People
    {
        [AutoIncrement, PrimaryKey]
        public int PeopleId { get; set; }

        public string objectId { get; set; }

        public string UserId { get; set; }

        public string Password { get; set; }

        public DateTime TimeStamp { get; set; }

        public string Username { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string ZipCode { get; set; }

        public string NonConfirmedEmail { get; set; }

        public string ConfirmedEmail { get; set; }

        public string PicPath { get; set; }

        public string emailValidationSent { get; set; }

        public string emailConfirmed { get; set; }

        public string serverConfirmed { get; set; }

        public string Shelter { get; set; }

        public string ShelterState { get; set; }

        public string ShelterObjectId { get; set; }

        public string ShelterUniqueId { get; set; }

        public string ActiveInd { get; set; }

        public TimeSpan? NotificationTime { get; set; }

        public string GoalMiles { get; set; }

        public string WorkoutObjectId { get; set; }

        public DateTime WorkoutCreatedAt { get; set; }

        public string WorkoutState { get; set; }

        public double? LastKnownLatitude { get; set; }

        public double? LastKnownLongitude { get; set; }

        public string PushDeviceToken { get; set; }

        public bool PushSelectionDone { get; set; }

        /// <summary>
        /// New People objects start active with ActiveInd "Y" and stamped with the local time.
        /// </summary>
        public People()
        {
            TimeStamp = DateTime.Now;
            ActiveInd = "Y";
        }
    }

    public class WorkoutHistory
    {
        [AutoIncrement, PrimaryKey]
        public int WorkoutHistoryId { get; set; }

        public int WorkoutTypeID { get; set; }

        public double Duration { get; set; }

        public double Distance { get; set; }

        public double AverageSpeed { get; set; }

        public double Calories { get; set; }

        public string ShelterName { get; set; }

        public string ShelterUniqueId { get; set; }

        public double StartingLatitude { get; set; }

        public double StartingLongitude { get; set; }

        public double EndingLatitude { get; set; }

        public double EndingLongitude { get; set; }

        public DateTime TimeStamp { get; set; }

        public string AutoEnded { get; set; }

        public string DogNamesAndIds { get; set; }

        /// <summary>
        /// Kept as text: WorkoutHistoryCell.ProcessOnWorkoutUploadMessage treats only the exact
        /// value "YES" as uploaded, so "yes", null or any other value reads as not uploaded.
        /// </summary>
        public string UploadedToServer { get; set; }

        public string SponsorUniqueId { get; set; }

        public bool WorkoutEnded { get; set; }

        public bool WorkoutRebuild { get; set; }

        public bool WorkoutCreatedOnServer { get; set; }

        public bool Storedwalk { get; set; }

        public string MapImagePath { get; set; }

        public string MapThumbnailImagePath { get; set; }

        public string WorkoutState { get; set; }

        /// <summary>
        /// Unique index named objectId: SQLite lets several rows hold NULL in a unique column, so
        /// workouts without an objectId can coexist, but two rows with the same non-null value
        /// cannot.
        /// </summary>
        [Indexed(Name = "objectId", Unique = true)]
        public string objectId { get; set; }
    }

    public class WorkoutHistoryCell: BaseViewModel
    {
        /// <summary>
        /// Resolved once in the constructor and used only by the lazy MapPoints, MapLastPoint and
        /// MapPointsCount getters.
        /// </summary>
        private Services.IWorkoutService _workoutService;

        /// <summary>
        /// Public callback fields run by SetUpEvent and RemoveEvent with this cell; when a field is
        /// null the matching call does nothing.
        /// </summary>
        public Action<WorkoutHistoryCell> SetUpAction;
        public Action<WorkoutHistoryCell> SetUpRemoveEvent;

        public WorkoutHistoryCell():base(null)
        {
            this._workoutService = DependencyService.Get<Services.IWorkoutService>();
        }
        public void SetUpEvent()
        {
            if (this.SetUpAction != null)
                this.SetUpAction(this);
        }

        public void RemoveEvent()
        {
            if (this.SetUpRemoveEvent != null)
                this.SetUpRemoveEvent(this);
        }

        /// <summary>
        /// Ignores messages for other workouts by comparing ids; for a match it maps the "YES" text
        /// to the UploadedToServer flag and assigns the thumbnail path only when it differs, so an
        /// unchanged path triggers no SetProperty call.
        /// </summary>
        public void ProcessOnWorkoutUploadMessage(WorkoutHistoryChangeMessage workoutUploadMessage)
        {
            if (this.WorkoutHistoryID == workoutUploadMessage.Workout.WorkoutHistoryId)
            {
                this.UploadedToServer = workoutUploadMessage.Workout.UploadedToServer == "YES";
                if (MapThumbnailImagePath != workoutUploadMessage.Workout.MapThumbnailImagePath)
                {
                    MapThumbnailImagePath = workoutUploadMessage.Workout.MapThumbnailImagePath;
                }
            }
        }

        /// <summary>
        /// Returns the cell itself, giving bindings a property path to the whole object.
        /// </summary>
        public WorkoutHistoryCell Instance
        {
            get { return this; }
        }

        private bool _Shared;
        public bool Shared
        {
            get
            {
                return _Shared;
            }
            set
            {
                SetProperty<bool>(ref _Shared, value);
            }
        }

        private int _WorkoutHistoryID;
        public int WorkoutHistoryID
        {
            get
            {
                return _WorkoutHistoryID;
            }
            set
            {
                SetProperty<int>(ref _WorkoutHistoryID, value);
            }
        }

        private string _ActivityAndCompanions;
        public string ActivityAndCompanions
        {
            get
            {
                return _ActivityAndCompanions;
            }
            set
            {
                SetProperty<string>(ref _ActivityAndCompanions, value);
            }
        }

        private string _ShelterName;
        public string ShelterName
        {
            get
            {
                return _ShelterName;
            }
            set
            {
                SetProperty<string>(ref _ShelterName, value);
            }
        }

        private string _DateAndTime;
        public string DateAndTime
        {
            get
            {
                return _DateAndTime;
            }
            set
            {
                SetProperty<string>(ref _DateAndTime, value);
            }
        }

        private string _ActivityFor;
        public string ActivityFor
        {
            get
            {
                return _ActivityFor;
            }
            set
            {
                SetProperty<string>(ref _ActivityFor, value);
            }
        }

        private string _Duration;
        public string Duration
        {
            get
            {
                return _Duration;
            }
            set
            {
                SetProperty<string>(ref _Duration, value);
            }
        }

        private string _DurationShort;
        public string DurationShort
        {
            get
            {
                return _DurationShort;
            }
            set
            {
                SetProperty<string>(ref _DurationShort, value);
            }
        }

        private string _Distance;
        public string Distance
        {
            get
            {
                return _Distance;
            }
            set
            {
                SetProperty<string>(ref _Distance, value);
            }
        }

        private string _AvgSpeed;
        public string AvgSpeed
        {
            get
            {
                return _AvgSpeed;
            }
            set
            {
                SetProperty<string>(ref _AvgSpeed, value);
            }
        }

        private long _TimeStampTicks;
        public long TimeStampTicks
        {
            get
            {
                return _TimeStampTicks;
            }
            set
            {
                SetProperty<long>(ref _TimeStampTicks, value);
            }
        }
        
        private bool _HasMapImage = false;
        public bool HasMapImage
        {
            get
            {
                return _HasMapImage;
            }
            set
            {
                SetProperty<bool>(ref _HasMapImage, value);
            }
        }

        private List<SelectableDog> _Companions;
        public List<SelectableDog> Companions
        {
            get
            {
                return _Companions;
            }
            set
            {
                SetProperty<List<SelectableDog>>(ref _Companions, value);
            }
        }

        private List<WorkoutMaps> _MapPoints;
        /// <summary>
        /// Loads the points on first read for the WorkoutHistoryID current at that moment and keeps
        /// them, so WorkoutHistoryID must be set first; a later change of the id does not reload,
        /// and a null result is fetched again on the next read. It has no setter and does not go
        /// through SetProperty.
        /// </summary>
        public List<WorkoutMaps> MapPoints
        {
            get
            {
                if (this._MapPoints == null)
                    this._MapPoints = this._workoutService.GetPoints(this.WorkoutHistoryID, 0, 0);

                return this._MapPoints;
            }
        }

        private WorkoutMaps _MapLastPoint;
        /// <summary>
        /// Cached the same way as MapPoints, through a separate GetLastPoint call rather than from
        /// the loaded list.
        /// </summary>
        public WorkoutMaps MapLastPoint
        {
            get
            {
                if (this._MapLastPoint == null)
                    this._MapLastPoint = this._workoutService.GetLastPoint(this.WorkoutHistoryID);

                return this._MapLastPoint;
            }
        }

        private int? _MapPointsCount;
        /// <summary>
        /// Prefers the loaded MapPoints list and takes its Count; otherwise it asks GetPointsCount
        /// once and caches the number. So a count read before MapPoints is loaded comes from the
        /// service, and once MapPoints has loaded, the list size is used.
        /// </summary>
        public int MapPointsCount
        {
            get
            {
                if (this._MapPoints != null)
                {
                    this._MapPointsCount = this._MapPoints.Count;
                    return this._MapPointsCount.Value;
                }
                else
                {
                    if (!this._MapPointsCount.HasValue)
                    {
                        this._MapPointsCount = this._workoutService.GetPointsCount(this.WorkoutHistoryID);
                        return this._MapPointsCount.Value;
                    }
                    else
                    {
                        if (this._MapPointsCount.HasValue)
                            return this._MapPointsCount.Value;
                        else
                            return 0;
                    }
                }
            }
        }


        private string _MapImagePath;
        public string MapImagePath
        {
            get
            {
                return _MapImagePath;
            }
            set
            {
                SetProperty<string>(ref _MapImagePath, value);
            }
        }

        private string _MapThumbnailImagePath;
        public string MapThumbnailImagePath
        {
            get
            {
                return _MapThumbnailImagePath;
            }
            set
            {
                SetProperty<string>(ref _MapThumbnailImagePath, value);
            }
        }

        private double _SharePossitionX;
        public double SharePossitionX
        {
            get
            {
                return _SharePossitionX;
            }
            set
            {
                SetProperty<double>(ref _SharePossitionX, value);
            }
        }

        private double _SharePossitionY;
        public double SharePossitionY
        {
            get
            {
                return _SharePossitionY;
            }
            set
            {
                SetProperty<double>(ref _SharePossitionY, value);
            }
        }

        private bool _uploadedToServer;
        public bool UploadedToServer
        {
            get
            {
                return _uploadedToServer;
            }
            set
            {
                SetProperty<bool>(ref _uploadedToServer, value);
            }
        }

        /// <summary>
        /// Share receives the cell and SharePossitionX and SharePossitionY as they are when the
        /// command runs, so those positions must be set before it fires.
        /// </summary>
        public Action<WorkoutHistoryCell, double, double> Share { get; set; }
        private ICommand _shareCommand;
        public ICommand ShareCommand
        {
            get
            {
                // The command is built on first read and reused, so every binding gets the same
                // instance.
                this._shareCommand = this._shareCommand ?? new Command(() => this.DoShareCommand());
                return this._shareCommand;
            }
        }

        private void DoShareCommand()
        {
            // Does nothing unless an owner set Share and the cell has a positive WorkoutHistoryID;
            // a default cell with id 0 never shares.
            if (this.Share != null && this.WorkoutHistoryID > 0)
                this.Share(this, this.SharePossitionX, this.SharePossitionY);
        }

        public Action<int> ShowMap { get; set; }
        private ICommand _showMapCommand;
        public ICommand ShowMapCommand
        {
            get
            {
                this._showMapCommand = this._showMapCommand ?? new Command(() => this.DoShowMapCommand());
                return this._showMapCommand;
            }
        }

        private void DoShowMapCommand()
        {
            // Same guard as sharing: ShowMap must be set and the id positive; only the id is
            // passed on.
            if (this.ShowMap != null && this.WorkoutHistoryID > 0)
                this.ShowMap(this.WorkoutHistoryID);
        }
    }

    public class WorkoutMaps
    {
        [AutoIncrement, PrimaryKey]
        public int WorkoutMapsId { get; set; }

        public int WorkoutHistoryId { get; set; }

        public double Lat { get; set; }

        public double Long { get; set; }

        public DateTime TimeStamp { get; set; }

        public int WorkoutSegment { get; set; }

        /// <summary>
        /// Unique index on UUID, so inserting a point whose UUID is already present fails; these
        /// rows are what WorkoutHistoryCell gets back for its map points.
        /// </summary>
        [Indexed(Name = "WorkoutMapsUUID", Unique = true)]
        public string UUID { get; set; }
    }

    /// <summary>
    /// Holds one set of pedometer totals per WorkoutHistoryId, with the same field names as
    /// PedometerMessage; UsePedometerDataForDistance is a stored flag beside them.
    /// </summary>
    public class WorkoutPedometerData
    {
        [AutoIncrement, PrimaryKey]
        public int WorkoutPedometerDataId { get; set; }

        public int WorkoutHistoryId { get; set; }

        public int TotalStep { get; set; }

        public double TotalDistance { get; set; }

        public double AvgSpeed { get; set; }

        public double Duration { get; set; }

        public bool UsePedometerDataForDistance { get; set; }
    }

    public class WorkoutTypes
    {
        [AutoIncrement, PrimaryKey]
        public int WorkoutTypeId { get; set; }

        public string WorkoutName { get; set; }

        public string WorkoutIconFilename { get; set; }

        public double CalorieBurnRate { get; set; }

        public string ActiveInd { get; set; }

        public string Filter { get; set; }

        /// <summary>
        /// New workout types start active with ActiveInd "Y".
        /// </summary>
        public WorkoutTypes()
        {
            ActiveInd = "Y";
        }
    }

    /// <summary>
    /// Plain object without ORM attributes; ShelterChosenMessage carries one as the chosen shelter.
    /// </summary>
    public class Shelters
    {
        public string ShelterName { get; set; }

        public string ShelterCity { get; set; }

        public string ShelterZip { get; set; }

        public string ShelterState { get; set; }

        public string ShelterObjectId { get; set; }

        public string ShelterUniqueId { get; set; }
    }

    public class States
    {
        public string StateName { get; set; }
    }

    public class Timeframes
    {
        public int OrderInList { get; set; }

        public string Description { get; set; }

        public string Units { get; set; }

        public int Value { get; set; }

        public string ActiveInd { get; set; }
    }

    public class SelectableDog : BaseViewModel
    {
        private Services.IDogService dogService;
        private IResizeImageService resizeImageService;
        /// <summary>
        /// Shared by all instances: Selected picks white and the second color when true, and fully
        /// transparent white for both when false.
        /// </summary>
        private static Color SelectedColor = Color.FromRgb(255, 255, 255);
        private static Color SelectedColor2 = Color.FromRgb(75, 174, 180);
        private static Color UnselectedColor = Color.FromRgba(255, 255, 255, 0);

        public SelectableDog() : base(null)
        {
            this.dogService = DependencyService.Get<Services.IDogService>();
            this.resizeImageService = DependencyService.Get<IResizeImageService>();
        }

        private bool _selected;
        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                SetProperty<bool>(ref _selected, value);
                // Both colors are recomputed on every set, after SetProperty, so they follow
                // Selected even when the same value is set again.
                BackgroundColor = Selected ? SelectedColor : UnselectedColor;
                BackgroundColor2 = Selected ? SelectedColor2 : UnselectedColor;
            }
        }

        private Color _backgroundColor;
        public Color BackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                SetProperty<Color>(ref _backgroundColor, value);
            }
        }

        private Color _backgroundColor2;
        public Color BackgroundColor2
        {
            get
            {
                return _backgroundColor2;
            }
            set
            {
                SetProperty<Color>(ref _backgroundColor2, value);
            }
        }

        /// <summary>
        /// Resolves the stored path through FileStore.GetAbsolutePath before building a file
        /// ImageSource; the Dog setter calls this with the dog's PicPath.
        /// </summary>
        public void SetImage(string path)
        {
            this.PictureImageSource = ImageSource.FromFile(FileStore.GetAbsolutePath(path));
        }

        private ImageSource _pictureImageSource;
        public ImageSource PictureImageSource
        {
            get
            {
                return _pictureImageSource;
            }
            set
            {
                SetProperty<ImageSource>(ref _pictureImageSource, value);
            }
        }

        private SyncedDogs _dog;
        public SyncedDogs Dog
        {
            get
            {
                return _dog;
            }
            set
            {
                _dog = value;
                // Null, a blank PicPath or a missing file leaves PictureImageSource as it was.
                if (Dog != null && !string.IsNullOrWhiteSpace(Dog.PicPath) && FileStore.Exists(Dog.PicPath))
                {
                    // Any exception from reading, resizing, writing, saving or deleting is caught
                    // and ignored: the dog stays assigned, and the old picture stays shown if the
                    // failure came before SetImage.
                    try
                    {
                        // Paths already holding "ScaleImage" or ending in defaultdog.jpg are shown
                        // as they are, so a picture is resized only once however often Dog is
                        // reassigned.
                        if (!Dog.PicPath.Contains("ScaleImage") && !Dog.PicPath.EndsWith("defaultdog.jpg", StringComparison.CurrentCulture)) {
                            byte[] rs = null;
                            rs = FileStore.ReadAllBytes(Dog.PicPath);
                            if (rs != null)
                            {
                                  byte[] cs = this.resizeImageService.ResizeImage(rs, 200);
                                  // The "N" format gives 32 hex digits without hyphens, so each
                                  // resized copy gets a new name under Images.
                                  string filePath = "ScaleImage" + Guid.NewGuid().ToString("N") + ".jpg";
                                  string oldFilePath = Dog.PicPath;
                                  string path = System.IO.Path.Combine("Images", filePath);
                                  FileStore.EnsureFolderExists("Images");
                                  // The new file is written and the dog saved with
                                  // NeedUpdateServer set before the old file is deleted, so a
                                  // failure along the way leaves the original picture on disk.
                                  FileStore.WriteAllBytes(path, cs);
                                  rs = cs;
                                  Dog.PicPath = path;
                                  Dog.NeedUpdateServer = true;
                                  dogService.UpdateDog(Dog);
                                  FileStore.Delete(oldFilePath);
                            }
                        }  

                        this.SetImage(Dog.PicPath);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }


        public Action<SelectableDog> OnSelected { get; set; }

        private ICommand _selectCommand;

        public ICommand SelectCommand
        {
            get
            {
                this._selectCommand = this._selectCommand ?? new Command(() => this.DoSelectCommand());
                return this._selectCommand;
            }
        }

        /// <summary>
        /// Only hands this instance to OnSelected; it does not change Selected, so the owner's
        /// callback must do that.
        /// </summary>
        private void DoSelectCommand()
        {
            if (OnSelected != null)
            {
                this.OnSelected(this);
            }
        }
    }

    /// <summary>
    /// Has no access modifier, so it is internal to its assembly; each row records one Shared flag
    /// for a WorkoutHistoryID.
    /// </summary>
    class SharedWorkouts
    {
        [AutoIncrement, PrimaryKey]
        public int ID { get; set; }

        public int WorkoutHistoryID { get; set; }

        public bool Shared { get; set; }
    }

    /// <summary>
    /// DonationCardText
    /// 
    /// Data model let the app, show the donation cards list and donation cards award list
    /// 
    /// </summary>

    public class DonationCardText
    {
        [AutoIncrement, PrimaryKey]
        public int DonationCardTextId { get; set; }

        public string Title { get; set; }

        public string Award { get; set; }
    }

    public class DonationCards
    {
        [AutoIncrement, PrimaryKey]
        public int DonationCardsId { get; set; }

        public string UserObjectId { get; set; }

        public string FirstName { get; set; }

        public string ShelterName { get; set; }

        public string ShelterCity { get; set; }

        public string ShelterState { get; set; }
    }

    /// <summary>
    /// The list of points and level for currently logged in user to its respective Shelter list
    /// </summary>
    public class PointsAndLevelsForShelter : CurrentUserPointAndLevel
    {

    }

    /// <summary>
    /// The list of global points and levels for all user (no shelter constraints)
    /// </summary>
    public class PointsAndLevelsForAllUser : CurrentUserPointAndLevel
    {

    }
}
