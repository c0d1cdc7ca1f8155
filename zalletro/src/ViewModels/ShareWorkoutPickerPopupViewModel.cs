/*
 * Lets the user share a workout as a picture: the view renders the map or graphic, and this view
 * model saves that picture to a file and hands the file path to the platform share service.
 * ShowMap and ShowGraphic are kept opposite, so only one of the two is shown at a time. Pressing
 * share does not capture anything itself. It raises CaptureImageEvent, and the view is expected to
 * answer by calling CaptureImageData with the rendered bytes, which writes the PNG and then starts
 * the share.
 */
using System;
using System.IO;
using System.Windows.Input;
using zalletro.Models;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public class ShareWorkoutPickerPopupViewModel : BaseViewModel
    {

        protected readonly IShareRequestService _shareRequestService;

        WorkoutHistoryCell _workoutHistoryCell;
        public WorkoutHistoryCell WorkoutHistoryCellData
        {
            get { return _workoutHistoryCell; }
            set { SetProperty(ref _workoutHistoryCell, value); }
        }

        bool _showMap = true;
        public bool ShowMap
        {
            get { return _showMap; }
            // Setting ShowMap always sets ShowGraphic to the opposite value. This keeps the two
            // flags mutually exclusive, and the initial true/false pair already follows that rule.
            set
            {
                SetProperty(ref _showMap, value);
                ShowGraphic = !value;
            }
        }

        bool _showGraphic;
        public bool ShowGraphic
        {
            get { return _showGraphic; }
            set { SetProperty(ref _showGraphic, value); }
        }

        ICommand _closeButtonCommand;
        public ICommand CloseButtonCommand
        {
            get
            {
                _closeButtonCommand = _closeButtonCommand ?? new Command(DoCloseButtonCommand);
                return _closeButtonCommand;
            }
        }
        async void DoCloseButtonCommand()
        {
            await PopupNavigationPopAsync();
        }

        ICommand _shareButtonCommand;
        public ICommand ShareButtonCommand
        {
            get
            {
                _shareButtonCommand = _shareButtonCommand ?? new Command(DoShareButtonCommand);
                return _shareButtonCommand;
            }
        }
        /// <summary>
        /// Set by the view. If nothing has subscribed, pressing share does nothing.
        /// </summary>
        public Action CaptureImageEvent;

        /// <summary>
        /// The file name combines the workout id with the id of the last map point. For workout 42
        /// whose last point id is 7, the path is Images/ShareMap_42_7.png. A workout with no
        /// points, or with a null last point, gives ShareMap_42_0.png.
        /// </summary>
        public void CaptureImageData(byte[] dataArray)
        {
            var lastPointID = "0";
            if (WorkoutHistoryCellData.MapPointsCount > 0 && WorkoutHistoryCellData.MapLastPoint != null)
            {
                lastPointID = WorkoutHistoryCellData.MapLastPoint.WorkoutMapsId.ToString();
            }
            var filename = $"ShareMap_{WorkoutHistoryCellData.WorkoutHistoryID}_{lastPointID}.png";
            var filePath = Path.Combine("Images", filename);
            // Ensures the Images folder exists before the write, then shares the written path
            // rather than the raw bytes.
            FileStore.EnsureFolderExists("Images");
            FileStore.WriteAllBytes(filePath, dataArray);
            _shareRequestService.NativeImage(filePath);
        }
        void DoShareButtonCommand()
        {
            CaptureImageEvent?.Invoke();
        }


        public ShareWorkoutPickerPopupViewModel(WorkoutHistoryCell workoutHistoryCell) : base(null)
        {
            _shareRequestService = DependencyService.Get<IShareRequestService>();
            WorkoutHistoryCellData = workoutHistoryCell;
        }

    }
}
