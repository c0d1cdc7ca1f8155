/*
 * When attached to a Forms element whose native control is a RecyclerView, replaces its layout
 * manager with a horizontal CenterLayoutManager and adds an OverlapItemDecoration built with zero
 * values. Any other kind of control is left unchanged. Detaching does nothing, so the layout
 * manager and decoration stay on the view.
 */
using System;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using zalletro.Droid.CustomView;
using zalletro.Droid.Effects;
using zalletro.Droid.Renderers.HorizontalList;
using zalletro.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportEffect(typeof(zalletro.Droid.Effects.CenterLayoutManagerEffect), nameof(zalletro.Droid.Effects.CenterLayoutManagerEffect))]

namespace zalletro.Droid.Effects
{
    
    public class CenterLayoutManagerEffect : PlatformEffect
    {
        public CenterLayoutManagerEffect()
        {
        }

        protected override void OnAttached()
        {
            try
            {
                if (this.Control is AndroidX.RecyclerView.Widget.RecyclerView v)
                {
                    var layoutManager = new CenterLayoutManager(v.Context, LinearLayoutManager.Horizontal  ,false);
                    v.SetLayoutManager(layoutManager);
                    var decorationItem = new OverlapItemDecoration(0, new Thickness(0));
                    // AddItemDecoration appends to the view's existing decorations, so each attach
                    // to the same RecyclerView adds one more.
                    v.AddItemDecoration(decorationItem);
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine($"Cannot set property on attached control. Error: {exception.Message}");
            }
        }

        protected override void OnDetached()
        {

        }
    }

   
}
