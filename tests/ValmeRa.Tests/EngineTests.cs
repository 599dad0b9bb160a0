using System;
using System.Linq;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ProjectMercury.Emitters;
using Xunit;

namespace ValmeRa.Tests
{
    /// <summary>
    /// The engine under the game: physics and particle stand-ins, controllers and keyboard, content, night shader.
    /// </summary>
    [Collection("game")]
    public class EngineTests
    {
        const int Enter = 13, Right = 0x4000004F;
        readonly GameFixture game;

        public EngineTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void PlayerOneLandsOnTheFloorOfDemo1StandsAndWalksRightWhileRightIsHeld()
        {
            PlayDemo1();
            float y = game.Do(g => g.Players[0].body.Position.Y);
            game.Frames(10);
            game.Do(g =>
            {
                Assert.Equal(y, g.Players[0].body.Position.Y, 1f);
                Assert.InRange(Bottom(g.Players[0].Col) - Top(FloorUnder(g).Col), -2f, 1f);
            });

            float x = game.Do(g => g.Players[0].body.Position.X);
            game.Key(Right, true);
            game.Frames(15);
            game.Key(Right, false);
            Assert.True(game.Do(g => g.Players[0].body.Position.X) > x + 40);
            Assert.False(game.Do(g => g.InGameMenu));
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
                EnemeyClass[] two = g.GameEnimeys.Where(e => e != null && e.body.Position == new Vector2(800, 480)).ToArray();
                EnemeyClass first = two[0], second = two[1];
                first.Col.OnCollision += (geom1, geom2, contacts) =>
                {
                    touchedEachOther |= geom2 == second.Col;
                    touchedFloor |= geom2.Tag as string == "platform";
                    return true;
                };
            });
            game.Until(g => touchedFloor, 100);
            Assert.False(touchedEachOther);

