/*
 * Runs the game's front end: a title screen, main menu, mode and player selection, level and
 * survivor pickers, options, a purchase prompt and an end-of-game screen, all switched by the
 * CurrentMenu string. Update sends each frame to the update method for the current state, then
 * lets the shared ButtonHander move the highlight. Draw renders an animated backdrop through one
 * SpriteBatch: a moving sun, a sky fade, drifting clouds and five background scenes played in
 * shuffled order. The active screen goes through a second batch. Input comes from the keyboard and
 * pad snapshots on the Game1 parent, and the previous-frame copies give press edges. Choices write
 * straight into parent state such as difficulty, player counts, volumes and the map to load.
 */
using System;
using System.Linq;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace ValmeRa
{
    /// <summary>
    /// All menu state lives in fields that persist across frames. Leaving and re-entering a screen
    /// keeps values such as CurrentLevel, Score_Offset and the hold timers unless the transition
    /// that leads there resets them.
    /// </summary>
    public class MenuClass
    {
       
        /// <summary>
        /// Set to true on every frame of the end-game screen, and cleared when a new session starts
        /// from the title screen.
        /// </summary>
        public bool CompleatedGame = false;

        public bool IntroMode = true;
        /// <summary>
        /// Used for cloud placement, the background-scene shuffle, the Script 3 actor count and the
        /// Script 5 start positions; rd below covers the other random choices.
        /// </summary>
        System.Random rnd = new System.Random();

        #region Variables

        #region Splash Screen Vars
        Texture2D SplashScreen;
        Texture2D GrassAniamtion;
        Vector2 SelectedOffset = new Vector2(30, 0);
        #endregion

        /// <summary>
        /// UpdatePlay sets this to 2 for the story path or 4 for survivor. UpdatePlayerSelect reads
        /// it to cap how many pads may join, and to pick the next screen: 2 leads to levelselect,
        /// and any other value to Survivor Mode.
        /// </summary>
        byte MaxNumberOfPlayers = 4;
        /// <summary>
        /// Highest story level that may be started. UpdateLevelSelect loads a level only when this
        /// is at least CurrentLevel, and DrawLevelSelect padlocks every row above it. It is set
        /// back to 1 when trial mode is first seen and when each new session starts.
        /// </summary>
        public byte LevelsUnlocked = 0;
        /// <summary>
        /// State key compared case-sensitively by Update and Draw. A value that matches none of
        /// their branches runs no screen logic and draws only the backdrop and, where allowed, the
        /// buttons.
        /// </summary>
        public string CurrentMenu;
        public Game1 Parent;
        /// <summary>
        /// Join step per player slot. 0 means nobody has joined, and 1 means joined and choosing a
        /// colour; PlayerSelectLeft/Right also treat 2 as a separate step for TrankType. Slot 0 is
        /// set to 1 when a mode is confirmed in UpdatePlay, and slots 1–3 by
        /// GetPlayerTwo/Three/Four.
        /// </summary>
        byte[] _Player_Login_Status = new byte[4];
        /// <summary>
        /// Per-slot ready flags. UpdatePlay clears them every frame, so they only hold values while
        /// the player-select screen is running.
        /// </summary>
        bool[] Players_Ready = new bool[4];
        /// <summary>
        /// Index of the highlighted entry. It is passed to ButtonHander.Update each frame and
        /// compared by the current screen's update and draw methods, so reordering a menu's labels
        /// also means changing those comparisons.
        /// </summary>
        public int optSelected = 0;
        /// <summary>
        /// Kept apart from backgroundBatch because Draw ends backgroundBatch first, so everything
        /// queued on menuBatch is rendered on top of the whole backdrop.
        /// </summary>
        SpriteBatch menuBatch;
        SpriteBatch backgroundBatch;
        /// <summary>
        /// Rebuilt every Draw from Parent.Zoom and used by both batches, so every position in this
        /// class is given before that zoom scale is applied.
        /// </summary>
        Matrix ScaleMatrix;
        Viewport MenuViewPort;
        public Texture2D MenuBackGround;
        Texture2D startscreen;
        public ButtonHander Buttons;
        /// <summary>
        /// Records the first frame trial mode is seen, so Update forces LevelsUnlocked to 1 only
        /// once.
        /// </summary>
        public bool StartedInTrialMode = false;

        public Texture2D ButtonUp;
        public Texture2D ButtonDown;

        public float[] vel;
        /// <summary>
        /// Source X of the 100-pixel-wide strip cut from the grass sheet in DrawPSelect. It is
        /// shared by every player panel, so each panel drawn in a frame moves it on by 4.
        /// </summary>
        public float grass_anima_pos = 0;


        #region Sun and Sky Vars
        /// <summary>
        /// The sun starts off-screen to the left, just above the ground line. Draw moves it one
        /// pixel right per call along an arc and returns it here after it passes x 1280.
        /// </summary>
        Vector2 SunPos = new Vector2(-200, 500);
        #endregion

        System.Random rd = new System.Random();
        public bool ShowSplashScreen = false;

        private TimeSpan dump;
        #region Clound Vars

        /// <summary>
        /// Ten cloud positions. Draw moves each one left by its matching vel entry every call and
        /// wraps it from x -150 back to 1400.
        /// </summary>
        public Vector2[] cloundpos = new Vector2[10];
        #endregion

        #region Back Gorund Actors Vars

        #region Script 1

        #endregion

        #region Script 2

        #endregion

        #region Script3

        /// <summary>
        /// Shared by scenes 3, 4 and 5 for their animal positions: scene 5 uses all ten slots,
        /// scene 3 up to nine and scene 4 the first five.
        /// </summary>
        Vector2[] Script_Enimy_Pos = new Vector2[10];
        byte[] Script_Enimy_Type = new byte[10];
        /// <summary>
        /// Divisor that turns elapsed milliseconds into scene movement. A scene moving at factor k
        /// advances (ms / 30) * k pixels per frame; for example 16.7 ms with k = 10 gives about 5.6
        /// pixels.
        /// </summary>
        float Script_Speed = 30;

        #endregion

        #region Script4

        #endregion

        #region Script5


        #endregion

        /// <summary>
        /// Shuffle bag of scene numbers 1–5. Draw refills it when ScriptGetterCounter reaches 0 and
        /// takes one entry per scene, so each scene plays once before any repeats.
        /// </summary>
        byte[] ScriptGetter = new byte[5];

        #endregion
        
        /// <summary>
        /// Blink timer shared by every flashing prompt. Most screens add elapsed milliseconds,
        /// DrawSplashScreen adds 1 per call, and each screen resets it at its own threshold, so
        /// switching screens can start a prompt partway through its cycle.
        /// </summary>
        public int flashtimer = 0;
        int flashlenght = 0;

        #region Player Select
        bool SelectingPlayers;
        #endregion

        #region Level Select Vars
        public int CurrentLevel;
        public int Number_Of_Scores = 0;
        /// <summary>
        /// First row of the high-score table that is shown. The scroll code keeps it from 0 up to
        /// the smaller of 40 and Number_Of_Scores - 10.
        /// </summary>
        byte Score_Offset = 0;
        /// <summary>
        /// Milliseconds the stick has been held past 0.7 down or up. Past 500 the matching Holding
        /// flag is set, and the selection then repeats while the stick stays held.
        /// </summary>
        float HoldUpTimer = 0;
        float HoldDownTimer = 0;
        bool HoldingDown = false;
        bool HoldinUp = false;
        /// <summary>
        /// Per-frame input flags that UpdateLevelSelect clears at its start and then rebuilds from
        /// all the pads it reads.
        /// </summary>
        bool PressDown = false;
        bool PressUp = false;
        bool StickHeldUp = false;
        bool StickHeldDown = false;
        bool PressedEnter = false;
        bool PressedBack = false;

        #endregion
        #endregion

        #region Back Ground Vars
        /// <summary>
        /// Vertical step of the sun for this frame: positive raises it and negative lowers it. Draw
        /// recomputes it from SunPos.X.
        /// </summary>
        float SunRiseAmount = 0;
        /// <summary>
        /// Alpha of the night-sky layer and the tint overlay, from 0 when the sun is high to 255
        /// when it is at the ground.
        /// </summary>
        byte sky = 0;

        /// <summary>
        /// 0 means no background scene is running, so the next Draw picks one from the shuffle bag;
        /// 1–5 is the scene Draw advances every frame.
        /// </summary>
        byte Script_Current = 0;
        float Script_Timer = 0;
        /// <summary>
        /// Position of the player figure used by scenes 1, 2, 4 and 5.
        /// </summary>
        Vector2 Script_Pos = Vector2.Zero;

        /// <summary>
        /// Each scene has an _Inizalized flag. While it is false, the next Draw sets up start
        /// positions; once true, later Draws move the scene on. A scene clears its own flag and
        /// Script_Current when it ends, so the next one can start fresh.
        /// </summary>
        bool Script_1_Inizalized = false;
        bool Script_1_Par_In = false;

        bool Script_2_Inizalized = false;
        bool Script_2_Dir = false;

        bool Script_3_Inizalized = false;
        bool Script_3_Dir = false;
        byte Script_3_Amount = 0;

        bool Script_4_Inizalized = false;
        bool Script_5_Inizalized = false;
        bool Script_5_Jumped = false;
        bool Script_5_Down = false;
        bool Script_5_Running_On = false;
        /// <summary>
        /// Number of scene numbers still left in ScriptGetter; 0 triggers a refill.
        /// </summary>
        byte ScriptGetterCounter = 0;
        bool Script_4_RunningOn = false;
        #endregion

        public void SavePlayerDataToFile()
        {
        }

        /// <summary>
        /// Loads the menu textures, scatters the clouds, creates both sprite batches and opens on
        /// the title screen with the four main-menu labels. Parent must be set before the
        /// SpriteBatch lines because they take its GraphicsDevice.
        /// </summary>
        public MenuClass(Game1 theparent)
        {
            SplashScreen = theparent.Content.Load<Texture2D>("imgs\\gui\\SplashScreen");
            GrassAniamtion = theparent.Content.Load<Texture2D>("imgs\\gui\\grassanima");
         
            cloundpos = new Vector2[10];
            vel = new float[10];

            // Each cloud starts at a random point with x in 0–1279 and y in 0–299, and gets a
            // drift of 0 up to 1 pixel per Draw call.
            for (int x = 0; x < 10; x++)
            {
                cloundpos[x] = new Vector2(rnd.Next(1280), rnd.Next(300));
                vel[x] = (float)(rnd.NextDouble());
            }

            Parent = theparent;

            CurrentMenu = "splashscreen";
            menuBatch = new SpriteBatch(Parent.GraphicsDevice);
            backgroundBatch = new SpriteBatch(Parent.GraphicsDevice);
            // Copies the render viewport and moves its top down by a sixth of the height, taking
            // the same amount off the height. A 720-high viewport gives Y = 120 and Height = 600.
            MenuViewPort = Parent.RenderViewport;
            MenuViewPort.Y = Parent.RenderViewport.Height/6;
            MenuViewPort.Height -= MenuViewPort.Y;

            MenuBackGround = Parent.Content.Load<Texture2D>("imgs\\gui\\MenuScreen");

            ButtonDown = Parent.Content.Load<Texture2D>("imgs\\gui\\Buttondown");
            ButtonUp = Parent.Content.Load<Texture2D>("imgs\\gui\\buttonup");
            
            // Buttons is built once ButtonUp and ButtonDown are set, because it receives this
            // instance.
            Buttons = new ButtonHander(this);

            // Opens with four entries; UpdateMainMenu lowers the count to 3 outside trial mode,
            // which leaves Purchase out of reach.
            Buttons.SetMenu(4, "Play", "Options", "Exit", "Purchase");

            startscreen = theparent.Content.Load<Texture2D>("imgs\\gui\\startscreen");
        }
        
        
        /// <summary>
        /// Handles the purchase prompt while ShowSplashScreen is set. On a fresh confirm it runs
        /// the same checks as the main menu's Purchase entry, in the same order: signed in, signed
        /// in online, allowed to buy. The first failing check shows its reason in a message box
        /// with an error sound. The marketplace opens only when all three pass and the guide is not
        /// already visible. Confirm is ignored while a message box is showing.
        /// </summary>
        public void UpdateBuySplashScreen()
        {
            if (!Parent.MessageBoxHander.Is_Showing_Msg)
            {
                if (Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter) ||
                    Parent.Pad1.Buttons.A == ButtonState.Pressed && Parent.LastPad1.Buttons.A == ButtonState.Released)
                {
                    if (!Parent.ProfileOne.IsSigedIn)
                    {
                        Parent.MessageBoxHander.NewMsg("Error", "You must be signed in", "to buy this game.");
                        Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    }
                    else if (!Gamer.SignedInGamers[Parent.ProfileOne.Controler].IsSignedInToLive)
                    {
                        Parent.MessageBoxHander.NewMsg("Error", "You must be signed in", "to Xbox Live to buy this",
                           "to buy this game.");
                        Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    }
                    else if (!Gamer.SignedInGamers[Parent.ProfileOne.Controler].Privileges.AllowPurchaseContent)
                    {
                        Parent.MessageBoxHander.NewMsg("Error", "You must have permision", "to purchase content in",
                            "order to buy this game");
                        Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    }
                    else if (!Guide.IsVisible)
                    {
                        Guide.ShowMarketplace(Parent.ProfileOne.Controler);
                    }

                }
            }

            // Back or B is tested as held, not as a fresh press, and is checked even while a
            // message box is showing. Clearing the flag hands control back to the normal
            // CurrentMenu state on the next Update.
            if (Parent.kb.IsKeyDown(Keys.Back) || Parent.Pad1.Buttons.B == ButtonState.Pressed)
            {
                ShowSplashScreen = false;
            }
        }
        /// <summary>
        /// Draws the prompt art and, on a blink cycle, the A and B hints. flashtimer gains each
        /// frame's milliseconds: the hints stay hidden until it passes 600, and it is reset after
        /// 1200. At 60 fps they are off for about 0.6 s and then on for about 0.6 s. The reset runs
        /// before the hints are drawn, so the last frame of a cycle still shows them.
        /// </summary>
        public void DrawBuySplashScreen()
        {

            menuBatch.Draw(SplashScreen, Vector2.Zero, Color.White);

            flashtimer += (int)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;

            if (flashtimer > 600)
            {
                if (flashtimer > 1200)
                {
                    flashtimer = 0;
                }
                menuBatch.Draw(Parent.buttonA, new Vector2(550, 450), Color.White);
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(640, 450), ("Purchase"));

                menuBatch.Draw(Parent.buttonB, new Vector2(550, 550), Color.White);
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(640, 550), ("Continue Playing"));
                   
            }
        }

        /// <summary>
        /// Runs once per frame before Draw. A shown purchase prompt takes all input; otherwise the
        /// state named by CurrentMenu gets its update. A state method can change CurrentMenu, and
        /// the button step below already sees the new state in the same frame.
        /// </summary>
        public void Update(ref GameTime time)
        {
            // The first time trial mode is seen, only level 1 is unlocked; the latch stops this
            // from undoing later unlocks.
            if (Guide.IsTrialMode && !StartedInTrialMode)
            {
                StartedInTrialMode = true;
                 LevelsUnlocked = 1;
            }
            
            if (ShowSplashScreen)
            {
                UpdateBuySplashScreen();
            }
            else
            {
                if (CurrentMenu =="splashscreen")
                {
                    UpdateSplashScreen();
                }
                else
                {
                    if (CurrentMenu == "mainmenu")
                    {
                        UpdateMainMenu();
                    }
                    else
                    {
                        if (CurrentMenu == "play")
                        {
                            UpdatePlay(ref time);
                        }
                        else
                        {
                            if (CurrentMenu == "Main Game")
                            {
                                UpdateStory(ref time);
                            }
                            else
                            {
                                if (CurrentMenu == "levelselect")
                                {
                                    UpdateLevelSelect();
                                }
                                else
                                {
                                    if (CurrentMenu == "options")
                                    {
                                        UpdateOptions();
                                    }
                                    else
                                    {
                                        if (CurrentMenu == "Survivor Mode")
                                        {
                                            UpdateSurvivorSelect();
                                        }
                                        else
                                        {
                                            if (CurrentMenu == "playerselect")
                                            {
                                                UpdatePlayerSelect();

                                            }
                                            else
                                            {
                                                if (CurrentMenu == "endgame")
                                                {
                                                    UpdateEndGame();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // ButtonHander moves the highlight only on screens that use its list. That excludes
            // the title, end-game and level-select screens, and also player select, where
            // UpdatePlay sets the entry count to 0.
            if (CurrentMenu != "splashscreen" && Buttons.MaxNumberOfOptions != 0 && CurrentMenu != "endgame" && CurrentMenu != "levelselect")
            {
                Buttons.Update(ref time, optSelected, Parent.kb, Parent.lastkb, Parent.Pad1, Parent.LastPad1);
            }

            // Profile one is marked as holding a controller on every frame, so the player-select
            // checks always count it as present.
            Parent.ProfileOne.HaveControler = true;


        }
        /// <summary>
        /// Recomputes upgrades from the running total score, then acts on a fresh confirm. Entry 0
        /// opens the play submenu, 1 opens options with the highlight reset to the top, 2 exits the
        /// game, and 3 tries to open the marketplace, but only in trial mode. A fresh Back returns
        /// to the title screen.
        /// </summary>
        void UpdateMainMenu()
        {
 
            Parent.PlayerUpgrades.check(ref Parent.TotalScore);

            // Outside trial mode only the first three entries can be highlighted, so Purchase can
            // only be chosen in trial mode.
            if (!Guide.IsTrialMode)
            {
                Buttons.MaxNumberOfOptions = 3;
            }

            if (Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter) || Parent.Pad1.Buttons.A == ButtonState.Pressed && Parent.LastPad1.Buttons.A == ButtonState.Released)
            {
                if (optSelected == 0)
                {
                    Parent.Soundsystem.EffectSystem.Ui_Click.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    CurrentMenu = "play";
                    // The five play entries are tied by position to the comparisons in UpdatePlay
                    // and DrawPlay: 0 story, 1 survivor, 2 difficulty, 3 back, 4 level editor.
                    Buttons.ChangeMenu(5, "Main Game", "Survivor Mode", "Difficulty", "Back", "Level Editor");
                    
                }
                if (optSelected == 1)
                {

                    Parent.Soundsystem.EffectSystem.Ui_Click.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    CurrentMenu = "options";
                    Buttons.ChangeMenu(4, "Music", "Effects", "Rumble", "Credits");
                    optSelected = 0;
                }
                if (optSelected == 2)
                {
                    Parent.Exit();
                }

                // Same three checks in the same order as UpdateBuySplashScreen and DrawMainMenu.
                // Here a failure only plays the error sound, because DrawMainMenu already shows
                // the reason while this entry is highlighted.
                if (optSelected==3 && Guide.IsTrialMode)
                {
                    if (!Parent.ProfileOne.IsSigedIn)
                    {
                        
                        Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    }
                    else if (!Gamer.SignedInGamers[Parent.ProfileOne.Controler].IsSignedInToLive)
                    {
                      
                        Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    }
                    else if (!Gamer.SignedInGamers[Parent.ProfileOne.Controler].Privileges.AllowPurchaseContent)
                    {
                        
                        Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    }
                    else if (!Guide.IsVisible)
                    {
                        Guide.ShowMarketplace(Parent.ProfileOne.Controler);
                    }
                
                }
                
            }
            if (Parent.kb.IsKeyDown(Keys.Back) && Parent.lastkb.IsKeyUp(Keys.Back) ||
                Parent.Pad1.Buttons.B == ButtonState.Pressed && Parent.LastPad1.Buttons.B == ButtonState.Released)
            {
                CurrentMenu = "splashscreen";
                Parent.Soundsystem.EffectSystem.Ui_Back.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
            }
        }
        /// <summary>
        /// Every frame on the play submenu clears all join and ready flags, drops to one player and
        /// releases profiles two to four. Because of this, the player-select screen always starts
        /// with only profile one. A fresh Back returns to the main menu.
        /// </summary>
        void UpdatePlay(ref GameTime time)
        {
            for (byte i = 0; i < 4; i++)
            {
                Players_Ready[i] = false;
                _Player_Login_Status[i] = 0;
            }

            Parent.NumberOfPlayers = 1;
            Parent.ProfileFour.HaveControler = false;
            Parent.ProfileThree.HaveControler = false;
            Parent.ProfileTwo.HaveControler = false;
            
            if (Parent.kb.IsKeyDown(Keys.Back) && Parent.lastkb.IsKeyUp(Keys.Back) ||
                Parent.Pad1.Buttons.B == ButtonState.Pressed && Parent.LastPad1.Buttons.B == ButtonState.Released)
            {
                Parent.Soundsystem.EffectSystem.Ui_Back.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                CurrentMenu = "mainmenu";
                optSelected = 0;
                Buttons.ChangeMenu(4, "Play", "Options", "Exit", "Purchase");
            }
            
            // The grouping means the trailing previous-frame A-released test also applies to the
            // keyboard path: Enter only counts when pad 1's A was up on the last frame.
            if ((Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter) ||
                Parent.Pad1.Buttons.A == ButtonState.Pressed) && Parent.LastPad1.Buttons.A == ButtonState.Released)
            {
                for (byte Index = 0;Index < 4;Index++)
                {
                    _Player_Login_Status[Index] = 0;
                }
                // Slot 0 joins at once; the other slots join from the player-select screen by
                // pressing Start.
                _Player_Login_Status[0] = 1;
                if (optSelected == 0)
                {
                    Parent.Soundsystem.EffectSystem.Ui_Click.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    CurrentMenu = "playerselect";
                    // The story path allows two players and the survivor path four;
                    // UpdatePlayerSelect uses this count to choose levelselect or Survivor Mode.
                    MaxNumberOfPlayers = 2;
                    Buttons.ChangeMenu(0, "", "", "", "");
                    CurrentLevel = 0;
                }
                if (optSelected == 1)
                {
                    Parent.Soundsystem.EffectSystem.Ui_Click.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    CurrentMenu = "playerselect";
                    MaxNumberOfPlayers = 4;
                    Buttons.ChangeMenu(0, "", "", "", "");
                    CurrentLevel = 0;
                }
                
                // The move sound plays on every confirm, so entries 0 and 1 play it together with
                // the click sound.
                Parent.Soundsystem.EffectSystem.Ui_Up_Down.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                // Difficulty toggles between 1 and 2, and any other value becomes 1. AddLevelScore
                // later multiplies story scores by it, and DrawPlay labels 1 as Easy.
                if (optSelected == 2)
                {
                    if (Parent.Difficulty == 1)
                        {
                            Parent.Difficulty = 2;
                        }
                        else
                        {
                            Parent.Difficulty = 1;
                        }
                }
                if (optSelected == 3)
                {
                    Parent.Soundsystem.EffectSystem.Ui_Back.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    CurrentMenu = "mainmenu";
                    optSelected = 0;
                    Buttons.ChangeMenu(4, "Play", "Options", "Exit", "Purchase");
                }
                if (optSelected == 4)
                {
                    // Loads with an empty path and sets the editor flag on the parent; CurrentMenu
                    // is left unchanged.
                    Parent.LevelSavingLoading.Load("", false, false);
                    Parent.LevelEditorMode = true;
                }
            }

          
        }

        /// <summary>
        /// Draws an explanation panel only while Purchase is highlighted in trial mode. Each failed
        /// check returns at once, so only one message shows: not signed in, not signed in online,
        /// not allowed to buy, or else the sales text with its price figure.
        /// </summary>
        void DrawMainMenu()
        {
            if (optSelected == 3 && Guide.IsTrialMode)
            {
                menuBatch.Draw(Parent.TexturePack.MenuTexture, new Rectangle(600, 460, 600, 160), Color.White);
                if (!Parent.ProfileOne.IsSigedIn)
                {
                    
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 500), ("You must be signed in"), .8f);
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 540), ("to buy this game."), .8f);
                    return;
                }
                if (!Gamer.SignedInGamers[Parent.ProfileOne.Controler].IsSignedInToLive)
                {
                   
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 480), ("You must be signed in"),.7f);
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 515), ("to Xbox Live to buy this"), .7f);
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 550), ("game."), .7f);
                    
                    return;
                }
                if (!Gamer.SignedInGamers[Parent.ProfileOne.Controler].Privileges.AllowPurchaseContent)
                {
                    
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 480), ("You must have permision"), .7f);
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 515), ("to purchase content in"), .7f);
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 550), ("order to buy this game"), .7f);
                    return;
                }

                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 480), ("Buy this game to fully"),.7f);
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 515), ("unlock all levels and"), .7f);
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 550), ("content. ONLY 80msp"), .7f);
               
                Helpers.DrawNumbers(ref Parent.NumberSystem, ref menuBatch, new Vector2(970, 550), 80,.7f);

            }
            
        }
 
        /// <summary>
        /// Draws a description panel for the highlighted play entry. Entry 2 shows the current
        /// difficulty, with 1 labelled Easy and any other value Hard; entries 3 and 4 get no panel.
        /// </summary>
        void DrawPlay()
        {
            if (optSelected == 0)
            {
                menuBatch.Draw(Parent.TexturePack.MenuTexture, new Rectangle(600, 160, 600, 300), Color.White);
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(700, 190), ("Go out into the"), .8f);
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 230), ("wild and catch some "), .8f);
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(635, 270), ("of the most wild and "), .8f);
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(670, 310), ("dangerous creatures"), .8f);
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(770, 350), ("ever found."), .8f);
            }
            if (optSelected == 1)
            {
                menuBatch.Draw(Parent.TexturePack.MenuTexture, new Rectangle(600, 160, 600, 300), Color.White);
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(680, 190), ("See how long you "), .8f);
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(670, 230), ("can survive against"), .8f);
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(700, 270), ("a never ending"), .8f);
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(670, 310), ("barrage of animals."), .8f);
            }
            if (optSelected == 2)
            {
                menuBatch.Draw(Parent.TexturePack.MenuTexture, new Rectangle(600, 390, 600, 100), Color.White);
                if (Parent.Difficulty == 1)
                {
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 420), ("Difficulty: Easy"), .8f);
                }
                else
                {
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 420), ("Difficulty: Hard"), .8f);
                }
            }
        }

        /// <summary>
        /// Back or a confirm on entry 2 returns to the play submenu, and a confirm on entry 0
        /// starts the dialogue for the solo opening. As in UpdatePlay, the previous-frame
        /// A-released test gates the keyboard path too.
        /// </summary>
        void UpdateStory(ref GameTime time)
        {
            if (Parent.kb.IsKeyDown(Keys.Back) && Parent.lastkb.IsKeyUp(Keys.Back) ||
                Parent.Pad1.Buttons.B == ButtonState.Pressed && Parent.LastPad1.Buttons.B == ButtonState.Released)
            {
                Parent.Soundsystem.EffectSystem.Ui_Back.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                CurrentMenu = "play";
                optSelected = 0;
            }
            if ((Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter) ||
                Parent.Pad1.Buttons.A == ButtonState.Pressed) && Parent.LastPad1.Buttons.A == ButtonState.Released)
            {
                
                    if (optSelected == 0)
                    {
                       
                        Parent.Dialog.StartDiscussions("alone","begin");
                    }
                    if (optSelected == 2)
                    {
                        CurrentMenu = "play";
                        optSelected = 0;
                    }
                }
        }

        /// <summary>
        /// Draws this sub-screen's own three buttons. The selected one uses the pressed texture and
        /// sits 30 pixels further right (x 130 instead of 100), with its label moved to match. The
        /// title is drawn twice, with a black copy 3 pixels down and right of the white one.
        /// </summary>
        void DrawStory()
        {
            flashlenght += (int)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            menuBatch.Draw(MenuBackGround, Vector2.Zero, Color.White);
                    menuBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "Main Game", new Vector2(453, 83), Color.Black);
                    menuBatch.DrawString(Parent.FontPack.DebugFontExtraLarge, "Main Game", new Vector2(450, 80), Color.White);
                    if (optSelected == 0)
                    {
                        menuBatch.Draw(ButtonDown, new Vector2(130, 200), Color.White);
                        menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Alone", new Vector2(200, 200), Color.White);
                    }
                    else
                    {
                        menuBatch.Draw(ButtonUp, new Vector2(100, 200), Color.White);
                        menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Alone", new Vector2(170, 200), Color.White);
                    }

                    if (optSelected == 1)
                    {
                        menuBatch.Draw(ButtonDown, new Vector2(130, 300), Color.White);
                        menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Co-op", new Vector2(200, 300), Color.White);
                    }
                    else
                    {
                        menuBatch.Draw(ButtonUp, new Vector2(100, 300), Color.White);
                        menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Co-op", new Vector2(170, 300), Color.White);
                    }


                    if (optSelected == 2)
                    {
                        menuBatch.Draw(ButtonDown, new Vector2(130, 400), Color.White);
                        menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Previous", new Vector2(200, 400), Color.White);
                    }
                    else
                    {
                        menuBatch.Draw(ButtonUp, new Vector2(100, 400), Color.White);
                        menuBatch.DrawString(Parent.FontPack.DebugFontLarge, "Previous", new Vector2(170, 400), Color.White);
                    }
                }

        /// <summary>
        /// Steps the slot's current choice backwards. At status 1 it lowers the colour index and
        /// wraps from below 0 to the last of Parent._Number_Of_Player_Colors. At status 2 it lowers
        /// TrankType, and a value above 200 is treated as a step past zero and set to 1. Any other
        /// status, including 0, changes nothing.
        /// </summary>
        public void PlayerSelectLeft(byte IndexLoc)
        {

            if (_Player_Login_Status[IndexLoc] == 1)
            {
                Parent.Players[IndexLoc].CurrentColorId--;
                if (Parent.Players[IndexLoc].CurrentColorId < 0)
                {
                    Parent.Players[IndexLoc].CurrentColorId = (byte)(Parent._Number_Of_Player_Colors - 1);
                    return;
                }
            }
            else
            {
                if (_Player_Login_Status[IndexLoc] == 2)
                {
                    Parent.Players[IndexLoc].TrankType--;
                    if (Parent.Players[IndexLoc].TrankType > 200)
                    {
                        Parent.Players[IndexLoc].TrankType = 1;
                    }
                }
            }
        }
        /// <summary>
        /// Mirror of PlayerSelectLeft. The colour index wraps from the colour count back to 0, and
        /// TrankType wraps from above 1 back to 0, so the two methods together cycle TrankType
        /// between 0 and 1.
        /// </summary>
        public void PlayerSelectRight(byte IndexLoc)
        {
            if (_Player_Login_Status[IndexLoc]== 1)
            {
                Parent.Players[IndexLoc].CurrentColorId++;

                if (Parent.Players[IndexLoc].CurrentColorId >= Parent._Number_Of_Player_Colors)
                {
                    Parent.Players[IndexLoc].CurrentColorId = 0;
                    return;
                }
            }
            else
            {
                if (_Player_Login_Status[IndexLoc]== 2)
                {
                    Parent.Players[IndexLoc].TrankType++;
                    if (Parent.Players[IndexLoc].TrankType >1)
                    {
                        Parent.Players[IndexLoc].TrankType = 0;
                    }
                }
                
            }
            
        }
        /// <summary>
        /// Runs the join screen each frame. It readies joined slots on A, lets each pad cycle its
        /// colour, and hands free pads to profiles two to four on Start. It then handles backing
        /// out, packs profiles so none is skipped, and recounts Parent.NumberOfPlayers. Once every
        /// counted player is ready, it moves on to the mode's score screen.
        /// </summary>
        public void UpdatePlayerSelect()
        {
            // Slot 0 can be readied from the keyboard or pad 1; slots 1–3 only from their own
            // pads, and only after they have joined.
            if ((Parent.Pad1.Buttons.A == ButtonState.Pressed && Parent.LastPad1.Buttons.A == ButtonState.Released ||
                Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter)) && _Player_Login_Status[0] == 1)
            {
                Players_Ready[0] = true;
            }
            if (Parent.Pad2.Buttons.A == ButtonState.Pressed && Parent.LastPad2.Buttons.A == ButtonState.Released && _Player_Login_Status[1] == 1)
            {
                Players_Ready[1] = true;
            }

            if (Parent.Pad3.Buttons.A == ButtonState.Pressed && Parent.LastPad3.Buttons.A == ButtonState.Released && _Player_Login_Status[2] == 1)
            {
                Players_Ready[2] = true;
            }

            if (Parent.Pad4.Buttons.A == ButtonState.Pressed && Parent.LastPad4.Buttons.A == ButtonState.Released && _Player_Login_Status[3] == 1)
            {
                Players_Ready[3] = true;
            }

            #region Logic Stuff
                    // Only the first NumberOfPlayers slots are checked, using the count left by
                    // the previous frame's recount at the end of this method. With one player,
                    // readying slot 0 is enough.
                    bool Ready = true;
                    for (int x = 0;x < Parent.NumberOfPlayers; x++)
                    {
                        if (!Players_Ready[x])
                        {
                            Ready = false;
                        }
                    }
                    if (Ready)
                    {
                        if (MaxNumberOfPlayers == 2)
                        {
                            CurrentMenu = "levelselect";
                        }
                        else
                        {
                            CurrentMenu = "Survivor Mode";
                        }
                       // GetTop50 runs after CurrentMenu has changed, so it filters for key "0" on
                       // levelselect and "100" on Survivor Mode.
                       GetTop50(0);
                    }

                    // The stick uses a 0.2 threshold and fires once as it crosses. The trailing
                    // previous-frame DPad-released test gates the keyboard and stick paths as well
                    // as the DPad.
                    if ((Parent.kb.IsKeyDown(Keys.Left) && Parent.lastkb.IsKeyUp(Keys.Left) ||
                        Parent.Pad1.ThumbSticks.Left.X < -0.2f && Parent.LastPad1.ThumbSticks.Left.X >= -0.2f||
                        Parent.Pad1.DPad.Left == ButtonState.Pressed) && Parent.LastPad1.DPad.Left == ButtonState.Released)
                    {
                          PlayerSelectLeft(0);
                    }

                    if ((Parent.kb.IsKeyDown(Keys.Right) && Parent.lastkb.IsKeyUp(Keys.Right)  ||
                        Parent.Pad1.ThumbSticks.Left.X > 0.2f && Parent.LastPad1.ThumbSticks.Left.X <= 0.2f ||
                        Parent.Pad1.DPad.Right == ButtonState.Pressed) && Parent.LastPad1.DPad.Right == ButtonState.Released)
                    {
           
                            PlayerSelectRight(0);
                    }

                    if ((Parent.Pad2.ThumbSticks.Left.X < -.2f && Parent.LastPad2.ThumbSticks.Left.X >= -.2f ||
                        Parent.Pad2.DPad.Left == ButtonState.Pressed) && Parent.LastPad2.DPad.Left == ButtonState.Released)
                    {
                        PlayerSelectLeft(1);
                    }
                    if ((Parent.Pad2.ThumbSticks.Left.X > .2f && Parent.LastPad2.ThumbSticks.Left.X <= .2f ||
                        Parent.Pad2.DPad.Right == ButtonState.Pressed) && Parent.LastPad2.DPad.Right == ButtonState.Released)
                    {
                        PlayerSelectRight(1);
                    }

                    if ((Parent.Pad3.ThumbSticks.Left.X < -.2f && Parent.LastPad3.ThumbSticks.Left.X >= -.2f ||
                        Parent.Pad3.DPad.Left == ButtonState.Pressed) && Parent.LastPad3.DPad.Left == ButtonState.Released)
                    {
                        PlayerSelectLeft(2);
                    }
                    if ((Parent.Pad3.ThumbSticks.Left.X > .2f && Parent.LastPad3.ThumbSticks.Left.X <= .2f ||
                        Parent.Pad3.DPad.Right == ButtonState.Pressed) && Parent.LastPad3.DPad.Right == ButtonState.Released)
                    {
         
                            PlayerSelectRight(2);
                    }

                    if ((Parent.Pad4.ThumbSticks.Left.X < -.2f && Parent.LastPad4.ThumbSticks.Left.X >= -.2f ||
                        Parent.Pad4.DPad.Left == ButtonState.Pressed) && Parent.LastPad4.DPad.Left == ButtonState.Released)
                    {

                         PlayerSelectLeft(3);
                    }
                    if ((Parent.Pad4.ThumbSticks.Left.X > .2f && Parent.LastPad4.ThumbSticks.Left.X <= .2f ||
                        Parent.Pad4.DPad.Right == ButtonState.Pressed) && Parent.LastPad4.DPad.Right == ButtonState.Released)
                    {
                        {
                            PlayerSelectRight(3);
                        }
                    }

                    // Profiles two to four keep looking for a Start press until they hold a
                    // controller. Profiles three and four only do so when the mode allows more
                    // than two players.
                    if (!Parent.ProfileTwo.HaveControler)
                    {
                        GetPlayerTwo();
                    }
                    if (MaxNumberOfPlayers > 2)
                    {
                        if (!Parent.ProfileThree.HaveControler)
                        {
                            GetPlayerThree();
                        }
                    }

                    if (MaxNumberOfPlayers > 3)
                    {
                        if (!Parent.ProfileFour.HaveControler)
                        {
                            GetPlayerFour();
                        }
                    }
                    // Clears profiles that the mode's player cap does not allow.
                    if (MaxNumberOfPlayers == 3)
                    {
                        Parent.ProfileFour.HaveControler = false;
                    }
                    if (MaxNumberOfPlayers == 2)
                    {
                        Parent.ProfileThree.HaveControler = false;
                    }

                    if (Parent.kb.IsKeyDown(Keys.Y))
                    {
                        Parent.ProfileTwo.HaveControler = true;
                    }
                    if (Parent.kb.IsKeyDown(Keys.U))
                    {
                        Parent.ProfileThree.HaveControler = true;
                    }
                    if (Parent.kb.IsKeyDown(Keys.I))
                    {
                        Parent.ProfileFour.HaveControler = true;
                    }
                    
                    if (Parent.kb.IsKeyDown(Keys.H) && Parent.lastkb.IsKeyUp(Keys.H))
                    {
                        Parent.ProfileTwo.HaveControler = false;
                    }
                    if (Parent.kb.IsKeyDown(Keys.J) && Parent.lastkb.IsKeyUp(Keys.J))
                    {
                        Parent.ProfileThree.HaveControler = false;
                    }
                    if (Parent.kb.IsKeyDown(Keys.K) && Parent.lastkb.IsKeyUp(Keys.K))
                    {
                        Parent.ProfileFour.HaveControler = false;
                    }

                    // Pad 1's B returns to the play submenu only when slot 0 is not ready. When
                    // slot 0 is ready, the check below clears its ready flag instead, and because
                    // both run in the same frame, that B press stays on this screen.
                    if (!Players_Ready[0] && Parent.Pad1.Buttons.B ==ButtonState.Pressed && Parent.LastPad1.Buttons.B == ButtonState.Released)

                    {
                        CurrentMenu = "play";
                        Buttons.ChangeMenu(5, "Main Game", "Survivor Mode", "Difficulty", "Back", "Level Editor");
                        optSelected = 0;

                    }

                    if (Parent.ProfileOne.HaveControler)
                    {
                        if (Parent.Pad1.Buttons.B == ButtonState.Pressed && Parent.LastPad1.Buttons.B == ButtonState.Released)
                        {
                            Players_Ready[0] = false;
                        }
                    }
                    // For slots 1–3, B (while the profile holds a controller) or a disconnected
                    // pad backs out one step. A ready player becomes unready; an unready one loses
                    // a join step, and the profile is released at 0. For example, at status 1 and
                    // ready, the first B clears ready and the second drops the status to 0. A
                    // disconnected pad triggers this every frame, so its slot empties within two
                    // frames.
                    if (Parent.ProfileTwo.HaveControler && Parent.Pad2.Buttons.B == ButtonState.Pressed && Parent.LastPad2.Buttons.B == ButtonState.Released ||
                        !Parent.Pad2.IsConnected)
                    {
                        if (!Players_Ready[1] && _Player_Login_Status[1] > 0)
                        {
                            _Player_Login_Status[1]--;
                        }
                        Players_Ready[1] = false;
                        if (_Player_Login_Status[1] == 0)
                        {
                            Parent.ProfileTwo.HaveControler = false;
                        }
                    }

                    if (Parent.ProfileThree.HaveControler && Parent.Pad3.Buttons.B == ButtonState.Pressed && Parent.LastPad3.Buttons.B == ButtonState.Released ||
                        !Parent.Pad3.IsConnected)
                    {
                            
                        if (!Players_Ready[2] && _Player_Login_Status[2] > 0)
                        {
                            _Player_Login_Status[2]--;
                        }
                        Players_Ready[2] = false;
                        if (_Player_Login_Status[2] == 0)
                        {
                            Parent.ProfileThree.HaveControler = false;
                        }
                    }

                    if (Parent.ProfileFour.HaveControler && Parent.Pad4.Buttons.B == ButtonState.Pressed && Parent.LastPad4.Buttons.B == ButtonState.Released ||
                        !Parent.Pad4.IsConnected)
                    {
                            
                        if (!Players_Ready[3] && _Player_Login_Status[3] > 0)
                        {
                            _Player_Login_Status[3]--;
                        }
                        Players_Ready[3] = false;
                        if (_Player_Login_Status[3] == 0)
                        {
                            Parent.ProfileFour.HaveControler = false;
                        }
                    }

                    // Packs profiles downward so none is skipped: three takes four's controller
                    // first, then two takes three's. If two leaves while three and four remain,
                    // this frame moves three into two, and the next frame moves four into three.
                    // Only controller ownership moves; the join-status and ready arrays stay with
                    // their slots.
                    if (!Parent.ProfileThree.HaveControler && Parent.ProfileFour.HaveControler)
                    {
                        Parent.ProfileFour.HaveControler = false;
                        Parent.ProfileThree.Controler = Parent.ProfileFour.Controler;
                        Parent.ProfileThree.HaveControler = true;

                    }
                    if (!Parent.ProfileTwo.HaveControler && Parent.ProfileThree.HaveControler)
                    {
                        Parent.ProfileThree.HaveControler = false;
                        Parent.ProfileTwo.Controler = Parent.ProfileThree.Controler;
                        Parent.ProfileTwo.HaveControler = true;

                    }

                    // The player count is the highest profile that holds a controller.
                    Parent.NumberOfPlayers = 1;
                    if (Parent.ProfileTwo.HaveControler)
                        Parent.NumberOfPlayers = 2;
                    if (Parent.ProfileThree.HaveControler)
                        Parent.NumberOfPlayers = 3;
                    if (Parent.ProfileFour.HaveControler)
                        Parent.NumberOfPlayers = 4;
            #endregion
        }
        /// <summary>
        /// Draws one 340×300 join panel at pos for slot id. A joined slot shows the player walking
        /// on a scrolling grass strip, plus SELECT PLAYER with blinking arrows until ready, then a
        /// blinking READY!. An empty slot shows a blinking Press Start prompt.
        /// </summary>
        void DrawPSelect(Vector2 pos, string tag, string caption,byte id)
        {
            menuBatch.Draw(Parent.TexturePack.MenuTexture, new Rectangle((int)pos.X, (int)pos.Y, 340, 300), Color.White);
            // The clothes colour is reread from the palette on every draw, so a colour change made
            // by PlayerSelectLeft/Right shows on the next frame.
            Parent.Players[id].ClothesColor = Parent._Player_Colors[Parent.Players[id].CurrentColorId];

            if (_Player_Login_Status[id] > 0)
            {
                // The player is reset, given zero impulse and placed at pos + (165, 200) on every
                // draw, so the preview stays fixed in its panel. The camera position is zeroed
                // just before the draw.
                Parent.Players[id].Reset();
                Parent.Camera.pos = Vector2.Zero;
                Parent.Players[id].Move(1);
                Parent.Players[id].FireAnimation.animate = false;
                Parent.ParashootMode = false;
                Parent.Players[id].ClothesWalkAnimation.ChangeDelay(50);
                Parent.Players[id].PlayerWalkAnimation.ChangeDelay(50);
                
                Parent.Players[id].body.ClearImpulse();
                Parent.Players[id].ImunityFlasher = 0;
                Parent.Players[id].body.Position = pos + new Vector2(165, 200);
                Parent.Players[id].Draw(ref menuBatch, ref Parent.GloableTimeSpan);
                // Layer depth 1 places the grass behind the other menuBatch sprites, which use the
                // default depth of 0, because this batch sorts back to front.
                menuBatch.Draw(GrassAniamtion, pos + new Vector2(115, 232), new Rectangle?(new Rectangle((int)(grass_anima_pos), 0, 100, 20)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                // Moves 4 pixels per call and wraps to 0 at 800 when the slot's status is below 2.
                grass_anima_pos += 4;
                if (grass_anima_pos >= 800)
                {
                    if (_Player_Login_Status[id]<2)
                    grass_anima_pos = 0;
                }
                if (!Players_Ready[id])
                {
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, pos + new Vector2(30, 40), "SELECT PLAYER",.7f);
                }

                // The shared timer gains the frame time once per panel drawn, so with four panels
                // it runs about four times as fast. Joined panels show their prompt past 600 and
                // reset past 1500; empty panels show past 900 and reset past 2300, all on the same
                // counter.
                flashtimer += (int)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;

                if (flashtimer > 600)
                {
                    if (Players_Ready[id])
                    {
                        Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, pos + new Vector2(90, 100), "READY!");
                    }
                    else
                    {
                        menuBatch.Draw(Parent.TexturePack.Gui_Selection_Arrow, pos + new Vector2(250, 200), Color.White);
                        menuBatch.Draw(Parent.TexturePack.Gui_Selection_Arrow, pos + new Vector2(30, 200), null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0.0f);
                    }
                    if (flashtimer > 1500)
                    {
                        flashtimer = 0;
                    }
                }
            }
            else
            {
                flashtimer += (int)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;

                if (flashtimer > 900)
                {
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, pos + new Vector2(50, 100), "Press Start",.8f);
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, pos + new Vector2(80, 150), "To Play",.8f);
                    if (flashtimer > 1500 + 800)
                    {
                        flashtimer = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Lays out the join panels: two side by side at y 200 for the two-player path, otherwise a
        /// 2×2 grid at y 100 and 400. Panels whose index is not below the current player count show
        /// the Press Start state through DrawPSelect.
        /// </summary>
        public void DrawPlayersSelect()
        {
            
            if (MaxNumberOfPlayers == 2)
            {
                if (Gamer.SignedInGamers[PlayerIndex.One] != null)
                {
                    DrawPSelect(new Vector2(200, 200), Gamer.SignedInGamers[PlayerIndex.One].Gamertag, "Player One Ready", 0);
                }
                else
                {
                    DrawPSelect(new Vector2(200, 200), null, "Player One Ready", 0);
                }

                if (Parent.NumberOfPlayers < 2)
                {
                   DrawPSelect(new Vector2(700, 200), null, "Press Start", 1);
                }
                else
                {
                    if (Gamer.SignedInGamers.Count > 1)
                    {
                        if (Gamer.SignedInGamers[1] != null)
                        {
                            DrawPSelect(new Vector2(700, 200), Gamer.SignedInGamers[1].Gamertag, "Player Two Ready", 1);
                        }
                        else
                        {
                            DrawPSelect(new Vector2(700, 200), null, "Player Two Ready", 1);
                        }
                    }
                    else
                    {
                        DrawPSelect(new Vector2(700, 200), null, "Player Two Ready", 1);
                    }

                }
                
                return;
            }

            if (Gamer.SignedInGamers[PlayerIndex.One] != null)
            {
                DrawPSelect(new Vector2(200, 100), Gamer.SignedInGamers[PlayerIndex.One].Gamertag, "Player One Ready", 0);
            }
            else
            {
                DrawPSelect(new Vector2(200, 100), null, "Player One Ready", 0);
            }

            if (Parent.NumberOfPlayers < 2)
            {
                DrawPSelect(new Vector2(700, 100), null, "Press Start", 1);
            }
            else if (Gamer.SignedInGamers.Count > 1)
                {
                    if (Gamer.SignedInGamers[1] != null)
                {
                    DrawPSelect(new Vector2(700, 100), Gamer.SignedInGamers[1].Gamertag, "Player Two Ready", 1);
                    }
                    else
                    {
                        DrawPSelect(new Vector2(700, 100), null, "Player Two Ready", 1);
                    }
                }
                else
                {
                    DrawPSelect(new Vector2(700, 100), null, "Player Two Ready", 1);
                }


            if (Parent.NumberOfPlayers < 3 && MaxNumberOfPlayers > 2)
            {
                DrawPSelect(new Vector2(200, 400), null, "Press Start", 2);
            }
            else
                if  (Gamer.SignedInGamers.Count > 2)
                {
                    if (Gamer.SignedInGamers[2] != null)
                    {
                        DrawPSelect(new Vector2(200, 400), Gamer.SignedInGamers[2].Gamertag, "Player Three Ready", 2);
                    }   
                    else
                    {
                        DrawPSelect(new Vector2(200, 400), null, "Player Three Ready", 2);
                    }
                }
                else
                {
                    DrawPSelect(new Vector2(200, 400), null, "Player Three Ready", 2);
                }

            if (Parent.NumberOfPlayers < 4 && MaxNumberOfPlayers > 3)
            {
                DrawPSelect(new Vector2(700, 400), null, "Press Start", 3);
            }
            else
            {
                if (Gamer.SignedInGamers.Count > 3)
                {
                    if (Gamer.SignedInGamers[3] != null)
                    {
                      DrawPSelect(new Vector2(700, 400), Gamer.SignedInGamers[3].Gamertag, "Player Four Ready", 3);
                    }
                    else
                    {
                        DrawPSelect(new Vector2(700, 400), null, "Player Four Ready", 3);
                    }
                }
                else
                {
                    DrawPSelect(new Vector2(700, 400), null, "Player Four Ready", 3);
                }
            }
        }

        /// <summary>
        /// Gives profile one the lowest-numbered pad that is holding Start. The title screen calls
        /// this every frame, so whichever pad presses Start there becomes profile one's controller.
        /// </summary>
        public void GetPlayerOne()
        {
            
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
               
                if (GamePad.GetState(index).Buttons.Start == ButtonState.Pressed)
                {
                    
                    Parent.ProfileOne.Controler = index;
                    Parent.ProfileOne.HaveControler = true;
                    return;
                }
            }
        }
        /// <summary>
        /// Takes the lowest pad holding Start that no other profile uses. Profile one's pad is
        /// always excluded, while profiles three and four exclude theirs only while they hold a
        /// controller. On success it also refreshes Pad2 from that pad and marks slot 1 as joined.
        /// </summary>
        public void GetPlayerTwo()
        {
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                if (GamePad.GetState(index).Buttons.Start == ButtonState.Pressed)
                {
                    bool foundother = true;
                    if (Parent.ProfileOne.Controler == index)
                    {
                        foundother = false;
                    }
                    if (Parent.ProfileThree.HaveControler && Parent.ProfileThree.Controler == index)
                    {
                        foundother = false;
                    }
                    if (Parent.ProfileFour.HaveControler && Parent.ProfileFour.Controler == index)
                    {
                        foundother = false;
                    }
                    if (foundother)
                    {
                        Parent.ProfileTwo.Controler = index;
                        Parent.ProfileTwo.HaveControler = true;
                        Parent.Pad2 = GamePad.GetState(index);
                        _Player_Login_Status[1] = 1;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Same search as GetPlayerTwo for profile three, excluding profile one's pad and the pads
        /// held by profiles two and four, then filling Pad3 and joining slot 2.
        /// </summary>
        public void GetPlayerThree()
        {
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                if (GamePad.GetState(index).Buttons.Start == ButtonState.Pressed)
                {
                    bool foundother = true;
                    if (Parent.ProfileOne.Controler == index)
                    {
                        foundother = false;
                    }
                    if (Parent.ProfileTwo.HaveControler && Parent.ProfileTwo.Controler == index)
                    {
                        foundother = false;
                    }
                    if (Parent.ProfileFour.HaveControler && Parent.ProfileFour.Controler == index)
                    {
                        foundother = false;
                    }
                    if (foundother)
                    {
                        Parent.ProfileThree.Controler = index;
                        Parent.ProfileThree.HaveControler = true;
                        Parent.Pad3 = GamePad.GetState(index);
                        _Player_Login_Status[2] = 1;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same search for profile four, excluding profile one's pad and the pads held by profiles
        /// two and three, then filling Pad4 and joining slot 3.
        /// </summary>
        public void GetPlayerFour()
        {
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                if (GamePad.GetState(index).Buttons.Start == ButtonState.Pressed)
                {
                    bool foundother = true;
                    if (Parent.ProfileOne.Controler == index)
                    {
                        foundother = false;
                    }
                    if (Parent.ProfileTwo.HaveControler && Parent.ProfileTwo.Controler == index)
                    {
                        foundother = false;
                    }
                    if (Parent.ProfileThree.HaveControler && Parent.ProfileThree.Controler == index)
                    {
                        foundother = false;
                    }
                    if (foundother)
                    {
                        Parent.ProfileFour.Controler = index;
                        Parent.ProfileFour.HaveControler = true;
                        Parent.Pad4 = GamePad.GetState(index);
                        _Player_Login_Status[3] = 1;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Title screen. It sets Day_Night to 3 and keeps assigning profile one to whichever pad
        /// holds Start. A fresh Enter, or a held Start on pad 1, begins a new session: the main
        /// menu, a new device handler, sign-in, reset score and unlocks, fresh upgrades and four
        /// new player objects.
        /// </summary>
        public void UpdateSplashScreen()
        {
            Parent.Day_Night = 3;
            GetPlayerOne();
            if (Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter) || Parent.Pad1.Buttons.Start == ButtonState.Pressed)
            {
                Parent.DeviceHander = new Level_Saving_And_Loading.GetDeviceClass(Parent.Content, null, Parent);
                CurrentMenu = "mainmenu";
                // Parent.loadreq is raised only outside trial mode; in trial mode it keeps its
                // previous value.
                if (!Guide.IsTrialMode)
                {
                    Parent.loadreq = true;
                }
                Parent.Soundsystem.EffectSystem.SplashScreenStart.Play();
                Parent.ProfileOne.SignPlayerIn();
                Parent.GloableScores.userWantsToLoad_ = false;
                Parent.TotalScore = 0f;
                LevelsUnlocked = 1;
                CompleatedGame = false;
                Parent.PlayerUpgrades = new Upgrades(Parent);
                // Each slot gets a new player built from the player texture, which replaces any
                // colour or state chosen earlier in the session.
                for (byte index  = 0;index < 4; index++)
                {
                    Parent.Players[index] = new PlayerClass(Vector2.Zero, 30, Parent.Content.Load<Texture2D>("imgs\\mobs\\player"), Parent, index);
                }
            }
        }

        /// <summary>
        /// Draws five level buttons starting at CurrentLevel, so the selected level is always the
        /// top row at y 100, with later rows 120 pixels apart. Rows above 20 get a blank button.
        /// Level 0 is labelled Start; other rows show their number and, when locked, a padlock,
        /// which covers levels above 3 in trial mode. The right panel shows intro text for level 0,
        /// the score table for an unlocked level, or a locked notice.
        /// </summary>
        public void DrawLevelSelect()
        {
            for (int x = CurrentLevel; x < CurrentLevel + 5; x++)
            {
                if (x == CurrentLevel)
                {
                    menuBatch.Draw(ButtonDown, new Rectangle(150, 100 + (x - CurrentLevel) * 120, 300, 100), Color.White);
                }else
                {
                    menuBatch.Draw(ButtonUp, new Rectangle(150, 100 + (x - CurrentLevel) * 120, 300, 100), Color.White);
                }
                if (x <= 20)
                {
                    if (x == 0)
                    {
                        Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(190, 120 + (x - CurrentLevel) * 120), "Start");
                    }
                    else
                    {
                        Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(190, 120 + (x - CurrentLevel) * 120), "Level");
                        Helpers.DrawNumbers(ref Parent.NumberSystem, ref menuBatch, new Vector2(340, 130 + (x - CurrentLevel) * 120), x);
                        if (LevelsUnlocked < x || Guide.IsTrialMode && x > 3)
                        {
                            menuBatch.Draw(Parent.PadLockIcon, new Vector2(100, 100 + (x - CurrentLevel) * 120), Color.White);
                        }
                    }
                }
            }
            menuBatch.Draw(Parent.TexturePack.Gui_Level_Discription, new Vector2(440, 80), Color.White);
            if (CurrentLevel != 0)
            {
                if (LevelsUnlocked >= CurrentLevel)
                {
                    if (!Guide.IsTrialMode)
                    {
                        Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(660, 110), "Name");
                        Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(1050, 110), "Score");
                        // Shows up to ten scores from Score_Offset, 48 pixels apart. With 25
                        // scores and Score_Offset 15, it shows rows 15–24.
                        for (int y = Score_Offset; y < Number_Of_Scores && y < Score_Offset + 10; y++)
                        {
                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(660, 170 + (y - Score_Offset) * (48)), Parent.Top50[y].Gamer, .8f);
                            Helpers.DrawNumbers(ref Parent.NumberSystem, ref menuBatch, new Vector2(1050, 170 + (y - Score_Offset) * (48)), (int)Parent.Top50[y].Score);
                        }
                    }
                    else
                    {
                        if (CurrentLevel <= 3)
                        {
                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(700, 110), "High scores are ");
                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(700, 150), "not available");
                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(700, 190), "in the demo.");
                        }
                        else
                        {
                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(700, 110), "This level is ");
                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(700, 150), "not available" );
                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(700, 190), "in the demo.");
                        }
                        
                    }
                }
                else
                {
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(750, 110), "Level Locked.");
                }
            }
            else
            {
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(690, 200), "Animals have escaped",.75f);
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(670, 240), "from North Ridkim Zoo." , .75f);
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(670, 400), "You must go after them ",.75f);
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(720, 440), "and recapture them.",.75f);
            }

        }
        /// <summary>
        /// Loads every high score into Parent.SpeedRunScores. Into a new 50-slot Parent.Top50 it
        /// copies only entries whose Message matches this level's key: the level number on
        /// levelselect, or 100 plus it on any other screen. Number_Of_Scores ends as the number
        /// copied; for example, survivor level 2 matches "102".
        /// </summary>
        public void GetTop50(int level)
        {
            Number_Of_Scores = Parent.GloableScores.GetHighscores(Parent.SpeedRunScores);
            int CurrentIndex = 0;
            Parent.Top50 = new Highscores.Highscore[50];
            for (int x = 0; x < Number_Of_Scores; x++)
            {
                
                if (CurrentMenu == "levelselect")
                {
                    if (Parent.SpeedRunScores[x].Message == level.ToString())
                    {
                        Parent.Top50[CurrentIndex] = Parent.SpeedRunScores[x];
                        CurrentIndex++;
                    }
                }
                else
                {
                    if (Parent.SpeedRunScores[x].Message == (100 + level).ToString())
                    {
                        Parent.Top50[CurrentIndex] = Parent.SpeedRunScores[x];
                        CurrentIndex++;
                    }
                }
                    
            }
            Number_Of_Scores = CurrentIndex;
        }
        /// <summary>
        /// Submits player one's score when signed in, then rebuilds Top50 for CurrentLevel with the
        /// same key rule as GetTop50. Story scores are (accuracy × score + whole score) ×
        /// Difficulty, where accuracy is hits over shots, or 0 with no shots. For example, 30 hits
        /// from 40 shots and 1000 points give 0.75 × 1000 + 1000 = 1750, or 3500 on Difficulty 2.
        /// Other modes submit the raw score.
        /// </summary>
        public void AddLevelScore()
        {
            if (CurrentMenu == "levelselect")
            {
                if (Parent.ProfileOne.IsSigedIn)
                {
                    Parent.GloableScores.SetNewScore(Parent.ProfileOne.Controler, (long)(((Parent.PlayerShotsFired > 0 ? (float)(Parent.PlayerShotsHit) / Parent.PlayerShotsFired : 0.0f) * Parent.PlayerScores[0])
                        + (int)Parent.PlayerScores[0])*(Parent.Difficulty), CurrentLevel.ToString());
                }
            }
            else
            {
                if (Parent.ProfileOne.IsSigedIn)
                {
                    Parent.GloableScores.SetNewScore(Parent.ProfileOne.Controler, (long)(Parent.PlayerScores[0]), (100 + CurrentLevel).ToString());
                }
            }
            Parent.GloableScores.Update(Parent.GloableTimeSpan);
            Number_Of_Scores = Parent.GloableScores.GetHighscores(Parent.SpeedRunScores);
            int CurrentIndex = 0;
            Parent.Top50 = new Highscores.Highscore[50];
            for(int x = 0;x < Number_Of_Scores;x++)
            {
                if (Parent.SpeedRunScores[x].Message == (CurrentMenu == "levelselect" ? CurrentLevel : 100 + CurrentLevel).ToString())
                {
                    Parent.Top50[CurrentIndex] = Parent.SpeedRunScores[x];
                    CurrentIndex++;
                }
                
            }
            Number_Of_Scores = CurrentIndex;
        }
        /// <summary>
        /// Level picker for the story path. It moves the selection from 0 to 20 with the keyboard,
        /// DPad or stick on pads 1 and 2, repeats while the stick is held, scrolls the score table
        /// with S/W or the pad-1 stick, and on confirm loads the chosen map if it is unlocked. Back
        /// returns to the play submenu.
        /// </summary>
        public void UpdateLevelSelect()
        {
            HoldingDown = false;
            HoldinUp = false;
            StickHeldUp = false;
            StickHeldDown = false;
            PressDown = false;
            PressUp = false;
            PressedEnter = false;
            PressedBack = false;
            // In trial mode level 0 is skipped: the selection is pushed to 1, and the up step
            // below will not go under 1.
            if (Guide.IsTrialMode)
            {
                if (CurrentLevel == 0)
                {
                    CurrentLevel = 1;
                }
            }
            // S, or a fresh pad-1 push past -0.7, scrolls the score table down. The cap keeps at
            // least ten rows in view and the offset no higher than 40, so 25 scores allow offsets
            // 0–15. The same stick push also moves the level selection further down.
            if (Parent.kb.IsKeyDown(Keys.S) && Parent.lastkb.IsKeyUp(Keys.S) || Parent.Pad1.ThumbSticks.Left.Y < -0.7f && Parent.LastPad1.ThumbSticks.Left.Y >= -0.7f)
            {
                if (Score_Offset < 40 && Score_Offset < Number_Of_Scores - 10)
                {
                    Score_Offset++;
                }
            }
            if (Parent.kb.IsKeyDown(Keys.W) && Parent.lastkb.IsKeyUp(Keys.W) || Parent.Pad1.ThumbSticks.Left.Y > 0.7f && Parent.LastPad1.ThumbSticks.Left.Y <= 0.7f)
            {
                if (Score_Offset > 0)
                {
                    Score_Offset--;
                }
            }
            // Pad 1, and pad 2 while profile two holds a controller, count as held past 0.7. The
            // timer gains milliseconds while either is held and resets to 0 as soon as neither is.
            if (Parent.Pad1.ThumbSticks.Left.Y < -0.7f)
            {
                StickHeldDown = true;
            }
            if (Parent.ProfileTwo.HaveControler)
            {
                if (Parent.Pad2.ThumbSticks.Left.Y < -0.7f)
                {
                    StickHeldDown = true;
                }
            }
            if (StickHeldDown)
            {
                    HoldDownTimer += (float)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            }
            else
            {
                HoldDownTimer = 0;
            }
            if (Parent.Pad1.ThumbSticks.Left.Y > 0.7f)
            {
                StickHeldUp = true;
            }
            if (Parent.ProfileTwo.HaveControler)
            {
                if (Parent.Pad2.ThumbSticks.Left.Y > 0.7f)
                {
                    StickHeldUp = true;
                }
            }
            if (StickHeldUp)
            {
                    HoldUpTimer += (float)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            }
            else
            {
                HoldUpTimer = 0;
            }
            // After 500 ms of holding, the Holding flags make every frame try a step, and each
            // step then takes 100 ms off the timer. At about 16.7 ms per frame, the timer climbs
            // back over 500 in roughly six frames, so a held stick repeats about every 100 ms.
            if (HoldUpTimer > 500)
            {
                HoldinUp = true;
            }
            if (HoldDownTimer > 500)
            {
                HoldingDown = true;
            }
           
               if (Parent.kb.IsKeyDown(Keys.Down) && Parent.lastkb.IsKeyUp(Keys.Down) ||
                    Parent.Pad1.DPad.Down == ButtonState.Pressed && Parent.LastPad1.DPad.Down == ButtonState.Released ||
                    Parent.Pad1.ThumbSticks.Left.Y < -0.7f && Parent.LastPad1.ThumbSticks.Left.Y >= -0.7f || HoldingDown)
                {
                   
                    PressDown = true;
                }
                
                if (Parent.ProfileTwo.HaveControler)
                {
                    if(Parent.Pad2.DPad.Down == ButtonState.Pressed && Parent.LastPad2.DPad.Down == ButtonState.Released ||
                    Parent.Pad2.ThumbSticks.Left.Y < -0.7f && Parent.LastPad2.ThumbSticks.Left.Y >= -0.7f )
                    {
                        
                        PressDown = true;
                    }
                }

            
            // Moving down stops at level 20 with an error sound and a timer reset. Each step
            // rebuilds Top50 for the new level number; the keys match levelselect's rule of the
            // bare number.
            if (PressDown)
            {
                if (CurrentLevel < 20)
                {
                    CurrentLevel++;
                    Parent.Soundsystem.EffectSystem.Ui_Up_Down.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    Number_Of_Scores = Parent.GloableScores.GetHighscores(Parent.SpeedRunScores);
                    int CurrentIndex = 0;
                    Parent.Top50 = new Highscores.Highscore[50];
                    for (int x = 0; x < Number_Of_Scores; x++)
                    {

                        if (Parent.SpeedRunScores[x].Message == CurrentLevel.ToString())
                        {
                            Parent.Top50[CurrentIndex] = Parent.SpeedRunScores[x];
                            CurrentIndex++;
                        }

                    }
                    HoldDownTimer -= 100;
                    Number_Of_Scores = CurrentIndex;
                }
                else
                {
                    Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    HoldDownTimer = 0;
                }
            }
            if (Parent.kb.IsKeyDown(Keys.Up) && Parent.lastkb.IsKeyUp(Keys.Up) || 
                Parent.Pad1.DPad.Up == ButtonState.Pressed  && Parent.LastPad1.DPad.Up == ButtonState.Released ||
                Parent.Pad1.ThumbSticks.Left.Y > 0.7f && Parent.LastPad1.ThumbSticks.Left.Y <= 0.7f || HoldinUp)
            {
                
                PressUp = true;
            }
            if (Parent.ProfileTwo.HaveControler)
            {
                if (Parent.Pad2.DPad.Up == ButtonState.Pressed && Parent.LastPad2.DPad.Up == ButtonState.Released ||
                    Parent.Pad2.ThumbSticks.Left.Y > 0.7f && Parent.LastPad2.ThumbSticks.Left.Y <= 0.7f )
                {
                    
                    PressUp = true;
                }
            }

            
            // Moving up stops at 0 with an error sound. In trial mode the move sound plays even
            // when the selection stays at 1.
            if (PressUp)
            {
                if (CurrentLevel > 0)
                {
                    Parent.Soundsystem.EffectSystem.Ui_Up_Down.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    if (Guide.IsTrialMode)
                    {
                        if (CurrentLevel > 1)
                        {
                            CurrentLevel--;
                        }
                    }
                    else
                    {
                        CurrentLevel--;
                    }
                    Number_Of_Scores = Parent.GloableScores.GetHighscores(Parent.SpeedRunScores);
                    int CurrentIndex = 0;
                    Parent.Top50 = new Highscores.Highscore[50];
                    for (int x = 0; x < Number_Of_Scores; x++)
                    {

                        if (Parent.SpeedRunScores[x].Message == CurrentLevel.ToString())
                        {
                            Parent.Top50[CurrentIndex] = Parent.SpeedRunScores[x];
                            CurrentIndex++;
                        }

                    }
                    Number_Of_Scores = CurrentIndex;
                    HoldUpTimer -= 100;
                }
                else
                {
                    Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    HoldUpTimer = 0;
                }
            }
            if (Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter) ||
                Parent.Pad1.Buttons.A == ButtonState.Pressed && Parent.LastPad1.Buttons.A == ButtonState.Released)
            {
                PressedEnter = true;
            }
            // Pad 2's A counts here, and its B below, whether or not profile two holds a
            // controller.
            if (Parent.Pad2.Buttons.A == ButtonState.Pressed && Parent.LastPad2.Buttons.A == ButtonState.Released)
            {
                {
                    PressedEnter = true;
                }
            }
            if (PressedEnter)
            {
                // Level 0 sets the airlift countdown to 40, loads the easy map when Difficulty is
                // 1 and the standard map otherwise, and turns on parachute mode.
                if (CurrentLevel == 0)
                {
                    Parent.AirliftCountDownTimer = 40;
                    if (Parent.Difficulty == 1)
                    {

                        Parent.LevelSavingLoading.Load(Parent.Content.RootDirectory + "\\levels\\story\\level0easy.map", false, false);
                    }
                    else
                    {
                        Parent.LevelSavingLoading.Load(Parent.Content.RootDirectory + "\\levels\\story\\level0.map", false, false);
                    }
                    Parent.ParashootMode = true;
                }
                else if (LevelsUnlocked >= CurrentLevel)
                {
                    if (CurrentLevel <= 5)
                    {
                        if (rd.Next(0, 3) > 1)
                        {
                            Parent.israining = true;
                        }
                        else
                        {
                            Parent.israining = false;
                        }
                    }
                        Parent.israining = false;
                    // Trial mode loads Demo plus the level number, for example Demo2.map; the full
                    // game loads levelN.map. Both come from levels\story under the content root.
                    if (Guide.IsTrialMode)
                    {
                        Parent.israining = false;
                        Parent.LevelSavingLoading.Load(Parent.Content.RootDirectory + "\\levels\\story\\Demo" + CurrentLevel + ".map", false, false);
                    }
                    else
                    {
                        Parent.LevelSavingLoading.Load(Parent.Content.RootDirectory + "\\levels\\story\\level" + CurrentLevel + ".map", false, false);
                    }
                    
                }
                else
                {
                    Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                }
            }
            if (Parent.kb.IsKeyDown(Keys.Back) && Parent.lastkb.IsKeyUp(Keys.Back) ||
                Parent.Pad1.Buttons.B == ButtonState.Pressed && Parent.LastPad1.Buttons.B == ButtonState.Released)
            {
                PressedBack = true;
            }
            if (Parent.Pad2.Buttons.B == ButtonState.Pressed && Parent.LastPad2.Buttons.B == ButtonState.Released)
            {
                {
                    PressedBack = true;
                }
            }
            // Back does not reset optSelected, so the play submenu keeps whatever index was last
            // highlighted.
            if (PressedBack)
            {
                Parent.Soundsystem.EffectSystem.Ui_Back.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                CurrentMenu = "play";
                Buttons.ChangeMenu(5, "Main Game", "Survivor Mode", "Difficulty", "Back", "Level Editor");
            }
        }
        /// <summary>
        /// Survivor counterpart of UpdateLevelSelect over entries 0–3, with input only from the
        /// keyboard and pad 1, and score keys of 100 plus the entry. A held stick repeats steps on
        /// the same 500 ms and 100 ms timing.
        /// </summary>
        public void UpdateSurvivorSelect()
        {
            HoldingDown = false;
            HoldinUp = false;
            if (Parent.kb.IsKeyDown(Keys.S) && Parent.lastkb.IsKeyUp(Keys.S) || Parent.Pad1.ThumbSticks.Left.Y < -0.7f && Parent.LastPad1.ThumbSticks.Left.Y >= -0.7f)
            {
                if (Score_Offset < 40 && Score_Offset < Number_Of_Scores - 10)
                {
                    Score_Offset++;
                }
            }
            if (Parent.kb.IsKeyDown(Keys.W) && Parent.lastkb.IsKeyUp(Keys.W) || Parent.Pad1.ThumbSticks.Left.Y > 0.7f && Parent.LastPad1.ThumbSticks.Left.Y <= 0.7f)
            {
                if (Score_Offset > 0)
                {
                    Score_Offset--;
                }
            }
            if (Parent.Pad1.ThumbSticks.Left.Y < -0.7f)
            {
                    HoldDownTimer += (float)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            }
            else
            {
                HoldDownTimer = 0;
            }
            if (Parent.Pad1.ThumbSticks.Left.Y > 0.7f)
            {

                    HoldUpTimer += (float)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
            }
            else
            {
                HoldUpTimer = 0;
            }
            if (HoldUpTimer > 500)
            {
                HoldinUp = true;
            }
            if (HoldDownTimer > 500)
            {
                HoldingDown = true;
            }
            if (Parent.kb.IsKeyDown(Keys.Down) && Parent.lastkb.IsKeyUp(Keys.Down) ||
                Parent.Pad1.DPad.Down == ButtonState.Pressed && Parent.LastPad1.DPad.Down == ButtonState.Released ||
                Parent.Pad1.ThumbSticks.Left.Y < -0.7f && Parent.LastPad1.ThumbSticks.Left.Y >= -0.7f || HoldingDown)
            {
                
                
                    if (CurrentLevel < 3)
                    {
                        CurrentLevel++;
                        Parent.Soundsystem.EffectSystem.Ui_Up_Down.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                        Number_Of_Scores = Parent.GloableScores.GetHighscores(Parent.SpeedRunScores);
                        int CurrentIndex = 0;
                        Parent.Top50 = new Highscores.Highscore[50];
                        for (int x = 0; x < Number_Of_Scores; x++)
                        {

                            if (Parent.SpeedRunScores[x].Message == (CurrentLevel +100).ToString())
                            {
                                Parent.Top50[CurrentIndex] = Parent.SpeedRunScores[x];
                                CurrentIndex++;
                            }

                        }
                        HoldDownTimer -= 100;
                        Number_Of_Scores = CurrentIndex;
                    }
                    else
                    {
                        Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                        HoldDownTimer = 0;
                    }
                }
            
            if (Parent.kb.IsKeyDown(Keys.Up) && Parent.lastkb.IsKeyUp(Keys.Up) ||
                Parent.Pad1.DPad.Up == ButtonState.Pressed && Parent.LastPad1.DPad.Up == ButtonState.Released ||
                Parent.Pad1.ThumbSticks.Left.Y > 0.7f && Parent.LastPad1.ThumbSticks.Left.Y <= 0.7f || HoldinUp)
            {

                    if (CurrentLevel > 0)
                    {
                        Parent.Soundsystem.EffectSystem.Ui_Up_Down.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                        CurrentLevel--;
                        Number_Of_Scores = Parent.GloableScores.GetHighscores(Parent.SpeedRunScores);
                        int CurrentIndex = 0;
                        Parent.Top50 = new Highscores.Highscore[50];
                        for (int x = 0; x < Number_Of_Scores; x++)
                        {

                            if (Parent.SpeedRunScores[x].Message == (CurrentLevel + 100).ToString())
                            {
                                Parent.Top50[CurrentIndex] = Parent.SpeedRunScores[x];
                                CurrentIndex++;
                            }

                        }
                        Number_Of_Scores = CurrentIndex;
                        HoldUpTimer -= 100;
                    }
                    else
                    {
                        Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                        HoldUpTimer = 0;
                    }
                }
            
            if (Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter) ||
                Parent.Pad1.Buttons.A == ButtonState.Pressed && Parent.LastPad1.Buttons.A == ButtonState.Released)
            {
                // Entries 0–2 load Su_l{entry+1}_P{players}.map, so entry 0 with two players loads
                // Su_l1_P2.map. Entry 3 loads the parachute map for the player count and also
                // turns on parachute mode; both set survivor mode.
                if (CurrentLevel < 3)
                {
                    Parent.SurviverMode = true;
                    Parent.LevelSavingLoading.Load(Parent.Content.RootDirectory + "\\Levels\\Survive\\Su_l" + (CurrentLevel + 1) + "_P" + Parent.NumberOfPlayers + ".map", false, false);
                }
                else if (CurrentLevel == 3)
                {
                    Parent.LevelSavingLoading.Load(Parent.Content.RootDirectory + "\\levels\\Survive\\Su_Par_" + Parent.NumberOfPlayers + ".map", false, false);
                    Parent.ParashootMode = true;
                    Parent.SurviverMode = true;
                }
             
            }
            if (Parent.kb.IsKeyDown(Keys.Back) && Parent.lastkb.IsKeyUp(Keys.Back) ||
                Parent.Pad1.Buttons.B == ButtonState.Pressed && Parent.LastPad1.Buttons.B == ButtonState.Released)
            {
                Parent.Soundsystem.EffectSystem.Ui_Back.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                CurrentMenu = "play";
                Buttons.ChangeMenu(5, "Main Game", "Survivor Mode", "Difficulty", "Back", "Level Editor");
            }
        }

        /// <summary>
        /// Draws five rows from CurrentLevel, with entries 0–2 labelled Level 1–3, entry 3 labelled
        /// Parachute, and later rows blank. The score table on the right always shows, scrolled by
        /// Score_Offset.
        /// </summary>
        public void DrawSurvivorSelect()
        {
            for (int x = CurrentLevel; x < CurrentLevel + 5; x++)
            {
                if (x == CurrentLevel)
                {
                    menuBatch.Draw(ButtonDown, new Rectangle(150, 100 + (x - CurrentLevel) * 120, 300, 100), Color.White);
                }
                else
                {
                    menuBatch.Draw(ButtonUp, new Rectangle(150, 100 + (x - CurrentLevel) * 120, 300, 100), Color.White);
                }
                if (x < 3)
                {

                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(230, 125 + (x - CurrentLevel) * 120), "Level ",.7f);
                    Helpers.DrawNumbers(ref Parent.NumberSystem, ref menuBatch, new Vector2(340, 120 + (x - CurrentLevel) * 120), x + 1);

                }
                else if (x < 4)
                {
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(210, 125 + (x - CurrentLevel) * 120), "Parachute", .7f);
                }
            }
            menuBatch.Draw(Parent.TexturePack.Gui_Level_Discription, new Vector2(440, 80), Color.White);
            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(660, 110), "Name");
            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(1050, 110), "Score");

            for (int y = Score_Offset; y < Number_Of_Scores && y < Score_Offset + 10; y++)
            {
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(660, 170 + (y - Score_Offset) * (48)), Parent.Top50[y].Gamer, .8f);
                Helpers.DrawNumbers(ref Parent.NumberSystem, ref menuBatch, new Vector2(1050, 170 + (y - Score_Offset) * (48)), (int)Parent.Top50[y].Score);
            }


        }

        /// <summary>
        /// Draws the slider for the highlighted setting, with one tick per unit 20 pixels apart
        /// from x 600. A value of 10 gives ten ticks from 600 to 780.
        /// </summary>
        public void DrawOptions()
        {
            if (optSelected == 0)
            {
                menuBatch.Draw(Parent.TexturePack.Gui_Volume_Sliders, new Vector2(556, 200), Color.White);
                for (int x = 0; x < Parent.Soundsystem.MusicVolume; x++)
                {
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(600 + (x * 20), 210), "I");
                }
            }
            else
            {
                if (optSelected == 1)
                {
                    menuBatch.Draw(Parent.TexturePack.Gui_Volume_Sliders, new Vector2(556, 300), Color.White);
                    for (int x = 0; x < Parent.Soundsystem.EffectSystem.EffectVolume; x++)
                    {
                        Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(600 + (x * 20), 310), "I");
                    }
                }
                else
                {
                    if (optSelected == 2)
                    {
                        menuBatch.Draw(Parent.TexturePack.Gui_Volume_Sliders, new Vector2(556, 400), Color.White);
                        for (int x = 0; x < Parent.RumbleLevel; x++)
                        {
                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(600 + (x * 20), 410), "I");
                        }
                    }
                    else
                    {
                        if (optSelected == 3)
                        {
                            // Entry 3 shows the credits panel: role headings at scale 0.9 with
                            // names beneath at 0.7, in two columns at x 650 and 850.
                            menuBatch.Draw(Parent.TexturePack.MenuTexture, new Rectangle(600, 100, 600, 550), Color.White);

                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 150), "Design", .9f);
                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 200), "Rowan Pike", .7f);
                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 350), "Music", .9f);
                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 400), "Ellis Moor", .7f);
                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 500), "Programmer", .9f);
                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(650, 550), "Rowan Pike", .7f);

                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(850, 150), "Art", .9f);
                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(850, 200), "Rowan Pike", .7f);
                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(850, 230), "Noel Garrick", .7f);
                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(850, 260), "Tess Orwin", .7f);
                            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(850, 290), "Sprites Library", .7f);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Confirm only plays the error sound, because every option is changed with left and right.
        /// Back returns to the main menu with entry 1, Options, highlighted. Left and right step
        /// music volume, effect volume or rumble level by one within 0–10, with an error sound at
        /// either end.
        /// </summary>
        public void UpdateOptions()
        {
            if (Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter) ||
                Parent.Pad1.Buttons.A == ButtonState.Pressed && Parent.LastPad1.Buttons.A == ButtonState.Released)
            {
                Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
            }
            if (Parent.kb.IsKeyDown(Keys.Back) && Parent.lastkb.IsKeyUp(Keys.Back) ||
                Parent.Pad1.Buttons.B == ButtonState.Pressed && Parent.LastPad1.Buttons.B == ButtonState.Released)
            {
                Parent.Soundsystem.EffectSystem.Ui_Back.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                CurrentMenu = "mainmenu";
                Buttons.ChangeMenu(4, "Play", "Options", "Exit", "Purchase");
                optSelected = 1;
            }

            // The stick must cross 0.7 from inside on this frame, so holding it changes the value
            // only once.
            if (Parent.kb.IsKeyDown(Keys.Left) && Parent.lastkb.IsKeyUp(Keys.Left)|| Parent.Pad1.ThumbSticks.Left.X < -0.7f && Parent.LastPad1.ThumbSticks.Left.X > -0.7f || Parent.Pad1.DPad.Left == ButtonState.Pressed && Parent.LastPad1.DPad.Left == ButtonState.Released)
            {
                if (optSelected == 0)
                {
                    if (Parent.Soundsystem.MusicVolume > 0)
                    {
                        Parent.Soundsystem.MusicVolume--;
                        // Music changes are applied at once through UpdateVolume and copied to
                        // Parent.Tmp_Music_Leve; effect and rumble changes are only stored.
                        Parent.Soundsystem.UpdateVolume();
                        Parent.Soundsystem.EffectSystem.Ui_Up_Down.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                        Parent.Tmp_Music_Leve = Parent.Soundsystem.MusicVolume;
                    }
                    else
                    {
                        Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    }
                }
                if (optSelected == 1)
                {
                    if (Parent.Soundsystem.EffectSystem.EffectVolume > 0)
                    {
                        Parent.Soundsystem.EffectSystem.EffectVolume--;
                        Parent.Soundsystem.EffectSystem.Ui_Up_Down.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    }
                    else
                    {
                        Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    }
                }
                if (optSelected == 2)
                {
                    if (Parent.RumbleLevel > 0)
                    {
                        Parent.RumbleLevel--;
                        Parent.Soundsystem.EffectSystem.Ui_Up_Down.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    }
                    else
                    {
                        Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    }
                }
            }
            if (Parent.kb.IsKeyDown(Keys.Right) && Parent.lastkb.IsKeyUp(Keys.Right) || Parent.Pad1.ThumbSticks.Left.X > 0.7f && Parent.LastPad1.ThumbSticks.Left.X < 0.7f || Parent.Pad1.DPad.Right == ButtonState.Pressed && Parent.LastPad1.DPad.Right == ButtonState.Released)
            {
                if (optSelected == 0)
                {
                    if (Parent.Soundsystem.MusicVolume < 10)
                    {
                        Parent.Soundsystem.MusicVolume++;
                        Parent.Soundsystem.UpdateVolume();
                        Parent.Soundsystem.EffectSystem.Ui_Up_Down.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                        Parent.Tmp_Music_Leve = Parent.Soundsystem.MusicVolume;
                    }
                    else
                    {
                        Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    }
                }
                if (optSelected == 1)
                {
                    if (Parent.Soundsystem.EffectSystem.EffectVolume < 10)
                    {
                        Parent.Soundsystem.EffectSystem.EffectVolume++;
                        Parent.Soundsystem.EffectSystem.Ui_Up_Down.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    }
                    else
                    {
                        Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    }
                }
                if (optSelected == 2)
                {
                    if (Parent.RumbleLevel < 10)
                    {
                        Parent.RumbleLevel++;
                        Parent.Soundsystem.EffectSystem.Ui_Up_Down.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    }
                    else
                    {
                        Parent.Soundsystem.EffectSystem.Ui_Error2.Play((Parent.Soundsystem.EffectSystem.EffectVolume / 10), 0.0f, 0.0f);
                    }
                }
            }
        }

        /// <summary>
        /// Advances and draws the backdrop, then the active screen, then foreground scenery and one
        /// background scene. The sun and clouds move per call, while the scenes mostly scale with
        /// elapsed time. This must run after Update in the same frame, and it begins and ends both
        /// batches itself.
        /// </summary>
        public void Draw() 
        {
            // The sun's arc: left of x 500 the step is ((700 - (X + 200)) / 700) × 2, which is 2
            // at x -200, 1 at x 150 and close to 0 at x 499. From x 500 the step turns negative,
            // for example -1 at x 850. The sun climbs from y 500 to about -200 and then sinks. It
            // moves vertically only while above y 510, and it restarts once past x 1280.
            SunPos.X++;
            if (SunPos.X < 500)
            {
                SunRiseAmount = (((700) - (SunPos.X + 200)) / 700) * 2f;
            }
            else
            {
                SunRiseAmount = (((SunPos.X + 200) - 700) / 700) * -2f;
            }

            if (SunPos.Y < 510)
            {
                SunPos.Y -= SunRiseAmount;
            }

            if (SunPos.X > 1280)
            {
                SunPos.X = -200;
                SunPos.Y = 500;
            }

            // Sky alpha is (Y + 100) / 610 × 255, and 0 above y -100. At y 500 that is about 250,
            // so the night sky is nearly opaque when the sun is low and clear when it is high.
            if (SunPos.Y < -100)
            {
                sky = 0;
            }
            else
            {
                sky = (byte)(((SunPos.Y + 100) / 610) * 255f);
            }
                ScaleMatrix = Matrix.CreateScale(new Vector3(Parent.Zoom, Parent.Zoom, 1));
            // BackToFront sorting sends everything to the device at End, so the draw order within
            // the batch comes from layer depth rather than call order.
            backgroundBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied, null, null, null, null, ScaleMatrix);
            backgroundBatch.Draw(Parent.NightSky, Vector2.Zero, new Color(255, 255, 255, (int)sky));
            backgroundBatch.Draw(Parent.Sun, SunPos, Color.White);

                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[3], Vector2.Zero, Color.White);

                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[0], new Vector2(0, 100), Color.White);
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[9], new Vector2(0, 200), Color.White);

            // Clouds 0–4 use one cloud texture and 5–9 another. Each moves left by its own
            // velocity and wraps from x -150 to 1400.
            for (int x = 0; x < 10; x++)
            {
                if (x < 5)
                {
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[25], cloundpos[x], Color.White);
                }
                else 
                {
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[26], cloundpos[x], Color.White);
                }
                cloundpos[x].X -= vel[x];
                if (cloundpos[x].X < -150)
                {
                    cloundpos[x].X = 1400;
                }
            }


            



                    menuBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied, null, null, null, null, ScaleMatrix);

                    if (CurrentMenu == "splashscreen")
                    {
                        DrawSplashScreen();
                    }
                   
                    // Drawn through menuBatch, so it lies over the whole backdrop. Its alpha
                    // follows sky, the same fade as the night-sky layer.
                    menuBatch.Draw(Parent.TexturePack.Backdrop_Pixle_Shader, Vector2.Zero, new Color(255,255,255,(int)sky));
                    // The button list is drawn wherever ButtonHander is updated, apart from player
                    // select, where it has no entries.
                    if (CurrentMenu != "splashscreen" && CurrentMenu != "endgame" && CurrentMenu != "levelselect")
                    {
                        Buttons.Draw(ref menuBatch, optSelected);
                    }
                
                    
                    // The purchase prompt replaces the current screen's drawing. The title screen
                    // draws nothing extra here, because DrawSplashScreen already ran above.
                    if (ShowSplashScreen)
                    {
                        DrawBuySplashScreen();
                    }
                    else
                    {
                        if (CurrentMenu == "splashscreen")
                        {
                            
                        }
                        else
                        {
                          
                                if (CurrentMenu == "Main Game")
                                {
                                    DrawStory();
                                }
                                else
                                {
                                    if (CurrentMenu == "play")
                                    {
                                        DrawPlay();
                                    }
                                    else
                                    {
                                        if (CurrentMenu == "levelselect")
                                        {
                                            DrawLevelSelect();
                                        }
                                        else
                                        {
                                            if (CurrentMenu == "options")
                                            {
                                                DrawOptions();
                                            }
                                            else
                                            {
                                                if (CurrentMenu == "mainmenu")
                                                {
                                                    DrawMainMenu();
                                                
                                                }
                                                else 
                                                {
                                                    if (CurrentMenu == "Survivor Mode")
                                                    {
                                                        DrawSurvivorSelect();
                                                    }
                                                    else
                                                    {
                                                        if (CurrentMenu == "playerselect")
                                                        {
                                                            DrawPlayersSelect();

                                                        }
                                                        else
                                                        {
                                                            if (CurrentMenu == "endgame")
                                                            {
                                                                DrawEndGame();
                                                            }
                                                        }
                                                    }
                                                }
                                                
                                            }
                                        }
                                    }


                                }
                            }
                        }

                    //TreeBacks
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[22], new Vector2(1200, 556), Color.White);
                    // These scenery pieces are queued on backgroundBatch after the screen is
                    // drawn, but that batch ends first, so they still appear under every menu
                    // element.
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[23], new Vector2(100, 556), Color.White);
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[22], new Vector2(220, 556), Color.White);
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[24], new Vector2(400, 556), Color.White);
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[22], new Vector2(760, 556), Color.White);

                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[16], new Vector2(0+12, 384), Color.White);
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[17], new Vector2(200, 384), Color.White);
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[16], new Vector2(500, 384), Color.White);
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[17], new Vector2(600, 384), Color.White);
                    
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[17], new Vector2(600, 384), Color.White);
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[17], new Vector2(1100, 384), Color.White);
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[17], new Vector2(940, 384), Color.White);
                    
                    backgroundBatch.Draw(Parent.TexturePack.Textures[0], new Vector2(0, 600), Color.White);
                    backgroundBatch.Draw(Parent.TexturePack.Textures[0], new Vector2(400, 600), Color.White);
                    backgroundBatch.Draw(Parent.TexturePack.Textures[0], new Vector2(800, 600), Color.White);
                    backgroundBatch.Draw(Parent.TexturePack.Textures[0], new Vector2(1200, 600), Color.White);

                    // Draws from the shuffle bag: a random index below the counter picks the
                    // scene, and the last remaining entry fills its slot. For example, with
                    // counter 5 and index 2, scene 3 runs, the counter becomes 4 and slot 2
                    // receives scene 5.
                    if (Script_Current == 0)
                    {
                        if (ScriptGetterCounter == 0)
                        {

                            for (byte x = 0;x < 5;x++)
                            {
                                ScriptGetter[x] = (byte)(x + 1);
                            }
                            ScriptGetterCounter = 5;
                        }

                        int Script_Picked = rnd.Next(ScriptGetterCounter);
                        Script_Current = ScriptGetter[Script_Picked];
                        ScriptGetterCounter--;
                        ScriptGetter[Script_Picked] = ScriptGetter[ScriptGetterCounter];
                    }
                    else
                    {
                        Parent.Players[0].PlayerWalkAnimation.animate = true;
                    }
                        #region Script_1
                    // Scene 1: a parachute drops from above the screen at a random x in 0–609,
                    // falling at factor 6 and drifting right at factor 2. After it lands, the
                    // player walks right at factor 10 until past x 1280.
                    if (Script_Current == 1)
                    {
                        if (!Script_1_Inizalized)
                        {
                            Script_1_Inizalized = true;
                            Script_1_Par_In = true;
                            Script_Pos = new Vector2(rd.Next(0, 610), -200);

                        }
                        else
                        {
                            
                            if (Script_1_Par_In)
                            {
                                Script_Pos.Y += ((float)(Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds) / Script_Speed) * 6;
                                Script_Pos.X += ((float)(Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds) / Script_Speed) * 2;
                                Parent.Players[0].Parachoot.Draw(Parent.GloableTimeSpan, backgroundBatch, Script_Pos, Color.White);
                                // Landing past y 360 puts the walker's feet at y 604 by
                                // subtracting the walk animation's height, and shifts it 100
                                // pixels right.
                                if (Script_Pos.Y > 360)
                                {
                                    Script_1_Par_In = false;
                                    Script_Pos.Y = 604 - Parent.Players[0].PlayerWalkAnimation.Height;
                                    Script_Pos.X += 100;
                                }
                            }
                            else
                            {
                                Script_Pos.X += ((float)(Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds) / Script_Speed) * 10;
                                Parent.Players[0].PlayerWalkAnimation.animate = true;
                                Parent.Players[0].PlayerWalkAnimation.Draw(Parent.GloableTimeSpan, backgroundBatch, Script_Pos, Color.White);
                            }
                            if (Script_Pos.X > 1280)
                            {
                                Script_1_Inizalized = false;
                                Script_Current = 0;
                            }
                        }
                    }
                   #endregion
                        #region Script_2
                    // Scene 2: the player walks across. Next(9) + 1 gives 1–9, and values above 5
                    // (four chances in nine) go rightward from x -300 at y 510. Otherwise the
                    // player goes leftward and flipped from x 1300 at y 556, and the scene ends
                    // off the far side.
                    if (Script_Current == 2)
                    {
                        if (!Script_2_Inizalized)
                        {
                            Script_2_Inizalized = true;
                            if (rd.Next(9) + 1 > 5)
                            {
                                Script_2_Dir = true;
                                Script_Pos = new Vector2(-300, 510);
                            }
                            else
                            {
                                Script_2_Dir = false;
                                Script_Pos = new Vector2(1300, 556);
                            }
                        }
                        else
                        {
                            if (Script_2_Dir)
                            {
                                Script_Pos.X += ((float)(Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds) / Script_Speed) * 10;
                                Parent.Players[0].PlayerWalkAnimation.animate = true;
                                Parent.Players[0].PlayerWalkAnimation.Draw(Parent.GloableTimeSpan, backgroundBatch, Script_Pos, Color.White);
                                if (Script_Pos.X > 1280)
                                {
                                    Script_2_Inizalized = false;
                                    Script_Current = 0;
                                }
                            }
                            else
                            {
                                Script_Pos.X -= ((float)(Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds) / Script_Speed) * 10;
                                Parent.Players[0].PlayerWalkAnimation.animate = true;
                                Parent.Players[0].PlayerWalkAnimation.Draw(Parent.GloableTimeSpan, backgroundBatch, Script_Pos, Color.White, 1f, 0f, SpriteEffects.FlipHorizontally);
                                if (Script_Pos.X < -180)
                                {
                                    Script_2_Inizalized = false;
                                    Script_Current = 0;
                                }
                            }
                        }
                    }
