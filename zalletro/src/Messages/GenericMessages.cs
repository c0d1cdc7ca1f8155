/*
 * Defines the messages passed between parts of the app. Each type subclasses Message, hands its
 * sender to the base constructor and stores its own payload in public properties. Several types
 * carry nothing but the sender, so a receiver reacts to the type alone, as for changes to dogs,
 * sponsors or user status, ad requests, ticks and the end of a workout. The others carry a chosen
 * item, a page or cell index, a background flag, badge values, a location fix or GPS error, a
 * detail page, a workout record or pedometer totals. Every payload property has a public setter,
 * so a receiver can change a message after it is sent.
 */
using System;
using zalletro.Models;
using zalletro.Services;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Rg.Plugins.Popup.Services;
using zalletro.ViewModels;

namespace zalletro.Messages
{
    public class ActivityChosenMessage : Message
    {
        /// <summary>
        /// Pairs the chosen WorkoutTypes row with the SelectedForHistory flag, so one message type
        /// can serve more than one chooser and each receiver can filter on the flag.
        /// </summary>
        public ActivityChosenMessage(object sender, WorkoutTypes selectedActivity, bool selectedForHistory)
            : base(sender)
        {
            this.SelectedActivity = selectedActivity;
            this.SelectedForHistory = selectedForHistory;
        }

        public WorkoutTypes SelectedActivity
        {
            set;
            get;
        }

        public bool SelectedForHistory
        {
            set;
            get;
        }
    }

    public class AvailableSponsorsChangedMessage : Message
    {
        public AvailableSponsorsChangedMessage(object sender)
            : base(sender)
        {

        }
    }

    public class BackgroundStatusMessage : Message
    {
        public bool EnteringBackground { get; set; }
        public BackgroundStatusMessage(object sender, bool enteringBackground)
            : base(sender)
        {
            this.EnteringBackground = enteringBackground;
        }
    }

    public class BadgeValueChangedMessage : Message
    {
        /// <summary>
        /// Both values are stored exactly as passed: BadgeValue is not checked for being
        /// non-negative, and NewBadgeValue travels as a separate flag beside it.
        /// </summary>
        public BadgeValueChangedMessage(object sender, int badgeValue, bool newBadgeValue)
            : base(sender)
        {
            this.BadgeValue = badgeValue;
            this.NewBadgeValue = newBadgeValue;
        }

        public int BadgeValue
        {
            set;
            get;
        }

        public bool NewBadgeValue
        {
            set;
            get;
        }
    }

    public class BreedChosenMessage : Message
    {
        /// <summary>
        /// ReferenceID is stored as passed next to the chosen breed, with no check here against any
        /// known id.
        /// </summary>
        public BreedChosenMessage(object sender, Breeds selectedBreed, int referenceID)
            : base(sender)
        {
            this.SelectedBreed = selectedBreed;
            this.ReferenceID = referenceID;
        }

        public Breeds SelectedBreed
        {
            set;
            get;
        }

        public int ReferenceID { get; set; }
    }

    public class ChangeHistoryCarouselPageEvent : Message
    {
        /// <summary>
        /// The index is stored as given with no range check, so a receiver must itself reject
        /// values outside its page count; the same holds for the cell and main tab events below.
        /// </summary>
        public ChangeHistoryCarouselPageEvent(object sender, int pageNumber)
            : base(sender)
        {
            this.PageNumber = pageNumber;
        }

        public int PageNumber { get; set; }
    }

    public class ChangeHistoryCellPageEvent : Message
    {
        public ChangeHistoryCellPageEvent(object sender, int cellNumber)
            : base(sender)
        {
            this.CellNumber = cellNumber;
        }

        public int CellNumber { get; set; }
    }


    public class ChangeMainTabPageEvent : Message
    {
        public ChangeMainTabPageEvent(object sender, int pageNumber)
            : base(sender)
        {
            this.PageNumber = pageNumber;
        }
        public int PageNumber { get; set; }
    }

    public class DisplayFullScreenAdsMessage : Message
    {
        public DisplayFullScreenAdsMessage(object sender)
            : base(sender)
        {
        }
    }

    public class DogsChangedMessage : Message
    {
        /// <summary>
        /// Carries nothing but the sender, so a receiver learns only that dogs changed and must
        /// read the current list itself.
        /// </summary>
        public DogsChangedMessage(object sender)
            : base(sender)
        {

        }
    }

