/*
 * Advances the game by one frame: it reads the keyboard and gamepads, picks the music mode, loads
 * the player profile once storage is ready, and then hands control to exactly one of gameplay, the
 * level-complete screen, the level editor or the menus. In game or editor mode it also applies
 * editor gravity fields, steps the physics simulator and rebuilds the camera matrix. Input is
 * edge-detected by comparing the current keyboard and pad states with the copies saved at the end
 * of the previous frame, so that saving step must stay last. While the physics load flag is set, a
 * separate block lets players move markers around the loading screen. GetKeyboardInput completes
 * the on-screen keyboard prompt and turns the typed text into a level file name for saving.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;
using ProjectMercury.Emitters;
using ProjectMercury.Renderers;
using System.Threading;
using System.IO;
using System.IO.Compression;
using Microsoft.Xna.Framework.Storage;
using Level_Saving_And_Loading;
namespace ValmeRa
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Runs once per frame. The main block runs only while _Can_Load is false and sets it to
        /// true at its end. The debug, admin and loading-screen sections after it run regardless.
        /// Previous input states are stored just before the physics start signal and the base call.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // If the menus were built in trial mode but the guide no longer reports trial mode,
            // the game has left trial. Gameplay is then stopped and the menus are rebuilt so they
            // match the full game.
            if (Menus.StartedInTrialMode)
            {
                if (!Guide.IsTrialMode)
                {
                    GameMode = false;
                    Menus = new MenuClass(this);
                }
            }

            // Kept in a field so that code without a gameTime parameter, such as the night fade
            // below, can read this frame's elapsed time.
            GloableTimeSpan = gameTime;
            kb = Keyboard.GetState();
            // Grows by this frame's milliseconds on every call, whatever the game state. For
            // example, at 60 frames per second it gains about 16.7 per frame.
            TimeSincePlayDeathTrack += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            ////////////////////
            //Thread Controls//
            ////////////////////
            if (_Thread_CreateCheckPoint ||
                _Thread_CreateLevelStart ||
                _Thread_LoadCheckPoint ||
                _Thread_LoadLevelStart ||
                _Thread_Phyiscs_Prossesing_Load ||
                _Thread_Phyiscs_Prossesing_Save ||
                _Thread_Physics_LoadMapRequest ||
                _Thread_Physics_SaveMapRequest)
            {
                //
                //  Pause Game
                //
                _Thread_Busy = true;
            }
            else
            {
                //
                //  Un pause game
                //
                _Thread_Busy = false;
            }
            // The whole frame update is gated on _Can_Load. Once this block has run it sets the
            // flag to true, so it does not run again until the flag is cleared.
            if (!_Can_Load)
            {
                #region sound system


                ProfileOne.Update(ref gameTime);



                // The editor takes priority only when gameplay is off. Gameplay picks a track mode
                // from MusicGameModes, and every other state falls back to the menu music.
                if (LevelEditorMode && !GameMode)
                {
                    Soundsystem.setmode("leveleditor");
                }
                else if (GameMode)
                {
                    Soundsystem.setmode(MusicGameModes[Soundsystem.EffectSystem.randomNumber.Next(1)]);
                }
                else
                {
                    Soundsystem.setmode("menu");
                }
                Soundsystem.Update();

                #endregion





                #region Everything else

                #region Storage Device Stuff
                // Storage and profile loading are skipped while the splash screen is up, and also
                // when no gamer is signed in on player one's controller.
                if (Menus.CurrentMenu != "splashscreen")
                {

                    if (SignedInGamer.SignedInGamers[ProfileOne.Controler] != null)
                    {
                        DeviceHander.getdevice(ref gameTime, ProfileOne.Controler);
                        DeviceHander.Update(ProfileOne.Controler, ref gameTime);
                        // A pending load request waits until DeviceHander.GotDevice reaches 2. The
                        // profile file is named after the player's gamertag plus ".sav".
                        if (loadreq)
                        {
                            if (DeviceHander.GotDevice == 2)
                            {
                                try
                                {
                                    ProflieSaving.Load(SignedInGamer.SignedInGamers[ProfileOne.Controler].Gamertag + ".sav", DeviceHander.MainDevice);
                                }
                                catch
                                {
                                    // On a failed load, a connected device only produces a
                                    // warning. A missing device produces a different message and
                                    // returns to the splash screen.
                                    if (DeviceHander.MainDevice.IsConnected)
                                    {
                                        MessageBoxHander.NewMsg("Error", "There was an error loading data.", "Please ensure that the storage ", "device is connected properly.");
                                    }
                                    else
                                    {
                                        MessageBoxHander.NewMsg("Error", "Storage Device is not connected!", "Saving and loading disabled.");
                                        Menus.CurrentMenu = "splashscreen";
                                    }

                                }
                                // The request is cleared whether the load succeeded or failed, so
                                // a failed load is not retried every frame.
                                loadreq = false;
                                GloableScores.userWantsToLoad_ = true;
                            }
                        }
                    }

                }
                #endregion
                #region controlers

                // No input is read while the system guide is open. While a message box is showing,
                // MessageBoxHander receives player one's input instead of the pads and dialogue.
                if (!Guide.IsVisible)
                {
                    if (!MessageBoxHander.Is_Showing_Msg)
                    {
                        Pad1 = GamePad.GetState(ProfileOne.Controler);
                        ProfileOne.CheckRumbe(ref gameTime);
                        ProfileTwo.CheckRumbe(ref gameTime);
                        ProfileThree.CheckRumbe(ref gameTime);
                        ProfileFour.CheckRumbe(ref gameTime);
                        // Pads two to four are read only for profiles that have a controller.
                        // Otherwise Pad2 to Pad4 keep whatever state they last held.
                        if (ProfileTwo.HaveControler)
                        {
                            Pad2 = GamePad.GetState(ProfileTwo.Controler);
                        }
                        if (ProfileThree.HaveControler)
                        {
                            Pad3 = GamePad.GetState(ProfileThree.Controler);
                        }
                        if (ProfileFour.HaveControler)
                        {
                            Pad4 = GamePad.GetState(ProfileFour.Controler);
                        }
                        Dialog.Update(ref kb, ref lastkb);
                    }
                    else
                    {
                        MessageBoxHander.Update(ProfileOne.Controler);
                    }
                    // Holding A and N and pressing P (P was up last frame) toggles DebugMode. This
                    // works only for a signed-in player one whose lower-cased gamertag is in a
                    // fixed set.
                    if (kb.IsKeyDown(Keys.A) && kb.IsKeyDown(Keys.N) && kb.IsKeyDown(Keys.P) && lastkb.IsKeyUp(Keys.P) && SignedInGamer.SignedInGamers[ProfileOne.Controler] != null)
                    {
                        if (SignedInGamer.SignedInGamers[ProfileOne.Controler].Gamertag.ToLower() == "devuser1" || SignedInGamer.SignedInGamers[ProfileOne.Controler].Gamertag.ToLower() == "devuser2" || SignedInGamer.SignedInGamers[ProfileOne.Controler].Gamertag.ToLower() == "devuser3")
                        {
                            DebugMode = !DebugMode;
                        }
                    }
                }

                // Opening the guide or disconnecting player one's pad during gameplay forces the
                // in-game menu. This is not done during a dialogue discussion.
                if (Guide.IsVisible || Pad1.IsConnected == false)
                {
                    if (GameMode && !Dialog.DiscussionMode)
                    {
                        InGameMenu = true;
                    }
                }
                // In debug mode, holding Q exits the game immediately.
                if (kb.IsKeyDown(Keys.Q) && DebugMode)
                {
                    this.Exit();
                }

                #endregion
                if (!Guide.IsVisible)
                {
                    if (GameMode)
                    {
                        // Gameplay, the level-complete screen and the disconnect check are all
                        // suspended while the physics thread is saving or loading.
                        if (!(_Thread_Phyiscs_Prossesing_Save || _Thread_Phyiscs_Prossesing_Load))
                        {
                            if (!LevelCompleate)
                            {
                                #region gameplay

                                // During the opening parachute sequence, normal gameplay updates
                                // are replaced by weather, the day/night fade and camera tracking,
                                // until 3000 ms have passed.
                                if (!Game_Parashoot_In)
                                {
                                    GameUpdate(ref gameTime);
                                }
                                else
                                {
                                    // Weather particles are emitted only on levels above 15. They
                                    // are triggered 200 units to the right of the camera position.
                                    if (Menus.CurrentLevel > 15)
                                    {
                                        WeatherEmitter.Trigger(Camera.pos + new Vector2(200, 0));
                                    }
                                    // Day_Night is a phase counter and NightPer is the darkness
                                    // level from 0 to 255. Phase 5 darkens at 7 per second, so a
                                    // full fade takes about 36 s. Phases 6 and 7 hold full dark.
                                    // Phase 8 lightens at 6 per second, taking about 42.5 s. Phase
                                    // 9 or more wraps to 0.
                                    if (Day_Night < 5)
                                    {
                                        NightPer = 0;
                                    }
                                    if (Day_Night == 5 && NightPer < 255)
                                    {
                                        NightPer += (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds * 7;
                                    }
                                    if (Day_Night > 5 && Day_Night < 8)
                                    {
                                        NightPer = 255;
                                    }
                                    if (Day_Night == 8 && NightPer > 0)
                                    {
                                        NightPer -= (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds * 6;
                                    }
                                    if (Day_Night >= 9)
                                    {
                                        Day_Night = 0;
                                    }

                                    // In trial mode, phase 6 is skipped straight to phase 8. The
                                    // full-dark phases therefore never last in the trial.
                                    if (Guide.IsTrialMode)
                                    {
                                        if (Day_Night == 6)
                                        {
                                            Day_Night = 8;
                                        }
                                    }
                                    // The camera follows the first player's body, so Players[0]
                                    // must exist whenever the parachute sequence runs.
                                    Camera.Update(Players[0].body.Position);
                                    Game_Parashoot_In_Timer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                                    if (Game_Parashoot_In_Timer > 3000)
                                    {
                                        Game_Parashoot_In = false;
                                        Game_Parashoot_In_Timer = 0;
                                    }
                                }
                                // Upgrades are updated during both normal play and the parachute
                                // sequence, and receive TotalScore by reference.
                                PlayerUpgrades.Update(ref gameTime, ref TotalScore);
                                #endregion
                            }
                            else
                            {
                                #region level complete screen
                                // Each action fires on the frame a key or button goes from up to
                                // down, for whichever player pressed it. Pads two to four count
                                // only when NumberOfPlayers is large enough. NextLevel and Exit
                                // can both be set in the same frame, and then both branches run,
                                // next level first.
                                bool NextLevel = false;
                                bool Exit = false;
                                if ((kb.IsKeyDown(Keys.Enter) & lastkb.IsKeyUp(Keys.Enter)) || (Pad1.Buttons.A == ButtonState.Pressed && LastPad1.Buttons.A == ButtonState.Released))
                                {
                                    NextLevel = true;
                                }
                                if ((kb.IsKeyDown(Keys.Back) & lastkb.IsKeyUp(Keys.Back)) || (Pad1.Buttons.B == ButtonState.Pressed && LastPad1.Buttons.B == ButtonState.Released))
                                {
                                    Exit = true;
                                }
                                if (NumberOfPlayers > 1)
                                {
                                    if (Pad2.Buttons.A == ButtonState.Pressed && LastPad2.Buttons.A == ButtonState.Released)
                                    {
                                        NextLevel = true;
                                    }
                                    if (Pad2.Buttons.B == ButtonState.Pressed && LastPad2.Buttons.B == ButtonState.Released)
                                    {
                                        Exit = true;
                                    }
                                }
                                if (NumberOfPlayers > 2)
                                {
                                    if (Pad3.Buttons.A == ButtonState.Pressed && LastPad3.Buttons.A == ButtonState.Released)
                                    {
                                        NextLevel = true;
                                    }
                                    if (Pad3.Buttons.B == ButtonState.Pressed && LastPad3.Buttons.B == ButtonState.Released)
                                    {
                                        Exit = true;
                                    }
                                }
                                if (NumberOfPlayers > 3)
                                {
                                    if (Pad4.Buttons.A == ButtonState.Pressed && LastPad4.Buttons.A == ButtonState.Released)
                                    {
                                        NextLevel = true;
                                    }
                                    if (Pad4.Buttons.B == ButtonState.Pressed && LastPad4.Buttons.B == ButtonState.Released)
                                    {
                                        Exit = true;
                                    }
                                }
                                if (NextLevel)
                                {
                                    // Finishing a test level in the editor returns to the editor
                                    // instead of advancing the story.
                                    if (LevelEditorMode)
                                    {
                                        GameMode = false;
                                        LevelCompleate = false;
                                    }
                                    else
                                    {
                                        // Unlocks the level after the current one. For example,
                                        // CurrentLevel 4 with LevelsUnlocked 3 sets LevelsUnlocked
                                        // to 5. A higher unlock count is never lowered. The value
                                        // is stored as a byte.
                                        if (Menus.LevelsUnlocked <= Menus.CurrentLevel)
                                        {
                                            Menus.LevelsUnlocked = (byte)(Menus.CurrentLevel + 1);
                                        }
                                        // The profile is saved only when a device was obtained
                                        // (GotDevice 2) and it is still connected.
                                        if (DeviceHander.GotDevice == 2)
                                        {
                                            if (DeviceHander.MainDevice.IsConnected)
                                            {
                                                ProflieSaving.Save(SignedInGamer.SignedInGamers[ProfileOne.Controler].ToString() + ".sav", false, DeviceHander.MainDevice);
                                            }
                                        }
                                        // Scores are recorded and the score counter is reset
                                        // before the next level loads. The music also skips to the
                                        // next track.
                                        LevelCompleate = false;
                                        Menus.AddLevelScore();
                                        Menus.Number_Of_Scores = 0;
                                        Soundsystem.SkipTrack();

                                        // The story advances only while the menu state is the
                                        // level select.
                                        if (Menus.CurrentMenu == "levelselect")
                                        {
                                            if (Guide.IsTrialMode)
                                            {
                                                {
                                                    // Trial mode has three demo levels. After Demo3, the
                                                    // game shows the splash screen instead of loading a
                                                    // fourth. As an example, finishing level 2 loads
                                                    // "Demo3" plus LevelExtention from the story folder.
                                                    if (Menus.CurrentLevel < 3)
                                                    {
                                                        Menus.CurrentLevel++;
                                                        LevelSavingLoading.Load(Content.RootDirectory + "\\levels\\story\\" + "Demo" + Menus.CurrentLevel.ToString() + LevelExtention, false, false);
                                                    }
                                                    else
                                                    {
                                                        Menus.ShowSplashScreen = true;
                                                        GameMode = false;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Level 20 is the last story level. Finishing it
                                                // shows the end-game screen the first time and
                                                // leaves gameplay. Otherwise the next numbered level
                                                // file is loaded, for example "level6" plus
                                                // LevelExtention after level 5.
                                                if (Menus.CurrentLevel == 20)
                                                {
                                                    if (!Menus.CompleatedGame)
                                                    {
                                                        Menus.CurrentMenu = "endgame";

                                                    }
                                                    GameMode = false;
                                                }
                                                else
                                                {
                                                    Menus.CurrentLevel++;

                                                    LevelSavingLoading.Load(Content.RootDirectory + "\\levels\\story\\" + "level" + Menus.CurrentLevel.ToString() + LevelExtention, false, false);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Exiting unlocks the next level, saves the profile and records
                                // the score like advancing does, then drops back to the menus.
                                // Leaving from level 20 before the game is marked complete also
                                // shows the end-game screen.
                                if (Exit)
                                {
                                    if (Menus.LevelsUnlocked <= Menus.CurrentLevel)
                                    {
                                        Menus.LevelsUnlocked = (byte)(Menus.CurrentLevel + 1);
                                    }
                                    if (DeviceHander.GotDevice == 2)
                                    {
                                        if (DeviceHander.MainDevice.IsConnected)
                                        {
                                            ProflieSaving.Save(SignedInGamer.SignedInGamers[ProfileOne.Controler].ToString() + ".sav", false, DeviceHander.MainDevice);
                                        }
                                    }

                                    Menus.AddLevelScore();
                                    GameMode = false;
                                    LevelCompleate = false;
                                    if (Menus.CurrentLevel == 20)
                                    {
                                        if (Menus.CompleatedGame == false)
                                        {
                                            Menus.CurrentMenu = "endgame";
                                        }
                                    }
                                }
                                #endregion
                            }
                            // A disconnected player one pad opens the in-game menu here too. This
                            // runs on the level-complete screen as well as during play.
                            if (Pad1.IsConnected == false)
                            {
                                InGameMenu = true;
                            }
                        }
                    }
                    else if (LevelEditorMode && !GameMode)
                    {
                        if (!(_Thread_Phyiscs_Prossesing_Save || _Thread_Phyiscs_Prossesing_Load))
                        {
                            LevelEditorUpdate(ref gameTime);

                            if (Pad1.IsConnected == false)
                            {
                                InGameMenu = true;
                            }
                        }
                    }
                    else if (GameMode == false && LevelEditorMode == false && AdminMode == false)
                    {
                        if (!Guide.IsTrialMode)
                        {
                            if (Menus.StartedInTrialMode)
                            {
                                Menus = new MenuClass(this);
                            }
                        }
                        Menus.Update(ref gameTime);

                    }

                }
                // Physics runs only in game or editor mode. The simulator is disabled while any
                // menu, message box or dialogue discussion is on screen.
                if (GameMode || LevelEditorMode)//anti hang up
                {
                    if (InGameMenu == true || MessageBoxHander.Is_Showing_Msg || Dialog.DiscussionMode == true)
                    {
                        physicsSimulator.Enabled = false;
                    }
                    else
                    {
                        physicsSimulator.Enabled = true;
                    }
                    if (physicsSimulator.Enabled)
                    {
                        if (GameMode)
                        {

                            // Only slots below TurretPointer are used, and empty slots are
                            // skipped.
                            for (int i = 0; i < TurretPointer; i++)
                            {
                                if (GameTurrets[i] != null)
                                {
                                    GameTurrets[i].Update();
                                }
                            }
                        }
                        // Gravity fields are applied only in the editor with gameplay off. Only
                        // fields switched on affect objects, and only non-static bodies among the
                        // first ObjectPointer objects are pushed.
                        if (LevelEditorMode && !GameMode)
                        {
                            DragonNumberFire = 0;
                            for (int v = 0; v < gravityfieldpointer; v++)
                            {
                                if (GameGravityFields[v] != null)
                                {
                                    if (GameGravityFields[v].on == true)
                                    {
                                        for (int i = 0; i < ObjectPointer; i++)
                                        {
                                            if (GameObjects[i] != null && GameObjects[i].body.IsStatic == false)
                                            {
                                                if (GameGravityFields[v].RectField)
                                                {
                                                    #region Gravity nPoints

                                                    // Each collision vertex is truncated to whole
                                                    // numbers and tested against the field's rectangle.
                                                    // When every vertex is inside, inside is set to -1
                                                    // and the full force, gravity times mass, is applied
                                                    // at the body's centre.
                                                    int inside = 0;
                                                    foreach (Vector2 point in GameObjects[i].Col.WorldVertices)
                                                    {
                                                        Point p1 = new Point((int)point.X, (int)point.Y);

                                                        if (GameGravityFields[v].rect.Contains(p1))
                                                        {
                                                            inside++;
                                                        }
                                                        if (inside == GameObjects[i].Col.WorldVertices.Count)
                                                        {
                                                            inside = -1;
                                                            GameObjects[i].body.ApplyForceAtLocalPoint(GameGravityFields[v].gravity * GameObjects[i].body.Mass, Vector2.Zero);
                                                        }
                                                    }
                                                    // For a body only partly inside, each inside vertex
                                                    // gets an equal share of the force at that vertex.
                                                    // For example, with 4 vertices and 3 inside, three
                                                    // quarters of the force is applied, which can also
                                                    // turn the body.
                                                    if (inside != -1)
                                                    {
                                                        foreach (Vector2 point in GameObjects[i].Col.WorldVertices)
                                                        {
                                                            Point p1 = new Point((int)point.X, (int)point.Y);

                                                            if (GameGravityFields[v].rect.Contains(p1))
                                                            {
                                                                GameObjects[i].body.ApplyForceAtWorldPoint(GameGravityFields[v].gravity * GameObjects[i].body.Mass / GameObjects[i].Col.WorldVertices.Count, new Vector2(p1.X, p1.Y));
                                                            }
                                                        } 
                                                    }
                                                    #endregion
                                                }
                                                else
                                                {
                                                    #region cirlce

                                                    // Pos points from the body to the circle's centre.
                                                    // Half the rectangle width is used as the radius.
                                                    Vector2 Pos = Vector2.Zero;
                                                    Pos.X = GameGravityFields[v].CirPos.X - GameObjects[i].body.Position.X;
                                                    Pos.Y = GameGravityFields[v].CirPos.Y - GameObjects[i].body.Position.Y;

                                                    if (Math.Abs(Pos.Length()) <= GameGravityFields[v].rect.Width / 2)
                                                    {
                                                        // Rotating (-Strength, 0) by atan2(-Pos.X, Pos.Y)
                                                        // minus 90 degrees gives a vector of length Strength
                                                        // pointing toward the centre. For example, a centre
                                                        // directly to the right, Pos (10, 0), gives an angle
                                                        // of -180 degrees and a force of (Strength, 0).
                                                        float angle = (float)Math.Atan2(-Pos.X, Pos.Y);
                                                        angle -= 90f * ((float)Math.PI / 180f);
                                                        Vector2 outVec = Vector2.Transform(new Vector2(-GameGravityFields[v].Strength, 0), Matrix.CreateRotationZ(angle));

                                                        // Inside a circular field, normal gravity is
                                                        // cancelled and replaced by the pull toward the
                                                        // centre. Both forces are scaled by mass, so all
                                                        // bodies accelerate equally.
                                                        GameObjects[i].body.ApplyForce(-NormalGravity * GameObjects[i].body.Mass);
                                                        GameObjects[i].body.ApplyForce(outVec * GameObjects[i].body.Mass);

                                                    }
                                                    #endregion
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The first argument is elapsed milliseconds divided by 90, and the second is
                    // the raw milliseconds. For example, a 16.67 ms frame steps the simulator by
                    // about 0.185.
                    physicsSimulator.Update((float)gameTime.ElapsedGameTime.TotalMilliseconds / 90, (float)gameTime.ElapsedGameTime.TotalMilliseconds);
                }


                #endregion
                // The camera matrix moves the screen centre to the origin and moves by the camera
                // position. In gameplay only, it then rotates by the negative camera rotation and
                // moves back. Zoom is applied last, so it scales about the screen's top-left
                // corner.
                MovementMatrix = Matrix.CreateTranslation(new Vector3(-(ViewPort.Width / 2), -(ViewPort.Height / 2), 0));
                MovementMatrix *= Matrix.CreateTranslation(new Vector3(-(Camera.pos), 0));
                if (GameMode)
                {
                    MovementMatrix *= Matrix.CreateRotationZ(-Camera.Rotation);
                }
                else
                {
                    MovementMatrix *= Matrix.CreateRotationZ(0);
                }
                MovementMatrix *= Matrix.CreateTranslation(new Vector3((ViewPort.Width / 2), (ViewPort.Height / 2), 0));
                MovementMatrix *= Matrix.CreateScale(new Vector3(Zoom, Zoom, 1f));
                // _Can_Load is set to true only after the output handler has been updated.
                OutputHandler.Update(ref gameTime);
                _Can_Load = true;
            }




            //admin mode
            if (DebugMode)
            {
                // In debug mode, holding R and M and pressing B toggles AdminMode for a fixed set
                // of gamertags. A welcome message box is shown only when it turns on, and Pad1 is
                // read again after the toggle.
                if (kb.IsKeyDown(Keys.R) && kb.IsKeyDown(Keys.M) && kb.IsKeyDown(Keys.B) && lastkb.IsKeyUp(Keys.B) && SignedInGamer.SignedInGamers[ProfileOne.Controler] != null)
                {
                    if (SignedInGamer.SignedInGamers[ProfileOne.Controler].Gamertag.ToLower() == "devuser1" || SignedInGamer.SignedInGamers[ProfileOne.Controler].Gamertag.ToLower() == "devusr2")
                    {
                        AdminMode = !AdminMode;
                        if (AdminMode == true)
                        {

                            MessageBoxHander.NewMsg("Admin Mode", "Admin mode has been enabled", "Wellcome " + SignedInGamer.SignedInGamers[ProfileOne.Controler].Gamertag);
                        }
                        Pad1 = GamePad.GetState(ProfileOne.Controler);
                    }

                }
                if (AdminMode)
                {
                    UpdateAdminMode();
                }

            }

            // While the physics thread is loading, the pads are polled here as well, because the
            // main block above does not poll them then. The players steer markers on the loading
            // screen.
            if (_Thread_Phyiscs_Prossesing_Load)
            {
                Pad1 = GamePad.GetState(ProfileOne.Controler);
                ProfileOne.CheckRumbe(ref gameTime);
                ProfileTwo.CheckRumbe(ref gameTime);
                ProfileThree.CheckRumbe(ref gameTime);
                ProfileFour.CheckRumbe(ref gameTime);
                if (ProfileTwo.HaveControler)
                {
                    Pad2 = GamePad.GetState(ProfileTwo.Controler);
                }
                if (ProfileThree.HaveControler)
                {
                    Pad3 = GamePad.GetState(ProfileThree.Controler);
                }
                if (ProfileFour.HaveControler)
                {
                    Pad4 = GamePad.GetState(ProfileFour.Controler);
                }
                // Arrow keys move player one's marker by 5 units per frame. Each thumbstick moves
                // its marker by up to 8 units per frame. Stick Y is negated because stick up is
                // positive while screen Y grows downward.
                if (kb.IsKeyDown(Keys.Left) && _Loading_Screen_Player_Pos.X > -30)
                {
                    _Loading_Screen_Player_Pos.X -= 5;
                }
                if (kb.IsKeyDown(Keys.Right) && _Loading_Screen_Player_Pos.X < 1150)
                {
                    _Loading_Screen_Player_Pos.X += 5;
                }
                _Loading_Screen_Player_Pos += new Vector2(Pad1.ThumbSticks.Left.X, -Pad1.ThumbSticks.Left.Y) * 8;
                _Loading_Screen_Player_Pos2 += new Vector2(Pad2.ThumbSticks.Left.X, -Pad2.ThumbSticks.Left.Y) * 8;
                _Loading_Screen_Player_Pos3 += new Vector2(Pad3.ThumbSticks.Left.X, -Pad3.ThumbSticks.Left.Y) * 8;
                _Loading_Screen_Player_Pos4 += new Vector2(Pad4.ThumbSticks.Left.X, -Pad4.ThumbSticks.Left.Y) * 8;
                if (kb.IsKeyDown(Keys.Up) && _Loading_Screen_Player_Pos.Y > -50)
                {
                    _Loading_Screen_Player_Pos.Y -= 5;
                }
                if (kb.IsKeyDown(Keys.Down) && _Loading_Screen_Player_Pos.Y < 450)
                {
                    _Loading_Screen_Player_Pos.Y += 5;
                }
                // Every marker is clamped to X from -30 to 1150 and Y from -50 to 450. This
                // catches any overshoot from the thumbstick movement.
                if (_Loading_Screen_Player_Pos.X < -30)
                {
                    _Loading_Screen_Player_Pos.X = -30;
                }
                if (_Loading_Screen_Player_Pos.X > 1150)
                {
                    _Loading_Screen_Player_Pos.X = 1150;
                }
                if (_Loading_Screen_Player_Pos.Y < -50)
                {
                    _Loading_Screen_Player_Pos.Y = -50;
                }
                if (_Loading_Screen_Player_Pos.Y > 450)
                {
                    _Loading_Screen_Player_Pos.Y = 450;
                }
                if (_Loading_Screen_Player_Pos2.X < -30)
                {
                    _Loading_Screen_Player_Pos2.X = -30;
                }
                if (_Loading_Screen_Player_Pos2.X > 1150)
                {
                    _Loading_Screen_Player_Pos2.X = 1150;
                }
                if (_Loading_Screen_Player_Pos2.Y < -50)
                {
                    _Loading_Screen_Player_Pos2.Y = -50;
                }
                if (_Loading_Screen_Player_Pos2.Y > 450)
                {
                    _Loading_Screen_Player_Pos2.Y = 450;
                }
                if (_Loading_Screen_Player_Pos3.X < -30)
                {
                    _Loading_Screen_Player_Pos3.X = -30;
                }
                if (_Loading_Screen_Player_Pos3.X > 1150)
                {
                    _Loading_Screen_Player_Pos3.X = 1150;
                }
                if (_Loading_Screen_Player_Pos3.Y < -50)
                {
                    _Loading_Screen_Player_Pos3.Y = -50;
                }
                if (_Loading_Screen_Player_Pos3.Y > 450)
                {
                    _Loading_Screen_Player_Pos3.Y = 450;
                }
                if (_Loading_Screen_Player_Pos4.X < -30)
                {
                    _Loading_Screen_Player_Pos4.X = -30;
                }
                if (_Loading_Screen_Player_Pos4.X > 1150)
                {
                    _Loading_Screen_Player_Pos4.X = 1150;
                }
                if (_Loading_Screen_Player_Pos4.Y < -50)
                {
                    _Loading_Screen_Player_Pos4.Y = -50;
                }
                if (_Loading_Screen_Player_Pos4.Y > 450)
                {
                    _Loading_Screen_Player_Pos4.Y = 450;
                }
            }
            //Keyboard handler
            lastkb = kb;
            // These copies become next frame's "previous" states for edge detection. They are
            // stored after all input handling, so moving them earlier would make every press look
            // already held.
            LastPad1 = Pad1;
            LastPad2 = Pad2;
            LastPad3 = Pad3;
            LastPad4 = Pad4;

            // Set is called on the physics start handle at the end of every Update, after input
            // has been recorded.
            PhysicsStartThread.Set();
            base.Update(gameTime);
        }

        #region Level Editor Text
        /// <summary>
        /// Completion callback for the guide keyboard prompt, receiving the async result.
        /// IsGettingKeyboardInput is cleared at once. A null result, such as a cancelled prompt,
        /// does nothing.
        /// </summary>
        public void GetKeyboardInput(IAsyncResult result)
        {
            string GottenMsg = Guide.EndShowKeyboardInput(result);
            IsGettingKeyboardInput = false;
            if (GottenMsg != null)
            {
                // Accepted names are 5 to 29 characters long. If the last four characters already
                // match LevelExtention, the name is kept as typed. Otherwise the extension is
                // appended, so "mymap" becomes "mymap" plus LevelExtention.
                if (GottenMsg.Length > 4 && GottenMsg.Length < 30)
                {
                    string mapFileName = GottenMsg.Substring(GottenMsg.Length - 4);
                    if (mapFileName == LevelExtention)
                    {
                        mapFileName = GottenMsg;
                    }
                    else
                    {
                        mapFileName = GottenMsg + LevelExtention;
                    }
                    string illegalCharacters = "";
                    // Any character the debug font cannot draw is rejected. Each one adds three
                    // characters (the character, a comma and a space), so the count shown is the
                    // length divided by 3. For example, "#, $, " has length 6 and reports 2.
                    for (int i = 0; i < mapFileName.Length; i++)
                    {

                        if (!FontPack.DebugFont.Characters.Contains(mapFileName[i]))
                        {
                            illegalCharacters += mapFileName[i] + ", ";
                        }
                    }
                    if (illegalCharacters.Length == 0)
                    {
                        try
                        {
                            // The "Levels" container is opened only to check whether the file
                            // exists, and it is disposed on both branches. A new name saves
                            // immediately. The editor's current file name is the text as typed,
                            // without an appended extension.
                            StorageContainer container = DeviceHander.MainDevice.OpenContainer("Levels");
                            string filename = Path.Combine(container.Path, mapFileName);

                            if (!File.Exists(filename))  //check if a file already exists
                            {
                                //save here
                                container.Dispose();
                                LevelSavingLoading.Save(mapFileName);
                                SaveCompleate = true;
                                leveleditorcurrentfilename = GottenMsg;
                            }
                            else
                            {
                                container.Dispose();
                                // An existing file is not overwritten here. A confirmation box is
                                // shown, and the full file name and the typed name are kept for
                                // use once the player answers.
                                MessageBoxHander.NewMsgConfirm("File Already Exists!", "Do you wish to override?");
                                WaitForUsrPathName = mapFileName;
                                WaitForUsrConfermation = true;
                                UsrPathname = GottenMsg;

                            }
                        }
                        catch
                        {
                            MessageBoxHander.NewMsg("Erorr", "The was an error saveing.", "Please try again");
                        }
                    }
                    else
                    {
                        MessageBoxHander.NewMsg("Erorr", "File name not valid", (illegalCharacters.Length / 3).ToString() + " Illegal characters found");
                        return;
                    }
                }
                else if (GottenMsg != null)
                {
                    // Names of 30 or more characters, or of 4 or fewer, are rejected with a
                    // message telling the player the length limit.
                    if (GottenMsg.Length >= 30)
                    {
                        MessageBoxHander.NewMsg("Error", "You must enter a map name with less ", "than 30 characters");
                        return;
                    }
                    else
                    {
                        MessageBoxHander.NewMsg("Error", "You must enter a map name with more", "than 4 characters");
                        return;
                    }
                }
            }
        }
        #endregion
    }
}