#endregion
                        #region Script_3
                    // Scene 3: one to nine animals of random type enter from x 1280–1679. Each
                    // type's texture height sets its y, so its bottom rests at y 600. The scene
                    // ends when the first animal passes x -500.
                    if (Script_Current == 3)
                    {
                        if (!Script_3_Inizalized)
                        {
                            Script_3_Amount = (byte)(rnd.Next(9) + 1);
                            for (byte x = 0; x < Script_3_Amount; x++)
                            {
                                Script_Enimy_Type[x] = (byte)(rd.Next(10));
                                // Types 6, 9 and 1 are each moved up by one, so they never appear
                                // as themselves.
                                if (Script_Enimy_Type[x] == 6 || Script_Enimy_Type[x] == 9 || Script_Enimy_Type[x] == 1)
                                {
                                    Script_Enimy_Type[x]++;
                                }
                                Script_Enimy_Pos[x] = new Vector2(rd.Next(400) + 1280, (600 - Parent.TexturePack.EnimeyTextures[Script_Enimy_Type[x]].Height));
                            }
                            Script_3_Inizalized = true;

                        }
                        else
                        {
                            for (byte x = 0; x < Script_3_Amount; x++)
                            {
                                // Type 4 moves a fixed pixel per frame; the others move at factor
                                // 5 plus a tenth of their type number per frame, so higher types
                                // are slightly faster.
                                if (Script_Enimy_Type[x] == 4)
                                {
                                    Script_Enimy_Pos[x].X-=1;
                                }
                                else
                                {
                                    Script_Enimy_Pos[x].X -= (((float)(Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds) / Script_Speed) * 5) + Script_Enimy_Type[x] / 10f;
                                }
                                Parent.TexturePack.EnimeyAnimations[Script_Enimy_Type[x]].animate = true;
                                Parent.TexturePack.EnimeyAnimations[Script_Enimy_Type[x]].Draw(Parent.GloableTimeSpan, backgroundBatch, Script_Enimy_Pos[x], Color.White);
                            }
                            if (Script_Enimy_Pos[0].X < -500)
                            {
                                Script_3_Inizalized = false;
                                Script_Current = 0;
                            }

                        }
                    }
                   #endregion

                        #region Script_4
                    // Scene 4: five type-4 animals start at x -400 to -101 and walk right at
                    // factor 4, with the player far behind at x -3400 moving at factor 10. Once
                    // the first animal passes x 1400, everyone turns back: the player runs left at
                    // 15 and the animals, now drawn with type 2, chase at 20.
                    if (Script_Current == 4)
                    {
                        if (!Script_4_Inizalized)
                        {
                            Script_4_Inizalized = true;
                            Script_4_RunningOn = true;
                            Script_Pos = new Vector2(-3400, 510);
                            for (int x = 0; x < 5; x++)
                            {
                                Script_Enimy_Pos[x] = new Vector2(-400 + rd.Next(300), 580);
                                
                            }
                        }
                        else
                        {
                            if (Script_4_RunningOn)
                            {
                                Script_Pos.X += ((float)(Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds) / Script_Speed) * 10;
                                Parent.Players[0].PlayerWalkAnimation.animate = true;
                                Parent.Players[0].PlayerWalkAnimation.Draw(Parent.GloableTimeSpan, backgroundBatch, Script_Pos, Color.White);
                                for (int x = 0; x < 5; x++)
                                {
                                    Script_Enimy_Pos[x].X += ((float)(Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds) / Script_Speed) * 4;
                                    Parent.TexturePack.EnimeyAnimations[4].Draw(Parent.GloableTimeSpan, backgroundBatch, Script_Enimy_Pos[x], Color.White,1.0f,0.0f,SpriteEffects.FlipHorizontally);
                                }
                            }
                            else
                            {
                                Script_Pos.X -= ((float)(Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds) / Script_Speed) * 15;
                                Parent.Players[0].PlayerWalkAnimation.animate = true;
                                Parent.Players[0].PlayerWalkAnimation.Draw(Parent.GloableTimeSpan, backgroundBatch, Script_Pos + new Vector2(0,40), Color.White,1.0f,0.0f,SpriteEffects.FlipHorizontally);
                                for (int x = 0; x < 5; x++)
                                {
                                    Script_Enimy_Pos[x].X -= ((float)(Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds) / Script_Speed) * 20;
                                    Parent.TexturePack.EnimeyAnimations[2].Draw(Parent.GloableTimeSpan, backgroundBatch, Script_Enimy_Pos[x] - new Vector2(0, 50), Color.White);
                                }
                            }
                                // The first animal's position decides both the turn at x 1400 and
                                // the end of the scene below x -100.
                                if (Script_4_RunningOn)
                                {
                                    if (Script_Enimy_Pos[0].X > 1400)
                                    {
                                        Script_4_RunningOn = false;
                                    }
                                }
                                else
                                {
                                    bool RanOffScreen = false;
                                    for (int x = 0; x < 5; x++)
                                    {
                                        if (Script_Enimy_Pos[0].X < - 100)
                                        {
                                            RanOffScreen = true;
                                        }
                                    }
                                    if (RanOffScreen)
                                    {
                                        Script_Current = 0;
                                        Script_4_Inizalized = false;
                                    }
                                }
                            }
                        }
                    #endregion

                        #region Script_5
                    // Scene 5: ten type-0 animals come in from x 2080–2679 at factor 10 while the
                    // player runs right from x -400 at factor 8. Past x 600 the player jumps,
                    // rising at factor 50 to above y 350 and then falling at 20. After landing,
                    // the player runs back left, flipped, until past x -700.
                    if (Script_Current == 5)
                    {
                        if (!Script_5_Inizalized)
                        {
                            Script_5_Inizalized = true;
                            Script_5_Running_On = true;
                            Script_Pos = new Vector2(-400, 510);

                            for (int x = 0; x < 10; x++)
                            {
                                Script_Enimy_Pos[x] = new Vector2(2080 + rnd.Next(600), 530);
                            }

                        }
                        else
                        {
                            for (int x = 0; x < 10; x++)
                            {
                                Script_Enimy_Pos[x].X -= ((float)(Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds) / Script_Speed) * 10;
                                Parent.TexturePack.EnimeyAnimations[0].Draw(Parent.GloableTimeSpan, backgroundBatch, Script_Enimy_Pos[x], Color.White);
                            }
                            if (!Script_5_Jumped && !Script_5_Down)
                            {
                                if (Script_5_Running_On)
                                {
                                    if (!Script_5_Jumped && !Script_5_Down)
                                    {
                                        Script_Pos.X += ((float)(Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds) / Script_Speed) * 8;
                                        Parent.Players[0].PlayerWalkAnimation.animate = true;
                                        Parent.Players[0].PlayerWalkAnimation.Draw(Parent.GloableTimeSpan, backgroundBatch, Script_Pos, Color.White);
                                        if (Script_Pos.X > 600)
                                        {
                                            Script_5_Jumped = true;
                                        }
                                    }
                                }
                                else
                                {
                                    Script_Pos.X -= ((float)(Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds) / Script_Speed) * 10;
                                    Parent.Players[0].PlayerWalkAnimation.animate = true;
                                    Parent.Players[0].PlayerWalkAnimation.Draw(Parent.GloableTimeSpan, backgroundBatch, Script_Pos + new Vector2(0, 40), Color.White, 1.0f, 0.0f, SpriteEffects.FlipHorizontally);
                                    if (Script_Pos.X < -700)
                                    {
                                        Script_5_Inizalized = false;
                                        Script_Current = 0;
                                    }
                                }
                            }
                            else
                            {
                                // Jumped and Down are exclusive phases: the rise ends by clearing
                                // Jumped and setting Down, and the landing at y 520 clears Down
                                // and Running_On, which sends the player back left.
                                if (Script_5_Jumped)
                                {
                                    Parent.Players[0].PlayerJumpAnimatoin.animate = true;
                                    Parent.Players[0].PlayerJumpAnimatoin.Draw(Parent.GloableTimeSpan, backgroundBatch, Script_Pos, Color.White);
                                    Script_Pos.Y -= ((float)(Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds) / Script_Speed) * 50;
                                    if (Script_Pos.Y < 350)
                                    {
                                        Script_5_Jumped = false;
                                        Script_5_Down = true;
                                    }
                                }
                                if (Script_5_Down)
                                {
                                    Script_Pos.Y += ((float)(Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds) / Script_Speed) * 20;
                                    Parent.Players[0].PlayerJumpAnimatoin.animate = true;
                                    Parent.Players[0].PlayerJumpAnimatoin.Draw(Parent.GloableTimeSpan, backgroundBatch, Script_Pos, Color.White);
                                    if (Script_Pos.Y > 520)
                                    {
                                        Script_Pos.Y = 520;
                                        Script_5_Down = false;
                                        Script_5_Running_On = false;
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                        // These ground strips are drawn last so they cover the lower edge of the
                        // scene actors.
                        backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[29], new Vector2(0, 580), Color.White);
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[29], new Vector2(700, 580), Color.White);
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[29], new Vector2(1100, 580), Color.White);

                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[30], new Vector2(0, 580), Color.White);
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[30], new Vector2(400, 580), Color.White);
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[30], new Vector2(800, 580), Color.White);
                    backgroundBatch.Draw(Parent.TexturePack.BackDropTextures[30], new Vector2(1200, 580), Color.White);

                    // Ending backgroundBatch first sends the backdrop to the screen before
                    // menuBatch, which puts the menu on top.
                    backgroundBatch.End();
                    menuBatch.End();
                
                }
        #region Splash Screen

        /// <summary>
        /// Shows the title art with a blinking Press Start. This timer counts calls rather than
        /// milliseconds: the text shows once past 30 and resets past 60, so at 60 fps it is off and
        /// on for about half a second each.
        /// </summary>
        public void DrawSplashScreen()
        {
            menuBatch.Draw(startscreen, new Vector2(340,200), Color.White);
            flashtimer++;
            if (flashtimer > 30)
            {
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(500, 500), "Press Start");
            }
            if (flashtimer > 60)
            {
                flashtimer = 0;
            }

        }
        #endregion


        #region End Game

        /// <summary>
        /// Rebuilt every frame by UpdateEndGame from Enter and from A on pads 1 and 2.
        /// </summary>
        bool PressedContinue = false;

        /// <summary>
        /// Marks the game as completed on every frame it runs. A fresh Enter, or A on pad 1 or 2,
        /// moves to level select with level 20 highlighted.
        /// </summary>
        public void UpdateEndGame()
        {
            PressedContinue = false;
            CompleatedGame = true;
            if (Parent.kb.IsKeyDown(Keys.Enter) && Parent.lastkb.IsKeyUp(Keys.Enter))
            {
                PressedContinue = true;
            }
            if (Parent.Pad1.Buttons.A == ButtonState.Pressed && Parent.LastPad1.Buttons.A == ButtonState.Released)
            {
                PressedContinue = true;
            }
            if (Parent.Pad2.Buttons.A == ButtonState.Pressed && Parent.LastPad2.Buttons.A == ButtonState.Released)
            {
                PressedContinue = true;
            }
            if (PressedContinue)
        {
            CurrentMenu = "levelselect";
            CurrentLevel = 20;
        }

        }

        /// <summary>
        /// Shows the closing text, with the Continue hint blinking: hidden until flashtimer passes
        /// 300 ms, then shown until it is reset after 600 ms.
        /// </summary>
        public void DrawEndGame()
        {
            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(120, 100), "Congratulations you have recaptured");
            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(125, 150), "all the animals that escaped from" );
            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(160, 200), "North Ridkim Zoo and have been");
            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(330, 250), "generously rewarded. ");
            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(210, 450), "Now how about trying set the ");
            Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(180, 500), "best scores on the score board.");
            flashtimer += (int)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;

            if (flashtimer > 300)
            {
                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref menuBatch, new Vector2(500, 600), "Continue");
                menuBatch.Draw(Parent.buttonA, new Vector2(750, 600), Color.White);
                if (flashtimer > 600)
                {
                    flashtimer = 0;
                }
            }
        }

        #endregion
    }
}
