/*
 * Simulates, steers and draws one player character in an XNA game built on Farseer physics. The
 * constructor loads the animation textures and calls Reboot, which builds two rectangle bodies: a
 * standing one and a crouched one, with only one of them enabled at a time. Update runs once per
 * frame. It reads the gamepad, turns the input into jump impulses, speed-capped forces, crouch
 * swaps and bullet spawns, and counts down the immunity, crouch, fire and ground timers.
 * PlayerColEvent runs during physics contacts and sets Ground, Groundtimer, health loss and
 * ResetMovment, which the next Update and MovePlayer then read. Draw picks one layered
 * body-and-clothes animation from the state that Update and Fire left behind. Camera, sound,
 * difficulty, profiles and bullet limits all come from the shared parent game object.
 */
#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
#endregion

namespace ValmeRa
{
    public class PlayerClass
    {
        #region Variables

        //Player Other Vars
        public int CurrentColorId = 0;
        /// <summary>
        /// When true, Draw blinks a heart icon above the player: HeartTimer loops from 0 to 600 ms
        /// and shows the icon past 300, and HeartMainTimer ends the display after 2000 ms.
        /// </summary>
        public bool HeartShow = false;
        public float HeartTimer = 0;
        public float HeartMainTimer = 0;

        /// <summary>
        /// Passed in by the constructor; it goes into the geom tags ("player" + Idnumber) and
        /// selects which profile rumbles, with 0 to 3 mapped to profiles one to four and other
        /// values giving no rumble.
        /// </summary>
        byte Idnumber;

        /// <summary>
        /// Set by Give_Damage; in Draw it zeroes the draw offset for a right-facing, non-jumping
        /// player.
        /// </summary>
        public bool IsRecivingDamage = false;
        /// <summary>
        /// Milliseconds left of immunity, counted down in Update; while above 0, spike and enemy
        /// contacts take no health and ImunityFlasher cycles.
        /// </summary>
        public float ImunityTimer = 0;
        /// <summary>
        /// Cycles from 0 to 100 ms while immune; Draw hides the player whenever it is 50 or more,
        /// so the sprite blinks.
        /// </summary>
        public float ImunityFlasher = 0;

        public bool GreenTint = false;
        public bool GravityLift = false;

        //Fire Timer
        float TimeSinceFire = 0;

        /// <summary>
        /// Milliseconds since Crouch was last called; Crouch resets it and Update drops the crouch
        /// once it passes 100, so a crouch lasts only while input keeps calling Crouch.
        /// </summary>
        float crouchingtimer = 0;

        public Vector2 point1 = Vector2.Zero;
        Vector2 point2 = Vector2.Zero, point3 = Vector2.Zero;

        //Vars
        public byte dir = 0, lastdir = 0;
        /// <summary>
        /// When 1, Draw adds the Trank texture beside the player in the standing-fire and crouched
        /// poses.
        /// </summary>
        public byte TrankType = 1;

        /// <summary>
        /// Fire spawns a bullet only while fewer than this many Bullets slots are occupied.
        /// </summary>
        public byte MaxNumberOfShots = 1;
        /// <summary>
        /// Recounted by Fire on each call as the number of non-null Bullets slots.
        /// </summary>
        public byte CurrentNumberOfShotsFired = 1;

        /// <summary>
        /// Copy of the body position, refreshed on every Update while Helth is above 0.
        /// </summary>
        public Vector2 lastpos = Vector2.Zero;

        public bool inizalized = false;
        /// <summary>
        /// Selects the jump animations in Draw. Jump sets it; ground contact clears it once
        /// HasJumped has lapsed, and Give_Damage clears it too.
        /// </summary>
        public bool isjumping = false;
        public bool isCrouched = false;
        public bool IsMoveing = false;
        /// <summary>
        /// True for 100 ms after a jump; during that window Update forces Ground to false, so the
        /// floor the player just left cannot ground them again.
        /// </summary>
        public bool HasJumped = false;
        public bool Selected = false;
        public bool flipornot = false;

        /// <summary>
        /// At 0 or below the player is dying. Give_Damage clamps it at 0, while spike and enemy
        /// contacts subtract 1 directly.
        /// </summary>
        public float Helth = 4;
        public float MaxHelth = 4;
        
        int tmpvolume = 0;

        /// <summary>
        /// Angle of the last ground contact normal, from atan2(normal.Y, normal.X).
        /// </summary>
        public float PlayerGroundAngle = 0;
        /// <summary>
        /// Milliseconds since death began; once it passes 1500 in a one-player game, the in-game
        /// menu opens.
        /// </summary>
        float dietimer = 0;

        /// <summary>
        /// Four fixed slots. The fire, update and draw loops index up to parent.MaxBulletsFired, so
        /// that value must not exceed 4.
        /// </summary>
        public BulletClass[] Bullets = new BulletClass[4];


        

        /// <summary>
        /// Tint for the clothes layer, which is drawn over the white-tinted body layer using the
        /// same frame.
        /// </summary>
        public Color ClothesColor = Color.Blue;

        #endregion

        #region Physics Vars
        /// <summary>
        /// Gravity sets the body rotation each Update. SelfGravity is a one-frame acceleration: it
        /// is multiplied by mass, applied as a force, then zeroed.
        /// </summary>
        public Vector2 size = Vector2.Zero,
                       center = Vector2.Zero,
                       Crouchedsize = Vector2.Zero,
                       Crouchedcenter = Vector2.Zero,
                       Gravity = Vector2.Zero,
                       SelfGravity = Vector2.Zero;

        /// <summary>
        /// CanMove gates Move, Jump and MovePlayer, and Give_Damage clears it. Ground is set by
        /// contacts and expires after 200 ms with no new contact.
        /// </summary>
        public Boolean CanMove = true,
                       Ground;

        /// <summary>
        /// Standing body and geom, built by CreateRectangleObj from the Rect texture size.
        /// </summary>
        public FarseerGames.FarseerPhysics.Dynamics.Body body;
        public FarseerGames.FarseerPhysics.Collisions.Geom Col;

        /// <summary>
        /// Same-size crouched body; it is enabled only while crouched and has friction 1000, so it
        /// grips the ground.
        /// </summary>
        public Body CrouchBody;
        public Geom CrouchCol;

        /// <summary>
        /// Stored by Reboot but not used for the physics shape, which comes from Rect.
        /// </summary>
        public Texture2D sprite;
        
        /// <summary>
        /// Minimum number of milliseconds between shots, compared against TimeSinceFire.
        /// </summary>
        public float TimeBetweenFiring = 550;
        public byte FirePower = 1;
        #endregion

        #region Gravity Vars
        /// <summary>
        /// Direction whose atan2 gives RotateAngle, computed the same way as the body rotation is
        /// from Gravity.
        /// </summary>
        public Vector2 RotateGravity = Vector2.Zero;
        #endregion

        #region Animatino Classes
        /// <summary>
        /// Shared game object, set in Reboot; nearly every method reads its camera, simulator,
        /// sound and settings.
        /// </summary>
        Game1 parent;

        /// <summary>
        /// Flip state recomputed at the start of each Draw from dir, lastdir and the body rotation
        /// relative to the camera.
        /// </summary>
        SpriteEffects Playereffect;

        bool CanJump;



        /// <summary>
        /// Body walk cycle; Update changes its frame delay according to speed, and Draw copies its
        /// frame into ClothesWalkAnimation.
        /// </summary>
        public AnimatedTexture2D PlayerWalkAnimation;

        public AnimatedTexture2D PlayerJumpAnimatoin;
        AnimatedTexture2D PlayerCrouchedFireAnimaiton;
        /// <summary>
        /// Standing fire animation; while it plays it takes priority over the walk and jump poses
        /// in Draw, and it stops itself at frame 2.
        /// </summary>
        public AnimatedTexture2D FireAnimation;

        public AnimatedTexture2D ClothesAnimation;
        

        Texture2D Trank;
        AnimatedTexture2D ClothesJumpAnimation;
        public AnimatedTexture2D ClothesWalkAnimation;
        AnimatedTexture2D ClothesCrouchedFireAnimaiton;

        /// <summary>
        /// Clothes layer for the parachute; Draw copies Parachoot's frame into it before drawing.
        /// </summary>
        public AnimatedTexture2D Clothes_Para;

        /// <summary>
        /// Its width and height set the size of both physics rectangles.
        /// </summary>
        public Texture2D Rect;

        Texture2D CrouhcedSprite;

        /// <summary>
        /// Set by the Y-button power-up together with a 6000 ms ImunityTimer; cleared once the
        /// timer runs out.
        /// </summary>
        public bool IsInvisble = false;

        public AnimatedTexture2D Parachoot;
        public AnimatedTexture2D Parachoot_Fire;
        public AnimatedTexture2D Clothes_Parachoot_Fire;

        public AnimatedTexture2D Jump_Fire;
        public AnimatedTexture2D Clothes_Jump_Fire;


