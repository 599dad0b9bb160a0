/*
 * Holds one gravity field's settings: its area, gravity vector, on flag, shape and camera flags,
 * and a strength, all public for callers to read and set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace ValmeRa
{
    public class GravityFieldClass
    {
        public Rectangle rect;
        public bool RectField = true;//false=cirlce
        public Vector2 gravity;
        public bool on,RotateCam=true,Selected;
        public float Strength;
        /// <summary>
        /// For the circle shape, the rect's top-left corner serves as the position.
        /// </summary>
        public Vector2 CirPos{ get{return new Vector2(rect.X, rect.Y);}}

        /// <summary>
        /// Sets only area, gravity and on; Strength starts at 0, RectField and RotateCam at true,
        /// and Selected at false.
        /// </summary>
        public GravityFieldClass(Rectangle inrec, Vector2 ingrav,bool inon)
        {
            rect = inrec;
            gravity = ingrav;
            on = inon;
        }
    }
}
