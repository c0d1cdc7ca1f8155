/*
 * Routing effect that only carries the registered name of its platform effect.
 */
using Xamarin.Forms;

namespace zalletro.Effects
{
    public class CenterZoomLayoutManagerEffect : RoutingEffect
    {
        public CenterZoomLayoutManagerEffect() : base("Melvetia.CenterZoomLayoutManagerEffect")
        {
        }
    }
}