        #endregion

        #region Ground Time
        float NewAngle = 0;
        #endregion

        #region Location Vars
        /// <summary>
        /// Offset of ±20 along the body's x axis, rotated with the body and subtracted from the
        /// jump, fire and parachute draw positions only.
        /// </summary>
        private Vector2 drawoffset = Vector2.Zero;
         
        /// <summary>
        /// In degrees; MovePlayer scales ground movement by sin² of it. At the value 90 set by
        /// Reboot the factor is 1, and at 45 it would be 0.5.
        /// </summary>
        public float noramlAngle = 90;
        public float RotateAngle = 0;
        #endregion
         

        #region Time Vars
        /// <summary>
        /// Running maximum of the contact speed measured in PlayerColEvent.
        /// </summary>
        float damage = 0;

        /// <summary>
        /// Stick value from the last Move call; it keeps that value on frames without a Move call.
        /// </summary>
        float MoveDir = 0;
        /// <summary>
        /// Set by Move and cleared at the end of each Update, so movement continues only while Move
        /// is called every frame.
        /// </summary>
        bool MovingReq = false;

        /// <summary>
        /// MoveDir from the previous Update, compared by sign to detect a change of direction.
        /// </summary>
        float LastMovingDir = 0;

        float lastCamPerspetive = 0;

        /// <summary>
        /// Total game milliseconds at the last jump; the HasJumped window lasts 100 ms from here.
        /// </summary>
        double JumpTimer = 0;

        /// <summary>
        /// Start time of the current 200 ms acceleration ramp.
        /// </summary>
        float MovementStartTime = 0;
        /// <summary>
        /// Set by a non-ground contact after more than 30 ms of moving; it makes the next Update
        /// restart the ramp.
        /// </summary>
        public bool ResetMovment = false;
        /// <summary>
        /// Milliseconds since the ramp started; MovePlayer applies slope scaling only after 40.
        /// </summary>
        public float movingtime = 0;

        bool TryCrouch = false;
        float TimeSinceEnterField = 0;


        public bool isdieing = false;

        /// <summary>
        /// Milliseconds since the last ground contact; reset to 0 by PlayerColEvent.
        /// </summary>
        public double Groundtimer = 0;
         

        /// <summary>
        /// Body rotation captured on the first moving frame in which the body matches the camera
        /// angle. While uselastangle is true, MovePlayer can keep pushing along it.
        /// </summary>
        public float lastangle = 0;
        public bool uselastangle = false;
        /// <summary>
        /// Angle by which MovePlayer rotates its x-axis force and speed vectors.
        /// </summary>
        float newrot = 0;

        float LengthOfDamage = 0;
        public float Normal_conatact = 0;

        /// <summary>
        /// Total game milliseconds when the landing sound last played; it limits that sound to one
        /// per 100 ms.
        /// </summary>
        double Time_Since_Last_Player_Col = 0;

        /// <summary>
        /// Body rotation plus π/2, compared against the contact normal angle to decide whether a
        /// contact is ground.
        /// </summary>
        float playerangle = 0;
        #endregion


        /// <summary>
        /// One-shot power-up: a fresh Y press spends it to start invisibility.
        /// </summary>
        public bool Have_Invisiblity_Power = false;

        #region Inizialisation
        /// <summary>
        /// Creates no bodies or animations; Update and Draw rely on fields that only the other
        /// constructor and Reboot fill.
        /// </summary>
        public PlayerClass() { }

        /// <summary>
        /// Loads every animation texture from parent.Content, then calls Reboot to build the
        /// physics bodies.
        /// </summary>
        public PlayerClass(Vector2 Pos, int mass, Texture2D insprite, Game1 theparent, byte idnumber)
        {
            Idnumber = idnumber;
            Jump_Fire = new AnimatedTexture2D(theparent.Content.Load<Texture2D>("imgs\\mobs\\Jumpfireanimaiton"), 3, 100);
            // The one-shot fire animations start paused; Fire sets frame 0 and turns them on, and
            // Draw turns them off again at frame 2.
            Jump_Fire.animate = false;
            Clothes_Jump_Fire = new AnimatedTexture2D(theparent.Content.Load<Texture2D>("imgs\\mobs\\ClothesJumpfireanimaiton"), 3, 100);
            Clothes_Jump_Fire.animate = false;
            Parachoot_Fire = new AnimatedTexture2D(theparent.Content.Load<Texture2D>("imgs\\mobs\\FireParachute_Animation"), 3, 100);
            Parachoot_Fire.animate = false;

            Clothes_Parachoot_Fire = new AnimatedTexture2D(theparent.Content.Load<Texture2D>("imgs\\mobs\\ClothesFireParachute_Animation"), 3, 100);
            Clothes_Parachoot_Fire.animate = false;


            Parachoot = new AnimatedTexture2D(theparent.Content.Load<Texture2D>("imgs\\mobs\\Parachute_Animation"), 1, 1000);

            Trank = theparent.Content.Load<Texture2D>("imgs\\mobs\\trank1");
            PlayerWalkAnimation = new AnimatedTexture2D(theparent.Content.Load<Texture2D>("imgs\\mobs\\playeranimation"), 8, 250f);

            PlayerJumpAnimatoin = new AnimatedTexture2D(theparent.Content.Load<Texture2D>("imgs\\mobs\\jumpani"), 2, 50f);
            PlayerCrouchedFireAnimaiton = new AnimatedTexture2D(theparent.Content.Load<Texture2D>("imgs\\mobs\\FireCrouched"), 3, 100f);

            FireAnimation = new AnimatedTexture2D(theparent.Content.Load<Texture2D>("imgs\\mobs\\playerfireanimaiton"), 3, 100f);

            CrouhcedSprite = theparent.Content.Load<Texture2D>("imgs\\mobs\\crouched");
            Rect = theparent.Content.Load<Texture2D>("imgs\\mobs\\playerrect");


            ClothesAnimation = new AnimatedTexture2D(theparent.Content.Load<Texture2D>("imgs\\mobs\\Clothes_fireanimaiton"), 3, 100f);
            ClothesJumpAnimation = new AnimatedTexture2D(theparent.Content.Load<Texture2D>("imgs\\mobs\\Clothes_jumpani"), 2, 50f);
            ClothesWalkAnimation = new AnimatedTexture2D(theparent.Content.Load<Texture2D>("imgs\\mobs\\Clothes_playeranimation"), 8, 250f);
            ClothesCrouchedFireAnimaiton = new AnimatedTexture2D(theparent.Content.Load<Texture2D>("imgs\\mobs\\Clothes_FireCrouched"), 3, 100f);

            Clothes_Para = new AnimatedTexture2D(theparent.Content.Load<Texture2D>("imgs\\mobs\\Clothes_Parachute_Animation"), 1, 400f);

            // Reboot also sets parent, which the physics creation reads for the simulator.
            Reboot(Pos, mass, insprite, theparent);
        }


        /// <summary>
        /// Rebuilds both bodies in the simulator at Pos using Rect's size, tags them, hooks
        /// PlayerColEvent, and sets their collision filters. Gravity is turned off in parachute
        /// mode.
        /// </summary>
        public void Reboot(Vector2 Pos, int mass, Texture2D insprite, Game1 theparent)
        {
            sprite = insprite;
            parent = theparent;

            // Passes on = false, so the standing body starts disabled; the next Update enables it
            // while the player is not crouched.
            CreateRectangleObj(Pos, mass, 0, false, Rect, false);
            noramlAngle = 90;
            Col.Tag = "player" + Idnumber;
            // Both geoms share this handler, so contacts on either body feed the same Ground and
            // damage state.
            Col.OnCollision += PlayerColEvent;
            Col.FrictionCoefficient = 1f;
            // Friction starts ignored; Update turns it on only while Ground is true.
            Col.IgnoreFriction = true;


            // Players are in Cat3 and ignore Cat3 and Cat7, so they pass through each other and
            // through their own Cat3 bullets.
            Col.CollisionCategories = CollisionCategory.Cat3;
            Col.CollidesWith = CollisionCategory.All & ~CollisionCategory.Cat3 & ~CollisionCategory.Cat7;

            CrouchCol.Tag = "player" + Idnumber;
            CrouchCol.OnCollision += PlayerColEvent;
            CrouchCol.FrictionCoefficient = 1f;
            CrouchCol.IgnoreFriction = true;

            CrouchCol.CollisionCategories = CollisionCategory.Cat3;
            CrouchCol.CollidesWith = CollisionCategory.All & ~CollisionCategory.Cat3 & ~CollisionCategory.Cat7;

            // In parachute mode the body floats, and vertical motion comes only from
            // ParashootingMove.
            if (parent.ParashootMode == true)
                body.IgnoreGravity = true;
            else
                body.IgnoreGravity = false;
         }
        #endregion

