/*
 * Shows a popup for sharing a workout and passes screenshot requests between its view model and a
 * capture effect on CaptureStackLayout. When the view model raises a capture request, the page
 * forwards it to the effect. The page then hands the byte array the effect returns back to the
 * view model. A segmented control switches the map on or off.
 */
using Rg.Plugins.Popup.Pages;
using System;
using zalletro.Effects;
using zalletro.Models;
using zalletro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShareWorkoutPickerPopupPage : PopupPage
    {
        private ShareWorkoutPickerPopupViewModel _viewModel;
        private CaptureScreenshotEffect _captureScreenshotEffect;

        public ShareWorkoutPickerPopupPage(WorkoutHistoryCell workoutHistoryCell)
        {
            InitializeComponent();
            _viewModel = new ShareWorkoutPickerPopupViewModel(workoutHistoryCell);
            _viewModel.CaptureImageEvent += _viewModel_CaptureImageEvent;
            BindingContext = _viewModel;

            // The map image is set only when the cell has a non-blank stored path, which is first
            // resolved to an absolute file path.
            if (!string.IsNullOrWhiteSpace(workoutHistoryCell.MapImagePath))
            {
                ImageMap.Source = ImageSource.FromFile(FileStore.GetAbsolutePath(workoutHistoryCell.MapImagePath));
            }

            _captureScreenshotEffect = new CaptureScreenshotEffect();
            // The effect is attached to the layout and subscribed here, so captured image bytes
            // reach the view model.
            CaptureStackLayout.Effects.Add(_captureScreenshotEffect);
            _captureScreenshotEffect.CaptureImageData += _captureScreenshotEffect_CaptureImageData;
        }

        private void _viewModel_CaptureImageEvent()
        {
            _captureScreenshotEffect.CaptureImageEvent.Invoke(this, EventArgs.Empty);
        }

        private void _captureScreenshotEffect_CaptureImageData(byte[] obj)
        {
            _viewModel.CaptureImageData(obj);
        }

        void Handle_ValueChanged(object sender, SegmentedControl.FormsPlugin.Abstractions.ValueChangedEventArgs e)
        {
            // Segment 0 shows the map and segment 1 hides it; any other index leaves ShowMap
            // unchanged.
            switch (e.NewValue)
            {
                case 0:
                    _viewModel.ShowMap = true;
                    break;
                case 1:
                    _viewModel.ShowMap = false;
                    break;
                default:
                    break;
            }
        }
    }
}
