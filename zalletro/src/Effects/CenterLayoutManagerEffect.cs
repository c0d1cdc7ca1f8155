/*
 * Routing effect that only names a platform effect to resolve.
 */
using Xamarin.Forms;

namespace zalletro.Effects
{
    public class CenterLayoutManagerEffect : RoutingEffect
    {
        public CenterLayoutManagerEffect() : base("Melvetia.CenterLayoutManagerEffect")
        {
        }
    }
}
