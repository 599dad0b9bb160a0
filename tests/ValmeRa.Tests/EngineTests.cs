using System;
using System.Linq;
using System.Reflection;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace ValmeRa.Tests
{
    /// <summary>
    /// The engine under the game: collisions, loaded content, and the night drawn by the game's own Draw.
    /// </summary>
    [Collection("game")]
    public class EngineTests
    {
        /// <summary>
        /// SDL keycode that PressEnterUntil sends to step through every menu from the title screen
        /// to the level.
        /// </summary>
        const int Enter = 13;
        readonly GameFixture game;

        public EngineTests(GameFixture game)
        {
            this.game = game;
        }

        // Categories: a pair collides when either geom takes the other's category (player one stands on a floor
        // whose CollidesWith leaves out the player's category); animals, whose category both leave out, pass
        // through each other. Veto: one handler of either geom returning false lets the bodies pass.
        [Fact]
        public void CollisionCategoriesAndHandlerVetoDecideWhatCollides()
        {
            PlayDemo1();
            bool touchedEachOther = false, touchedFloor = false;
            game.Do(g =>
            {
                g.AddEnimey(1, new Vector2(800, 480));
                g.AddEnimey(1, new Vector2(800, 480));
                // Both animals were added at the same point, so filtering on that position picks
                // exactly these two, provided nothing else already sits at (800, 480).
                EnemeyClass[] two = g.GameEnimeys.Where(e => e != null && e.body.Position == new Vector2(800, 480)).ToArray();
                EnemeyClass first = two[0], second = two[1];
                first.Col.OnCollision += (geom1, geom2, contacts) =>
                {
                    // |= keeps a single contact with the other animal, even if later calls in the
                    // same run report other geoms.
                    touchedEachOther |= geom2 == second.Col;
                    touchedFloor |= geom2.Tag as string == "platform";
                    return true;
                };
            });
            // Waiting for floor contact first proves the handler runs, so a false touchedEachOther
            // means they passed through each other rather than never touched anything.
            game.Until(g => touchedFloor, 100);
            Assert.False(touchedEachOther);

            float floorBottom = game.Do(g =>
            {
                GameObjectsClass floor = FloorUnder(g);
                // Returning false vetoes every contact of the floor, player one's included, so the
                // player falls through it.
                floor.Col.OnCollision += (geom1, geom2, contacts) => false;
                return Bottom(floor.Col);
            });
            // Y grows downward; 50 below the floor's lowest vertex means the player passed fully
            // through, not just sank into it.
            game.Until(g => g.Players[0].body.Position.Y > floorBottom + 50, 200);
        }

        [Fact]
        public void LoadContentLoadedTheTexturesFontsAndSoundSystem()
        {
            game.Do(g =>
            {
                Assert.Equal(3316, g.TexturePack.MyFont.Height);
                Texture2D night = g.TexturePack.Backdrop_Pixle_Shader;
                Assert.Equal(new Point(1280, 720), new Point(night.Width, night.Height));
                Color[] corner = new Color[1];
                night.GetData(0, new Rectangle(0, 0, 1, 1), corner, 0, 1);
                Assert.Equal(Color.Black, corner[0]);
                Assert.All(new[] { g.FontPack.DebugFont, g.FontPack.DebugFontLarge, g.FontPack.DebugFontExtraLarge },
                    font => Assert.True(font.Characters.Contains('~') && font.DefaultCharacter != null));
                Assert.NotNull(g.Soundsystem.waveBank);
                Assert.All(g.Soundsystem.Tracks, Assert.NotNull);
                Assert.NotNull(g.Soundsystem.EffectSystem.GunFire);
            });
        }

        // Game1's own Draw renders Demo 1 into a render target at full night (Update holds NightPer at 255 while
        // 5 < Day_Night < 8): the floor away from player one is dark, player one's screen position is light.
        [Fact]
        public void AtFullNightTheGameDrawsDemo1DarkExceptAroundPlayerOne()
        {
            PlayDemo1();
            game.Do(g => g.Day_Night = 7);
            game.Until(g => g.NightPer == 255, 60);
            var (pixels, player, floorTop) = game.Do(g =>
            {
                Color[] data = new Color[1280 * 720];
                using (RenderTarget2D target = new RenderTarget2D(g.GraphicsDevice, 1280, 720))
                {
                    g.GraphicsDevice.SetRenderTarget(target);
                    // Draw is protected on Game, so reflection calls it directly while the render
                    // target is bound.
                    typeof(Game1).GetMethod("Draw", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(g, new object[] { new GameTime() });
                    // Back to the back buffer before the target is disposed, so later game frames
                    // never draw into it.
                    g.GraphicsDevice.SetRenderTarget(null);
                    target.GetData(data);
                }
                // Subtracting the camera position turns world coordinates into pixel coordinates
                // of the target.
                return (data, g.Players[0].body.Position - g.Camera.pos, Top(FloorUnder(g).Col) - g.Camera.pos.Y);
            });
            // Row-major indexing: pixel (10, 2) is at 2 * 1280 + 10 = 2570.
            Func<float, float, Color> at = (x, y) => pixels[(int)y * 1280 + (int)x];
            Assert.True(at(player.X, player.Y).R > 230, "light at player one");
            // 10 below the floor's top lies inside the floor; 600 to the right and 260 to the left
            // are expected to be outside the light.
            Assert.True(at(player.X + 600, floorTop + 10).R < 25, "dark on the floor right of player one");
            Assert.True(at(player.X - 260, floorTop + 10).R < 25, "dark on the floor left of player one");
        }

        // Title screen → main menu → Play → Main Game → player one ready → level select (Demo 1 in the trial),
        // with Enter, then waits until player one has parachuted in and stands.
        void PlayDemo1()
        {
            game.Reset();
            PressEnterUntil(g => g.Menus.CurrentMenu == "mainmenu");
            PressEnterUntil(g => g.Menus.CurrentMenu == "play");
            PressEnterUntil(g => g.Menus.CurrentMenu == "playerselect");
            PressEnterUntil(g => g.Menus.CurrentMenu == "levelselect");
            // The trial starts with Demo 1 highlighted; if it is not, the Enter below would load
            // another level.
            Assert.Equal(1, game.Do(g => g.Menus.CurrentLevel));
            // Either flag ends the presses, because the load may still be running on the physics
            // thread before GameMode is set.
            PressEnterUntil(g => g.GameMode || g._Thread_Phyiscs_Prossesing_Load);
            game.Until(g => g.GameMode && !g.Game_Parashoot_In && g.Players[0].Ground, 600);
        }

        // The game logic skips frames while its physics worker is behind, so a press can go unseen: press again.
        void PressEnterUntil(Func<Game1, bool> reached)
        {
            // Stops as soon as the state is reached, so an extra Enter never advances a further
            // menu; at most five tries.
            for (int i = 0; i < 5 && !game.Do(reached); i++)
            {
                game.Key(Enter, true);
                // Held for 2 frames and released for 3, so the game sees a separate press and
                // release.
                game.Frames(2);
                game.Key(Enter, false);
                game.Frames(3);
            }
            Assert.True(game.Do(reached));
        }

        internal static GameObjectsClass FloorUnder(Game1 g)
        {
            Vector2 p = g.Players[0].body.Position;
            // Static geom spanning player one's X whose top is below the player; First throws when
            // no such floor exists.
            return g.GameObjects.First(o => o != null && o.body.IsStatic && o.Col.WorldVertices.Min(v => v.X) < p.X
                && o.Col.WorldVertices.Max(v => v.X) > p.X && Top(o.Col) > p.Y);
        }

        /// <summary>
        /// Y grows downward, so the smallest vertex Y is the top edge.
        /// </summary>
        internal static float Top(Geom geom) => geom.WorldVertices.Min(v => v.Y);

        internal static float Bottom(Geom geom) => geom.WorldVertices.Max(v => v.Y);
    }
}
