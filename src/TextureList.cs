/*
 * Loads the game's textures once at construction through the parent's content manager and exposes
 * them as public fields and index-addressed arrays. Platforms, backdrops, enemies, emitters,
 * power-ups, cracks and tutorial pages are each kept in arrays, so a slot's position is how its
 * art is reached. Enemy types share one index across EnimeyTextures, EnimeyAnimations and
 * EmitterTextures, all sized by NumberOfEnimeyTypes. Content.Load throws when an asset can't be
 * loaded, so the constructor either fills every slot it sets or fails.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace ValmeRa
{
    public class TextureList
    {
        /// <summary>
        /// Size of Textures. Slots 0 to 42 are loaded in the constructor, and slot 43 stays null.
        /// </summary>
        private const int MaxTextures = 44;
        /// <summary>
        /// Size of BackDropTextures; all 44 slots, 0 to 43, are loaded.
        /// </summary>
        private const int MaxBackdropTextures = 44;
        /// <summary>
        /// Shared length of the three per-enemy arrays and the bound of the emitter loop. Adding an
        /// enemy type means raising it and loading the new slot in each array.
        /// </summary>
        private const int NumberOfEnimeyTypes = 11;

        public Texture2D Backdrop_Pixle_Shader;
        public Texture2D MenuTexture,HelthHeart,HelthHeartOutline;
        /// <summary>
        /// Five tutorial pages, allocated in the constructor.
        /// </summary>
        public Texture2D[] LevelEditorTutorials;

        public Texture2D[] Textures = new Texture2D[MaxTextures];
        public Texture2D[] BackDropTextures = new Texture2D[MaxBackdropTextures];
        public Texture2D[] EnimeyTextures = new Texture2D[NumberOfEnimeyTypes];
        public AnimatedTexture2D[] EnimeyAnimations = new AnimatedTexture2D[NumberOfEnimeyTypes];

        public Texture2D[] EmitterTextures= new Texture2D[NumberOfEnimeyTypes];
        public AnimatedTexture2D TurretGun;
        public Texture2D TurretData;
        public Texture2D BulletTexture,Licensetexture;
        /// <summary>
        /// Index 0 holds crack3 and index 2 holds crack1, the reverse of the numbering in the file
        /// names.
        /// </summary>
        public Texture2D[] CrackTextures = new Texture2D[3];
        /// <summary>
        /// Four power-up images, allocated in the constructor.
        /// </summary>
        public Texture2D[] PowerUpTextures;
        public Texture2D ArrowTexture;
        public Texture2D Enemy11Bullet;
        public Texture2D Enemy10BulletRect;
        public AnimatedTexture2D Enemy10Bullet;

        //GUI
        public Texture2D Gui_Score;
        public Texture2D Gui_Selection_Arrow;
        public Texture2D MyFont;
        public Texture2D Gui_Level_Discription;
        public Texture2D Gui_Volume_Sliders;
        public Texture2D Gui_Heart;

        /// <summary>
        /// Uses the game only for its ContentManager. Paths are verbatim strings, so the
        /// backslashes are literal. XNA's ContentManager returns the cached instance when the same
        /// asset name is loaded twice, as menutextbox is here and in DialogClass.
        /// </summary>
        public TextureList(Game1 parent)
        {
            //GUI
            Gui_Heart = parent.Content.Load<Texture2D>(@"imgs\gui\heartGui");
            Backdrop_Pixle_Shader = parent.Content.Load<Texture2D>(@"imgs\backdrops\blackbackdrop");
            Gui_Selection_Arrow = parent.Content.Load<Texture2D>(@"imgs\gui\selectarrow");
            Gui_Volume_Sliders = parent.Content.Load<Texture2D>(@"imgs\gui\Gui_volume_Sliders");
            Gui_Level_Discription = parent.Content.Load<Texture2D>(@"imgs\gui\leveldiscriptiontexture");
            MenuTexture = parent.Content.Load<Texture2D>(@"imgs\gui\menutextbox");
             MyFont= parent.Content.Load<Texture2D>(@"imgs\gui\myfont");
             // Runs once, right after MyFont is assigned.
             Helpers.buildtext();
             Gui_Score = parent.Content.Load<Texture2D>(@"imgs\gui\score");

            ArrowTexture = parent.Content.Load<Texture2D>(@"imgs\enemys\arrow");

             CrackTextures[0] = parent.Content.Load<Texture2D>(@"imgs\backdrops\crack3");
             CrackTextures[1] = parent.Content.Load<Texture2D>(@"imgs\backdrops\crack2");
             CrackTextures[2] = parent.Content.Load<Texture2D>(@"imgs\backdrops\crack1");

            PowerUpTextures = new Texture2D[4];
            PowerUpTextures[0] = parent.Content.Load<Texture2D>(@"imgs\powerups\RapidShot");
            PowerUpTextures[1] = parent.Content.Load<Texture2D>(@"imgs\powerups\HelthPowerUp");
            PowerUpTextures[2] = parent.Content.Load<Texture2D>(@"imgs\powerups\RapidFirePowerUp");
            PowerUpTextures[3] = parent.Content.Load<Texture2D>(@"imgs\powerups\Helth");

            //Enemey Texts
            EnimeyTextures[0] = parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy1\Enemy1Sprite");
            // Each enemy's animation sheet is wrapped with two numbers that vary per type; they
            // are passed to AnimatedTexture2D exactly as written.
            EnimeyAnimations[0] = new AnimatedTexture2D(parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy1\Enemy1Animation"),3, 200);

            EnimeyTextures[1] = parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy2\Enemy2Sprite");
            EnimeyAnimations[1] = new AnimatedTexture2D(parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy2\Enemy2Animation"),3, 200);

            EnimeyTextures[2] = parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy3\Enemy3Sprite");
            EnimeyAnimations[2] = new AnimatedTexture2D(parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy3\Enemy3Animation"),4, 200);

            EnimeyTextures[3] = parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy4\Enemy4Sprite");
            EnimeyAnimations[3] = new AnimatedTexture2D(parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy4\Enemy4Animation"), 3, 140);

            EnimeyTextures[4] = parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy5\Enemy5Sprite");
            EnimeyAnimations[4] = new AnimatedTexture2D(parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy5\Enemy5Animation"),3, 240);

            EnimeyTextures[5] = parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy6\Enemy6Sprite");
            EnimeyAnimations[5] = new AnimatedTexture2D(parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy6\Enemy6Animation"),4, 120);

            EnimeyTextures[6] = parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy7\Enemy7Sprite");
            EnimeyAnimations[6] = new AnimatedTexture2D(parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy7\Enemy7Animation"),7, 80);

            EnimeyTextures[7] = parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy8\Enemy8Sprite");
            EnimeyAnimations[7] = new AnimatedTexture2D(parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy8\Enemy8Animation"),3, 140);

            EnimeyTextures[8] = parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy9\Enemy9Sprite");
            EnimeyAnimations[8] = new AnimatedTexture2D(parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy9\Enemy9Animation"),6, 40);

            EnimeyTextures[9] = parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy10\Enemy10Sprite");
            EnimeyAnimations[9] = new AnimatedTexture2D(parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy10\Enemy10Animation"),6, 90);

            EnimeyTextures[10] = parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy11\Enemy11Sprite");
            EnimeyAnimations[10] = new AnimatedTexture2D(parent.Content.Load<Texture2D>(@"imgs\Enemys\Enemy11\Enemy11Animation"), 3, 100);

            // Emitter asset names are one-based: i = 0 loads EnimyEmitter1 and i = 10 loads
            // EnimyEmitter11, so emitter slot i lines up with enemy slot i.
            for (int i = 0; i < NumberOfEnimeyTypes; i++)
            {
                EmitterTextures[i] = parent.Content.Load<Texture2D>(@"imgs\enemys\EnimyEmitter" + (i + 1).ToString());
            }

            HelthHeart = parent.Content.Load<Texture2D>(@"imgs\gui\heart");
            HelthHeartOutline = parent.Content.Load<Texture2D>(@"imgs\gui\heartoutline");

            //license:
            Licensetexture = parent.Content.Load<Texture2D>(@"imgs\gui\farseerandmercury");

            //tutorial textures:
            LevelEditorTutorials = new Texture2D[5];
            // Pages are stored in order. Index 0 is the unnumbered asset, and indices 1 to 4 load
            // leveleditortutorial2 to leveleditortutorial5.
            LevelEditorTutorials[0] = parent.Content.Load<Texture2D>(@"imgs\gui\leveleditortutorial");
            LevelEditorTutorials[1] = parent.Content.Load<Texture2D>(@"imgs\gui\leveleditortutorial2");
            LevelEditorTutorials[2] = parent.Content.Load<Texture2D>(@"imgs\gui\leveleditortutorial3");
            LevelEditorTutorials[3] = parent.Content.Load<Texture2D>(@"imgs\gui\leveleditortutorial4");
            LevelEditorTutorials[4] = parent.Content.Load<Texture2D>(@"imgs\gui\leveleditortutorial5");

            //Platform Textures!
            Textures[0] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform1");
            // Slots 0 to 9 load platform1 to platform10, one above their index.
            Textures[1] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform2");
            Textures[2] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform3");
            Textures[3] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform4");
            Textures[4] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform5");
            Textures[5] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform6");
            Textures[6] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform7");
            Textures[7] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform8");
            Textures[8] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform9");
            Textures[9] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform10");
            // Slot 10 comes from the objs folder. From slot 11 on, slot and file number agree, so
            // slot 11 loads platform11.
            Textures[10] = parent.Content.Load<Texture2D>(@"imgs\objs\obj4");
            Textures[11] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform11");
            Textures[12] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform12");
            Textures[13] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform13");
            Textures[14] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform14");
            Textures[15] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform15");
            Textures[16] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform16");
            Textures[17] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform17");
            Textures[18] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform18");
            Textures[19] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform19");
            Textures[20] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform20");
            Textures[21] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform21");

            //Tiles
            for (int i = 22; i < 41; i++)
            {
                // Builds each name from the index: i = 22 gives platform22, up to platform40 at i
                // = 40. The appended empty string changes nothing.
                Textures[i] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform" + i.ToString() + "");
            }
            // Slot 41 is loaded under its own name instead of a platform number. Slot 42 resumes
            // the platform naming and is the last slot filled.
            Textures[41] = parent.Content.Load<Texture2D>(@"imgs\platforms\spicks");
            Textures[42] = parent.Content.Load<Texture2D>(@"imgs\platforms\platform42");

            // Backdrop slots follow no file numbering; each slot's asset is listed explicitly, so
            // inserting one in the middle would shift every later index.
            BackDropTextures[0] = parent.Content.Load<Texture2D>(@"imgs\backdrops\blue1");
            BackDropTextures[1] = parent.Content.Load<Texture2D>(@"imgs\backdrops\white1");
            BackDropTextures[2] = parent.Content.Load<Texture2D>(@"imgs\backdrops\platformbackdrop");
            BackDropTextures[3] = parent.Content.Load<Texture2D>(@"imgs\backdrops\bran2");
            BackDropTextures[4] = parent.Content.Load<Texture2D>(@"imgs\backdrops\beam");
            BackDropTextures[5] = parent.Content.Load<Texture2D>(@"imgs\backdrops\signpostright");
            BackDropTextures[6] = parent.Content.Load<Texture2D>(@"imgs\backdrops\signpostleft");
            BackDropTextures[7] = parent.Content.Load<Texture2D>(@"imgs\backdrops\signpostup");
            BackDropTextures[8] = parent.Content.Load<Texture2D>(@"imgs\backdrops\signpostdown");
            BackDropTextures[9] = parent.Content.Load<Texture2D>(@"imgs\backdrops\dangerpost");
            BackDropTextures[10] = parent.Content.Load<Texture2D>(@"imgs\backdrops\exit");
            BackDropTextures[11] = parent.Content.Load<Texture2D>(@"imgs\backdrops\run");
            BackDropTextures[12] = parent.Content.Load<Texture2D>(@"imgs\backdrops\norealyrun");
            BackDropTextures[13] = parent.Content.Load<Texture2D>(@"imgs\backdrops\ahhh");
            BackDropTextures[14] = parent.Content.Load<Texture2D>(@"imgs\backdrops\sharp");
            BackDropTextures[15] = parent.Content.Load<Texture2D>(@"imgs\backdrops\backgroundnight");
            BackDropTextures[16] = parent.Content.Load<Texture2D>(@"imgs\backdrops\sapin1");
            BackDropTextures[17] = parent.Content.Load<Texture2D>(@"imgs\backdrops\sapin2");
            BackDropTextures[18] = parent.Content.Load<Texture2D>(@"imgs\backdrops\outdoorlamp");
            BackDropTextures[19] = parent.Content.Load<Texture2D>(@"imgs\backdrops\outdoorlamphalo");
            BackDropTextures[20] = parent.Content.Load<Texture2D>(@"imgs\backdrops\light");
            BackDropTextures[21] = parent.Content.Load<Texture2D>(@"imgs\backdrops\lighthalo");
            BackDropTextures[22] = parent.Content.Load<Texture2D>(@"imgs\backdrops\bush1");
            BackDropTextures[23] = parent.Content.Load<Texture2D>(@"imgs\backdrops\bush2");
            BackDropTextures[24] = parent.Content.Load<Texture2D>(@"imgs\backdrops\bush3faraway");
            BackDropTextures[25] = parent.Content.Load<Texture2D>(@"imgs\backdrops\cloud_png24");
            BackDropTextures[26] = parent.Content.Load<Texture2D>(@"imgs\backdrops\cloud_png24B");
            BackDropTextures[27] = parent.Content.Load<Texture2D>(@"imgs\backdrops\cloud_png24c");
            // Slot 28 is loaded from the mobs folder rather than backdrops; slot 37 loads the
            // matching unhurt image from backdrops.
            BackDropTextures[28] = parent.Content.Load<Texture2D>(@"imgs\mobs\drrovehurt");
            BackDropTextures[29] = parent.Content.Load<Texture2D>(@"imgs\backdrops\grass1");
            BackDropTextures[30] = parent.Content.Load<Texture2D>(@"imgs\backdrops\grass2");
            BackDropTextures[31] = parent.Content.Load<Texture2D>(@"imgs\backdrops\grass3");
            BackDropTextures[32] = parent.Content.Load<Texture2D>(@"imgs\backdrops\grass4");
            BackDropTextures[33] = parent.Content.Load<Texture2D>(@"imgs\backdrops\grass5");
            BackDropTextures[34] = parent.Content.Load<Texture2D>(@"imgs\backdrops\grass6");
            BackDropTextures[35] = parent.Content.Load<Texture2D>(@"imgs\backdrops\switche");
            BackDropTextures[36] = parent.Content.Load<Texture2D>(@"imgs\backdrops\switcheOFF");
            BackDropTextures[37] = parent.Content.Load<Texture2D>(@"imgs\backdrops\drrove");
            BackDropTextures[38] = parent.Content.Load<Texture2D>(@"imgs\backdrops\air-vents");
            BackDropTextures[39] = parent.Content.Load<Texture2D>(@"imgs\backdrops\air-vents2-hole");
            BackDropTextures[40] = parent.Content.Load<Texture2D>(@"imgs\backdrops\air-vents2-rotate-helix");
            // Slots 41 to 43 load crack1 to crack3 in ascending order, the opposite order to
            // CrackTextures. CrackTextures loads the same names from the same folder, so
            // ContentManager returns the instances it already holds.
            BackDropTextures[41] = parent.Content.Load<Texture2D>(@"imgs\backdrops\crack1");
            BackDropTextures[42] = parent.Content.Load<Texture2D>(@"imgs\backdrops\crack2");
            BackDropTextures[43] = parent.Content.Load<Texture2D>(@"imgs\backdrops\crack3");

            // The turret uses an animated sheet for the gun plus a separate still texture.
            TurretGun = new AnimatedTexture2D(parent.Content.Load<Texture2D>(@"imgs\enemys\turretGun"), 2, 100);
            TurretData = parent.Content.Load<Texture2D>(@"imgs\enemys\turret");
            BulletTexture = parent.Content.Load<Texture2D>(@"imgs\enemys\bullet");

            // Enemy10's projectile has an animated sheet plus a separate still texture; enemy11's
            // bullet is a single still texture.
            Enemy10Bullet = new AnimatedTexture2D(parent.Content.Load<Texture2D>(@"imgs\enemys\enemy10\fire"), 8, 100);
            Enemy10BulletRect = parent.Content.Load<Texture2D>(@"imgs\enemys\enemy10\firespite");

            Enemy11Bullet = parent.Content.Load<Texture2D>(@"imgs\enemys\enemy11\bullet");
            
        }

    }
}
