/*
 * Runs one frame of the pause menu shown during play: it turns keyboard and gamepad input into
 * single-step down, up and confirm flags, moves and wraps the selected option, and then carries
 * out resume, restart or exit. Presses are edge-detected against the previous frame's states held
 * in lastkb and LastPad1 to LastPad4, and lastkb and LastPad1 are overwritten after actions.
 * Restart and exit take two steps: choosing them sets a pending flag and may open a confirmation
 * dialog, and the reset runs once MessageBoxHander is no longer showing a message, unless its
 * Cancel clears the flag first. In survival mode a dead first player drains the remaining time
 * into the score and cannot pick resume.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ProjectMercury;
using ProjectMercury.Emitters;

namespace ValmeRa
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Expects kb and Pad1 to Pad4 to hold this frame's input and lastkb and LastPad1 to
        /// LastPad4 the previous frame's; of these baselines only lastkb and LastPad1 are written
        /// here.
        /// </summary>
        public void UpdateGameMenu(ref GameTime time)
        {

            // Cleared on every call, so each flag is true only in the frame where a press was
            // detected.
            DownButton = false;
            UpButotn = false;
            EnterButton = false;

            if (SurviverMode)
            {
                if (Players[0].Helth <= 0)
                {
                    // Each frame moves 5 from timerun to the first player's score; for example
                    // timerun 20 is transferred over four frames.
                    if (timerun > 0)
                    {
                        timerun -= 5;
                        PlayerScores[0] += 5;
                    }
                }
            }



            //exit menu
            if (Pad1.Buttons.Start == ButtonState.Pressed)
            {
                // Requiring Released on the previous frame closes the menu only on the press edge,
                // not on every frame Start is held.
                if (LastPad1.Buttons.Start == ButtonState.Released)
                {
                    InGameMenu = false;
                }
            }
            // Pads 2 to 4 are polled only when that many players are in the game.
            if (NumberOfPlayers > 1)
            {
                if (Pad2.Buttons.Start == ButtonState.Pressed)
                {
                    if (LastPad2.Buttons.Start == ButtonState.Released)
                    {
                        InGameMenu = false;
                    }
                }
            }
            if (NumberOfPlayers > 2)
            {
                if (Pad3.Buttons.Start == ButtonState.Pressed)
                {
                    if (LastPad3.Buttons.Start == ButtonState.Released)
                    {
                        InGameMenu = false;
                    }
                }
            }
            if (NumberOfPlayers > 3)
            {
                if (Pad4.Buttons.Start == ButtonState.Pressed)
                {
                    if (LastPad4.Buttons.Start == ButtonState.Released)
                    {
                        InGameMenu = false;
                    }
                }
            }

            //down (player 1) 
            if ((kb.IsKeyDown(Keys.Down) &
            lastkb.IsKeyUp(Keys.Down)) |
            (Pad1.ThumbSticks.Left.Y < -0.8f &
            LastPad1.ThumbSticks.Left.Y >= -0.8f) |
            (Pad1.DPad.Down == ButtonState.Pressed))
            {
                // This inner check applies to all three sources, so a keyboard or stick edge is
                // ignored if the D-pad was held on the previous frame; for the D-pad itself it
                // turns a held button into a one-frame press.
                if (LastPad1.DPad.Down == ButtonState.Released)
                {
                    DownButton = true;
                }
            }
            //up (player 1) 
            if ((kb.IsKeyDown(Keys.Up) &
            lastkb.IsKeyUp(Keys.Up)) |
            (Pad1.ThumbSticks.Left.Y > 0.8f &
            LastPad1.ThumbSticks.Left.Y <= 0.8f) |
            (Pad1.DPad.Up == ButtonState.Pressed))
            {
                if (LastPad1.DPad.Up == ButtonState.Released)
                {
                    UpButotn = true;
                }
            }
            //enter (player 1) 
            if ((kb.IsKeyDown(Keys.Enter) &
            lastkb.IsKeyUp(Keys.Enter)) |
            (Pad1.Buttons.A == ButtonState.Pressed &
            LastPad1.Buttons.A == ButtonState.Released))
            {
                // Unlike down and up, the A edge is tested inside the condition, so a held A on
                // the previous frame does not block the Enter key.
                EnterButton = true;
            }



            // The keyboard is tested again in every player block; since the flags are only ever
            // set to true, a press seen by several blocks still moves the selection a single step.
            if (NumberOfPlayers > 1)
            {
                //down (player 2) 
                if ((kb.IsKeyDown(Keys.Down) &
                lastkb.IsKeyUp(Keys.Down)) |
                (Pad2.ThumbSticks.Left.Y < -0.8f &
                LastPad2.ThumbSticks.Left.Y >= -0.8f) |
                (Pad2.DPad.Down == ButtonState.Pressed))
                {
                    if (LastPad2.DPad.Down == ButtonState.Released)
                    {
                        DownButton = true;
                    }
                }
                //up (player 2) 
                if ((kb.IsKeyDown(Keys.Up) &
                lastkb.IsKeyUp(Keys.Up)) |
                (Pad2.ThumbSticks.Left.Y > 0.8f &
                LastPad2.ThumbSticks.Left.Y <= 0.8f) |
                (Pad2.DPad.Up == ButtonState.Pressed))
                {
                    if (LastPad2.DPad.Up == ButtonState.Released)
                    {
                        UpButotn = true;
                    }
                }
                //enter (player 2) 
                if ((kb.IsKeyDown(Keys.Enter) &
                lastkb.IsKeyUp(Keys.Enter)) |
                (Pad2.Buttons.A == ButtonState.Pressed &
                LastPad2.Buttons.A == ButtonState.Released))
                {
                    EnterButton = true;
                }
            }


            if (NumberOfPlayers > 2)
            {
                //down (player 3) 
                if ((kb.IsKeyDown(Keys.Down) &
                lastkb.IsKeyUp(Keys.Down)) |
                (Pad3.ThumbSticks.Left.Y < -0.8f &
                LastPad3.ThumbSticks.Left.Y >= -0.8f) |
                (Pad3.DPad.Down == ButtonState.Pressed))
                {
                    if (LastPad3.DPad.Down == ButtonState.Released)
                    {
                        DownButton = true;
                    }
                }
                //up (player 3) 
                if ((kb.IsKeyDown(Keys.Up) &
                lastkb.IsKeyUp(Keys.Up)) |
                (Pad3.ThumbSticks.Left.Y > 0.8f &
                LastPad3.ThumbSticks.Left.Y <= 0.8f) |
                (Pad3.DPad.Up == ButtonState.Pressed))
                {
                    if (LastPad3.DPad.Up == ButtonState.Released)
                    {
                        UpButotn = true;
                    }
                }
                //enter (player 3) 
                if ((kb.IsKeyDown(Keys.Enter) &
                lastkb.IsKeyUp(Keys.Enter)) |
                (Pad3.Buttons.A == ButtonState.Pressed &
                LastPad3.Buttons.A == ButtonState.Released))
                {
                    EnterButton = true;
                }
            }


            if (NumberOfPlayers > 3)
            {
                //down (player 4) 
                if ((kb.IsKeyDown(Keys.Down) &
                lastkb.IsKeyUp(Keys.Down)) |
                (Pad4.ThumbSticks.Left.Y < -0.8f &
                LastPad4.ThumbSticks.Left.Y >= -0.8f) |
                (Pad4.DPad.Down == ButtonState.Pressed))
                {
                    if (LastPad4.DPad.Down == ButtonState.Released)
                    {
                        DownButton = true;
                    }
                }
                //up (player 4) 
                if ((kb.IsKeyDown(Keys.Up) &
                lastkb.IsKeyUp(Keys.Up)) |
                (Pad4.ThumbSticks.Left.Y > 0.8f &
                LastPad4.ThumbSticks.Left.Y <= 0.8f) |
                (Pad4.DPad.Up == ButtonState.Pressed))
                {
                    if (LastPad4.DPad.Up == ButtonState.Released)
                    {
                        UpButotn = true;
                    }
                }
                //enter (player 4) 
                if ((kb.IsKeyDown(Keys.Enter) &
                lastkb.IsKeyUp(Keys.Enter)) |
                (Pad4.Buttons.A == ButtonState.Pressed &
                LastPad4.Buttons.A == ButtonState.Released))
                {
                    EnterButton = true;
                }
            }

            //move down
            if (DownButton)
            {
                // Option 2 is passed over when GotCheckPoint is false: moving down from 1 lands on
                // 2 and is pushed on to 3.
                InGameMenuOpt += 1;
                Soundsystem.EffectSystem.Ui_Up_Down.Play(Soundsystem.EffectSystem.EffectVolume / 10, 0f, 0f);
                if (!GotCheckPoint & InGameMenuOpt == 2)
                {
                    InGameMenuOpt += 1;
                }
            }
            //move  up
            if (UpButotn)
            {
                InGameMenuOpt -= 1;
                Soundsystem.EffectSystem.Ui_Up_Down.Play(Soundsystem.EffectSystem.EffectVolume / 10, 0f, 0f);
                // Likewise moving up from 3 without a checkpoint goes to 2 and then to 1.
                if (!GotCheckPoint & InGameMenuOpt == 2)
                {
                    InGameMenuOpt -= 1;
                }
            }

            // Wrapping runs after the skip; normally the range is 0 to 3, so down from 3 gives 4
            // and returns to 0, and up from 0 gives -1 and goes to 3.
            if (!SurviverMode || Players[0].Helth > 0)
            {
                if (InGameMenuOpt < 0)
                {
                    InGameMenuOpt = 3;
                }
                if (InGameMenuOpt > 3)
                {
                    InGameMenuOpt = 0;
                }
            }
            else
            {
                // With a dead first player in survival, option 0 is left out of the range: up from
                // 1 gives 0 and wraps to 3, and down from 3 wraps to 1.
                if (InGameMenuOpt < 1)
                {
                    InGameMenuOpt = 3;
                }
                if (InGameMenuOpt > 3)
                {
                    InGameMenuOpt = 1;
                }
            }

            //execute the opetion
            if (EnterButton)
            {

                // Storing Pad1 as its previous state means any later comparison against LastPad1
                // sees A as already held.
                LastPad1 = Pad1;

                //resume
                if (InGameMenuOpt == 0)
                {
                    // Resume works only while the first player is alive; otherwise an error sound
                    // plays and the menu stays open.
                    if (Players[0].Helth > 0)
                    {
                        InGameMenu = false;
                        Soundsystem.EffectSystem.Ui_Back.Play(Soundsystem.EffectSystem.EffectVolume / 10, 0f, 0f);
                    }
                    else
                    {
                        Soundsystem.EffectSystem.Ui_Error2.Play(Soundsystem.EffectSystem.EffectVolume / 10, 0f, 0f);
                    }
                }

                //restart
                if (InGameMenuOpt == 1)
                {
                    // The restart flag is what triggers the reset further down. The confirmation
                    // dialog opens only for a single living player; in any other case nothing
                    // opens a dialog here, so the restart runs as soon as no message is showing,
                    // which can be later in this same call.
                    if (restart == false)
                    {
                        restart = true;
                        if (Players[0].Helth > 0 & NumberOfPlayers == 1)
                        {
                            MessageBoxHander.NewMsgConfirm("Warning", "Do you wish to restart?", "You will lose any progress", "in this level");
                        }
                    }
                }


                ////exit
                if (InGameMenuOpt == 3)
                {
                    // Exit follows the same pattern as restart, with the same single-living-player
                    // condition for the dialog, and also syncs the keyboard and pad 1 baselines.
                    if (!exitgame)
                    {
                        exitgame = true;
                        if (Players[0].Helth > 0 & NumberOfPlayers == 1)
                        {
                            MessageBoxHander.NewMsgConfirm("Warning", "You will lose any progress", "in this level.", "Do you wish to proceed?");
                        }
                        lastkb = kb;
                        LastPad1 = Pad1;
                    }
                }
            }


            // Checked before the restart and exit blocks, so a cancelled dialog drops the pending
            // action in the same frame.
            if (MessageBoxHander.Cancel)
            {
                restart = false;
                retry = false;
                exitgame = false;
            }

            ///////////////////////////
            //player wishes to resart//
            ///////////////////////////
            if (restart & !MessageBoxHander.Is_Showing_Msg)
            {
                // Cleared first so the reset runs once per confirmation.
                restart = false;

                //action set night per
                if (Day_Night == 5)
                {
                    // Day_Night values 5 and 8 fix NightPer at 0 or 255; any other value leaves it
                    // unchanged.
                    NightPer = 0;
                }
                if (Day_Night == 8)
                {
                    NightPer = 255;
                }

                if (timerun > 0)
                {
                    // Remaining time is banked in one step rather than 5 per frame; for example
                    // timerun 120 adds 120 and drops to 0.
                    PlayerScores[0] = PlayerScores[0] + timerun;
                    timerun = 0;
                }
                PlayerAccurcy = 0;
                PlayerShotsFired = 0;
                PlayerShotsHit = 0;

                Camera.BreakPan();

                // The level is reloaded before enemies are cleared and players are repositioned;
                // the input baselines are then synced so the confirming Enter is not seen again as
                // a new press.
                LoadLevelStart();
                InGameMenu = false;
                ClearEnimeys();
                lastkb = kb;
                LastPad1 = Pad1;
                OutputHandler.Clear();


                for (byte i = 0; i < NumberOfPlayers; i++)
                {
                    Players[i].isCrouched = false;
                    Players[i].body.Enabled = true;
                    Players[i].CrouchBody.Enabled = false;
                }

                // Scores restart at 1000 plus the loading-screen bonus, or at the bonus alone in
                // survival; each player is returned to StartLocs[i] with forces, impulse and
                // velocity cleared, and the crouch body is moved to the same spot.
                for (byte i = 0; i < NumberOfPlayers; i++)
                {
                    if (Players[i] != null)
                    {
                        Players[i].IsInvisble = false;
                        Players[i].ImunityTimer = 0;
                        if (!SurviverMode)
                        {
                            PlayerScores[i] = 1000 + _Loading_Screen_Bonus_Points;
                        }
                        else
                        {
                            PlayerScores[i] = 0 + _Loading_Screen_Bonus_Points;
                        }

                        Players[i].body.Enabled = true;
                        Players[i].body.ClearForce();
                        Players[i].body.ClearImpulse();
                        Players[i].body.LinearVelocity = Vector2.Zero;
                        PlayerOneMoveLock = false;
                        Players[i].CanMove = true;
                        Players[i].body.Position = StartLocs[i];
                        Players[i].CrouchBody.Position = Players[i].body.Position;
                    }
                }

                //if in surviver mode set up enimey emitters
                if (SurviverMode)
                {
                    //open ;aines of fire
                    if (!ParashootMode)
                    {
                        for (int i = 0; i < EnimeyEmitterPointer; i++)
                        {
                            if (GameEnimeyEmitters[i] != null)
                            {
                                GameEnimeyEmitters[i].EnemyType = 0;
                                // Each emitter gets its own delay near 2000; if Next(1000) returns
                                // 0 to 999 the delay lies between 1500 and 2499, for example a
                                // draw of 250 gives 1750.
                                GameEnimeyEmitters[i].TimeRequiredToRelease = 2000 + RandomNumber.Next(1000) - 500;
                            }
                        }
                    }
                    //open field
                    else
                    {
                        for (int i = 0; i < EnimeyEmitterPointer; i++)
                        {
                            if (GameEnimeyEmitters[i] != null)
                            {
                                GameEnimeyEmitters[i].EnemyType = 6;
                                GameEnimeyEmitters[i].TimeRequiredToRelease = 2000 + RandomNumber.Next(1000) - 500;
                            }
                        }
                    }
                }

                //add up score
                Menus.AddLevelScore();

                // Music volume is restored from Tmp_Music_Leve and applied before the track is
                // skipped.
                Soundsystem.MusicVolume = Tmp_Music_Leve;
                Soundsystem.UpdateVolume();
                Soundsystem.SkipTrack();

                // In survival mode AddLevelScore runs a second time, after the music is reset.
                if (SurviverMode)
                {
                    Menus.AddLevelScore();
                }
            }

            ////////////////////////////////
            //player wishes to return back//
            ///////////////////////////////
            if (exitgame & !MessageBoxHander.Is_Showing_Msg)
            {
                // Exit banks remaining time and resets shot statistics as restart does, but
                // reloads the level only when LevelEditorMode is set.
                exitgame = false;
                PlayerAccurcy = 0;
                PlayerShotsFired = 0;
                PlayerShotsHit = 0;
                PlayerOneMoveLock = false;
                if (timerun > 0)
                {
                    PlayerScores[0] = PlayerScores[0] + timerun;
                    timerun = 0;
                }

                for (byte i = 0; i < NumberOfPlayers; i++)
                {
                    if (Players[i] != null)
                    {
                        Players[i].CanMove = true;
                        Players[i].body.Rotation = 0f;
                        Players[i].IsInvisble = false;
                        Players[i].ImunityTimer = 0;
                    }
                }

                //add up score
                if (SurviverMode)
                {
                    // This survival score call has to come before SurviverMode is cleared just
                    // below.
                    Menus.AddLevelScore();
                }

                // Clearing GameMode and InGameMenu together leaves both play and the pause menu.
                GameMode = false;
                InGameMenu = false;
                SurviverMode = false;


                //if player is in level editor mode do a total reset
                if (LevelEditorMode)
                {
                    LoadLevelStart();
                }
                else
                {
                    OutputHandler.Clear();
                    // Outside the editor the output is cleared and the menu selection index is
                    // reset to 0.
                    Menus.optSelected = 0;
                }

                lastkb = kb;
                LastPad1 = Pad1;

                //refull players active helth
                for (byte i = 0; i < NumberOfPlayers; i++)
                {
                    if (Players[i] != null)
                    {
                        // Health is refilled to MaxHelth and all motion is cleared for every
                        // existing player.
                        Players[i].Helth = Players[i].MaxHelth;
                        Players[i].body.ClearForce();
                        Players[i].body.ClearImpulse();
                        Players[i].body.LinearVelocity = Vector2.Zero;
                    }
                }

                Soundsystem.MusicVolume = Tmp_Music_Leve;
                Soundsystem.UpdateVolume();
                Menus.AddLevelScore();
                // The level score is recorded and the top-50 list for Menus.CurrentLevel is
                // fetched last, after all the reset state is in place.
                Menus.GetTop50(Menus.CurrentLevel);
            }
        }
    }
}
