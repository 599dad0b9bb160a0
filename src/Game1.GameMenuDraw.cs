/*
 * Draws and drives the in-game overlays: the pause menu or survival-mode game-over screen, and an
 * admin panel for finding one player's high-score entry. DrawGameMenu and DrawAdminMode only read
 * shared fields such as InGameMenuOpt, adminmodecounter and the three ...ToRemove values, while
 * UpdateAdminMode changes them from keyboard input. UpdateAdminMode opens Guide keyboard dialogs
 * whose callbacks, GetGamerTag, GetScore and GetLevelid, write the entered text back into those
 * fields asynchronously, so the panel shows it on a later frame. OnSignOut and OnSignIn reset game
 * mode, editor mode and the background load/save request flags when the signed-in profile changes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;
using Highscores;
using ProjectMercury;

namespace ValmeRa
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Draws into guiBatch, so it must be called while that batch is begun; it reads
        /// InGameMenuOpt and changes no state.
        /// </summary>
        public void DrawGameMenu()
        {
            // The pause menu is shown unless survival mode is on and player one's health has
            // dropped to zero or below, in which case the game-over screen is drawn instead.
            if (SurviverMode == false || Players[0].Helth > 0.0f)
            {
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(0, 0, 1280, 100), Color.Black);
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(0, 150, 1280, 450), Color.Black);
                Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(400.0f, 200.0f), "Game Menu", 1.4f);
                // A selected row gets the arrow at x 400 and its label moves right to x 450, while
                // an unselected label sits at x 400. Only values 0, 1 and 3 have rows, at y 300,
                // 350 and 400, and the arrow is drawn 15 px lower than its label.
                if (InGameMenuOpt == 0)
                {
                    if (NumberOfPlayers == 1)
			    {
				    if (Players [0].Helth > 0) {
					    guiBatch.Draw (TexturePack.Gui_Selection_Arrow, new Vector2 (400.0f, 315.0f), Color.White);
					    Helpers.DrawText (ref TexturePack.MyFont, ref guiBatch, new Vector2 (450.0f, 300.0f), "Resume");
				    } else {
					    guiBatch.Draw (TexturePack.Gui_Selection_Arrow, new Vector2 (400.0f, 315.0f), Color.White);
					    Helpers.DrawText (ref TexturePack.MyFont, ref guiBatch, new Vector2 (450.0f, 300.0f), "Resume");
				    }
			    }
			    else
			    {
				    guiBatch.Draw(TexturePack.Gui_Selection_Arrow, new Vector2(400.0f, 315.0f), Color.White);
				    Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(450.0f, 300.0f), "Resume");
			    }
                }
                else
                {
                    Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(400.0f, 300.0f), "Resume");
                }
                if (InGameMenuOpt == 1)
                {
                    guiBatch.Draw(TexturePack.Gui_Selection_Arrow, new Vector2(400.0f, 365.0f), Color.White);
                    Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(450.0f, 350.0f), "Re-Start Level");
                }
                else
                {
                    Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(400.0f, 350.0f), "Re-Start Level");
                }
                if (LevelEditorMode == true)
                {
                    // In editor mode the last row uses plain DrawString with no arrow, so
                    // selection is shown only by colour: white when selected, yellow otherwise.
                    if (InGameMenuOpt == 3)
                    {
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Return To Level Editor", new Vector2(400.0f, 400.0f), Color.White);
                    }
                    else
                    {
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Return To Level Editor", new Vector2(400.0f, 400.0f), Color.Yellow);
                    }
                }
                else
                {
                    if (InGameMenuOpt == 3)
                    {
                        guiBatch.Draw(TexturePack.Gui_Selection_Arrow, new Vector2(400.0f, 415.0f), Color.White);
                        Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(450.0f, 400.0f), "Exit Game");
                    }
                    else
                    {
                        Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(400.0f, 400.0f), "Exit Game");
                    }
                }
            }
            else
            {
                // Game-over screen: one black panel, the Restart and Exit labels on the left, and
                // the run time and score on the right.
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(0, 100, 1280, 550), Color.Black);
                // TimeSpan counts 100 ns ticks, so each unit of timerun is 1,000,000 ticks, or 0.1
                // s. For example, 754 gives 75.4 s, which is 1 minute, 15 seconds and 400 ms.
                TimeSpan runTime = new TimeSpan((long)timerun * 1000000);
                Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(400.0f, 150.0f), "Game Over", 1.9f);
                Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(200.0f, 400.0f), "Restart");
                Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(200.0f, 500.0f), "Exit");
                Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(840.0f, 400.0f), "Time:");
                Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(840.0f, 500.0f), "Score:");
                // The chosen option is framed by two arrows, with the right one flipped to point
                // back at the label. Indices 1 and 3 match the Restart and Exit rows of the pause
                // menu.
                if ((InGameMenuOpt == 1))
                {
                    guiBatch.Draw(TexturePack.Gui_Selection_Arrow, new Vector2(150.0f, 415.0f), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                    guiBatch.Draw(TexturePack.Gui_Selection_Arrow, new Vector2(400.0f, 415.0f), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0.0f);
                }
                if ((InGameMenuOpt == 3))
                {
                    guiBatch.Draw(TexturePack.Gui_Selection_Arrow, new Vector2(150.0f, 515.0f), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                    guiBatch.Draw(TexturePack.Gui_Selection_Arrow, new Vector2(350.0f, 515.0f), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0.0f);
                }
                // The score is truncated to int for the digit renderer.
                Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1000.0f, 510.0f), (int)PlayerScores[0]);
                // Numbers below 10 get a leading 0 drawn 30 px to the left, so minutes always take
                // two digit slots.
                if (CurrentTimeRun.Minutes < 10)
                {
                    Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1000.0f, 410.0f), 0);
                    Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1030.0f, 410.0f), runTime.Minutes);
                }
                else
                {
                    Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1000.0f, 410.0f), runTime.Minutes);
                }
                Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(1060.0f, 400.0f), ":");
                // Seconds are padded the same way: 7 seconds draws "0" at x 1080 and "7" at x
                // 1110.
                if (runTime.Seconds < 10)
                {
                    Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1080.0f, 410.0f), 0);
                    Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1110.0f, 410.0f), runTime.Seconds);
                }
                else
                {
                    Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1080.0f, 410.0f), runTime.Seconds);
                }
                Helpers.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(1140.0f, 400.0f), ":");
                // Milliseconds / 100 leaves one tenths digit from 0 to 9. With the 754 example,
                // 400 / 100 = 4, and the screen reads 01:15:4.
                Helpers.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1160.0f, 410.0f), runTime.Milliseconds / 100);
            }
        }
        /// <summary>
        /// Leaves gameplay and the editor, and replaces the profile data and menus with new
        /// instances built from this game.
        /// </summary>
        public void OnSignOut()
        {
            GameMode = false;
            ProflieSaving = new ProfileData(this);
            Menus = new MenuClass(this);
            LevelEditorMode = false;
            // Clears every checkpoint, level-start and physics load/save request flag so no
            // request stays flagged across the profile change.
            _Thread_CreateCheckPoint = false;
            _Thread_CreateLevelStart = false;
            _Thread_LoadCheckPoint = false;
            _Thread_LoadLevelStart = false;
            _Thread_Phyiscs_Prossesing_Load = false;
            _Thread_Phyiscs_Prossesing_Save = false;
            _Thread_Physics_LoadMapRequest = false;
            _Thread_Physics_SaveMapRequest = false;
            // Clears any screen fade or flash still running when the profile signs out.
            Helpers.ClearFade();
            Helpers.ClearFlash();
        }
        /// <summary>
        /// Resets the same mode and request flags as OnSignOut, but keeps the existing ProfileData,
        /// MenuClass, fade and flash.
        /// </summary>
        public void OnSignIn()
        {
            GameMode = false;
            LevelEditorMode = false;
            _Thread_CreateCheckPoint = false;
            _Thread_CreateLevelStart = false;
            _Thread_LoadCheckPoint = false;
            _Thread_LoadLevelStart = false;
            _Thread_Phyiscs_Prossesing_Load = false;
            _Thread_Phyiscs_Prossesing_Save = false;
            _Thread_Physics_LoadMapRequest = false;
            _Thread_Physics_SaveMapRequest = false;
        }
        /// <summary>
        /// Draws the admin panel: a greeting plus three input boxes for gamertag, score and level,
        /// with the box at adminmodecounter shown in green.
        /// </summary>
        public void DrawAdminMode()
        {
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(200, 100, 880, 520), Color.Black);
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(200, 100, 880, 520), Color.Black);
            // Indexes SignedInGamers by ProfileOne.Controler, so a gamer must be signed in on that
            // controller when this draws.
            guiBatch.DrawString(FontPack.DebugFontLarge, "Hello " + Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ProfileOne.Controler].Gamertag, new Vector2(250.0f, 150.0f), Color.White);
            if (adminmodecounter == 0)
            {
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(250, 300, 200, 40), Color.Green);
            }
            else
            {
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(250, 300, 200, 40), Color.White);
            }
            if (adminmodecounter == 1)
            {
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(500, 300, 200, 40), Color.Green);
            }
            else
            {
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(500, 300, 200, 40), Color.White);
            }
            if (adminmodecounter == 2)
            {
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(750, 300, 200, 40), Color.Green);
            }
            else
            {
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(750, 300, 200, 40), Color.White);
            }
            // Each current value is drawn in black 5 px inside its box, matching the box x
            // positions 250, 500 and 750.
            guiBatch.DrawString(FontPack.DebugFont, GamerTagToRemove, new Vector2(255.0f, 305.0f), Color.Black);
            guiBatch.DrawString(FontPack.DebugFont, ScoreToRemove.ToString(), new Vector2(505.0f, 305.0f), Color.Black);
            guiBatch.DrawString(FontPack.DebugFont, LevelToRemove, new Vector2(755.0f, 305.0f), Color.Black);
        }
	/// <summary>
	/// Async callback passed to Guide.BeginShowKeyboardInput; stores whatever text
	/// EndShowKeyboardInput returns as the gamertag.
	/// </summary>
	public void GetGamerTag(IAsyncResult result)
        {
            GamerTagToRemove = Guide.EndShowKeyboardInput(result);
        }
        /// <summary>
        /// Async callback for the score box. The text is parsed as a double and truncated, so
        /// "1200.7" becomes 1200. Unparsable text becomes 0, which the D-key check treats as a
        /// blank field.
        /// </summary>
        public void GetScore(IAsyncResult result)
        {
            double enteredScore;
            if (double.TryParse(Guide.EndShowKeyboardInput(result), out enteredScore))
            {
                ScoreToRemove = (long)enteredScore;
            }
            else
            {
                ScoreToRemove = 0;
            }
        }
        /// <summary>
        /// Async callback for the level box; the text is kept as-is and later compared with each
        /// entry's Message.
        /// </summary>
        public void GetLevelid(IAsyncResult result)
        {
            LevelToRemove = Guide.EndShowKeyboardInput(result);
        }
        /// <summary>
        /// Handles admin-panel keys each update: Backspace exits, Left and Right move between
        /// boxes, Enter edits the current box, and D looks up the entered entry.
        /// </summary>
        public void UpdateAdminMode()
        {
            // Acts whenever Backspace is held, not just on the press. It turns off admin and debug
            // mode, sets lastkb to the current state and clears all three fields.
            if (kb.IsKeyDown(Keys.Back))
            {
                AdminMode = false;
                DebugMode = false;
                lastkb = kb;
                GamerTagToRemove = "";
                ScoreToRemove = 0;
                LevelToRemove = "";
            }
            // Edge-triggered, so it acts only when the key is down in kb and up in lastkb. The
            // counter is clamped to 0..2, the three boxes.
            if (kb.IsKeyDown(Keys.Left) && lastkb.IsKeyUp(Keys.Left))
            {
                if (adminmodecounter > 0)
                {
                    adminmodecounter--;
                }
            }
            if (kb.IsKeyDown(Keys.Right) && lastkb.IsKeyUp(Keys.Right))
            {
                if (adminmodecounter < 2)
                {
                    adminmodecounter++;
                }
            }
            if (kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter))
            {
                // The keyboard dialog is never opened in trial mode.
                if (Guide.IsTrialMode == false)
                {
                    if (adminmodecounter == 0)
                    {
                        // Default text is null, and the field's current value is passed as the
                        // state object, which none of the callbacks read.
                        Guide.BeginShowKeyboardInput(ProfileOne.Controler, "Enter Gamertag", "Please enter the gamertag that you wish to remove", null, GetGamerTag, GamerTagToRemove);
                    }
                    if (adminmodecounter == 1)
                    {
                        Guide.BeginShowKeyboardInput(ProfileOne.Controler, "Enter Score", "Please enter the score that you wish to remove", null, GetScore, ScoreToRemove);
                    }
                    if (adminmodecounter == 2)
                    {
                        Guide.BeginShowKeyboardInput(ProfileOne.Controler, "Enter Level", "Please enter the level that contains the data you wish to remove", null, GetLevelid, LevelToRemove);
                    }
                }
            }
            if (kb.IsKeyDown(Keys.D) && lastkb.IsKeyUp(Keys.D))
            {
                bool scoreMissing = true;
                bool levelMissing = true;
                // Lookup only runs when all three fields are filled; a score of 0 counts as blank.
                if (GamerTagToRemove != "" && ScoreToRemove != 0 && LevelToRemove != "")
                {
                    // GetHighscores fills this 50-slot buffer for the gamertag and returns a
                    // count. The loop walks all 50 slots, so unfilled ones stay null and are
                    // skipped.
                    Highscore[] scores = new Highscore[50];
                    int scoreCount = GloableScores.GetHighscores(scores, GamerTagToRemove);
                    if (scoreCount > 0)
                    {
                        foreach (Highscore entry in scores)
                        {
                            if (entry != null)
                            {
                                // A score matches either as stored or by absolute value, so a
                                // stored -500 matches an entered 500. When one entry matches both
                                // score and level, the fields are cleared and both missing flags
                                // drop.
                                if ((Math.Abs(entry.Score) == ScoreToRemove && entry.Message == LevelToRemove) || (entry.Score == ScoreToRemove && entry.Message == LevelToRemove))
                                {
                                    GamerTagToRemove = "";
                                    ScoreToRemove = 0;
                                    LevelToRemove = "";
                                    scoreMissing = false;
                                    levelMissing = false;
                                }
                                else
                                {
                                    // Without a full match, the score and level flags are cleared
                                    // separately, so two different entries can clear them.
                                    if ((entry.Score == ScoreToRemove || Math.Abs(entry.Score) == ScoreToRemove))
                                    {
                                        scoreMissing = false;
                                    }
                                    if ((entry.Message == LevelToRemove))
                                    {
                                        levelMissing = false;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The player-not-found error is raised only when no message box is already
                        // showing.
                        if (MessageBoxHander.Is_Showing_Msg == false)
                        {
                            MessageBoxHander.NewMsg("Error", "Player does not exist");
                        }
                    }
                }
                else
                {
                    MessageBoxHander.NewMsg("Error", "Some fields are blank.", "Please fill in all blank fields.");
                }
                // The later errors each check Is_Showing_Msg before raising, in this order: blank
                // fields or missing player, then missing score, then missing level.
                if (MessageBoxHander.Is_Showing_Msg == false)
                {
                    if (scoreMissing)
                    {
                        MessageBoxHander.NewMsg("Error", "Score does not exist for the player");
                    }
                    if (MessageBoxHander.Is_Showing_Msg == false)
                    {
                        if (levelMissing)
                        {
                            MessageBoxHander.NewMsg("Error", "Level does not exist for the player");
                        }
                    }
                }
            }
        }
    }
}