        #region Movment Systen
        /// <summary>
        /// Converts a signed input amount, already ramped by Update, into a capped force along the
        /// current move direction. It does nothing when Helth is 0 or CanMove is false.
        /// </summary>
        void MovePlayer(float amount)
        {
            if (Helth > 0)
            {
                // After 40 ms of moving on the ground, the amount is scaled by sin²(noramlAngle),
                // taken in degrees.
                if (Ground == true && movingtime > 40)
                    amount *= ((float)Math.Abs(Math.Sin(MathHelper.ToRadians(noramlAngle))) * (float)Math.Abs(Math.Sin(MathHelper.ToRadians(noramlAngle))));
                if (CanMove == true)
                {
                    Vector2 MaxSpeed = Vector2.Zero;
                    Vector2 MaxImpulse = Vector2.Zero;


                    // When the body rotation equals the camera angle or its negative, the
                    // direction comes from the camera angle or from lastangle; otherwise it comes
                    // from the body rotation.
                    if (parent.Camera.TheNewAngle == body.Rotation || parent.Camera.TheNewAngle == body.Rotation * -1)
                    {
                        if (uselastangle == true)
                        {
                            // If the rotation has turned more than π/2 but less than π + 0.5 away
                            // from lastangle, the push keeps the captured lastangle.
                            if (MathHelper.Distance(lastangle , body.Rotation) < (MathHelper.Pi + 0.5f) && MathHelper.Distance(lastangle , body.Rotation) > (MathHelper.Pi * 0.5f))
                            {
                                // An absolute value is never negative, so only the upper bound of
                                // 1.5π decides between the branches here and in the matching tests
                                // below.
                                if (Math.Abs(parent.Camera.TheNewAngle) > -(MathHelper.Pi * 0.5f) && Math.Abs(parent.Camera.TheNewAngle) < (MathHelper.Pi * 1.5f))
                                {
                                    newrot = lastangle;
                                }
                                else
                                {
                                    newrot = lastangle;
                                }
                            }
                            else
                            {
                                if (Math.Abs(parent.Camera.TheNewAngle) > -(MathHelper.Pi * 0.5f) && Math.Abs(parent.Camera.TheNewAngle) < (MathHelper.Pi * 1.5f))
                                {
                                    newrot = parent.Camera.TheNewAngle;
                                }
                                else
                                {
                                    // For a camera angle of 1.5π or more, the push is turned half
                                    // a turn.
                                    newrot = parent.Camera.TheNewAngle + MathHelper.Pi;
                                }
                            }

                        }
                        else
                        {
                            if (Math.Abs(parent.Camera.TheNewAngle) > -(MathHelper.Pi * 0.5f) && Math.Abs(parent.Camera.TheNewAngle) < (MathHelper.Pi * 1.5f))
                            {
                                newrot = parent.Camera.TheNewAngle;
                            }
                            else
                            {
                                newrot = parent.Camera.TheNewAngle + MathHelper.Pi;
                            }
                        }


                        // On the ground, the force is 20·amount·mass with a speed cap of
                        // 40·amount; in the air they are 3 and 25. With amount 1, mass 1 and
                        // newrot 0, this gives (20,0) and (40,0).
                        if (Ground == true)
                        {
                            MaxImpulse = Vector2.Transform(new Vector2 (20 * amount * body.Mass, 0), Matrix.CreateRotationZ(newrot));
                            MaxSpeed = Vector2.Transform(new Vector2(40 * amount , 0), Matrix.CreateRotationZ(newrot));
                        }
                        else
                        {
                            MaxImpulse = Vector2.Transform(new Vector2(3 * amount * body.Mass, 0), Matrix.CreateRotationZ(newrot));
                            MaxSpeed = Vector2.Transform(new Vector2(25 * amount ,0), Matrix.CreateRotationZ(newrot));
                        }
                        // On the first aligned frame, the current rotation and facing are captured
                        // for later frames and for Draw's flip logic.
                        if (uselastangle == false)
                        {
                            uselastangle = true;
                            lastangle = body.Rotation;
                            lastdir = dir;
                        }
                    }
                    else
                    {
                        // Leaving alignment drops the captured angle and sets lastdir to 0.
                        uselastangle = false;
                        lastdir = 0;


                        // For a body turned between π/2 and 1.5π, the move vector is reversed
                        // along the body's own x axis.
                        if (Math.Abs(body.Rotation) > (MathHelper.Pi * 0.5f) && Math.Abs(body.Rotation) < (MathHelper.Pi * 1.5f))
                        {
                            newrot = body.Rotation + MathHelper.Pi;
                        }
                        else
                        {
                            newrot = body.Rotation;
                        }

                        if (Ground == true)
                        {
                            MaxImpulse = Vector2.Transform(new Vector2(20 * amount * body.Mass, 0), Matrix.CreateRotationZ(newrot));
                            MaxSpeed = Vector2.Transform(new Vector2(40 * amount, 0), Matrix.CreateRotationZ(newrot));
                        }
                        else
                        {
                            MaxImpulse = Vector2.Transform(new Vector2(3 * amount * body.Mass , 0), Matrix.CreateRotationZ(newrot));
                            MaxSpeed = Vector2.Transform(new Vector2(25 * amount, 0), Matrix.CreateRotationZ(newrot));
                        }

                    }
                    // The force is scaled by 5, so the ground case above becomes (100,0).
                    MaxImpulse *= 5;
                    #region Apply Movment
                    // On each axis, force is applied only while the velocity has not yet reached
                    // the cap in the push direction.
                    if (MaxSpeed.X > 0)
                    {
                        if (body.LinearVelocity.X < MaxSpeed.X)
                        {
                            body.ApplyForce(new Vector2(MaxImpulse.X, 0f));

                            if (body.LinearVelocity.X > MaxSpeed.X)
                                body.LinearVelocity.X = MaxSpeed.X;
                        }
                        
                    }
                    else
                    {
                        if (body.LinearVelocity.X > MaxSpeed.X)
                        {
                            body.ApplyForce(new Vector2(MaxImpulse.X, 0f));
                            if (body.LinearVelocity.X < MaxSpeed.X)
                                body.LinearVelocity.X = MaxSpeed.X;
                        }
                    }


                    // The Y component matters only when newrot tilts the move vector away from the
                    // world x axis.
                    if (MaxSpeed.Y > 0)
                    {
                        if (body.LinearVelocity.Y < MaxSpeed.Y)
                        {
                            body.ApplyForce(new Vector2(0f, MaxImpulse.Y));
                            if (body.LinearVelocity.Y > MaxSpeed.Y)
                                body.LinearVelocity.Y = MaxSpeed.Y;
                        }
                    }
                    else
                    {
                        if (body.LinearVelocity.Y > MaxSpeed.Y)
                        {
                            body.ApplyForce(new Vector2(0f, MaxImpulse.Y));

                            if (body.LinearVelocity.Y < MaxSpeed.Y)
                                body.LinearVelocity.Y = MaxSpeed.Y;

                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Only in parachute mode: applies a vertical force of 20·mass·amount. Update passes the
        /// negated stick Y, so pushing up gives a negative, upward Y force.
        /// </summary>
        public void ParashootingMove(float amount)
        {
            if (parent.ParashootMode)
            {
                this.body.ApplyForce(new Vector2(0, amount * body.Mass * 20));
            }
        }
        #endregion

        #region Gameplay Stuff
        /// <summary>
        /// Damage is amount×3 in the "speedruns" menu and amount×Difficulty otherwise, and
        /// Difficulty 4 kills outright. For example, amount 1 at Difficulty 2 takes Helth from 4 to
        /// 2.
        /// </summary>
        public void Give_Damage(float amount, bool slowdonw)
        {
            if (parent.Menus.CurrentMenu == "speedruns")
                this.Helth -= amount * 3;
            else
                this.Helth -= amount * parent.Difficulty;

            if (parent.Difficulty == 4)
                this.Helth = 0;

            if (Helth < 0)
                Helth = 0;
            // With slowdonw set, the velocity is halved on both axes.
            if (slowdonw)
                this.body.LinearVelocity /= 2;
            IsRecivingDamage = true;
            isjumping = false;
            // Clearing CanMove blocks Move, Jump and MovePlayer.
            CanMove = false;
            LengthOfDamage = 0;
        }
        /// <summary>
        /// Starts a jump only when movement is allowed, the player is standing, alive, on the
        /// ground and outside the previous 100 ms jump window. It also reads
        /// parent.PlayerOneMoveLock, whatever Idnumber is.
        /// </summary>
        public void Jump(ref GameTime time)
        {
            if (CanMove == true && isCrouched == false && Helth > 0)
            {
                if (!parent.PlayerOneMoveLock)
                {
                    if (Ground == true)
                    {
                        if (HasJumped == false)
                        {



                            // The upward impulse of 56·mass is rotated by the body rotation, so
                            // the jump follows the body's own up direction.
                            Vector2 jumpImpulse = Vector2.Transform(new Vector2(0, -56 * body.Mass), Matrix.CreateRotationZ(body.Rotation));
                            // Clearing the world Y velocity first stops falling speed from eating
                            // into the jump.
                            body.LinearVelocity.Y = 0f;
                            body.ApplyImpulse(jumpImpulse);
                            // Ground is dropped immediately, and HasJumped keeps Update from
                            // restoring it for 100 ms.
                            Ground = false;
                            HasJumped = true;
                            JumpTimer = time.TotalGameTime.TotalMilliseconds;
                            isjumping = true;
                            PlayerJumpAnimatoin.SetFrame(0);
                            ClothesJumpAnimation.SetFrame(0);
                            PlayerJumpAnimatoin.animate = true;
                            ClothesJumpAnimation.animate = true;

                            // The jump animations restart from frame 0; Draw pauses the jump
                            // animation again at frame 1.
                            this.parent.Soundsystem.EffectSystem.JumpSound();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A crouch can begin only on the ground, but an existing crouch continues off the ground;
        /// each call resets the 100 ms crouch timer.
        /// </summary>
        public void Crouch()
        {
            if (Helth > 0)
            {
                if (Ground || isCrouched)
                {
                    isCrouched = true;
                    crouchingtimer = 0;
                }
            }
        }
        /// <summary>
        /// Chooses the shape by case-insensitive type; any type other than vector, rectangle or
        /// circle creates nothing.
        /// </summary>
        public void CreateObj(Vector2 Pos, int mass, float inRotation, Boolean IsStatic, Texture2D sprite, bool on, int inimgid, string type)
        {
            if (type.ToLower() == "vector")
                CreateVectorObj(Pos, mass, inRotation, IsStatic, sprite, on);
            if (type.ToLower() == "rectangle")
                CreateRectangleObj(Pos, mass, inRotation, IsStatic, sprite, on);
            if (type.ToLower() == "circle")
                CreateCircleObj(Pos, mass, inRotation, IsStatic, sprite, on);
        }
        /// <summary>
        /// Circle body and a 16-sided circle geom with radius half the sprite width; it sets
        /// inizalized and the size fields.
        /// </summary>
        public void CreateCircleObj(Vector2 Pos, int mass, float inRotation, Boolean IsStatic, Texture2D sprite, bool on)
        {
            inizalized = true;

            size = new Vector2(sprite.Width, sprite.Height);
            center = size / 2;

            body = BodyFactory.Instance.CreateCircleBody(parent.physicsSimulator, sprite.Width / 2, mass);
            this.Col = GeomFactory.Instance.CreateCircleGeom(parent.physicsSimulator, body, sprite.Width / 2, 16);

            this.body.Position = Pos;
            this.body.Enabled = on;
            this.body.IsStatic = IsStatic;
            this.body.Rotation = inRotation;
            Col.FrictionCoefficient = 0;
            body.RotationalDragCoefficient = 0.1f;
        }
        /// <summary>
        /// Builds the standing and crouched rectangle bodies at the same spot. Infinite moment of
        /// inertia stops contacts from spinning them, since Update sets the rotation directly.
        /// </summary>
        public void CreateRectangleObj(Vector2 Pos, int mass, float inRotation, Boolean IsStatic, Texture2D sprite, bool on)
        {
            inizalized = true;

            size = new Vector2(sprite.Width, sprite.Height);
            center = size / 2;
            body = BodyFactory.Instance.CreateRectangleBody(parent.physicsSimulator, sprite.Width, sprite.Height, mass);
            this.Col = GeomFactory.Instance.CreateRectangleGeom(parent.physicsSimulator, body, sprite.Width, sprite.Height, 0f);

            body.Position = Pos;
            body.Enabled = on;
            body.IsStatic = IsStatic;
            body.Rotation = inRotation;
            Col.FrictionCoefficient = 0;
            body.MomentOfInertia = Single.PositiveInfinity;


            // Both bodies have the same size, so size/2 also equals Crouchedsize/2.
            Crouchedsize = new Vector2(sprite.Width, sprite.Height);
            Crouchedcenter = size / 2;
            CrouchBody = BodyFactory.Instance.CreateRectangleBody(parent.physicsSimulator, sprite.Width, sprite.Height, mass);
            this.CrouchCol = GeomFactory.Instance.CreateRectangleGeom(parent.physicsSimulator, CrouchBody, sprite.Width, sprite.Height, 0f);

            CrouchBody.Position = Pos;
            CrouchBody.Enabled = on;
            CrouchBody.IsStatic = IsStatic;
            CrouchBody.Rotation = inRotation;
            CrouchCol.FrictionCoefficient = 1000;
            CrouchBody.MomentOfInertia = Single.PositiveInfinity;
            // The crouched body always starts disabled, whatever on is; Update swaps the enabled
            // body as isCrouched changes.
            CrouchBody.Enabled = false;

        }
        /// <summary>
        /// Traces a polygon from the sprite's pixel data, uses its centroid as center, and builds
        /// the body and geom from it.
        /// </summary>
        public void CreateVectorObj(Vector2 Pos, int mass, float inRotation, Boolean IsStatic, Texture2D sprite, bool on)
        {
            inizalized = true;

            size = new Vector2(sprite.Width, sprite.Height);
            center = size / 2;
            uint[] TextureInfo = new uint[sprite.Width * sprite.Height];
            sprite.GetData(TextureInfo);
            Vertices TextureVertices = Vertices.CreatePolygon(TextureInfo, sprite.Width, sprite.Height);
            center = TextureVertices.GetCentroid();
            this.body = BodyFactory.Instance.CreatePolygonBody(parent.physicsSimulator, TextureVertices, mass);
            this.Col = GeomFactory.Instance.CreatePolygonGeom(parent.physicsSimulator, body, TextureVertices, 0f);

            body.Position = Pos;
            body.Enabled = on;
            body.IsStatic = IsStatic;
            body.Rotation = inRotation;
            body.MomentOfInertia = Single.PositiveInfinity;
        }

        /// <summary>
        /// Rectangle at the given position with the sprite's width and height.
        /// </summary>
        private Rectangle GetRect(Vector2 inpos, Texture2D sprite)
        {
            return new Rectangle((int)inpos.X, (int)inpos.Y, sprite.Width, sprite.Height);
        }

        /// <summary>
        /// Moves each component toward zero by the absolute decrease, stopping at zero. For
        /// example, (3, −0.05) with (0.1, 0.1) becomes (2.9, 0), and a zero component stays zero.
        /// </summary>
        public Vector2 dec(Vector2 value, Vector2 decrease)
        {
            decrease.X = Math.Abs(decrease.X);
            decrease.Y = Math.Abs(decrease.Y);
            if (value.X > 0)
            {
                value.X -= decrease.X;
                if (value.X < 0)
                    value.X = 0;
            }
            else
            {
                value.X += decrease.X;
                if (value.X > 0)
                    value.X = 0;
            }
            if (value.Y > 0)
            {
                value.Y -= decrease.Y;
                if (value.Y < 0)
                    value.Y = 0;
            }
            else
            {
                value.Y += decrease.Y;
                if (value.Y > 0)
                    value.Y = 0;
            }
            return value;
        }
        /// <summary>
        /// Records a move request only when movement is allowed and the player is standing. dir
        /// updates regardless, so facing can still turn while crouched or stunned.
        /// </summary>
        public void Move(float amount)
        {
            if (CanMove == true && isCrouched == false)
            {
                MovingReq = true;
                MoveDir = amount;
            }

            if (amount > 0)
                dir = 2;
            else
                dir = 1;
        }
        /// <summary>
        /// Counts the occupied Bullets slots, then, when the fire delay and shot limit allow, fills
        /// the first empty slot with one bullet. It plays the sound, restarts the matching fire
        /// animation and rumbles.
        /// </summary>
        public void Fire()
        {
            if (Helth > 0)
            {
                CurrentNumberOfShotsFired = 0;

                for (int i = 0; i < parent.MaxBulletsFired; i++)
                {
                    if (Bullets[i] != null)
                        CurrentNumberOfShotsFired += 1;
                }
                // Both TimeSinceFire > TimeBetweenFiring (550 ms by default) and a free shot count
                // are needed.
                if (TimeSinceFire > TimeBetweenFiring)
                {
                    if (CurrentNumberOfShotsFired < MaxNumberOfShots)
                    {
                        for (int i = 0; i < parent.MaxBulletsFired; i++)
                        {
                            if (Bullets[i] == null)
                            {
                                if (dir == 2)
                                {
                                    // Bullets move at ±150 along world x whatever the body
                                    // rotation. They spawn 10 px above the body when standing and
                                    // 4 px below it when crouched.
                                    if (isCrouched == false)
                                        Bullets[i] = new BulletClass(parent, body.Position - new Vector2(0, 10), Vector2.Transform(new Vector2(10, 0) * 15, Matrix.CreateRotationZ(0)), parent.TexturePack.BulletTexture);
                                    else
                                        Bullets[i] = new BulletClass(parent, body.Position - new Vector2(0, -4), Vector2.Transform(new Vector2(10, 0) * 15, Matrix.CreateRotationZ(0)), parent.TexturePack.BulletTexture);
                                    TimeSinceFire = 0;
                                    parent.Soundsystem.EffectSystem.GunFire.Play(parent.Soundsystem.EffectSystem.EffectVolume / 10, -1f, 0);
                                    parent.PlayerShotsFired += 1;
                                }
                                else
                                {
                                    if (isCrouched == false)
                                        Bullets[i] = new BulletClass(parent, body.Position - new Vector2(0, 10), Vector2.Transform(new Vector2(-10, 0) * 15, Matrix.CreateRotationZ(0)), parent.TexturePack.BulletTexture);
                                    else
                                        Bullets[i] = new BulletClass(parent, body.Position - new Vector2(0, -4), Vector2.Transform(new Vector2(-10, 0) * 15, Matrix.CreateRotationZ(0)), parent.TexturePack.BulletTexture);
                                    TimeSinceFire = 0;
                                    parent.Soundsystem.EffectSystem.GunFire.Play(parent.Soundsystem.EffectSystem.EffectVolume / 10, -1f, 0);
                                    parent.PlayerShotsFired += 1;
                                }


                                // Bullets share the player's Cat3 filter, so they pass through
                                // players.
                                Bullets[i].Col.CollisionCategories = CollisionCategory.Cat3;
                                Bullets[i].Col.CollidesWith = CollisionCategory.All & ~CollisionCategory.Cat3 & ~CollisionCategory.Cat7;

                                // Only one fire animation restarts: the parachute one in parachute
                                // mode, otherwise the jump one while jumping, otherwise the
                                // crouched or standing one.
                                if (parent.ParashootMode == true)
                                {
                                    Parachoot_Fire.animate = true;
                                    Parachoot_Fire.SetFrame(0);

                                    Clothes_Parachoot_Fire.animate = true;
                                    Clothes_Parachoot_Fire.SetFrame(0);
                                }
                                else
                                {

                                    if (isjumping == true)
                                    {
                                        Jump_Fire.animate = true;
                                        Jump_Fire.SetFrame(0);

                                        Clothes_Jump_Fire.animate = true;
                                        Clothes_Jump_Fire.SetFrame(0);

                                    }
                                    else
                                    {
                                        if (!isCrouched)
                                        {
                                            FireAnimation.SetFrame(0);
                                            FireAnimation.animate = true;

                                            ClothesAnimation.SetFrame(0);
                                            ClothesAnimation.animate = true;
                                        }
                                        else
                                        {
                                            PlayerCrouchedFireAnimaiton.SetFrame(0);
                                            PlayerCrouchedFireAnimaiton.animate = true;

                                            ClothesCrouchedFireAnimaiton.SetFrame(0);
                                            ClothesCrouchedFireAnimaiton.animate = true;
                                        }
                                    }
                                }


                                if (Idnumber == 0)
                                    parent.ProfileOne.SetLRumble(.3f, 150);
                                else if (Idnumber == 1)
                                    parent.ProfileTwo.SetLRumble(.3f, 150);
                                else if (Idnumber == 2)
                                    parent.ProfileThree.SetLRumble(.3f, 150);
                                else if (Idnumber == 3)
                                    parent.ProfileFour.SetLRumble(.3f, 150);

                                // Leaving the loop after one spawn keeps each call to at most one
                                // bullet.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One frame in order: death handling, parachute clamping, input, timers, the jump window,
        /// sound, animation state, the movement ramp, velocity decay, rotation and self-gravity,
        /// then the crouch body swap.
        /// </summary>
        public void Update(ref GameTime time, ref GamePadState pad, ref GamePadState lastpad)
        {
            #region Millitary
            // Col.CollisionEnabled marks the first dying frame. Then the velocity is cleared, an
            // upward impulse of 60·mass gives the death hop, the sound plays (at most once per
            // 2000 ms game-wide) and the profile rumbles, before collisions are switched off so
            // the body falls through.
            if (Helth <= 0)
            {

                isCrouched = false;
                body.Enabled = true;
                CrouchBody.Enabled = false;
                if (Col.CollisionEnabled == true)
                {
                    body.LinearVelocity = Vector2.Zero;
                    body.ClearForce();
                    body.ClearImpulse();
                    body.ApplyImpulse(new Vector2(0, -60 * body.Mass));
                    if (parent.TimeSincePlayDeathTrack > 2000)
                    {
                        parent.Soundsystem.EffectSystem.DieEffect.Play(parent.Soundsystem.EffectSystem.EffectVolume / 10, 0f, 0f);
                        parent.TimeSincePlayDeathTrack = 0;
                    }
                    if (Idnumber == 0)
                        parent.ProfileOne.SetSRumble(.8f, 1200);
                    else if (Idnumber == 1)
                        parent.ProfileTwo.SetSRumble(.8f, 1200);
                    else if (Idnumber == 2)
                        parent.ProfileThree.SetSRumble(.8f, 1200);
                    else if (Idnumber == 3)
                        parent.ProfileFour.SetSRumble(.8f, 1200);
                    dietimer = 0;
                }
                Col.CollisionEnabled = false;
                dietimer += (float)time.ElapsedGameTime.TotalMilliseconds;
                // After 1500 ms dead, a one-player game opens the in-game menu with option 1.
                if (dietimer > 1500)
                {
                    if (this.parent.NumberOfPlayers == 1)
                    {
                        parent.InGameMenu = true;
                        parent.InGameMenuOpt = 1;
                    }
                }
            }
            else
            {
                // While alive, collisions are re-enabled every frame.
                Col.CollisionEnabled = true;
                lastpos = this.body.Position;
            }
            #endregion

            #region Parashooting Mode
            // Parachute mode damps the velocity by 1/1.1 each frame and keeps the body inside x
            // 150–1250 and y 150–700, zeroing the velocity on any clamped axis.
            if (parent.ParashootMode)
            {
                ParashootingMove(-pad.ThumbSticks.Left.Y);
                this.body.LinearVelocity /= 1.1f;
                if (body.Position.X < 150)
                {
                    body.Position = new Vector2(150, body.Position.Y);
                    body.LinearVelocity.X = 0;
                }
                if (body.Position.X > 1250)
                {
                    body.Position = new Vector2(1250, body.Position.Y);
                    body.LinearVelocity.X = 0;
                }
                if (body.Position.Y < 150)
                {
                    body.Position = new Vector2(body.Position.X, 150);
                    body.LinearVelocity.Y = 0;
                }
                if (body.Position.Y > 700)
                {
                    body.Position = new Vector2(body.Position.X, 700);
                    body.LinearVelocity.Y = 0;
                }
            }
            #endregion

            #region Controls
            // Inside the ±0.2 stick dead zone, world X velocity decays by 5% per frame.
            if (pad.ThumbSticks.Left.X < .2 && pad.ThumbSticks.Left.X > -0.2f)
                body.LinearVelocity.X *= 0.95f;

            #region Power Up
            // A fresh Y press (down now, up last frame) spends the power-up for 6000 ms of
            // immunity. It saves the music volume in parent.Tmp_Music_Leve and sets the music
            // volume to 1.
            if (pad.Buttons.Y == ButtonState.Pressed && lastpad.Buttons.Y == ButtonState.Released && Have_Invisiblity_Power == true &&
                   IsInvisble == false && Helth > 0)
            {
                ImunityTimer = 6000;
                IsInvisble = true;

                parent.Tmp_Music_Leve = parent.Soundsystem.MusicVolume;
                parent.Soundsystem.MusicVolume = 1;
                parent.Soundsystem.UpdateVolume();

                // The invisibility sound plays only when MediaPlayer.GameHasControl is true.
                if (MediaPlayer.GameHasControl)
                {
                    parent.Soundsystem.EffectSystem.InvisbleSound.Play(parent.Soundsystem.EffectSystem.EffectVolume / 10, 0, 0f);
                }
                Have_Invisiblity_Power = false;
            }
            #endregion
            #region Jump
            // A fresh A press, not a held one, triggers Jump.
            if (pad.Buttons.A == ButtonState.Pressed && lastpad.Buttons.A == ButtonState.Released)
            {
                Jump(ref time);
            }
            #endregion


            // Holding down calls Crouch every frame, which keeps crouchingtimer at 0 and so keeps
            // the crouch.
            if (pad.ThumbSticks.Left.Y < -0.5f || pad.DPad.Down == ButtonState.Pressed)
                Crouch();


            // Edge-triggered, so each X press fires at most once.
            if (pad.Buttons.X == ButtonState.Pressed)
            {
                if (lastpad.Buttons.X == ButtonState.Released)
                {
                    Fire();
                }
            }

            // The stick moves beyond a 0.2 dead zone. The D-pad calls come after it, so they
            // override MoveDir for the frame, and right wins if both directions are held.
            if (Math.Abs(pad.ThumbSticks.Left.X) > 0.2f)
            {
                Move(pad.ThumbSticks.Left.X);
            }

            if (pad.DPad.Left == ButtonState.Pressed)
            {
                Move(-1);
            }
            if (pad.DPad.Right == ButtonState.Pressed)
            {
                Move(1);
            }
            #endregion

            #region Timers
            // Counts how long the crouch has gone without a Crouch call; the limit is checked at
            // the end of Update.
            if (isCrouched)
            {
                crouchingtimer += (float)time.ElapsedGameTime.TotalMilliseconds;
            }
            else
                crouchingtimer = 0;

            if (ImunityTimer > 0)
            {
                ImunityTimer -= (float)time.ElapsedGameTime.TotalMilliseconds;
                ImunityFlasher += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (ImunityFlasher > 100)
                    ImunityFlasher = 0;

            }
            else
            {
                // This runs on every frame without immunity, so Tmp_Music_Leve must hold the
                // intended music volume whenever the player is not invisible.
                ImunityFlasher = 0;
                IsInvisble = false;
                parent.Soundsystem.MusicVolume = parent.Tmp_Music_Leve;
                parent.Soundsystem.UpdateVolume();
            }


            // Bullets age and expire only once TimeSinceFire is over 100 ms. A slot is freed after
            // KillIt when the bullet is flagged Kill or its Lifetime passes 800.
            if (TimeSinceFire > 100f)
            {
                for (int i = 0; i < parent.MaxBulletsFired; i++)
                {
                    if (Bullets[i] != null)
                    {
                        if (Bullets[i].Kill || Bullets[i].Lifetime > 800)
                        {
                            Bullets[i].KillIt();
                            Bullets[i] = null;
                        }
                        else
                            Bullets[i].Lifetime += (float)time.ElapsedGameTime.TotalMilliseconds;
                    }
                }
            }

            TimeSinceFire += (float)time.ElapsedGameTime.TotalMilliseconds;
            #endregion

            #region Jump Timer
            // Inside the jump window, ground contacts from PlayerColEvent are overridden.
            if (HasJumped == true)
                Ground = false;

            if (time != null)
            {
                // The window closes 100 ms after JumpTimer.
                if (JumpTimer + 100 < time.TotalGameTime.TotalMilliseconds)
                {
                    HasJumped = false;
                }
            }
            #endregion

            #region Sound
            // Walking sound plays only while grounded and moving.
            if (Ground == true)
            {
                if (IsMoveing == true)
                    this.parent.Soundsystem.EffectSystem.WalingSound(ref time);
            }
            #endregion


            #region Animation Bits
            // MovingReq is false when no Move call came this frame. The walk animations then reset
            // to frame 0 and the captured angle is dropped.
            if (MovingReq == false)
            {
                IsMoveing = false;
                uselastangle = false;
                PlayerWalkAnimation.animate = false;
                PlayerWalkAnimation.SetFrame(0);

                ClothesWalkAnimation.animate = false;
                ClothesWalkAnimation.SetFrame(0);
            }
            else
            {
                PlayerWalkAnimation.animate = true;
                // The clothes walk layer stays paused, because Draw copies the body layer's frame
                // into it.
                ClothesWalkAnimation.animate = false;
            }
            // Not flipped when the body matches the camera rotation; otherwise flipped for left
            // facing.
            if (this.parent.Camera.NewRotation == body.Rotation)
                this.flipornot = false;
            else
            {
                if (dir == 1)
                {
                    this.flipornot = true;
                }
                else
                {
                    this.flipornot = false;
                }
            }



            
            // Rotation leaves the length unchanged, so the delay is 200 − 4·speed; for example, a
            // speed of 25 gives 100.
            PlayerWalkAnimation.ChangeDelay(200 - Vector2.Transform(body.LinearVelocity, Matrix.CreateRotationZ(body.Rotation)).Length() * 4);
            ClothesWalkAnimation.ChangeDelay(200 - Vector2.Transform(body.LinearVelocity, Matrix.CreateRotationZ(body.Rotation)).Length() * 4);
            #endregion


            #region Move Player
           

            // A sign change of MoveDir between frames, or ResetMovment, restarts the ramp at zero
            // with no force this frame.
            if (((LastMovingDir > 0 & MoveDir <= 0) | (MoveDir > 0 & LastMovingDir <= 0)) | ResetMovment == true)
            {
                MovingReq = true;
                IsMoveing = false;
                MovementStartTime = (float)time.TotalGameTime.TotalMilliseconds;
                IsMoveing = true;
                ResetMovment = false;
                movingtime = 0;
            }
            else
            {
                // Linear 200 ms ramp: 100 ms in with MoveDir 1 gives MovePlayer(0.5), and from 200
                // ms on it applies the full amount.
                if (IsMoveing == true)
                {
                    
                    float Transition = (float)time.TotalGameTime.TotalMilliseconds - MovementStartTime;
                    movingtime = Transition;
                    if (Transition < 200)
                        MovePlayer(MoveDir * Transition / 200);
                    else
                        MovePlayer(MoveDir);



                }
            }
            // The first frame of a new request only records the start time; force begins on the
            // next frame.
            if (MovingReq == true && IsMoveing == false)
            {
                MovementStartTime = (float)time.TotalGameTime.TotalMilliseconds;
                IsMoveing = true;
            }
            // Cleared so the next frame needs a fresh Move call; the current direction is kept for
            // the sign test.
            MovingReq = false;
            LastMovingDir = MoveDir;
            #endregion


            #region Movment Check Bits..
            // Ground contact uses the geom's friction; in the air it is ignored, so walls do not
            // catch the player.
            if (Ground == true)
            {
                Col.IgnoreFriction = false;
                
            }
            else
            {
                Col.IgnoreFriction = true;
            }




            // Groundtimer adds the whole-millisecond part of the frame time, and Ground expires
            // after 200 ms with no fresh contact.
            if (Ground == true)
            {
                this.Groundtimer += time.ElapsedGameTime.Milliseconds;
                if (this.Groundtimer > 200)
                {
                    Ground = false;
                }
                else
                {
                    // sin(2π + r) equals sin r, so groundDir is (cos r, sin r) with near-zero
                    // parts zeroed. At r = 0 this takes 2 off X speed per frame and nothing off Y.
                    Vector2 groundDir = new Vector2((float)Math.Cos(body.Rotation), (float)Math.Sin(2 * MathHelper.Pi + body.Rotation));
                    if (Math.Abs(groundDir.X) < 0.01f)
                        groundDir.X = 0;
                    if (Math.Abs(groundDir.Y) < 0.01f)
                        groundDir.Y = 0;
                    this.body.LinearVelocity = (dec(body.LinearVelocity, new Vector2(groundDir.X, groundDir.Y) * 2));
                }
            }
            // Extra 0.1 decay toward zero on both axes every frame, in the air as well.
            body.LinearVelocity = (dec(body.LinearVelocity, new Vector2(.1f, .1f)));
            #endregion


            #region Positional Bits
            if (body.Enabled)
            {
                // The rotation comes from the Gravity direction: (0,1) gives 0, and (1,0) gives
                // −π/2. It is skipped while the standing body is disabled, which is the case while
                // crouched.
                body.Rotation = (float)Math.Atan2(-Gravity.X, Gravity.Y);
                this.RotateAngle = (float)Math.Atan2(-RotateGravity.X, RotateGravity.Y);
            }

            // SelfGravity lasts one frame, so callers must set it again every frame to keep it
            // acting.
            body.ApplyForce(SelfGravity * body.Mass);
            SelfGravity = Vector2.Zero;


            // The enabled body leads: the crouched body trails the standing one, and while
            // crouched the standing body follows it. Zeroing the crouched body's X velocity stops
            // sliding.
            if (!isCrouched)
            {
                CrouchBody.Position = body.Position;
            }
            else
            {
                body.Position = CrouchBody.Position;
                CrouchBody.LinearVelocity.X = 0;
            }
            #endregion

            #region Crouched
            // The swap comes after the position sync, so the newly enabled body starts where the
            // other one was.
            if (isCrouched)
            {
                CrouchBody.Enabled = true;
                body.Enabled = false;
            }
            else
            {
                CrouchBody.Enabled = false;
                body.Enabled = true;
            }

            // The crouch ends once 100 ms pass without a Crouch call.
            if (isCrouched && crouchingtimer > 100)
            {
                isCrouched = false;
                
            }
            #endregion








        }


        #endregion

        #region Drawing
        /// <summary>
        /// Picks the flip and draw offset, then draws exactly one pose: parachute, standing fire,
        /// jump fire, jump, crouched or walk. After that it draws bullets, the heart blink and the
        /// invisibility icon.
        /// </summary>
        public void Draw(ref SpriteBatch sb, ref GameTime time)
        {

             // Body aligned with the camera angle (or that angle plus 2π): facing comes from dir.
             if ((parent.Camera.TheNewAngle == body.Rotation ) || parent.Camera.TheNewAngle + ((float)Math.PI * 2f) == body.Rotation)
             {
                 if (dir == 2)
                 {
                     Playereffect = SpriteEffects.None;
                 }
                 else
                 {
                     Playereffect = SpriteEffects.FlipHorizontally;
                 }


                 // If dir has changed since lastdir was captured, facing comes from lastdir
                 // instead: a lastdir of 2 gives a flip, and any other value gives none.
                 if (uselastangle)
                 {
                     if (lastdir != dir)
                     {
                         if (lastdir == 2)
                         {
                             Playereffect = SpriteEffects.FlipHorizontally;
                         }
                         else
                         {
                             Playereffect = SpriteEffects.None;
                         }
                     }
                 }
             }
             else
             {
                 // For a body turned between π/2 and 1.5π, the mapping reverses, and dir 1 draws
                 // unflipped.
                 if (Math.Abs(body.Rotation) > (MathHelper.Pi * 0.5f) && Math.Abs(body.Rotation) < (MathHelper.Pi * 1.5f))
                 {
                     if (dir == 1)
                     {
                         Playereffect = SpriteEffects.None;
                     }
                     else
                     {
                         Playereffect = SpriteEffects.FlipHorizontally;
                     }

                 }
                 else
                 {
                     if (dir == 2)
                     {
                         Playereffect = SpriteEffects.None;
                     }
                     else
                     {
                         Playereffect = SpriteEffects.FlipHorizontally;
                     }
                 }
             }

            // The offset is 20 px toward the body's back when not jumping, and 0 while jumping or,
            // facing right, while IsRecivingDamage is set. It is rotated with the body.
            if (Playereffect == SpriteEffects.FlipHorizontally)
            {
                if (isjumping)
                {
                    this.drawoffset.X = 0;
                    this.drawoffset.Y = 0;
                }
                else
                {
                    this.drawoffset.X = 20;
                    this.drawoffset.Y = 0;
                }
                this.drawoffset = Vector2.Transform(drawoffset, Matrix.CreateRotationZ(body.Rotation));
            }
            else
            {
                if (isjumping)
                {
                    this.drawoffset.X = 0;
                    this.drawoffset.Y = 0;
                }
                else if (IsRecivingDamage == true)
                {
                    this.drawoffset.X = 0;
                    this.drawoffset.Y = 0;
                }
                else
                {
                    this.drawoffset.X = -20;
                    this.drawoffset.Y = 0;
                }
                this.drawoffset = Vector2.Transform(drawoffset, Matrix.CreateRotationZ(body.Rotation));
            }

            // While the in-game menu is open, the walk cycles stay frozen.
            if (parent.InGameMenu == true)
            {
                this.PlayerWalkAnimation.animate = false;
                this.ClothesWalkAnimation.animate = false;
            }

            // Skipped while ImunityFlasher is 50–100, which makes the sprite blink during
            // immunity.
            if (ImunityFlasher < 50)
            {

                if (!this.parent.ParashootMode)
                {
                    if (this.FireAnimation.animate == false)
                    {
                        if (!isjumping)
                        {


                            if (!this.isCrouched)
                            {
                                // The walk pose is drawn 4 px lower. The clothes layer copies the
                                // body frame and is tinted with ClothesColor.
                                PlayerWalkAnimation.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X, body.Position.Y - parent.Camera.pos.Y + 4), Color.White, 1, body.Rotation, Playereffect);
                                ClothesWalkAnimation.SetFrame(this.PlayerWalkAnimation.getframe);
                                ClothesWalkAnimation.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X, body.Position.Y - parent.Camera.pos.Y + 4), this.ClothesColor, 1, body.Rotation, Playereffect);
                            }
                            else
                            {
                                // Crouched, the crouched-fire sheet is drawn at CrouchBody's
                                // position, 10 px lower, and it stays on its current frame when
                                // not firing.
                                this.PlayerCrouchedFireAnimaiton.Draw(time, sb, new Vector2(this.CrouchBody.Position.X - parent.Camera.pos.X, this.CrouchBody.Position.Y - parent.Camera.pos.Y + 10), Color.White, 1, body.Rotation, Playereffect);

                                if (this.TrankType == 1)
                                {
                                    if (this.dir == 2)
                                    {
                                        sb.Draw(this.Trank, this.body.Position - this.parent.Camera.pos + new Vector2(6, -4), Color.White);
                                    }
                                    else if (this.dir == 1)
                                    {
                                        sb.Draw(this.Trank, this.body.Position - this.parent.Camera.pos + new Vector2(-40, -4), null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.FlipHorizontally, 0);
                                    }
                                }
                                this.ClothesCrouchedFireAnimaiton.Draw(time, sb, new Vector2(this.CrouchBody.Position.X - parent.Camera.pos.X, this.CrouchBody.Position.Y - parent.Camera.pos.Y + 10), this.ClothesColor, 1, body.Rotation, Playereffect);

                                // Frame 2 ends the one-shot crouched fire, so Fire's SetFrame(0)
                                // plays it once.
                                if (this.PlayerCrouchedFireAnimaiton.getframe == 2)
                                {
                                    this.PlayerCrouchedFireAnimaiton.animate = false;
                                    this.ClothesCrouchedFireAnimaiton.animate = false;
                                }
                            }
                        }
                        else
                        {


                            if (this.Jump_Fire.animate == true)
                            {

                                // Jump fire is shifted 10 px toward the facing side.
                                if (dir == 2)
                                {
                                    this.Jump_Fire.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X + 10, body.Position.Y - parent.Camera.pos.Y + 4) - drawoffset, Color.White, 1, new Vector2(40, 50), body.Rotation, Playereffect);
                                    this.Clothes_Jump_Fire.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X + 10, body.Position.Y - parent.Camera.pos.Y + 4) - drawoffset, this.ClothesColor, 1, new Vector2(40, 50), body.Rotation, Playereffect);
                                }
                                else
                                {
                                    Jump_Fire.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X - 10, body.Position.Y - parent.Camera.pos.Y + 4) - drawoffset, Color.White, 1, new Vector2(40, 50), body.Rotation, Playereffect);
                                    this.Clothes_Jump_Fire.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X - 10, body.Position.Y - parent.Camera.pos.Y + 4) - drawoffset, this.ClothesColor, 1, new Vector2(40, 50), body.Rotation, Playereffect);
                                }


                                if (this.Jump_Fire.getframe == 2)
                                {
                                    this.Jump_Fire.animate = false;
                                    this.Clothes_Jump_Fire.animate = false;
                                }
                            }

                            else
                            {
                                PlayerJumpAnimatoin.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X + 14, body.Position.Y - parent.Camera.pos.Y) - drawoffset, Color.White, 1, new Vector2(40, 50), body.Rotation, Playereffect);
                                this.ClothesJumpAnimation.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X + 14, body.Position.Y - parent.Camera.pos.Y) - drawoffset, this.ClothesColor, 1, new Vector2(40, 50), body.Rotation, Playereffect);
                                // The jump animation holds at frame 1 for the rest of the airtime.
                                if (PlayerJumpAnimatoin.getframe == 1)
                                {
                                    PlayerJumpAnimatoin.animate = false;
                                    this.ClothesJumpAnimation.animate = false;
                                }
                            }
                        }
                    }
                    else
                    {


                        // Standing fire is drawn 8 px left and 7 px lower, with the Trank texture
                        // and the clothes layer at matching offsets.
                        FireAnimation.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X - 8, body.Position.Y - parent.Camera.pos.Y + 7) - drawoffset, Color.White, 1, new Vector2(40, 50), body.Rotation, Playereffect);
                        if (TrankType == 1)
                        {

                            if (dir == 2)
                            {
                                sb.Draw(Trank, body.Position - parent.Camera.pos + new Vector2(20, -18), Color.White);

                            }
                            else if (dir == 1)
                            {
                                sb.Draw(Trank, body.Position - parent.Camera.pos + new Vector2(-60, -18), null, Color.White, 0f, Vector2.Zero, 1, SpriteEffects.FlipHorizontally, 0);
                            }
                        }

                        ClothesAnimation.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X - 8, body.Position.Y - parent.Camera.pos.Y + 7) - drawoffset, this.ClothesColor, 1, new Vector2(40, 50), body.Rotation, Playereffect);
                        if (FireAnimation.getframe == 2)
                        {
                            FireAnimation.animate = false;
                            this.ClothesAnimation.animate = false;
                        }
                    }
                }
                else
                {
                    // Parachute poses use origin (130,200) facing right and (80,200) otherwise.
                    // Facing right, the idle parachute is drawn only while Helth is above 0.
                    if (this.dir == 2)
                    {
                        if (this.Parachoot_Fire.animate == true)
                        {
                            this.Parachoot_Fire.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X + 14, body.Position.Y - parent.Camera.pos.Y) - drawoffset, Color.White, 1, new Vector2(130, 200), body.Rotation, Playereffect);

                            this.Clothes_Parachoot_Fire.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X + 14, body.Position.Y - parent.Camera.pos.Y) - drawoffset, this.ClothesColor, 1, new Vector2(130, 200), body.Rotation, Playereffect);

                            if (this.Parachoot_Fire.getframe == 2)
                            {
                                this.Parachoot_Fire.animate = false;
                                this.Clothes_Parachoot_Fire.animate = false;
                            }
                        }
                        else
                        {
                            if (this.Helth > 0)
                            {
                                this.Parachoot.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X + 14, body.Position.Y - parent.Camera.pos.Y) - drawoffset, Color.White, 1, new Vector2(130, 200), body.Rotation, Playereffect);

                                this.Clothes_Para.SetFrame(this.Parachoot.getframe);
                                this.Clothes_Para.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X + 14, body.Position.Y - parent.Camera.pos.Y) - drawoffset, this.ClothesColor, 1, new Vector2(130, 200), body.Rotation, Playereffect);
                            }

                        }

                    }
                    else
                    {
                        if (this.Parachoot_Fire.animate == true)
                        {
                            this.Parachoot_Fire.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X + 14, body.Position.Y - parent.Camera.pos.Y) - drawoffset, Color.White, 1, new Vector2(80, 200), body.Rotation, Playereffect);

                            this.Clothes_Parachoot_Fire.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X + 14, body.Position.Y - parent.Camera.pos.Y) - drawoffset, this.ClothesColor, 1, new Vector2(80, 200), body.Rotation, Playereffect);

                            if (this.Parachoot_Fire.getframe == 2)
                            {
                                this.Parachoot_Fire.animate = false;
                                this.Clothes_Parachoot_Fire.animate = false;
                            }
                        }
                        else
                        {
                            this.Parachoot.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X + 14, body.Position.Y - parent.Camera.pos.Y) - drawoffset, Color.White, 1, new Vector2(80, 200), body.Rotation, Playereffect);

                            this.Clothes_Para.SetFrame(this.Parachoot.getframe);
                            this.Clothes_Para.Draw(time, sb, new Vector2(body.Position.X - parent.Camera.pos.X + 14, body.Position.Y - parent.Camera.pos.Y) - drawoffset, this.ClothesColor, 1, new Vector2(80, 200), body.Rotation, Playereffect);

                        }

                    }
                }
            }

            // Bullets are drawn here with the shared bullet texture at their body position minus
            // the camera.
            for (int i = 0; i < parent.MaxBulletsFired; i++)
            {
                if (Bullets[i] != null)
                    sb.Draw(parent.TexturePack.BulletTexture, Bullets[i].body.Position - parent.Camera.pos, Color.White);
            }

            // The heart timers advance inside Draw, so the 300/600 ms blink and the 2000 ms limit
            // run on draw calls.
            if (this.HeartShow == true)
            {
                this.HeartMainTimer += (float)time.ElapsedGameTime.TotalMilliseconds;
                this.HeartTimer += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (this.HeartMainTimer > 2000)
                {
                    this.HeartShow = false;
                    this.HeartMainTimer = 0;
                }
                if (this.HeartTimer > 300)
                {
                    sb.Draw(this.parent.TexturePack.PowerUpTextures[3], this.body.Position - this.parent.Camera.pos - new Vector2(14, 75), Color.White);
                    if (this.HeartTimer > 600)
                        this.HeartTimer = 0;
                }
            }
            // The invisibility icon goes through parent.guiBatch rather than sb, at half alpha,
            // and only when parent.GameMode is true.
            if (this.Have_Invisiblity_Power && parent.GameMode == true)
            {
                parent.guiBatch.Draw(this.parent.TexturePack.PowerUpTextures[2], this.body.Position - this.parent.Camera.pos - new Vector2(14, 75), new Color(255, 255, 255, 128));

            }
        }
        #endregion

        /// <summary>
        /// Clears the crouch, jump and move flags, sets the camera to zero and restarts the walk
        /// cycles in step with each other. Physics bodies and Helth are left unchanged.
        /// </summary>
        public void Reset()
        {
            isCrouched = false;
            isjumping = false;
            IsMoveing = false;
            parent.Camera.pos = Vector2.Zero;
            PlayerWalkAnimation.animate = true;
            ClothesWalkAnimation.animate = true;
            PlayerWalkAnimation.SetFrame(ClothesWalkAnimation.getframe);




        }

        #region Collisions
        /// <summary>
        /// Farseer contact callback for both player geoms. Returning false skips the physical
        /// response, which power-ups get; every other contact returns true.
        /// </summary>
        public bool PlayerColEvent(FarseerGames.FarseerPhysics.Collisions.Geom geom1, FarseerGames.FarseerPhysics.Collisions.Geom geom2, FarseerGames.FarseerPhysics.Collisions.ContactList list)
        {

            // Body rotation plus π/2; a contact normal within π/2 − 0.2 rad (about 78.5°) of it
            // counts as ground.
            playerangle = this.body.Rotation + (MathHelper.Pi *0.5f);
            Vector2 normal = list[0].Normal;
            float angle = (float)Math.Atan2(normal.Y, normal.X);
            Vector2 vel = Vector2.Zero;
            if (angle < 0)
            {
                // Projects geom1's velocity onto the normal's cosine and sine.
                vel = new Vector2((float)(Math.Cos(angle) * geom1.Body.LinearVelocity.X), (float)(Math.Sin(2 * MathHelper.Pi + angle) * geom1.Body.LinearVelocity.Y));
            }
            else
            {
                vel = new Vector2((float)(Math.Cos(angle) * geom1.Body.LinearVelocity.X), (float)(Math.Sin(2 * MathHelper.Pi - angle) * -geom1.Body.LinearVelocity.Y));
            }

            // Components under 0.1, negatives included, are zeroed, so only positive components
            // count as impact speed.
            if (vel.X < 0.1f)
                vel.X = 0;

            if (vel.Y < 0.1f)
                vel.Y = 0;

            if (vel.Length() > damage)
            {
                damage = vel.Length();
            }



            if (geom2.Tag != null)
            {
                #region PowerUp
                // A power-up contact ends here, so it never grounds the player or changes
                // ResetMovment.
                if (geom2.Tag.ToString() == "powerup")
                {
                    return false;
                }
                #endregion

                #region Spikes etc
                else if (geom2.Tag.ToString() == "enimey" || geom2.Tag.ToString() == "spickes")
                {
                    // An unimmune spike or enemy contact takes 1 Helth directly, with no
                    // difficulty scaling. Immunity then lasts 1000 ms at Difficulty 2 and 1500 ms
                    // otherwise.
                    if (this.ImunityTimer <= 0)
                    {
                        Helth -= 1;

                        if (this.parent.Difficulty == 2)
                        {
                            ImunityTimer = 1000;
                        }
                        else
                        {
                            ImunityTimer = 1500;
                        }
                        if (Idnumber == 0)
                            parent.ProfileOne.SetSRumble(.6f, 400);
                        else if (Idnumber == 1)
                            parent.ProfileTwo.SetSRumble(.6f, 400);
                        else if (Idnumber == 2)
                            parent.ProfileThree.SetSRumble(.6f, 400);
                        else if (Idnumber == 3)
                            parent.ProfileFour.SetSRumble(.6f, 400);

                    }

                }
                #endregion
            }

            // The second test covers the case where the normal's angle sits a full 2π below
            // playerangle.
            if (Math.Abs(playerangle - angle) < MathHelper.Pi * 0.5f - 0.2f || Math.Abs(playerangle - angle - MathHelper.Pi * 2.0f) < MathHelper.Pi * 0.5f - 0.2f)
            {
                Normal_conatact = body.Rotation + angle + MathHelper.Pi;
                playerangle = body.Rotation + angle + MathHelper.Pi;
                PlayerGroundAngle = angle;


                // Ground contact refreshes the 200 ms ground window, and it ends the jump state
                // unless the 100 ms jump window is still open.
                Ground = true;
                Groundtimer = 0;
                if (HasJumped == false)
                    isjumping = false;

                // Landings faster than 40 play a quiet sound (one fifth of the usual effect
                // volume), at most once per 100 ms.
                if (vel.Length() > 40)
                {
                    if (Time_Since_Last_Player_Col + 100 < parent.GloableTimeSpan.TotalGameTime.TotalMilliseconds)
                    {
                        this.parent.Soundsystem.EffectSystem.Land.Play(parent.Soundsystem.EffectSystem.EffectVolume / 10 * 0.2f, -1f, 0f);
                        Time_Since_Last_Player_Col = parent.GloableTimeSpan.TotalGameTime.TotalMilliseconds;

                    }
                }
            }
            else
            {
                // A non-ground contact after more than 30 ms of moving makes the next Update
                // restart the acceleration ramp.
                if (movingtime > 30)
                    ResetMovment = true;
            }

            return true;
        }

        #endregion


    }
}
