// Stands in for Mono.Android's Android.Views: View and ViewGroup as plain shells (the renderers are followed
// through the code, not drawn), the window manager's default display (the fixed screen of Resources) and the
// enums the app names.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        Top = 48,
        Center = 17,
    }

    public enum LayerType
    {
        Software = 1,
    }

    public enum ViewStates
    {
        Visible = 0,
        Gone = 8,
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; }

        public Android.Content.Res.Resources Resources => Context?.Resources;

        public Drawable Background { get; set; }

        public int Left { get; private set; }

        public int Top { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public int MeasuredWidth => Width;

        public int MeasuredHeight => Height;

        public float ScaleX { get; set; }

        public float ScaleY { get; set; }

        public virtual ViewStates Visibility { get; set; }

        public virtual void Draw(Canvas canvas)
        {
            OnDraw(canvas);
        }

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }

        /// <summary>
        /// Unlike Android, which calls OnLayout after setting the frame, this stub only records the
        /// bounds and calls OnSizeChanged.
        /// </summary>
        public void Layout(int l, int t, int r, int b)
        {
            int oldw = Width, oldh = Height;
            Left = l;
            Top = t;
            Width = r - l;
            Height = b - t;
            if (Width != oldw || Height != oldh)
                OnSizeChanged(Width, Height, oldw, oldh);
        }

        /// <summary>
        /// Does nothing here; in Android it schedules a later Draw.
        /// </summary>
        public void Invalidate()
        {
        }

        public void SetBackground(Drawable background)
        {
            Background = background;
        }

        /// <summary>
        /// Ignored in this stub, unlike Android, which replaces Background with a color drawable.
        /// </summary>
        public virtual void SetBackgroundColor(Color color)
        {
        }

        public virtual void SetBackgroundDrawable(Drawable background)
        {
            Background = background;
        }

        public virtual void SetBackgroundResource(int resid)
        {
        }

        public virtual void SetLayerType(LayerType layerType, Paint paint)
        {
        }

        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public void SetZ(float z)
        {
        }
    }

    public abstract class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        /// <summary>
        /// Unlike Android, which throws when the child already has a parent, this stub adds it
        /// anyway and sets no parent.
        /// </summary>
        public virtual void AddView(View child)
        {
            children.Add(child);
        }

        public virtual void RemoveView(View view)
        {
            children.Remove(view);
        }

        protected abstract void OnLayout(bool changed, int l, int t, int r, int b);
    }

    public class Display : Java.Lang.Object
    {
        public void GetMetrics(DisplayMetrics outMetrics)
        {
            var screen = Android.App.Application.Context.Resources.DisplayMetrics;
            outMetrics.Density = screen.Density;
            outMetrics.WidthPixels = screen.WidthPixels;
            outMetrics.HeightPixels = screen.HeightPixels;
        }
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }
}
