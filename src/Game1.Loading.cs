/*
 * Loads every asset, particle emitter, player and tutorial dialog the game uses, then starts a
 * background worker thread that runs the enemy and particle update loop. The worker blocks on
 * PhysicsStartThread at the start of each pass. It updates enemies and emitters, and it handles
 * queued work only while _Can_Load is set: level load and save requests, and level-start snapshot
 * or restore requests. LoadLevelStart and CreateLevelStart do not do that work themselves; they
 * raise flags that the worker picks up, where CreateLevelStartData records object, switch,
 * gravity-field and turret state into parallel arrays and LoadLevelStartData writes it back. Those
 * flags, counters and arrays are shared between the worker and whichever thread sets the requests.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Threading ;
using ProjectMercury.Modifiers;

namespace ValmeRa
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Creation order matters here: FontPack must exist before OutputHandler, FloatingText and
        /// Dialog read its fonts, guiBatch before FloatingText, and every emitter and player before
        /// the worker thread starts, because the worker touches them on its first pass.
        /// </summary>
        protected override void LoadContent()
        {
            // Clears the ten coin animation slots, so Coin_Ani_Pos and Coin_Ani_Vel must hold at
            // least ten elements.
            for (byte c = 0; c < 10; c++)
            {
                Coin_Ani_Pos[c] = Vector2.Zero;
                Coin_Ani_Vel[c] = Vector2.Zero;
            }
            Clounds = Content.Load<Texture2D>("imgs\\backdrops\\clouds");
            Sun = Content.Load<Texture2D>("imgs\\backdrops\\drrove");
            NightSky = Content.Load<Texture2D>("imgs\\backdrops\\nightsky");
            NightShader = Content.Load<Effect>("NightPixleShader");
            PlayerUpgrades = new Upgrades(this);
            // Each of the ten loading-screen clouds gets a layer value from NextDouble, which lies
            // in [0, 1). Values below 0.3 are lifted by 0.3, giving a final range of [0.3, 1). For
            // example, 0.12 becomes 0.42, while 0.3 or 0.75 stay as they are. Coin positions come
            // from Next(1280) and Next(720), so x is 0 to 1279 and y is 0 to 719.
            for (int c = 0; c < 10; c++)
            {
                _Loading_Screen_Clound_Pos[c] = Vector2.Zero;
                _Loading_Screen_Clould_Layer[c] = (float)RandomNumber.NextDouble();
                if (_Loading_Screen_Clould_Layer[c] < 0.3)
                {
                    _Loading_Screen_Clould_Layer[c] += 0.3f;
                }
                _Loading_Screen_Coins_Pos[c] = new Vector2(RandomNumber.Next(1280), RandomNumber.Next(720));
            }
            LoadingScreen = Content.Load<Texture2D>("imgs\\gui\\loadingscreen");
            GuiTextureRsLogo = Content.Load<Texture2D>("imgs\\gui\\rslogo");
            GuiTextureLevelComplete = Content.Load<Texture2D>("imgs\\gui\\levelcompleate");
            GuiTextureAnimalesRemaing = Content.Load<Texture2D>("imgs\\gui\\animalsremaing");
            NumberSystem = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\gui\\numbers"), 10, 1000);
            MessageBoxHander = new MessageBoxClass(Content, this);
            PadLockIcon = Content.Load<Texture2D>("imgs\\gui\\padlock");
            TickIcon = Content.Load<Texture2D>("imgs\\gui\\tick");
            ControlerTexture = Content.Load<Texture2D>("imgs\\gui\\controles");
            Soundsystem = new SoundSystem(Content, this);
            ProfileOne = new ProfileHandlerClass(this);
            ProfileTwo = new ProfileHandlerClass(this);
            ProfileThree = new ProfileHandlerClass(this);
            ProfileFour = new ProfileHandlerClass(this);
            ProflieSaving = new ProfileData(this);
            // Three separate SpriteBatch instances are created, so that each can be begun and
            // ended independently with its own settings.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            gameBatch = new SpriteBatch(GraphicsDevice);
            guiBatch = new SpriteBatch(GraphicsDevice);
            Camera = new CameraClass(Vector2.Zero, ViewPort, this);
            LinearGravityModifier gravityModifier = new LinearGravityModifier();
            gravityModifier.Gravity = new Vector2(300, 300);
            // Each emitter follows the same three steps: load its definition, assign
            // ParticleTexture, then call Initialise. EmitterEn1 to EmitterEn11 are the death
            // bursts that PhysicsThread triggers for EnemeyId 0 to 10 in that order.
            EmitterEn1 = Content.Load<ProjectMercury.Emitters.PolygonEmitter>("Particals\\enemyparital1");
            EmitterEn1.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            EmitterEn1.Initialise();
            EmitterEn2 = Content.Load<ProjectMercury.Emitters.PolygonEmitter>("Particals\\enemyparital2");
            EmitterEn2.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            EmitterEn2.Initialise();
            EmitterEn3 = Content.Load<ProjectMercury.Emitters.PolygonEmitter>("Particals\\enemyparital3");
            EmitterEn3.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            EmitterEn3.Initialise();
            EmitterEn4 = Content.Load<ProjectMercury.Emitters.PolygonEmitter>("Particals\\enemyparital4");
            EmitterEn4.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            EmitterEn4.Initialise();
            EmitterEn5 = Content.Load<ProjectMercury.Emitters.PolygonEmitter>("Particals\\enemyparital5");
            EmitterEn5.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            EmitterEn5.Initialise();
            EmitterEn6 = Content.Load<ProjectMercury.Emitters.PolygonEmitter>("Particals\\enemyparital6");
            EmitterEn6.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            EmitterEn6.Initialise();
            EmitterEn7 = Content.Load<ProjectMercury.Emitters.PolygonEmitter>("Particals\\enemyparital7");
            EmitterEn7.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            EmitterEn7.Initialise();
            EmitterEn8 = Content.Load<ProjectMercury.Emitters.PolygonEmitter>("Particals\\enemyparital8");
            EmitterEn8.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            EmitterEn8.Initialise();
            EmitterEn9 = Content.Load<ProjectMercury.Emitters.PolygonEmitter>("Particals\\enemyparital9");
            EmitterEn9.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            EmitterEn9.Initialise();
            EmitterEn10 = Content.Load<ProjectMercury.Emitters.PolygonEmitter>("Particals\\enemyparital10");
            EmitterEn10.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            EmitterEn10.Initialise();
            EmitterEn11 = Content.Load<ProjectMercury.Emitters.PolygonEmitter>("Particals\\enemyparital11");
            EmitterEn11.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            EmitterEn11.Initialise();
            // The remaining emitters are updated every worker pass alongside the enemy bursts,
            // whether or not anything has triggered them.
            WeatherEmitter = Content.Load<ProjectMercury.Emitters.RectEmitter>("Particals\\snowEmitter");
            WeatherEmitter.ParticleTexture = Content.Load<Texture2D>("particals\\gravpart");
            WeatherEmitter.Initialise();
            RainEmitter = Content.Load<ProjectMercury.Emitters.LineEmitter>("Particals\\rainemitter");
            RainEmitter.ParticleTexture = Content.Load<Texture2D>("particals\\raintexture");
            RainEmitter.Initialise();
            GetLifeEmitter = Content.Load<ProjectMercury.Emitters.CircleEmitter>("Particals\\GetMoreLifeEffect");
            GetLifeEmitter.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            GetLifeEmitter.Initialise();
            EnemiyParicalEmitter = Content.Load<ProjectMercury.Emitters.RectEmitter>("Particals\\EnemyEmitter");
            EnemiyParicalEmitter.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            EnemiyParicalEmitter.Initialise();
            CheckPointEmitter = Content.Load<ProjectMercury.Emitters.ConeEmitter>("particals\\checkpoint");
            CheckPointEmitter.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            CheckPointEmitter.Initialise();
            Partical_Invinsibility = Content.Load<ProjectMercury.Emitters.CircleEmitter>("Particals\\invisibleeffect");
            Partical_Invinsibility.ParticleTexture = Content.Load<Texture2D>("particals\\flowerburst");
            Partical_Invinsibility.Initialise();
            gameMouse = new GameMouse(this);
            TexturePack = new TextureList(this);
            ButtonHandler = new ButtonHandlerClass(this);
            FontPack = new FontClass(Content);
            tilesafearea = Content.Load<Texture2D>("imgs\\gui\\tilesafearea");
            buttonA = Content.Load<Texture2D>("imgs\\buttons\\buttona");
            buttonB = Content.Load<Texture2D>("imgs\\buttons\\buttonb");
            buttonX = Content.Load<Texture2D>("imgs\\buttons\\buttonX");
            buttonY = Content.Load<Texture2D>("imgs\\buttons\\buttonY");
            SwitchTexture = Content.Load<Texture2D>("imgs\\objs\\switch");
            SwitchTextureOn = Content.Load<Texture2D>("imgs\\objs\\switchon");
            Player1StartLocTexture = Content.Load<Texture2D>("imgs\\gui\\player1start");
            Player2StartLocTexture = Content.Load<Texture2D>("imgs\\gui\\player2start");
            // Four player slots are always created, whatever NumberOfPlayers is, so Players needs
            // at least four elements; each player receives its own slot index c.
            for (byte c = 0; c < 4; c++)
            {
                Players[c] = new PlayerClass(Vector2.Zero, 30, Content.Load<Texture2D>("imgs\\mobs\\player"), this, c);
            }
            dottexture = Content.Load<Texture2D>("imgs\\gui\\dot");
            Menus = new MenuClass(this);
            OutputHandler = new OutputMSGClass(FontPack.DebugFont, new Vector2(100, 300));
            // The renderer is given the graphics device service before its LoadContent call.
            SpriteBatchRender = new ProjectMercury.Renderers.SpriteBatchRenderer();
            SpriteBatchRender.GraphicsDeviceService = graphics;
            SpriteBatchRender.LoadContent(Content);
            // The sound system starts in menu mode once it and the menus exist.
            Soundsystem.setmode("menu");
            Helpers.FadeText = Content.Load<Texture2D>("imgs\\gui\\black");
            PlayerReciveDamage = Content.Load<Texture2D>("imgs\\mobs\\damage");
            FloatingText = new FloatingTextClass(FontPack.DebugFontLarge, guiBatch);
            Dialog = new DialogClass(this, FontPack.DebugFontLarge, FontPack.DebugFont, 20, 38);
            // Every AddConversation call follows the CreateNewDiscussion it belongs to.
            // Discussions are identified by a pair of strings, so "tutorial" holds the keys "one",
            // "two", "three" and "invi", and "tutorialdemo" has its own "one".
            Dialog.CreateNewDiscussion("tutorial", "one");
            Dialog.AddConversation("You must survive the parachute drop.        ");
            Dialog.AddConversation("Move around with the Left Thumbstick and press X to fire.               ");

            Dialog.CreateNewDiscussion("tutorial", "two");
            Dialog.AddConversation("Welcome to Bush Hunt.    ");
            Dialog.AddConversation("To jump press the A button.         ");

            Dialog.CreateNewDiscussion("tutorial", "three");
            Dialog.AddConversation("On the screen you will see two green boxes. These are where all animals emerge from. The number on the box shows how many animals are still inside.          ");
            Dialog.AddConversation("In the top right corner of the screen you will see Animals Remaining, this is how many animals you must capture in order to complete the level. When you have captured them all, the level will end.                   ");

            Dialog.CreateNewDiscussion("tutorialdemo", "one");
            Dialog.AddConversation("Welcome to the Bush Hunt Demo. This demo will give you a brief taste of the game.      ");
            Dialog.AddConversation("To get you started you can jump by pressing the A button.         ");
            Dialog.AddConversation("Press the X Button to Fire.         ");

            Dialog.CreateNewDiscussion("tutorial", "invi");
            Dialog.AddConversation("You have just picked up a Power Up. Some enemies will drop Power Ups that will help you out. The current Power Up will make you invincible when you activate it.                           ");
            Dialog.AddConversation("You will see an icon above your head. Press the Y button to use your invinciblility Power Up.            ");

            // IsBackground lets the process exit without waiting on this endless loop. It is
            // started only after the emitters, players and message box it uses have been created.
            PhysicsWorker = new Thread(PhysicsThread) { IsBackground = true };
            PhysicsWorker.Start();

            // Sign-in and sign-out handlers are attached only to ProfileOne; the other three
            // profile handlers get no subscriptions here.
            ProfileOne.SignedIn += new ProfileHandlerClass.SignIn(OnSignIn);
            ProfileOne.SignedOut += new ProfileHandlerClass.SignOut(OnSignOut);
            base.LoadContent();
        }
        /// <summary>
        /// Nothing is released here; content loaded through Content is left to the content manager.
        /// </summary>
        protected override void UnloadContent()
        {
        }
        /// <summary>
        /// Only marks the restart as pending; the actual reset runs on the worker thread in
        /// LoadLevelStartData during the next pass where _Can_Load is set. ClearEnimeys, by
        /// contrast, runs at once on the calling thread.
        /// </summary>
        public void LoadLevelStart()
        {
            _Thread_LoadLevelStart = true ;
            GotCheckPoint = false;
            ClearEnimeys(); 
        }
        /// <summary>
        /// Restores the level to the snapshot that CreateLevelStartData recorded, so it relies on
        /// that method having filled the position, rotation, switch and gravity-field arrays first.
        /// The flag is cleared up front so that the request is consumed by this pass.
        /// </summary>
        private void LoadLevelStartData()
        {
            _Thread_LoadLevelStart = false;
            OutputHandler.Clear();
            GotCheckPoint = false;
            // Each active player goes back to its start location at rest with full MaxHelth.
            for (int c = 0; c < NumberOfPlayers; c++)
            {
                Players[c].body.Position = StartLocs[c];
                Players[c].body.LinearVelocity = Vector2.Zero;
                Players[c].Helth = Players[c].MaxHelth;
            }
            // ResetDynamics runs before position, rotation and angular velocity are written back,
            // and each object is re-enabled with three hit points. Null slots below ObjectPointer
            // are skipped.
            for (int c = 0; c < ObjectPointer; c++)
            {
                if (GameObjects[c] != null)
                {
                    GameObjects[c].body.ResetDynamics();
                    GameObjects[c].body.Position = GameObjectPos[c];
                    GameObjects[c].body.Rotation = GameObjectRotatin[c];
                    GameObjects[c].body.AngularVelocity = GameObjectRotatinspeed[c];
                    GameObjects[c].body.Enabled = true;
                    GameObjects[c].HitPoints = 3;
                }
            }
            // LastState is set equal to the restored Activated value before Reset is called, so
            // the switch starts with no difference between its current and previous state.
            for (int c = 0; c < SwitchPointer; c++)
            {
                if (GameSwitchs[c] != null)
                {
                    GameSwitchs[c].Activated = GameSwitchsActiveated[c];
                    GameSwitchs[c].LastState = GameSwitchs[c].Activated;
                    GameSwitchs[c].Reset();
                }
            }
            for (int c = 0; c < gravityfieldpointer; c++)
            {
                if (GameGravityFields[c] != null)
                {
                    GameGravityFields[c].on = GameGravityFieldsOn[c];
                }
            }
            // Regions have no snapshot; every one is simply deactivated.
            for (int c = 0; c < RegionPointer; c++)
            {
                if (GameRegions[c] != null)
                {
                    GameRegions[c].Activated = false;
                }
            }
            // Turrets go back to their recorded TurretPos, unrotated and with no linear or angular
            // velocity.
            for (int c = 0; c < TurretPointer; c++)
            {
                if (GameTurrets[c] != null)
                {
                    GameTurrets[c].TurretGunBody.Position = TurretPos[c];
                    GameTurrets[c].TurretGunBody.LinearVelocity = Vector2.Zero;
                    GameTurrets[c].TurretGunBody.Rotation = 0;
                    GameTurrets[c].TurretGunBody.AngularVelocity = 0;
                    GameTurrets[c].Reset();
                }
            }
            for (int c = 0; c < EnimeyEmitterPointer; c++)
            {
                if (GameEnimeyEmitters[c] != null)
                {
                    GameEnimeyEmitters[c].Reset();
                }
            }
            // The run timer is zeroed only in game mode; in any other mode the elapsed time is
            // kept.
            if (GameMode)
            {
                CurrentTimeRun = TimeSpan.Zero;

            }
            // This pass gives every non-null player back movement and an enabled body with no
            // velocity.
            for (byte c = 0; c < NumberOfPlayers; c++)
            {
                if (Players[c] != null)
                {
                    Players[c].CanMove = true;
                    Players[c].body.LinearVelocity = Vector2.Zero;
                    Players[c].body.Enabled = true;
                }
            }
            // Every power-up is removed and its slot nulled, then PowerUpPointer goes back to zero
            // so that new power-ups fill from slot 0 again.
            for (int c = 0; c < PowerUpPointer; c++)
            {
                if (PowerUps[c] != null)
                {
                    PowerUps[c].Remove();
                    PowerUps[c] = null;
                }
            }
            PowerUpPointer = 0;
        }
        
        /// <summary>
        /// Like LoadLevelStart, this only sets a flag; CreateLevelStartData runs later on the
        /// worker thread.
        /// </summary>
        public void CreateLevelStart()
        {
            _Thread_CreateLevelStart = true;
            GotCheckPoint = false;
        }
        /// <summary>
        /// Records the current level state as the restart point and sets starting scores. Normal
        /// play starts each player at 1000 plus _Loading_Screen_Bonus_Points, and SurviverMode
        /// starts at the bonus alone: with a bonus of 250 that gives 1250 or 250.
        /// </summary>
        public void CreateLevelStartData()
        {
            _Thread_CreateLevelStart = false;
            for (byte c = 0; c < NumberOfPlayers; c++)
            {
                if (Players[c] != null)
                {
                    Players[c].CanMove = true;
                    if (!SurviverMode)
                    {
                        PlayerScores[c] = 1000 + _Loading_Screen_Bonus_Points;
                    }
                    else
                    {
                        PlayerScores[c] = _Loading_Screen_Bonus_Points;
                    }
                    Players[c].Helth = Players[c].MaxHelth;
                }
            }
            // The position, rotation and spin of each object are stored by slot index so
            // LoadLevelStartData can write them back. Empty slots record a zero position and
            // rotation.
            for (int c = 0; c < ObjectPointer; c++)
            {
                if (GameObjects[c] != null)
                {
                    GameObjectPos[c] = GameObjects[c].body.Position;
                    GameObjectRotatin[c] = GameObjects[c].body.Rotation;
                    GameObjectRotatinspeed[c] = GameObjects[c].body.AngularVelocity;
                }
                else
                {
                    GameObjectPos[c] = Vector2.Zero;
                    GameObjectRotatin[c] = 0;
                }
            }
            // Switch and gravity-field states are captured the same way, with false for empty
            // slots.
            for (int c = 0; c < SwitchPointer; c++)
            {
                if (GameSwitchs[c] != null)
                {
                    GameSwitchsActiveated[c] = GameSwitchs[c].Activated;
                }
                else
                {
                    GameSwitchsActiveated[c] = false;
                }
            }
            for (int c = 0; c < gravityfieldpointer; c++)
            {
                if (GameGravityFields[c] != null)
                {
                    GameGravityFieldsOn[c] = GameGravityFields[c].on ;
                }
                else
                {
                    GameGravityFieldsOn[c] = false;
                }
            }
            // Enemy positions and velocities are stored in EnimeysPos and EnimeysVel; empty enemy
            // slots leave their old entries untouched.
            for (int c = 0; c < Enimeypointer; c++)
            {
                if (GameEnimeys[c] != null)
                {
                    EnimeysPos[c] = GameEnimeys[c].body.Position;
                    EnimeysVel[c] = GameEnimeys[c].body.LinearVelocity;
                }
            }
            for (int c = 0; c < TurretPointer; c++)
            {
                if (GameTurrets[c] != null)
                {
                    TurretPos[c] = GameTurrets[c].TurretGunBody.Position;
                }
            }
            // Enemy emitters are reset and power-ups cleared, as on restore, so a freshly
            // snapshotted level starts with full emitters and no pickups. The run timer restarts
            // from zero.
            for (int c = 0; c < EnimeyEmitterPointer; c++)
            {
                if (GameEnimeyEmitters[c] != null)
                {
                    GameEnimeyEmitters[c].Reset();
                }
            }
            for (int c = 0; c < PowerUpPointer; c++)
            {
                if (PowerUps[c] != null)
                {
                    PowerUps[c].Remove();
                    PowerUps[c] = null;
                }
            }
            PowerUpPointer = 0;
            CurrentTimeRun = TimeSpan.Zero;
        }
        /// <summary>
        /// Runs forever on the background thread. Each pass waits for PhysicsStartThread to be
        /// signalled, so the pace of updates is set by whichever code signals it. GloableTimeSpan
        /// supplies the timing for the pass.
        /// </summary>
        public void PhysicsThread()
        {
            while (true)
            {
                PhysicsStartThread.WaitOne();
                // The remaining-animals count is rebuilt each pass as the sum of every emitter's
                // Amount_Remaing plus one for each enemy that survives this pass. For example,
                // emitters holding 3 and 2 with four live enemies give 9.
                NumberOfAnimalsRemaining = 0;
                for (int c = 0; c < EnimeyEmitterPointer; c++)
                {
                    if (GameEnimeyEmitters[c] != null)
                    {
                        NumberOfAnimalsRemaining += GameEnimeyEmitters[c].Amount_Remaing;
                    }
                }
                DragonNumberFire = 0;
                for (int c = 0; c < Enimeypointer; c++)
                {
                    if (GameEnimeys[c] != null)
                    {
                        GameEnimeys[c].Update(ref GloableTimeSpan);
                        // An enemy is removed only when it is flagged Killthis and its
                        // _Ai_Time_Since_Hit has run down to zero or below; otherwise it stays and
                        // counts as remaining. Any bullet it owns is killed first.
                        if (GameEnimeys[c].Killthis && GameEnimeys[c]._Ai_Time_Since_Hit <= 0)
                        {
                            if (GameEnimeys[c].Bullet != null)
                            {
                                GameEnimeys[c].Bullet.KillIt();
                                GameEnimeys[c].Bullet = null;
                            }
                            // The death burst is chosen by EnemeyId, with 0 to 10 mapping to
                            // EmitterEn1 to EmitterEn11 at the enemy's position. An id outside
                            // that range triggers no burst, but the enemy is still removed and its
                            // slot nulled.
                            if (GameEnimeys[c].EnemeyId == 0)
                            {
                                EmitterEn1.Trigger((GameEnimeys[c].body.Position));
                            }
                            if (GameEnimeys[c].EnemeyId == 1)
                            {
                                EmitterEn2.Trigger((GameEnimeys[c].body.Position));
                            }
                            if (GameEnimeys[c].EnemeyId == 2)
                            {
                                EmitterEn3.Trigger((GameEnimeys[c].body.Position));
                            }
                            if (GameEnimeys[c].EnemeyId == 3)
                            {
                                EmitterEn4.Trigger((GameEnimeys[c].body.Position));
                            }
                            if (GameEnimeys[c].EnemeyId == 4)
                            {
                                EmitterEn5.Trigger((GameEnimeys[c].body.Position));
                            }
                            if (GameEnimeys[c].EnemeyId == 5)
                            {
                                EmitterEn6.Trigger((GameEnimeys[c].body.Position));
                            }
                            if (GameEnimeys[c].EnemeyId == 6)
                            {
                                EmitterEn7.Trigger((GameEnimeys[c].body.Position));
                            }
                            if (GameEnimeys[c].EnemeyId == 7)
                            {
                                EmitterEn8.Trigger((GameEnimeys[c].body.Position));
                            }
                            if (GameEnimeys[c].EnemeyId == 8)
                            {
                                EmitterEn9.Trigger((GameEnimeys[c].body.Position));
                            }
                            if (GameEnimeys[c].EnemeyId == 9)
                            {
                                EmitterEn10.Trigger((GameEnimeys[c].body.Position));
                            }
                            if (GameEnimeys[c].EnemeyId == 10)
                            {
                                EmitterEn11.Trigger((GameEnimeys[c].body.Position));
                            }
                            GameEnimeys[c].Remove();
                            GameEnimeys[c] = null;
                        }
                        else
                        {
                            // Active_Enemiy_Count is only incremented here and is not reset in
                            // this loop.
                            NumberOfAnimalsRemaining++;
                            Active_Enemiy_Count++;
                        }
                    }
                }
                // Every emitter advances using total game seconds and the seconds elapsed since
                // the last frame, both taken from GloableTimeSpan.
                CheckPointEmitter.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                EmitterEn1.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                EmitterEn2.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                EmitterEn3.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                EmitterEn4.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                EmitterEn5.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                EmitterEn6.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                EmitterEn7.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                EmitterEn8.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                EmitterEn9.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                EmitterEn10.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                EmitterEn11.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                Partical_Invinsibility.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                WeatherEmitter.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                RainEmitter.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                GetLifeEmitter.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                EnemiyParicalEmitter.Update((float)GloableTimeSpan.TotalGameTime.TotalSeconds, (float)GloableTimeSpan.ElapsedGameTime.TotalSeconds);
                // Queued work runs only while _Can_Load is set, and the flag is cleared at the
                // end, so each grant covers a single pass. Within a pass the order is: load, save,
                // then snapshot, then restore.
                if (_Can_Load)
                {
                    if (_Thread_Physics_LoadMapRequest)
                    {
                        try
                        {
                            // The processing flag stays set for the whole LoadLevel call, and it
                            // is cleared after the try whether or not loading threw.
                            _Thread_Phyiscs_Prossesing_Load = true;
                            LevelSavingLoading.LoadLevel(_Thread_Physics_SavePath, DeviceHander.MainDevice);
                            // After a load, the game switches to game mode unless the level editor
                            // is active outside game mode. Each player is placed at its start
                            // location with 3 health and no rotation, then CreateLevelStartData
                            // snapshots the freshly loaded level as the restart point.
                            if (!LevelEditorMode || GameMode)
                            {
                                GameMode = true;
                                for (byte c = 0; c < NumberOfPlayers; c++)
                                {
                                    if (Players[c] != null)
                                    {
                                        Players[c].body.Enabled = true;
                                        Players[c].body.Position = StartLocs[c];
                                        Players[c].Helth = 3;
                                        Players[c].body.Rotation = 0;
                                    }
                                }
                                CreateLevelStartData();
                                CurrentTimeRun = TimeSpan.Zero;
                            }
                        }
                        catch
                        {
                            MessageBoxHander.NewMsg("Error", "There was an error loading data.", "Please ensure that the storage ", "device is connected properly.");
                        }
                        _Thread_Phyiscs_Prossesing_Load = false;
                    }
                    if (_Thread_Physics_SaveMapRequest)
                    {
                        try
                        {
                            // Saving uses the same path and device as loading, with its own
                            // processing flag and the same message-box handling on failure.
                            _Thread_Phyiscs_Prossesing_Save = true;
                            LevelSavingLoading.SaveLevel(_Thread_Physics_SavePath, DeviceHander.MainDevice);
                        }
                        catch
                        {
                            MessageBoxHander.NewMsg("Error", "There was an error loading data.", "Please ensure that the storage ", "device is connected properly.");
                        }
                        _Thread_Phyiscs_Prossesing_Save = false;
                    }
                    // The snapshot is taken before the restore, so a pass with both flags set
                    // records the current state first and then restores that same state.
                    if (_Thread_CreateLevelStart)
                    {
                        CreateLevelStartData();
                    }
                    if (_Thread_LoadLevelStart)
                    {
                        LoadLevelStartData();
                    }
                    _Can_Load = false;
                }
            }
        }
    }
}
