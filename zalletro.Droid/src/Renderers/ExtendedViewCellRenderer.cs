/*
 * Cell renderer that swaps a cell's background for its SelectedBackgroundColor while selected, and
 * puts the original background back when deselected.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using XFView = Android.Views.View;
using zalletro.Controls;


[assembly: ExportRenderer(typeof(zalletro.Controls.ExtendedViewCell), typeof(zalletro.Droid.Renderers.ExtendedViewCellRenderer))]
namespace zalletro.Droid.Renderers
{
    public class ExtendedViewCellRenderer : ViewCellRenderer
    {
        /// <summary>
        /// Native view from the most recent GetCellCore call, together with its original background
        /// and a selection flag; these fields describe only that view.
        /// </summary>
        private XFView _cellCore;
        private Android.Graphics.Drawables.Drawable _unselectedBackground;
        private bool _selected;

        protected override XFView GetCellCore(
            Cell item, XFView convertView, Android.Views.ViewGroup parent, Context context)
        {
            _cellCore = base.GetCellCore(item, convertView, parent, context);
            _selected = false;
            _unselectedBackground = _cellCore.Background;

            return _cellCore;
        }

        protected override void OnCellPropertyChanged(
            object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnCellPropertyChanged(sender, args);

            if (args.PropertyName == "IsSelected")
            {
                // The flag flips on every IsSelected notification rather than reading the property
                // value; GetCellCore resets it to false.
                _selected = !_selected;

                if (_selected)
                {
                    ExtendedViewCell cell = sender as ExtendedViewCell;

                    _cellCore.SetBackgroundColor(cell.SelectedBackgroundColor.ToAndroid());
                }
                else
                {
                    // Restores the drawable saved in GetCellCore, which SetBackgroundColor had
                    // replaced.
                    _cellCore.SetBackground(_unselectedBackground);
                }
            }
        }
    }
}
