/*
 * Code-behind for a list view cell whose constructor only loads its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Sharpnado.Presentation.Forms;
using Sharpnado.Presentation.Forms.Controls;

namespace zalletro.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SheltersViewCell : ViewCell
	{
		public SheltersViewCell()
		{
			InitializeComponent();
		}
	}
}
