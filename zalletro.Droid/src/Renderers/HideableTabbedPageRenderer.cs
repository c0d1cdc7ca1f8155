/*
 * Tabbed page renderer that lets the shared HideableTabbedPage hide and show its bottom tab bar.
 * When an element is attached, the renderer's view tree is searched for a BottomNavigationView. If
 * one is found, it is stored and given a white background; a ViewPager is searched for as well.
 * After that, changes to IsHidden set the stored bar to Gone or Visible, unless the renderer has
 * been disposed or no bar was found.
 */
using Google.Android.Material.BottomNavigation;
using zalletro.Controls;
using zalletro.Droid.Renderers;
using Android.Content;
using Android.Views;
using Java.Lang;
using Java.Util;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using AndroidX.ViewPager.Widget;
using Color = Xamarin.Forms.Color;
using String = System.String;
using System.ComponentModel;

[assembly: ExportRenderer(typeof(zalletro.Controls.HideableTabbedPage), typeof(zalletro.Droid.Renderers.HideableTabbedPageRenderer))]
namespace zalletro.Droid.Renderers
{
    public class HideableTabbedPageRenderer : TabbedPageRenderer
    {
        /// <summary>
        /// Set by Dispose so that late IsHidden changes leave the released views alone.
        /// </summary>
        private bool disposed;


        /// <summary>
        /// Bottom bar found in OnElementChanged; it stays null when the tree has none, and hiding
        /// then does nothing.
        /// </summary>
        BottomNavigationView TabsLayout
        {
            get;
            set;
        }

        public HideableTabbedPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                // The search starts from this renderer once base.OnElementChanged has run.
                Android.Views.View TabbedView = findTabsLayout(this);
                if (TabbedView is BottomNavigationView)
                {
                    TabsLayout = (BottomNavigationView)TabbedView;
                    TabsLayout.SetBackgroundColor(Color.White.ToAndroid());
                }

                TabbedView = findViewPager(this);
                if (TabbedView is ViewPager)
                {
                    var pager = (ViewPager)TabbedView;
                }
            }
        }

        /// <summary>
        /// Depth-first search of the view tree: each child is checked before its own descendants.
        /// The first BottomNavigationView found is returned, or null if there is none.
        /// </summary>
        Android.Views.View findTabsLayout(ViewGroup parentView)
        {
            for (int i = 0; i < parentView.ChildCount; i++)
            {
                Android.Views.View childView = parentView.GetChildAt(i);
                if (childView is BottomNavigationView)
                {
                    return childView;
                }
                if (childView is ViewGroup)
                {
                    Android.Views.View nestedSearch = findTabsLayout((ViewGroup)childView);
                    if (nestedSearch != null)
                    {
                        return nestedSearch;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same depth-first search as findTabsLayout, looking for a ViewPager instead.
        /// </summary>
        Android.Views.View findViewPager(ViewGroup parentView)
        {
            for (int i = 0; i < parentView.ChildCount; i++)
            {
                Android.Views.View childView = parentView.GetChildAt(i);
                if (childView is ViewPager)
                {
                    return childView;
                }
                if (childView is ViewGroup)
                {
                    Android.Views.View nestedSearch = findViewPager((ViewGroup)childView);
                    if (nestedSearch != null)
                    {
                        return nestedSearch;
                    }
                }
            }
            return null;
        }



        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Only IsHidden is handled here; other properties are left to the base renderer.
            if (e.PropertyName == HideableTabbedPage.IsHiddenProperty.PropertyName)
            {
                OnTabBarHidden(((HideableTabbedPage)this.Element).IsHidden);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The flag is set after base disposal and is never reset.
            disposed = true;
        }

        void OnTabBarHidden(bool isHidden)
        {
            if (disposed || Element == null || TabsLayout == null)
            {
                return;
            }
            // Gone, unlike Invisible, also frees the bar's space in the layout.
            TabsLayout.Visibility = isHidden ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
