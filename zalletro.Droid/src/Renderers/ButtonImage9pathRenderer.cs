/*
 * Android renderer for ButtonImage9path that turns the element's ImageBackground9path file name
 * into a drawable resource id and sets it as the native button's background. The background is
 * applied when the native button exists after an element change, and again whenever that property
 * changes. Resource ids are looked up by name and cached in a per-renderer map.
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
using Color = Android.Graphics.Color;
using Button = Android.Widget.Button;
using DrawableContainer = Android.Graphics.Drawables.DrawableContainer;
using System.Collections.Generic;


[assembly: ExportRenderer(typeof(zalletro.Controls.ButtonImage9path), typeof(zalletro.Droid.Renderers.ButtonImage9pathRenderer))]
namespace zalletro.Droid.Renderers
{
    public class ButtonImage9pathRenderer : ButtonRenderer
    {
        /// <summary>
        /// Name-to-id cache for GetResourceId, keyed by resource name only. Zero results are stored
        /// too, so a name that is not found is looked up just once.
        /// </summary>
        protected Dictionary<string, int> _resourceIdMap = new Dictionary<string, int>();
        public ButtonImage9pathRenderer(Context context) : base(context)
        {
        }

        ButtonImage9path Button
        {
            get { return (ButtonImage9path)Element; }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == ButtonImage9path.ImageBackground9pathProperty.PropertyName)
            {
                Update9Patch();
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Button> e)
        {
            base.OnElementChanged(e);
            var nativeControl = Control;
            if (nativeControl != null)
            {
                Update9Patch();
            }
        }

        protected void Update9Patch()
        {
            // Only file sources are handled; any other source type, or null, leaves the current
            // background as it is.
            FileImageSource fileImageSource = Button.ImageBackground9path as FileImageSource;
            if (fileImageSource != null)
            {
                string img9path = fileImageSource.File;
                // ".9.png" is removed before ".png" so "bg.9.png" becomes "bg" rather than "bg.9";
                // both calls remove every occurrence, not just a suffix.
                img9path = img9path.Replace(".9.png", "");
                img9path = img9path.Replace(".png", "");
                int resid = GetResourceId(img9path, "drawable", Context.PackageName);
                // GetIdentifier gives 0 for an unknown name and the catch gives -1, so only a
                // found resource changes the background.
                if (resid > 0)
                {
                    Control.SetBackgroundResource(resid);
                }
            }
        }

        /// <summary>
        /// Reads a static int field named resName from a Java class by reflection; any failure,
        /// such as a missing field, yields -1.
        /// </summary>
        public static int GetResId(string resName, Class c)
        {
            try
            {
                Field idField = c.GetDeclaredField(resName);
                // For a static field the object argument is ignored, so passing the field itself
                // still reads the value.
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
                else
                {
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
