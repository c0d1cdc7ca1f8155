using Xamarin.Forms;

namespace zalletro.Controls
{
    /// <summary>
    /// Custom View Cell
    /// </summary>
    public partial class StatesViewCell : ViewCell
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:zalletro.Controls.StatesViewCell" /> class.
        /// </summary>
        public StatesViewCell()
        {
            // Loads the XAML layout, whose label binds to StateName on the binding context.
            InitializeComponent();
        }
    }
}
