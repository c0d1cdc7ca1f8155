/*
 * Draws a progress bar as a Xamarin.Forms ContentView by splitting the available width into two
 * star-sized grid lengths. Setting ProgressValue, directly or through a binding, triggers a static
 * change callback that calls SetProgressPct. SetProgressPct clamps the value and updates
 * ProgressPctGridLength and ProgressPctRemainderGridLength, each of which raises PropertyChanged
 * for bindings to read. The colour, corner radius and margin properties only store values and do
 * not affect the split.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace zalletro.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProgressBar : ContentView
    {
        public ProgressBar()
        {
            InitializeComponent();

            // The ProgressValue change callback does not run for its 0.0 default, so this call
            // gives both grid lengths their starting values: 0 is raised to 5, giving 5* and 95*.
            SetProgressPct(0);
        }

        public double ProgressValue
        {
            get => (double)GetValue(ProgressValueProperty);
            set => SetValue(ProgressValueProperty, value);
        }

        public double ProgressBackCornerRadius
        {
            get => (double)GetValue(ProgressBackCornerRadiusValueProperty);
            set => SetValue(ProgressBackCornerRadiusValueProperty, value);
        }

        public double ProgressCornerRadius
        {
            get => (double)GetValue(ProgressCornerRadiusValueProperty);
            set => SetValue(ProgressCornerRadiusValueProperty, value);
        }

        /// <summary>
        /// A TwoWay bindable property whose propertyChanged callback recalculates the two grid
        /// lengths on every change.
        /// </summary>
        public static readonly BindableProperty ProgressValueProperty = BindableProperty.Create(
            nameof(ProgressValue),
            typeof(double),
            typeof(ProgressBar),
            0.0,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: ProgressValuePropertyChanged);

        /// <summary>
        /// This corner radius property and the next have no change callback, so they are only
        /// stored.
        /// </summary>
        public static readonly BindableProperty ProgressBackCornerRadiusValueProperty =
            BindableProperty.Create(nameof(ProgressBackCornerRadius), typeof(double), typeof(ProgressBar), 0.0, BindingMode.TwoWay);

        public static readonly BindableProperty ProgressCornerRadiusValueProperty =
            BindableProperty.Create(nameof(ProgressCornerRadius), typeof(double), typeof(ProgressBar), 0.0, BindingMode.TwoWay);
        
        /// <summary>
        /// A plain field rather than a bindable property; its setter raises PropertyChanged through
        /// OnPropertyChanged, which uses the caller's member name.
        /// </summary>
        private GridLength _progressPctGridLength;

        public GridLength ProgressPctGridLength
        {
            get => _progressPctGridLength;
            set
            {
                _progressPctGridLength = value;
                OnPropertyChanged();
            }
        }

        private GridLength _progressPctRemainderGridLength;

        public GridLength ProgressPctRemainderGridLength
        {
            get => _progressPctRemainderGridLength;
            set
            {
                _progressPctRemainderGridLength = value;
                OnPropertyChanged();
            }
        }

        [TypeConverter(typeof(ColorTypeConverter))]
        public Color ProgressBackColor
        {
            get => (Color)GetValue(ProgressBackColorProperty);
            set
            {
                // OnPropertyChanged with no argument uses the caller's name, so it raises
                // ProgressBackColor.
                SetValue(ProgressBackColorProperty, value);
                
                OnPropertyChanged();
            }
        }

        [TypeConverter(typeof(ColorTypeConverter))]
        public Color ProgressColor
        {
            get => (Color)GetValue(ProgressColorProperty);
            set => SetValue(ProgressColorProperty, value);
        }

        [TypeConverter(typeof(ThicknessTypeConverter))]
        public Thickness ProgressBarMargin
        {
            get => (Thickness)GetValue(ProgressBarMarginProperty);
            set => SetValue(ProgressBarMarginProperty, value);
        }

        public static readonly BindableProperty ProgressBackColorProperty =
            BindableProperty.Create(nameof(ProgressBackColor), typeof(Color), typeof(ProgressBar), Color.Red, BindingMode.TwoWay);

        public static readonly BindableProperty ProgressColorProperty =
            BindableProperty.Create(nameof(ProgressColor), typeof(Color), typeof(ProgressBar), Color.Red, BindingMode.TwoWay);

        public static readonly BindableProperty ProgressBarMarginProperty =
            BindableProperty.Create(nameof(ProgressBarMargin), typeof(Thickness), typeof(ProgressBar), new Thickness(), BindingMode.TwoWay);

        /// <summary>
        /// The callback is static, so the instance comes from the sender. The property is typed
        /// double, so newValue can be unboxed directly.
        /// </summary>
        private static void ProgressValuePropertyChanged(BindableObject sender, object oldValue, object newValue)
        {
            var progressBar = (ProgressBar)sender;

            progressBar.SetProgressPct((double)newValue);
        }

        protected void SetProgressPct(double progressPct)
        {
            // The value is clamped to the range 5 to 100. For example, 42 gives 42* and 58*, 2
            // gives 5* and 95*, and 130 gives 100* and 0*. The two star values always add up to
            // 100.
            progressPct = Math.Max(progressPct, 5);
            progressPct = Math.Min(progressPct, 100);
            
            ProgressPctGridLength = new GridLength(progressPct, GridUnitType.Star);
            ProgressPctRemainderGridLength = new GridLength(100 - progressPct, GridUnitType.Star);
        }
    }
}
