using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace zalletro.Controls
{
    /// <summary>
    /// Image that tells whether its source loaded. Each source it shows is registered with a
    /// handler; the platform image loader looks the handler up by source and calls it with the
    /// result, which raises ImageOpened or ImageFailed on the main thread.
    /// </summary>
    public class ImageEx : Image
    {
        static readonly ConditionalWeakTable<ImageSource, Action<ImageSource, bool>> _statusChangedHandlers = new ConditionalWeakTable<ImageSource, Action<ImageSource, bool>>();

        public event EventHandler ImageFailed;
        public event EventHandler ImageOpened;

        /// <summary>
        /// Null for a source that no ImageEx shows.
        /// </summary>
        public static Action<ImageSource, bool> GetStatusChangedHandler(ImageSource source)
        {
            if (source != null && _statusChangedHandlers.TryGetValue(source, out var handler))
                return handler;
            return null;
        }

        protected override void OnPropertyChanging(string propertyName = null)
        {
            base.OnPropertyChanging(propertyName);
            if (propertyName == SourceProperty.PropertyName && Source != null)
                _statusChangedHandlers.Remove(Source);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == SourceProperty.PropertyName && Source != null)
            {
                _statusChangedHandlers.Remove(Source);
                _statusChangedHandlers.Add(Source, OnStatusChanged);
            }
        }

        void OnStatusChanged(ImageSource source, bool loaded)
        {
            ThreadHelper.RunOnMainThread(() => (loaded ? ImageOpened : ImageFailed)?.Invoke(this, EventArgs.Empty));
        }
    }
}
