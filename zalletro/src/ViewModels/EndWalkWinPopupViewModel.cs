/*
 * Backs a popup with a close button and a share button. Share only invokes CaptureImageEvent.
 * CaptureImageData writes the bytes it receives to one fixed file under Images, replacing any
 * earlier copy, and passes that path to the share service. Close pops the popup.
 */
using System;
using System.IO;
using System.Windows.Input;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.ViewModels
{
    public class EndWalkWinPopupViewModel : BaseViewModel
    {
        protected readonly IShareRequestService _shareRequestService;
        ICommand _closeButtonCommand;
        ICommand _shareButtonCommand;

        public EndWalkWinPopupViewModel() : base(null)
        {
            _shareRequestService = DependencyService.Get<IShareRequestService>();
        }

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

        public ICommand ShareButtonCommand
        {
            get
            {
                _shareButtonCommand = _shareButtonCommand ?? new Command(DoShareButtonCommand);
                return _shareButtonCommand;
            }
        }

        /// <summary>
        /// Invoked by the share command; while it is unassigned, tapping share does nothing.
        /// </summary>
        public Action CaptureImageEvent;
        public void CaptureImageData(byte[] dataArray)
        {
            var filename = "ShareWinningWalkers.png";
            var targetPath = Path.Combine("Images", filename);
            FileStore.EnsureFolderExists("Images");
            FileStore.WriteAllBytes(targetPath, dataArray);
            _shareRequestService.NativeImage(targetPath);
        }


        void DoShareButtonCommand()
        {
            CaptureImageEvent?.Invoke();
        }

    }
}
