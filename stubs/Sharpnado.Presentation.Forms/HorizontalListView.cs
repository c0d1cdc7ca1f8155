// Stand-in for the NuGet package Sharpnado.Presentation.Forms (RenderedViews.HorizontalListView, its enums):
// the list holds its items, template and layout settings; the native list that shows them is not here.
using System.Collections;
using Xamarin.Forms;

namespace Sharpnado.Presentation.Forms.RenderedViews
{
    public enum HorizontalListViewLayout
    {
        Linear,
        Grid,
        Carousel
    }

    public enum SnapStyle
    {
        None,
        Start,
        Center
    }

    /// <summary>
    /// ItemHeight and ItemWidth are int in the package; here they are double, because the app's compiled XAML gives
    /// them double resources ({StaticResource screen_height_80_Double}, ...), which XamlC unboxes to the property's
    /// type: as int that throws InvalidCastException when the page is built.
    /// </summary>
    public class HorizontalListView : View
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(HorizontalListView));

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(HorizontalListView));

        public static readonly BindableProperty ItemHeightProperty =
            BindableProperty.Create(nameof(ItemHeight), typeof(double), typeof(HorizontalListView));

        public static readonly BindableProperty ItemWidthProperty =
            BindableProperty.Create(nameof(ItemWidth), typeof(double), typeof(HorizontalListView));

        public static readonly BindableProperty ItemSpacingProperty =
            BindableProperty.Create(nameof(ItemSpacing), typeof(int), typeof(HorizontalListView));

        public static readonly BindableProperty CollectionPaddingProperty =
            BindableProperty.Create(nameof(CollectionPadding), typeof(Thickness), typeof(HorizontalListView));

        /// <summary>
        /// In this stub CurrentIndex changes only when it is set or bound, because no native list
        /// scrolls. In the package, the list also writes the index back as the user swipes.
        /// </summary>
        public static readonly BindableProperty CurrentIndexProperty =
            BindableProperty.Create(nameof(CurrentIndex), typeof(int), typeof(HorizontalListView), defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty DisableScrollProperty =
            BindableProperty.Create(nameof(DisableScroll), typeof(bool), typeof(HorizontalListView));

        public static readonly BindableProperty ViewCacheSizeProperty =
            BindableProperty.Create(nameof(ViewCacheSize), typeof(int), typeof(HorizontalListView));

        public static readonly BindableProperty ListLayoutProperty =
            BindableProperty.Create(nameof(ListLayout), typeof(HorizontalListViewLayout), typeof(HorizontalListView));

        public static readonly BindableProperty SnapStyleProperty =
            BindableProperty.Create(nameof(SnapStyle), typeof(SnapStyle), typeof(HorizontalListView));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public double ItemHeight
        {
            get => (double)GetValue(ItemHeightProperty);
            set => SetValue(ItemHeightProperty, value);
        }

        public double ItemWidth
        {
            get => (double)GetValue(ItemWidthProperty);
            set => SetValue(ItemWidthProperty, value);
        }

        public int ItemSpacing
        {
            get => (int)GetValue(ItemSpacingProperty);
            set => SetValue(ItemSpacingProperty, value);
        }

        public Thickness CollectionPadding
        {
            get => (Thickness)GetValue(CollectionPaddingProperty);
            set => SetValue(CollectionPaddingProperty, value);
        }

        public int CurrentIndex
        {
            get => (int)GetValue(CurrentIndexProperty);
            set => SetValue(CurrentIndexProperty, value);
        }

        public bool DisableScroll
        {
            get => (bool)GetValue(DisableScrollProperty);
            set => SetValue(DisableScrollProperty, value);
        }

        public int ViewCacheSize
        {
            get => (int)GetValue(ViewCacheSizeProperty);
            set => SetValue(ViewCacheSizeProperty, value);
        }

        public HorizontalListViewLayout ListLayout
        {
            get => (HorizontalListViewLayout)GetValue(ListLayoutProperty);
            set => SetValue(ListLayoutProperty, value);
        }

        public SnapStyle SnapStyle
        {
            get => (SnapStyle)GetValue(SnapStyleProperty);
            set => SetValue(SnapStyleProperty, value);
        }
    }
}
