/*
 * Lets the bound rank view model take a screenshot of one layout in this list cell. The view
 * model's capture event shows the logo, hides the share and close buttons, then asks the attached
 * effect to capture. When the effect returns the image bytes, the buttons come back, the logo
 * hides again, and the bytes go to the view model.
 */
using System;
using zalletro.ViewModels;
using zalletro.Effects;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WinningWalkerViewCell : ViewCell
    {
        CaptureScreenshotEffect _captureScreenshotEffect; 

        public WinningWalkerViewCell()
        {
            InitializeComponent();

            _captureScreenshotEffect = new CaptureScreenshotEffect();
            // The effect sits on CaptureStackLayout, so only that layout is captured.
            CaptureStackLayout.Effects.Add(_captureScreenshotEffect);

            _captureScreenshotEffect.CaptureImageData += _captureScreenshotEffect_CaptureImageData;
        }


        void _captureScreenshotEffect_CaptureImageData(byte[] obj)
        {
            // Restores the on-screen controls before the bytes are handed on.
            MelveTiaLogo.IsVisible = false;
            ShareButton.IsVisible = true;
            CloseButton.IsVisible = true;

            var context = BindingContext as WinningWalkersRankViewModel;
            if (context != null)
                context.CaptureImageData(obj);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            var context = BindingContext as WinningWalkersRankViewModel;
            if (context != null)
                context.CaptureImageEvent += WinningWalkersRankViewModel_CaptureImageEvent;
        }


        void WinningWalkersRankViewModel_CaptureImageEvent()
        {
            // Sets up how the screenshot will look before asking the effect to capture.
            MelveTiaLogo.IsVisible = true;
            ShareButton.IsVisible = false;
            CloseButton.IsVisible = false;

            _captureScreenshotEffect?.CaptureImageEvent.Invoke(this, EventArgs.Empty);
        }

        void Image_ImageOpened(object sender, EventArgs args)
        {
        }

        void Image_ImageFailed(object sender, EventArgs args)
        {
            // Falls back to a bundled image when the bound image fails to load.
            MelveTiaDogImage.Source = ImageSource.FromFile("get_puppy_pic");
        }
    }
}
