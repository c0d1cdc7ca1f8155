/*
 * Attaches to a Forms element whose native control is an AndroidX RecyclerView and makes it a
 * horizontal carousel. CenterZoomLayoutManager scales the items when the list scrolls, and
 * OverlapItemDecoration sets the item offsets and runs a first scroll.
 */
using System;
using zalletro.Droid.Effects;
using zalletro.Droid.Renderers.HorizontalList;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ResolutionGroupName("Melvetia")]
[assembly: ExportEffect(typeof(CenterZoomLayoutManagerEffect), "CenterZoomLayoutManagerEffect")]
namespace zalletro.Droid.Effects
{
    /// <summary>
    /// Registered as "Melvetia.CenterZoomLayoutManagerEffect". It swaps in the horizontal
    /// zooming layout manager and the overlap decoration.
    /// </summary>
    public class CenterZoomLayoutManagerEffect : PlatformEffect
    {
        public CenterZoomLayoutManagerEffect()
        {

        }

        protected override void OnAttached()
        {
            try
            {
                // Controls of any other type are left untouched.
                if (Control is AndroidX.RecyclerView.Widget.RecyclerView recyclerView)
                {
                    var layout = new CenterZoomLayoutManager(recyclerView.Context, AndroidX.RecyclerView.Widget.RecyclerView.Horizontal, false);
                    recyclerView.SetLayoutManager(layout);

                    var spacing = new OverlapItemDecoration(0, 0);
                    // Item decorations accumulate, so attaching again to the same RecyclerView
                    // adds a second one.
                    recyclerView.AddItemDecoration(spacing);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Cannot set property on attached control. Error: ", ex.Message);
            }
        }

        /// <summary>
        /// Nothing is undone here, so the layout manager and the decoration stay on the
        /// RecyclerView.
        /// </summary>
        protected override void OnDetached()
        {

        }
    }
}
