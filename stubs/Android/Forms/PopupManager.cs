// Stands in for the dialogs that Xamarin.Forms' Android platform shows for Page.DisplayAlert, DisplayActionSheet and
// DisplayPromptAsync, which Forms sends it through MessagingCenter: an open dialog is kept (newest last) until it is
// answered through its arguments' SetResult, which is what a tap on one of its buttons does.
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static class PopupManager
    {
        static readonly List<object> open = new List<object>();

        /// <summary>The open dialogs (AlertArguments, ActionSheetArguments, PromptArguments), the one on top last.</summary>
        public static IReadOnlyList<object> Dialogs
        {
            get { lock (open) return open.ToArray(); }
        }

        internal static void Subscribe(Context activity)
        {
            lock (open)
                open.Clear();
            MessagingCenter.Subscribe<Page, AlertArguments>(activity, Page.AlertSignalName, (page, arguments) => Show(arguments, arguments.Result.Task));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(activity, Page.ActionSheetSignalName, (page, arguments) => Show(arguments, arguments.Result.Task));
            MessagingCenter.Subscribe<Page, PromptArguments>(activity, Page.PromptSignalName, (page, arguments) => Show(arguments, arguments.Result.Task));
        }

        static void Show(object dialog, Task answered)
        {
            lock (open)
                open.Add(dialog);
            answered.ContinueWith(_ => { lock (open) open.Remove(dialog); }, TaskContinuationOptions.ExecuteSynchronously);
        }
    }
}
