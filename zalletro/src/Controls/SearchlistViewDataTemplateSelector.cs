/*
 * Chooses a view cell for each search list item by its model type. The three templates are built
 * once in the constructor, and the same instance is returned for every matching item.
 */
using Xamarin.Forms;
using zalletro.Models;

namespace zalletro.Controls
{
	public class SearchlistViewDataTemplateSelector : DataTemplateSelector
	{
		public SearchlistViewDataTemplateSelector()
		{
			this.SheltersTemplate = new DataTemplate(typeof(SheltersViewCell));
			this.StatesTemplate = new DataTemplate(typeof(StatesViewCell));
			this.DogBreedsTemplate = new DataTemplate(typeof(DogBreedsViewCell));
		}

		protected DataTemplate SheltersTemplate { get; set; }
		protected DataTemplate StatesTemplate { get; set; }
		protected DataTemplate DogBreedsTemplate { get; set; }

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			if(item is Shelters) return this.SheltersTemplate;
			if (item is States) return this.StatesTemplate;
			if (item is Breeds) return this.DogBreedsTemplate;

			// Items of any other type get no template.
			return null;
		}
	}
}
