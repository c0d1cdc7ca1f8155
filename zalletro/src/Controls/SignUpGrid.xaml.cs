/*
 * A Grid-based sign-up control that holds two GridLength values for a progress bar and exposes the
 * child list of its inner PART_Host as a bindable property, while XAML content still fills the
 * Grid's own Children.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace zalletro.Controls
{
    [ContentProperty("Children")]
    public partial class SignUpGrid : Grid
    {
        public static readonly BindableProperty ProgressBarPctProperty = BindableProperty.Create(
            "ProgressBarPct",
            typeof(GridLength),
            typeof(SignUpGrid),
            null,
            BindingMode.OneWay);

        public static readonly BindableProperty ProgressBarRemainerPctProperty = BindableProperty.Create(
            "ProgressBarRemainerPct",
            typeof(GridLength),
            typeof(SignUpGrid),
            null,
            BindingMode.OneWay);

        public static readonly BindableProperty StackLayoutChildrenProperty = BindableProperty.Create(
            "StackLayoutChildren",
            typeof(IList<View>),
            typeof(SignUpGrid),
            null,
            BindingMode.OneWay);

        public SignUpGrid()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which builds PART_Host from the XAML; the property
            // then holds that same live list, so views added through it appear in PART_Host.
            StackLayoutChildren = PART_Host.Children;
        }

        public GridLength ProgressBarPct
        {
            set { SetValue(ProgressBarPctProperty, value); }
            get { return (GridLength)GetValue(ProgressBarPctProperty); }
        }

        public GridLength ProgressBarRemainerPct
        {
            set { SetValue(ProgressBarRemainerPctProperty, value); }
            get { return (GridLength)GetValue(ProgressBarRemainerPctProperty); }
        }

        public IList<View> StackLayoutChildren
        {
            // The private setter means only the constructor assigns it; callers can change the
            // list's contents but cannot replace the list.
            private set { SetValue(StackLayoutChildrenProperty, value); }
            get { return (IList<View>)GetValue(StackLayoutChildrenProperty); }
        }
    }
}
