using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdTemplateViewCell : ViewCell
    {
        /// <summary>
        /// Loads the XAML, which holds an adaptive AdBanner with a different unit id for each
        /// platform.
        /// </summary>
        public AdTemplateViewCell()
        {
            InitializeComponent();
        }
    }
}
