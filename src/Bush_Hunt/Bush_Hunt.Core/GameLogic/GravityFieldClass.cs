using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerPhysics;
using FarseerPhysics.Factories;
using FarseerPhysics.Collision;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Controllers;
using FarseerPhysics.Common;
using FarseerPhysics.Common.Decomposition;
using FarseerPhysics.Common.PolygonManipulation;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.DebugViews;

namespace ValmeRa
{
    public class GravityFieldClass
    {
        public Rectangle rect;
        public bool RectField = true;//false=cirlce
        public Vector2 gravity;
        public bool on,RotateCam=true,Selected;
        public float Strength;
        public Vector2 CirPos{ get{return new Vector2(rect.X, rect.Y);}}

        public GravityFieldClass(Rectangle inrec, Vector2 ingrav,bool inon)
        {
            rect = inrec;
            gravity = ingrav;
            on = inon;
        }
    }
}
