/*
 * Turrets fire pooled physics bullets, bullets that hit a player cost that player health, and
 * collectible tokens are simple positioned markers. Each Update, a Turretclass turns left or right
 * toward player 0 and fires from a fixed pool of ten slots, then retires bullets that leave the
 * view, live too long or slow down. A BulletClass flags itself on every collision, and when the
 * other geom is tagged as a player whose immunity timer has run out, it takes health, restarts
 * immunity and rumbles that player's profile. Reset() only raises a flag, and the next Update
 * clears the pool and skips firing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using System;
using System.Collections.Generic;

namespace ValmeRa
{
    public class BulletClass
    {
        public Body body;
        public Geom Col;
        public Vector2 center;
        private Vector2 size;
        private Game1 parent;
        public bool Alive = true;
        /// <summary>
        /// Counted up once per turret Update: above 60 the bullet collides with every category, and
        /// above 400 the turret removes it.
        /// </summary>
        public float Lifetime;
        /// <summary>
        /// Set to true on every collision by OnCol, whatever was hit.
        /// </summary>
        public bool Kill;

        public BulletClass(Game1 theparent, Vector2 Pos, Vector2 Vel, Texture2D sprite)
        {
            parent = theparent;
            size = new Vector2(sprite.Width, sprite.Height);
            center = size / 2;
            // Radius is half the sprite width, so the sprite's height does not affect the
            // collision circle.
            body = BodyFactory.Instance.CreateCircleBody(parent.physicsSimulator, sprite.Width / 2, 4f);
            Col = GeomFactory.Instance.CreateCircleGeom(parent.physicsSimulator, body, sprite.Width / 2, 16);
            body.Position = Pos;
            body.Enabled = true;
            body.IsStatic = false;
            Col.FrictionCoefficient = 0.2f;
            body.RotationalDragCoefficient = 0.1f;
            Col.CollisionCategories = CollisionCategory.Cat3;//1 cat of bullet, other cats can hit the bullet
            Col.CollidesWith = CollisionCategory.All & ~CollisionCategory.Cat5 & ~CollisionCategory.Cat7;//bullet cannot hit player's geom
            body.LinearVelocity = Vel;
            Col.Tag = "bullet";
            // A restitution of 1 makes the bullet bounce off surfaces without losing speed.
            Col.RestitutionCoefficient = 1;
            body.IgnoreGravity = true;
            Col.OnCollision += OnCol;
            Lifetime = 0;
            body.Mass = 1;
        }

        /// <summary>
        /// Same setup as the first constructor, except colcat sets the bullet's own category and
        /// colcat2 takes the place of Cat5 in the excluded set; Cat7 stays excluded.
        /// </summary>
        public BulletClass(Game1 theparent, Vector2 Pos, Vector2 Vel, Texture2D sprite, CollisionCategory colcat ,CollisionCategory colcat2)
        {
            //Alive
            Alive = true;
            parent = theparent;
            size = new Vector2(sprite.Width, sprite.Height);
            center = size / 2;
            body = BodyFactory.Instance.CreateCircleBody(parent.physicsSimulator, sprite.Width / 2, 4f);
            Col = GeomFactory.Instance.CreateCircleGeom(parent.physicsSimulator, body, sprite.Width / 2, 16);
            body.Position = Pos;
            body.Enabled = true;
            body.IsStatic = false;
            Col.FrictionCoefficient = 0.2f;
            body.RotationalDragCoefficient = 0.1f;
            Col.CollisionCategories = colcat;//1 cat of bullet, other cats can hit the bullet
            Col.CollidesWith = CollisionCategory.All & ~colcat2 & ~CollisionCategory.Cat7;
            body.LinearVelocity = Vel;
            Col.Tag = "bullet";
            Col.RestitutionCoefficient = 1;
            body.IgnoreGravity = true;
            Col.OnCollision += OnCol;
            Lifetime = 0;
            body.Mass = 1;
        }

        /// <summary>
        /// Removes the body and geom from the simulator but leaves this object and any array slot
        /// holding it untouched.
        /// </summary>
        public void KillIt()
        {
            parent.physicsSimulator.Remove(body);
            parent.physicsSimulator.Remove(Col);
        }

        /// <summary>
        /// The player lookup reads geom2's tag, and returning true lets the contact be resolved so
        /// the bullet still bounces.
        /// </summary>
        public bool OnCol(Geom geom1, Geom geom2, ContactList list)
        {
                Kill = true;
                // 100 means no player was matched, because valid indexes are only 0 to 3.
                byte WhichPlayer = 100;
                if (geom2.Tag != null)
                {
                    if (geom2.Tag.ToString() == "player0")
                    {
                        WhichPlayer = 0;
                    }
                    if (geom2.Tag.ToString() == "player1")
                    {
                        WhichPlayer = 1;
                    }
                    if (geom2.Tag.ToString() == "player2")
                    {
                        WhichPlayer = 2;
                    }
                    if (geom2.Tag.ToString() == "player3")
                    {
                        WhichPlayer = 3;
                    }

                }
                if (WhichPlayer != 100)
                {
                    // A player still immune takes no damage, but the bullet below still starts to
                    // fall.
                    if (parent.Players[WhichPlayer].ImunityTimer <= 0)
                    {

                        if (parent.Difficulty == GameLogic.Difficulty.Hard)
                        {
                            // Hard gives a shorter immunity window, 1000 against 1500 on the other
                            // difficulties.
                            parent.Players[WhichPlayer].ImunityTimer = 1000;
                        }
                        else
                        parent.Players[WhichPlayer].ImunityTimer = 1500;
                        parent.Players[WhichPlayer].Helth--;

                        if (WhichPlayer == 0)
                        {
                            parent.ProfileOne.SetSRumble(0.6f, 400);
                        }
                        else if (WhichPlayer == 1)
                        {
                            parent.ProfileTwo.SetSRumble(0.6f, 400);
                        }
                        else if (WhichPlayer == 2)
                        {
                            parent.ProfileThree.SetSRumble(0.6f, 400);
                        }
                        else if (WhichPlayer == 3)
                        {
                            parent.ProfileFour.SetSRumble(0.6f, 400);
                        }
                    }
                    // After hitting a player the bullet falls under gravity, while a hit on
                    // anything else disables the body instead.
                    body.IgnoreGravity = false;
                }
                else
                {
                    body.Enabled = false;
                }
                return true;
        }
    }

    public class Turretclass
    {
        /// <summary>
        /// Grows by one per Update and must exceed 100 to fire, so starting from 0 the first shot
        /// comes on the 101st Update and later shots at most every 101 Updates.
        /// </summary>
        private float TimeSinceFire;
        private float LockRotation;
        public float FireRate;
        public bool Selected;
        public Vector2 ForceLocation;
        public Vector2 ForceSize;
        public Body TurretGunBody;
        public Vector2 TurretGunCenter;
        public Geom TurretGunCol;
        private Game1 parent;
        public int TargetArea = 100;
        /// <summary>
        /// A null slot is free, so at most ten bullets from this turret exist at once.
        /// </summary>
        public BulletClass[] Bullets = new BulletClass[10];
        private bool reset;

        private float lenght;
        private Vector2[] caldist = new Vector2[4];
        private float[] Lenghts = new float[4];
        private Vector2 RotLock;
        /// <summary>
        /// The gun is in Cat3 and ignores Cat3, so it does not collide with bullets made by the
        /// first BulletClass constructor, which also use Cat3.
        /// </summary>
        public Turretclass(Game1 theparent, Vector2 pos)
        {
            parent = theparent;
            CreateTurretGun(pos, 0.0f);
            TurretGunCol.CollisionCategories = CollisionCategory.Cat3;
            TurretGunCol.CollidesWith = CollisionCategory.All & ~CollisionCategory.Cat3;
            TurretGunBody.Enabled = false;
        }

        public void Fire()
        {
             
            // Even when the timer allows a shot, nothing fires if all ten slots are taken, and the
            // timer keeps counting.
            if (TimeSinceFire > 100)
            {
                for (int i = 0; i < 10; i++)
                {
                    if (Bullets[i] == null)
                    {
                        // Velocity is (75, 0) turned by the gun's rotation, so a rotation of pi
                        // gives (-75, 0), a leftward shot.
                        Bullets[i] = new BulletClass(parent, TurretGunBody.Position, Vector2.Transform(new Vector2(5, 0) * 15, Matrix.CreateRotationZ(TurretGunBody.Rotation)), parent.TexturePack.BulletTexture);

                        TimeSinceFire = 0;

                        Bullets[i].body.Rotation = TurretGunBody.Rotation;
                        // This overwrites the "bullet" tag set by the constructor.
                        Bullets[i].Col.Tag = "arrow";
                        // The sound plays only within 700 horizontally and 440 vertically of the
                        // camera position offset by (640, 360), and its pitch is random between 0
                        // and 1.
                        if (MathHelper.Distance(parent.Camera.pos.X + 640, TurretGunBody.Position.X) < 700 && MathHelper.Distance(parent.Camera.pos.Y + 360, TurretGunBody.Position.Y) < 440)
                        {
                            parent.Soundsystem.EffectSystem.TurretFire.Play(0.8f * parent.Soundsystem.EffectSystem.EffectVolume/10, (float)parent.Soundsystem.EffectSystem.randomNumber.NextDouble(), 0);

                        }

                        // Stops after one bullet, so one call fires at most one shot.
                        break;
                    }
                }
            }
        }

        public void Reset()
        {
            // Takes effect on the next Update, which clears the flag again at its end.
            reset = true;
        }

        public void Update() 
        {
            TimeSinceFire++;
            lenght = float.PositiveInfinity;

            RotLock = Vector2.Zero;

            // Only the horizontal side of player 0 matters: left gives Atan2(0, -10) = pi and
            // right gives 0, so the gun points straight left or right.
            if (parent.Players[0].body.Position.X < TurretGunBody.Position.X)
            {
                RotLock = new Vector2(-10, 0);
            }
            else
            {
                RotLock = new Vector2(10, 0);
            }

            LockRotation = (float)Math.Atan2(RotLock.Y, RotLock.X);
                
            if (!reset)
            {
                // Setting the rotation and zeroing the spin every tick keeps physics from turning
                // the gun away from its locked angle.
                TurretGunBody.Rotation = LockRotation;
                TurretGunBody.AngularVelocity = 0;
                Fire();
            }

            for (int i = 0; i < 10; i++)
            {
                if (Bullets[i] != null)
                {
                    if (reset)
                    {
                        // During a reset every live bullet is taken out of the simulator and its
                        // slot freed.
                        parent.physicsSimulator.Remove(Bullets[i].body);
                        parent.physicsSimulator.Remove(Bullets[i].Col);
                        Bullets[i] = null;
                    }
                    else
                    {
                        Bullets[i].Lifetime++;
                        if (Bullets[i].Lifetime > 60)
                        {
                            // From here on the bullet also collides with the categories its
                            // constructor excluded.
                            Bullets[i].Col.CollidesWith = CollisionCategory.All;
                        }

                        // The position is turned into screen space by subtracting the camera
                        // position before the ViewPort test, and a speed below 10 also retires the
                        // bullet.
                        if ((!parent.ViewPort.Contains((int)(Bullets[i].body.Position.X - parent.Camera.pos.X), (int)(Bullets[i].body.Position.Y - parent.Camera.pos.Y)) || (Bullets[i].Lifetime > 400)) || Bullets[i].body.LinearVelocity.Length() < 10)
                        {
                            parent.physicsSimulator.Remove(Bullets[i].body);
                            parent.physicsSimulator.Remove(Bullets[i].Col);
                            Bullets[i] = null;
                        }
                    }
                }
            }

            // Cleared only after the bullet loop, so the reset branch applies to every slot in
            // this one pass.
            if (reset)
            {
                reset = false;
            }
        }

        /// <summary>
        /// Builds the collision polygon from the texture's pixel data, splits its edges at 40, and
        /// stores the centroid for drawing around.
        /// </summary>
        private void CreateTurretGun(Vector2 Pos, float inRotation)
        {
            Vector2 size = new Vector2(parent.TexturePack.TurretData.Width, parent.TexturePack.TurretData.Height);

            uint[] data = new uint[parent.TexturePack.TurretData.Width * parent.TexturePack.TurretData.Height];
            parent.TexturePack.TurretData.GetData(data);
            Vertices verts = Vertices.CreatePolygon(data, parent.TexturePack.TurretData.Width, parent.TexturePack.TurretData.Height);
            verts.SubDivideEdges(40);

            TurretGunCenter = verts.GetCentroid();
            TurretGunBody = BodyFactory.Instance.CreatePolygonBody(parent.physicsSimulator, verts, 15); 
            TurretGunCol = GeomFactory.Instance.CreatePolygonGeom(parent.physicsSimulator, TurretGunBody, verts, 0.0f);
            TurretGunBody.Position = Pos;
            TurretGunBody.IsStatic = false;
            TurretGunBody.Rotation = inRotation;
            TurretGunBody.IgnoreGravity = true;
        }
    }

    public class TokenClass
    {
        public bool Collected;
        public byte id;
        public Vector2 Pos;
        private Game1 Parent;
        public bool Selected;
        #region Properties
        public Rectangle Rec
        {
            get
            {
                // Truncates Pos, then gives a 40 by 40 box centred on it: Pos (100, 50) gives a
                // box at (80, 30) with size 40 by 40.
                return new Rectangle((int)Pos.X - 20, (int)Pos.Y - 20, 40, 40);
            }
        }
        #endregion
        #region Constructors
        public TokenClass(Game1 theparent, Vector2 pos)
        {
            Parent = theparent;
            Pos = pos;
        }
        #endregion
    }
}
