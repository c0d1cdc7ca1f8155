/*
 * Turns a button into a two-state switch: each click flips the bindable IsToggled flag unless
 * DisableAutoToggled is set, and each change of that flag raises Toggled and moves the button to
 * the ToggledOn or ToggledOff visual state. The visual state is applied again whenever the button
 * gets a new parent.
 */
using System;
using Xamarin.Forms;

namespace zalletro.Controls
{
	public class ToggleButton : Button
	{
		public event EventHandler<ToggledEventArgs> Toggled;

		public ToggleButton()
		{
			// When DisableAutoToggled is true, a click leaves IsToggled unchanged, so whoever owns
			// the button must set IsToggled itself.
			Clicked += (sender, args) =>
			{
				if (!DisableAutoToggled)
				{
					IsToggled = !IsToggled;
				}
			};
		}

        public static BindableProperty IsToggledProperty = BindableProperty.Create("IsToggled", typeof(bool), typeof(ToggleButton), default(bool), BindingMode.OneWay, propertyChanged:OnIsToggledChanged);
        public static BindableProperty DisableAutoToggledProperty = BindableProperty.Create("DisableAutoToggled", typeof(bool), typeof(ToggleButton), default(bool), BindingMode.OneWay);

        public bool IsToggled { get => (bool)GetValue(IsToggledProperty);  set => SetValue(IsToggledProperty, value); }
		
        protected override void OnParentSet()
		{
			base.OnParentSet();
			// Each parent change applies the visual state matching IsToggled; IsToggled itself keeps its value.
			VisualStateManager.GoToState(this, IsToggled ? "ToggledOn" : "ToggledOff");
		}

		static void OnIsToggledChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var button = (ToggleButton)bindable;
			var isToggled = (bool)newValue;

			// Toggled is raised before the visual state changes, and its arguments carry the new
			// value.
			button.Toggled?.Invoke(button, new ToggledEventArgs(isToggled));
			VisualStateManager.GoToState(button, isToggled ? "ToggledOn" : "ToggledOff");
		}

		public bool DisableAutoToggled { get => (bool)GetValue(DisableAutoToggledProperty);  set => SetValue(DisableAutoToggledProperty, value); }
	}
}
