/*
 * Chooses the row template for each list item, giving AdPlacementCell items the ad cell and every
 * other item the community cell.
 */
using Xamarin.Forms.Xaml;

namespace zalletro.Controls
{
    public class CommunityDataTemplateSelector : Xamarin.Forms.DataTemplateSelector
    {
        public CommunityDataTemplateSelector()
        {
            // Both templates get defaults here, and their public setters let XAML replace them
            // before the list asks for a template.
            this.AdTemplate = new Xamarin.Forms.DataTemplate(typeof(zalletro.Controls.AdTemplateViewCell));
            this.NormalTemplate = new Xamarin.Forms.DataTemplate(typeof(zalletro.Controls.CommunityTemplateViewCell));
        }
 
        public Xamarin.Forms.ViewCell AdTemplateViewCell { get; set; }
 
        public Xamarin.Forms.ViewCell NormalTemplateViewCell { get; set; }
 
        public Xamarin.Forms.DataTemplate AdTemplate { get; set; }
 
        public Xamarin.Forms.DataTemplate NormalTemplate { get; set; }
 
        protected override Xamarin.Forms.DataTemplate OnSelectTemplate(object item, Xamarin.Forms.BindableObject container)
        {
            // A null item fails this type test, so it gets NormalTemplate.
            if (item is AdPlacementCell)
                return this.AdTemplate;
            else
                return this.NormalTemplate;
        }
    }
}
