/*
 * Runs one enemy in a game built on XNA and Farseer physics. Each instance owns a rectangular
 * physics body and geometry, picks one of eleven behaviour routines by its numeric id, and steers
 * by applying impulses and forces to that body. Update is called once per frame: it advances
 * timers, picks the nearest living player about once a second, and dispatches to the routine
 * unless the enemy is stunned after a hit. OnCol is registered as the geometry's contact handler
 * and runs during the physics step. It sets the ground and direction-change flags that the next
 * Update reads and then clears, counts wall bumps and applies bullet damage. Draw renders the
 * animation with a hit blink and any live bullet, while Remove takes the body out of the
 * simulation and drops a power-up.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;

namespace ValmeRa
{
    /// <summary>
    /// Holds all per-enemy state, one instance per enemy; the float timer fields are milliseconds
    /// accumulated from the frame's elapsed game time.
    /// </summary>
    public class EnemeyClass
    {
        #region Vars
        /// <summary>
        /// Milliseconds that must pass after a wall-bump turn before most routines may re-aim at
        /// the player; the id 0 routine uses its own 600 ms instead, and the id 2 and id 4 routines
        /// never re-aim.
        /// </summary>
        private const int ChangeDirDelay = 3000;
        /// <summary>
        /// Determines if this enimey is selected
        /// </summary>
        public bool Selected = false;
        /// <summary>
        /// True means heading toward positive X: movement impulses push right and Draw mirrors the
        /// sprite horizontally; false means heading left.
        /// </summary>
        public bool direction = true;
        /// <summary>
        /// Selects the behaviour routine in Update and, in the constructor, the texture pair and
        /// speed range; ids 0 to 10 have routines, and any other id runs none.
        /// </summary>
        public int EnemeyId = 2;
        /// <summary>
        /// Per-instance source of the random speeds, fire delays and jump strengths.
        /// </summary>
        Random rd = new Random();
        /// <summary>
        /// Physics body created in CreateObj; its position is in world coordinates, and Draw
        /// subtracts the camera position from it.
        /// </summary>
        public Body body;
        /// <summary>
        /// Rectangle geometry matching the sprite; its Tag, categories and CollisionEnabled are
        /// changed at runtime by OnCol and by the id 6 and id 9 routines.
        /// </summary>
        public Geom Col;
        #region Ai Vars
        /// <summary>
        /// Set when the Guriller and IceGuriller routines jump, and cleared only when they are
        /// found grounded while the player is above, so the mid-air extra jump is allowed at most
        /// once between such landings.
        /// </summary>
        private bool _Ai_Have_Jumped=true;
        /// <summary>
        /// Hit points as an unsigned byte: id 2 starts at 3, all others at 0. OnCol subtracts fire
        /// power and treats 200 or more as having wrapped below zero, so with fire power 1 an id 0
        /// enemy dies on its first hit (0 becomes 255) and id 2 on its fourth (3, 2, 1, 0, then
        /// 255).
        /// </summary>
        private byte hp = 0;
        /// <summary>
        /// Target horizontal speed for ids 0, 5, 6 and 10, but for id 1 it is the minimum number of
        /// milliseconds between jumps; ids that set nothing keep 0.
        /// </summary>
        private float _Ai_Walking_Speed;
        /// <summary>
        /// Difficulty from the constructor: 0 turns off horizontal re-aiming at the player, 1
        /// enables it, and 2 or more adds dodging and other stronger behaviour.
        /// </summary>
        private byte _Ai_Inteligence;
        /// <summary>
        /// Throttle timer used by several routines so that their player checks run every 80 to 100
        /// ms instead of every frame.
        /// </summary>
        private float _Ai_Performanc_Time;
        /// <summary>
        /// Multiplier on the id 6 walking speed, raised near the player according to difficulty.
        /// </summary>
        private float _Ai_Speed_Modifiyer =1f;
        /// <summary>
        /// Milliseconds since the last bullet was spent, used as a 200 ms cooldown before the next
        /// shot.
        /// </summary>
        private float _Ai_Time_Since_Last_Shot;
        /// <summary>
        /// Stun time after a bullet hit: OnCol sets it to 500, Update counts it down and skips the
        /// behaviour routine while it is positive, and Draw blinks the sprite meanwhile.
        /// </summary>
        public float _Ai_Time_Since_Hit=0f; 
        /// <summary>
        /// Milliseconds since an id 6 or id 9 enemy last touched a player; it also starts at 0 on
        /// spawn. Below 10, their geometry has collisions switched off so they can separate from
        /// the player.
        /// </summary>
        private float Bug_Stuck_Coll_Timer;
        /// <summary>
        /// Counts milliseconds spent without ground contact; the Guriller routines allow a mid-air
        /// jump only after more than 100 ms of it.
        /// </summary>
        private float _Ai_Time_On_Ground;
        /// <summary>
        /// Gates all player and bullet handling in OnCol.
        /// </summary>
        private bool CanBeTouched = true;
        /// <summary>
        /// Set by OnCol when a wall bump flips direction and cleared at the end of every Update, so
        /// the id 10 routine sees it for one update after the turn.
        /// </summary>
        private bool _Ai_Changed_Direction;
        #endregion
        /// <summary>
        /// Milliseconds since the last shot; ids 0, 9 and 10 compare it with their fire delay, and
        /// dodging may preset it to bring the next shot forward.
        /// </summary>
        private float Firetimer;
        private int timer =0;
        /// <summary>
        /// Index into parent.Players of the closest living player, refreshed by GetNearest; every
        /// player check in the routines reads it.
        /// </summary>
        private byte NearestPlayer=0;
        /// <summary>
        /// Scratch values for GetNearest's distance search.
        /// </summary>
        private float nearestDist;
        private float playerDist;
        /// <summary>
        /// Starts at 1000 so the very first Update runs GetNearest, since 1000 plus any positive
        /// elapsed time exceeds 1000.
        /// </summary>
        private float Nearest_Player_Timer = 1000;
        /// <summary>
        /// Half the sprite's width and height.
        /// </summary>
        public Vector2 center;
        private Game1 parent;
        public Texture2D Sprite;
        /// <summary>
        /// Animation for this id, used for all drawing; the id 1 routine starts it, stops it and
        /// resets its frame.
        /// </summary>
        public AnimatedTexture2D Animation;
        /// <summary>
        /// True only if OnCol saw a contact with a mostly upward normal since the last Update;
        /// Update clears it at its end, so it describes the physics step just run.
        /// </summary>
        private bool ground = false;
        private Vector2 gravity;
        /// <summary>
        /// The enemy's single live projectile, or null; a new shot is made only when it is null,
        /// and it is killed once it is more than 2000 px away horizontally or its horizontal speed
        /// drops under 10.
        /// </summary>
        public BulletClass Bullet;
        /// <summary>
        /// Cycles from 0 to just over 100 ms while the enemy is stunned, to blink the sprite.
        /// </summary>
        private float _hitFlashTimer;
        /// <summary>
        /// Raised when the enemy should be removed: falling too fast, touching an invisible player,
        /// or losing all hp.
        /// </summary>
        public bool Killthis = false;
        /// <summary>
        /// Counts wall-like contacts; OnCol flips direction on the fifth and resets the count, and
        /// contacts with different walls add to the same count.
        /// </summary>
        public byte WallHitCount=0;
        private float TimeSinceLastChangeDir;
        private float TimeSinceApplyInpulse;
        private float TimeSinceLastJump;
        /// <summary>
        /// Player index decoded from the touching geometry's tag, with 100 meaning the geometry is
        /// not a player.
        /// </summary>
        private byte P_Index;
        #endregion
        #region Constructor
        /// <summary>
        /// Builds the enemy at thepos with texture set theid and difficulty diff. Sprite must be
        /// assigned before CreateObj because the body size comes from it, and CreateObj must run
        /// before the handler is attached because it creates Col.
        /// </summary>
        public EnemeyClass(Game1 theparent,Vector2 thepos,byte theid,byte diff)
        {
            parent = theparent;
            
            // Sprite supplies only the size of the physics shape; all drawing goes through
            // Animation.
            Sprite = parent.TexturePack.EnimeyTextures[theid];
            Animation = parent.TexturePack.EnimeyAnimations[theid];
            CreateObj(thepos);
            gravity = Vector2.Zero;
            // Hooking OnCol is what gives ground detection, wall turns and bullet damage; without
            // it the enemy never reacts to contacts.
            Col.OnCollision += new CollisionEventHandler(OnCol);
            // Starts at 1000 so the first hop is not delayed a full interval: with a 1500 ms
            // interval, the first jump comes about 500 ms later if the enemy is grounded.
            TimeSinceLastJump = 1000;
            
            #region Init windows
            EnemeyId = theid;
            Bullet = null;
            _Ai_Inteligence = diff;
            if (EnemeyId == 0)
            {
                // Random.Next excludes its upper bound, so id 0 gets a whole-number speed from 15
                // to 21.
                _Ai_Walking_Speed = rd.Next(15,22);
            }
            if (EnemeyId == 5)
            {
                // Id 5 walks at 55 to 69.
                _Ai_Walking_Speed = rd.Next(55, 70);
            }
            if (EnemeyId == 6)
            {
                // Id 6 base speed is 27 to 32, later scaled by _Ai_Speed_Modifiyer.
                _Ai_Walking_Speed = rd.Next(27, 33);
            }
            if (EnemeyId == 10)
            {
                // Id 10 walks at 20 to 29; its bullets fly at five times its current horizontal
                // velocity.
                _Ai_Walking_Speed = rd.Next(20, 30);
            }
            if (EnemeyId == 2)
            {
                // Only id 2 gets extra hit points; see hp for the wrap-around kill rule.
                hp = 3;
            }
            // For id 1 this speed is the jump interval in milliseconds: 1500 to 1999 at difficulty
            // 1, 700 to 1999 at 2 and above, and 0 at difficulty 0, which lets it jump on every
            // grounded update.
            if (EnemeyId == 1)
            {
                if (_Ai_Inteligence == 1)
                {
                    _Ai_Walking_Speed = rd.Next(1500, 2000);
                }
                else if (_Ai_Inteligence >= 2)
                {
                    _Ai_Walking_Speed = rd.Next(700, 2000);
                }
            }
            #endregion
        }

        private void CreateObj(Vector2 Pos)
        {
            center = new Vector2(Sprite.Width, Sprite.Height) / 2;
            // Mass 20 is why impulses elsewhere are written as body.Mass times a speed: dividing
            // by the mass turns each one into a plain velocity change.
            body = BodyFactory.Instance.CreateRectangleBody(parent.physicsSimulator,Sprite.Width,Sprite.Height,20);
            Col = GeomFactory.Instance.CreateRectangleGeom(parent.physicsSimulator, body, Sprite.Width, Sprite.Height);
            // The body is dynamic, so gravity and impulses move it from this starting position.
            body.Position = Pos;
            body.IsStatic = false;
            // Infinite moment of inertia stops the body from rotating, so it stays upright and the
            // wall and ground tests on contact normals keep their meaning.
            body.MomentOfInertia = float.PositiveInfinity;
            // Friction is further toggled each update through IgnoreFriction according to ground
            // contact.
            Col.FrictionCoefficient = 0.2f;
            Col.RestitutionCoefficient = 0.2f;
            Col.Tag = "enimey";
            // Enemies sit in Cat9 and ignore Cat7, Cat9 and Cat10. Live enemies therefore pass
            // through each other, through geometry moved to Cat7 (as a killed enemy is in OnCol)
            // and through Cat10 geometry.
            Col.CollisionCategories = CollisionCategory.Cat9;
            Col.CollidesWith = CollisionCategory.All & ~CollisionCategory.Cat7 & ~CollisionCategory.Cat9 & ~CollisionCategory.Cat10;
        }

        #endregion
        #region MyRegion
        /// <summary>
        /// Id 0 walks at _Ai_Walking_Speed and fires one bullet at a time after a randomised delay.
        /// It re-aims at the nearest player every 100 ms and, from difficulty 2, turns toward
        /// player bullets that come near.
        /// </summary>
        private void UpdateEnimeyNormal()
        {
            Firetimer += (float)parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            _Ai_Performanc_Time += (float)parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            // Handle fire to bullet
            if (Bullet == null)
            {
                // The 200 ms cooldown only counts while no bullet is out, so it measures time
                // since the previous bullet was removed.
                _Ai_Time_Since_Last_Shot += (float)parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            }

            // The delay is re-rolled every frame between 4800 and 5499 ms, so a shot fires on the
            // first frame whose roll is below Firetimer; from 5500 ms on it always fires.
            if (Firetimer > rd.Next(4800,5500) && _Ai_Time_Since_Last_Shot > 200f && Bullet == null)
            {
                // The bullet starts 15 px ahead of the body position on the facing side and 10 px
                // up, moving at three times the enemy's horizontal velocity, for example 54 for an
                // enemy walking at 18.
                if (direction)
                    Bullet = new BulletClass(parent, body.Position - new Vector2(-15, 10), new Vector2(body.LinearVelocity.X * 3, 0), parent.TexturePack.Enemy11Bullet, CollisionCategory.Cat10, CollisionCategory.Cat9);
                else
                    Bullet = new BulletClass(parent, body.Position - new Vector2(15, 10), new Vector2(body.LinearVelocity.X * 3, 0), parent.TexturePack.Enemy11Bullet, CollisionCategory.Cat10, CollisionCategory.Cat9);
                // Sound plays only when the enemy is within 700 px horizontally and 440 px
                // vertically of the screen centre, taken as camera position plus half of a 1280 by
                // 720 view, at a tenth of the effect volume.
                if (MathHelper.Distance(parent.Camera.pos.X + 1280 / 2, body.Position.X) < 700 && MathHelper.Distance(parent.Camera.pos.Y + 720 / 2, body.Position.Y) < 440)
                {
                    parent.Soundsystem.EffectSystem.Plant_Fire.Play(parent.Soundsystem.EffectSystem.EffectVolume / 10, 0, 0);
                }
                Firetimer = 0;
                _Ai_Time_Since_Last_Shot = 0;
            }
            if (Bullet != null)
            {
                // A bullet more than 2000 px from the shooter horizontally is flagged, and a
                // flagged bullet is destroyed and the slot freed in the same update, restarting
                // the cooldown.
                if (MathHelper.Distance(Bullet.body.Position.X, body.Position.X) > 2000)
                {
                    Bullet.Kill = true;
                }
                if (Bullet.Kill)
                {
                    Bullet.KillIt();
                    Bullet = null;
                    _Ai_Time_Since_Last_Shot = 0;
                }
            }
            // Player checks run at most once per 100 ms of accumulated time.
            if (_Ai_Performanc_Time > 100)
            {
                _Ai_Performanc_Time = 0;
                // Re-aiming waits 600 ms after a wall turn so that the bounce is not undone at
                // once, and needs difficulty 1 or more.
                if (TimeSinceLastChangeDir > 600 && _Ai_Inteligence >= 1)
                {
                    // Two bands decide re-aiming: a player within 50 px vertically is chased once
                    // more than 150 px away horizontally, and one within 100 px vertically only
                    // once more than 550 px away. Otherwise the enemy keeps its heading. Example:
                    // a player 80 px lower and 600 px to the left sets direction false.
                    if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 50)
                    {
                        if (MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 150)
                        {
                            if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                            {
                                direction = false;
                            }
                            else
                            {
                                direction = true;
                            }
                        }
                    }
                    else if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 100 && MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 550)
                    {
                        if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                        {
                            direction = false;
                        }
                        else
                        {
                            direction = true;
                        }
                    }
                }
                // Dodge from bullets
                if (_Ai_Inteligence >= 2)
                {
                    // Checks each of the nearest player's bullet slots; a bullet within 70 px
                    // vertically and 600 px horizontally makes the enemy face and run toward the
                    // side the bullet is on.
                    for (byte b = 0; b < parent.MaxBulletsFired; b++)
                    {
                        if (parent.Players[NearestPlayer].Bullets[b] != null &&
                            MathHelper.Distance(parent.Players[NearestPlayer].Bullets[b].body.Position.Y, body.Position.Y) < 70 && MathHelper.Distance(parent.Players[NearestPlayer].Bullets[b].body.Position.X, body.Position.X) < 600)
                        {
                            if (parent.Players[NearestPlayer].Bullets[b].body.Position.X < body.Position.X)
                            {
                                direction = false;
                            }
                            else
                            {
                                direction = true;
                            }

                            // Same speed top-up as the walk code at the end of this method,
                            // applied here so the turn takes effect in this update.
                            if (direction)
                            {
                                if (body.LinearVelocity.X < _Ai_Walking_Speed)
                                {
                                    body.ApplyImpulse(new Vector2(body.Mass * (_Ai_Walking_Speed - body.LinearVelocity.X), 0));
                                }
                            }
                            else
                            {
                                if (body.LinearVelocity.X > -_Ai_Walking_Speed)
                                {
                                    body.ApplyImpulse(new Vector2(body.Mass * -(_Ai_Walking_Speed + body.LinearVelocity.X), 0));
                                }
                            }
                            // Presetting 5000 gives the next fire check about a 2 in 7 chance per
                            // frame (rolls 4800 to 4999 of 4800 to 5499), and a certain shot
                            // within 500 ms, once no bullet is out and the cooldown has passed.
                            Firetimer =5000;
                        }
                    }
                }
            }

            // Velocity top-up: when the enemy is slower than the target in the facing direction,
            // an impulse of mass times the shortfall changes the horizontal velocity by exactly
            // that shortfall. Faster motion is left alone. Example: mass 20, target 18 and current
            // 5 give an impulse of 260 and a velocity of 18.
            if (direction)
            {
                if (body.LinearVelocity.X < _Ai_Walking_Speed)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * (_Ai_Walking_Speed - body.LinearVelocity.X), 0));
                }
            }
            else
            {
                // Mirror case for leftward motion: from velocity 3 with target 18, the impulse is
                // 20 × -(18 + 3) = -420, giving -18.
                if (body.LinearVelocity.X > -_Ai_Walking_Speed)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * -(_Ai_Walking_Speed + body.LinearVelocity.X), 0));
                }
            }
        }

        /// <summary>
        /// Id 1 re-aims with the same two-band rule as the walkers, then hops toward its facing
        /// side only while grounded, at intervals set by _Ai_Walking_Speed.
        /// </summary>
        private void UpdateEnimeyJump()
        {
            if (TimeSinceLastChangeDir > ChangeDirDelay && _Ai_Inteligence >= 1)
            {
                if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 50)
                {
                    if (MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 150)
                    {
                        if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                        {
                            direction = false;
                        }
                        else
                        {
                            direction = true;
                        }
                    }
                }
                else if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 100 && MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 550)
                {
                    if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                    {
                        direction = false;
                    }
                    else
                    {
                        direction = true;
                    }
                }
            }
            // The animation plays only once 1600 ms have passed since the last jump; before that
            // it is frozen, and held on frame 0 while on the ground.
            if (TimeSinceLastJump > 1600)
            {
                Animation.animate = true;
            }
            else
            {
                if (ground)
                {
                    Animation.SetFrame(0);
                }
                Animation.animate = false;
            }
            // Negative Y is upward here: the vertical part of each jump impulse is negative.
            if (TimeSinceLastJump > _Ai_Walking_Speed)
            {
                // Difficulty 2 and above randomises the hop: 18 to 21 times mass horizontally to
                // the right but 18 to 19 to the left, and 35 to 44 times mass upward.
                if (_Ai_Inteligence >= 2)
                {
                    if (direction)
                    {
                        if (ground)
                        {
                            TimeSinceLastJump = 0;
                            body.ApplyImpulse(new Vector2(body.Mass * rd.Next(18, 22), -body.Mass * rd.Next(35,45)));
                            ground = false;
                        }
                    }
                    else
                    {
                        if (ground)
                        {
                            TimeSinceLastJump = 0;
                            body.ApplyImpulse(new Vector2(body.Mass * -rd.Next(18,20), -body.Mass * rd.Next(35,45)));
                            ground = false;
                        }
                    }
                }
                else
                {
                    // Lower difficulty uses a fixed hop of 15 across and 40 up per unit mass.
                    if (direction)
                    {
                        if (ground)
                        {
                            TimeSinceLastJump = 0;
                            body.ApplyImpulse(new Vector2(body.Mass * 15, -body.Mass * 40));
                            ground = false;
                        }
                    }
                    else
                    {
                        if (ground)
                        {
                            TimeSinceLastJump = 0;
                            body.ApplyImpulse(new Vector2(body.Mass * -15, -body.Mass * 40));
                            ground = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Id 2 walks at a constant 20 and never looks at players; only five wall bumps in OnCol
        /// turn it around.
        /// </summary>
        private void UpdateEnimeyCatapiller()
        {
            if (direction)
            {
                if (body.LinearVelocity.X < 20)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * (20 - body.LinearVelocity.X), 0));
                }
            }
            else
            {
                if (body.LinearVelocity.X > -20)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * -(20 + body.LinearVelocity.X), 0));
                }
            }
        }

        /// <summary>
        /// Id 3 walks with a 30/40 speed band, jumps at random, and takes a mid-air extra jump to
        /// reach a player above it.
        /// </summary>
        private void UpdateEnimeyGuriller()
        {
            // Its 100 ms check timer only accumulates once 3000 ms have passed since the last wall
            // turn, so the timer stays frozen during that window.
            if (TimeSinceLastChangeDir > ChangeDirDelay)
            {
                _Ai_Performanc_Time += (float)parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
                if (_Ai_Performanc_Time > 100)
                {
                    _Ai_Performanc_Time = 0;
                    if (_Ai_Inteligence >= 1)
                    {
                        if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 50)
                        {
                            if (MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 150)
                            {
                                if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                                {
                                    direction = false;
                                }
                                else
                                {
                                    direction = true;
                                }
                            }
                        }
                        else if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 100 && MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 550)
                        {
                            if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                            {
                                direction = false;
                            }
                            else
                            {
                                direction = true;
                            }
                        }
                    }
                }
            }
            // The top-up triggers below 30 but fills to 40, so speed swings between about 30 and
            // 40: from 29 the impulse is mass × 11, then none until the speed drops under 30
            // again.
            if (direction)
            {
                if (body.LinearVelocity.X < 30)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * (40 - body.LinearVelocity.X), 0));
                }
            }
            else
            {
                if (body.LinearVelocity.X > -30)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * -(40 + body.LinearVelocity.X), 0));
                }
            }
            // Next(0, 20) returns 0 to 19, so only 19 passes: a 1 in 20 chance per update of a
            // straight-up jump of 50 per unit mass while grounded.
            if (rd.Next(0, 20) > 18)
            {
                if (ground)
                {
                    body.ClearImpulse();
                    body.ApplyImpulse(new Vector2(0, body.Mass * -50));
                    _Ai_Have_Jumped = true;
                    _Ai_Time_On_Ground = 0;
                    ground = false;
                }
            }
            // Climbing help applies only while the player is more than 20 px above. If airborne
            // for over 100 ms, not yet having used the extra jump and not rising faster than 2,
            // the enemy jumps again, for example after walking off a ledge.
            if (parent.Players[NearestPlayer].body.Position.Y < body.Position.Y - 20)
            {
                if (!ground && !_Ai_Have_Jumped && _Ai_Time_On_Ground > 100 && body.LinearVelocity.Y > -2)
                {
                    body.ClearImpulse();
                    body.ApplyImpulse(new Vector2(0, body.Mass * -50));
                    _Ai_Have_Jumped = true;
                    _Ai_Time_On_Ground = 0;
                    ground = false;
                }
                // Landing re-arms the extra jump, but only in this player-above branch, which
                // together with the IceGuriller one is where the flag is cleared.
                if (ground)
                {
                    _Ai_Have_Jumped = false;
                    _Ai_Time_On_Ground = 0;
                }
                else
                {
                    _Ai_Time_On_Ground += (float)parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
                }
            }
        }

        /// <summary>
        /// Id 7 follows the Guriller pattern but walks faster and unevenly, makes no random jumps,
        /// and hops over the player's bullets.
        /// </summary>
        private void UpdateEnimeyIceGuriller()
        {
            if (TimeSinceLastChangeDir > ChangeDirDelay)
            {
                _Ai_Performanc_Time += (float)parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
                if (_Ai_Performanc_Time > 100)
                {
                    _Ai_Performanc_Time = 0;
                    if (_Ai_Inteligence >= 1)
                    {
                        if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 50)
                        {
                            if (MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 150)
                            {
                                if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                                {
                                    direction = false;
                                }
                                else
                                {
                                    direction = true;
                                }
                            }
                        }
                        else if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 100 && MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 550)
                        {
                            if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                            {
                                direction = false;
                            }
                            else
                            {
                                direction = true;
                            }
                        }
                    }
                }
            }
            // Rightward the top-up fills to 50 when under 35, leftward to 40 when under 35, so it
            // runs faster to the right.
            if (direction)
            {
                if (body.LinearVelocity.X < 35)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * (50 - body.LinearVelocity.X), 0));
                }
            }
            else
            {
                if (body.LinearVelocity.X > -35)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * -(40 + body.LinearVelocity.X), 0));
                }
            }

            // Allow jumping
            if (parent.Players[NearestPlayer].body.Position.Y < body.Position.Y - 20)
            {
                // Rising speed up to 5, rather than 2, is still accepted for the extra jump.
                if (!ground && !_Ai_Have_Jumped && _Ai_Time_On_Ground > 100 && body.LinearVelocity.Y > -5)
                {
                    body.ClearImpulse();
                    body.ApplyImpulse(new Vector2(0, body.Mass * -50));
                    _Ai_Have_Jumped = true;
                    _Ai_Time_On_Ground = 0;
                    ground = false;
                }
                if (ground)
                {
                    _Ai_Have_Jumped = false;
                    _Ai_Time_On_Ground = 0;
                }
                else
                {
                    _Ai_Time_On_Ground += (float)parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
                }
            }
            // Dodge from bullets
            if (_Ai_Performanc_Time > 50)
            {
                // Any of the nearest player's bullets within 40 px vertically, at any horizontal
                // distance, triggers a jump of 60 per unit mass when grounded and not rising fast.
                // Setting ground false makes later bullets in the same loop skip the jump.
                for (byte b = 0; b < parent.MaxBulletsFired; b++)
                {
                    if (parent.Players[NearestPlayer].Bullets[b] != null &&
                        MathHelper.Distance(parent.Players[NearestPlayer].Bullets[b].body.Position.Y,body.Position.Y) < 40 && body.LinearVelocity.Y > -5 && ground)
                    {
                        body.ClearImpulse();
                        body.ApplyImpulse(new Vector2(0, body.Mass * -60));
                        _Ai_Have_Jumped = true;
                        _Ai_Time_On_Ground = 0;
                        ground = false;
                    }
                }

                // It also jumps when the player stands 30 to 40 px higher and within 70 px
                // horizontally.
                if (parent.Players[NearestPlayer].body.Position.Y + 30 < body.Position.Y && MathHelper.Distance(parent.Players[NearestPlayer].body.Position.Y, body.Position.Y) < 40 && MathHelper.Distance(parent.Players[NearestPlayer].body.Position.X, body.Position.X) < 70 && ground && body.LinearVelocity.Y > -5)
                {
                    body.ClearImpulse();
                    body.ApplyImpulse(new Vector2(0, body.Mass * -60));
                    _Ai_Have_Jumped = true;
                    _Ai_Time_On_Ground = 0;
                    ground = false;
                }
            }

        }

        /// <summary>
        /// Id 8 re-aims like the walkers and runs unevenly: filled to 50 when under 40 going right,
        /// and to 40 when under 40 going left.
        /// </summary>
        private void UpdateEnimeyCat()
        {
            if (TimeSinceLastChangeDir > ChangeDirDelay && _Ai_Inteligence >= 1)
            {
                if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 50)
                {
                    if (MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 150)
                    {
                        if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                        {
                            direction = false;
                        }
                        else
                        {
                            direction = true;
                        }
                    }
                }
                else if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 100 && MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 550)
                {
                    if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                    {
                        direction = false;
                    }
                    else
                    {
                        direction = true;
                    }
                }
            }
            if (direction)
            {
                if (body.LinearVelocity.X < 40)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * (50 - body.LinearVelocity.X), 0));
                }
            }
            else
            {
                if (body.LinearVelocity.X > -40)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * -(40 + body.LinearVelocity.X), 0));
                }
            }

        }

        /// <summary>
        /// Id 4 creeps at 5 in its facing direction and never looks at players.
        /// </summary>
        private void UpdateEnimeyTirtul()
        {
            if (direction)
            {
                if (body.LinearVelocity.X < 5)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * (5 - body.LinearVelocity.X), 0));
                }
            }
            else
            {
                if (body.LinearVelocity.X > -5)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * -(5 + body.LinearVelocity.X), 0));
                }
            }
        }

        /// <summary>
        /// Id 5 follows the walker pattern at its 55 to 69 speed, but its wider band triggers at
        /// over 350 px horizontally instead of 550.
        /// </summary>
        private void UpdateEnimeySnake()
        {
            if (TimeSinceLastChangeDir > ChangeDirDelay && _Ai_Inteligence >= 1)
            {
                if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 50)
                {
                    if (MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 150)
                    {
                        if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                        {
                            direction = false;
                        }
                        else
                        {
                            direction = true;
                        }
                    }
                }
                else if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 100 && MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 350)
                {
                    if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                    {
                        direction = false;
                    }
                    else
                    {
                        direction = true;
                    }
                }
            }
            if (direction)
            {
                if (body.LinearVelocity.X < _Ai_Walking_Speed)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * (_Ai_Walking_Speed - body.LinearVelocity.X), 0));
                }
            }
            else
            {
                if (body.LinearVelocity.X > -_Ai_Walking_Speed)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * -(_Ai_Walking_Speed + body.LinearVelocity.X), 0));
                }
            }
        }

        /// <summary>
        /// Id 6 flies with gravity ignored, steering vertically toward the nearest player and
        /// horizontally at a difficulty-scaled speed.
        /// </summary>
        private void UpdateEnimeyBat()
        {
            // Collision stays off until 10 ms have accumulated since spawn, or since OnCol last
            // reset the timer on touching a player, letting the enemy pass out of the player.
            if (Bug_Stuck_Coll_Timer < 10)
            {
                Col.CollisionEnabled = false;
                Bug_Stuck_Coll_Timer += (float)parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            }
            else
            {
                Col.CollisionEnabled = true;
            }
            body.IgnoreGravity = true;

            // Within 500 px of the player horizontally, the speed is multiplied by 1.4 at
            // difficulty 1 or 1.8 at 2 and above; a base of 30 becomes 54 at difficulty 2.
            if (_Ai_Inteligence >= 1)
            {
                if (MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) < 500)
                {
                    if (_Ai_Inteligence >= 2)
                    {
                        _Ai_Speed_Modifiyer = 1.8f;
                    }
                    else
                    {
                        _Ai_Speed_Modifiyer = 1.4f;
                    }
                }
                else
                {
                    _Ai_Speed_Modifiyer = 1f;
                }
            }
            else
            {
                _Ai_Speed_Modifiyer = 1f;
            }
            // Vertical pull is a third of the height difference, not scaled by mass: a player 90
            // px below gives a downward force of 30, and the force falls to zero when level.
            if (MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) < 500)
            {
                body.ApplyForce(new Vector2(0, ((-body.Position.Y + parent.Players[NearestPlayer].body.Position.Y)/3)));
            }
            // The horizontal top-up comes before re-aiming below, so a direction chosen in this
            // update drives the body only from the next update.
            if (direction)
            {
                if (body.LinearVelocity.X < _Ai_Walking_Speed * _Ai_Speed_Modifiyer)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * (_Ai_Walking_Speed * _Ai_Speed_Modifiyer - body.LinearVelocity.X), 0));
                }
            }
            else
            {
                if (body.LinearVelocity.X > -_Ai_Walking_Speed * _Ai_Speed_Modifiyer)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * -(_Ai_Walking_Speed * _Ai_Speed_Modifiyer + body.LinearVelocity.X), 0));
                }
            }

            if (TimeSinceLastChangeDir > ChangeDirDelay && _Ai_Inteligence >= 1)
            {
                if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 50)
                {
                    if (MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 150)
                    {
                        if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                        {
                            direction = false;
                        }
                        else
                        {
                            direction = true;
                        }
                    }
                }
                else if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 1000 || parent.ParashootMode)
                {
                    if (MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 550)
                    {
                        if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                        {
                            direction = false;
                        }
                        else
                        {
                            direction = true;
                        }
                    }
                }
            }

            
        }

        /// <summary>
        /// Id 9 flies like id 6 at a fixed 30, dodges player bullets vertically from difficulty 2,
        /// and keeps one fireball out.
        /// </summary>
        private void UpdateEnimeyDragon()
        {
            if (Bug_Stuck_Coll_Timer < 10)
            {
                Col.CollisionEnabled = false;
                Bug_Stuck_Coll_Timer += (float)parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            }
            else
            {
                Col.CollisionEnabled = true;
            }

            if (_Ai_Inteligence >= 1)
            {
                if (MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) < 500)
                {
                    if (_Ai_Inteligence >= 2)
                    {
                        _Ai_Speed_Modifiyer = 1.8f;
                    }
                    else
                    {
                        _Ai_Speed_Modifiyer = 1.4f;
                    }
                }
                else
                {
                    _Ai_Speed_Modifiyer = 1f;
                }
            }
            else
            {
                _Ai_Speed_Modifiyer = 1f;
            }
            if (MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) < 500)
            {
                body.ApplyForce(new Vector2(0, ((-body.Position.Y + parent.Players[NearestPlayer].body.Position.Y) / 3)));
            }
            if (TimeSinceLastChangeDir > ChangeDirDelay && _Ai_Inteligence >= 1)
            {
                if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 50)
                {
                    if (MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 150)
                    {
                        if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                        {
                            direction = false;
                        }
                        else
                        {
                            direction = true;
                        }
                    }
                }
                else if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 1000 || parent.ParashootMode)
                {
                    if (MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 550)
                    {
                        if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                        {
                            direction = false;
                        }
                        else
                        {
                            direction = true;
                        }
                    }
                }
            }
            // The dodge timer here accumulates every update and is checked every 10 ms.
            _Ai_Performanc_Time += (float)parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            #region Dodge
            if (_Ai_Inteligence >= 2)
            {
                if (_Ai_Performanc_Time > 10)
                {
                    _Ai_Performanc_Time = 0;
                    for (byte b = 0; b < parent.MaxBulletsFired; b++)
                    {
                        // A bullet within 50 px vertically counts as incoming if it moves right
                        // while left of the enemy, or moves left or stands still while right of
                        // it.
                        if (parent.Players[NearestPlayer].Bullets[b] != null &&
                            MathHelper.Distance(parent.Players[NearestPlayer].Bullets[b].body.Position.Y, body.Position.Y) < 50)
                        {
                            bool dir = false;
                            if (parent.Players[NearestPlayer].Bullets[b].body.LinearVelocity.X > 0)
                            {
                                dir = true;
                            }

                            if (dir && parent.Players[NearestPlayer].Bullets[b].body.Position.X < body.Position.X ||
                                !dir && parent.Players[NearestPlayer].Bullets[b].body.Position.X > body.Position.X)
                            {
                                // With Y growing downward, this nudges up by 10 per unit mass when
                                // the enemy is above the player or less than 30 px below, and down
                                // otherwise; several incoming bullets add their impulses.
                                if (body.Position.Y - 30 < parent.Players[NearestPlayer].body.Position.Y)
                                {
                                    body.ApplyImpulse(new Vector2(0, -10 * body.Mass));
                                }
                                else
                                {
                                    body.ApplyImpulse(new Vector2(0, 10 * body.Mass));
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            

            // Fires every 2000 ms when no fireball is out: 70 px ahead on the facing side, at
            // twice its own horizontal velocity, for example 60 at full speed. No sound is played.
            Firetimer += (float)parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            if (Firetimer > 2000 && Bullet == null)
            {
                if (direction)
                    Bullet = new BulletClass(parent, body.Position - new Vector2(-70, 0), new Vector2(body.LinearVelocity.X * 2, 0), parent.TexturePack.Enemy10BulletRect, CollisionCategory.Cat10, CollisionCategory.Cat9);
                else
                    Bullet = new BulletClass(parent, body.Position - new Vector2(70, 0), new Vector2(body.LinearVelocity.X * 2, 0), parent.TexturePack.Enemy10BulletRect, CollisionCategory.Cat10, CollisionCategory.Cat9);
                Firetimer = 0;
            }
            if (Bullet != null)
            {
                // Same 2000 px range limit as id 0, but without a shot cooldown.
                if (MathHelper.Distance(Bullet.body.Position.X, body.Position.X) > 2000)
                {
                    Bullet.Kill = true;
                }
                if (Bullet.Kill)
                {
                    Bullet.KillIt();
                    Bullet = null;
                }
            }
            // Gravity is switched off again in each update; the horizontal top-up fills to 30.
            body.IgnoreGravity = true;
            if (direction)
            {
                if (body.LinearVelocity.X < 30)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * (30 - body.LinearVelocity.X), 0));
                }
            }
            else
            {
                if (body.LinearVelocity.X > -30)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * -(30 + body.LinearVelocity.X), 0));
                }
            }
        }

        /// <summary>
        /// Id 10 walks at _Ai_Walking_Speed, spits a bullet after a randomised delay, re-aims every
        /// 80 ms and dodges like id 0. It also jumps right after a wall turn when the player is not
        /// below it.
        /// </summary>
        private void UpdateEnimeyDeadlySpitingPlant()
        {
            // Unlike id 0, the cooldown counts even while a bullet is out, and it is reset again
            // when the bullet is freed.
            _Ai_Time_Since_Last_Shot += (float)parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            Firetimer += (float)parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            // Handle fire to bullet

            if (Firetimer > rd.Next(1800, 2200) && _Ai_Time_Since_Last_Shot > 200f && Bullet == null)
            {

                    // The delay is re-rolled each frame between 1800 and 2199 ms. The bullet
                    // starts 10 px above the body position at five times the enemy's horizontal
                    // velocity, 125 at speed 25; at a speed under 2 it flies under 10, and Update
                    // flags it at once.
                    Bullet = new BulletClass(parent, body.Position - new Vector2(0, 10), new Vector2(body.LinearVelocity.X * 5, 0), parent.TexturePack.Enemy11Bullet, CollisionCategory.Cat10, CollisionCategory.Cat9);
                // Same on-screen test and volume as the id 0 shot sound.
                if (MathHelper.Distance(parent.Camera.pos.X + 1280 / 2, body.Position.X) < 700 && MathHelper.Distance(parent.Camera.pos.Y + 720 / 2, body.Position.Y) < 440)
                {
                    parent.Soundsystem.EffectSystem.Plant_Fire.Play(parent.Soundsystem.EffectSystem.EffectVolume / 10, 0, 0);
                }
                Firetimer = 0;
            }
            if (Bullet != null)
            {
                if (MathHelper.Distance(Bullet.body.Position.X, body.Position.X) > 2000)
                {
                    Bullet.Kill = true;
                }
                if (Bullet.Kill)
                {
                    Bullet.KillIt();
                    Bullet = null;
                    _Ai_Time_Since_Last_Shot = 0;
                }
            }

            _Ai_Performanc_Time += (float)parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            // Player checks here run every 80 ms.
            if (_Ai_Performanc_Time > 80)
            {
                _Ai_Performanc_Time = 0;
                if (TimeSinceLastChangeDir > ChangeDirDelay && _Ai_Inteligence >= 1)
                {
                    if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 50)
                    {
                        if (MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 150)
                        {
                            if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                            {
                                direction = false;
                            }
                            else
                            {
                                direction = true;
                            }
                        }
                    }
                    else if (MathHelper.Distance(body.Position.Y, parent.Players[NearestPlayer].body.Position.Y) < 100 && MathHelper.Distance(body.Position.X, parent.Players[NearestPlayer].body.Position.X) > 550)
                    {
                        if (parent.Players[NearestPlayer].body.Position.X < body.Position.X)
                        {
                            direction = false;
                        }
                        else
                        {
                            direction = true;
                        }
                    }
                }
                // Dodge from bullets
                if (_Ai_Inteligence >= 2)
                {
                    for (byte b = 0; b < parent.MaxBulletsFired; b++)
                    {
                        if (parent.Players[NearestPlayer].Bullets[b] != null &&
                            MathHelper.Distance(parent.Players[NearestPlayer].Bullets[b].body.Position.Y, body.Position.Y) < 70 && MathHelper.Distance(parent.Players[NearestPlayer].Bullets[b].body.Position.X, body.Position.X) < 600)
                        {
                            if (parent.Players[NearestPlayer].Bullets[b].body.Position.X < body.Position.X)
                            {
                                direction = false;
                            }
                            else
                            {
                                direction = true;
                            }

                            if (direction)
                            {
                                if (body.LinearVelocity.X < _Ai_Walking_Speed)
                                {
                                    body.ApplyImpulse(new Vector2(body.Mass * (_Ai_Walking_Speed - body.LinearVelocity.X), 0));
                                }
                            }
                            else
                            {
                                if (body.LinearVelocity.X > -_Ai_Walking_Speed)
                                {
                                    body.ApplyImpulse(new Vector2(body.Mass * -(_Ai_Walking_Speed + body.LinearVelocity.X), 0));
                                }
                            }
                            // Presetting 2000 puts the timer inside the 1800 to 2199 roll, making
                            // a shot likely within a few frames once no bullet is out.
                            Firetimer = 2000;
                        }
                    }
                }
            }
            // _Ai_Changed_Direction is true only for the update after OnCol flipped direction at a
            // wall. This turns that turn into an upward hop of 50 per unit mass, whichever way the
            // enemy faces, when the player is level or higher and the enemy is not rising fast.
            if (_Ai_Changed_Direction && body.LinearVelocity.Y > -5 && parent.Players[NearestPlayer].body.Position.Y <= body.Position.Y)
            {
                if (!direction)
                {
                    body.ApplyImpulse(new Vector2(0, -50 * body.Mass));
                }
                else
                {
                    body.ApplyImpulse(new Vector2(0, -50 * body.Mass));
                }
            }
            if (direction)
            {
                if (body.LinearVelocity.X < _Ai_Walking_Speed)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * (_Ai_Walking_Speed - body.LinearVelocity.X), 0));
                }
            }
            else
            {
                if (body.LinearVelocity.X > -_Ai_Walking_Speed)
                {
                    body.ApplyImpulse(new Vector2(body.Mass * -(_Ai_Walking_Speed + body.LinearVelocity.X), 0));
                }
            }
        }
        #endregion

        /// <summary>
        /// Takes the body and geometry out of the simulator and spawns a power-up where the enemy
        /// was, using the position read first.
        /// </summary>
        public void Remove()
        {
            Vector2 position = body.Position;
            parent.physicsSimulator.Remove(body);
            parent.physicsSimulator.Remove(Col);
            parent.AddPowerUp(position);

        }

        /// <summary>
        /// Finds the living player (Helth above 0) with the smallest sum of horizontal and vertical
        /// gaps. Example: a level player 100 px away scores 100, and one straight below at 80 px
        /// scores 80, so the second wins; ties keep the lower index. With no player alive,
        /// NearestPlayer keeps its old value.
        /// </summary>
        private void GetNearest()
        {
            nearestDist = float.PositiveInfinity;
            for (byte i = 0; i < parent.NumberOfPlayers; i++)
            {
                if (parent.Players[i].Helth > 0)
                {

                    playerDist = MathHelper.Distance(parent.Players[i].body.Position.X, body.Position.X) + MathHelper.Distance(parent.Players[i].body.Position.Y, body.Position.Y);
                    
                    if (playerDist < nearestDist)
                    {
                        nearestDist = playerDist;
                        NearestPlayer = i;
                    }
                }
            }
        }

        /// <summary>
        /// Per-frame entry point: advance timers, refresh the target, run the id's routine unless
        /// stunned, then tidy the bullet and contact flags. It is meant to run once per physics
        /// step, because the flags it clears at the end are set by OnCol during that step.
        /// </summary>
        public void Update(ref GameTime time)
        {
            TimeSinceLastChangeDir += (float)time.ElapsedGameTime.TotalMilliseconds;  
            // A downward speed above 220 is treated as a fatal fall and flags the enemy for
            // removal.
            if (body.LinearVelocity.Y > 220)
            {
                Killthis = true;
            }
            Nearest_Player_Timer += (float)time.ElapsedGameTime.TotalMilliseconds;
            // Refreshes the nearest player about once a second.
            if (Nearest_Player_Timer > 1000)
            {
                Nearest_Player_Timer = 0;
                GetNearest();
            }
            TimeSinceApplyInpulse+=(float)time.ElapsedGameTime.TotalMilliseconds;
            TimeSinceLastJump += (float)time.ElapsedGameTime.TotalMilliseconds;
            // While the hit stun lasts, no routine runs, so the enemy neither steers nor fires,
            // though physics still moves it.
            if (_Ai_Time_Since_Hit > 0)
            {
                _Ai_Time_Since_Hit -= (float)time.ElapsedGameTime.TotalMilliseconds;
            }
            else
            {

                #region AI
                #region MyRegion
                // Exactly one routine runs per update, chosen by EnemeyId.
                if (EnemeyId == 0)
                {
                    UpdateEnimeyNormal();
                }
                #endregion
                #region MyRegion
                if (EnemeyId == 1)
                {
                    UpdateEnimeyJump();
                }
                #endregion

                #region MyRegion
                if (EnemeyId == 2)
                {
                    UpdateEnimeyCatapiller();
                }
                #endregion

                #region MyRegion
                if (EnemeyId == 3)
                {
                    UpdateEnimeyGuriller();
                }
                #endregion

                #region MyRegion

                if (EnemeyId == 4)
                {
                    UpdateEnimeyTirtul();
                }
                #endregion

                #region MyRegion
                if (EnemeyId == 5)
                {
                    UpdateEnimeySnake();
                }
                #endregion

                #region MyRegion
                if (EnemeyId == 6)
                {
                    UpdateEnimeyBat();
                }
                #endregion

                #region MyRegion
                if (EnemeyId == 7)
                {
                    UpdateEnimeyIceGuriller();
                }
                #endregion

                #region MyRegion
                if (EnemeyId == 8)
                {
                    UpdateEnimeyCat();
                }
                #endregion
                #region MyRegion
                if (EnemeyId == 9)
                {
                    UpdateEnimeyDragon();
                }
                #endregion

                #region MyRegion
                if (EnemeyId == 10)
                {
                    UpdateEnimeyDeadlySpitingPlant();
                }
                #endregion
                #endregion

            }

            // A bullet whose horizontal speed has dropped under 10 is flagged; the owning routine
            // frees it on its next run.
            if (Bullet != null)
            {
                if (Math.Abs(Bullet.body.LinearVelocity.X) < 10)
                {
                    Bullet.Kill = true;
                }
            }
            // Friction applies only when grounded, so airborne contacts along walls do not slow
            // the enemy.
            if (ground)
            { 
                Col.IgnoreFriction = false;
            }
            else 
            {
                Col.IgnoreFriction = true;
            }
            // Both contact flags are cleared here; OnCol must set them again during the next
            // physics step for the routines to see them.
            _Ai_Changed_Direction = false;
            ground = false;
        }

        /// <summary>
        /// Draws the animation at the body position minus the camera, mirrored when facing right,
        /// and then any bullet belonging to ids 0, 9 or 10.
        /// </summary>
        public void Draw(ref SpriteBatch sb,ref GameTime time)
        {
            // While stunned, the sprite is drawn only while the blink timer is between 50 and 100
            // ms, so it blinks on a cycle of about 100 ms before the timer wraps to 0.
            if (_Ai_Time_Since_Hit > 0)
            {
                _hitFlashTimer += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (_hitFlashTimer > 50)
                {
                    if (direction)
                        Animation.Draw(time, sb, body.Position - (parent.Camera.pos), Color.White, 1f, 0f, SpriteEffects.FlipHorizontally);
                    else
                        Animation.Draw(time, sb, body.Position - (parent.Camera.pos), Color.White, 1f, 0f, SpriteEffects.None);

                    if (_hitFlashTimer > 100)
                    {
                        _hitFlashTimer = 0;
                    }
                }
            }
            else
            {
                // When not stunned, the blink phase is reset and the sprite is drawn every frame.
                _hitFlashTimer = 0;
                if (direction)
                    Animation.Draw(time, sb, body.Position - (parent.Camera.pos), Color.White, 1f, 0f, SpriteEffects.FlipHorizontally);
                else
                    Animation.Draw(time, sb, body.Position - (parent.Camera.pos), Color.White, 1f, 0f, SpriteEffects.None);
            }
            
            #region MyRegion
            // Draw Enemy 10 bullet Like normal
            if (EnemeyId == 10 || EnemeyId == 0)
            {
                if (Bullet != null)
                {
                    // Both ids draw the same bullet texture, centred on Bullet.center.
                    sb.Draw(parent.TexturePack.Enemy11Bullet, Bullet.body.Position - (parent.Camera.pos), null, Color.White, 0, Bullet.center, 1f, SpriteEffects.None, 0f);
                }
            }
            #endregion
            #region MyRegion
            // Draw Drangon bullets
            if (EnemeyId == 9)
            {
                if (Bullet != null)
                {
                    parent.TexturePack.Enemy10Bullet.Draw(time, sb, Bullet.body.Position - (parent.Camera.pos), Color.White, 1f, 0f, SpriteEffects.None);
                }
                // Up to three fireball positions are handed to the parent as screen positions
                // scaled to the 1280 by 720 view: screen point (640, 360) is stored as (0.5, 0.5),
                // and DragonNumberFire counts the filled slots.
                if (parent.DragonNumberFire < 3)
                {
                    if (Bullet != null)
                    {
                            parent.DrangonFirePos[parent.DragonNumberFire] = Bullet.body.Position - parent.Camera.pos;
                            parent.DrangonFirePos[parent.DragonNumberFire].X = parent.DrangonFirePos[parent.DragonNumberFire].X / 1280f;
                            parent.DrangonFirePos[parent.DragonNumberFire].Y = parent.DrangonFirePos[parent.DragonNumberFire].Y / 720f;
                            parent.DragonNumberFire++;
                        
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Contact handler for Col; geom2 is the other geometry, and the return value tells the
        /// physics engine whether to resolve the contact.
        /// </summary>
        public bool OnCol(Geom geom1, Geom geom2, ContactList list)
        {
            if (geom2.Tag != null)
            {
                // Power-ups are passed through, and returning false here also skips every check
                // below.
                if (geom2.Tag.ToString() == "powerup")
                {
                    return false;
                }
            }
            // Only the first contact point's normal is used. Its angle is folded into -π to 0 by
            // negating positive angles, which makes upward and downward normals look alike.
            Vector2 N = list[0].Normal;
            float angle = (float)Math.Atan2(N.Y, N.X);
            if (angle > 0)
            {
                angle *= -1;
            }
            // Check if enimey hit a wall
            if ((angle >= -4.14 & angle < -2.14) || (angle < 1 && angle > -1))
            {
                // A folded angle in (-1, 0] or below -2.14 means the normal lies within about 57
                // degrees of horizontal, that is, a wall. Normal (0.6, -0.8) gives about -0.93, a
                // wall; normal (0.5, -0.866) gives about -1.05, not a wall, and counts as ground
                // because its Y is below -0.8.
                WallHitCount++;
                // Every fifth wall contact flips the direction, restarts the re-aim delay and
                // raises the flag the id 10 routine reacts to.
                if (WallHitCount > 4)
                {
                    direction = !direction;
                    TimeSinceLastChangeDir = 0;
                    _Ai_Changed_Direction = true;
                    WallHitCount = 0;
                }
                // Each wall contact also shifts the body 5 px along the facing held after the
                // check above.
                if (direction)
                {
                   
                        body.Position += new Vector2(5, 0);
                }
                else
                {
                        body.Position -= new Vector2(5, 0);
                }
            }
            // Check if enimy hit ground
            else if (N.Y < -0.8)
            {
                // Ground is set only by contacts whose normal points mostly upward, with Y below
                // -0.8.
                ground = true;
            }
            // Check if touched player
            if (CanBeTouched)
            {
                #region Check if touched player
                if (geom2.Tag != null)
                {
                    // Tags player0 to player3 map to indexes 0 to 3, and 100 marks any other tag.
                    P_Index = 100;
                    if (geom2.Tag.ToString() == "player0")
                    {
                        P_Index = 0;
                    }
                    if (geom2.Tag.ToString() == "player1")
                    {
                        P_Index = 1;
                    }
                    if (geom2.Tag.ToString() == "player2")
                    {
                        P_Index = 2;
                    }
                    if (geom2.Tag.ToString() == "player3")
                    {
                        P_Index = 3;
                    }
                    if (P_Index != 100)
                    {
                        // Touching an invisible player flags this enemy for removal.
                        if (parent.Players[P_Index].IsInvisble)
                        {
                            Killthis = true;
                        }
                        // For ids 6 and 9, touching a player restarts the short collision-off
                        // window in their routines.
                        if (EnemeyId == 6 || EnemeyId == 9)
                        {
                            Bug_Stuck_Coll_Timer = 0;
                        }
                    }
                }
                #endregion
        
                if (geom2.Tag != null && geom2.Tag.ToString() == "bullet")
                {
                    // Overwriting the bullet's tag with "null" means later contacts from the same
                    // bullet are not counted again.
                    geom2.Tag = "null";
                    parent.PlayerShotsHit++;
                    // Damage uses player 0's fire power whichever player shot; see hp for how the
                    // byte wrap marks death.
                    hp -= parent.Players[0].FirePower;
                    // Stuns the enemy for 500 ms: routines pause and Draw blinks.
                    _Ai_Time_Since_Hit = 500;
                    parent.TotalScore++;
                    // On death the score gets two more points, velocity is zeroed and gravity
                    // restored. The geometry moves to Cat7 and collides only with Cat1, and live
                    // enemies, which ignore Cat7, pass through it.
                    if (hp >= 200)
                    {
                        parent.TotalScore += 2;
                        Killthis = true;
                        body.LinearVelocity = Vector2.Zero;
                        body.IgnoreGravity = false;
                        Col.CollisionCategories = CollisionCategory.Cat7;
                        Col.CollidesWith = CollisionCategory.Cat1;
                    }
                }
            }
            // All other contacts, including walls, ground and players, are resolved normally.
            return true;
        }
    }
}
