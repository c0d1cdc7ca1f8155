// Stands in for the Android half of the Sharpnado.Presentation.Forms package: the horizontal list's layout
// managers and item decoration the app derives from (plain shells; followed through the code, not run), and
// the platform helper that converts dp to pixels on this screen.
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Sharpnado.Presentation.Forms.Droid.Renderers.HorizontalList
{
    public class CustomLinearLayoutManager : LinearLayoutManager
    {
        public CustomLinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public CustomLinearLayoutManager(Context context, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
        {
        }

        public bool CanScroll { get; set; }
    }

    public class ResponsiveGridLayoutManager : GridLayoutManager
    {
        public ResponsiveGridLayoutManager(Context context, int spanCount) : base(context, spanCount)
        {
        }
    }

    public class SpaceItemDecoration : RecyclerView.ItemDecoration
    {
        readonly int space;

        public SpaceItemDecoration(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public SpaceItemDecoration(int spaceDp)
        {
            space = RenderedViews.PlatformHelper.Instance.DpToPixels(spaceDp);
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            outRect.Set(space / 2, 0, space / 2, 0);
        }
    }
}

namespace Sharpnado.Presentation.Forms.RenderedViews
{
    public class PlatformHelper
    {
        public static PlatformHelper Instance { get; } = new PlatformHelper();

        public int DpToPixels(int dp) =>
            (int)Math.Round(dp * global::Android.App.Application.Context.Resources.DisplayMetrics.Density);
    }
}
