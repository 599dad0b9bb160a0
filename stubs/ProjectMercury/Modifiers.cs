// Stand-in for the Mercury Particle Engine 3.0 modifiers (ProjectMercury.Modifiers): a linear gravity modifier
// listed in an emitter's Modifiers speeds its particles up by Gravity (pixels per second squared).
using Microsoft.Xna.Framework;

namespace ProjectMercury.Modifiers
{
    public class LinearGravityModifier
    {
        public Vector2 Gravity { get; set; }
    }
}
