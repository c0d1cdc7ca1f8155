/*
 * Image renderer whose native view is a RoundedImageView, driven by four element properties: a
 * 9-patch image given as a file name, a rounded flag, a border color and a border width. All four
 * are pushed to the view when a native control exists after an element change. After that, each
 * property change updates only its own part. The file name is mapped to a drawable resource id,
 * cached per renderer, and set as the image.
 */
using System;
using System.ComponentModel;

using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Java.Lang;
using zalletro.Controls;
using zalletro.Droid.CustomView;
using zalletro.Droid.Renderers;
using Java.Util;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Debug = System.Diagnostics.Debug;
using Field = Java.Lang.Reflect.Field;
using ImageView = Android.Widget.ImageView;
using System.Collections.Generic;

[assembly: ExportRenderer(typeof(zalletro.Controls.Image9path), typeof(zalletro.Droid.Renderers.Image9pathRenderer))]
namespace zalletro.Droid.Renderers
{
    public class Image9pathRenderer : ImageRenderer
    {
        /// <summary>
        /// Name-to-id cache for GetResourceId, keyed by resource name only. Zero results are stored
        /// too, so a name that is not found is looked up just once.
        /// </summary>
        protected Dictionary<string, int> _resourceIdMap = new Dictionary<string, int>();

        public Image9pathRenderer(Context context) : base(context)
        {
        }

        Image9path ImageButton
        {
            get { return (Image9path)Element; }
        }

        /// <summary>
        /// Each watched property maps to one update method; other properties are handled only by
        /// the base renderer.
        /// </summary>
        protected override async void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Image9path.Source9pathProperty.PropertyName)
            {
                Update9Patch();
            }
            else if (e.PropertyName == Image9path.IsRoundedImageProperty.PropertyName)
            {
                UpdateIsRoundedImageProperty();
            }
            else if (e.PropertyName == Image9path.BorderColorProperty.PropertyName)
            {
                UpdateBorderColorProperty();
            }
            else if (e.PropertyName == Image9path.BorderWidthProperty.PropertyName)
            {
                UpdateBorderWidthProperty();
            }
        }

        protected override async void OnElementChanged(ElementChangedEventArgs<Image> e)
        {
            base.OnElementChanged(e);
            var nativeControl = Control;
            if (nativeControl != null)
            {
                Update9Patch();
                UpdateIsRoundedImageProperty();
                UpdateBorderColorProperty();
                UpdateBorderWidthProperty();
            }
        }

        /// <summary>
        /// Creates the RoundedImageView that the update methods cast Control to. The rounded flag
        /// is copied here only if an element is already attached; OnElementChanged sets it again
        /// either way.
        /// </summary>
        protected override ImageView CreateNativeControl()
        {
            var control = new RoundedImageView(Context);
            if (ImageButton != null)
            {
                control.IsRoundedImage = ImageButton.IsRoundedImage;
            }
            return control;
        }

        protected void Update9Patch()
        {
            // Non-file sources and null are ignored, leaving the current image.
            FileImageSource fileImageSource = ImageButton.Source9path as FileImageSource;
            if (fileImageSource != null)
            {
                string img9path = fileImageSource.File;
                // Removing ".9.png" before ".png" turns "frame.9.png" into "frame" rather than
                // "frame.9"; each call removes every occurrence in the string.
                img9path = img9path.Replace(".9.png", "");
                img9path = img9path.Replace(".png", "");
                int resid = GetResourceId(img9path, "drawable", Context.PackageName);
                // Only a positive id is applied; 0 means the name was not found and -1 means the
                // lookup threw.
                if (resid > 0)
                {
                   // Sets the view's image, where ButtonImage9pathRenderer sets the background
                   // instead.
                   Control.SetImageResource(resid);
                }
            }
        }

        protected void UpdateIsRoundedImageProperty()
        {
            var roundedImageView = Control as RoundedImageView;
            roundedImageView.IsRoundedImage = ImageButton.IsRoundedImage;
        }

        protected void UpdateBorderColorProperty()
        {
            var roundedImageView = Control as RoundedImageView;
            // The Forms color is converted to an Android color for the native view.
            roundedImageView.BorderColor = ImageButton.BorderColor.ToAndroid();
        }

        protected void UpdateBorderWidthProperty()
        {
            var roundedImageView = Control as RoundedImageView;
            roundedImageView.BorderWidth = ImageButton.BorderWidth;
        }

        /// <summary>
        /// Reads a static int field named resName from a Java class by reflection; the field object
        /// doubles as the ignored instance argument, and any failure yields -1.
        /// </summary>
        public static int GetResId(string resName, Class c)
        {
            try
            {
                Field idField = c.GetDeclaredField(resName);
                return idField.GetInt(idField);
            }
            catch (System.Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Looks up a resource id by name, type and package through Resources.GetIdentifier and
        /// caches it by name alone. A later call with the same name but another type or package
        /// gets the cached id.
        /// </summary>
        public int GetResourceId(string pVariableName, string pResourcename, string pPackageName)
        {
            try
            {
                if (!_resourceIdMap.ContainsKey(pVariableName))
                {
                    int id = this.Resources.GetIdentifier(pVariableName, pResourcename, pPackageName);
                    _resourceIdMap.Add(pVariableName, id);
                    return id;
                }
                else {
                    return _resourceIdMap[pVariableName];
                }
            }
            catch (System.Exception)
            {
                return -1;
            }
        }
    }
}
