/*
 * Attached properties that configure a shadow and corner radius effect on any view. Setting
 * HasShadow to true adds an instance of this routing effect to the view's Effects, and setting it
 * false removes one again. The color, background, radius and elevation values are only stored on
 * the view for the platform effect to read.
 */
using System.Linq;
using Xamarin.Forms;

namespace zalletro.Effects
{
    public class ShadownAndCornerRadiusEffect : RoutingEffect
    {
        public ShadownAndCornerRadiusEffect() : base("Melvetia.ShadownAndCornerRadiusEffect")
        {
        }
        #region HasShadow

        /// <summary>
        /// Default false means the effect is absent until HasShadow is set true; its change handler
        /// then adds or removes the effect.
        /// </summary>
        public static readonly BindableProperty HasShadowProperty =
            BindableProperty.CreateAttached("HasShadow", typeof(bool), typeof(ShadownAndCornerRadiusEffect), false,
                propertyChanged: OnHasShadowChanged);

        public static bool GetHasShadow(BindableObject view)
        {
            return (bool)view.GetValue(HasShadowProperty);
        }

        public static void SetHasShadow(BindableObject view, bool value)
        {
            view.SetValue(HasShadowProperty, value);
        }

        private static void OnHasShadowChanged(BindableObject bindable, object oldValue, object newValue)
        {
			View view = bindable as View;
			// On a bindable that is not a View the value is stored but nothing is attached.
			if (view == null)
				return;

			bool hasShadow = (bool)newValue;
			if (hasShadow)
			{
                // Change callbacks run only when the value actually differs, so setting true
                // repeatedly does not add a second effect through this path.
                view.Effects.Add(new ShadownAndCornerRadiusEffect());
            }
			else
			{
                // Only the first effect of this type found in the collection is removed.
                var toRemove = view.Effects.FirstOrDefault(e => e is ShadownAndCornerRadiusEffect);
				if (toRemove != null)
                    view.Effects.Remove(toRemove);
            }
        }

        #endregion

        #region ShadowColor
        public static readonly BindableProperty ShadowColorProperty =
            BindableProperty.CreateAttached("ShadowColor", typeof(Color), typeof(ShadownAndCornerRadiusEffect), Color.Black);

        public static Color GetShadowColor(BindableObject view)
        {
            return (Color)view.GetValue(ShadowColorProperty);
        }

        public static void SetShadowColor(BindableObject view, Color value)
        {
            view.SetValue(ShadowColorProperty, value);
        }

        #endregion

        #region BackgroundColor
        /// <summary>
        /// This attached BackgroundColor is separate from the view's own BackgroundColor and
        /// defaults to transparent.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty =
        BindableProperty.CreateAttached("BackgroundColor", typeof(Color), typeof(ShadownAndCornerRadiusEffect), Color.Transparent);

        public static Color GetBackgroundColor(BindableObject view)
        {
            return (Color)view.GetValue(BackgroundColorProperty);
        }

        public static void SetBackgroundColor(BindableObject view, Color value)
        {
            view.SetValue(BackgroundColorProperty, value);
        }
        #endregion

        #region Radius
        /// <summary>
        /// Corner radius defaults to 0.0; the default has to be a double literal to match the
        /// declared double type.
        /// </summary>
        public static readonly BindableProperty RadiusProperty =
    BindableProperty.CreateAttached("Radius", typeof(double), typeof(ShadownAndCornerRadiusEffect), 0.0);

        public static double GetRadius(BindableObject view)
        {
            return (double)view.GetValue(RadiusProperty);
        }

        public static void SetRadius(BindableObject view, double value)
        {
            view.SetValue(RadiusProperty, value);
        }
        #endregion

        #region Elevation
        /// <summary>
        /// Elevation defaults to 0.0 and, like the other value properties, has no change handler,
        /// so changing it neither adds nor removes the effect.
        /// </summary>
        public static readonly BindableProperty ElevationProperty =
        BindableProperty.CreateAttached("Elevation", typeof(double), typeof(ShadownAndCornerRadiusEffect), 0.0);

        public static double GetElevation(BindableObject view)
        {
            return (double)view.GetValue(ElevationProperty);
        }

        public static void SetElevation(BindableObject view, double value)
        {
            view.SetValue(ElevationProperty, value);
        }

        
		#endregion
	}
}
