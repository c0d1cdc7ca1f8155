/*
 * Linear layout manager for Sharpnado horizontal lists. It enables scrolling when constructed and
 * scrolls only along its own orientation. Each scroll override passes through to the base class
 * when the axis matches and otherwise reports zero pixels consumed, so a drag across the list does
 * not move it.
 */
using Android.Content;
using Android.Runtime;
using Sharpnado.Presentation.Forms.Droid.Renderers.HorizontalList;
using System;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;

namespace zalletro.Droid.Renderers.HorizontalList
{
    public class CenterLayoutManager : CustomLinearLayoutManager
    {
        private readonly float mShrinkDistance = 0.9f;
        private readonly float mShrinkAmount = 0.4f;
        public CenterLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : 
            base(javaReference, transfer)
        {
            // Both constructors set CanScroll, so an instance created from the Java side also
            // scrolls.
            CanScroll = true;
        }

        public CenterLayoutManager(Context context, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
        {
            CanScroll = true;
        }

        public override int ScrollVerticallyBy(int dy, RecyclerView.Recycler recycler, RecyclerView.State state)
        {
            if (Orientation == Vertical)
            {
                var returnValue = base.ScrollVerticallyBy(dy, recycler, state);

                return returnValue;
            }
            // Returning 0 tells RecyclerView that none of the distance was consumed.
            return 0;
        }

        public override int ScrollHorizontallyBy(int dx, RecyclerView.Recycler recycler, RecyclerView.State state)
        {
            if (Orientation == Horizontal)
            {
                var returnValue = base.ScrollHorizontallyBy(dx, recycler, state);

                return returnValue;
            }
            return 0;
        }
    }
}
