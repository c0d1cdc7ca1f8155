/*
 * Code-behind for a XAML-compiled cell deriving from ExtendedViewCell, built entirely from its
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunityTemplateViewCell : ExtendedViewCell
    {
        public CommunityTemplateViewCell()
        {
            // Loads the compiled XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