            float floorBottom = game.Do(g =>
            {
                GameObjectsClass floor = FloorUnder(g);
                floor.Col.OnCollision += (geom1, geom2, contacts) => false;
                return Bottom(floor.Col);
            });
            game.Until(g => g.Players[0].body.Position.Y > floorBottom + 50, 200);
        }

        [Fact]
        public void ABuiltEmitterReleasesParticlesThatLiveUntilItsTerm()
        {
            game.Do(g =>
            {
                PolygonEmitter emitter = g.Content.Load<PolygonEmitter>("Particals\\enemyparital1");
                lock (emitter.Particles) // the game's physics worker updates the same emitter
                {
                    emitter.Trigger(new Vector2(400, 300));
                    emitter.Update(1, 0.05f);
                    Assert.Equal(emitter.ReleaseQuantity, emitter.Particles.Count);
                    Assert.Contains(emitter.Particles, p => p.Position != new Vector2(400, 300));
                    emitter.Update(2, emitter.Term);
                    Assert.Empty(emitter.Particles);
                }
            });
        }

        [Fact]
        public void TheGameReadsTheControllersThroughGamePad()
        {
            game.Reset();
            game.Do(g => game.Pads.Set(PlayerIndex.One, new Vector2(1, 0), Vector2.Zero, 0, 0, Buttons.A));
            game.Do(g => game.Pads.Set(PlayerIndex.Two, Vector2.Zero, Vector2.Zero, 0, 1, Buttons.B));
            game.Frames(2);
            var (one, two) = game.Do(g => (g.Pad1, GamePad.GetState(PlayerIndex.Two)));
            game.Do(g => game.Pads.Set(PlayerIndex.One, Vector2.Zero, Vector2.Zero, 0, 0, 0));
            game.Do(g => game.Pads.Set(PlayerIndex.Two, Vector2.Zero, Vector2.Zero, 0, 0, 0));
            Assert.True(one.IsConnected);
            Assert.Equal(ButtonState.Pressed, one.Buttons.A);
            Assert.Equal(ButtonState.Released, one.Buttons.B);
            Assert.True(one.ThumbSticks.Left.X > 0.9f);
            Assert.Equal(ButtonState.Pressed, two.Buttons.B);
            Assert.True(two.Triggers.Right > 0.9f);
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

        [Fact]
        public void TheNightShaderTakesTheTenParametersAsGameDrawSetsThem()
        {
            game.Do(g =>
            {
                Effect night = g.Content.Load<Effect>("NightPixleShader");
                SetAsGameDraw(night, g, new Vector2(0.25f, 0.5f), 255);
                Assert.Equal(new Vector2(0.25f, 0.5f), night.Parameters["pos"].GetValueVector2());
                Assert.Equal(new Vector2(-100, -100), night.Parameters["pos4"].GetValueVector2());
                Assert.Equal(g.DrangonFirePos[2], night.Parameters["firepoint3"].GetValueVector2());
                Assert.Equal(1f, night.Parameters["numberofpoints"].GetValueSingle());
                Assert.Equal(0f, night.Parameters["numberoffirepoints"].GetValueSingle());
                Assert.Equal(1f, night.Parameters["nightshade"].GetValueSingle());
            });
        }

        [Fact]
        public void AtFullNightTheShadedBackdropIsDarkExceptAroundPos()
        {
            Color[] pixels = game.Do(g =>
            {
                Effect night = g.Content.Load<Effect>("NightPixleShader");
                SetAsGameDraw(night, g, new Vector2(0.25f, 0.5f), 255);
                using (RenderTarget2D target = new RenderTarget2D(g.GraphicsDevice, 1280, 720))
                using (SpriteBatch batch = new SpriteBatch(g.GraphicsDevice))
                {
                    g.GraphicsDevice.SetRenderTarget(target);
                    g.GraphicsDevice.Clear(Color.White);
                    batch.Begin(SpriteSortMode.Deferred, null, null, null, null, night);
                    batch.Draw(g.TexturePack.Backdrop_Pixle_Shader, Vector2.Zero, Color.Black);
                    batch.End();
                    g.GraphicsDevice.SetRenderTarget(null);
                    Color[] data = new Color[1280 * 720];
                    target.GetData(data);
                    return data;
                }
            });
            Assert.True(pixels[360 * 1280 + 320].R > 230, "light at pos");
            Assert.True(pixels[100 * 1280 + 1000].R < 25, "dark away from pos");
            Assert.True(pixels[600 * 1280 + 100].R < 25, "dark away from pos");
        }

        // The parameters as GameDraw sets them for one living player and no dragon fire.
        static void SetAsGameDraw(Effect night, Game1 g, Vector2 pos, float nightPer)
        {
            night.Parameters["pos"].SetValue(pos);
            night.Parameters["pos2"].SetValue(new Vector2(-100, -100));
            night.Parameters["pos3"].SetValue(new Vector2(-100, -100));
            night.Parameters["pos4"].SetValue(new Vector2(-100, -100));
            night.Parameters["numberofpoints"].SetValue((byte)1);
            night.Parameters["firepoint1"].SetValue(g.DrangonFirePos[0]);
            night.Parameters["firepoint2"].SetValue(g.DrangonFirePos[1]);
            night.Parameters["firepoint3"].SetValue(g.DrangonFirePos[2]);
            night.Parameters["numberoffirepoints"].SetValue((byte)0);
            night.Parameters["nightshade"].SetValue(nightPer / 255.0f);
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
            Assert.Equal(1, game.Do(g => g.Menus.CurrentLevel));
            PressEnterUntil(g => g.GameMode || g._Thread_Phyiscs_Prossesing_Load);
            game.Until(g => g.GameMode && !g.Game_Parashoot_In && g.Players[0].Ground, 600);
        }

        // The game logic skips frames while its physics worker is behind, so a press can go unseen: press again.
        void PressEnterUntil(Func<Game1, bool> reached)
        {
            for (int i = 0; i < 5 && !game.Do(reached); i++)
            {
                game.Key(Enter, true);
                game.Frames(2);
                game.Key(Enter, false);
                game.Frames(3);
            }
            Assert.True(game.Do(reached));
        }

        static GameObjectsClass FloorUnder(Game1 g)
        {
            Vector2 p = g.Players[0].body.Position;
            return g.GameObjects.First(o => o != null && o.body.IsStatic && o.Col.WorldVertices.Min(v => v.X) < p.X
                && o.Col.WorldVertices.Max(v => v.X) > p.X && Top(o.Col) > p.Y);
        }

        static float Top(Geom geom) => geom.WorldVertices.Min(v => v.Y);

        static float Bottom(Geom geom) => geom.WorldVertices.Max(v => v.Y);
    }
}
