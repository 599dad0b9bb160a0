/*
 * Power-up pickups that sit in the physics world as small circles and apply an effect to a living
 * player that touches them. The constructor picks the texture by id and builds the body and
 * geometry. OnCol runs on collisions, applies the effect for the id and sets KillThis. Remove
 * takes the body and geometry out of the simulator, and Draw renders the sprite at the body's
 * screen position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using System;
using System.Collections.Generic;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
namespace ValmeRa
{
    public class PowerUpClass
    {
        Texture2D sprite;
        Vector2 size;
        Vector2 center;
        public Body body;
        Geom Col;
        Game1 Parent;
        /// <summary>
        /// type is the power-up id passed to the constructor. P_Index holds the player index found
        /// in OnCol, with 100 meaning no living player.
        /// </summary>
        byte type; byte P_Index;
        public bool KillThis;
        public PowerUpClass(Game1 theparent, Vector2 pos, byte id)
        {
            Parent = theparent;
            type = id;
            sprite = Parent.TexturePack.PowerUpTextures[id];
            CreateCircleObj(ref pos);
        }
        public void Remove()
        {
            Parent.physicsSimulator.Remove(body);
            Parent.physicsSimulator.Remove(Col);
        }
        public void CreateCircleObj(ref Vector2 pos)
        {
            size = new Vector2(sprite.Width, sprite.Height);
            center = size / 2.0f;
            // The circle's radius is half the sprite width and its mass is 1, and the geometry
            // uses 16 edges. Category 10 collides with every category except 7 and 9.
            body = BodyFactory.Instance.CreateCircleBody(Parent.physicsSimulator, sprite.Width / 2, 1.0f);
            Col = GeomFactory.Instance.CreateCircleGeom(Parent.physicsSimulator, body, sprite.Width / 2, 16);
            body.Tag = "powerup";
            body.Position = pos;
            Col.OnCollision += new CollisionEventHandler(OnCol);
            Col.FrictionCoefficient = 0.2f;
            body.RotationalDragCoefficient = 0.1f;
            Col.CollisionCategories = CollisionCategory.Cat10;
            Col.CollidesWith = CollisionCategory.All & ~CollisionCategory.Cat7 & ~CollisionCategory.Cat9;
        }
        /// <summary>
        /// Returning false skips the physics response for this contact, so a collected power-up
        /// does not push the player; every other contact returns true. A player counts only if its
        /// tag matches and its Helth is above 0, and a later matching tag overrides an earlier one.
        /// </summary>
        public bool OnCol(Geom geom1, Geom geom2, ContactList list)
        {
            if(geom2.Tag != null)
            {
                P_Index = 100;
                if(geom2.Tag.ToString() == "player0" && Parent.Players[0].Helth > 0)
                {
                    P_Index = 0;
                }
                if(geom2.Tag.ToString() == "player1" && Parent.Players[1].Helth > 0)
                {
                    P_Index = 1;
                }
                if(geom2.Tag.ToString() == "player2" && Parent.Players[2].Helth > 0)
                {
                    P_Index = 2;
                }
                if(geom2.Tag.ToString() == "player3" && Parent.Players[3].Helth > 0)
                {
                    P_Index = 3;
                }

                if(P_Index != 100)
                {
                    if(type == 0)
                    {
                        // Type 0 adds (Difficulty + 2)³ to PlayerScores[0], so Difficulty 1 gives
                        // 27. The coin animation takes the first of 10 slots whose position is
                        // zero, starting at the screen position and heading toward screen point
                        // (1000, 200). When all 10 slots are busy, no animation starts.
                        Parent.PlayerScores[0] += (int)Math.Pow(Parent.Difficulty + 2, 3);
                        Parent.Soundsystem.EffectSystem.PickUpCoin.Play(Parent.Soundsystem.EffectSystem.EffectVolume / 10.0f, 0, 0);
                        for(int p = 0; p < 10; p++)
                        {
                            if(Parent.Coin_Ani_Pos[p] == Vector2.Zero)
                            {
                                Parent.Coin_Ani_Pos[p] = body.Position - Parent.Camera.pos;
                                Parent.Coin_Ani_Vel[p] = new Vector2(1000, 200) - Parent.Coin_Ani_Pos[p];
                                Parent.Coin_Ani_Vel[p].Normalize();
                                break;
                            }
                        }
                    }
                    if(type == 1)
                    {
                        // Type 1 raises MaxHelth by one up to 6 and heals one point. In
                        // single-player the effect appears at x = 70 + MaxHelth × 50 and y = 120,
                        // so MaxHelth 4 gives (270, 120).
                        if(Parent.Players[P_Index].MaxHelth < 6)
                        {
                            Parent.Players[P_Index].MaxHelth++;
                        }
                        if(Parent.Players[P_Index].Helth < Parent.Players[P_Index].MaxHelth)
                        {
                            Parent.Players[P_Index].Helth++;
                        }
                        if(Parent.NumberOfPlayers == 1)
                        {
                            Parent.GetLifeEmitter.Trigger(new Vector2(70f + Parent.Players[0].MaxHelth * 50f, 120f));
                        }
                    }
                    if(type == 2)
                    {
                        // Type 2 grants invisibility once. In trial mode the first grant also
                        // starts the invi tutorial dialog and clears ExsplaneInvistiblity, so the
                        // dialog does not repeat.
                        if(!Parent.Players[P_Index].Have_Invisiblity_Power)
                        {
                            Parent.Players[P_Index].Have_Invisiblity_Power = true;
                            if(Guide.IsTrialMode && Parent.ExsplaneInvistiblity)
                            {
                                Parent.Dialog.StartDiscussions("tutorial", "invi");
                                Parent.ExsplaneInvistiblity = false;
                            }
                        }
                    }
                    if(type == 3)
                    {
                        // Type 3 heals one point only when Helth is below MaxHelth, and shows the
                        // effect 10 pixels right of the player on screen.
                        if(Parent.Players[P_Index].Helth < Parent.Players[P_Index].MaxHelth)
                        {
                            Parent.Players[P_Index].Helth++;
                            Parent.GetLifeEmitter.Trigger(Parent.Players[P_Index].body.Position - Parent.Camera.pos + new Vector2(10, 0));
                        }
                    }
                    // The body is disabled at once but stays in the simulator until Remove is
                    // called.
                    KillThis = true;
                    body.Enabled = false;
                    return false;
                }
                else
                    return true;
            }
            else
                return true;
        }
        public void Draw(ref SpriteBatch sb)
        {
            // Drawn rotated about the sprite's centre, at the body position minus the camera
            // position.
            sb.Draw(sprite, body.Position - Parent.Camera.pos, null, Color.White, body.Rotation, center, 1, SpriteEffects.None, 0);
        }

    }
}
