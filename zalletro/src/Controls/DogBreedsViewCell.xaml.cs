/*
 * Cell whose visual layout is declared in accompanying XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DogBreedsViewCell : ViewCell
    {
        public DogBreedsViewCell()
        {
            // Builds the views declared in XAML.
            InitializeComponent();
        }
    }
}
