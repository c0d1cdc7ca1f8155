/*
 * A search page whose behaviour comes from outside through bindable properties: the caller
 * supplies the search callback, the selection callback, the list data and the description and
 * placeholder text. Text edits and a search submit both hand text to the same SearchFunction, so
 * that callback may run on every keystroke as well as on the final query. A selected item goes to
 * OnItemSelectedFunction, and the selection is then cleared. Both callbacks are optional; when one
 * is unset, its event does nothing.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Controls
{ 
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class SearchListView : ContentPage
    {
        /// <summary>
        /// None of these properties sets a default value, so the strings, both callbacks and
        /// DataArray start as null until set or bound; OneWay means changes flow from the binding
        /// source into this page only.
        /// </summary>
        public static readonly BindableProperty SearchDescriptionProperty = BindableProperty.Create("SearchDescription", typeof(string), typeof(SearchListView), defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty SearchPlaceholderProperty = BindableProperty.Create("SearchPlaceholder", typeof(string), typeof(SearchListView), defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty SearchFunctionProperty = BindableProperty.Create("SearchFunction", typeof(Action<string>), typeof(SearchListView), defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty OnItemSelectedFunctionProperty = BindableProperty.Create("OnItemSelectedFunction", typeof(Action<object>), typeof(SearchListView), defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty DataArrayProperty = BindableProperty.Create("DataArray", typeof(List<object>), typeof(SearchListView), defaultBindingMode: BindingMode.OneWay);

        public string SearchDescription
        {
            get { return (string)GetValue(SearchDescriptionProperty); }
            set { SetValue(SearchDescriptionProperty, value); }
        }
        public string SearchPlaceholder
        {
            get { return (string)GetValue(SearchPlaceholderProperty); }
            set { SetValue(SearchPlaceholderProperty, value); }
        }
        public System.Action<string> SearchFunction
        {
            get { return (System.Action<string>)GetValue(SearchFunctionProperty); }
            set { SetValue(SearchFunctionProperty, value); }
        }
        public System.Action<object> OnItemSelectedFunction
        {
            get { return (System.Action<object>)GetValue(OnItemSelectedFunctionProperty); }
            set { SetValue(OnItemSelectedFunctionProperty, value); }
        }
        public List<object> DataArray
        {
            get { return (List<object>)GetValue(DataArrayProperty); }
            set { SetValue(DataArrayProperty, value); }
        }

        public SearchListView()
        {
            InitializeComponent();
        }
        void OnValueChanged(object sender, TextChangedEventArgs e)
        {
            var newValue = e.NewTextValue;
            // With no SearchFunction set, the edit is ignored; NewTextValue is passed unchanged,
            // including an empty string when the box is cleared.
            SearchFunction?.Invoke(newValue);
        }

        public void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
                return;
            OnItemSelectedFunction?.Invoke(e.SelectedItem);
            // Clearing lets a tapped row be picked again, but it raises ItemSelected once more
            // with a null item, which is ignored above.
            listView.SelectedItem = null;
        }

        public void OnSearch(object sender, EventArgs e)
        {
            // Reads the entry's text at submit time rather than taking it from the event
            // arguments.
            SearchFunction?.Invoke(SearchFor.Text);
        }
    }
}
