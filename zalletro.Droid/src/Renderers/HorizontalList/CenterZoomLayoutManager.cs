/*
 * Linear layout manager that zooms items by their distance from the centre of the list. After each
 * scroll along its orientation, the base class moves the views, then every attached child is
 * rescaled. A child at the centre is full size, and the size shrinks linearly to 60% at 90% of the
 * half-extent and stays at 60% beyond that. Scales change only when a scroll call runs.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Sharpnado.Presentation.Forms.Droid.Renderers.HorizontalList;

namespace zalletro.Droid.Renderers.HorizontalList
{
    public class CenterZoomLayoutManager : CustomLinearLayoutManager
    {
        /// <summary>
        /// Fraction of the half-extent over which shrinking happens, and the fraction of size lost
        /// at that distance. With 0.9 and 0.4 the smallest scale is 0.6.
        /// </summary>
        private readonly float mShrinkDistance = 0.9f;
        private readonly float mShrinkAmount = 0.4f;
        public CenterZoomLayoutManager(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            CanScroll = true;
        }

        public CenterZoomLayoutManager(Context context, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
        {
            CanScroll = true;
        }

        /// <summary>
        /// Vertical counterpart of the horizontal override, measured with Height and the top and
        /// bottom edges.
        /// </summary>
        public override int ScrollVerticallyBy(int dy, RecyclerView.Recycler recycler, RecyclerView.State state)
        {
            if (Orientation == Vertical)
            {
                var returnValue = base.ScrollVerticallyBy(dy, recycler, state);
                var midpoint = Height / 2f;
                var d0 = 0.0f;
                var d1 = mShrinkDistance * midpoint;
                var s0 = 1f;
                var s1 = 1f - mShrinkAmount;
                for (var i = 0; i < ChildCount; i++)
                {
                    var child = GetChildAt(i);
                    var childMidpoint = (GetDecoratedBottom(child) + GetDecoratedTop(child)) / 2f;
                    var d = Math.Min(d1, Math.Abs(midpoint - childMidpoint));
                    var scale = s0 + (s1 - s0) * (d - d0) / (d1 - d0);
                    child.ScaleX = scale;
                    child.ScaleY = scale;
                    child.SetZ(scale);
                }
                return returnValue;
            }
            return 0;
        }

        public override int ScrollHorizontallyBy(int dx, RecyclerView.Recycler recycler, RecyclerView.State state)
        {
            if (Orientation == Horizontal)
            {
                var returnValue = base.ScrollHorizontallyBy(dx, recycler, state);
                var midpoint = Width / 2f;
                var d0 = 0.0f;
                var d1 = mShrinkDistance * midpoint;
                var s0 = 1f;
                var s1 = 1f - mShrinkAmount;
                for (var i = 0; i < ChildCount; i++)
                {
                    var child = GetChildAt(i);
                    var childMidpoint = (GetDecoratedRight(child) + GetDecoratedLeft(child)) / 2f;
                    // Distance from the centre is capped at d1, so far items keep the smallest
                    // scale. Example: Width 1000 gives midpoint 500 and d1 450. A child centred at
                    // 725 has d 225 and scale 1 - 0.4 * 225/450 = 0.8, and one centred at 1000 is
                    // capped at 450 for scale 0.6.
                    var d = Math.Min(d1, Math.Abs(midpoint - childMidpoint));
                    var scale = s0 + (s1 - s0) * (d - d0) / (d1 - d0);
                    child.ScaleX = scale;
                    child.ScaleY = scale;
                    // Z follows scale, so items nearer the centre are drawn above the neighbours
                    // they overlap.
                    child.SetZ(scale);
                }
                return returnValue;
            }
            return 0;
        }
    }
}
