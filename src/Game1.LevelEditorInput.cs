/*
 * Handles level-editor keyboard, gamepad and mouse input once per call, comparing the current
 * keyboard and first-pad states (kb, Pad1) with the previous ones (lastkb, LastPad1) so that some
 * actions fire once per press and others repeat while held. Control first goes through the file
 * actions: saving prompts for a name with the on-screen keyboard, loading lists the .map files on
 * the storage device and raises LoadFromFile, and a pending LoadAMapFile loads the chosen entry of
 * the shared filenames array. Ctrl+N clears the map. Every other edit runs only while left Ctrl is
 * up, so the Ctrl shortcuts do not also trigger the plain S, L or N handling. Those edits act on
 * the selected entries of fixed arrays (objects, gravity fields, switches, backdrops, turrets,
 * regions, enemy emitters), each scanned from index 0 up to its own pointer counter with null
 * slots skipped.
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
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;
namespace ValmeRa
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Takes the GameTime by reference only to pass it on to OutputHandler.WriteMsg. Edge
        /// checks compare kb with lastkb and Pad1 with LastPad1, and this method sets those
        /// previous states only after a map load, so they must already hold the previous frame's
        /// input when it is called. Held-key branches change values once per call, so their rate of
        /// change follows the call rate.
        /// </summary>
        public void LevelEditorInputHandler(ref GameTime time)
        {
                // SaveCompleate is cleared here, so the "Save Complete" message is written once
                // each time the flag is raised.
                if (SaveCompleate)
                {
                    SaveCompleate = false;
                    OutputHandler.WriteMsg("Save Complete", ref time, Color.White, true);
                }

                // Ctrl+S counts only on the frame S goes down, because lastkb must show S up.
                // leveleditosavereq is a second trigger for the same save path. The single |
                // evaluates both sides, which here only means the flag is read every call.
                if (((kb.IsKeyDown(Keys.LeftControl) && kb.IsKeyDown(Keys.S))
                    && lastkb.IsKeyUp(Keys.S)) | leveleditosavereq)//Save map
                {
                    // The request flag is cleared before the device check, so a request made while
                    // no device is present or while the Guide is showing is dropped, not kept for
                    // later.
                    leveleditosavereq = false;
                    // Guide.BeginShowKeyboardInput cannot run while the Guide is already visible,
                    // so the prompt opens only when a storage device exists and no Guide screen is
                    // open.
                    if (DeviceHander.MainDevice != null && !Guide.IsVisible)
                    {
                        // A null name means the level has never been saved or loaded, or was
                        // cleared by Ctrl+N, so a default is built from the signed-in gamer's tag
                        // on ProfileOne.Controler plus "level". For a tag "Abc" the default is
                        // "Abclevel".
                        if (leveleditorcurrentfilename == null)
                        {
                            leveleditorcurrentfilename = Gamer.SignedInGamers[ProfileOne.Controler].Gamertag + "level";
                        }
                        // The call returns immediately. The entered text reaches GetKeyboardInput
                        // through the AsyncCallback, with the current name as the default text,
                        // and the save goes on from there.
                        Guide.BeginShowKeyboardInput(ProfileOne.Controler, "Level Name", "Please enter the name for your level", leveleditorcurrentfilename, new AsyncCallback(GetKeyboardInput), null);
                    }
                }
                
                // Ctrl+L on its press frame, or the leveleditorloadreq flag, starts a load. The
                // flag is cleared at once, so one request leads to at most one listing.
                if ((kb.IsKeyDown(Keys.LeftControl) && kb.IsKeyDown(Keys.L) && lastkb.IsKeyUp(Keys.L)) | leveleditorloadreq)
                {
                    leveleditorloadreq = false;
                    // The catch below turns any exception from opening the container or listing
                    // files into the same "no levels" message that an empty folder gives.
                    try
                    {
                        // The files are listed only when GotDevice equals 2 and a device object
                        // exists. Otherwise nothing happens and no message is shown.
                        if (DeviceHander.GotDevice == 2 && DeviceHander.MainDevice != null)//Load map
                        {
                            StorageContainer Container = DeviceHander.MainDevice.OpenContainer("Levels");
                            try
                            {
                                // Only names matching *.map are collected. The result replaces the
                                // shared filenames array that the load step below indexes with
                                // filenumberselected.
                                filenames = Directory.GetFiles(Container.Path, "*.map");
                            }
                            finally
                            {
                                // The container is disposed in finally, so it is released even
                                // when the directory listing throws. The paths were already copied
                                // into filenames, so later code no longer needs the container.
                                Container.Dispose();
                            }
                            // Directory parts are stripped so that each entry is a bare name such
                            // as "level1.map". That bare name is what LevelSavingLoading.Load and
                            // leveleditorcurrentfilename receive later.
                            for (int i = 0; i < filenames.Length; i++)
                            {
                                filenames[i] = Path.GetFileName(filenames[i]);
                            }
                            // LoadFromFile is raised only when at least one map exists. The code
                            // that shows the list and sets LoadAMapFile and filenumberselected is
                            // not in this method.
                            if (filenames.Length > 0)
                            {
                                LoadFromFile = true;
                            }
                            else
                            {
                                MessageBoxHander.NewMsg("Error", "There are no levels to load");
                            }
                        }
                    }
                    catch
                    {
                        MessageBoxHander.NewMsg("Error", "There are no levels to load");
                    }
                }
                // Runs the load picked from the list. Both the flag and the in-game menu are
                // cleared first, so the load happens once and the menu closes even when nothing
                // was chosen.
                if (LoadAMapFile)
                {
                    LoadAMapFile = false;
                    InGameMenu = false;
                    // A negative filenumberselected means no entry was chosen. In that case
                    // nothing is loaded and the current file name stays as it was.
                    if (filenumberselected >= 0)
                    {
                        LevelSavingLoading.Load(filenames[filenumberselected], true, false);
                    }
                    // The previous input is set equal to the current input, so every "pressed now,
                    // released before" check later in this call is false. The same press that
                    // confirmed the file choice therefore cannot also start a test run or toggle
                    // something.
                    lastkb = kb;
                    LastPad1 = Pad1;
                    if(filenumberselected >= 0)
                    {
                        // The loaded name is kept as the default for the next save prompt.
                        // xboxsubstring takes its first four characters, so "cave.map" gives
                        // "cave". Names found by the *.map search end in ".map", so they have at
                        // least four characters and Substring(0, 4) has enough to cut.
                        leveleditorcurrentfilename = filenames[filenumberselected];
                        xboxsubstring = filenames[filenumberselected].Substring(0, 4);
                    }
                }
                // Ctrl+N on its press frame loads an empty name, which leaves an empty level. It
                // needs a storage device. Clearing the current name makes the next save prompt
                // fall back to the gamertag default.
                if (kb.IsKeyDown(Keys.LeftControl) && kb.IsKeyDown(Keys.N) && lastkb.IsKeyUp(Keys.N) && DeviceHander.MainDevice != null)//Cleat map
                {
                    LevelSavingLoading.Load("", true, false);
                    leveleditorcurrentfilename = null;
                }
                // Everything below runs only while left Ctrl is up, so Ctrl+S, Ctrl+L and Ctrl+N
                // never also run the friction, gravity or test handling bound to the bare S, L and
                // N letters.
                if (kb.IsKeyUp(Keys.LeftControl))
                {
                    // T on its press frame, or Back on the frame it goes down, switches from
                    // editing to a test run of the current level.
                    if ((kb.IsKeyDown(Keys.T) && lastkb.IsKeyUp(Keys.T)) | (Pad1.Buttons.Back == ButtonState.Pressed && LastPad1.Buttons.Back == ButtonState.Released))//test map
                    {
                        // A zero vector at StartLocs[0] is taken to mean the first start location
                        // was never placed, so testing is refused and an error box is shown.
                        if (StartLocs[0] == Vector2.Zero)
                        {
                            MessageBoxHander.NewMsg("Error", "You must have a start location", "to test the level");
                        } else{
                        // For each non-null player up to NumberOfPlayers, the body is enabled,
                        // placed at that player's start location, set upright and given 3 health.
                        // CreateLevelStart is called only after every player has been placed.
                        GameMode = true;
                        for (int i = 0; i < NumberOfPlayers; i++)
                        {
                            if (Players[i] != null)
                            {
                                Players[i].body.Enabled = true;
                                Players[i].body.Position = StartLocs[i];
                                Players[i].Helth = 3;
                                Players[i].body.Rotation = 0;
                            }
                        }
                        CreateLevelStart();
                        }
                    }

                    if (kb.IsKeyDown(Keys.P) && lastkb.IsKeyUp(Keys.P))
                    {
                        // P toggles on each press frame, so holding the key does not make it
                        // flicker.
                        PrintScreenMode = !PrintScreenMode;
                    }
                    // deleteobj is a confirmation state that the Delete key or Y button below
                    // turns on. It is checked before those keys, so confirming starts on the call
                    // after the flag is set.
                    if (deleteobj)
                    {
                        // Keyboard A confirms while held, but pad A confirms only on the frame it
                        // goes down. Either one clears the flag before DeleteObject runs, so each
                        // confirmation deletes once.
                        if (kb.IsKeyDown(Keys.A) | (Pad1.IsButtonDown(Buttons.A) && LastPad1.IsButtonUp(Buttons.A)))
                        {
                            deleteobj = false;
                            DeleteObject();
                        }
                        // B cancels without deleting. Keyboard B also sets _EndPos further down,
                        // so a cancel with B also moves the end point of selected objects to the
                        // mouse.
                        if (kb.IsKeyDown(Keys.B) | (Pad1.IsButtonDown(Buttons.B) && LastPad1.IsButtonUp(Buttons.B)))
                        {
                            deleteobj = false;
                        }
                    }
                    //hook gravity field to switch
                    if (gameMouse.Rbutton == ButtonState.Pressed && gameMouse.lastRbutton == ButtonState.Released && ButtonHandler.buttonSelect == -1){
                        Boolean done = false;
                        if (done == false)
                        {
                            // For each selected switch, every gravity field whose rectangle
                            // contains the mouse's game-world position is checked in index order
                            // without a break, so when fields overlap the switch stores the
                            // highest matching index.
                            for (int i = 0; i < SwitchPointer; i++)
                            {
                                if (GameSwitchs[i] != null && GameSwitchs[i].Selected)
                                {
                                    for (int a = 0; a < gravityfieldpointer; a++)
                                    {
                                        // The float mouse position is cut to int before
                                        // Rectangle.Contains. A point at (99.7, 50.2) is tested as
                                        // (99, 50).
                                        if ((GameGravityFields[a] != null) && (GameGravityFields[a].rect.Contains((int)gameMouse.RealGamePos.X, (int)gameMouse.RealGamePos.Y)))
                                        {
                                            GameSwitchs[i].gravityfieldid = a;
                                            done = true;
                                        }
                                    }
                                }
                            }
                        }
                        // Region linking runs only when no switch was linked on this click, so one
                        // right-click links switches or regions but never both.
                        if (done == false)
                        {
                            for (int i = 0; i < RegionPointer; i++)
                            {
                                if (GameRegions[i] != null)
                                {
                                    if (GameRegions[i].Selected )
                                    {
                                        for (int z = 0; z < EnimeyEmitterPointer; z++)
                                        {
                                            if (GameEnimeyEmitters[z] != null)
                                            {
                                                // An emitter counts as under the cursor when its
                                                // collision shape contains the mouse point. As with
                                                // the switches, the last matching emitter index
                                                // wins.
                                                if ((GameEnimeyEmitters[z].Col.Collide(gameMouse.RealGamePos)))
                                                {
                                                    // The emitter index is stored as a byte, so indices
                                                    // 0 to 255 keep their value and higher ones wrap:
                                                    // index 256 becomes 0.
                                                    GameRegions[i].idnumber = (byte)z;
                                                    done = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        
                        
                    }
                    // Delete or Y sets the confirmation state while held, and nothing here clears
                    // it. The state ends only through the A or B handling above.
                    if (kb.IsKeyDown(Keys.Delete) | (Pad1.Buttons.Y == ButtonState.Pressed))
                    {
                        deleteobj = true;
                    }
                    //toggles mode on objects
                    if ((kb.IsKeyDown(Keys.Space) && lastkb.IsKeyUp(Keys.Space)) | (Pad1.DPad.Up == ButtonState.Pressed && LastPad1.DPad.Up == ButtonState.Released))
                    {
                        for (int i = 0; i < SwitchPointer; i++)
                        {
                            if (GameSwitchs[i] != null && GameSwitchs[i].Selected)
                            {
                                GameSwitchs[i].Pan = !GameSwitchs[i].Pan;
                            }
                        }
                    }
                     //used to change the size or strength of individual objects/gravity
                    if (kb.IsKeyDown(Keys.Up) || (Pad1.ThumbSticks.Right.Y >= 0.2f) && (Pad1.Triggers.Right < 0.5f))
                    {
                        // nothingSelected sets a priority order: objects, then rectangular gravity
                        // fields, switches, backdrops, turrets and emitters. Only the first kind
                        // that has a selected member is changed. If both an object and a turret
                        // are selected, only the object changes.
                        Boolean nothingSelected = true;
                        for (int i = 0; i < ObjectPointer; i++)
                        {
                            if (GameObjects[i] != null)
                            {
                                if (GameObjects[i].Selected)
                                {
                                    nothingSelected = false;
                                    // Restitution rises 0.01 per call and is clamped at 1. From
                                    // 0.97 it reaches 1 after three calls and stays there.
                                    GameObjects[i].Col.RestitutionCoefficient += 0.01f;
                                    if (GameObjects[i].Col.RestitutionCoefficient > 1)
                                    {
                                        GameObjects[i].Col.RestitutionCoefficient = 1;
                                    }
                                }
                            }
                        }
                        if (nothingSelected)
                        {
                            for (int i = 0; i < gravityfieldpointer; i++)
                            {
                                if (GameGravityFields[i] != null)
                                {
                                    // Only rectangular fields are resized here, so a selected
                                    // non-rectangular field does not stop the chain. Up makes the
                                    // height smaller in steps of 10 while it is above 10. A height
                                    // of 35 goes 25, 15, 5 and then stops.
                                    if (GameGravityFields[i].Selected && GameGravityFields[i].RectField)
                                    {
                                        nothingSelected = false;
                                        if (GameGravityFields[i].rect.Height > 10)
                                        {
                                            GameGravityFields[i].rect.Height -= 10;
                                        }
                                    }
                                }
                            }
                        }
                        if (nothingSelected)
                        {
                            for (int i = 0; i < SwitchPointer; i++)
                            {
                                if (GameSwitchs[i] != null && GameSwitchs[i].Selected)
                                {
                                    nothingSelected = false;
                                    // The switch timer grows by 10 per call while held, with no
                                    // upper limit.
                                    GameSwitchs[i].timer += 10;
                                }
                            }
                        }
                        
                        // Backdrop layers change only on the press frame, when the Up key was up
                        // and the stick was below 0.2 last time. Holding the input therefore moves
                        // a backdrop one step and no more.
                        if (lastkb.IsKeyUp(Keys.Up))
                        {

                            if (LastPad1.ThumbSticks.Right.Y < 0.2f)
                            {
                                if (nothingSelected)
                                {
                                    for (int i = 0; i < BackdropPointer; i++)
                                    {
                                        if (GameBackDrops[i] != null && GameBackDrops[i].Selected)
                                        {
                                            nothingSelected = false;
                                            // Layers at or above 1.5 are not changed. Below 1 the
                                            // layer rises by 0.1 per press, and from 1 up to 1.5
                                            // by 0.0001 per press. Each step also moves the
                                            // backdrop by a tenth of the camera position, the same
                                            // amount the Down step takes away.
                                            if (GameBackDrops[i].Layer < 1.5f)
                                            {
                                                GameBackDrops[i].Pos += Camera.pos*0.1f;
                                                
                                                if (GameBackDrops[i].Layer >= 1)
                                                {
                                                    GameBackDrops[i].Layer += 0.0001f;
                                                }
                                                else
                                                {
                                                    GameBackDrops[i].Layer += 0.1f;
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                        }


                        if (nothingSelected)
                        {
                            for (int i = 0; i < TurretPointer; i++)
                            {
                                if (GameTurrets[i] != null && GameTurrets[i].Selected)
                                {
                                    nothingSelected = false;
                                    // The turret target area rises by 1 per call while held and
                                    // stops at 1000. 998 becomes 999 and then 1000.
                                    if (GameTurrets[i].TargetArea < 1000)
                                    {
                                        GameTurrets[i].TargetArea++;
                                    }
                                }
                            }
                        }

                        if (nothingSelected)
                        {
                            for (int i = 0; i < EnimeyEmitterPointer; i++)
                            {
                                if (GameEnimeyEmitters[i] != null && GameEnimeyEmitters[i].Selected)
                                {
                                    nothingSelected = false;
                                    // The emitter release time grows by 10 per call while held,
                                    // with no upper limit.
                                    GameEnimeyEmitters[i].TimeRequiredToRelease += 10f;
                                }
                            }
                        }
                    }
                    // Down arrow, or the right stick pushed down to -0.2 or less with the right
                    // trigger under half, mirrors the Up handling with the same priority order.
                    // Here the stick limit and the trigger limit are grouped explicitly.
                    if (kb.IsKeyDown(Keys.Down) || ((Pad1.ThumbSticks.Right.Y <= -0.2f) && (Pad1.Triggers.Right < 0.5f)))
                    {

                        Boolean nothingSelected = true;
                        for (int i = 0; i < ObjectPointer; i++)
                        {
                            if (GameObjects[i] != null)
                            {
                                if (GameObjects[i].Selected)
                                {
                                    nothingSelected = false;
                                    // Restitution falls 0.01 per call and is clamped at 0.
                                    GameObjects[i].Col.RestitutionCoefficient -= 0.01f;
                                    if (GameObjects[i].Col.RestitutionCoefficient < 0)
                                    {
                                        GameObjects[i].Col.RestitutionCoefficient = 0;
                                    }
                                }
                            }
                        }
                        if (nothingSelected)
                        {
                            for (int i = 0; i < gravityfieldpointer; i++)
                            {
                                if (GameGravityFields[i] != null)
                                {
                                    if (GameGravityFields[i].Selected && GameGravityFields[i].RectField)
                                    {
                                        nothingSelected = false;
                                        // Down makes rectangular fields taller by 10 per call
                                        // while the height is under 3000. The check comes before
                                        // the add, so a height of 2995 becomes 3005 and then
                                        // stops.
                                        if (GameGravityFields[i].rect.Height < 3000)
                                        {
                                            GameGravityFields[i].rect.Height += 10;
                                        }
                                    }
                                }
                            }
                        }
                        if (nothingSelected)
                        {
                            for (int i = 0; i < SwitchPointer; i++)
                            {
                                if (GameSwitchs[i] != null && GameSwitchs[i].Selected)
                                {
                                    nothingSelected = false;
                                    // The timer falls by 10 only while it is above 0. 30 becomes
                                    // 20, 10, 0 and then stops.
                                    if (GameSwitchs[i].timer > 0)
                                    {
                                        GameSwitchs[i].timer -= 10;
                                    }
                                }
                            }
                        }
                        

                        // As with Up, a backdrop steps back only on the press frame. Layers at 0.1
                        // or below are not changed. Each step takes away 0.1 from the layer and a
                        // tenth of the camera position from the backdrop's position.
                        if (lastkb.IsKeyUp(Keys.Down))
                        {
                            if (LastPad1.ThumbSticks.Right.Y > -0.2f)
                            {
                                if (nothingSelected)
                                {
                                    for (int i = 0; i < BackdropPointer; i++)
                                    {
                                        if (GameBackDrops[i] != null && GameBackDrops[i].Selected)
                                        {
                                            nothingSelected = false;
                                            if (GameBackDrops[i].Layer > 0.1)
                                            {
                                                GameBackDrops[i].Pos -= Camera.pos*0.1f;
                                                GameBackDrops[i].Layer -= 0.1f;

                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (nothingSelected)
                        {
                            for (int i = 0; i < TurretPointer; i++)
                            {
                                if (GameTurrets[i] != null && GameTurrets[i].Selected)
                                {
                                    nothingSelected = false;
                                    // The turret target area falls by 1 per call and stops at 10.
                                    if (GameTurrets[i].TargetArea > 10)
                                    {
                                        GameTurrets[i].TargetArea--;
                                    }
                                }
                            }
                        }

                        if (nothingSelected)
                        {
                            for (int i = 0; i < EnimeyEmitterPointer; i++)
                            {
                                if (GameEnimeyEmitters[i] != null && GameEnimeyEmitters[i].Selected)
                                {
                                    nothingSelected = false;
                                    // The release time falls by 10 only while it is above 100. 125
                                    // becomes 115, 105, 95 and then stops.
                                    if (GameEnimeyEmitters[i].TimeRequiredToRelease > 100)
                                    {
                                        GameEnimeyEmitters[i].TimeRequiredToRelease -= 10f;
                                    }
                                }
                            }
                        }
                    }
                    // Right arrow, or the right stick pushed right at least 0.2 with the trigger
                    // under half. Its priority order is objects, then any selected gravity field,
                    // regions and emitters.
                    if (kb.IsKeyDown(Keys.Right) || ((Pad1.ThumbSticks.Right.X >= 0.2f) && (Pad1.Triggers.Right < 0.5f)))
                    {

                        Boolean nothingSelected = true;
                        for (int i = 0; i < ObjectPointer; i++)
                        {
                            if (GameObjects[i] != null)
                            {
                                if (GameObjects[i].Selected)
                                {
                                    nothingSelected = false;
                                    // Static objects are rotated and dynamic ones get more mass.
                                    // When a pad is connected, the 0.05 rotation step is scaled by
                                    // the stick deflection, so a stick at 0.4 turns the object
                                    // 0.02 per call.
                                    if (GameObjects[i].body.IsStatic)
                                    {
                                        if (Pad1.IsConnected == false)
                                        {
                                            GameObjects[i].body.Rotation += 0.05f;
                                        }
                                        else
                                        {
                                            GameObjects[i].body.Rotation += (0.05f * Pad1.ThumbSticks.Right.X);
                                        }
                                    }
                                    else
                                    {
                                        if (Pad1.IsConnected == false)
                                        {
                                            // Without a pad each call adds 0.5 to the mass. With a
                                            // pad the step is scaled by the stick's X value, so
                                            // 0.6 adds 0.3.
                                            GameObjects[i].body.Mass += 0.5f;
                                        }
                                        else
                                        {
                                            GameObjects[i].body.Mass += (0.5f * Pad1.ThumbSticks.Right.X);
                                        }
                                        // The moment of inertia is recomputed as mass times (width
                                        // squared plus height squared) over 12, the formula for a
                                        // solid rectangle, so rotation stays consistent with the
                                        // new mass. Mass 2 with size 30 by 40 gives 2 × 2500 / 12
                                        // ≈ 416.7.
                                        GameObjects[i].body.MomentOfInertia = (GameObjects[i].body.Mass * ((GameObjects[i].size.X * GameObjects[i].size.X) + (GameObjects[i].size.Y * GameObjects[i].size.Y))) / 12;
                                    }
                                }
                            }
                        }
                        if (nothingSelected)
                        {
                            for (int i = 0; i < gravityfieldpointer; i++)
                            {
                                // Unlike the Up and Down handling, any selected gravity field is
                                // widened here, not only rectangular ones. The width grows while
                                // it is below 8000.
                                if (GameGravityFields[i] != null && GameGravityFields[i].Selected)
                                {
                                    nothingSelected = false;
                                    if (Pad1.IsConnected == false)
                                    {
                                        if (GameGravityFields[i].rect.Width < 8000)
                                        {
                                            GameGravityFields[i].rect.Width += 10;
                                        }
                                    }
                                    else if (GameGravityFields[i].rect.Width < 8000)
                                    {
                                        // The pad step is cut to int, so a stick at 0.35 adds
                                        // (int)3.5 = 3. A stick just past the 0.2 limit adds 2.
                                        GameGravityFields[i].rect.Width += (int)(10f * Pad1.ThumbSticks.Right.X);
                                    }
                                }
                            }
                        }

                        if (nothingSelected)
                        {
                            for (int i = 0; i < RegionPointer; i++)
                            {
                                if (GameRegions[i] != null && GameRegions[i].Selected)
                                {
                                    nothingSelected = false;
                                    // A region's id goes up by 1 only on the press frame, when the
                                    // Right key and the stick were both released last time, so
                                    // holding Right does not count upward continuously.
                                    if (lastkb.IsKeyUp(Keys.Right))
                                    {
                                        if (LastPad1.ThumbSticks.Right.X < 0.2f)
                                        {
                                            GameRegions[i].idnumber += 1;   
                                        }
                                    }
                                }
                            }
                        }

                        // The emitter count is gated only on the keyboard's previous state.
                        // Holding Right steps it once, but holding the stick increments it every
                        // call.
                        if (nothingSelected && lastkb.IsKeyUp(Keys.Right))
                        {
                            for (int i = 0; i < EnimeyEmitterPointer; i++)
                            {
                                if (GameEnimeyEmitters[i] != null && GameEnimeyEmitters[i].Selected)
                                {
                                    nothingSelected = false;

                                    GameEnimeyEmitters[i].Base_Amout_Remaing++;

                                }
                            }
                        }
                    }
                    // Left arrow, or the right stick pushed left to -0.2 or less with the trigger
                    // under half, mirrors the Right handling.
                    if (kb.IsKeyDown(Keys.Left) || ((Pad1.ThumbSticks.Right.X <= -0.2f) && (Pad1.Triggers.Right < 0.5f)))
                    {

                        Boolean nothingSelected = true;
                        for (int i = 0; i < ObjectPointer; i++)
                        {
                            if (GameObjects[i] != null)
                            {
                                if (GameObjects[i].Selected)
                                {
                                    nothingSelected = false;
                                    if (GameObjects[i].body.IsStatic)
                                    {
                                        if (Pad1.IsConnected == false)
                                        {
                                            GameObjects[i].body.Rotation -= 0.05f;
                                        }
                                        else
                                        {
                                            // The stick's X is negative here, so it is negated to
                                            // get a positive size for the step, which is then
                                            // taken away. At -0.6 the rotation drops by 0.03 per
                                            // call.
                                            GameObjects[i].body.Rotation -= (0.05f * (-Pad1.ThumbSticks.Right.X));
                                        }
                                    }
                                    else
                                    {
                                        // Mass is lowered only while it is above 1, and the step
                                        // can take it under 1. 1.3 becomes 0.8 and then stops. The
                                        // inertia is recomputed after each step, as in the Right
                                        // handling.
                                        if (GameObjects[i].body.Mass > 1)
                                        {
                                            if (Pad1.IsConnected == false)
                                            {
                                                GameObjects[i].body.Mass -= 0.5f;
                                            }
                                            else
                                            {
                                                GameObjects[i].body.Mass -= (0.5f * (-Pad1.ThumbSticks.Right.X));
                                            }
                                            GameObjects[i].body.MomentOfInertia = (GameObjects[i].body.Mass * ((GameObjects[i].size.X * GameObjects[i].size.X) + (GameObjects[i].size.Y * GameObjects[i].size.Y))) / 12;
                                        }
                                    }
                                }
                            }
                        }

                        if (nothingSelected)
                        {
                            for (int i = 0; i < gravityfieldpointer; i++)
                            {
                                if (GameGravityFields[i] != null && GameGravityFields[i].Selected)
                                {
                                    nothingSelected = false;
                                    // The width shrinks only while it is above 10. The pad step is
                                    // scaled and cut to int like the widening step, so a stick at
                                    // -0.5 takes away 5.
                                    if (GameGravityFields[i].rect.Width > 10)
                                    {
                                        if (Pad1.IsConnected == false)
                                        {
                                            GameGravityFields[i].rect.Width -= 10;
                                        }
                                        else
                                        {
                                            GameGravityFields[i].rect.Width -= (int)(10f * (-Pad1.ThumbSticks.Right.X));
                                        }
                                    }
                                }
                            }
                        }
                        if (nothingSelected)
                        {
                            for (int i = 0; i < RegionPointer; i++)
                            {
                                if (GameRegions[i] != null && GameRegions[i].Selected)
                                {
                                    nothingSelected = false;
                                    // A region's id goes down by 1 only on the press frame.
                                    // Afterwards it is pulled back to 0 if it dropped below zero.
                                    if (lastkb.IsKeyUp(Keys.Left))
                                    {
                                        if (LastPad1.ThumbSticks.Right.X > -0.2f)
                                        {
                                            GameRegions[i].idnumber -= 1;
                                        }
                                    }
                                    if (GameRegions[i].idnumber < 0)
                                    {
                                        GameRegions[i].idnumber = 0;
                                    }
                                }
                            }
                        }
                        // The emitter count drops by 1 per keyboard press, or per call while the
                        // stick is held, and never goes below 1.
                        if (nothingSelected && lastkb.IsKeyUp(Keys.Left))
                        {
                            for (int i = 0; i < EnimeyEmitterPointer; i++)
                            {
                                if (GameEnimeyEmitters[i] != null && GameEnimeyEmitters[i].Selected)
                                {
                                    nothingSelected = false;
                                        if (GameEnimeyEmitters[i].Base_Amout_Remaing > 1)
                                        {
                                            GameEnimeyEmitters[i].Base_Amout_Remaing -= 1;
                                        }
                                }
                            }
                        }
                    }
                    
                    // W, or the trigger past half with the stick pushed up, raises friction on
                    // selected objects. If no object is selected, it changes the selected gravity
                    // fields instead. The key is not edge-checked, so the change repeats while
                    // held.
                    if (kb.IsKeyDown(Keys.W) | ((Pad1.Triggers.Right > 0.5f) && (Pad1.ThumbSticks.Right.Y > 0.2f)))//changing friction and chageing gravity direction
                    {
                        Boolean go = true;
                        for (int i = 0; i < ObjectPointer; i++)
                        {
                            if (GameObjects[i] != null && GameObjects[i].Selected)
                            {
                                // Friction rises 0.01 while it is below 1, and the clamp right
                                // after caps any overshoot at exactly 1.
                                if (GameObjects[i].Col.FrictionCoefficient < 1)
                                {
                                    GameObjects[i].Col.FrictionCoefficient += 0.01f;
                                }
                                if (GameObjects[i].Col.FrictionCoefficient > 1)
                                {
                                    GameObjects[i].Col.FrictionCoefficient = 1;
                                }
                                go = false;
                            }
                        }
                        if (go)
                        {
                            for (int i = 0; i < gravityfieldpointer; i++)
                            {
                                if (GameGravityFields[i] != null && GameGravityFields[i].Selected)
                                {
                                    // Rectangular fields have their gravity vector moved by -0.1
                                    // on Y. Other selected fields have their Strength lowered
                                    // instead. A Strength of 0.05 drops to about -0.05 and is then
                                    // set to 0 on the next call.
                                    if (GameGravityFields[i].RectField)
                                    {
                                        GameGravityFields[i].gravity.Y -= 0.1f;
                                        go = false;
                                    }
                                    else
                                    {
                                        if (GameGravityFields[i].Strength > 0)
                                        {
                                            GameGravityFields[i].Strength -= 0.1f;
                                        }
                                        else
                                        {
                                            GameGravityFields[i].Strength = 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // S, or the trigger past half with the stick pushed down, is the reverse of W.
                    // Ctrl+S never reaches this point, because the whole block needs left Ctrl up.
                    if (kb.IsKeyDown(Keys.S) | ((Pad1.Triggers.Right > 0.5f) && (Pad1.ThumbSticks.Right.Y < -0.2f)))
                    {
                        Boolean done = true;
                        for (int i = 0; i < ObjectPointer; i++)
                        {
                            if (GameObjects[i] != null && GameObjects[i].Selected)
                            {
                                // Friction falls 0.01 while it is above 0 and is clamped at 0.
                                if (GameObjects[i].Col.FrictionCoefficient > 0)
                                {
                                    GameObjects[i].Col.FrictionCoefficient -= 0.01f;
                                }
                                if (GameObjects[i].Col.FrictionCoefficient < 0)
                                {
                                    GameObjects[i].Col.FrictionCoefficient = 0;
                                }
                                done = false;
                            }
                        }
                        if (done)
                        {
                            for (int i = 0; i < gravityfieldpointer; i++)
                            {
                                if (GameGravityFields[i] != null && GameGravityFields[i].Selected)
                                {
                                    // Rectangular fields have gravity.Y raised by 0.1. Other
                                    // fields have their Strength raised by 0.1 per call, with no
                                    // upper limit.
                                    if (GameGravityFields[i].RectField)
                                    {
                                        GameGravityFields[i].gravity.Y += 0.1f;
                                    }
                                    else
                                    {
                                        GameGravityFields[i].Strength += 0.1f;
                                    }
                                }
                            }
                        }
                    }
                    // A, or the trigger past half with the stick pushed left, moves the gravity X
                    // of selected rectangular fields by -0.1 per call. Objects are not involved,
                    // and the key repeats while held.
                    if (kb.IsKeyDown(Keys.A) | ((Pad1.Triggers.Right > 0.5f) && (Pad1.ThumbSticks.Right.X < -0.2f)))
                    {

                        for (int i = 0; i < gravityfieldpointer; i++)
                        {
                            if (GameGravityFields[i] != null && GameGravityFields[i].Selected && GameGravityFields[i].RectField)
                            {
                                GameGravityFields[i].gravity.X -= 0.1f;
                            }
                        }
                    }
                    // D, or the trigger past half with the stick pushed right, moves the gravity X
                    // by +0.1 per call. Alt+Shift+D below also holds D, so it changes selected
                    // rectangular fields as well.
                    if (kb.IsKeyDown(Keys.D) | ((Pad1.Triggers.Right > 0.5f) && (Pad1.ThumbSticks.Right.X > 0.2f)))
                    {

                        for (int i = 0; i < gravityfieldpointer; i++)
                        {
                            if (GameGravityFields[i] != null && GameGravityFields[i].Selected && GameGravityFields[i].RectField)
                            {
                                GameGravityFields[i].gravity.X += 0.1f;
                            }
                        }
                    }
                    //short cuts for switchs
                    if ((kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter)) || (Pad1.Buttons.X == ButtonState.Pressed))
                    {
                        if (LastPad1.Buttons.X == ButtonState.Released)
                        {
                            for (int i = 0; i < gravityfieldpointer; i++)
                            {
                                if (GameGravityFields[i] != null && GameGravityFields[i].Selected)
                                {
                                    // One press flips the on state of every selected gravity field
                                    // and StayOn of every selected switch together.
                                    GameGravityFields[i].on = !GameGravityFields[i].on;
                                }
                            }
                            for (int i = 0; i < SwitchPointer; i++)
                            {
                                if (GameSwitchs[i] != null && GameSwitchs[i].Selected)
                                {
                                    GameSwitchs[i].StayOn = !GameSwitchs[i].StayOn;
                                }
                            }
                        }
                    }
                    // While Alt+Shift+D is held, every non-static object has its body and
                    // collision shape removed from the physics simulator and its slot set to null.
                    // ObjectPointer is not changed, so later loops just skip the empty slots.
                    if (kb.IsKeyDown(Keys.LeftAlt) && kb.IsKeyDown(Keys.LeftShift) && kb.IsKeyDown(Keys.D))
                    {
                        for (int i = 0; i < ObjectPointer; i++)
                        {
                            if (GameObjects[i] != null && !GameObjects[i].body.IsStatic)
                            {
                                physicsSimulator.Remove(GameObjects[i].body);
                                physicsSimulator.Remove(GameObjects[i].Col);
                                GameObjects[i] = null;
                            }
                        }
                    }
                    // Left Alt with the arrows changes the MaxCam bounds by 1 per call while held.
                    // The arrow handling above still runs, so selected items change at the same
                    // time.
                    if (kb.IsKeyDown(Keys.LeftAlt))
                    {//changes camerabounds
                        if (kb.IsKeyDown(Keys.Left))
                        {
                            MaxCamX--;
                        }
                        if (kb.IsKeyDown(Keys.Right))
                        {
                            MaxCamX++;
                        }
                        if (kb.IsKeyDown(Keys.Up))
                        {
                            MaxCamY--;
                        }
                        if (kb.IsKeyDown(Keys.Down))
                        {
                            MaxCamY++;
                        }
                    }
                     // Left Shift with the arrows changes the MinCam values in the same way, 1 per
                     // call while held.
                     if (kb.IsKeyDown(Keys.LeftShift))
                    {
                        if (kb.IsKeyDown(Keys.Left))//changes deadzones
                        {
                            MinCamX--;
                        }
                        if (kb.IsKeyDown(Keys.Right))
                        {
                            MinCamX++;
                        }
                        if (kb.IsKeyDown(Keys.Up))
                        {
                            MinCamY--;
                        }
                        if (kb.IsKeyDown(Keys.Down))
                        {
                            MinCamY++;
                        }
                    }
                    // The number keys set the enemy type of selected emitters: 1 through 9 give
                    // types 0 to 8, 0 gives type 9 and Tab below gives type 10. They are not
                    // edge-checked, but setting the same value again has no further effect.
                    if (kb.IsKeyDown(Keys.D1))//type of enemies from emmiter
                    {
                        for (int i = 0; i < EnimeyEmitterPointer; i++)
                        {
                            if (GameEnimeyEmitters[i] != null && GameEnimeyEmitters[i].Selected)
                            {
                                GameEnimeyEmitters[i].EnemyType = 0;
                            }
                        }
                    }
                    if (kb.IsKeyDown(Keys.D2))
                    {
                        for (int i = 0; i < EnimeyEmitterPointer; i++)
                        {
                            if (GameEnimeyEmitters[i] != null && GameEnimeyEmitters[i].Selected)
                            {
                                GameEnimeyEmitters[i].EnemyType = 1;
                            }
                        }
                    }
                    if (kb.IsKeyDown(Keys.D3))
                    {
                        for (int i = 0; i < EnimeyEmitterPointer; i++)
                        {
                            if (GameEnimeyEmitters[i] != null && GameEnimeyEmitters[i].Selected)
                            {
                                GameEnimeyEmitters[i].EnemyType = 2;
                            }
                        }
                    }
                    if (kb.IsKeyDown(Keys.D4))
                    {
                        for (int i = 0; i < EnimeyEmitterPointer; i++)
                        {
                            if (GameEnimeyEmitters[i] != null && GameEnimeyEmitters[i].Selected)
                            {
                                GameEnimeyEmitters[i].EnemyType = 3;
                            }
                        }
                    }
                    if (kb.IsKeyDown(Keys.D5))
                    {
                        for (int i = 0; i < EnimeyEmitterPointer; i++)
                        {
                            if (GameEnimeyEmitters[i] != null && GameEnimeyEmitters[i].Selected)
                            {
                                GameEnimeyEmitters[i].EnemyType = 4;
                            }
                        }
                    }
                    if (kb.IsKeyDown(Keys.D6))
                    {
                        for (int i = 0; i < EnimeyEmitterPointer; i++)
                        {
                            if (GameEnimeyEmitters[i] != null && GameEnimeyEmitters[i].Selected)
                            {
                                GameEnimeyEmitters[i].EnemyType = 5;
                            }
                        }
                    }
                    if (kb.IsKeyDown(Keys.D7))
                    {
                        for (int i = 0; i < EnimeyEmitterPointer; i++)
                        {
                            if (GameEnimeyEmitters[i] != null && GameEnimeyEmitters[i].Selected)
                            {
                                GameEnimeyEmitters[i].EnemyType = 6;
                            }
                        }
                    }
                    if (kb.IsKeyDown(Keys.D8))
                    {
                        for (int i = 0; i < EnimeyEmitterPointer; i++)
                        {
                            if (GameEnimeyEmitters[i] != null && GameEnimeyEmitters[i].Selected)
                            {
                                GameEnimeyEmitters[i].EnemyType = 7;
                            }
                        }
                    }
                    if (kb.IsKeyDown(Keys.D9))
                    {
                        for (int i = 0; i < EnimeyEmitterPointer; i++)
                        {
                            if (GameEnimeyEmitters[i] != null && GameEnimeyEmitters[i].Selected)
                            {
                                GameEnimeyEmitters[i].EnemyType = 8;
                            }
                        }
                    }
                    if (kb.IsKeyDown(Keys.D0))
                    {
                        for (int i = 0; i < EnimeyEmitterPointer; i++)
                        {
                            if (GameEnimeyEmitters[i] != null && GameEnimeyEmitters[i].Selected)
                            {
                                GameEnimeyEmitters[i].EnemyType = 9;
                            }
                        }
                    }
                    if (kb.IsKeyDown(Keys.Tab))
                    {
                        for (int i = 0; i < EnimeyEmitterPointer; i++)
                        {
                            if (GameEnimeyEmitters[i] != null && GameEnimeyEmitters[i].Selected)
                            {
                                GameEnimeyEmitters[i].EnemyType = 10;
                            }
                        }
                    }

                    // C on its press frame, or D-pad Up on the frame it goes down, flips RotateCam
                    // on selected gravity fields. D-pad Up flips Pan on selected switches in the
                    // same call.
                    if ((kb.IsKeyDown(Keys.C) && lastkb.IsKeyUp(Keys.C)) | (Pad1.DPad.Up == ButtonState.Pressed && LastPad1.DPad.Up == ButtonState.Released))//used to toggle hook on grav fields to rotateing cams
                    {
                        for (int i = 0; i < gravityfieldpointer; i++)
                        {
                            if (GameGravityFields[i] != null && GameGravityFields[i].Selected)
                            {
                                GameGravityFields[i].RotateCam = !GameGravityFields[i].RotateCam;
                            }
                        }
                    }
                    // X and Y on their press frames flip the X and Y axis locks of selected
                    // backdrops.
                    if (kb.IsKeyDown(Keys.X) && lastkb.IsKeyUp(Keys.X))
                    {
                        for (int i = 0; i < BackdropPointer; i++)
                        {
                            if (GameBackDrops[i] != null && GameBackDrops[i].Selected)
                            {
                                GameBackDrops[i].LockXAxis = !GameBackDrops[i].LockXAxis;
                            }
                        }
                    }
                    if (kb.IsKeyDown(Keys.Y) && lastkb.IsKeyUp(Keys.Y))
                    {
                        for (int i = 0; i < BackdropPointer; i++)
                        {
                            if (GameBackDrops[i] != null && GameBackDrops[i].Selected)
                            {
                                GameBackDrops[i].LockYAxis = !GameBackDrops[i].LockYAxis;
                            }
                        }
                    }
                    // While V is held, the start position of selected objects follows the mouse's
                    // game-world position on every call. The last position before release is the
                    // one kept.
                    if (kb.IsKeyDown(Keys.V))
                    {
                        for (int i = 0; i < ObjectPointer; i++)
                        {
                            if (GameObjects[i] != null && GameObjects[i].Selected)
                            {
                                GameObjects[i]._StartPos = gameMouse.RealGamePos;
                            }
                        }
                    }
                    // B sets the end position in the same way. When a delete is pending, the same
                    // B press also cancels it above.
                    if (kb.IsKeyDown(Keys.B))
                    {
                        for (int i = 0; i < ObjectPointer; i++)
                        {
                            if (GameObjects[i] != null && GameObjects[i].Selected)
                            {
                                GameObjects[i]._EndPos = gameMouse.RealGamePos;
                            }
                        }
                    }
                    // M on its press frame flips whether the selected objects are moving
                    // platforms. The start and end points set with V and B are kept either way.
                    if (kb.IsKeyDown(Keys.M) && lastkb.IsKeyUp(Keys.M))
                    {
                        for (int i = 0; i < ObjectPointer; i++)
                        {
                            if (GameObjects[i] != null && GameObjects[i].Selected)
                            {
                                GameObjects[i]._IsMovingPlatform = !GameObjects[i]._IsMovingPlatform;
                            }
                        }
                    }
                }
        }
    }
}
