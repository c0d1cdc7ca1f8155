/*
 * Gives the native Android entry a transparent background, turns off text suggestions, and sets
 * fixed inner padding.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(zalletro.Controls.CustomEntry), typeof(zalletro.Droid.Renderers.CustomEntryRenderer))]
namespace zalletro.Droid.Renderers
{
    public class CustomEntryRenderer : EntryRenderer
    {
        public CustomEntryRenderer(Context context) : base(context)
        {
            this.AutoPackage = false;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                // A transparent GradientDrawable replaces the default background drawing while
                // still leaving a drawable in place.
                var gd = new Android.Graphics.Drawables.GradientDrawable();
                gd.SetColor((int)Android.Graphics.Color.Transparent);
                Control.Background = gd;
                Control.SetRawInputType(Android.Text.InputTypes.TextFlagNoSuggestions);
                // Padding is in raw pixels, not dp: 10 on the left, top and right, and none at the
                // bottom.
                Control.SetPadding(10, 10, 10, 0);
            }
        }

    }

}
