/*
 * Routing effect with no settings, just the name of its platform effect.
 */
using Xamarin.Forms;

namespace zalletro.Effects
{
    public class ScrollViewIndicatorAlwaysEffect : RoutingEffect
    {
        public ScrollViewIndicatorAlwaysEffect() : base("Melvetia.ScrollViewIndicatorAlwaysEffect")
        {
        }
    }
}
