/*
 * Relays an image-capture request from the popup's view model to an effect attached to
 * CaptureStackLayout, and hands the resulting bytes back. The view model raises CaptureImageEvent,
 * the page invokes the effect's CaptureImageEvent, and the effect's CaptureImageData callback
 * returns the bytes to the view model.
 */
using System;
using Rg.Plugins.Popup.Pages;
using zalletro.Effects;
using zalletro.ViewModels;
using Xamarin.Forms.Xaml;

namespace zalletro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EndWalkWinPopupPage : PopupPage
    {
        private EndWalkWinPopupViewModel _viewModel;
        private CaptureScreenshotEffect _captureScreenshotEffect;
        
        public EndWalkWinPopupPage()
        {
            InitializeComponent();

            _viewModel = new EndWalkWinPopupViewModel();
            _viewModel.CaptureImageEvent += _viewModel_CaptureImageEvent;
            BindingContext = _viewModel;

            _captureScreenshotEffect = new CaptureScreenshotEffect();
            // The effect is attached to CaptureStackLayout, so that layout is the element it works
            // on.
            CaptureStackLayout.Effects.Add(_captureScreenshotEffect);
            _captureScreenshotEffect.CaptureImageData += _captureScreenshotEffect_CaptureImageData;
        }

        private void  _viewModel_CaptureImageEvent()
        {
            // The page is passed as sender, with empty event arguments.
            _captureScreenshotEffect?.CaptureImageEvent.Invoke(this, EventArgs.Empty);
        }

        private void _captureScreenshotEffect_CaptureImageData(byte[] obj)
        {
            // The byte array goes to the view model unchanged.
            _viewModel.CaptureImageData(obj);
        }
    }
}
