/*
 * Holds the shared state of the game class and sets it up at startup. Each level's objects live in
 * fixed-size arrays whose lengths come from the Max constants, and most live arrays have a
 * CheckPoint twin of the same length. Input is held as four pad states and a keyboard state, and
 * the physics thread has its own request flags and two AutoResetEvents. The constructor sets up a
 * 1280x720 HiDef back buffer, a fresh content manager, the gamer services and highscore
 * components, level data tied to a blank campaign map, and a device handler. Initialize builds the
 * physics simulator, fixes the logical viewport, derives Zoom, and then calls base.Initialize.
 */
using System;
using Microsoft.Xna.Framework.Storage;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Controllers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Threading;

namespace ValmeRa
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Created in the constructor. Its PreferredBackBufferWidth is read again in Initialize to
        /// compute Zoom, so changing the preferred width also changes the zoom.
        /// </summary>
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        public SpriteBatch gameBatch;
        public SpriteBatch guiBatch;
        public GameMouse gameMouse;



        /// <summary>
        /// Matches the ".map" suffix of the blank level path that the constructor passes to
        /// LevelData.
        /// </summary>
        private const string LevelExtention = ".map";
        /// <summary>
        /// Sets the length of Top50, so the number of slots in Top50 follows this constant and not
        /// the field's name.
        /// </summary>
        public const int MaxRecordedTimes = 50;

        public ButtonHandlerClass ButtonHandler;

        //texture packs
        public TextureList TexturePack;

        //farseer physics
        public PhysicsSimulator physicsSimulator;

        /// <summary>
        /// Four player slots, the same count as Pad1 to Pad4, PlayerScores, StartLocs and
        /// HaveStartLoc. The slots stay null until something assigns them.
        /// </summary>
        public PlayerClass[] Players = new PlayerClass[4];

        /// <summary>
        /// Three positions, with a byte counter that starts at 0.
        /// </summary>
        public Microsoft.Xna.Framework.Vector2[] DrangonFirePos = new Vector2[3];
        public byte DragonNumberFire = 0;


        public float Game_Parashoot_In_Timer = 0f;
        public bool Game_Parashoot_In = true;


        /// <summary>
        /// Parallel ten-element arrays, so index i in Coin_Ani_Pos and Coin_Ani_Vel describes the
        /// same coin.
        /// </summary>
        public Vector2[] Coin_Ani_Pos = new Vector2[10];
        public Vector2[] Coin_Ani_Vel = new Vector2[10];

        public Texture2D Clounds;
        public Texture2D NightSky;
        public Texture2D Sun;
        /// <summary>
        /// Starts at (100, 100) in screen units.
        /// </summary>
        private Vector2 SunPos = new Vector2(100, 100);
        private Effect NightShader;

        public bool ExsplaneInvistiblity = true;
        public int Active_Enemiy_Count = 0;
        public InactivityController InactivControler;

        public byte MaxBulletsFired = 4;

        public byte Day_Night;


        /// <summary>
        /// Seven colours, indexed 0 to 6.
        /// </summary>
        public Color[] _Player_Colors = new Color[]{
            Color.White,
            Color.Red,
            Color.Blue,
            Color.DarkGray,
            Color.Green,
            Color.Pink,
            Color.Cyan
        };
        /// <summary>
        /// Stores the length of _Player_Colors (7) as a separate value, so the two must be changed
        /// together when colours are added or removed.
        /// </summary>
        public byte _Number_Of_Player_Colors = 7;

        public int Tmp_Music_Leve = 10;
        /// <summary>
        /// A single Random instance created with the class and shared through this field.
        /// </summary>
        public Random RandomNumber = new Random();

        public float NightPer = 0;


        public byte RumbleLevel = 10;
        /// <summary>
        /// the pad state for contorller 1
        /// </summary>
        public GamePadState Pad1;
        /// <summary>
        /// the pad state for contorller 2
        /// </summary>
        public GamePadState Pad2;
        /// <summary>
        /// the pad state for contorller 3
        /// </summary>
        public GamePadState Pad3;
        /// <summary>
        /// the pad state for contorller 4
        /// </summary>
        public GamePadState Pad4;

        /// <summary>
        /// Same type as Pad1 to Pad4, with one field per controller.
        /// </summary>
        public GamePadState LastPad1;
        public GamePadState LastPad2;
        public GamePadState LastPad3;
        public GamePadState LastPad4;

        private PlayerIndex PlayerTwo = PlayerIndex.Two;
        // keyboard state
        public KeyboardState kb, lastkb;

        #region xbox360 specific stuff.
        /// <summary>
        /// Eleven name strings, kept exactly as written, including the lower-case final entry.
        /// </summary>
        public string[] EnimeyNames = new string[]{
       "Enimey1",
      "Enimey2",
      "Enimey3",
            "Enimey4",
      "Enimey5",
      "Enimey6",
      "Enimey7",
      "Enimey8",
      "Enimey9",
      "Enimey10",
            "enimey11"
            };

        /// <summary>
        /// One float score per player, four in all.
        /// </summary>
        public float[] PlayerScores = new float[4];

        public byte NumberOfPlayers = 1;
        #endregion

        /// <summary>
        /// Two mode name strings.
        /// </summary>
        public string[] MusicGameModes = new string[]{
            "game1","game2"
        };

        //Game modes.
        public bool LevelEditorMode = false;
        public bool GameMode = false;

        /// <summary>
        /// Six single-letter strings, from "a" to "f".
        /// </summary>
        public string[] AlphList = new string[]{
        "a",
        "b",
        "c",
        "d",
        "e",
        "f"};

        //main veiw port of the game
        public Rectangle ViewPort;


        #region camera matrix

        public CameraClass Camera;

        /// <summary>
        /// Camera bounds start at 0 to 1000 on both axes.
        /// </summary>
        public int MaxCamX = 1000;
        public int MaxCamY = 1000;

        public int MinCamX = 0;
        public int MinCamY = 0;

        public float viewtimer = 0f;
        public float viewoffset = 0;
        #endregion

        /// <summary>
        /// Starts at 1, not 0.
        /// </summary>
        public byte Difficulty = 1;

        /// <summary>
        /// Starts at 1000.
        /// </summary>
        public float AirliftCountDownTimer = 1000f;

        /// <summary>
        /// Both time spans start at zero.
        /// </summary>
        public TimeSpan CurrentTimeRun = TimeSpan.Zero;
        public TimeSpan MemCurrentTimeRun = TimeSpan.Zero;
        /// <summary>
        /// Allocates all 25000 slots when the class is constructed.
        /// </summary>
        public Highscores.Highscore[] SpeedRunScores = new Highscores.Highscore[25000];

        //dot
        private Texture2D dottexture;

        /// <summary>
        /// Length is MaxRecordedTimes, which is 50.
        /// </summary>
        public Highscores.Highscore[] Top50 = new Highscores.Highscore[MaxRecordedTimes];


        /// <summary>
        /// Default base name, used without the extension.
        /// </summary>
        private string SaveFileName = "Level";


        public Texture2D PlayerReciveDamage;
        //main font

        public FontClass FontPack;

        //switch texture
        public Texture2D SwitchTexture;
        public Texture2D SwitchTextureOn;
        /// <summary>
        /// //safe area texture
        /// </summary>
        private Texture2D tilesafearea;

        //level editor mouse state
        private Vector2 clickLoc;

        //the taget starting location for level editf
        public Texture2D Player1StartLocTexture;


        //level editor colour selection for player start locs nr2
        public Texture2D Player2StartLocTexture;


        public Texture2D buttonA;
        public Texture2D buttonB;
        private Texture2D buttonX;
        private Texture2D buttonY;

        public bool loadreq;

        /// <summary>
        /// Global time stamp for game.
        /// </summary>
        public GameTime GloableTimeSpan;

        public AnimatedTexture2D NumberSystem;

        public float TotalScore;

        #region switch paramiters
        /// <summary>
        /// Works with the CheckPoint arrays below, each of which mirrors a live array of the same
        /// length.
        /// </summary>
        public bool GotCheckPoint;

        /// <summary>
        /// Both arrays have MaxTurrets (10) slots, so copying index by index between the live and
        /// checkpoint arrays stays in bounds.
        /// </summary>
        public Vector2[] TurretPos = new Vector2[MaxTurrets];
        public Vector2[] CheckPointTurretPos = new Vector2[MaxTurrets];

        //pick ups.
        private PowerUpClass[] PowerUps = new PowerUpClass[MaxPowerUPs];
        /// <summary>
        /// Starts true.
        /// </summary>
        private bool fistpowerup = true;

        //gameobject
        public Vector2[] GameObjectPos = new Vector2[MaxObjects];
        /// <summary>
        /// Parallel to GameObjectPos. All three arrays have MaxObjects (300) slots, and index i
        /// refers to the same object in each.
        /// </summary>
        public float[] GameObjectRotatin = new float[MaxObjects];
        public float[] GameObjectRotatinspeed = new float[MaxObjects];
        private bool deleteobj;
        private byte TypeSelected;
        //switches
        public bool[] GameSwitchsActiveated = new bool[MaxSwitches];
        /// <summary>
        /// One flag per gravity field slot (MaxGravityFields, 50).
        /// </summary>
        public bool[] GameGravityFieldsOn = new bool[MaxGravityFields];


        //checkpoint gameobject
        public Vector2[] CheckPointGameObjectPos = new Vector2[MaxObjects];
        public float[] CheckPointGameObjectRotatin = new float[MaxObjects];
        public float[] CheckPointGameObjectRotatinspeed = new float[MaxObjects];
        //checkpoint switches
        public bool[] CheckPointGameSwitchsActiveated = new bool[MaxSwitches];
        public bool[] CheckPointGameGravityFieldsOn = new bool[MaxGravityFields];

        /// <summary>
        /// One flag per region slot (MaxRegions, 20).
        /// </summary>
        public bool[] CheckPointRegionsActivated = new bool[MaxRegions];


        //switch data
        public SwitchesClass[] GameSwitchs = new SwitchesClass[MaxSwitches];
        //player starts

        public Vector2[] StartLocs = new Vector2[4];

        /// <summary>
        /// Index i is the flag for StartLocs[i], four slots in all.
        /// </summary>
        public bool[] HaveStartLoc = new bool[4];
        #endregion

        // Enimy stuff
        public EnemeyClass[] GameEnimeys = new EnemeyClass[MaxEnimeys];
        /// <summary>
        /// Position and velocity arrays with MaxEnimeys (20) slots each, indexed in parallel with
        /// GameEnimeys.
        /// </summary>
        public Vector2[] EnimeysPos = new Vector2[MaxEnimeys];
        public Vector2[] EnimeysVel = new Vector2[MaxEnimeys];

        //checkpoint enimey stuff
        public Vector2[] CheckPointEnimeysPos = new Vector2[MaxEnimeys];
        public Vector2[] CheckPointEnimeysVel = new Vector2[MaxEnimeys];

        /// <summary>
        /// Equal to the gravity the simulator receives in Initialize. Positive Y points down the
        /// screen in XNA.
        /// </summary>
        public Vector2 NormalGravity = new Vector2(0f, 9.81f);

        //for gravity change
        public GravityFieldClass[] GameGravityFields = new GravityFieldClass[MaxGravityFields];

        //game backdrops
        public backdropclass[] GameBackDrops = new backdropclass[MaxBackDrops];

        //custom GameObjects
        public GameObjectsClass[] GameObjects = new GameObjectsClass[MaxObjects];

        //gameturrets
        public Turretclass[] GameTurrets = new Turretclass[MaxTurrets];

        //game regions 
        public RegionClass[] GameRegions = new RegionClass[MaxRegions];

        //game enimey emitters
        public Enimy_Emitter[] GameEnimeyEmitters = new Enimy_Emitter[MaxEnimeyEmitters];



        public MessageBoxClass MessageBoxHander;
        public FloatingTextClass FloatingText;


        #region level save and Load

        public string storageloc;


        /// <summary>
        /// Starts at 0. TotalNumberOfCampaignLevels returns 15, which fits in a byte.
        /// </summary>
        public byte TheCurrentCampaignLevel = 0;

        #endregion

        #region Explosion paramiters




        public ProjectMercury.Emitters.CircleEmitter Partical_Invinsibility;

        #endregion

        #region GLOABLE VARIBLES

        /// <summary>
        /// Off by default.
        /// </summary>
        public bool DebugMode = false;
        public bool PlayerOneMoveLock = false;
        #endregion

        public Texture2D ControlerTexture;
        #region PhysicsThread stuff

        /// <summary>
        /// All load, save and checkpoint request flags start false.
        /// </summary>
        public bool _Thread_CreateLevelStart = false;
        public bool _Thread_CreateCheckPoint = false;
        public bool _Thread_LoadCheckPoint = false;
        public bool _Thread_LoadLevelStart = false;
        public bool _Thread_Physics_LoadMapRequest = false;
        public bool _Thread_Physics_SaveMapRequest = false;
        /// <summary>
        /// Stored next to _Thread_Physics_SaveMapRequest.
        /// </summary>
        public string _Thread_Physics_SavePath;

        public bool _Thread_Phyiscs_Prossesing_Load = false;
        public bool _Thread_Phyiscs_Prossesing_Save = false;
        /// <summary>
        /// Both events start non-signalled, so the first WaitOne on either one blocks until Set is
        /// called. Each Set releases one waiting thread and then resets automatically.
        /// </summary>
        private AutoResetEvent PhysicsStartThread = new AutoResetEvent(false);
        private AutoResetEvent RenderStartThread = new AutoResetEvent(false);
        /// <summary>
        /// Starts false, as do _Can_Load and the processing flags above.
        /// </summary>
        public bool _Thread_Busy = false;
        public bool _Can_Load = false;
        /// <summary>
        /// Starts at 0.
        /// </summary>
        public int LevelPart = 0;
        #endregion

        public string _currentfilepath;


        public Texture2D PadLockIcon;
        public Texture2D TickIcon;

        /// <summary>
        /// Starts as Rectangle.Empty.
        /// </summary>
        private Rectangle dragarea = Rectangle.Empty;

        string xboxsubstring = "";

        public string Storage_Loc;

        public DialogClass Dialog;

        /// <summary>
        /// Thread references. Nothing starts them in the constructor or in Initialize.
        /// </summary>
        public System.Threading.Thread PhysicsWorker;
        public System.Threading.Thread RendererThead;

        public int PlayerShotsFired;
        public int PlayerShotsHit;
        public float PlayerAccurcy;

        public bool SurviverMode;
        public float TimeSincePlayDeathTrack;

        /// <summary>
        /// Starts false, while Game_Parashoot_In starts true.
        /// </summary>
        public bool ParashootMode = false;

        public bool LevelCompleate = false;
        public float LevelCompleateTime = 0f;

        /// <summary>
        /// Starts at 5 seconds' worth of float units.
        /// </summary>
        private float CustomSoundTracksTimer = 5.0f;

        /// <summary>
        /// Created together with the class, not in Initialize.
        /// </summary>
        public TutorialClass Tutorials = new TutorialClass();

        #region LevelLoardingScreen Stuff


        #region Gloabe vaoirlbes

        private Texture2D LoadingScreen;

        #endregion

        #region Clound stuff
        /// <summary>
        /// Ten clouds, with the layer value at the same index as each position.
        /// </summary>
        Vector2[] _Loading_Screen_Clound_Pos = new Vector2[10];
        float[] _Loading_Screen_Clould_Layer = new float[10];
        #endregion

        #region Player stuff

        /// <summary>
        /// All four loading-screen player positions start at (600, 200).
        /// </summary>
        Vector2 _Loading_Screen_Player_Pos = new Vector2(600, 200);
        Vector2 _Loading_Screen_Player_Pos2 = new Vector2(600, 200);
        Vector2 _Loading_Screen_Player_Pos3 = new Vector2(600, 200);
        Vector2 _Loading_Screen_Player_Pos4 = new Vector2(600, 200);

        #endregion

        #region Coin Stuff
        /// <summary>
        /// Ten coin positions, the same count as the cloud arrays.
        /// </summary>
        Vector2[] _Loading_Screen_Coins_Pos = new Vector2[10];
        #endregion
        /// <summary>
        /// The number of coins earned this round 
        /// </summary>
        public int _Loading_Screen_Bonus_Points = 0;

        #endregion

        private Matrix MovementMatrix;

        public Highscores.HighscoreComponent GloableScores;

        #region game menu
        public bool InGameMenu;
        public int InGameMenuOpt = 0;
        bool IsCustomSoundTracks;

        public MenuClass Menus;

        public int NumberOfSaves = 0;

        #endregion

        public bool israining;

        private ProjectMercury.Emitters.RectEmitter WeatherEmitter;

        private ProjectMercury.Emitters.LineEmitter RainEmitter;
        /// <summary>
        /// Single is the same type as float. Starts at 0.
        /// </summary>
        Single Amount_Of_Rain = 0.0f;

        public Level_Saving_And_Loading.GetDeviceClass DeviceHander;

        public Level_Saving_And_Loading.LevelData LevelSavingLoading;

        public ProjectMercury.Emitters.ConeEmitter CheckPointEmitter;

        public ProjectMercury.Emitters.CircleEmitter GetLifeEmitter;
        public ProjectMercury.Emitters.RectEmitter EnemiyParicalEmitter;

        /// <summary>
        /// Eleven polygon emitters, the same count as the entries in EnimeyNames.
        /// </summary>
        ProjectMercury.Emitters.PolygonEmitter EmitterEn1;
        ProjectMercury.Emitters.PolygonEmitter EmitterEn2;
        ProjectMercury.Emitters.PolygonEmitter EmitterEn3;
        ProjectMercury.Emitters.PolygonEmitter EmitterEn4;
        ProjectMercury.Emitters.PolygonEmitter EmitterEn5;
        ProjectMercury.Emitters.PolygonEmitter EmitterEn6;
        ProjectMercury.Emitters.PolygonEmitter EmitterEn7;
        ProjectMercury.Emitters.PolygonEmitter EmitterEn8;
        ProjectMercury.Emitters.PolygonEmitter EmitterEn9;
        ProjectMercury.Emitters.PolygonEmitter EmitterEn10;
        ProjectMercury.Emitters.PolygonEmitter EmitterEn11;

        /// <summary>
        /// Flag pair kept next to the filenames array.
        /// </summary>
        public bool LoadFromFile;
        public bool DeleteFile;
        string[] filenames;

        string UsrPathname;

        /// <summary>
        /// The level editor's load and save flags below all start false.
        /// </summary>
        private bool LoadAMapFile = false;

        string WaitForUsrPathName;
        private bool SaveCompleate;
        private bool WaitForUsrConfermation = false;
        private bool leveleditorloadreq = false;
        private bool leveleditosavereq = false;
        private string leveleditorcurrentfilename;
        private bool IsGettingKeyboardInput;

        /// <summary>
        /// Help is hidden and the help index starts at 0.
        /// </summary>
        private bool Showing_Level_Editor_Help = false;
        private byte Current_Level_Editor_Help = 0;

        /// <summary>
        /// Stored next to a byte counter and the score, tag and level values held for removal.
        /// </summary>
        public bool AdminMode;
        private byte adminmodecounter;
        private long ScoreToRemove;
        private string GamerTagToRemove = "";
        private string LevelToRemove = "";
        /// <summary>
        /// The max powerups on a level.
        /// </summary>
        const int MaxPowerUPs = 20;

        /// <summary>
        /// The max gravity fields on a level.
        /// </summary>
        const int MaxGravityFields = 50;

        /// <summary>
        /// The max switches on a level.
        /// </summary>
        const int MaxSwitches = 20;

        /// <summary>
        /// The max game objects on a level.
        /// </summary>
        const int MaxObjects = 300;

        /// <summary>
        /// The max backdrops on a level.
        /// </summary>
        const int MaxBackDrops = 150;

        /// <summary>
        /// The members of turrets on a level.
        /// </summary>
        const int MaxTurrets = 10;

        /// <summary>
        /// the maximum number of regions on a level.
        /// </summary>
        const int MaxRegions = 20;

        /// <summary>
        /// The number of camapign levels.
        /// </summary>
        public int TotalNumberOfCampaignLevels
        {
            // Has no backing field. Each read returns the constant 15.
            get
            {
                return 15;
            }
        }


        /// <summary>
        /// the enemy total members in a level.
        /// </summary>
        const int MaxEnimeys = 20;

        /// <summary>
        /// The max number of enimey emitters a level can have.
        /// </summary>
        const int MaxEnimeyEmitters = 20;

        /// <summary>
        /// Defaults to false.
        /// </summary>
        bool EnterButton;

        /// <summary>
        /// The pointer for power ups.
        /// </summary>
        public int PowerUpPointer = 0;

        /// <summary>
        /// The pointer for switches.
        /// </summary>
        public int SwitchPointer = 0;

        /// <summary>
        /// The pointer for the enimey.
        /// </summary>
        public int Enimeypointer = 0;

        /// <summary>
        /// The pointer for gravity fields.
        /// </summary>
        public int gravityfieldpointer = 0;

        /// <summary>
        /// The number of the currently active background drop.
        /// </summary>
        public int BackdropPointer = 0;

        /// <summary>
        /// The number of the currently active game object.
        /// </summary>
        public int ObjectPointer = 0;

        /// <summary>
        /// The number of the currently active turret.
        /// </summary>
        public int TurretPointer = 0;

        /// <summary>
        /// The number of the currently on screen region.
        /// </summary>
        public int RegionPointer = 0;

        /// <summary>
        /// The number of the currently active enimey emitter.
        /// </summary>
        public int EnimeyEmitterPointer = 0;


        /// <summary>
        /// GUI textures, with an animal count that starts at 0.
        /// </summary>
        public Texture2D GuiTextureAnimalesRemaing;
        public Texture2D GuiTextureLevelComplete;
        public Texture2D GuiTextureRsLogo;
        public int NumberOfAnimalsRemaining = 0;


        /// <summary>
        /// Kept next to the checkpoint arrays, as a single position.
        /// </summary>
        private Vector2 CheckPointPlayer1StartLoc;

        public Upgrades PlayerUpgrades;


        // Our SpriteBatchRenderer
        public ProjectMercury.Renderers.SpriteBatchRenderer SpriteBatchRender;








        /// <summary>
        /// Rotation value that starts at 0, with the direction flag starting at right (true).
        /// </summary>
        float LRot;
        private bool LrotRight = true;
        private float timerun;
        private float Flasher_Heart;



        /// <summary>
        /// Selection index and scroll offset both start at 0.
        /// </summary>
        int filenumberselected = 0;
        int filenameoffset = 0;

        #region profile handler stuff

        /// <summary>
        /// One profile handler per player slot, matching the four Players entries.
        /// </summary>
        public ProfileHandlerClass ProfileOne;
        public ProfileHandlerClass ProfileTwo;
        public ProfileHandlerClass ProfileThree;
        public ProfileHandlerClass ProfileFour;
        public ProfileData ProflieSaving;
        bool UpButotn = false, DownButton = false;

        #endregion
        #region Level editing windows stuff
        /// <summary>
        /// Starts false.
        /// </summary>
        Boolean PrintScreenMode = false;
        #endregion
        /// <summary>
        /// Restart, exit and retry flags all start false.
        /// </summary>
        bool restart = false;
        bool exitgame = false;
        bool retry;

        /// <summary>
        /// Assigned outside the constructor and Initialize.
        /// </summary>
        public OutputMSGClass OutputHandler;

        bool Movingview = false;

        /// <summary>
        /// Flag and timer pair, starting at false and 0.
        /// </summary>
        public bool PlayerOneBendingGravity = false;

        public float PlayerOneBendingTime = 0f;

        /// <summary>
        /// Starts at 0.
        /// </summary>
        float timesincealldie;
        /// <summary>
        /// the screen ratio between this game and the ampunt rendered.
        /// </summary>
        public float Zoom;
        /// <summary>
        /// The scale it's at.
        /// </summary>
        Matrix ScalingMatrix;


        /// <summary>
        /// Set in Initialize from GraphicsDevice.Viewport.
        /// </summary>
        public Viewport RenderViewport;

        public SoundSystem Soundsystem;

        /// <summary>
        /// Runs before Initialize. The GraphicsDeviceManager must be created here so that the
        /// device exists by the time Initialize reads GraphicsDevice.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // Asks for a 1280x720 back buffer. The HiDef profile needs hardware that supports it.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.GraphicsProfile = GraphicsProfile.HiDef;
            // Replaces Content with a new ContentManager on the game's Services, rooted at
            // "Content". Relative asset paths resolve against that root.
            Content = new Microsoft.Xna.Framework.Content.ContentManager(Services);
            Content.RootDirectory = "Content";

            // Components added here are initialized when base.Initialize runs, in the order they
            // were added.
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
            // Receives this game twice and a null argument, and is kept in GloableScores so it can
            // be reached as well as being registered as a component.
            GloableScores = new Highscores.HighscoreComponent(this,null,"ValmeRa",this);
            Components.Add(GloableScores);

            // Gives the level data the blank campaign map path. The doubled backslashes are
            // escaped path separators.
            LevelSavingLoading = new Level_Saving_And_Loading.LevelData(this, "Content\\levels\\campagn\\blank.map");

            // Receives the same Content manager that was set up above.
            DeviceHander = new Level_Saving_And_Loading.GetDeviceClass(Content, null, this);
        }


        /// <summary>
        /// GraphicsDevice is available at this point. base.Initialize is called last, so everything
        /// built here exists before the components and content load.
        /// </summary>
        protected override void Initialize()
        {


            #region Physics

            // Gravity (0, 9.81) matches NormalGravity.
            physicsSimulator = new PhysicsSimulator(new Vector2(0, 9.81f));




            // Bound to the simulator created just above, so the simulator must exist first.
            InactivControler = new InactivityController(physicsSimulator);


            // The activation distance and idle time are set before the controller is enabled.
            InactivControler.ActivationDistance = 780000;
            InactivControler.MaxIdleTime = 1000;
            InactivControler.Enabled = true;

            #endregion

            // Fixed logical viewport of 1280x720, independent of the real back buffer.
            ViewPort = new Rectangle(0, 0, 1280, 720);

            // Float division against the 1280 design width. A 1280 preferred width gives 1.0, and
            // a 1920 width would give 1.5.
            Zoom = graphics.PreferredBackBufferWidth / 1280.0f;

            // Captured before base.Initialize, from the device created by the
            // GraphicsDeviceManager.
            RenderViewport = GraphicsDevice.Viewport;
            // Initializes the added components and then, following XNA's Game lifecycle, calls
            // LoadContent.
            base.Initialize();
        }
    }
}
