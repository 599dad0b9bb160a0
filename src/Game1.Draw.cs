/*
 * Renders one frame, either as a loading screen or as a normal game frame. While the physics load
 * flag is set, it clears the screen and plays an animated scene in which coins and clouds drift
 * upward past parachuting players, who collect bonus points, with the load percentage shown on
 * top. Otherwise it picks a background colour by mode and level, then opens a GUI batch that only
 * zooms and a game batch that zooms and rotates with the camera. Into these it draws gameplay, the
 * level-complete score screen, the level editor or the menus, followed by particle emitters,
 * message boxes, debug text and dialogs. Both paths end by rendering the checkpoint emitter and a
 * brief notice whenever music control switches between the game and the user.
 */
using System;
using System.Resources;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using ValmeRa;
using ProjectMercury;
using ProjectMercury.Renderers;
using ProjectMercury.Emitters;


namespace ValmeRa
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Called once per frame by the framework. The loading screen also moves positions and adds
        /// score inside this method, so that part of its state advances only when frames are drawn.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
                    // The background is cleared here only when no level load is running; the
                    // loading branch below clears the screen itself.
                    if (!_Thread_Phyiscs_Prossesing_Load)
                    {
                        // The editor uses the plain blue background when it is not in print-screen
                        // or game mode.
                        if ((LevelEditorMode == true && PrintScreenMode == false && GameMode == false))
                        {
                            GraphicsDevice.Clear(Color.CornflowerBlue);
                        }
                        else
                        {
                            // Levels 15 and below keep plain blue. Only higher levels in game mode
                            // get the pale grey-blue clear, and every other case falls back to
                            // plain blue.
                            if (Menus.CurrentLevel <= 15)
                            {
                                GraphicsDevice.Clear(Color.CornflowerBlue);
                            }
                            else
                            {
                                if (GameMode == true)
                                {
                                    GraphicsDevice.Clear(new Color(197, 204, 226));
                                }
                                else
                                {
                                    GraphicsDevice.Clear(Color.CornflowerBlue);
                                }

                            }

                        }

                    }

            if (!_Thread_Phyiscs_Prossesing_Load)
            {
                // The GUI batch uses a scale-only matrix, so interface elements zoom with the game
                // but never turn with the camera.
                ScalingMatrix = Matrix.CreateScale(new Vector3(Zoom, Zoom, 1.0f));
                guiBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, null, null, null, ScalingMatrix);
                // Fade and flash overlays are drawn first. Because the batch uses Immediate sort
                // mode, later GUI draws land on top of them.
                Helpers.DrawFade(ref guiBatch, ref ViewPort);
                Helpers.DrawFlash(ref guiBatch, ref ViewPort);
                // The game matrix rotates about the screen centre: move the centre to the origin,
                // rotate, move it back, then scale. For a 1280x720 viewport the shifts are
                // (-640,-360) and (640,360); integer division drops the half pixel on odd sizes.
                ScalingMatrix = Matrix.CreateTranslation(new Vector3(-ViewPort.Width / 2, -ViewPort.Height / 2, 0));
                if (GameMode == true)
                {
                    // Rotating by the negative camera angle turns the world against the camera, so
                    // the view appears to rotate with it.
                    ScalingMatrix *= Matrix.CreateRotationZ(-Camera.Rotation);
                }
                else
                {
                    ScalingMatrix *= Matrix.CreateRotationZ(0);
                }
                ScalingMatrix *= Matrix.CreateTranslation(new Vector3(ViewPort.Width / 2, ViewPort.Height / 2, 0));
                ScalingMatrix *= Matrix.CreateScale(new Vector3(Zoom, Zoom, 1.0f));
                gameBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, null, null, null, ScalingMatrix);

                // The output handler draws into the GUI batch only when the in-game menu is closed
                // and the game, the editor or the campaign menu is active.
                if (InGameMenu != true)
                {
                    if (GameMode == true || LevelEditorMode == true || Menus.CurrentMenu == "campaign")
                    {
                        OutputHandler.Draw(ref guiBatch, ref gameTime);
                    }
                }

                if (GameMode == true)
                {
                    // Gameplay drawing is skipped while a save is running, as well as during a
                    // load.
                    if (_Thread_Phyiscs_Prossesing_Load == false && _Thread_Phyiscs_Prossesing_Save == false)
                    {
                        if (LevelCompleate == false)
                        {
                            GameDraw(ref gameTime);
                        }
                        else
                        {

                            // The level-complete screen stacks backdrop layers at 0, 100 and 200
                            // pixels down, all drawn through the rotated game batch.
                            gameBatch.Draw(TexturePack.BackDropTextures[3], Vector2.Zero, Color.White);
                            gameBatch.Draw(TexturePack.BackDropTextures[9], new Vector2(0.0f, 100), Color.White);
                            gameBatch.Draw(TexturePack.BackDropTextures[0], new Vector2(0.0f, 200), Color.White);

                            // Ten clouds share the menu's position and speed arrays; the first
                            // five use one texture and the rest use another.
                            for (int i = 0; i < 10; i++)
                            {
                                // Draw The clouds ------------------------   
                                if (i < 5)
                                {
                                    gameBatch.Draw(TexturePack.BackDropTextures[25], Menus.cloundpos[i], Color.White);
                                }
                                else
                                {
                                    gameBatch.Draw(TexturePack.BackDropTextures[26], Menus.cloundpos[i], Color.White);
                                }
                                // Each cloud moves left by its own speed once per drawn frame, so
                                // its pace follows the frame rate. Past -150 it wraps to 1400,
                                // beyond the right edge.
                                Menus.cloundpos[i].X -= Menus.vel[i];

                                if (Menus.cloundpos[i].X < -150)
                                {
                                    Menus.cloundpos[i].X = 1400;
                                }
                                // Draw The clouds ------------------------    
                            }

                            // Checking shots fired avoids a divide by zero; with no shots, the
                            // ratio and both accuracy figures are zero. For example, 25 hits from
                            // 50 shots gives 0.5.
                            float HitRatio = PlayerShotsFired > 0 ? (float)PlayerShotsHit / PlayerShotsFired : 0.0f;

                            guiBatch.Draw(GuiTextureLevelComplete, new Vector2(420, 40), Color.White);
                            Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(500, 200), "Score:");
                            Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(658, 205), (int)PlayerScores[0]);

                            Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(440, 260), "Shots Fired:");
                            Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(768, 265), PlayerShotsFired);

                            Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(480, 320), "Accuracy:");
                            // Shown as a truncated whole percent, so a ratio of 0.5 displays as
                            // 50.
                            Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(738, 325), (int)(HitRatio * 100.0f));

                            Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(390, 380), "Accuracy Bonus:");
                            // The accuracy bonus is the score scaled by the hit ratio; 1000 points
                            // at 0.5 gives 500.
                            Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(828, 385), (int)(HitRatio * PlayerScores[0]));

                            // Only difficulty 2 is labelled as a bonus, which matches the
                            // multiplication by Difficulty in the total below.
                            if (Difficulty == 2)
                            {
                                Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(250, 440), "Difficulty Bonus: Double Score");
                            }
                            else
                            {
                                Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(360, 440), "Difficulty Bonus: None");
                            }

                            Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(440, 500), "Total Score:");
                            // The total is the truncated sum of bonus and score, multiplied by
                            // Difficulty. With 1000 points, a ratio of 0.5 and difficulty 2, that
                            // is (int)(500 + 1000) * 2 = 3000; difficulty 1 leaves 1500.
                            Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(778, 505), (int)(HitRatio * PlayerScores[0] + (int)PlayerScores[0]) * Difficulty);

                            // Only the button prompts are drawn here; this method does not read
                            // input.
                            guiBatch.Draw(buttonA, new Vector2(200, 560), Color.White);
                            Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(280, 565), "Continue");

                            guiBatch.Draw(buttonB, new Vector2(800, 560), Color.White);
                            Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(880, 565), "Return");
                        }
                    }
                }
                else if (LevelEditorMode == true && GameMode == false)
                {
                    if (_Thread_Phyiscs_Prossesing_Load == false && _Thread_Phyiscs_Prossesing_Save == false)
                    {
                        // Like gameplay, the editor draws only when no load or save is in
                        // progress.
                        LevelEditorDraw(ref gameTime);
                    }
                }
                else if (GameMode == false && LevelEditorMode == false)
                {
                    // When neither game nor editor mode is active, the menus draw the whole scene.
                    Menus.Draw();
                }

                // The game batch ends before the emitters render. The emitters use their own
                // renderer with the movement matrix, not this batch's matrix.
                gameBatch.End();

                // Weather, rain (only while raining), the eleven numbered emitters and the
                // invincibility effect render before the remaining GUI draws, so message boxes and
                // dialogs appear over them.
                if (GameMode == true && LevelCompleate == false)
                {
                    SpriteBatchRender.RenderEmitter(WeatherEmitter, ref MovementMatrix);
                    if (israining ==true)
                    {
                    SpriteBatchRender.RenderEmitter(RainEmitter, ref MovementMatrix);
                    }
                    SpriteBatchRender.RenderEmitter(EmitterEn1, ref MovementMatrix);
                    SpriteBatchRender.RenderEmitter(EmitterEn2, ref MovementMatrix);
                    SpriteBatchRender.RenderEmitter(EmitterEn3, ref MovementMatrix);
                    SpriteBatchRender.RenderEmitter(EmitterEn4, ref MovementMatrix);
                    SpriteBatchRender.RenderEmitter(EmitterEn5, ref MovementMatrix);
                    SpriteBatchRender.RenderEmitter(EmitterEn6, ref MovementMatrix);
                    SpriteBatchRender.RenderEmitter(EmitterEn7, ref MovementMatrix);
                    SpriteBatchRender.RenderEmitter(EmitterEn8, ref MovementMatrix);
                    SpriteBatchRender.RenderEmitter(EmitterEn9, ref MovementMatrix);
                    SpriteBatchRender.RenderEmitter(EmitterEn10, ref MovementMatrix);
                    SpriteBatchRender.RenderEmitter(EmitterEn11, ref MovementMatrix);
                    SpriteBatchRender.RenderEmitter(Partical_Invinsibility, ref MovementMatrix);
                }

                MessageBoxHander.Draw(ref guiBatch, FontPack.DebugFontLarge, FontPack.DebugFont);

                if (DebugMode == true)
                {
                    // Debug mode shows the frame-rate text and, further down, the current
                    // difficulty.
                    guiBatch.DrawString(FontPack.DebugFontLarge, Helpers.CalFps(ref gameTime), new Vector2(300, 300), Color.Red);

                    // The admin overlay is hidden while a message box is showing.
                    if (AdminMode == true && MessageBoxHander.Is_Showing_Msg == false)
                    {
                        DrawAdminMode();
                    }

                    guiBatch.DrawString(FontPack.DebugFontLarge, Difficulty.ToString(), new Vector2(300, 450), Color.White);
                }

                Dialog.Draw(ref guiBatch);

                guiBatch.End();

                if (GameMode == true && LevelCompleate == false)
                {
                    // The life emitter renders after the GUI batch has ended, using the overload
                    // that takes no movement matrix.
                    SpriteBatchRender.RenderEmitter(GetLifeEmitter);
                }

            }
            else
            {
                // This branch draws the loading screen: a plain blue clear and an animated
                // mini-scene while the level loads.
                GraphicsDevice.Clear(Color.CornflowerBlue);

                // These multiply onto whatever ScalingMatrix already holds. The Begin call below
                // takes no matrix, so the loading scene is drawn in plain screen coordinates.
                ScalingMatrix *= Matrix.CreateTranslation(new Vector3(-ViewPort.Width / 2, -ViewPort.Height / 2, 0));
                if (GameMode == true)
                {
                    ScalingMatrix *= Matrix.CreateRotationZ(-Camera.Rotation);
                }
                else
                {
                    ScalingMatrix *= Matrix.CreateRotationZ(0);
                }
                ScalingMatrix *= Matrix.CreateTranslation(new Vector3(ViewPort.Width / 2, ViewPort.Height / 2, 0));
                ScalingMatrix *= Matrix.CreateScale(new Vector3(Zoom, Zoom, 1.0f));
                gameBatch.Begin();

                for (int i = 0; i < 10; i++)
                {

                    // A cloud still at the zero vector is treated as unplaced and scattered
                    // randomly across 1280x720.
                    if (_Loading_Screen_Clound_Pos[i] == Vector2.Zero)
                    {
                        _Loading_Screen_Clound_Pos[i] = new Vector2(RandomNumber.Next(1280), RandomNumber.Next(720));
                    }
                    //Reponing -------
                    if (_Loading_Screen_Coins_Pos[i].Y < -20)
                    {
                        // A coin that rises above -20 wraps back to 780, below the 720-pixel
                        // screen, at a random X from 30 to 1279.
                        _Loading_Screen_Coins_Pos[i].Y = 780;
                        _Loading_Screen_Coins_Pos[i].X = RandomNumber.Next(30, 1280);
                    }

                    if (_Loading_Screen_Clound_Pos[i].Y < -20)
                    {
                        // Clouds wrap the same way, but at any X from 0 to 1279.
                        _Loading_Screen_Clound_Pos[i].Y = 780;
                        _Loading_Screen_Clound_Pos[i].X = RandomNumber.Next(1280);
                    }

                    //-------------
                    // Colsion --------------
                    if (new Rectangle((int)_Loading_Screen_Player_Pos.X + 60, (int)_Loading_Screen_Player_Pos.Y + 150, 56, 100).Contains(new Microsoft.Xna.Framework.Point((int)_Loading_Screen_Coins_Pos[i].X, (int)_Loading_Screen_Coins_Pos[i].Y)))
                    {
                        // Each player's hit box is 56x100, offset 60 right and 150 down from the
                        // drawn position, and a coin is caught when its top-left point falls
                        // inside it. A catch respawns the coin below the screen, adds 20 bonus
                        // points and plays the pickup sound at a tenth of the effect volume
                        // setting.
                        _Loading_Screen_Coins_Pos[i].Y = 780;
                        _Loading_Screen_Coins_Pos[i].X = RandomNumber.Next(1280);
                        _Loading_Screen_Bonus_Points += 20;
                        Soundsystem.EffectSystem.PickUpCoin.Play(Soundsystem.EffectSystem.EffectVolume / 10f, 0f, 0f);
                    }
                    // Players two to four are tested only when that many are present. A coin
                    // caught by an earlier player has already been moved before the next test.
                    if (NumberOfPlayers > 1)
                    {
                        if (new Rectangle((int)_Loading_Screen_Player_Pos2.X + 60, (int)_Loading_Screen_Player_Pos2.Y + 150, 56, 100).Contains(new Microsoft.Xna.Framework.Point((int)_Loading_Screen_Coins_Pos[i].X, (int)_Loading_Screen_Coins_Pos[i].Y)))
                        {
                            _Loading_Screen_Coins_Pos[i].Y = 780;
                            _Loading_Screen_Coins_Pos[i].X = RandomNumber.Next(1280);
                            _Loading_Screen_Bonus_Points += 20;
                            Soundsystem.EffectSystem.PickUpCoin.Play(Soundsystem.EffectSystem.EffectVolume / 10f, 0f, 0f);
                        }
                    }
                    if (NumberOfPlayers > 2)
                    {
                        if (new Rectangle((int)_Loading_Screen_Player_Pos3.X + 60, (int)_Loading_Screen_Player_Pos3.Y + 150, 56, 100).Contains(new Microsoft.Xna.Framework.Point((int)_Loading_Screen_Coins_Pos[i].X, (int)_Loading_Screen_Coins_Pos[i].Y)))
                        {
                            _Loading_Screen_Coins_Pos[i].Y = 780;
                            _Loading_Screen_Coins_Pos[i].X = RandomNumber.Next(1280);
                            _Loading_Screen_Bonus_Points += 20;
                            Soundsystem.EffectSystem.PickUpCoin.Play(Soundsystem.EffectSystem.EffectVolume / 10f, 0f, 0f);
                        }
                    }
                    if (NumberOfPlayers > 3)
                    {
                        if (new Rectangle((int)_Loading_Screen_Player_Pos4.X + 60, (int)_Loading_Screen_Player_Pos4.Y + 150, 56, 100).Contains(new Microsoft.Xna.Framework.Point((int)_Loading_Screen_Coins_Pos[i].X, (int)_Loading_Screen_Coins_Pos[i].Y)))
                        {
                            _Loading_Screen_Coins_Pos[i].Y = 780;
                            _Loading_Screen_Coins_Pos[i].X = RandomNumber.Next(1280);
                            _Loading_Screen_Bonus_Points += 20;
                            Soundsystem.EffectSystem.PickUpCoin.Play(Soundsystem.EffectSystem.EffectVolume / 10f, 0f, 0f);
                        }
                    }
                    //-----------

                    //Deaw Fly Coins ---------------
                    _Loading_Screen_Coins_Pos[i].Y -= 4f * _Loading_Screen_Clould_Layer[i];
                    // Per frame, coins rise 4 pixels and clouds 15, each scaled by the slot's
                    // layer factor: a layer of 0.5 moves them 2 and 7.5 pixels. The coin and the
                    // cloud in the same slot share one layer value.
                    _Loading_Screen_Clound_Pos[i].Y -= 15f * _Loading_Screen_Clould_Layer[i];
                    //---

                    if (_Loading_Screen_Clould_Layer[i] < 1.0f)
                    {
                        // Clouds with a layer below 1 are drawn here, behind the coins and
                        // players.
                        gameBatch.Draw(TexturePack.BackDropTextures[25], _Loading_Screen_Clound_Pos[i], Color.White);
                    }
                    gameBatch.Draw(TexturePack.PowerUpTextures[0], _Loading_Screen_Coins_Pos[i], Color.White);
                    //--------
                }

                // Every parachutist uses player one's parachute animation, and each player's
                // clothes are set to that frame. All of them animate in step while keeping their
                // own clothes colour.
                Players[0].Parachoot.Draw(GloableTimeSpan, gameBatch, _Loading_Screen_Player_Pos, Color.White);
                Players[0].Clothes_Para.SetFrame(Players[0].Parachoot.getframe);
                Players[0].Clothes_Para.Draw(GloableTimeSpan, gameBatch, _Loading_Screen_Player_Pos, Players[0].ClothesColor);

                if (NumberOfPlayers > 1)
                {
                    Players[0].Parachoot.Draw(GloableTimeSpan, gameBatch, _Loading_Screen_Player_Pos2, Color.White);
                    Players[1].Clothes_Para.SetFrame(Players[0].Parachoot.getframe);
                    Players[1].Clothes_Para.Draw(GloableTimeSpan, gameBatch, _Loading_Screen_Player_Pos2, Players[1].ClothesColor);
                }

                if (NumberOfPlayers > 2)
                {
                    Players[0].Parachoot.Draw(GloableTimeSpan, gameBatch, _Loading_Screen_Player_Pos3, Color.White);
                    Players[2].Clothes_Para.SetFrame(Players[0].Parachoot.getframe);
                    Players[2].Clothes_Para.Draw(GloableTimeSpan, gameBatch, _Loading_Screen_Player_Pos3, Players[2].ClothesColor);
                }

                if (NumberOfPlayers > 3)
                {
                    Players[0].Parachoot.Draw(GloableTimeSpan, gameBatch, _Loading_Screen_Player_Pos4, Color.White);
                    Players[3].Clothes_Para.SetFrame(Players[0].Parachoot.getframe);
                    Players[3].Clothes_Para.Draw(GloableTimeSpan, gameBatch, _Loading_Screen_Player_Pos4, Players[3].ClothesColor);
                }

                // A second cloud pass after the players places these clouds in front of them.
                for (int i = 0; i < 10; i++)
                {
                    if (_Loading_Screen_Clould_Layer[i] < 1.0f)
                    {
                        gameBatch.Draw(TexturePack.BackDropTextures[25], _Loading_Screen_Clound_Pos[i], Color.White);
                    }
                }
                // Load progress is truncated to a whole percent before drawing.
                int Percent = (int)LevelSavingLoading.PercentCompleate;

                // The loading-screen texture is drawn over the scene, then the label and digits go
                // on top of it.
                gameBatch.Draw(LoadingScreen, Vector2.Zero, Color.White);
                Helpers.DrawText(ref TexturePack.MyFont, ref gameBatch, new Vector2(780, 30), "Loading:");

                //Sound Volume
                Soundsystem.EffectSystem.wind.Volume = (0.4f * Soundsystem.EffectSystem.EffectVolume / 10f);
                // Wind volume is 0.4 times a tenth of the effect setting, so a setting of 10 gives
                // 0.4.
                Soundsystem.EffectSystem.wind.Play();

                // Each digit is one frame, spaced 30 pixels apart. Any value of 100 or more shows
                // 100; two-digit values split into tens and units (47 gives 4 and 47 - 40 = 7);
                // single digits draw alone.
                if (Percent >= 100)
                {
                    NumberSystem.DrawFrame(1, ref gameBatch, new Vector2(1000, 30), Color.White);
                    NumberSystem.DrawFrame(0, ref gameBatch, new Vector2(1030, 30), Color.White);
                    NumberSystem.DrawFrame(0, ref gameBatch, new Vector2(1060, 30), Color.White);
                }
                else if (Percent > 9)
                {
                    byte MSD = (byte)((Percent) / 10);
                    NumberSystem.DrawFrame(MSD, ref gameBatch, new Vector2(1000, 30), Color.White);
                    NumberSystem.DrawFrame((byte)(Percent - (MSD * 10)), ref gameBatch, new Vector2(1030, 30), Color.White);
                }
                else
                {
                    NumberSystem.DrawFrame((byte)Percent, ref gameBatch, new Vector2(1000, 30), Color.White);
                }

                Helpers.DrawText(ref TexturePack.MyFont, ref gameBatch, new Vector2(800, 600), "Bonus Points:", 0.8f);
                // The bonus points collected during loading are shown at 0.8 scale.
                Helpers.DrawNumbers(ref NumberSystem, ref gameBatch, new Vector2(1100, 600), _Loading_Screen_Bonus_Points, 0.8f);
                gameBatch.End();

            }

            // The checkpoint emitter renders in both branches, outside any sprite batch.
            SpriteBatchRender.RenderEmitter(CheckPointEmitter, ref MovementMatrix);

            // While the system guide is hidden, IsCustomSoundTracks follows whether the game
            // controls the media player, and each change resets the notice timer.
            if (!Guide.IsVisible)
            {
                if (MediaPlayer.GameHasControl == false && IsCustomSoundTracks == false)
                {
                    IsCustomSoundTracks = true;
                    CustomSoundTracksTimer = 0;
                }
                if (MediaPlayer.GameHasControl == true && IsCustomSoundTracks == true)
                {
                    IsCustomSoundTracks = false;
                    CustomSoundTracksTimer = 0;
                }
            }

            // The music notice stays up for five seconds of elapsed game time after a change. The
            // timer advances only while the notice is drawn, so it stops counting once it passes
            // 5.
            if (CustomSoundTracksTimer < 5.0f)
            {
                guiBatch.Begin();

                if (MediaPlayer.GameHasControl == false)
                {
                    guiBatch.DrawString(FontPack.DebugFontLarge, "User Music Playing", new Vector2(400, 600), Color.White);
                }
                else
                {
                    guiBatch.DrawString(FontPack.DebugFontLarge, "Game Music Playing", new Vector2(400, 600), Color.White);
                }
                guiBatch.End();
                CustomSoundTracksTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            }

            // Lets the framework draw its registered drawable components after this frame's own
            // drawing.
            base.Draw(gameTime);


        }
    }
}
