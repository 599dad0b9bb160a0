/*
 * Draws the level editor pause menu and the in-game scene for the partial Game1 class, and moves
 * some per-frame state forward while drawing. GameDraw expects both gameBatch and guiBatch to be
 * begun when it is called. It draws the sky and the rear parallax backdrops, then ends gameBatch
 * so the enemy particle emitter can render with MovementMatrix. It then restarts gameBatch in
 * immediate mode with ScalingMatrix and draws switches, turrets, enemies, objects, power-ups,
 * players and front backdrops. Next it redraws one full-screen texture through NightShader, using
 * the player and fire positions as lights, and after that draws the HUD on a plain guiBatch.
 * Before returning it begins gameBatch again, leaving it in the same begun state it had on entry.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;




using ProjectMercury.Renderers;
using ProjectMercury.Emitters;
using ProjectMercury;


namespace ValmeRa
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Draws three black bars made from the TaskBar texture, a title and six options indexed 0
        /// to 5 by InGameMenuOpt, and then the optional tutorial page over all of them. It only
        /// draws and changes no state.
        /// </summary>
        public void LevelEditorMenuDraw()
        {
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(0, 0, 1280, 110), Color.Black);
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(0, 150, 1280, 450), Color.Black);
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(0, 650, 1280, 150), Color.Black);

            guiBatch.DrawString(FontPack.DebugFontExtraLarge, "Level Editor", new Vector2(150, 50), Color.White);

            // The selected option is drawn White and every other option Yellow. Options sit 50
            // pixels apart, starting at y 250.
            if (InGameMenuOpt == 0)
            {
                guiBatch.DrawString(FontPack.DebugFontLarge, "Resume", new Vector2(400, 250), Color.White);
            }
            else
            {
                guiBatch.DrawString(FontPack.DebugFontLarge, "Resume", new Vector2(400, 250), Color.Yellow);
            }

            if (InGameMenuOpt == 1)
            {
                guiBatch.DrawString(FontPack.DebugFontLarge, "Clear Level", new Vector2(400, 300), Color.White);
            }
            else
            {
                guiBatch.DrawString(FontPack.DebugFontLarge, "Clear Level", new Vector2(400, 300), Color.Yellow);
            }

            // When GotDevice is 1, Save and Load are greyed out. This test comes before the
            // selection test, so a selected Save or Load still shows Gray.
            if (DeviceHander.GotDevice == 1)
            {
                guiBatch.DrawString(FontPack.DebugFontLarge, "Save Level", new Vector2(400, 350), Color.Gray);
            }
            else if (InGameMenuOpt == 2)
            {
                guiBatch.DrawString(FontPack.DebugFontLarge, "Save Level", new Vector2(400, 350), Color.White);
            }
            else
            {
                guiBatch.DrawString(FontPack.DebugFontLarge, "Save Level", new Vector2(400, 350), Color.Yellow);
            }

            if (DeviceHander.GotDevice == 1)
            {
                guiBatch.DrawString(FontPack.DebugFontLarge, "Load Level", new Vector2(400, 400), Color.Gray);
            }
            else if (InGameMenuOpt == 3)
            {
                guiBatch.DrawString(FontPack.DebugFontLarge, "Load Level", new Vector2(400, 400), Color.White);
            }
            else
            {
                guiBatch.DrawString(FontPack.DebugFontLarge, "Load Level", new Vector2(400, 400), Color.Yellow);
            }

            if (InGameMenuOpt == 4)
            {
                guiBatch.DrawString(FontPack.DebugFontLarge, "Tutorial", new Vector2(400, 450), Color.White);
            }
            else
            {
                guiBatch.DrawString(FontPack.DebugFontLarge, "Tutorial", new Vector2(400, 450), Color.Yellow);
            }

            if (InGameMenuOpt == 5)
            {
                guiBatch.DrawString(FontPack.DebugFontLarge, "Main Menu", new Vector2(400, 500), Color.White);
            }
            else
            {
                guiBatch.DrawString(FontPack.DebugFontLarge, "Main Menu", new Vector2(400, 500), Color.Yellow);
            }


            // The tutorial page is drawn last at the origin, so it covers the menu.
            // Current_Level_Editor_Help must be a valid index into LevelEditorTutorials.
            if (Showing_Level_Editor_Help)
            {
                guiBatch.Draw(TexturePack.LevelEditorTutorials[Current_Level_Editor_Help], Vector2.Zero, Color.White);
            }
        }


        /// <summary>
        /// Renders one frame of play across both sprite batches and the night shader. It also
        /// updates SunPos, the coin animation slots, the airlift countdown and the heart blink
        /// timer, so calling it more than once per frame would advance these twice.
        /// </summary>
        public void GameDraw(ref GameTime time)
        {
            // NightPer is used as the sky's alpha, so the night sky fades in as NightPer rises. It
            // is later divided by 255 for the shader, which implies a 0 to 255 range.
            gameBatch.Draw(NightSky, Vector2.Zero, new Color(255, 255, 255, (int)(byte)NightPer));

            // Rain shows clouds instead of the sun. On levels above 15 the sun is drawn at half
            // alpha (128).
            if(israining) gameBatch.Draw(Clounds, Vector2.Zero, Color.White);
            else if(Menus.CurrentLevel > 15) gameBatch.Draw(Sun, SunPos, new Color(255, 255, 255, 128));
            else gameBatch.Draw(Sun, SunPos, Color.White);

            // SunPos is changed after the sun has been drawn, so the new value shows next frame.
            // For example, NightPer 100 gives Y = 310.
            SunPos.Y = 10 + (NightPer * 3);

           
            // Rotates the camera toward player 0's RotateAngle. The first argument is zero
            // radians.
            Camera.RotateTo(MathHelper.ToRadians(0), Players[0].RotateAngle);

            // World point 640,400 to the right of and below the camera origin. Switches and
            // objects are culled by their distance from this point, not from any real player body.
            Vector2 Players_pos = Camera.pos + new Vector2(640, 400);

            // Day_Night picks the sun's X. In phase 5 it sweeps with NightPer (NightPer 50 gives
            // 650). In phase 8 it runs backward (NightPer 50 gives 50). Phases 1 to 4 use fixed
            // values, and any other phase leaves X unchanged.
            if (Day_Night == 5) SunPos.X = 500 + (NightPer * 3);

            if (Day_Night == 8) SunPos.X = -NightPer+100;
            if (Day_Night == 1) SunPos.X = 200;
            if (Day_Night == 2) SunPos.X = 250;
            if (Day_Night == 3) SunPos.X = 300;
            if (Day_Night == 4) SunPos.X = 450;

            // Parallax factor per axis, reused for every backdrop.
            Vector2 Layer = Vector2.Zero;

            #region Background Drawing

            int i;
            // First pass: backdrops with Layer at or below 1 are drawn behind everything. Each is
            // offset by the camera times its layer, so layer 0 stays fixed on screen and layer 1
            // moves with the world. For example, Layer 0.5 with camera X 400 shifts it 200 left.
            for (i = 0; i < BackdropPointer; i++)
            {
                if (GameBackDrops[i] != null)
                {

                    // Backdrop image 40 is drawn with its origin at its centre and its position
                    // shifted by half its size. With rotation 0 and scale 1, it lands where a
                    // top-left draw would.
                    if (GameBackDrops[i].imgid != 40)
                    {
                        if (GameBackDrops[i].Layer <= 1)
                        {
                            Layer.X = GameBackDrops[i].Layer;
                            Layer.Y = GameBackDrops[i].Layer;

                            // LockYAxis sets the horizontal factor to 1 and LockXAxis sets the
                            // vertical factor to 1, so the backdrop scrolls fully with the camera
                            // on that axis.
                            if (GameBackDrops[i].LockYAxis == true) Layer.X = 1.0f;
                            if (GameBackDrops[i].LockXAxis == true) Layer.Y = 1.0f;

                            gameBatch.Draw(TexturePack.BackDropTextures[GameBackDrops[i].imgid], GameBackDrops[i].Pos - (Camera.pos * Layer), Color.White);
                        }
                    }
                    else if (GameBackDrops[i].Layer <= 1)
                    {
                        Layer.X = GameBackDrops[i].Layer;
                        Layer.Y = GameBackDrops[i].Layer;

                        if (GameBackDrops[i].LockYAxis == true) Layer.X = 1.0f;
                        if (GameBackDrops[i].LockXAxis == true) Layer.Y = 1.0f;

                        gameBatch.Draw(TexturePack.BackDropTextures[GameBackDrops[i].imgid], GameBackDrops[i].Pos - (Camera.pos * Layer) + new Vector2(TexturePack.BackDropTextures[GameBackDrops[i].imgid].Width / 2, TexturePack.BackDropTextures[GameBackDrops[i].imgid].Height / 2),
                           null,Color.White,0.0f, new Vector2(TexturePack.BackDropTextures[GameBackDrops[i].imgid].Width/2, TexturePack.BackDropTextures[GameBackDrops[i].imgid].Height/2),1.0f,SpriteEffects.None,0.0f);
                    }

                }
            }
            #endregion 

            #region Particles

            int j;
            // Enemy emitters draw themselves into gameBatch. Null slots below EnimeyEmitterPointer
            // are skipped.
            for (j = 0; j < EnimeyEmitterPointer; j++)
            {
                if (GameEnimeyEmitters[j] != null)
                {
                    GameEnimeyEmitters[j].Draw(ref gameBatch);
                }
            }

            #endregion 

            // The batch must end here so the particle renderer can draw with its own
            // MovementMatrix. The batch is reopened right after it.
            gameBatch.End();
            SpriteBatchRender.RenderEmitter(EnemiyParicalEmitter, ref MovementMatrix);



            // Immediate sorting with NonPremultiplied blending is used for every world sprite
            // drawn from here on, and later ones cover earlier ones.
            gameBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, null, null, null, ScalingMatrix);
            #region Switches

            int k;
            for (k = 0; k < SwitchPointer; k++)
            {
                // Switches are drawn only when they are within 700 of Players_pos on both axes, a
                // square test rather than a circle.
                if (GameSwitchs[k] != null && MathHelper.Distance(Players_pos.X, GameSwitchs[k].body.Position.X) < 700 && MathHelper.Distance(Players_pos.Y, GameSwitchs[k].body.Position.Y) < 700 )
                {
                    // Activated chooses the on or off texture. Both are drawn at the body's
                    // rotation about the switch's centre.
                    if (GameSwitchs[k].Activated == true)
                    {
                        gameBatch.Draw(SwitchTextureOn, GameSwitchs[k].body.Position - Camera.pos, null, Color.White,
                        GameSwitchs[k].body.Rotation, GameSwitchs[k].center, 1.0f, SpriteEffects.None, 1.0f);
                    }
                    else
                    {
                        gameBatch.Draw(SwitchTexture, GameSwitchs[k].body.Position - Camera.pos, null, Color.White,
                        GameSwitchs[k].body.Rotation, GameSwitchs[k].center, 1.0f, SpriteEffects.None, 1.0f);
                    }
                }
            }
            #endregion


            #region Turrets stuff
            for (k = 0; k < TurretPointer; k++)
            {
                if (GameTurrets[k] != null)
                {
                    // Each turret has 10 bullet slots. A bullet older than 160 fades with alpha
                    // 400 minus Lifetime, so Lifetime 300 gives alpha 100. A bullet at 160 or less
                    // is fully opaque, which makes the alpha step from 255 to about 240 at the
                    // threshold.
                    for (byte j2 = 0; j2 < 10; j2++)
                    {
                        if (GameTurrets[k].Bullets[j2] != null)
                        {
                            if (GameTurrets[k].Bullets[j2].Lifetime > 160.0f)
                            {
                                gameBatch.Draw(TexturePack.ArrowTexture, GameTurrets[k].Bullets[j2].body.Position - Camera.pos, null,
                                    new Color(255, 255, 255, (int)(byte)(400.0f - GameTurrets[k].Bullets[j2].Lifetime)),
                                    GameTurrets[k].Bullets[j2].body.Rotation, new Vector2(1, 1), 1.0f, SpriteEffects.None, 0.0f);
                            }
                            else
                            {
                                gameBatch.Draw(TexturePack.ArrowTexture, GameTurrets[k].Bullets[j2].body.Position - Camera.pos, null,
                                    new Color(255, 255, 255, 255),
                                    GameTurrets[k].Bullets[j2].body.Rotation, new Vector2(1, 1), 1.0f, SpriteEffects.None, 0.0f);
                            }
                        }
                    }

                    // Gun rotations below pi/2, including negative ones, draw unflipped. Pi/2 and
                    // above flip vertically, so the sprite is not upside down when it aims the
                    // other way.
                    if (GameTurrets[k].TurretGunBody.Rotation < MathHelper.PiOver2)
                    {
                        TexturePack.TurretGun.Draw(time, gameBatch, GameTurrets[k].TurretGunBody.Position - Camera.pos, Color.White,
                            1.0f, GameTurrets[k].TurretGunBody.Rotation, SpriteEffects.None);
                    }
                    else
                    {
                        TexturePack.TurretGun.Draw(time, gameBatch, GameTurrets[k].TurretGunBody.Position - Camera.pos, Color.White,
                            1.0f, GameTurrets[k].TurretGunBody.Rotation, SpriteEffects.FlipVertically);
                    }
                }
            }

#endregion
            #region Enimeys
            // Enemies draw themselves, getting the game time for their animation.
            for (k = 0; k < Enimeypointer; k++)
            {
                if (GameEnimeys[k] != null)
                {
                    GameEnimeys[k].Draw(ref gameBatch,ref time);
                }
            }
            #endregion

            #region Game Objects
            for (k = 0; k < ObjectPointer; k++)
            {
                if (GameObjects[k] != null)
                {
                    // Objects are drawn only when their body is enabled and within 1000 of
                    // Players_pos on both axes. The destination rectangle gives their size, and
                    // the centre is the rotation origin.
                    if (GameObjects[k].body.Enabled && MathHelper.Distance(Players_pos.X, GameObjects[k].body.Position.X) < 1000 && MathHelper.Distance(Players_pos.Y, GameObjects[k].body.Position.Y) < 1000)
                    {
                        gameBatch.Draw(TexturePack.Textures[GameObjects[k].imgid], new Rectangle((int)(GameObjects[k].body.Position.X - Camera.pos.X), (int)(GameObjects[k].body.Position.Y - Camera.pos.Y), (int)GameObjects[k].size.X, (int)GameObjects[k].size.Y),
                           null, Color.White, GameObjects[k].body.Rotation, GameObjects[k].center, SpriteEffects.None, 0.0f);

                        
                        // Only non-static bodies get crack overlays, chosen by HitPoints. 2 draws
                        // crack 2. 1 draws crack 1. 0 draws crack 1 and then crack 0 on top,
                        // because it passes both later tests. Above 2 draws nothing.
                        if(GameObjects[k].body.IsStatic == false)
                        {
                            if(GameObjects[k].HitPoints == 2)
                            {
                                gameBatch.Draw(TexturePack.CrackTextures[2], new Rectangle((int)(GameObjects[k].body.Position.X - Camera.pos.X), (int)(GameObjects[k].body.Position.Y - Camera.pos.Y), (int)GameObjects[k].size.X, (int)GameObjects[k].size.Y),
                               null, Color.White, GameObjects[k].body.Rotation, GameObjects[k].center, SpriteEffects.None, 0.0f);
                                
                            }

                            if(GameObjects[k].HitPoints <= 1)
                            {
                                gameBatch.Draw(TexturePack.CrackTextures[1], new Rectangle((int)(GameObjects[k].body.Position.X - Camera.pos.X), (int)(GameObjects[k].body.Position.Y - Camera.pos.Y), (int)GameObjects[k].size.X, (int)GameObjects[k].size.Y),
                                   null, Color.White, GameObjects[k].body.Rotation, GameObjects[k].center, SpriteEffects.None, 0.0f);
                            }

                             if(GameObjects[k].HitPoints == 0)
                            {
                                gameBatch.Draw(TexturePack.CrackTextures[0], new Rectangle((int)(GameObjects[k].body.Position.X - Camera.pos.X), (int)(GameObjects[k].body.Position.Y - Camera.pos.Y), (int)GameObjects[k].size.X, (int)GameObjects[k].size.Y),
                                   null, Color.White, GameObjects[k].body.Rotation, GameObjects[k].center, SpriteEffects.None, 0.0f);

                            }
                        }
                    }
                }
            }
            #endregion

            #region Check Points
            // Each unactivated type-0 region triggers CheckPointEmitter 50,50 inside its
            // rectangle's top-left corner, on every frame. Only the trigger happens here.
            for (k = 0; k < RegionPointer; k++)
            {
                if (GameRegions[k] != null)
                {
                    if (GameRegions[k].Type == 0 && GameRegions[k].Activated == false)
                    {
                        CheckPointEmitter.Trigger(new Vector2(GameRegions[k].Rect.X, GameRegions[k].Rect.Y) + new Vector2(50, 50));
                    }
                }
            }
            #endregion 

            #region Power Ups
            for (k = 0; k < PowerUpPointer; k++)
            {
                if (PowerUps[k] != null)
                {
                    PowerUps[k].Draw(ref gameBatch);
                }
            }
            #endregion

            #region Players
            // Players are hidden while a message box is showing or during the parachute drop.
            if(!MessageBoxHander.Is_Showing_Msg && Game_Parashoot_In == false)
            {
                for (byte j2 = 0; j2 < NumberOfPlayers; j2++)
                {
                    if (Players[j2] != null)
                    {
                        Players[j2].Draw(ref gameBatch, ref time);
                    }
                }
            }

            #endregion


            #region Top Layer Background

            // Second pass: backdrops with Layer above 1, and images 29 to 34 at any layer, are
            // drawn over the players. Images 29 to 34 with Layer at or below 1 therefore appear in
            // both passes.
            for (k = 0; k < BackdropPointer; k++)
            {
                if (GameBackDrops[k] != null)
                {
                    if (GameBackDrops[k].Layer > 1 || (GameBackDrops[k].imgid >= 29 && GameBackDrops[k].imgid < 35))
                    {
                        Layer.X = GameBackDrops[k].Layer;
                        Layer.Y = GameBackDrops[k].Layer;

                        if (GameBackDrops[k].LockYAxis == true) Layer.X = 1.0f;
                        if (GameBackDrops[k].LockXAxis == true) Layer.Y = 1.0f;

                        // Unlike the first pass, the layer here scales the whole camera-relative
                        // position. Layer 2 with Pos X 500 and camera X 300 gives screen X 400.
                        gameBatch.Draw(TexturePack.BackDropTextures[GameBackDrops[k].imgid],
                            (GameBackDrops[k].Pos - Camera.pos) * Layer
                                   , Color.White);
                    }
                }
            }
            #endregion


            // The parachute sits 100 left of and 200 above player 0's body, raised further by
            // (3000 minus the timer) / 4. A timer of 3000 adds nothing, and 1000 raises it another
            // 500.
            if(Game_Parashoot_In)
            {
              Players[0].Parachoot.Draw(time, gameBatch,
                  new Vector2(Players[0].body.Position.X - 100, Players[0].body.Position.Y - 200 - (3000.0f - Game_Parashoot_In_Timer)/4.0f  ) - Camera.pos,
                  Color.White);

                // The clothes overlay uses the same position and takes player 0's ClothesColor.
                Players[0].Clothes_Para.Draw(time, gameBatch,
                 new Vector2(Players[0].body.Position.X - 100, Players[0].body.Position.Y - 200 - (3000.0f - Game_Parashoot_In_Timer)/4.0f) - Camera.pos,
                 Players[0].ClothesColor);
            }

            // Both batches end so guiBatch can restart with NightShader as its effect.
            gameBatch.End();
            guiBatch.End();

            guiBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, NightShader);
            #region Night Shader Stuff
            if (Game_Parashoot_In)
            {
                // Light positions are given to the shader as fractions of a 1280 by 720 screen. A
                // player at camera + (640, 360) maps to (0.5, 0.5). During the drop, only one
                // light is used, and it is raised by the same parachute offset.
                NightShader.Parameters["pos"].SetValue(new Vector2((Players[0].body.Position.X - Camera.pos.X) / 1280,
                   (Players[0].body.Position.Y - Camera.pos.Y - (3000.0f - Game_Parashoot_In_Timer)/4.0f) / 720));

                NightShader.Parameters["numberofpoints"].SetValue(1);
            }
            else
            {
                // A dead player's light is moved to (-100, -100), far off screen. Players 1 to 3
                // are read whatever NumberOfPlayers is, so those slots must not be null.
                if (Players[0].Helth > 0)
                {
                    NightShader.Parameters["pos"].SetValue(new Vector2((Players[0].body.Position.X - Camera.pos.X) / 1280,
                       (Players[0].body.Position.Y - Camera.pos.Y) / 720));
                }
                else
                {
                    NightShader.Parameters["pos"].SetValue(new Vector2(-100, -100));
                }

                if (Players[1].Helth > 0)
                {
                    NightShader.Parameters["pos2"].SetValue(new Vector2((Players[1].body.Position.X - Camera.pos.X) / 1280,
                       (Players[1].body.Position.Y - Camera.pos.Y) / 720));
                }
                else
                {
                    NightShader.Parameters["pos2"].SetValue(new Vector2(-100, -100));
                }

                if (Players[2].Helth > 0)
                {
                    NightShader.Parameters["pos3"].SetValue(new Vector2((Players[2].body.Position.X - Camera.pos.X) / 1280,
                       (Players[2].body.Position.Y - Camera.pos.Y) / 720));
                }
                else
                {
                    NightShader.Parameters["pos3"].SetValue(new Vector2(-100, -100));
                }
                if (Players[3].Helth > 0)
                {
                    NightShader.Parameters["pos4"].SetValue(new Vector2((Players[3].body.Position.X - Camera.pos.X) / 1280,
                       (Players[3].body.Position.Y - Camera.pos.Y) / 720));
                }
                else
                {
                    NightShader.Parameters["pos4"].SetValue(new Vector2(-100, -100));
                }

                NightShader.Parameters["numberofpoints"].SetValue(NumberOfPlayers);
            }
            // Up to three dragon fire points are lit. numberoffirepoints tells the shader how many
            // of them to use.
            NightShader.Parameters["firepoint1"].SetValue(DrangonFirePos[0]);
            NightShader.Parameters["firepoint2"].SetValue(DrangonFirePos[1]);
            NightShader.Parameters["firepoint3"].SetValue(DrangonFirePos[2]);

            NightShader.Parameters["numberoffirepoints"].SetValue(DragonNumberFire);


            // Scales the darkness to 0 to 1 from NightPer.
            NightShader.Parameters["nightshade"].SetValue(NightPer / 255.0f);

            // A full-screen texture tinted black acts as the canvas that the shader darkens around
            // the lights.
            guiBatch.Draw(TexturePack.Backdrop_Pixle_Shader, Vector2.Zero, Color.Black);

            guiBatch.End();
            // Default Begin for the HUD, with no matrix or effect.
            guiBatch.Begin();
            #endregion



            // Ten coin animation slots, where Vector2.Zero marks an empty slot. Each coin moves 40
            // times its velocity per frame, not scaled by time, and is cleared once X is above
            // 1000 and Y is below 200.
            for (byte i4 = 0; i4 < 10; i4++)
            {
                if (Coin_Ani_Pos[i4] != Vector2.Zero)
                {
                    guiBatch.Draw(TexturePack.PowerUpTextures[0], Coin_Ani_Pos[i4], Color.White);

                    Coin_Ani_Pos[i4] += Coin_Ani_Vel[i4] * 40;

                    if (Coin_Ani_Pos[i4].X > 1000 && Coin_Ani_Pos[i4].Y <200)
                    {
                        Coin_Ani_Pos[i4] = Vector2.Zero;
                    }
                }
            }

            // On level 0, the airlift countdown drops by the elapsed seconds. Once it reaches
            // zero, LevelCompleate is set on every later frame.
            if(Menus.CurrentLevel ==0)
            {
                if (AirliftCountDownTimer > 0)
                {
                    AirliftCountDownTimer -= (float)time.ElapsedGameTime.TotalSeconds;
                }
                else
                {
                    LevelCompleate = true;
                }

            }

            #region Helth Guis

            // Accumulates milliseconds and wraps after passing 600. When player 0 has exactly 1
            // health, its heart is shown only above 300, giving a blink of about 300 ms on and 300
            // ms off.
            Flasher_Heart += (float)time.ElapsedGameTime.TotalMilliseconds;

            // Outlines are drawn for maximum health and filled hearts for current health, 50
            // pixels apart from x 100. The rows for players 1 to 4 sit at y 100, 150, 200 and 250.
            for (byte h = 0; h < Players[0].MaxHelth; h++)
            {
                guiBatch.Draw(TexturePack.HelthHeartOutline, new Vector2(100 + (50 * h), 100), Color.White);
            }


            for (byte h = 0; h < Players[0].Helth; h++)
            {
                if (Players[0].Helth == 1)
                {
                    if (Flasher_Heart > 300)
                    {
                        guiBatch.Draw(TexturePack.HelthHeart, new Vector2(100 + (50 * h), 100), Color.White);
                    }
                }
                else
                {
                    guiBatch.Draw(TexturePack.HelthHeart, new Vector2(100 + (50 * h), 100), Color.White);
                }
            }

            if (Flasher_Heart > 600)
            {
                Flasher_Heart = 0;
            }


            // Rows for the other players appear only when that many players exist, and they never
            // blink.
            if (NumberOfPlayers > 1)
            {
                for (byte h = 0; h < Players[1].MaxHelth; h++)
                {
                    guiBatch.Draw(TexturePack.HelthHeartOutline, new Vector2(100 + (50 * h), 150), Color.White);
                }

                for (byte h = 0; h < Players[1].Helth; h++)
                {
                    guiBatch.Draw(TexturePack.HelthHeart, new Vector2(100 + (50 * h), 150), Color.White);
                }
            }

            if (NumberOfPlayers > 2)
            {
                for (byte h = 0; h < Players[2].MaxHelth; h++)
                {
                    guiBatch.Draw(TexturePack.HelthHeartOutline, new Vector2(100 + (50 * h), 200), Color.White);
                }

                for (byte h = 0; h < Players[2].Helth; h++)
                {
                    guiBatch.Draw(TexturePack.HelthHeart, new Vector2(100 + (50 * h), 200), Color.White);
                }
            }

            if (NumberOfPlayers > 3)
            {
                for (byte h = 0; h < Players[3].MaxHelth; h++)
                {
                    guiBatch.Draw(TexturePack.HelthHeartOutline, new Vector2(100 + (50 * h), 250), Color.White);
                }

                for (byte h = 0; h < Players[3].Helth; h++)
                {
                    guiBatch.Draw(TexturePack.HelthHeart, new Vector2(100 + (50 * h), 250), Color.White);
                }
            }

            #endregion


            // Floating texts draw themselves relative to the camera position.
            FloatingText.Draw(ref Camera.pos);

            #region Remaing / Score Guis
            // Survival mode shows the run time as mm:ss:t, padding with a leading zero by hand.
            // For example, 7 minutes, 5 seconds and 340 ms draws 0, 7, :, 0, 5, :, 3, where the
            // last digit is the tenths from Milliseconds / 100.
            if (SurviverMode == true)
            {
                if (CurrentTimeRun.Minutes < 10)
                {
                    Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1000, 110), 0);
                    Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1030, 110), CurrentTimeRun.Minutes);
                }
                else Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1000, 110), CurrentTimeRun.Minutes);

                Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(1060, 100), ":");

                if (CurrentTimeRun.Seconds < 10)
                {
                    Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1080, 110), 0);
                    Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1110, 110), CurrentTimeRun.Seconds);
                }
                else Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1080, 110), CurrentTimeRun.Seconds);

                Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(1140, 100), ":");  

                Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1160, 110), CurrentTimeRun.Milliseconds / 100);

            }
            else
            {
                guiBatch.Draw(GuiTextureAnimalesRemaing, new Vector2(760, 105), Color.White);
                
                // Counts above 9 are split into digits: 23 gives tens 2 and units 3, drawn 25
                // pixels apart.
                if(NumberOfAnimalsRemaining > 9)
                {
                    byte tens = (byte)(NumberOfAnimalsRemaining / 10);

                    NumberSystem.DrawFrame(tens, ref guiBatch, new Vector2(1100, 100), Color.White);
                    NumberSystem.DrawFrame((byte)(NumberOfAnimalsRemaining - (tens * 10)), ref guiBatch, new Vector2(1125, 100), Color.White);
                }
                else
                {
                    NumberSystem.DrawFrame((byte)NumberOfAnimalsRemaining, ref guiBatch, new Vector2(1100, 100), Color.White);
                }
            }
            #endregion 

            // The pause menu is drawn over the HUD.
            if(InGameMenu)
            {
                DrawGameMenu();
            }

            // The score shows only in game mode when no menu is open, with its label scaled to
            // 0.7.
            if(GameMode && !InGameMenu)
            {
                guiBatch.Draw(TexturePack.Gui_Score, new Vector2(990,160),
                    null, Color.White, 0.0f, Vector2.Zero, 0.7f, SpriteEffects.None, 0.0f);

                Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1100, 160), (int)PlayerScores[0]);
            }

            PlayerUpgrades.Draw(ref guiBatch);   

            // gameBatch is begun again with the same settings as before, so it is in the begun
            // state it had on entry.
            gameBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, null, null, null, ScalingMatrix);
        }
    }


    
}
