// Stands in for Xamarin.Forms' Android platform renderers and effects (Xamarin.Forms.Platform.Android.dll):
// plain shells of the base classes the app's renderers derive from. Renderers are followed through the code,
// not run: SetElement hands the element over and raises OnElementChanged, and a renderer with a native control
// creates it then.
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Views;
using AView = Android.Views.View;
using AButton = Android.Widget.Button;
using AImageView = Android.Widget.ImageView;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : System.EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement NewElement { get; }

        public TElement OldElement { get; }
    }

    public abstract class VisualElementRenderer<TElement> : ViewGroup where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context)
        {
        }

        public TElement Element { get; private set; }

        /// <summary>
        /// Only stored in this stub: nothing reads it, so no child renderers are made for the
        /// element, unlike Xamarin.Forms, which packages them when it is true.
        /// </summary>
        protected bool AutoPackage { get; set; } = true;

        /// <summary>
        /// Here SetElement only swaps the PropertyChanged handler and calls OnElementChanged;
        /// unlike Xamarin.Forms, it sets up no packager or tracker and raises no ElementChanged
        /// event.
        /// </summary>
        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            if (oldElement != null)
                oldElement.PropertyChanged -= OnElementPropertyChanged;
            Element = (TElement)element;
            if (Element != null)
                Element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Lays nothing out in this stub, unlike Xamarin.Forms' renderer, which lays out its child
        /// renderers here.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected virtual TNativeView CreateNativeControl() => default;

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            AddView(control);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null)
            {
                var control = CreateNativeControl();
                if (control != null)
                    SetNativeControl(control);
            }
        }
    }

    public class ButtonRenderer : ViewRenderer<Button, AButton>
    {
        public ButtonRenderer(Context context) : base(context)
        {
        }

        protected override AButton CreateNativeControl() => new AButton(Context);
    }

    public class FormsEditText : global::Android.Widget.EditText
    {
        public FormsEditText(Context context) : base(context)
        {
        }
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer(Context context) : base(context)
        {
        }

        protected override FormsEditText CreateNativeControl() => new FormsEditText(Context);
    }

    public class ImageRenderer : ViewRenderer<Image, AImageView>
    {
        public ImageRenderer(Context context) : base(context)
        {
        }

        protected override AImageView CreateNativeControl() => new AImageView(Context);
    }

    public class CellRenderer : IRegisterable
    {
        protected virtual AView GetCellCore(Cell item, AView convertView, ViewGroup parent, Context context) => convertView;

        protected virtual void OnCellPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }

    public class ViewCellRenderer : CellRenderer
    {
        protected override AView GetCellCore(Cell item, AView convertView, ViewGroup parent, Context context) =>
            convertView ?? new global::Android.Widget.FrameLayout(context);
    }

    public abstract class PlatformEffect : PlatformEffect<ViewGroup, AView>
    {
    }

    public interface IImageSourceHandler : IRegisterable
    {
        Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default);
    }

    /// <summary>Loads an image source that gives a stream (a uri, a stream source) and decodes it.</summary>
    public sealed class ImageLoaderSourceHandler : IImageSourceHandler
    {
        public async Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default)
        {
            if (!(imagesource is IStreamImageSource source))
                return null;
            using (var stream = await source.GetStreamAsync(cancelationToken).ConfigureAwait(false))
                return stream == null ? null : BitmapFactory.DecodeStream(stream, null, null);
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class MasterDetailPageRenderer : ViewGroup
    {
        public MasterDetailPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }
    }

    public class NavigationPageRenderer : VisualElementRenderer<NavigationPage>
    {
        public NavigationPageRenderer(Context context) : base(context)
        {
        }
    }

    public class TabbedPageRenderer : VisualElementRenderer<TabbedPage>
    {
        public TabbedPageRenderer(Context context) : base(context)
        {
        }
    }
}
