/*
 * Runs the per-frame update for the level editor, its pause menu and normal play, all sharing the
 * Game1 fields they read and write. InGameMenu decides which branch runs each frame, and the menu
 * code clears it again. Most key and button checks react only on the frame a press begins. They do
 * this by comparing kb and Pad1 with lastkb and LastPad1, so those must still hold the previous
 * frame's state when these methods run. Objects, switches, regions, power-ups and emitters sit in
 * arrays that are walked up to their matching pointer counts, and null slots are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;


using System.IO;
using System.Xml.Serialization;


using ProjectMercury;
using ProjectMercury.Emitters;
using ProjectMercury.Modifiers;
using ProjectMercury.Renderers;
namespace ValmeRa
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

         /// <summary>
         /// Never returns: it blocks on RenderStartThread.WaitOne in an endless loop and does no
         /// other work after each wake-up.
         /// </summary>
         public void _PartialThread() {

             while (true) {
                 RenderStartThread.WaitOne();
             }
         }

          /// <summary>
          /// Routes on two flags. With the menu open, control goes to LevelEditorMenuUpdate. With
          /// LoadFromFile set, the frame runs the file picker. Otherwise it runs normal editing,
          /// where objects and switches still update.
          /// </summary>
          public void LevelEditorUpdate(ref GameTime time)
          {
              if (!InGameMenu)
              {
                  if (!LoadFromFile)
                  {
                      // The mouse is not updated while the Guide overlay is visible, so the cursor
                      // stays where it was.
                      if (!Guide.IsVisible)
                      {
                          gameMouse.update(ref Camera);
                      }
                      ButtonHandler.Update();
                      // Selection is skipped while deleteobj is set.
                      if (!deleteobj)
                      {
                          SelectionHandler();
                      }
                      // Every player body is disabled on each editor frame, so players are not
                      // simulated while the level is being edited.
                      for (byte i = 0; i < NumberOfPlayers; i++)
                      {
                          if (Players[i] != null)
                          {
                              Players[i].body.Enabled = false;
                          }
                      }
                     
                      // A save runs only when a save is pending and the message box reports
                      // Confirm. The file is written to WaitForUsrPathName, while the current-file
                      // name is taken from UsrPathname.
                      if (WaitForUsrConfermation && MessageBoxHander.Confirm)
                      {
                          LevelSavingLoading.Save(WaitForUsrPathName);
                          SaveCompleate = true;
                          leveleditorcurrentfilename = UsrPathname;
                          WaitForUsrConfermation = false;
                          
                      }
                      // Cancel drops the pending save without writing anything.
                      if (MessageBoxHander.Cancel)
                      {
                          WaitForUsrConfermation = false;
                      }


                      LevelEditorInputHandler(ref time);

                      // In C#, & binds tighter than ||, so this reads as (Esc newly down) or
                      // (Start newly pressed). The menu opens only on the first frame of the
                      // press.
                      if (kb.IsKeyDown(Keys.Escape) & lastkb.IsKeyUp(Keys.Escape) || Pad1.Buttons.Start == ButtonState.Pressed & LastPad1.Buttons.Start == ButtonState.Released)
                      {
                          InGameMenu = true;

                      }
                     
                      // Only slots below ObjectPointer are visited. Anything past the pointer is
                      // not updated even if the slot is set.
                      for (int i = 0; i < ObjectPointer; i++)
                      {
                          if (GameObjects[i] != null)
                          {
                              GameObjects[i].Update(ref time);
                          }
                          
                      }
                      //update switchs
                      for (int j = 0; j < SwitchPointer; j++)
                      {
                          if (GameSwitchs[j] != null)
                          {
                              // The arrays are passed by ref, so a switch can act on the game
                              // objects and gravity fields directly.
                              GameSwitchs[j].Update(ref time, ref GameObjects, ref GameGravityFields);
                          }
                      }
                  }
                  else
                  {
                      // The stick counts as one step only when it crosses -0.5. For example, going
                      // from -0.3 to -0.7 moves once, and holding at -0.7 on the next frame does
                      // not move again.
                      if (kb.IsKeyDown(Keys.Down) & lastkb.IsKeyUp(Keys.Down) || Pad1.ThumbSticks.Left.Y < -0.5f & LastPad1.ThumbSticks.Left.Y > -0.5f)
                      {
                          // Keeps the selection at or below the last index. With an empty
                          // filenames array the limit is -1, so nothing moves.
                          if (filenumberselected < filenames.Length - 1)
                              filenumberselected++;
                      }
                      if (kb.IsKeyDown(Keys.Up) & lastkb.IsKeyUp(Keys.Up) || Pad1.ThumbSticks.Left.Y > 0.5f & LastPad1.ThumbSticks.Left.Y < 0.5f)
                      {
                          if (filenumberselected > 0)
                              filenumberselected--;
                      }

                      // Raises LoadAMapFile and leaves the picker in the same frame.
                      if (kb.IsKeyDown(Keys.Enter) & lastkb.IsKeyUp(Keys.Enter) || Pad1.Buttons.A == ButtonState.Pressed & LastPad1.Buttons.A == ButtonState.Released)
                      {
                          LoadAMapFile = true;
                          LoadFromFile = false;
                      }
                      // DeleteFile stays set across frames until the confirmation box reports
                      // Confirm or Cancel.
                      if (kb.IsKeyDown(Keys.Y) & lastkb.IsKeyUp(Keys.Y) || Pad1.Buttons.Y == ButtonState.Pressed & LastPad1.Buttons.Y == ButtonState.Released)
                      {
                          DeleteFile = true;
                          MessageBoxHander.NewMsgConfirm("Delete File", "Are you sure you wish to delete", "the file?");
                      }

                      if (DeleteFile) {
                          // On Confirm, the path is built from the "Levels" container's path plus
                          // the selected name. If the file exists it is deleted and the picker
                          // closes back to editing. If it is missing, an error box is shown and
                          // the picker stays open. Either way the container is disposed and
                          // DeleteFile is cleared.
                          if (MessageBoxHander.Confirm)
                          {
                              StorageContainer storageContainer = DeviceHander.MainDevice.OpenContainer("Levels");
                              string filePath = Path.Combine(storageContainer.Path, filenames[filenumberselected]);
                              if (File.Exists(filePath))
                              {
                                  File.Delete(filePath);
                                  LoadAMapFile = false;
                                  LoadFromFile = false;
                              }
                              else
                              {
                                  MessageBoxHander.NewMsg("Error", "Can not locate file.");
                              }


                              storageContainer.Dispose();
                              DeleteFile = false;

                          }
                          if (MessageBoxHander.Cancel) {
                              DeleteFile = false;
                          }
                      }
              
                      // Back or B leaves the picker without loading anything.
                      if (kb.IsKeyDown(Keys.Back) & lastkb.IsKeyUp(Keys.Back) || Pad1.Buttons.B == ButtonState.Pressed & LastPad1.Buttons.B == ButtonState.Released)
                      {
                          LoadFromFile = false;
                      }

                  }

              }
              else
              {

                  LevelEditorMenuUpdate();
              }
          }
          /// <summary>
          /// Runs one of two states: the help pages, or the menu list. In the menu list,
          /// InGameMenuOpt ranges over 0 to 5 and is acted on in the Enter/A block at the end of
          /// the method. That block runs in both states.
          /// </summary>
          public void LevelEditorMenuUpdate() {

              if (!Showing_Level_Editor_Help)
              {
                  // Start or Esc closes the menu. The Enter/A block below still runs in this same
                  // call.
                  if (Pad1.Buttons.Start == ButtonState.Pressed & LastPad1.Buttons.Start == ButtonState.Released || kb.IsKeyDown(Keys.Escape) & lastkb.IsKeyUp(Keys.Escape))
                  {
                      InGameMenu = false;
                  }
               

                  // Down can come from the keyboard, a stick crossing -0.8, or a new D-pad press.
                  // The inner test also requires the D-pad to have been released last frame, so a
                  // D-pad held since the previous frame blocks a keyboard or stick step too.
                  if (kb.IsKeyDown(Keys.Down) & lastkb.IsKeyUp(Keys.Down) || Pad1.ThumbSticks.Left.Y < -0.8f & LastPad1.ThumbSticks.Left.Y >= -0.8f || Pad1.DPad.Down == ButtonState.Pressed && LastPad1.DPad.Down == ButtonState.Released)
                  {
                      if (LastPad1.DPad.Down == ButtonState.Released)
                      {
                          if (InGameMenuOpt < 5)
                          {
                              InGameMenuOpt++;
                          }
                          // When GotDevice is 1, options 2 and 3 are skipped. For example, Down
                          // from option 1 goes to 2 and is then pushed to 4. Those two options are
                          // only acted on when GotDevice is 2.
                          if (InGameMenuOpt == 2 && DeviceHander.GotDevice == 1)
                          {
                              InGameMenuOpt = 4;
                          }
                      }

                  }

                  if (kb.IsKeyDown(Keys.Up) & lastkb.IsKeyUp(Keys.Up) || Pad1.ThumbSticks.Left.Y > 0.8f & LastPad1.ThumbSticks.Left.Y <= 0.8f || Pad1.DPad.Up == ButtonState.Pressed && LastPad1.DPad.Up == ButtonState.Released)
                  {
                      if (LastPad1.DPad.Up == ButtonState.Released)
                      {

                          if (InGameMenuOpt > 0)
                          {
                              InGameMenuOpt--;
                          }
                          // The upward skip mirrors the downward one: Up from option 4 goes to 3
                          // and is pushed to 1.
                          if (InGameMenuOpt == 3 && DeviceHander.GotDevice == 1)
                          {
                              InGameMenuOpt = 1;
                          }
                      }

                  }
              }
              else
              {
                  // Help pages run from 0 to 4. The left trigger counts only on the frame it
                  // crosses 0.5. A trigger already held last frame also blocks keyboard and stick
                  // steps.
                  if (kb.IsKeyDown(Keys.Left) & lastkb.IsKeyUp(Keys.Left) || Pad1.ThumbSticks.Left.X < -0.8f & LastPad1.ThumbSticks.Left.X >= -0.8f || Pad1.Triggers.Left >= 0.5f && LastPad1.Triggers.Left < 0.5f) {
                      if (LastPad1.Triggers.Left < 0.5f && Current_Level_Editor_Help > 0) {
                          Current_Level_Editor_Help--;
                      }
                  }
                  if (kb.IsKeyDown(Keys.Right) & lastkb.IsKeyUp(Keys.Right) || Pad1.ThumbSticks.Left.X > 0.8f & LastPad1.ThumbSticks.Left.X <= 0.8f || Pad1.Triggers.Right >= 0.5f && LastPad1.Triggers.Right < 0.5f)
                  {
                      if (LastPad1.Triggers.Right < 0.5f && Current_Level_Editor_Help < 4)
                      {
                          Current_Level_Editor_Help++;
                      }
                  }
                  // Any of Enter, A, B or Start closes help. Copying kb and Pad1 into lastkb and
                  // LastPad1 makes the activation test below see no new press in this call.
                  // Without that, the same Enter or A would pick option 4 again and reopen help at
                  // once.
                  if (kb.IsKeyDown(Keys.Enter) & lastkb.IsKeyUp(Keys.Enter) || Pad1.Buttons.A == ButtonState.Pressed & LastPad1.Buttons.A == ButtonState.Released || Pad1.Buttons.B == ButtonState.Pressed & LastPad1.Buttons.B == ButtonState.Released || Pad1.Buttons.Start == ButtonState.Pressed & LastPad1.Buttons.Start == ButtonState.Released)
                  {
                      Showing_Level_Editor_Help = false;
                      lastkb = kb;
                      LastPad1 = Pad1;
                  }
              }

              // LastPad1 is overwritten first, so any later pad edge test this frame sees A as
              // already held.
              if (kb.IsKeyDown(Keys.Enter) & lastkb.IsKeyUp(Keys.Enter) || Pad1.Buttons.A == ButtonState.Pressed & LastPad1.Buttons.A == ButtonState.Released)
              {
                  LastPad1 = Pad1;
                  if (InGameMenuOpt == 0)
                  {
                      InGameMenu = false;
                      lastkb = kb;
                      LastPad1 = Pad1;
                      ButtonHandler.buttonSelect = -1;


                  }
                  if (InGameMenuOpt == 1)
                  {
                      // Calls Load with an empty path and both flags false, then clears the
                      // remembered editor file name before closing the menu.
                      LevelSavingLoading.Load("", false, false);
                      leveleditorcurrentfilename = null;
                      InGameMenu = false;
                      lastkb = kb;
                      LastPad1 = Pad1;

                  }
                  // The save and load options only raise leveleditosavereq or leveleditorloadreq
                  // and close the menu. With GotDevice not equal to 2, selecting them does
                  // nothing.
                  if (InGameMenuOpt == 2 && DeviceHander.GotDevice == 2)
                  {
                      leveleditosavereq = true;
                      InGameMenu = false;
                      lastkb = kb;
                      LastPad1 = Pad1;
                  }
                  if (InGameMenuOpt == 3 && DeviceHander.GotDevice == 2)
                  {
                      leveleditorloadreq = true;
                      InGameMenu = false;
                      lastkb = kb;
                      LastPad1 = Pad1;
                  }
                  // Help opens without closing the menu. InGameMenuOpt stays 4, so the cursor is
                  // still on this entry when help closes.
                  if (InGameMenuOpt == 4)
                  {
                      Showing_Level_Editor_Help = true;
                  }
                  // Leaves the editor entirely and resets the main menu selection to its first
                  // entry.
                  if (InGameMenuOpt == 5)
                  {
                      InGameMenu = false;
                      LevelEditorMode = false;
                      Menus.optSelected = 0;
                      lastkb = kb;
                      LastPad1 = Pad1;
                  }
              }

          }


        /// <summary>
        /// Active_Enemiy_Count is zeroed at the start of each frame. Counting for the frame has to
        /// happen in the updates below, before the score and run-timer code reads it.
        /// </summary>
        public void GameUpdate(ref GameTime time) {
            Active_Enemiy_Count = 0;
            if (!InGameMenu)
            {



                // NightPer tracks night darkness from 0 to 255 based on the Day_Night phase.
                // Phases below 5 are full day. Phase 5 fades in at 7 per second, which takes about
                // 36 seconds from 0 to 255. Phases 6 and 7 are full night. Phase 8 fades out at 6
                // per second, about 42.5 seconds. Phase 9 and above wraps to 0. The limit is
                // tested before each step is added, so a fade can end past 0 or 255 by up to one
                // frame's step.
                if (Day_Night < 5)
                {
                    NightPer = 0;
                }
                if (Day_Night == 5 && NightPer < 255)
                {
                    NightPer += (float)time.ElapsedGameTime.TotalSeconds * 7;
                }
                if (Day_Night > 5 && Day_Night < 8)
                {
                    NightPer = 255;
                }
                if (Day_Night == 8 && NightPer > 0)
                {
                    NightPer -= (float)time.ElapsedGameTime.TotalSeconds * 6;
                }
                if (Day_Night >= 9)
                {
                    Day_Night = 0;
                }

                // In trial mode phase 6 jumps straight to 8, so full night is cut short and the
                // fade-out starts.
                if (Guide.IsTrialMode && Day_Night == 6) {
                    Day_Night = 8;
                }

                // Only runs with more than one player. The timer grows each frame but is reset to
                // 0 whenever any player still has Helth above 0. Once every player has been dead
                // for over 1500 ms, the menu opens on option 1.
                if (NumberOfPlayers > 1) {
                    timesincealldie += (float)time.ElapsedGameTime.TotalMilliseconds;
                    for (int i = 0; i < NumberOfPlayers; i++) {
                        if (Players[i] != null && Players[i].Helth > 0) {
                            timesincealldie = 0;
                        }
                    }
                    if (timesincealldie > 1500) {
                        InGameMenu = true;
                        InGameMenuOpt = 1;
                    }
                }




                
                // Gameplay only advances when no message box is showing and physics is enabled.
                // Otherwise, the else branch below freezes walk animations.
                if (!MessageBoxHander.Is_Showing_Msg && physicsSimulator.Enabled)
                {
                    //wind
                    if (ParashootMode)
                    {
                        // The wind loop starts only if it is not already playing. Its volume is
                        // 0.4 scaled by EffectVolume/10, so EffectVolume 10 gives 0.4 and 5 gives
                        // 0.2.
                        if (Soundsystem.EffectSystem.wind.State != SoundState.Playing)
                        {
                            Soundsystem.EffectSystem.wind.Volume = .4f * Soundsystem.EffectSystem.EffectVolume / 10;
                            Soundsystem.EffectSystem.wind.Play();
                        }
                    }
                    else
                    {
                        if (Soundsystem.EffectSystem.wind.State == SoundState.Playing) {
                            Soundsystem.EffectSystem.wind.Stop();
                        }
                    }

                    // From level 15 onward, the weather emitter fires every frame at 200 units
                    // right of the camera.
                    if (Menus.CurrentLevel >= 15) {
                        WeatherEmitter.Trigger(Camera.pos + new Vector2(200, 0));
                    }
                    if (israining) {
                        // Rain is throttled by accumulated time and fires once more than 30 ms
                        // have built up. At about 16.7 ms per frame, that is every second frame.
                        // The spawn point is offset (-280, -2000) from player one.
                        Amount_Of_Rain += (float)time.ElapsedGameTime.TotalMilliseconds;
                        if (Amount_Of_Rain > 30) {
                            RainEmitter.Trigger(Players[0].body.Position - new Vector2(280, 2000));
                            Amount_Of_Rain = 0;
                        }
                    }

                    // Walks all four slots rather than NumberOfPlayers, relying on the null check
                    // for unused slots.
                    for (int i = 0; i < 4; i++)
                    {
                        if (Players[i] != null)
                        {
                            if (Players[i].IsInvisble)
                            {
                                Partical_Invinsibility.Trigger(Players[i].body.Position);
                            }
                        }
                    }

                    if (!ParashootMode)
                    {
                        Soundsystem.EffectSystem.PlayAmbents(ref time, this);
                    }
                    // While the camera pans, every player is frozen and PlayerOneMoveLock is
                    // cleared. When panning ends, players can move again.
                    if ((Camera.Panning))
                    {
                        for (byte i = 0; i < NumberOfPlayers; i++)
                        {
                            if (Players[i] != null)
                            {
                                Players[i].CanMove = false;
                            }
                        }
                        PlayerOneMoveLock = false;
                    }
                    else
                    {
                        for (byte i = 0; i < NumberOfPlayers; i++)
                        {
                            if (Players[i] != null)
                            {
                                Players[i].CanMove = true;
                            }
                        }
                    }


                    // Unlike the editor, this is not edge-triggered: holding Esc or any pad's
                    // Start opens the menu at option 0.
                    if (kb.IsKeyDown((Keys.Escape)) || (Pad1.Buttons.Start == ButtonState.Pressed || Pad2.Buttons.Start == ButtonState.Pressed || Pad3.Buttons.Start == ButtonState.Pressed || Pad4.Buttons.Start == ButtonState.Pressed))
                    {
                        InGameMenu = true;
                        InGameMenuOpt = 0;
                    }

                    // A one-shot power: it needs a new C press, player one not already invisible,
                    // and the power still held. It sets ImunityTimer to 6000, stores the music
                    // volume in Tmp_Music_Leve, drops music to 1, and uses up the power.
                    if (kb.IsKeyDown(Keys.C) && lastkb.IsKeyUp(Keys.C) && Players[0].IsInvisble == false && Players[0].Have_Invisiblity_Power)
                    {
                        Players[0].ImunityTimer = 6000;
                        Players[0].IsInvisble = true;
                        Tmp_Music_Leve = Soundsystem.MusicVolume;
                        Soundsystem.MusicVolume = 1;
                        Soundsystem.UpdateVolume();
                        if (Soundsystem.IsMute == false) {
                            Soundsystem.EffectSystem.InvisbleSound.Play(Soundsystem.EffectSystem.EffectVolume / 10, 0, 0);
                        }
                        Players[0].Have_Invisiblity_Power = false;
                    }
                    // Keyboard input drives only player one, and Players[0] is used without a null
                    // check from here on.
                    if (kb.IsKeyDown(Keys.Space) & lastkb.IsKeyUp(Keys.Space))
                    {
                        Players[0].Jump(ref time);
                    }
                    // PlayerOneMoveLock gates only the held-key movement. Jump and fire still work
                    // while it is set.
                    if (!PlayerOneMoveLock)
                    {
                        if (kb.IsKeyDown(Keys.Right))
                        {
                            Players[0].Move(1);
                        }
                        if (kb.IsKeyDown(Keys.Left))
                        {
                            Players[0].Move(-1);
                        }
                        // Down crouches on foot but steers the parachute in ParashootMode. Up
                        // always calls ParashootingMove(-1), whatever the mode.
                        if (kb.IsKeyDown(Keys.Down))
                        {
                            if (ParashootMode == false)
                            {
                                Players[0].Crouch();
                            }
                            else
                            {
                                Players[0].ParashootingMove(1);
                            }

                        }
                        if (kb.IsKeyDown(Keys.Up))
                        {
                            Players[0].ParashootingMove(-1);
                        }
                    }

                    // Fire triggers once per new press of Enter or Left Alt.
                    if (kb.IsKeyDown(Keys.Enter) & lastkb.IsKeyUp(Keys.Enter) || kb.IsKeyDown(Keys.LeftAlt) && lastkb.IsKeyUp(Keys.LeftAlt))
                    {
                        Players[0].Fire();
                    }
                    // Stick Y outside ±0.1 builds viewtimer toward 600 ms. After 500 ms,
                    // viewoffset shifts by -Y*3 per frame while it is strictly inside ±200. For
                    // example, Y = 1 lowers it 3 per frame. Released, the offset eases 3 toward 0
                    // each frame, and viewtimer drops by 1 per frame, not by elapsed milliseconds.
                    if (Pad1.IsConnected)
                    {
                        if (Pad1.ThumbSticks.Left.Y > 0.1f || Pad1.ThumbSticks.Left.Y < -0.1f)
                        {
                            if (viewtimer < 600)
                            {
                                viewtimer += (float)time.ElapsedGameTime.TotalMilliseconds;
                            }
                            if (viewtimer > 500 && viewoffset < 200 && viewoffset > -200)
                            {
                                viewoffset -= Pad1.ThumbSticks.Left.Y * 3;
                            }
                        }
                        else
                        {
                            if (viewoffset > 0)
                                viewoffset -= 3f;
                            if (viewoffset < 0)
                                viewoffset += 3f;

                            if (viewtimer > 0)
                                viewtimer--;
                        }
                    }
                    // The keyboard branches run every frame regardless of the pad branch, so both
                    // adjustments apply in the same frame. Without Down or Up held, each side also
                    // pulls the offset 3 back toward 0.
                    if (kb.IsKeyDown(Keys.Down))
                    {
                        if (viewoffset < 200)
                        {
                            viewoffset += 3f;
                        }
                    }
                    else
                    {
                        if (viewoffset > 0)
                            viewoffset -= 3f;
                    }
                    if (kb.IsKeyDown(Keys.Up))
                    {
                        if (viewoffset > -200)
                        {
                            viewoffset -= 3f;
                        }
                    }
                    else
                    {
                        if (viewoffset < 0)
                            viewoffset += 3f;
                    }

                    // Update order within a frame: objects, players, switches, backdrops, regions,
                    // power-up cleanup, then enemy emitters.
                    for (int i = 0; i < ObjectPointer; i++)
                    {
                        if (GameObjects[i] != null)
                        {
                            GameObjects[i].Update(ref time);
                        }
                    }
                    // Player index i is paired with pad i+1 and its last-frame state.
                    for (byte i = 0; i < NumberOfPlayers; i++)
                    {
                        if (Players[i] != null)
                        {
                            if (i == 0)
                            {
                                Players[i].Update(ref time, ref Pad1, ref LastPad1);
                            }
                            if (i == 1)
                            {
                                Players[i].Update(ref time, ref Pad2, ref LastPad2);
                            }
                            if (i == 2)
                            {
                                Players[i].Update(ref time, ref Pad3, ref LastPad3);
                            }
                            if (i == 3)
                            {
                                Players[i].Update(ref time, ref Pad4, ref LastPad4);
                            }
                        }
                    }
                    //update switchs
                    for (int i = 0; i < SwitchPointer; i++)
                    {
                        if (GameSwitchs[i] != null)
                        {
                            GameSwitchs[i].Update(ref time, ref GameObjects, ref GameGravityFields);
                        }
                    }

                    //If parathooting then update background, doors;
                    for (int i = 0; i < BackdropPointer; i++) {
                        if (GameBackDrops[i] != null) {
                            // Only backdrops with imgid 25, 26 or 27 move here, at per-frame
                            // speeds scaled by Layer. Layer 2 rises 20 per frame when parachuting
                            // and drifts left 1 per frame otherwise. A layer that passes its limit
                            // wraps: upward ones reset to Camera.pos.Y+800 with a random X below
                            // Camera.pos.X+1280, and sideways ones jump to 800 right of player
                            // one.
                            if (GameBackDrops[i].imgid == 25 || GameBackDrops[i].imgid == 26 || GameBackDrops[i].imgid == 27) {
                                if (ParashootMode) {
                                    GameBackDrops[i].Pos.Y -= 10 * GameBackDrops[i].Layer;
                                    if (GameBackDrops[i].Pos.Y < -Camera.pos.Y - 50) {
                                        GameBackDrops[i].Pos.Y = Camera.pos.Y+800;
                                        GameBackDrops[i].Pos.X = RandomNumber.Next((int)Camera.pos.X + 1280);
                                    }

                                }
                                else {
                                    GameBackDrops[i].Pos.X -= (0.5f) * GameBackDrops[i].Layer;
                                    if (GameBackDrops[i].Pos.X < -Players[0].body.Position.X - 800) {
                                        GameBackDrops[i].Pos.X = Players[0].body.Position.X+800; 
                                    }
                                }
                            }
                        }
                    }


                    // InGameMenu may have been set earlier this frame by Esc/Start or the all-dead
                    // timer. In that case region checks are skipped.
                    if (!InGameMenu)
                    {
                        for (int i = 0; i < RegionPointer; i++)
                        {
                            if (GameRegions[i] != null)
                            {
                                for (byte j = 0; j < NumberOfPlayers; j++)
                                {
                                    // Player positions are truncated to int for the containment
                                    // test. Check runs once per player inside an unactivated
                                    // region, so it can run several times in one frame.
                                    if (Players[j] != null && GameRegions[i].Rect.Contains((int)Players[j].body.Position.X, (int)Players[j].body.Position.Y) && !GameRegions[i].Activated)
                                    {
                                        GameRegions[i].Check(ref time);
                                    }
                                }
                            }
                        }
                    }

                    // Clamps the pointer so the cleanup loop never walks past MaxPowerUPs.
                    if (PowerUpPointer > MaxPowerUPs) {
                        PowerUpPointer = MaxPowerUPs;
                    }

                    for (int i = 0; i < PowerUpPointer; i++)
                    {
                        // Finished power-ups are removed and their slot nulled. PowerUpPointer is
                        // not lowered, so the emptied slots stay as gaps.
                        if (PowerUps[i] != null && PowerUps[i].KillThis)
                        {
                            PowerUps[i].Remove();
                            PowerUps[i] = null;
                        }
                    }
                    for (int i = 0; i < EnimeyEmitterPointer; i++)
                    {
                        if (GameEnimeyEmitters[i] != null)
                        {
                            GameEnimeyEmitters[i].Update(ref time);
                        }
                    }
                    // Completion is checked at most about once per second. The accumulator resets
                    // to 0, dropping any remainder. LevelCompleate is rewritten each time, so it
                    // goes back to false if animals remain.
                    LevelCompleateTime += ((float)time.ElapsedGameTime.TotalMilliseconds);

                    if (LevelCompleateTime > 1000)
                    {
                        LevelCompleateTime = 0;
                        if (NumberOfAnimalsRemaining <= 0)
                        {
                            LevelCompleate = true;
                        }
                        else
                        {
                            LevelCompleate = false;
                        }
                    }

                    FloatingText.Update(ref time);

                    // The camera target is the mean of living players' lastpos. For example,
                    // players at (100,0) and (300,200) give (200,100). A lone dead player is still
                    // tracked through body.Position.
                    Vector2 PlayerCordsAve = Vector2.Zero;
                    byte NumberOfLivingPlayers = 0;
                    //Calulate players were screen average
                    for (byte i = 0; i < NumberOfPlayers; i++)
                    {
                        if (Players[i] != null) {

                            // Score applies to every non-null slot, living or dead. Normal mode
                            // loses 2 per second. Survivor mode gains 2 per second, since the
                            // negative factor is subtracted, but only while fewer than 20 enemies
                            // are active.
                            if (!SurviverMode)
                            {
                                PlayerScores[i] -= ((float)time.ElapsedGameTime.TotalSeconds) * 2;
                            }
                            else {
                                if (Active_Enemiy_Count < 20) {
                                    PlayerScores[i] -= ((float)time.ElapsedGameTime.TotalSeconds * -2);
                                }
                            }

                                if (Players[i].Helth > 0)
                                {
                                    PlayerCordsAve += Players[i].lastpos;
                                    NumberOfLivingPlayers++;
                                }
                                else
                                {
                                    if (NumberOfPlayers == 1)
                                    {
                                        PlayerCordsAve += Players[i].body.Position;
                                        NumberOfLivingPlayers++;
                                    }
                                }

                        }
                    }

                    // If every player in a multiplayer game is dead, the count is 0 and the camera
                    // is left unchanged instead of dividing by zero.
                    if (NumberOfLivingPlayers != 0)
                    {
                        PlayerCordsAve /= NumberOfLivingPlayers;

                        Camera.Update(PlayerCordsAve);
                    }

                    // The run timer pauses at 20 or more active enemies. timerun is in tenths of a
                    // second: 1 min 23.456 s gives 4 + 230 + 600 = 834. TimeSpan's Minutes is only
                    // a component, so the hours are not counted.
                    if (Active_Enemiy_Count < 20) {
                        CurrentTimeRun += time.ElapsedGameTime;

                        timerun = ((CurrentTimeRun.Milliseconds / 100) + (CurrentTimeRun.Seconds * 10) + CurrentTimeRun.Minutes * 600);
                    }

                }
                else {
                    // While paused, walk animations stop for all four slots. These are
                    // dereferenced without null checks, so all four players must exist here.
                    for (int i = 0; i < 4; i++) {
                        Players[i].PlayerWalkAnimation.animate = false;
                        Players[i].ClothesWalkAnimation.animate = false;  
                    }

                }
            }
            else {
                // With the menu open, only the menu updates. The wind loop is stopped in parachute
                // mode and restarts through the wind check above once play resumes.
                UpdateGameMenu(ref time);

                if (ParashootMode)
                {
                    if (Soundsystem.EffectSystem.wind.State == SoundState.Playing)
                    {
                        Soundsystem.EffectSystem.wind.Stop();
                    }
                }
            }

        }
    }
}
