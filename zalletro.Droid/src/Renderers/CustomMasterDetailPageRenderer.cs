/*
 * Renderer for the app's MasterPage that keeps the stock master-detail rendering and adds a helper
 * for setting an image button's icon by resource id.
 */
using zalletro.Controls;
using zalletro.Droid.Renderers;
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using Android.Views;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using Android.Widget;
using Android.OS;
using AndroidX.Core.Content;


[assembly: ExportRenderer(typeof(zalletro.Pages.MasterPage), typeof(zalletro.Droid.Renderers.CustomMasterDetailPageRenderer))]
namespace zalletro.Droid.Renderers
{
    public class CustomMasterDetailPageRenderer : MasterDetailPageRenderer
    {
        public CustomMasterDetailPageRenderer(Android.Content.Context context) : base(context)
        {
        }

        /// <summary>
        /// On API level 21 and above, the icon is first set from the context's drawable. The
        /// SetImageResource call then runs on every level, so the resource id is what the button
        /// ends with.
        /// </summary>
        void ChangeIcon(Android.Widget.ImageButton imageButton, int id)
        {
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                imageButton.SetImageDrawable(Context.GetDrawable(id));
            }
            imageButton.SetImageResource(id);
            
        }
    }
}
