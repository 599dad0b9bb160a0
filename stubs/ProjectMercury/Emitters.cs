// Stand-in for the Mercury Particle Engine 3.0 (ProjectMercury.Emitters): emitters are content types read back by
// Content.Load from the MGCB-built XML definitions; Trigger releases particles spread by the emitter's shape,
// Update ages, moves and retires them. Trigger, Update and the renderer run on different threads, so every use
// of the particle list is locked.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ProjectMercury.Modifiers;

namespace ProjectMercury.Emitters
{
    internal struct Particle
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public float Age;
    }

    // A point emitter: particles start at the trigger position and leave in any direction.
    public class Emitter
    {
        public int Budget;            // most particles alive at once
        public float Term;            // seconds a particle lives
        public int ReleaseQuantity;   // particles released per Trigger
        public float ReleaseSpeed;    // fastest release speed, pixels per second
        public Color ReleaseColour;   // fades out over the term
        public float ReleaseScale;
        public List<LinearGravityModifier> Modifiers = new List<LinearGravityModifier>();

        [ContentSerializerIgnore]
        public Texture2D ParticleTexture { get; set; }

        internal List<Particle> Particles;

        public void Initialise()
        {
            Particles = new List<Particle>(Budget);
        }

        public void Trigger(Vector2 position)
        {
            lock (Particles)
            {
                for (int i = 0; i < ReleaseQuantity && Particles.Count < Budget; i++)
                {
                    Vector2 offset, direction;
                    Release(out offset, out direction);
                    Particles.Add(new Particle { Position = position + offset, Velocity = direction * ReleaseSpeed * Random.Shared.NextSingle() });
                }
            }
        }

        public void Update(float totalSeconds, float elapsedSeconds)
        {
            lock (Particles)
            {
                for (int i = Particles.Count - 1; i >= 0; i--)
                {
                    Particle particle = Particles[i];
                    particle.Age += elapsedSeconds;
                    if (particle.Age >= Term)
                    {
                        Particles[i] = Particles[Particles.Count - 1];
                        Particles.RemoveAt(Particles.Count - 1);
                        continue;
                    }
                    foreach (LinearGravityModifier modifier in Modifiers)
                    {
                        particle.Velocity += modifier.Gravity * elapsedSeconds;
                    }
                    particle.Position += particle.Velocity * elapsedSeconds;
                    Particles[i] = particle;
                }
            }
        }

        // Where a new particle starts, relative to the trigger position, and which way it goes.
        protected virtual void Release(out Vector2 offset, out Vector2 direction)
        {
            offset = Vector2.Zero;
            direction = RandomDirection();
        }

        protected static Vector2 FromAngle(float angle)
        {
            return new Vector2(MathF.Cos(angle), MathF.Sin(angle));
        }

        protected static Vector2 RandomDirection()
        {
            return FromAngle(Random.Shared.NextSingle() * MathHelper.TwoPi);
        }

        // A random number between -0.5 and 0.5.
        protected static float Spread()
        {
            return Random.Shared.NextSingle() - 0.5f;
        }
    }

    // Particles start on the closed outline through Points.
    public class PolygonEmitter : Emitter
    {
        public Vector2[] Points;

        protected override void Release(out Vector2 offset, out Vector2 direction)
        {
            int i = Random.Shared.Next(Points.Length);
            offset = Vector2.Lerp(Points[i], Points[(i + 1) % Points.Length], Random.Shared.NextSingle());
            direction = RandomDirection();
        }
    }

    // Particles start inside a Width x Height rectangle centred on the trigger position.
    public class RectEmitter : Emitter
    {
        public float Width;
        public float Height;

        protected override void Release(out Vector2 offset, out Vector2 direction)
        {
            offset = new Vector2(Spread() * Width, Spread() * Height);
            direction = RandomDirection();
        }
    }

    // Particles start on a line of Length through the trigger position, turned by Angle (radians).
    public class LineEmitter : Emitter
    {
        public float Length;
        public float Angle;

        protected override void Release(out Vector2 offset, out Vector2 direction)
        {
            offset = FromAngle(Angle) * Spread() * Length;
            direction = RandomDirection();
        }
    }

    // Particles start inside the circle of Radius (on its edge if Ring); if Radiate they move away from the centre.
    public class CircleEmitter : Emitter
    {
        public float Radius;
        public bool Ring;
        public bool Radiate;

        protected override void Release(out Vector2 offset, out Vector2 direction)
        {
            Vector2 outward = RandomDirection();
            offset = outward * Radius * (Ring ? 1f : MathF.Sqrt(Random.Shared.NextSingle()));
            direction = Radiate ? outward : RandomDirection();
        }
    }

    // Particles start at the trigger position and leave within ConeAngle around Direction (radians).
    public class ConeEmitter : Emitter
    {
        public float Direction;
        public float ConeAngle;

        protected override void Release(out Vector2 offset, out Vector2 direction)
        {
            offset = Vector2.Zero;
            direction = FromAngle(Direction + Spread() * ConeAngle);
        }
    }
}
