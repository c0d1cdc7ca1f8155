// Stand-in for the NuGet package Sharpnado.Presentation.Forms (Effects.TapCommandEffect): the command and parameter a
// tap on the view runs; the platform effect that detects the tap is not here.
using System.Windows.Input;
using Xamarin.Forms;

namespace Sharpnado.Presentation.Forms.Effects
{
    public static class TapCommandEffect
    {
        public static readonly BindableProperty TapProperty =
            BindableProperty.CreateAttached("Tap", typeof(ICommand), typeof(TapCommandEffect), null);

        public static readonly BindableProperty TapParameterProperty =
            BindableProperty.CreateAttached("TapParameter", typeof(object), typeof(TapCommandEffect), null);

        public static ICommand GetTap(BindableObject view) => (ICommand)view.GetValue(TapProperty);

        public static object GetTapParameter(BindableObject view) => view.GetValue(TapParameterProperty);
    }
}
