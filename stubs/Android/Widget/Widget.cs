// Stands in for Mono.Android's Android.Widget: plain shells of the widgets the renderers use.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        /// <summary>
        /// Empty here: Android's FrameLayout lays its children out in this call, this stub places
        /// none.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public void SetRawInputType(InputTypes type)
        {
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Ignored here, unlike Android, which shows the bitmap.
        /// </summary>
        public virtual void SetImageBitmap(Bitmap bm)
        {
        }

        public virtual void SetImageDrawable(Drawable drawable)
        {
        }

        public virtual void SetImageResource(int resId)
        {
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }
    }
}
