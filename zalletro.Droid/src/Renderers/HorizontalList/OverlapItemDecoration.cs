/*
 * Sets per-item offsets for Sharpnado lists. In a ResponsiveGridLayoutManager, rows get vertical
 * gaps except above the first row and below the last. In a LinearLayoutManager, the first and last
 * items are padded so they can sit centred, and every other item overlaps the one before. Other
 * layout managers get the base SpaceItemDecoration offsets.
 */
using System;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Sharpnado.Presentation.Forms.Droid.Renderers.HorizontalList;
using Sharpnado.Presentation.Forms.RenderedViews;
using Xamarin.Forms;

namespace zalletro.Droid.Renderers.HorizontalList
{
    public class OverlapItemDecoration : SpaceItemDecoration
	{
        bool _fixLayout = true;
        private readonly int _space;
        private readonly int _verticalMargin;
        public OverlapItemDecoration(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
            transfer)
        {
        }

        public OverlapItemDecoration(int spaceDp, Thickness paddingDp) : base(spaceDp)
        {
            _space = PlatformHelper.Instance.DpToPixels(spaceDp);
            _verticalMargin = PlatformHelper.Instance.DpToPixels(2);
        }

        public override void GetItemOffsets(Android.Graphics.Rect outRect, Android.Views.View view, RecyclerView parent, RecyclerView.State state)
        {
            var pos = parent.GetChildAdapterPosition(view);
            var itemCount = parent.GetAdapter().ItemCount;
            if (parent.GetLayoutManager() is ResponsiveGridLayoutManager gridLayoutManager)
            {
                // Example: 20 dp at 2x density gives _space 40 and _verticalMargin 4, so itemSpace
                // is (40 - 8) * 0.66 = 21 and each side gets 10.
                var itemSpace = (int)((_space - _verticalMargin * 2) * 0.66);
                var top = itemSpace / 2;
                var bottom = itemSpace / 2;
                var spanCount = gridLayoutManager.SpanCount;
                var isFirstRow = pos < spanCount;
                if (isFirstRow)
                {
                    top = 0;
                }

                // With spanCount 3 and 7 items, the last row index is 6 / 3 = 2, so only position
                // 6 gets no bottom gap.
                var isLastRow = (pos / spanCount) == ((itemCount - 1) / spanCount);
                if (isLastRow)
                {
                    bottom = 0;
                }

                outRect.Set(0, top, 0, bottom);
                return;
            }

            if (!(parent.GetLayoutManager() is LinearLayoutManager))
            {
                base.GetItemOffsets(outRect, view, parent, state);
                return;
            }

            var right = _space / 2;
            var left = _space / 2;

            var isFirst = pos == 0;
            var isLast = pos == (itemCount - 1);


            if (isFirst)
            {
                // Example: a 1080 px parent and a 400 px item give 340 px, which puts the first
                // item in the middle. Other items get -100 px, overlapping their predecessor by a
                // quarter of their width.
                left = (parent.Width - view.Width)/2;

                if (_fixLayout)
                {
                    _fixLayout = false;

                    // Runs once per decoration instance: after 300 ms the list is scrolled by half
                    // an item on the UI thread. That scroll goes through the layout manager's
                    // horizontal scroll method, which is where CenterZoomLayoutManager sets the
                    // item scales.
                    Task.Run(
                        async () =>
                        {
                            await Task.Delay(300);

                            Device.BeginInvokeOnMainThread(() => { parent.ScrollBy(view.Width / 2, 0); });
                        });
                }
            }
            else
            {
                left = -view.Width/4;
            }

            if (isLast)
            {
                right = (parent.Width - view.Width) / 2;
            }

            outRect.Set(left, 0, right, 0);
        }
	}
}
