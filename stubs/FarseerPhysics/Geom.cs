// Stand-in for Farseer Physics 2.x (FarseerGames.FarseerPhysics.Collisions): Geom (a collision outline that follows
// its body), CollisionCategory, CollisionEventHandler, ContactList and Contact. Geoms are numbered as they are made;
// operator < / > compare those numbers, and a contact's Normal points from the smaller geom to the larger one
// (Separation is negative: the depth of the overlap). Both geoms' handlers get the same ContactList.
using System.Collections.Generic;
using System.Threading;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Collisions
{
    [System.Flags]
    public enum CollisionCategory
    {
        Cat1 = 1,
        Cat3 = 1 << 2,
        Cat5 = 1 << 4,
        Cat7 = 1 << 6,
        Cat9 = 1 << 8,
        Cat10 = 1 << 9,
        All = ~0
    }

    public delegate bool CollisionEventHandler(Geom geom1, Geom geom2, ContactList list);

    public struct Contact
    {
        public Vector2 Normal;
        public float Separation;
    }

    public class ContactList : List<Contact>
    {
    }

    public class Geom
    {
        static int count;
        readonly int id = Interlocked.Increment(ref count);
        public object Tag;
        public float FrictionCoefficient;
        public float RestitutionCoefficient;
        public bool CollisionEnabled = true;
        public bool IgnoreFriction;
        public CollisionCategory CollisionCategories = CollisionCategory.Cat1;
        public CollisionCategory CollidesWith = CollisionCategory.All;
        public CollisionEventHandler OnCollision;
        internal bool InSimulator;
        internal Vector2 Min, Max; // bounds of the last WorldVertices
        Vertices world;
        Vector2 worldPosition;
        float worldRotation;

        internal Geom(Body body, Vertices localVertices)
        {
            Body = body;
            LocalVertices = localVertices;
        }

        public Body Body { get; private set; }

        public Vertices LocalVertices { get; private set; }

        // Recomputed (as a new list) when the body has moved or turned.
        public Vertices WorldVertices
        {
            get
            {
                Vector2 position = Body.Position;
                float rotation = Body.Rotation;
                if (world == null || position != worldPosition || rotation != worldRotation)
                {
                    Matrix transform = Matrix.CreateRotationZ(rotation) * Matrix.CreateTranslation(position.X, position.Y, 0);
                    Vertices vertices = new Vertices();
                    Vector2 min = new Vector2(float.MaxValue), max = new Vector2(float.MinValue);
                    foreach (Vector2 local in LocalVertices)
                    {
                        Vector2 vertex = Vector2.Transform(local, transform);
                        vertices.Add(vertex);
                        min = Vector2.Min(min, vertex);
                        max = Vector2.Max(max, vertex);
                    }
                    Min = min;
                    Max = max;
                    worldPosition = position;
                    worldRotation = rotation;
                    world = vertices;
                }
                return world;
            }
        }

        // Point inside the outline (even-odd crossing test).
        public bool Collide(Vector2 point)
        {
            Vertices vertices = WorldVertices;
            bool inside = false;
            for (int i = 0, j = vertices.Count - 1; i < vertices.Count; j = i++)
            {
                Vector2 a = vertices[i], b = vertices[j];
                if ((a.Y > point.Y) != (b.Y > point.Y) && point.X < a.X + (point.Y - a.Y) * (b.X - a.X) / (b.Y - a.Y))
                    inside = !inside;
            }
            return inside;
        }

        public static bool operator >(Geom geom1, Geom geom2)
        {
            return geom1.id > geom2.id;
        }

        public static bool operator <(Geom geom1, Geom geom2)
        {
            return geom1.id < geom2.id;
        }
    }
}
