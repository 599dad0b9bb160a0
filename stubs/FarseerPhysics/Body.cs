// Stand-in for Farseer Physics 2.x (FarseerGames.FarseerPhysics.Dynamics.Body): a rigid body moved by the
// PhysicsSimulator under its gravity, forces (cleared after each step), impulses (applied at the next step) and drag.
// Units are the caller's: pixels, and the time unit the game passes to PhysicsSimulator.Update.
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Dynamics
{
    public class Body
    {
        public Vector2 Position;
        public Vector2 LinearVelocity;
        public float Rotation;
        public float AngularVelocity;
        public float Mass;
        public float MomentOfInertia;
        public bool Enabled = true;
        public bool IsStatic;
        public bool IgnoreGravity;
        public bool IsAutoIdle; // no sleeping in this stand-in
        public float LinearDragCoefficient = .001f;
        public float RotationalDragCoefficient = .001f;
        public object Tag;
        Vector2 force, impulse;
        float torque;

        internal Body(float mass, float momentOfInertia)
        {
            Mass = mass;
            MomentOfInertia = momentOfInertia;
        }

        internal float InverseMass
        {
            get { return Enabled && !IsStatic ? 1 / Mass : 0; }
        }

        public void ApplyForce(Vector2 force)
        {
            this.force += force;
        }

        public void ApplyImpulse(Vector2 impulse)
        {
            this.impulse += impulse;
        }

        public void ApplyForceAtLocalPoint(Vector2 force, Vector2 point)
        {
            ApplyForceAtWorldPoint(force, Position + Vector2.Transform(point, Matrix.CreateRotationZ(Rotation)));
        }

        public void ApplyForceAtWorldPoint(Vector2 force, Vector2 point)
        {
            this.force += force;
            Vector2 arm = point - Position;
            torque += arm.X * force.Y - arm.Y * force.X;
        }

        public void ClearForce()
        {
            force = Vector2.Zero;
            torque = 0;
        }

        public void ClearImpulse()
        {
            impulse = Vector2.Zero;
        }

        public void ResetDynamics()
        {
            LinearVelocity = Vector2.Zero;
            AngularVelocity = 0;
            ClearForce();
            ClearImpulse();
        }

        internal void Step(Vector2 gravity, float dt)
        {
            if (Enabled && !IsStatic)
            {
                Vector2 acceleration = (force - LinearVelocity * LinearDragCoefficient) / Mass;
                if (!IgnoreGravity)
                    acceleration += gravity;
                LinearVelocity += impulse / Mass + acceleration * dt;
                AngularVelocity += (torque - AngularVelocity * RotationalDragCoefficient) / MomentOfInertia * dt;
                Position += LinearVelocity * dt;
                Rotation += AngularVelocity * dt;
            }
            ClearForce();
            ClearImpulse();
        }
    }
}
