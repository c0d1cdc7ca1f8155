/*
 * A toolbar item with a bindable image and a NewMarkerOn flag that binds its own markup to itself
 * and runs its Command when tapped.
 */
using System;
using Xamarin.Forms;

namespace zalletro.Controls
{
	public partial class TrophyMenuItem : ToolbarItem
    {
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(propertyName: "Image",
          returnType: typeof(ImageSource),
          declaringType: typeof(Image9path),
          defaultValue: default(ImageSource),
          propertyChanged: (bindable, oldvalue, newvalue) =>
          {
              var control = (TrophyMenuItem)bindable;
              control.ToString();
          }
        );
        public static readonly BindableProperty NewMarkerOnProperty = BindableProperty.Create(propertyName: nameof(NewMarkerOn), returnType: typeof(Boolean), declaringType: typeof(MenuItem));

        public ImageSource Image { get => (ImageSource)GetValue(ImageProperty); set => SetValue(ImageProperty, value); }
        public bool NewMarkerOn { get => (bool)GetValue(NewMarkerOnProperty); set => SetValue(NewMarkerOnProperty, value); }

		public TrophyMenuItem()
		{ 
            InitializeComponent();

            // Makes the item its own binding context, so markup bindings with no explicit source
            // read Image and NewMarkerOn from this item.
            BindingContext = this;
		}

        void Handle_Tapped(object sender, System.EventArgs e)
        {
            // The command runs with a null parameter, and only when one is set and
            // CanExecute(null) returns true; otherwise a tap does nothing.
            if (Command != null && Command.CanExecute(null))
            {
                Command.Execute(null);
            }
        }
    }
}
