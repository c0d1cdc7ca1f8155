/*
 * Navigation page renderer that runs the standard layout pass and then reports the full renderer
 * area to the page as its container. It also stretches every child except the toolbar over that
 * area.
 */
using zalletro.Controls;
using zalletro.Droid.Renderers;
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using ARect = Android.Graphics.Rect;
using Android.Views;
using AndroidX.AppCompat.Widget;

[assembly: ExportRenderer(typeof(zalletro.Controls.CustomNavigationPage), typeof(zalletro.Droid.Renderers.CustomNavigationPageRenderer))]
namespace zalletro.Droid.Renderers
{
    public class CustomNavigationPageRenderer : NavigationPageRenderer
    {
        IPageController PageController => Element;
        CustomNavigationPage CustomNavigationPage => this.Element as CustomNavigationPage;

        public CustomNavigationPageRenderer(Android.Content.Context context) : base(context)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            // IgnoreLayoutChange is true only for the duration of the base layout pass and is
            // reset right after it.
            CustomNavigationPage.IgnoreLayoutChange = true;
            base.OnLayout(changed, l, t, r, b);
            CustomNavigationPage.IgnoreLayoutChange = false;
            // barHeight is the full height of the renderer. Together with r - l it is converted
            // from pixels to Forms units; for example, 1080 x 1920 pixels at density 3 gives a 360
            // x 640 container.
            int barHeight = b - t;
            PageController.ContainerArea = new Rectangle(0, 0, Context.FromPixels(r - l), Context.FromPixels(barHeight));
            for (int i = 0; i < ChildCount; i++)
            {
                Android.Views.View child = GetChildAt(i);
                // Toolbars keep the position the base pass gave them. All other children are laid
                // out from the top-left corner to r, b, so they overlap the toolbar's area.
                if (child is Toolbar == false)
                {
                    child.Layout(0, 0, r, b);
                }

            }


        }
    }
}
