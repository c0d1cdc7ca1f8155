/*
 * Toolbar item that carries a badge count and a new-badge flag as bindable properties. A change to
 * either one publishes a BadgeValueChangedMessage through the IMessenger from the
 * DependencyService. The message holds the item and both current values, so listeners get the full
 * badge state on each change.
 */
using zalletro.Messages;
using zalletro.Services;
using Xamarin.Forms;

namespace zalletro.Controls
{
    public class BadgeToolbarItem : ToolbarItem
    {
        public static BindableProperty BadgeValueProperty = BindableProperty.Create(propertyName: "BadgeValue", returnType: typeof(int), declaringType: typeof(BadgeToolbarItem), defaultValue: 0, defaultBindingMode: BindingMode.OneWay, propertyChanged: BadgeValuePropertyChanged);
        public int BadgeValue
        {
            get
            {
                return (int)GetValue(BadgeValueProperty);
            }

            set
            {
                SetValue(BadgeValueProperty, value);
            }
        }

        static void BadgeValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var ctrl = (BadgeToolbarItem)bindable;
            // Both values are read back from the item rather than taken from newValue, because
            // this one handler serves both properties.
            DependencyService.Get<IMessenger>().Publish(new BadgeValueChangedMessage(ctrl, (int)bindable.GetValue(BadgeValueProperty), (bool)bindable.GetValue(NewBadgeValueProperty)));
        }
		
		public static BindableProperty NewBadgeValueProperty = BindableProperty.Create(
			propertyName: "NewBadgeValue", returnType: typeof(bool), declaringType: typeof(BadgeToolbarItem),
			defaultValue: false, defaultBindingMode: BindingMode.OneWay, propertyChanged: BadgeValuePropertyChanged);
		public bool NewBadgeValue
		{
			get
			{
				return (bool)GetValue(NewBadgeValueProperty);
			}
			set
			{
				SetValue(NewBadgeValueProperty, value);

			}
		}
    }
}
