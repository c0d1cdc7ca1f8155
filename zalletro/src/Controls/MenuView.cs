/*
 * Builds the menu page in code, with a MasterViewModel created from this page's Navigation as
 * binding context, so the list and version label resolve MenuItems and WFADVersion on that view
 * model.
 */
using Xamarin.Forms;
using zalletro.ViewModels;

namespace zalletro.Controls
{
    /// <summary>
    /// The side menu: the MasterViewModel's entries in a list (MasterPage handles a selection)
    /// and the app version below.
    /// </summary>
    public class MenuView : ContentPage
    {
        public ListView ListView { get; }

        public MenuView()
        {
            Title = "Menu";
            BindingContext = new MasterViewModel(Navigation);

            // Bindings use string paths, so a renamed view model or item property fails only at
            // run time, leaving its cell or label empty.
            ListView = new ListView
            {
                ItemTemplate = new DataTemplate(() =>
                {
                    var cell = new ImageCell();
                    cell.SetBinding(TextCell.TextProperty, "Title");
                    cell.SetBinding(ImageCell.ImageSourceProperty, "Icon");
                    return cell;
                })
            };
            ListView.SetBinding(ListView.ItemsSourceProperty, "MenuItems");

            var version = new Label();
            version.SetBinding(Label.TextProperty, "WFADVersion");

            Content = new StackLayout { Children = { ListView, version } };
        }
    }
}
