/*
 * Chooses a list cell template per item, sending items of the empty marker type AdPlacementCell to
 * the ad cell and all other items to the history cell.
 */
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace zalletro.Controls
{
    public class AdmobDataTemplateSelector : DataTemplateSelector
    {
        public AdmobDataTemplateSelector()
        {
            AdTemplate = new DataTemplate(typeof(AdTemplateViewCell));
            NormalTemplate = new DataTemplate(typeof(HistoryTemplateViewCell));
        }

        public ViewCell AdTemplateViewCell { get; set; }
        public ViewCell NormalTemplateViewCell { get; set; }
        public DataTemplate AdTemplate { get; set; }
        public DataTemplate NormalTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // A null item fails this type test too, so it gets the normal template.
            if (!(item is AdPlacementCell))
            {
                return NormalTemplate;
            }
            else
            {
                return AdTemplate;
            }
        }
    }

    public class AdPlacementCell
    {
    }
}
