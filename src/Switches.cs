/*
 * Creates a switch as a static rectangular physics body with a matching collision shape, sized to
 * the parent's switch texture and placed at a given position and rotation. The constructor then
 * computes three points just above the switch's top face, at its left, middle and right, rotated
 * with the body. Update has an empty body, and Reset only clears FirstTime.
 */
using System;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace ValmeRa
{
    public class SwitchesClass
    {
        public void Reset()
        {
            FirstTime = false;
        }

        float PressureRequired;
        public bool FirstTime;
        public bool Pan;
        public bool Activated, StayOn;
        public float timer;
        public Vector2 point1, point2, point3;
        public Body body;
        public Geom Col;
        public Vector2 center;
        public bool Selected;
        public bool LastState;
        Vector2 size;
        Game1 parent;

        TimeSpan StartTime = TimeSpan.Zero;
        public int gravityfieldid = -1;
        TimeSpan timeoflasttick;

        public SwitchesClass(Game1 theparent, Vector2 pos, float rot)
        {
            parent = theparent;
            FirstTime = false;
            // Must run first: the three points read body.Position and center, which
            // CreateRectangleObj sets.
            CreateRectangleObj(pos, rot);
            point1 = body.Position;
            point2 = body.Position;
            point3 = body.Position;
            // Offsets are taken from body.Position, 10 units beyond the top edge; for a 64 by 32
            // texture at rotation 0 they are (-29, -26), (0, -26) and (29, -26).
            point1 += Vector2.Transform(new Vector2(-center.X + 3, -center.Y - 10), Matrix.CreateRotationZ(rot));
            point2 += Vector2.Transform(new Vector2(0, -center.Y - 10), Matrix.CreateRotationZ(rot));
            point3 += Vector2.Transform(new Vector2(center.X - 3, -center.Y - 10), Matrix.CreateRotationZ(rot));
        }

        public void Update(ref GameTime t, ref GameObjectsClass[] Objects, ref GravityFieldClass[] GravityFields)
        {
        }

        private void CreateRectangleObj(Vector2 Pos, float inRotation)
        {
            size = new Vector2(parent.SwitchTexture.Width, parent.SwitchTexture.Height);
            center = size / 2;
            body = BodyFactory.Instance.CreateRectangleBody(parent.physicsSimulator, parent.SwitchTexture.Width, parent.SwitchTexture.Height, 10);
            Col = GeomFactory.Instance.CreateRectangleGeom(parent.physicsSimulator, body, parent.SwitchTexture.Width, parent.SwitchTexture.Height, 0);

            body.Position = Pos;
            body.Enabled = true;
            // Static, so the simulator does not move the switch when things collide with it.
            body.IsStatic = true;
            body.Rotation = inRotation;

            Col.FrictionCoefficient = .2f;
        }
    }
}
