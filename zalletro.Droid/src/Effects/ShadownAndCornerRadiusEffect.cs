/*
 * Builds a rounded-rectangle background with a drop shadow from four attached properties on the
 * Forms element: radius, elevation, shadow color and background color. It installs that background
 * on the native view. The drawable is rebuilt on attach and whenever any of those four properties
 * changes. On detach, the background is set to null rather than restored to what it was before.
 */
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using zalletro.Droid.Effects;
using zalletro.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportEffect(typeof(zalletro.Droid.Effects.ShadownAndCornerRadiusEffect), nameof(zalletro.Droid.Effects.ShadownAndCornerRadiusEffect))]

namespace zalletro.Droid.Effects
{
    /// <inheritdoc />
    /// <summary>
    ///     Android implementation. Generates a background drawable with shadow and rounded corners.
    ///     Sets it to the control if there is one, or to the container otherwise.
    /// </summary>
    public class ShadownAndCornerRadiusEffect : PlatformEffect
    {
        #region Inherited

        protected override void OnAttached ()
        {
            try
            {
                // Failures here, such as a missing native view, are only logged, so the element
                // keeps its previous background.
                UpdateShadow ();
            }
            catch (Exception exception)
            {
                Console.WriteLine($"Cannot set property on attached control. Error: {exception.Message}");
            }
        }

        protected override void OnDetached ()
        {
            try
            {
                var view = Control ?? Container;
                // This clears any background the view had before the effect was attached as well.
                view.SetBackgroundDrawable (null);
            }
            catch (Exception exception)
            {
                Console.WriteLine($"Cannot set property on attached control. Error: {exception.Message}");
            }
        }

        protected override void OnElementPropertyChanged (System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnElementPropertyChanged (args);

            var propertyName = args.PropertyName;

            // Changes to other properties are ignored, so the drawable is rebuilt only when one of
            // these four inputs changes.
            if (propertyName == zalletro.Effects.ShadownAndCornerRadiusEffect.ShadowColorProperty.PropertyName ||
                propertyName == zalletro.Effects.ShadownAndCornerRadiusEffect.BackgroundColorProperty.PropertyName ||
                propertyName == zalletro.Effects.ShadownAndCornerRadiusEffect.ElevationProperty.PropertyName ||
                propertyName == zalletro.Effects.ShadownAndCornerRadiusEffect.RadiusProperty.PropertyName)
                UpdateShadow ();
        }

        #endregion

        void UpdateShadow ()
        {
            var radius = zalletro.Effects.ShadownAndCornerRadiusEffect.GetRadius (Element);
            var elevation = zalletro.Effects.ShadownAndCornerRadiusEffect.GetElevation (Element);
            var shadowColor = zalletro.Effects.ShadownAndCornerRadiusEffect.GetShadowColor (Element);
            var backgroundColor = zalletro.Effects.ShadownAndCornerRadiusEffect.GetBackgroundColor (Element);

            var view = Control ?? Container;

            // Center gravity is always passed here, so the shadow has no vertical offset and equal
            // top and bottom padding.
            var drawable = GenerateBackgroundWithShadow (view, backgroundColor, radius, shadowColor, elevation, Android.Views.GravityFlags.Center);

            view.SetBackgroundDrawable (drawable);
        }

        public static Drawable GenerateBackgroundWithShadow (Android.Views.View view, Xamarin.Forms.Color backgroundColor, double cornerRadius, Xamarin.Forms.Color shadowColor, double elevation, Android.Views.GravityFlags shadowGravity)
        {
            // The radius stays fractional, but elevation is truncated to whole pixels; for
            // example, 4.7 becomes 4.
            var androidCornerRadius = (float) cornerRadius;
            var androindElevation = (int)elevation;
            // Eight values give the x and y radius for each of the four corners, so every corner
            // gets the same rounding.
            var outerRadius = new []
            {
                androidCornerRadius, androidCornerRadius,
                androidCornerRadius, androidCornerRadius,
                androidCornerRadius, androidCornerRadius,
                androidCornerRadius, androidCornerRadius
            };

            var shadowPaint = new Paint ();
            shadowPaint.SetStyle (Paint.Style.Fill);
            shadowPaint.SetShadowLayer (androidCornerRadius, 0, 0, Xamarin.Forms.Color.Black.ToAndroid());

            var rect = new Android.Graphics.Rect ();

            // Left and right padding always equal the elevation; top and bottom depend on gravity
            // below.
            rect.Left = androindElevation;
            rect.Right = androindElevation;

            int offset;


            // With elevation 6, Center pads 6 on all sides with offset 0. Top pads 12 above and 6
            // below with offset -2. Any other gravity pads 6 above and 12 below with offset 2.
            switch (shadowGravity)
            {
                case Android.Views.GravityFlags.Center:
                    rect.Top = androindElevation;
                    rect.Bottom = androindElevation;
                    offset = 0;
                    break;
                case Android.Views.GravityFlags.Top:
                    rect.Top = androindElevation * 2;
                    rect.Bottom = androindElevation;
                    offset = -1 * (androindElevation / 3);
                    break;
                default:
                    rect.Top = androindElevation;
                    rect.Bottom = androindElevation * 2;
                    offset = (androindElevation / 3);
                    break;
            }

            var drawable = new ShapeDrawable ();

            drawable.SetPadding (rect);
            drawable.Paint.Color = backgroundColor.ToAndroid ();

            // The shadow blur is one third of the corner radius, and the shadow is shifted
            // vertically by the gravity offset.
            drawable.Paint.SetShadowLayer (androidCornerRadius / 3, 0, offset, shadowColor.ToAndroid ());
            // A paint shadow layer on a shape is drawn by the software renderer, so the view is
            // switched to a software layer using this paint.
            view.SetLayerType (Android.Views.LayerType.Software, drawable.Paint);
            drawable.Shape = new Android.Graphics.Drawables.Shapes.RoundRectShape (outerRadius, null, null);

            var layeredDrawable = new LayerDrawable (new Drawable[] { drawable });

            // The inset is elevation on the left and right and twice the elevation on the top and
            // bottom. This leaves room for the blur; for example, elevation 6 gives 6, 12, 6, 12.
            layeredDrawable.SetLayerInset (0, androindElevation, androindElevation * 2, androindElevation, androindElevation * 2);

            return layeredDrawable;
        }
    }
}
