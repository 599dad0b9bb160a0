/*
 * Checks sign-in, the storage device, trial and purchase, options, upgrades, high-score boards,
 * profile saving and loading, the debug and admin key chords, and music, on the same Game1 that
 * PlayTests uses. Choose moves a menu highlight with DPadDown until the wanted option, and Play
 * builds on it to get from the main menu into a running level. Tests that change volumes, modes or
 * scores restore them in finally blocks or call Reset at the end, because later tests see the same
 * game. Private fields are reached by reflection where the test has to read or set them.
 */
using System;
using System.IO;
using System.Linq;
using Highscores;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace ValmeRa.Tests
{
    /// <summary>Sign-in, storage, trial and purchase, options, upgrades, high scores, profile, debug/admin, music.</summary>
    [Collection("game")]
    public class ServicesTests
    {
        readonly GameFixture game;
        /// <summary>
        /// Debug mode opens only for these gamertags, compared with the lower-cased OS user name,
        /// and admin mode only for the first of them.
        /// </summary>
        static readonly string[] DevUsers = { "devuser1", "devuser2", "devuser3" };

        public ServicesTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// The highlight moves only downward, at most 40 times, so an option above the current one
        /// is reached only if the menu wraps. The final assert fails if the option never came up.
        /// </summary>
        void Choose(int option)
        {
            for (int i = 0; i < 40 && game.Do(g => g.Menus.optSelected) != option; i++)
                game.Press(Buttons.DPadDown);
            Assert.Equal(option, game.Do(g => g.Menus.optSelected));
        }

        // From the main menu: Play, then Main Game (0) or Survivor Mode (1), ready, first level, until it runs.
        void Play(int mode)
        {
            // The three A presses are the mode choice, the ready confirmation on player select and
            // the first level on level select.
            Choose(0);
            game.Press(Buttons.A);
            Choose(mode);
            game.Press(Buttons.A);
            game.Press(Buttons.A);
            game.Press(Buttons.A);
            game.Until(g => g.GameMode && !g._Thread_Physics_LoadMapRequest && !g._Thread_Phyiscs_Prossesing_Load);
        }

        [Fact]
        public void StartSignsInAndGetsTheStorageDeviceThroughTheGuideWithoutAMessage()
        {
            game.Start();
            // 70 frames give sign-in and the storage request time to finish; they must end without
            // any message box.
            game.Frames(70);
            Assert.True(game.Do(g => g.ProfileOne.IsSigedIn));
            Assert.False(game.Do(g => g.MessageBoxHander.Is_Showing_Msg));
            // The fixture points VALMERA_STORAGE at its temp folder, so the Levels container must
            // open inside that folder.
            string levels = game.Do(g => g.DeviceHander.MainDevice.OpenContainer("Levels").Path);
            Assert.Equal(Path.Combine(game.Storage, "Levels"), levels);
            game.Do(g => // no device chosen, and no flag texture given: nothing is drawn
            {
                var sb = new Microsoft.Xna.Framework.Graphics.SpriteBatch(g.GraphicsDevice);
                // GotDevice 1 with no texture must draw nothing; any exception would be rethrown
                // by Do and fail the test.
                var handler = new Level_Saving_And_Loading.GetDeviceClass(g.Content, null, g) { GotDevice = 1 };
                sb.Begin();
                handler.Draw(ref sb);
                sb.End();
            });
        }

        [Fact]
        public void TrialMainMenuOffersPurchaseAndLevelSelectLoadsTheDemoMaps()
        {
            game.Reset();
            // A key event instead of the pad Start also leaves the title screen.
            game.Key(13, true);
            game.Frames(2);
            game.Key(13, false);
            game.Until(g => g.Menus.CurrentMenu == "mainmenu");
            // The trial main menu has four options, including Purchase; once paid, it has three.
            Assert.Equal(4, game.Do(g => g.Menus.Buttons.MaxNumberOfOptions));
            Play(0);
            Assert.EndsWith("Demo1.map", game.Do(g => g._currentfilepath));

            game.Start(paid: true);
            game.Frames(1);
            Assert.Equal(3, game.Do(g => g.Menus.Buttons.MaxNumberOfOptions));
            game.Reset();
        }

        [Fact]
        public void PurchaseBuysNothingAndTheTrialStays()
        {
            game.Start();
            // Purchase is the fourth option (index 3). Choosing it leaves trial mode on and stays
            // on the main menu.
            Choose(3);
            game.Press(Buttons.A);
            game.Frames(5);
            // Guide.IsTrialMode is static, so it is read here from the test thread without Do.
            Assert.True(Guide.IsTrialMode);
            Assert.Equal("mainmenu", game.Do(g => g.Menus.CurrentMenu));
            Assert.True(game.Do(g => g.Menus.StartedInTrialMode));
        }

        [Fact]
        public void OptionsChangeMusicEffectsAndRumbleAndShowTheCredits()
        {
            game.Start();
            // The three settings are saved, so the finally block can put them back for later
            // tests.
            var before = game.Do(g => Tuple.Create(g.Soundsystem.MusicVolume, g.Soundsystem.EffectSystem.EffectVolume, g.RumbleLevel));
            try
            {
                Choose(1);
                game.Press(Buttons.A);
                Assert.Equal("options", game.Do(g => g.Menus.CurrentMenu));
                // The options menu opens on music volume; Left lowers it by 1, Right on effects
                // raises them by 1, and two Lefts on rumble lower it by 2.
                game.Press(Buttons.DPadLeft);
                Choose(1);
                game.Press(Buttons.DPadRight);
                Choose(2);
                game.Press(Buttons.DPadLeft);
                game.Press(Buttons.DPadLeft);
                Assert.Equal(before.Item1 - 1, game.Do(g => g.Soundsystem.MusicVolume));
                Assert.Equal(before.Item2 + 1, game.Do(g => g.Soundsystem.EffectSystem.EffectVolume));
                Assert.Equal(before.Item3 - 2, game.Do(g => g.RumbleLevel));
                // B from the fourth options row returns to the main menu.
                Choose(3);
                game.Press(Buttons.B);
                Assert.Equal("mainmenu", game.Do(g => g.Menus.CurrentMenu));
            }
            finally
            {
                game.Do(g =>
                {
                    g.Soundsystem.MusicVolume = before.Item1;
                    // UpdateVolume applies the restored music volume to the sound that is playing.
                    g.Soundsystem.UpdateVolume();
                    g.Soundsystem.EffectSystem.EffectVolume = before.Item2;
                    g.RumbleLevel = before.Item3;
                });
            }
        }

        [Fact]
        public void TotalScoreUnlocksAnUpgradeWithItsBannerInPlay()
        {
            game.Start();
            Play(0);
            float reload = game.Do(g => g.Players[0].TimeBetweenFiring);
            // A total score of 21 unlocks an upgrade that cuts the time between shots by 30 and
            // shows its banner.
            game.Do(g => g.TotalScore = 21);
            game.Until(g => g.PlayerUpgrades.ShowingUpgrade);
            Assert.Equal(reload - 30, game.Do(g => g.Players[0].TimeBetweenFiring));
            game.Reset();
        }

        [Fact]
        public void SurvivorRunEndsOnTheBoardWithTheGamertag()
        {
            game.Start();
            Play(1);
            game.Until(g => !g.Game_Parashoot_In);
            game.Frames(20);
            // Setting health to 0 directly brings up the in-game menu without any damage
            // animation.
            game.Do(g => g.Players[0].Helth = 0);
            game.Until(g => g.InGameMenu);
            game.Press(Buttons.DPadDown);
            // One Down on this menu leaves option 3 selected, which exits the run.
            Assert.Equal(3, game.Do(g => g.InGameMenuOpt));
            game.Press(Buttons.A);
            game.Until(g => !g.GameMode);
            Assert.Equal("Survivor Mode", game.Do(g => g.Menus.CurrentMenu));
            long score = game.Do(g => (long)g.PlayerScores[0]);
            Assert.True(score > 0);
            // The board here shows the OS user name as the gamertag; the run's score is stored
            // with message "100", the first survivor map.
            Assert.Contains(game.Do(g => g.Top50.Take(g.Menus.Number_Of_Scores).ToList()),
                s => s.Gamer == Environment.UserName && s.Score == score && s.Message == "100");
            game.Reset();
        }

        [Fact]
        public void LevelScoreAppearsUnderItsLevel()
        {
            game.Start();
            var top = game.Do(g =>
            {
                // AddLevelScore takes the level from CurrentLevel on the level-select menu. The
                // same score of 40 at difficulty 2 is stored as 80 with no shots, and as 120 with
                // 2 hits out of 4.
                g.Menus.CurrentMenu = "levelselect";
                g.Menus.CurrentLevel = 17;
                g.Difficulty = 2;
                g.PlayerScores[0] = 40;
                g.PlayerShotsFired = 0;
                g.PlayerShotsHit = 0;
                g.Menus.AddLevelScore();
                g.PlayerShotsFired = 4;
                g.PlayerShotsHit = 2;
                g.Menus.AddLevelScore();
                // Difficulty goes back to 1 before reading the board, so later tests start on
                // easy.
                g.Difficulty = 1;
                g.Menus.GetTop50(17);
                return g.Top50.Take(g.Menus.Number_Of_Scores).ToList();
            });
            Assert.All(top, s => Assert.Equal("17", s.Message));
            Assert.Contains(top, s => s.Gamer == Environment.UserName && s.Score == 80);
            Assert.Contains(top, s => s.Gamer == Environment.UserName && s.Score == 120);
            var survivor = game.Do(g => // kept under level + 100, and listed from there
            {
                // On the survivor menu, level 2 is stored as "102", and the board returned after
                // the add is that survivor list.
                g.Menus.CurrentMenu = "Survivor Mode";
                g.Menus.CurrentLevel = 2;
                g.PlayerScores[0] = 55;
                g.Menus.AddLevelScore();
                return g.Top50.Take(g.Menus.Number_Of_Scores).ToList();
            });
            Assert.All(survivor, s => Assert.Equal("102", s.Message));
            Assert.Contains(survivor, s => s.Gamer == Environment.UserName && s.Score == 55);
            game.Reset();
        }

        [Fact]
        public void StoredScoresAreLoadedAfterStartOnlyWhenPaid()
        {
            game.Start();
            // A score between 500000 and 500999 that depends on the process id is unlikely to
            // match one left by another test run. For example, process 4321 gives 500321.
            long score = 500000 + Environment.ProcessId % 1000;
            // a score left in storage by an earlier run of the game
            game.Do(g => new HighscoreComponent(g, null, "ValmeRa", g).SetNewScore(PlayerIndex.One, score, "101"));
            Func<Game1, bool> shown = g =>
            {
                var all = new Highscore[25000];
                // GetHighscores fills the array and returns the count, so only that many entries
                // are checked.
                return all.Take(g.GloableScores.GetHighscores(all)).Any(s => s.Score == score && s.Gamer == Environment.UserName);
            };
            game.Start();
            // A trial start must not load stored scores, while a paid start loads them within 2
            // frames.
            Assert.False(game.Do(shown));
            game.Start(paid: true);
            game.Frames(2);
            Assert.True(game.Do(shown));
            game.Reset();
        }

        [Fact]
        public void HigherScoresComeFirstAndEarlierOnEqualScores()
        {
            DateTime now = DateTime.Now;
            var low = new Highscore { Score = 5, When = now, Gamer = "a" };
            var earlierLow = new Highscore { Score = 5, When = now.AddMinutes(-1), Gamer = "b" };
            var high = new Highscore { Score = 9, When = now, Gamer = "c" };
            var table = new[] { low, earlierLow, high };
            // Array.Sort uses Highscore's own ordering: the 9 comes first, then the two 5s, the
            // one a minute earlier ahead.
            Array.Sort(table);
            Assert.Equal(new[] { high, earlierLow, low }, table);
        }

        [Fact]
        public void ProfileSavedThenLoadedThroughTheStorageDevice()
        {
            game.Start();
            var loaded = game.Do(g =>
            {
                var device = g.DeviceHander.MainDevice;
                g.Menus.LevelsUnlocked = 7;
                g.TotalScore = 321;
                g.Menus.CompleatedGame = true;
                // Values are saved, overwritten, then loaded back, and all three must return.
                g.ProflieSaving.Save("roundtrip.sav", false, device);
                g.Menus.LevelsUnlocked = 1;
                g.TotalScore = 0;
                g.Menus.CompleatedGame = false;
                g.ProflieSaving.Load("roundtrip.sav", device);
                var first = Tuple.Create(g.Menus.LevelsUnlocked, g.TotalScore, g.Menus.CompleatedGame);
                // Loading a file that does not exist, or loading with no device, must leave the
                // loaded values as they are.
                g.ProflieSaving.Load("nothing-saved-here.sav", device);
                g.ProflieSaving.Load("roundtrip.sav", null); // no storage device: nothing to read
                return Tuple.Create(first, Tuple.Create(g.Menus.LevelsUnlocked, g.TotalScore, g.Menus.CompleatedGame));
            });
            Assert.Equal(Tuple.Create((byte)7, 321f, true), loaded.Item1);
            Assert.Equal(loaded.Item1, loaded.Item2);
            game.Reset();
        }

        [Fact]
        public void ProfileIsSavedOnLevelCompletionAndLoadedAfterStartWhenPaid()
        {
            game.Start(paid: true);
            Play(0);
            game.Do(g =>
            {
                g.Menus.LevelsUnlocked = 5;
                g.TotalScore = 37;
                // Marking the level complete and leaving with B saves the profile.
                g.LevelCompleate = true;
            });
            game.Press(Buttons.B);
            game.Until(g => !g.GameMode);
            game.Start();
            // A trial start does not load the saved profile, so TotalScore stays 0; a paid start
            // brings back 37 and 5.
            Assert.Equal(0f, game.Do(g => g.TotalScore));
            game.Start(paid: true);
            Assert.Equal(37f, game.Do(g => g.TotalScore));
            Assert.Equal(5, game.Do(g => g.Menus.LevelsUnlocked));
            game.Reset();
        }

        [Fact]
        public void DebugAndAdminModesOnlyForTheDevGamertags()
        {
            game.Start();
            // Key takes an int, and each char converts to its character code, which is sent as the
            // keycode.
            string tag = Environment.UserName.ToLower();
            Action<char, char, char> chord = (a, b, c) =>
            {
                // The chord holds two keys, taps the third for 3 frames, then lets go in reverse
                // order.
                game.Key(a, true);
                game.Key(b, true);
                game.Frames(2);
                game.Key(c, true);
                game.Frames(3);
                game.Key(c, false);
                game.Key(b, false);
                game.Key(a, false);
                game.Frames(2);
            };
            try
            {
                chord('a', 'n', 'p');
                // Debug mode must match membership in DevUsers, whatever user runs the tests.
                Assert.Equal(DevUsers.Contains(tag), game.Do(g => g.DebugMode));
                // Debug mode is forced on, because the admin chord is tried from debug mode.
                game.Do(g => g.DebugMode = true);
                chord('r', 'm', 'b');
                Assert.Equal(tag == "devuser1", game.Do(g => g.AdminMode));

                // admin "remove score": an entry that matches gamer, score and level brings no error
                game.Do(g =>
                {
                    g.AdminMode = true;
                    g.MessageBoxHander.Is_Showing_Msg = false;
                    g.GloableScores.SetNewScore(PlayerIndex.One, 4242, "7");
                    // The three private remove-target fields are set to the score just added, so
                    // the removal finds a match.
                    foreach (var field in new[] { Tuple.Create("GamerTagToRemove", (object)Environment.UserName), Tuple.Create("ScoreToRemove", (object)4242L), Tuple.Create("LevelToRemove", (object)"7") })
                        typeof(Game1).GetField(field.Item1, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(g, field.Item2);
                });
                // After the 'd' key runs the removal, no message box should be showing, so no
                // error was reported.
                game.Key('d', true);
                game.Frames(2);
                game.Key('d', false);
                Assert.False(game.Do(g => g.MessageBoxHander.Is_Showing_Msg));
            }
            finally
            {
                // Both modes are turned off even after a failed assert, so later tests run without
                // them.
                game.Do(g => { g.AdminMode = false; g.DebugMode = false; });
                game.Reset();
            }
        }

        [Fact]
        public void MusicFollowsMenuGameAndEditor()
        {
            // Waits until the sound system reports the wanted mode, then returns the cue of the
            // current track.
            Func<string, Microsoft.Xna.Framework.Audio.Cue> playing = mode =>
            {
                game.Until(g => MusicModeOf(g) == mode);
                return game.Do(g => g.Soundsystem.Tracks[g.Soundsystem.currenttrack]);
            };
            game.Start();
            var menu = playing("menu");
            Play(0);
            var inGame = playing("game1");
            Assert.NotSame(menu, inGame);
            // Each mode switch must change to a different cue, and that cue must not be left in
            // the prepared state.
            Assert.False(inGame.IsPrepared);
            game.Start();
            menu = playing("menu");
            Choose(0);
            game.Press(Buttons.A);
            // The fifth play-menu option (index 4) opens the level editor, which has its own music
            // mode.
            Choose(4);
            game.Press(Buttons.A);
            var editor = playing("leveleditor");
            Assert.NotSame(menu, editor);
            Assert.False(editor.IsPrepared);
            game.Reset();
        }

        static string MusicModeOf(Game1 g)
        {
            // Mode is private to SoundSystem, so it is read by reflection.
            return (string)typeof(SoundSystem).GetField("Mode", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(g.Soundsystem);
        }
    }
}