    public class GPSErrorMessage : Message
    {
        /// <summary>
        /// Wraps the LocationErrorCode as given, so receivers can branch on the kind of error.
        /// </summary>
        public GPSErrorMessage(object sender, LocationErrorCode errorCode)
            : base(sender)
        {
            this.ErrorCode = errorCode;
        }

        public LocationErrorCode ErrorCode { get; set; }
    }

    public class LocationMessage : Message
    {
        /// <summary>
        /// accuracyRating defaults to 0 when omitted, so a receiver cannot tell an omitted rating
        /// from an explicit 0.
        /// </summary>
        public LocationMessage(object sender, GeoLocation location, int accuracyRating = 0)
            : base(sender)
        {
            this.Location = location;
            this.AccuracyRating = accuracyRating;
        }

        public GeoLocation Location { get; set; }

        public int AccuracyRating { get; set; }
    }

    /// <summary>
    /// Has the same shape as LocationMessage but is a distinct type, so a subscriber picks coarse
    /// or regular fixes by the message type it listens for.
    /// </summary>
    public class CoarseLocationMessage : Message
    {
        public CoarseLocationMessage(object sender, GeoLocation location, int accuracyRating = 0)
            : base(sender)
        {
            this.Location = location;
            this.AccuracyRating = accuracyRating;
        }

        public GeoLocation Location { get; set; }

        public int AccuracyRating { get; set; }
    }

    public class ShowAdMessage: Message
    {
        public ShowAdMessage(object sender)
            : base(sender)
        {
        }
    }

    public class ShelterChosenMessage : Message
    {
        public ShelterChosenMessage(object sender, Shelters newShelter)
            : base(sender)
        {
            this.Shelter = newShelter;
        }

        public Shelters Shelter { get; set; }
    }

    public class TickMessage : Message
    {
        /// <summary>
        /// Carries no time value; a receiver that needs the current time must read the clock
        /// itself.
        /// </summary>
        public TickMessage(object sender)
           : base(sender)
        {
        }
    }
    public class TimeFrameChosenMessage : Message
    {
        public TimeFrameChosenMessage(object sender, Timeframes selectedTimeFrame)
            : base(sender)
        {
            this.SelectedTimeFrame = selectedTimeFrame;
        }

        public Timeframes SelectedTimeFrame
        {
            set;
            get;
        }
    }

    public class UpdateDetailPageEvent : Message
    {
        public UpdateDetailPageEvent(object sender, Page page)
            : base(sender)
        {
            // assign the detail page 
            this.DetailPage = page;
        }

        public Page DetailPage { get; set; }
    }

    public class UserStatusChangedMessage : Message
    {
        public UserStatusChangedMessage(object sender)
            : base(sender)
        {
        }
    }

    public class WorkoutEndedMessage : Message
    {
        public WorkoutEndedMessage(object sender)
            : base(sender)
        {
        }
    }

    public class WorkoutHistoryChangeMessage : Message
    {
        /// <summary>
        /// WorkoutHistoryCell.ProcessOnWorkoutUploadMessage reads Workout.WorkoutHistoryId,
        /// UploadedToServer and MapThumbnailImagePath, so sending this with a null workout makes
        /// that handler throw.
        /// </summary>
        public WorkoutHistoryChangeMessage(object sender, WorkoutHistory workoutHistory)
            : base(sender)
        {
            this.Workout = workoutHistory;
        }

        public WorkoutHistory Workout { get; set; }
    }

    public class PedometerMessage : Message
    {
        /// <summary>
        /// Positional order differs from the property order: duration comes before currentSpeed and
        /// timeStamp is last, and since four of the values are doubles a swapped argument still
        /// compiles.
        /// </summary>
        public PedometerMessage(object sender, int totalStep, double totalDistance, double avgSpeed, double duration, double currentSpeed, DateTime timeStamp)
            : base(sender)
        {
            this.TotalStep = totalStep;
            this.TotalDistance = totalDistance;
            this.TimeStamp = timeStamp;
            this.AvgSpeed = avgSpeed;
            this.Duration = duration;
            this.CurrentSpeed = currentSpeed;
        }

        public int TotalStep { get; set; }
        public double TotalDistance { get; set; }
        public double AvgSpeed { get; set; }
        public double CurrentSpeed { get; set; }
        public double Duration { get; set; }
        public DateTime TimeStamp { get; set; }
    }
}
