/*
 * Spawns enemies from a fixed point on a timer, up to a finite count, or escalates when that count
 * is 30 or more. The emitter is a static physics rectangle created in the constructor. Update runs
 * an idle phase (TimeSinceLastRelease grows) and then a releasing phase (ReleasingTimer grows and
 * particles fire). After 500 ms of releasing, and while fewer than 20 enemies are active, it
 * spawns through the parent game. Reset restores the base count and activation, either when called
 * directly or when ResetEmitter is set. Draw reads the DrawRect height that Update computes to
 * show a bottom-up fill bar.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;

namespace ValmeRa
{
    public class Enimy_Emitter
    {
        public bool Selected;
        public bool Activated = true;
        public bool BaseActiavated = true;
        public Vector2 center;
        Vector2 size;
        Game1 parent;
        public Body body;
        public Geom Col;
        public Texture2D Sprite;
        Texture2D BarSprite;
        float TimeSinceLastRelease;
        float TimeSinceLastEscalation;
        public byte EnemyType;
        float ReleasingTimer;
        bool IsReleasing;
        public bool ResetEmitter;
        /// <summary>
        /// A value of 30 or more puts Update into escalation mode instead of counting down, and
        /// Draw then hides the number.
        /// </summary>
        public byte Amount_Remaing = 3;
        public byte Base_Amout_Remaing = 3;
        /// <summary>
        /// Milliseconds of idle time before the releasing phase starts; escalation lowers it by 30
        /// each time.
        /// </summary>
        public float TimeRequiredToRelease = 2000f;
        /// <summary>
        /// Source rectangle for the fill bar; Update recomputes its height every frame.
        /// </summary>
        Rectangle DrawRect;

        public Enimy_Emitter(Game1 theparent, Vector2 pos)
        {
            parent = theparent;
            Sprite = parent.Content.Load<Texture2D>("imgs\\enemys\\EnimyEmitter");
            BarSprite = parent.Content.Load<Texture2D>("imgs\\enemys\\EnimyEmitterFull");
            CreateRectangleObj(pos, Sprite);
            body.Tag = "enimeyemitter";
            Col.Tag = "enimeyemitter";

        }

        public void CreateRectangleObj(Vector2 Pos, Texture2D sprite)
        {
            size = new Vector2(sprite.Width, sprite.Height);
            // Half the sprite size in local pixels, used as the draw origin, not a world position.
            center = size / 2f;
            body = FarseerGames.FarseerPhysics.Factories.BodyFactory.Instance.CreateRectangleBody(this.parent.physicsSimulator, sprite.Width, sprite.Height, 10f);
            Col = FarseerGames.FarseerPhysics.Factories.GeomFactory.Instance.CreateRectangleGeom(parent.physicsSimulator, body, sprite.Width, sprite.Height, 0);
            body.Position = Pos;
            body.Enabled = true;
            // Static so the emitter never moves; its geometry in Cat1 collides only with Cat7.
            body.IsStatic = true;
            body.Rotation = 0f;
            Col.FrictionCoefficient = 0.2f;
            body.RotationalDragCoefficient = 1f;
            Col.CollisionCategories = CollisionCategory.Cat1;
            Col.CollidesWith = CollisionCategory.Cat7;
            DrawRect = new Rectangle(0,0,sprite.Width,sprite.Height);

        }

        public void Relese_Enemy()
        {
            // Either branch spawns at the same point, 50 units above the emitter's position.
            if (parent.Players[0].body.Position.X < body.Position.X)
            {
                parent.AddEnimey(EnemyType, body.Position + new Vector2(0, -50));
            }
            else
            {
                parent.AddEnimey(EnemyType, body.Position + new Vector2(0, -50));
            }
        }

        public void Remove()
        {
            this.parent.physicsSimulator.Remove(body);
            this.parent.physicsSimulator.Remove(Col);
              
        }

        public void Update(ref GameTime time)
        {
            
            if (Activated)
            {
                TimeSinceLastEscalation += (float)time.ElapsedGameTime.TotalMilliseconds;
                // Release timers advance only while enemies remain, but the escalation timer
                // advances regardless.
                if (Amount_Remaing > 0)
                {
                    if (!IsReleasing)
                    {
                        TimeSinceLastRelease += (float)time.ElapsedGameTime.TotalMilliseconds;
                    }
                    else
                    {
                        
                        ReleasingTimer += (float)time.ElapsedGameTime.TotalMilliseconds;
                        parent.EnemiyParicalEmitter.Trigger(body.Position);

                    }
                }
                if (ResetEmitter)
                {
                    Reset();
                }
                if (TimeSinceLastRelease > TimeRequiredToRelease)
                {
                    IsReleasing = true;
                }

                // With 20 or more active enemies the emitter stays in the releasing phase, firing
                // particles each frame, until the count drops.
                if (IsReleasing && ReleasingTimer > 500 && parent.Active_Enemiy_Count < 20)
                {
                    IsReleasing = false;
                    TimeSinceLastRelease = 0;
                    ReleasingTimer = 0;
                    Relese_Enemy();
                    // Counting down from 1 to 0 stops the timers above, so no further releases
                    // occur until Reset.
                    if (Amount_Remaing  < 30)
                        this.Amount_Remaing--;
                    else
                    {

                        if (TimeSinceLastEscalation > 10000)
                        {
                            TimeSinceLastEscalation = 0;
                            if (!parent.ParashootMode)
                            {
                                EnemyType++;
                                // On level 2, type 2 is skipped, and types wrap after 10 back to
                                // 0, so EnemyType stays a valid index from 0 to 10 for
                                // EmitterTextures.
                                if (parent.Menus.CurrentLevel == 2 && EnemyType == 2)
                                {
                                    EnemyType++;
                                }
                                if (EnemyType > 10)
                                {
                                    EnemyType = 0;
                                }
                            }

                            // Starting at 2000, 63 escalations reach 110, the next gives 80, and
                            // the one after clamps back to 100.
                            if (TimeRequiredToRelease > 100)
                            {
                                this.TimeRequiredToRelease -= 30;
                            }
                            else
                                TimeRequiredToRelease = 100;
                        }

                    }


                }
                // Fill fraction of the idle phase scaled to the sprite height; for example, 1000
                // of 2000 ms on a 64-pixel sprite gives 32.
                this.DrawRect.Height = (int)((this.TimeSinceLastRelease / this.TimeRequiredToRelease) * this.Sprite.Height);
                
            }
        }

        public void Reset()
        {
            this.Amount_Remaing = this.Base_Amout_Remaing;
            this.Activated = this.BaseActiavated;
            this.ResetEmitter = false;
            TimeSinceLastRelease = 0;
            ReleasingTimer = 0;
            IsReleasing = false;
        }

        public void Draw(ref SpriteBatch sb)
        {

            sb.Draw(parent.TexturePack.EmitterTextures[EnemyType], body.Position - parent.Camera.pos, null, Color.White, 0f, center, 1f, SpriteEffects.None, 0);
            if (Amount_Remaing > 0)
            {
                // Shifting down by the unfilled height, with the same origin as the base sprite,
                // makes the bar grow from the bottom.
                sb.Draw(BarSprite, body.Position - parent.Camera.pos + new Vector2(0,Sprite.Height- DrawRect.Height), DrawRect, Color.LightGreen, 0f, center, 1f, SpriteEffects.None, 0f);
                if (this.Amount_Remaing < 30)
                    sb.DrawString(parent.FontPack.DebugFontLarge, this.Amount_Remaing.ToString(), (body.Position - parent.Camera.pos) - new Vector2(15, 30), Color.Black);
            }
        }

    }

}
