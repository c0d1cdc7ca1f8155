// Stands in for Mono.Android's Android.Graphics.Drawables and .Shapes: plain shells for the renderers and
// effects (followed through the code, not drawn).
using Android.Graphics.Drawables.Shapes;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public abstract void Draw(Canvas canvas);
    }

    public class DrawableContainer : Drawable
    {
        public override void Draw(Canvas canvas)
        {
        }
    }

    public class GradientDrawable : Drawable
    {
        public void SetColor(int argb)
        {
        }

        public override void Draw(Canvas canvas)
        {
        }
    }

    public class LayerDrawable : Drawable
    {
        /// <summary>
        /// The layers given, and any insets set later, are dropped here, unlike Android's
        /// LayerDrawable, which keeps them and draws each layer in order.
        /// </summary>
        public LayerDrawable(Drawable[] layers)
        {
        }

        public void SetLayerInset(int index, int l, int t, int r, int b)
        {
        }

        public override void Draw(Canvas canvas)
        {
        }
    }

    public class ShapeDrawable : Drawable
    {
        public Paint Paint { get; } = new Paint();

        public Shape Shape { get; set; }

        public void SetPadding(Rect padding)
        {
        }

        public override void Draw(Canvas canvas)
        {
        }
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape : Java.Lang.Object
    {
    }

    public class RoundRectShape : Shape
    {
        public RoundRectShape(float[] outerRadii, RectF inset, float[] innerRadii)
        {
        }
    }
}
