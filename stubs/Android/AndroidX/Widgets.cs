// Stands in for AndroidX AppCompat, RecyclerView and ViewPager (Xamarin.AndroidX.*) and Material's bottom
// navigation view (Xamarin.Google.Android.Material): plain shells for the activity and the renderers.
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity
    {
        public AppCompatActivity()
        {
        }

        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public class ViewPager : ViewGroup
    {
        public ViewPager(Context context) : base(context)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }
}

namespace Google.Android.Material.BottomNavigation
{
    public class BottomNavigationView : FrameLayout
    {
        public BottomNavigationView(Context context) : base(context)
        {
        }
    }
}

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        LayoutManager layout;

        public RecyclerView(Context context) : base(context)
        {
        }

        public void AddItemDecoration(ItemDecoration decor)
        {
        }

        /// <summary>
        /// Always null in this stub, which has no SetAdapter; AndroidX returns the adapter last
        /// set.
        /// </summary>
        public Adapter GetAdapter() => null;

        public LayoutManager GetLayoutManager() => layout;

        public void SetLayoutManager(LayoutManager layout)
        {
            this.layout = layout;
        }

        /// <summary>
        /// Always -1 here, so every child reads as having no position; AndroidX gives the child's
        /// adapter position and uses -1 (NO_POSITION) only when there is none.
        /// </summary>
        public int GetChildAdapterPosition(View child) => -1;

        /// <summary>
        /// Does nothing in this stub, unlike AndroidX, which scrolls the content through its layout
        /// manager.
        /// </summary>
        public void ScrollBy(int x, int y)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }

        public abstract class Adapter : Java.Lang.Object
        {
            public abstract int ItemCount { get; }
        }

        public class Recycler : Java.Lang.Object
        {
        }

        public class State : Java.Lang.Object
        {
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            protected ItemDecoration()
            {
            }

            protected ItemDecoration(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state)
            {
                outRect.Set(0, 0, 0, 0);
            }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            protected LayoutManager()
            {
            }

            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// These members report no children, zero size and zero bounds in this stub; AndroidX
            /// reports the attached children and their measured bounds.
            /// </summary>
            public int ChildCount => 0;

            public int Height => 0;

            public int Width => 0;

            public View GetChildAt(int index) => null;

            public int GetDecoratedBottom(View child) => 0;

            public int GetDecoratedLeft(View child) => 0;

            public int GetDecoratedRight(View child) => 0;

            public int GetDecoratedTop(View child) => 0;

            public virtual int ScrollHorizontallyBy(int dx, Recycler recycler, State state) => 0;

            public virtual int ScrollVerticallyBy(int dy, Recycler recycler, State state) => 0;
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        /// <summary>
        /// The context and reverseLayout are ignored here; AndroidX lays items out from the end
        /// when reverseLayout is true.
        /// </summary>
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
        }

        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual int Orientation { get; set; }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context, Vertical, false)
        {
            SpanCount = spanCount;
        }

        protected GridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual int SpanCount { get; set; }
    }
}
