/*
 * When the cell's binding context changes, it calls RemoveEvent on the previous WorkoutHistoryCell
 * item and SetUpEvent on the new one; the finalizer releases the last item held.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Controls
{
    public partial class HistoryTemplateViewCell : ExtendedViewCell
    {
        public HistoryTemplateViewCell()
        {
            BindingContextChanged += HistoryTemplateViewCell_BindingContextChanged;

            InitializeComponent();
        }

        ~HistoryTemplateViewCell()
        {
            RemoveEvent();
        }

        public object OldBindingContext { get; set; }

        private void HistoryTemplateViewCell_BindingContextChanged(object sender, System.EventArgs e)
        {
            // This must run before OldBindingContext is overwritten, so the item being replaced is
            // released.
            RemoveEvent();

            OldBindingContext = this.BindingContext;
            // Null or other item types are still stored but get no setup.
            if (OldBindingContext is Models.WorkoutHistoryCell)
            {
                ((Models.WorkoutHistoryCell)OldBindingContext).SetUpEvent();
            }
        }

        private void RemoveEvent()
        {
            if (OldBindingContext is Models.WorkoutHistoryCell)
            {
                ((Models.WorkoutHistoryCell)OldBindingContext).RemoveEvent();
            }
        }
    }
}
