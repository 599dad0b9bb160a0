// Stand-in for Farseer Physics 2.x (FarseerGames.FarseerPhysics): PhysicsSimulator and InactivityController.
// A plain stand-in, not the original engine: bodies take semi-implicit Euler steps; geoms are tested pair by pair
// with the separating-axis test of their (convex) outlines; the contact normal points from the older geom to the
// newer one (Geom's operator <), and when every OnCollision handler of both returns true the movable body is pushed
// out and loses its velocity into the contact. No joints, no sleeping, no continuous collision.
// The game adds and removes bodies from its physics thread while the main thread steps: both take the same lock.
using System;
using System.Collections.Generic;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics
{
    public class PhysicsSimulator
    {
        public bool Enabled = true;
        Vector2 gravity;
        readonly List<Body> bodies = new List<Body>();
        readonly List<Geom> geoms = new List<Geom>();

        public PhysicsSimulator(Vector2 gravity)
        {
            this.gravity = gravity;
        }

        internal void Add(Body body) { lock (geoms) bodies.Add(body); }
        internal void Add(Geom geom) { lock (geoms) { geoms.Add(geom); geom.InSimulator = true; } }
        public void Remove(Body body) { lock (geoms) bodies.Remove(body); }
        public void Remove(Geom geom) { lock (geoms) { geoms.Remove(geom); geom.InSimulator = false; } }

        public void Clear()
        {
            lock (geoms)
            {
                foreach (Geom geom in geoms)
                    geom.InSimulator = false;
                bodies.Clear();
                geoms.Clear();
            }
        }

        // dt is the step in the game's time unit; dtReal (milliseconds) is only for inactivity, which this stand-in lacks.
        public void Update(float dt, float dtReal)
        {
            if (!Enabled)
                return;
            lock (geoms)
            {
                foreach (Body body in bodies)
                    body.Step(gravity, dt);
                Geom[] list = geoms.ToArray(); // handlers may remove geoms
                for (int i = 0; i < list.Length; i++)
                    for (int j = i + 1; j < list.Length; j++)
                        Collide(list[i] < list[j] ? list[i] : list[j], list[i] < list[j] ? list[j] : list[i], dt);
            }
        }

        void Collide(Geom a, Geom b, float dt)
        {
            Body bodyA = a.Body, bodyB = b.Body;
            float inverseA = bodyA.InverseMass, inverseB = bodyB.InverseMass;
            if (!a.InSimulator || !b.InSimulator || !a.CollisionEnabled || !b.CollisionEnabled || bodyA == bodyB
                || !bodyA.Enabled || !bodyB.Enabled || inverseA + inverseB == 0)
                return;
            if ((a.CollidesWith & b.CollisionCategories) == 0 && (b.CollidesWith & a.CollisionCategories) == 0)
                return;
            Vertices verticesA = a.WorldVertices, verticesB = b.WorldVertices;
            if (a.Max.X < b.Min.X || b.Max.X < a.Min.X || a.Max.Y < b.Min.Y || b.Max.Y < a.Min.Y)
                return;
            Vector2 normal = Vector2.Zero;
            float depth = float.MaxValue;
            if (!TestAxes(verticesA, verticesA, verticesB, ref normal, ref depth) || !TestAxes(verticesB, verticesA, verticesB, ref normal, ref depth))
                return;

            ContactList contacts = new ContactList();
            contacts.Add(new Contact { Normal = normal, Separation = -depth });
            bool accepted = Notify(a, b, contacts);
            if (!Notify(b, a, contacts) || !accepted)
                return;

            Vector2 push = normal * (depth / (inverseA + inverseB));
            bodyA.Position -= push * inverseA;
            bodyB.Position += push * inverseB;
            Vector2 relative = bodyB.LinearVelocity - bodyA.LinearVelocity;
            float into = Vector2.Dot(relative, normal);
            if (into >= 0)
                return;
            // Resting contacts (speed of about one gravity step) do not bounce.
            float restitution = -into > 2 * gravity.Length() * dt ? Math.Max(a.RestitutionCoefficient, b.RestitutionCoefficient) : 0;
            float normalImpulse = -(1 + restitution) * into / (inverseA + inverseB);
            Vector2 impulse = normal * normalImpulse;
            Vector2 tangent = relative - normal * into;
            float slide = tangent.Length();
            if (!a.IgnoreFriction && !b.IgnoreFriction && slide > 0)
            {
                float friction = (float)Math.Sqrt(a.FrictionCoefficient * b.FrictionCoefficient);
                impulse -= tangent / slide * Math.Min(slide / (inverseA + inverseB), friction * normalImpulse);
            }
            bodyA.LinearVelocity -= impulse * inverseA;
            bodyB.LinearVelocity += impulse * inverseB;
        }

        static bool Notify(Geom geom, Geom other, ContactList contacts)
        {
            bool accepted = true;
            if (geom.OnCollision != null)
                foreach (CollisionEventHandler handler in geom.OnCollision.GetInvocationList())
                    accepted &= handler(geom, other, contacts);
            return accepted;
        }

        // Separating axes along the edge normals of one outline; keeps the smallest push of b out of a.
        static bool TestAxes(Vertices edges, Vertices a, Vertices b, ref Vector2 normal, ref float depth)
        {
            Vector2 last = Vector2.Zero;
            for (int i = 0; i < edges.Count; i++)
            {
                Vector2 edge = edges[(i + 1) % edges.Count] - edges[i];
                if (edge == Vector2.Zero)
                    continue;
                Vector2 axis = Vector2.Normalize(new Vector2(-edge.Y, edge.X));
                if (Vector2.Dot(axis, last) > 0.9999f)
                    continue; // subdivided edge, same axis
                last = axis;
                Project(a, axis, out float minA, out float maxA);
                Project(b, axis, out float minB, out float maxB);
                float forward = maxA - minB, backward = maxB - minA;
                if (forward <= 0 || backward <= 0)
                    return false;
                if (Math.Min(forward, backward) < depth)
                {
                    depth = Math.Min(forward, backward);
                    normal = forward < backward ? axis : -axis;
                }
            }
            return true;
        }

        static void Project(Vertices vertices, Vector2 axis, out float min, out float max)
        {
            min = float.MaxValue;
            max = float.MinValue;
            foreach (Vector2 vertex in vertices)
            {
                float d = Vector2.Dot(vertex, axis);
                min = Math.Min(min, d);
                max = Math.Max(max, d);
            }
        }
    }
}

namespace FarseerGames.FarseerPhysics.Controllers
{
    // The stand-in has no sleeping bodies: the settings are kept and change nothing.
    public class InactivityController
    {
        public float ActivationDistance;
        public float MaxIdleTime;
        public bool Enabled;

        public InactivityController(PhysicsSimulator physicsSimulator)
        {
        }
    }
}
