/*
 * An ImageView that can show its content cropped to a circle with an optional ring border. When
 * rounding is on, OnDraw renders the normal ImageView content into an offscreen bitmap the size of
 * the view. It then passes that bitmap to the static cropping helper, caches the result and draws
 * it instead. Every property setter, image or background setter and size change clears that cache
 * through Repaint and invalidates, so the next draw rebuilds it. The cropping helper is public and
 * static and does not depend on any instance state.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;

namespace zalletro.Droid.CustomView
{
    public class RoundedImageView: ImageView
    {
        public RoundedImageView (Context context) : base (context)
        {
            
        }

        public RoundedImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }


        bool _isRoundedImage;
        /// <summary>
        /// Setting this with a zero border width raises the width to 2, even when rounding is being
        /// turned off. The BorderWidth setter also calls Repaint and Invalidate, so in that case
        /// those run twice.
        /// </summary>
        public bool IsRoundedImage
        {
            get {
                return this._isRoundedImage;
            }
            set {
                this._isRoundedImage = value;
                if (this.BorderWidth == 0)
                {
                    this.BorderWidth = 2;   
                }
                Repaint();
                this.Invalidate();
            }
        }

        /// <summary>
        /// The border starts transparent, so the default width of 2 draws an invisible ring until a
        /// color is set.
        /// </summary>
        Color _BorderColor = Color.Transparent;
        public Color BorderColor
        {
            get {

                return _BorderColor;
            }
            set {
                this._BorderColor = value;
                if (this.BorderWidth == 0)
                {
                    this.BorderWidth = 2;
                }
                Repaint();
                this.Invalidate();
            }
        }

        int _BorderWidth;
        /// <summary>
        /// The width is in pixels and becomes the stroke width of the ring in
        /// GetRoundedCroppedBitmap; zero or less draws no ring.
        /// </summary>
        public int BorderWidth
        {
            get {
                return this._BorderWidth;
            }
            set {
                this._BorderWidth = value;
                Repaint();
                this.Invalidate();

            }
        }


        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged (w, h, oldw, oldh);
            Repaint();
            this.Invalidate();
        }

        public override void SetImageBitmap(Bitmap bm)
        {
            base.SetImageBitmap (bm);
            Repaint();
            this.Invalidate();
        }

        public override void SetImageResource(int resId)
        {
            base.SetImageResource (resId);
            Repaint();
            this.Invalidate();
        }

        public override void SetBackgroundResource(int resid)
        {
            base.SetBackgroundResource(resid);
            Repaint();
            this.Invalidate();
        }

        public override void SetImageDrawable(Drawable drawable)
        {
            base.SetImageDrawable(drawable);
            Repaint();
            this.Invalidate();
        }

        public override void SetBackgroundDrawable(Drawable background)
        {
            base.SetBackgroundDrawable(background);
            Repaint();
            this.Invalidate();
        }

        public override void SetBackgroundColor(Color color)
        {
            base.SetBackgroundColor(color);
            Repaint();
            this.Invalidate();
        }

        Bitmap _roundBitmap;
        /// <summary>
        /// Only drops the cached bitmap; the rebuild happens lazily on the next OnDraw, so several
        /// setter calls before a draw cost one rebuild.
        /// </summary>
        void Repaint()
        {
            _roundBitmap = null;
        }

        protected override void OnDraw(Canvas canvas)
        {
            if(this.IsRoundedImage)
            {
                // Before layout, Width or Height is 0 and no bitmap can be created, so the cache
                // stays null and the else branch draws normally.
                if(_roundBitmap == null && Width > 0 && Height > 0)
                {
                    var originBitmap = Bitmap.CreateBitmap(Width, Height, Bitmap.Config.Argb8888);
                    var originCanvas = new Canvas(originBitmap);
                    // Renders what the ImageView would normally draw, at its current size, into
                    // the offscreen bitmap rather than onto the screen.
                    base.OnDraw(originCanvas);

                    // The view width is used as the diameter, so the result is a Width×Width
                    // square regardless of Height. A 200×120 view yields a 200×200 circle drawn
                    // from the top-left corner.
                    _roundBitmap = RoundedImageView.GetRoundedCroppedBitmap(originBitmap, Width, this._BorderWidth, this._BorderColor);

                }

                if(_roundBitmap != null)
                {
                    // A null paint draws the cached bitmap unfiltered at its own size, starting at
                    // the view's origin.
                    canvas.DrawBitmap(_roundBitmap, 0, 0, null);
                }
                else
                {
                    base.OnDraw(canvas);
                }
            }
            else
            {
                base.OnDraw(canvas);
            }
            return;
        }

        /// <summary>
        /// Scales the source to cover a diameter×diameter square, centering it and cutting off the
        /// overflow, then masks it to a circle. For example, a 200×100 bitmap with diameter 100
        /// gives scaleX 0.5 and scaleY 1, so scale is 1. The scaled size is 200×100 with startX -50
        /// and startY 0, so the middle 100 pixels of width survive.
        /// </summary>
        public static Bitmap GetRoundedCroppedBitmap(Bitmap bitmap, int diameter, int borderWidth, Color borderColor)
        {
            int width = bitmap.Width;
            int height = bitmap.Height;

            int targetWidth = diameter;
            int targetHeight = diameter;
            float scaleX = ((float)targetWidth) / (float)width;
            float scaleY = ((float)targetHeight) / (float)height;
            // Taking the larger factor makes the image fill the square on both axes, so no
            // transparent edges remain before masking.
            var scale = Math.Max(scaleX, scaleY);
            float scaledWidth = ((float)scale) * width;
            float scaledHeight = ((float)scale) * height;
            float startX = ((float)(targetWidth - scaledWidth)) / 2;
            float startY = ((float)(targetHeight - scaledHeight)) / 2;

            // Despite its name, this is the destination rectangle. A null source rectangle below
            // means the whole bitmap is stretched into it, and negative starts push the overflow
            // off the canvas.
            var srcRect = new RectF(startX, startY, startX + scaledWidth, startY + scaledHeight);
            var scaledImage = Bitmap.CreateBitmap(targetWidth, targetHeight, bitmap.GetConfig());
            Canvas scaledCanvas = new Canvas(scaledImage);
            scaledCanvas.DrawBitmap(bitmap, null, srcRect, null);

            Bitmap outputBitmap = Bitmap.CreateBitmap(diameter, diameter, Bitmap.Config.Argb8888);
            scaledCanvas = new Canvas(outputBitmap);
            
            var paint = new Paint();
            var srcImageRect = new Rect(0, 0, diameter, diameter);
            var scaledRect = new Rect(0, 0, scaledImage.Width, scaledImage.Height);

            paint.AntiAlias = true;
            paint.FilterBitmap = true;
            paint.Dither = true;
            // The canvas is cleared to fully transparent so that pixels outside the circle stay
            // transparent after masking.
            scaledCanvas.DrawARGB(0, 0, 0, 0);
            // Only the circle's coverage matters, not this color, because the SrcIn mode set next
            // replaces its color with the image's pixels.
            paint.Color = Color.ParseColor ("#BAB399");
            scaledCanvas.DrawCircle(outputBitmap.Width / 2, outputBitmap.Height / 2, outputBitmap.Width / 2, paint);
            // SrcIn keeps the drawn image only where the circle already painted, which cuts the
            // square to a circle with antialiased edges.
            paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));
            // Both rectangles are diameter×diameter, so this is a one-to-one copy through the
            // circular mask.
            scaledCanvas.DrawBitmap(scaledImage, scaledRect, srcImageRect, paint);

            if (borderWidth > 0)
            {
                var borderPaint = new Paint();
                borderPaint.SetStyle(Paint.Style.Stroke);
                borderPaint.AntiAlias = true;
                borderPaint.Color = borderColor;
                borderPaint.StrokeWidth = borderWidth;
                // A stroke is centered on its radius, so shrinking the radius by half the border
                // keeps the ring inside the bitmap. For example, diameter 100 and border 4 give
                // radius (100-4)/2 = 48, and the stroke spans 46 to 50.
                scaledCanvas.DrawCircle(outputBitmap.Width / 2, outputBitmap.Height / 2, ((outputBitmap.Height - borderWidth) / 2), borderPaint);
            }
            return outputBitmap;
        }


    }
}
