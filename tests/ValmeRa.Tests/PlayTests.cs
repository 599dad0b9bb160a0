/*
 * Drives the shared game from PlayTests through the play menu, player select, levels, survivor
 * mode and the pause menu, using pad presses, SDL key events and direct field writes, then checks
 * Game1 state read back through game.Do. Each test begins with Start or Reset, so it does not
 * depend on the menu where the previous test stopped. The helpers ToPlayMenu, ToLevelSelect,
 * Landed and CatchAll chain into the usual path from the title screen to a loaded, landed and
 * completed level. LevelFileTests loads map files directly through LevelSavingLoading and checks
 * what lands in Game1. Both classes share one GameFixture through the "game" collection.
 */
using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace ValmeRa.Tests
{
    /// <summary>Play menu, player select, campaign, survivor, loading screen, gameplay and pause menu, driven as a player would.</summary>
    [Collection("game")]
    public class PlayTests
    {
        /// <summary>
        /// The same fixture and Game1 serve every test in the collection, so state left by one test
        /// is still there for the next unless Reset clears it.
        /// </summary>
        readonly GameFixture game;

        /// <summary>
        /// xUnit passes in the collection fixture here, and it is the same instance for every test
        /// class marked [Collection("game")].
        /// </summary>
        public PlayTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>From the title screen to the play menu.</summary>
        void ToPlayMenu(bool paid = false)
        {
            // Start resets to the title screen and presses Start until the main menu is ready;
            // with paid it first leaves trial mode.
            game.Start(paid);
            game.Press(Buttons.A);
            Assert.Equal("play", game.Do(g => g.Menus.CurrentMenu));
            // The caller's next press comes only after these 60 frames on the play menu.
            game.Frames(60);
        }

        /// <summary>
        /// A on the play menu's first option leads to player select, and a second A leads to level
        /// select. Each step is asserted, so a failure names the menu where the path stopped.
        /// </summary>
        void ToLevelSelect(bool paid = false)
        {
            ToPlayMenu(paid);
            game.Press(Buttons.A);
            Assert.Equal("playerselect", game.Do(g => g.Menus.CurrentMenu));
            game.Press(Buttons.A);
            Assert.Equal("levelselect", game.Do(g => g.Menus.CurrentMenu));
        }

        /// <summary>Waits for the chosen level to load and the player to land from the parachute.</summary>
        void Landed(string map)
        {
            // The map is ready only when game mode is on and both physics-thread load flags are
            // clear. Until fails after its default 1200 frames.
            game.Until(g => g.GameMode && !g._Thread_Phyiscs_Prossesing_Load && !g._Thread_Physics_LoadMapRequest);
            // Only the end of the path is compared, so the content directory before the file name
            // does not matter.
            Assert.EndsWith(map, game.Do(g => g._currentfilepath));
            // Game_Parashoot_In stays true while the player is still coming down.
            game.Until(g => !g.Game_Parashoot_In);
        }

        /// <summary>Shoots each animal the emitter lets out, standing beside it, until the level is complete.</summary>
        void CatchAll()
        {
            // The loop is capped at 300 rounds of a handful of frames each, and it stops as soon
            // as the level reports completion.
            for (int i = 0; i < 300 && !game.Do(g => g.LevelCompleate); i++)
            {
                bool aimed = game.Do(g =>
                {
                    // Enimeypointer bounds the animal slots that are in use; a null slot inside
                    // that range is skipped.
                    for (int c = 0; c < g.Enimeypointer; c++)
                    {
                        var animal = g.GameEnimeys[c]; // the physics thread may remove it meanwhile
                        // Animals marked Killthis are already on their way out, so the player is
                        // placed by the next live one.
                        if (animal != null && !animal.Killthis)
                        {
                            // The player goes 40 units left of the animal and 10 further in Y. For
                            // example, an animal at (1200, 564) puts the player at (1160, 574).
                            g.Players[0].body.Position = animal.body.Position - new Vector2(40, -10);
                            // Velocity is zeroed so the player does not drift away before the
                            // shot.
                            g.Players[0].body.LinearVelocity = Vector2.Zero;
                            g.Players[0].dir = 2;
                            return true;
                        }
                    }
                    return false;
                });
                // An open dialog takes priority: A moves it on, because a shot fired then would
                // not reach an animal.
                if (game.Do(g => g.Dialog.DiscussionMode))
                    game.Press(Buttons.A);
                else if (aimed)
                    game.Press(Buttons.X);
                else
                    game.Frames(5);
            }
            // On failure, the message reports player health and the animals still left, to show
            // whether the player died or ran out of rounds.
            Assert.True(game.Do(g => g.LevelCompleate), "the level did not complete: " + game.Do(g => $"health {g.Players[0].Helth}, {g.NumberOfAnimalsRemaining} animals left"));
        }

        /// <summary>
        /// Each press holds the button for three frames and then rests three frames, so every step
        /// registers as a separate press.
        /// </summary>
        void Down(int times)
        {
            for (int i = 0; i < times; i++)
                game.Press(Buttons.DPadDown);
        }

        [Fact]
        public void PlayMenuTogglesDifficultyBetweenEasyAndHard()
        {
            ToPlayMenu();
            // The third play-menu option (index 2) is the difficulty toggle.
            Down(2);
            game.Press(Buttons.A);
            // The first A switches Difficulty from 1 to 2 and the second switches it back, so it
            // toggles between two values rather than cycling through more.
            Assert.Equal(2, game.Do(g => g.Difficulty));
            game.Press(Buttons.A);
            Assert.Equal(1, game.Do(g => g.Difficulty));
            game.Press(Buttons.B);
            Assert.Equal("mainmenu", game.Do(g => g.Menus.CurrentMenu));

            // with the fifth option highlighted, a switch to a menu of four still ends and takes the controls
            game.Press(Buttons.A);
            game.Frames(60);
            // Four Downs from option 0 leave index 4 highlighted, which is past the end of the
            // four-option menu that follows.
            Down(4);
            // The menu is switched by hand to a four-option main menu while the selection is still
            // 4.
            game.Do(g => { g.Menus.CurrentMenu = "mainmenu"; g.Menus.Buttons.ChangeMenu(4, "Play", "Options", "Exit", "Purchase"); });
            game.Frames(60);
            Down(1);
            // One Down ends on 1 only if the menu switch restarted the selection at 0. A selection
            // kept at 4, or clamped to 3, would not step to 1.
            Assert.Equal(1, game.Do(g => g.Menus.optSelected));
        }

        [Fact]
        public void PlayerSelectChangesColoursAndLetsControllerTwoJoinAndLeave()
        {
            ToPlayMenu();
            game.Press(Buttons.A);
            // Only the relative change is checked, so the colour that earlier tests left does not
            // matter.
            int colour = game.Do(g => g.Players[0].CurrentColorId);
            game.Press(Buttons.DPadRight);
            Assert.Equal(colour + 1, game.Do(g => g.Players[0].CurrentColorId));
            // Start on controller Two joins a second player, and B on that controller removes it
            // again.
            game.Press(Buttons.Start, PlayerIndex.Two);
            Assert.Equal(2, game.Do(g => g.NumberOfPlayers));
            game.Press(Buttons.B, PlayerIndex.Two);
            Assert.Equal(1, game.Do(g => g.NumberOfPlayers));
            // A on controller One still moves on once player two has left.
            game.Press(Buttons.A);
            Assert.Equal("levelselect", game.Do(g => g.Menus.CurrentMenu));
        }

        [Fact]
        public void TrialLevelSelectKeepsLockedLevelsShutAndStartsDemoOne()
        {
            ToLevelSelect();
            // The trial's level select opens on level 1, while the paid one opens on level 0.
            Assert.Equal(1, game.Do(g => g.Menus.CurrentLevel));
            // Level 2 is still locked in the trial, so A on it must neither enter game mode nor
            // request a map load within 10 frames.
            Down(1);
            game.Press(Buttons.A);
            game.Frames(10);
            Assert.False(game.Do(g => g.GameMode || g._Thread_Physics_LoadMapRequest), "a locked level started");
            // Going back up to the unlocked level shows that the earlier A was refused only
            // because of the lock.
            game.Press(Buttons.DPadUp);
            game.Press(Buttons.A);
            Landed("Demo1.map");
        }

        [Fact]
        public void CatchingEveryAnimalCompletesTheLevelAndReturnGoesBackToLevelSelect()
        {
            ToLevelSelect();
            game.Press(Buttons.A);
            Landed("Demo1.map");
            CatchAll();
            // A completed first demo level needs at least three shots fired and three hits, and a
            // score above 900.
            Assert.True(game.Do(g => g.PlayerShotsFired >= 3 && g.PlayerShotsHit >= 3 && g.PlayerScores[0] > 900));
            // B on the completion screen returns to level select, and the completion unlocks the
            // second level.
            game.Press(Buttons.B);
            Assert.False(game.Do(g => g.GameMode));
            Assert.Equal("levelselect", game.Do(g => g.Menus.CurrentMenu));
            Assert.Equal(2, game.Do(g => g.Menus.LevelsUnlocked));
        }

        [Fact]
        public void ContinueAfterDemoThreeShowsTheUpsellWhereBuyingKeepsTheTrial()
        {
            ToLevelSelect();
            // Setting three unlocked levels lets Down(2) reach the third demo level without
            // playing the first two.
            game.Do(g => g.Menus.LevelsUnlocked = 3);
            Down(2);
            game.Press(Buttons.A);
            Landed("Demo3.map");
            CatchAll();
            // A on the completion screen of the last demo level shows the upsell splash screen
            // instead of loading another level.
            game.Press(Buttons.A);
            Assert.True(game.Do(g => g.Menus.ShowSplashScreen && !g.GameMode));
            // A on the splash screen buys, yet trial mode stays and so does the splash screen; B
            // then closes it.
            game.Press(Buttons.A);
            Assert.True(game.Do(g => Guide.IsTrialMode && g.Menus.ShowSplashScreen));
            game.Press(Buttons.B);
            Assert.False(game.Do(g => g.Menus.ShowSplashScreen));
        }

        [Fact]
        public void StartLevelAirliftsThePlayerAndCompletesWhenTheCountdownEnds()
        {
            ToLevelSelect(paid: true);
            // With the game bought, the level select opens on level 0, which loads level0easy.map.
            Assert.Equal(0, game.Do(g => g.Menus.CurrentLevel));
            game.Press(Buttons.A);
            Landed("level0easy.map");
            // Level 0 runs in parachute mode with an airlift countdown still above 30 after
            // landing.
            Assert.True(game.Do(g => g.ParashootMode && g.AirliftCountDownTimer > 30));
            // A countdown cut to 1 ends within the 300-frame wait that follows.
            game.Do(g => g.AirliftCountDownTimer = 1);
            game.Until(g => g.LevelCompleate, 300);
        }

        [Fact]
        public void LevelTwentyLeadsToTheEndOfGameScreen()
        {
            ToLevelSelect(paid: true);
            // Unlocking all 20 levels lets Down(19) move from level 0 to the twentieth entry,
            // which loads level19.map.
            game.Do(g => g.Menus.LevelsUnlocked = 20);
            Down(19);
            game.Press(Buttons.A);
            Landed("level19.map");
            CatchAll();
            // A on the completion screen goes on to the next level, so level20.map loads without
            // returning to level select.
            game.Press(Buttons.A);
            Landed("level20.map");
            CatchAll();
            // After level 20, A leads to the endgame menu instead of another level, and A there
            // returns to level select with CompleatedGame set.
            game.Press(Buttons.A);
            Assert.Equal("endgame", game.Do(g => g.Menus.CurrentMenu));
            Assert.False(game.Do(g => g.GameMode));
            game.Press(Buttons.A);
            Assert.Equal("levelselect", game.Do(g => g.Menus.CurrentMenu));
            Assert.True(game.Do(g => g.Menus.CompleatedGame));
        }

        [Fact]
        public void CompletedLevelScoreShowsOnThatLevelsBoard()
        {
            ToLevelSelect(paid: true);
            // One Down from level 0 selects the entry that loads level1.map.
            Down(1);
            game.Press(Buttons.A);
            Landed("level1.map");
            CatchAll();
            game.Press(Buttons.B);
            // The gamertag is read from the signed-in gamer on the controller that profile one
            // uses.
            string me = game.Do(g => Gamer.SignedInGamers[g.ProfileOne.Controler].Gamertag);
            // GetTop50(1) fills Top50 with the board for level 1. The first entry must be this
            // gamer, with the level number "1" kept in Message.
            game.Do(g => g.Menus.GetTop50(1));
            Assert.True(game.Do(g => g.Menus.Number_Of_Scores > 0 && g.Top50[0].Gamer == me && g.Top50[0].Message == "1"));
        }

        [Fact]
        public void SurvivorLoadsTheMapForTwoPlayersScoresOverTimeAndEndsWithRestartOrExit()
        {
            ToPlayMenu();
            // The second play-menu option is survivor mode; player two joins with Start, then each
            // controller confirms with A.
            Down(1);
            game.Press(Buttons.A);
            game.Press(Buttons.Start, PlayerIndex.Two);
            game.Press(Buttons.A);
            game.Press(Buttons.A, PlayerIndex.Two);
            Assert.Equal("Survivor Mode", game.Do(g => g.Menus.CurrentMenu));
            game.Press(Buttons.A);
            // With two players in, the first survivor row loads Su_l1_P2.map.
            Landed("Su_l1_P2.map");
            // In survivor mode, the score grows by itself over 60 frames without any action from
            // the player.
            float score = game.Do(g => g.PlayerScores[0]);
            game.Frames(60);
            Assert.True(game.Do(g => g.SurviverMode && g.PlayerScores[0] > score));
            // Damaging both players by 10 brings up the in-game menu within 300 frames.
            game.Do(g => { g.Players[0].Give_Damage(10, false); g.Players[1].Give_Damage(10, false); });
            game.Until(g => g.InGameMenu, 300);
            // A on the first option restarts: the menu closes and player one's health is above 0
            // again.
            game.Press(Buttons.A);
            game.Until(g => !g.InGameMenu && g.Players[0].Helth > 0);
            game.Do(g => { g.Players[0].Give_Damage(10, false); g.Players[1].Give_Damage(10, false); });
            game.Until(g => g.InGameMenu, 300);
            // One Down then A takes the exit option, which leaves game mode and posts the run to
            // the board.
            game.Press(Buttons.DPadDown);
            game.Press(Buttons.A);
            Assert.False(game.Do(g => g.GameMode));
            string me = game.Do(g => Gamer.SignedInGamers[g.ProfileOne.Controler].Gamertag);
            // Survivor scores are kept under level plus 100, so the first survivor map shows as
            // "100".
            Assert.True(game.Do(g => g.Menus.Number_Of_Scores > 0 && g.Top50[0].Gamer == me && g.Top50[0].Message == "100"));
        }

        [Fact]
        public void SurvivorParachuteRowLoadsTheParachuteMap()
        {
            ToPlayMenu();
            Down(1);
            game.Press(Buttons.A);
            // Without a second player joining, A goes straight from player select to the survivor
            // map list, and the fourth row (Down(3)) is the parachute map.
            game.Press(Buttons.A);
            Down(3);
            game.Press(Buttons.A);
            Landed("Su_Par_1.map");
            Assert.True(game.Do(g => g.ParashootMode && g.SurviverMode));
        }

        [Fact]
        public void CoinsCaughtOnTheLoadingScreenAddToTheStartScore()
        {
            ToLevelSelect();
            game.Do(g =>
            {
                // The loading-screen coin and player positions are private fields, so they are
                // reached by reflection. Vector2 is a struct, so the player position is a copy,
                // while the coin array is written in place.
                var coins = (Vector2[])typeof(Game1).GetField("_Loading_Screen_Coins_Pos", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g);
                var player = (Vector2)typeof(Game1).GetField("_Loading_Screen_Player_Pos", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g);
                // Coin 0 is moved to the player position plus (80, 240), so the player catches it
                // while the level loads.
                coins[0] = player + new Vector2(80, 240);
            });
            game.Press(Buttons.A);
            Landed("Demo1.map");
            Assert.True(game.Do(g => g._Loading_Screen_Bonus_Points) >= 20);
            // The pause test shows the score after a restart lies between 999 and 1000, so a start
            // score above 1000 shows the coin bonus was added.
            Assert.True(game.Do(g => g.PlayerScores[0]) > 1000);
        }

        [Fact]
        public void PlayerLandsAndStandsOnTheFloorThenWalksJumpsFiresAndCrouchesWithTheKeys()
        {
            ToLevelSelect();
            game.Press(Buttons.A);
            Landed("Demo1.map");
            // The player may need up to 600 frames to reach the floor after landing.
            game.Until(g => g.Players[0].Ground, 600);
            float y = game.Do(g => g.Players[0].body.Position.Y);
            game.Frames(10);
            game.Do(g =>
            {
                // Over 10 frames, Y must stay within 1 unit, so the player neither sinks nor
                // bounces.
                Assert.Equal(y, g.Players[0].body.Position.Y, 1f);
                // The player's collision bottom may sit up to 2 units above the floor's top, or 1
                // unit into it.
                Assert.InRange(EngineTests.Bottom(g.Players[0].Col) - EngineTests.Top(EngineTests.FloorUnder(g).Col), -2f, 1f);
            });
            float x = game.Do(g => g.Players[0].body.Position.X);
            // Every key sent down is sent up again afterwards, so no key stays held into later
            // steps or later tests.
            game.Key(0x4000004F, true);
            game.Frames(20);
            game.Key(0x4000004F, false);
            // Holding this key for 20 frames must move the player more than 40 units to the right.
            Assert.True(game.Do(g => g.Players[0].body.Position.X) > x + 40);
            // Walking must not open the pause menu.
            Assert.False(game.Do(g => g.InGameMenu));
            game.Frames(10);
            game.Key(32, true);
            game.Frames(2);
            game.Key(32, false);
            Assert.True(game.Do(g => g.Players[0].isjumping));
            // The player must be back on the ground before firing, and each fire key press counts
            // exactly one shot.
            game.Until(g => g.Players[0].Ground);
            game.Key(13, true);
            game.Frames(2);
            game.Key(13, false);
            Assert.Equal(1, game.Do(g => g.PlayerShotsFired));
            // The crouch key must take effect within 3 frames while it is still held.
            game.Key(0x40000051, true);
            game.Frames(3);
            Assert.True(game.Do(g => g.Players[0].isCrouched));
            game.Key(0x40000051, false);
        }

        [Fact]
        public void CoinsAndHeartsArePickedUpAndEveryAnimalTypeRuns()
        {
            ToLevelSelect();
            game.Press(Buttons.A);
            Landed("Demo1.map");
            float score = game.Do(g => g.PlayerScores[0]);
            // A power-up of type 0 placed on the player is picked up within 10 frames and adds
            // more than 20 points.
            game.Do(g => new PowerUpClass(g, g.Players[0].body.Position, 0));
            game.Frames(10);
            Assert.True(game.Do(g => g.PlayerScores[0]) > score + 20);
            // After 1 point of damage and 60 frames, a type 3 power-up brings health to 4.
            game.Do(g => g.Players[0].Give_Damage(1, false));
            game.Frames(60);
            game.Do(g => new PowerUpClass(g, g.Players[0].body.Position, 3));
            game.Frames(10);
            Assert.Equal(4, game.Do(g => g.Players[0].Helth));
            // The inclusive loop spawns 11 animal types, 0 to 10, 20 units apart from x 900; type
            // 10 lands at x 1100.
            game.Do(g => { for (byte t = 0; t <= 10; t++) g.AddEnimey(t, new Vector2(900 + t * 20, 400)); });
            game.Frames(30);
            // Each type must still be present after 30 frames, so none fails as soon as it starts
            // running.
            for (byte t = 0; t <= 10; t++)
                Assert.True(game.Do(g => Array.Exists(g.GameEnimeys, e => e != null && e.EnemeyId == t)), "animal type " + t);
        }

        [Fact]
        public void TurretFiresAndRegionsShowTutorialTextAndStartADialog()
        {
            ToLevelSelect(paid: true);
            // Math.Max makes level 2 reachable without lowering a higher unlock left by earlier
            // tests; Down(2) then selects level2.map.
            game.Do(g => g.Menus.LevelsUnlocked = Math.Max(g.Menus.LevelsUnlocked, (byte)2));
            Down(2);
            game.Press(Buttons.A);
            Landed("level2.map");
            // The level's first region must activate within 120 frames, and its first turret must
            // have fired a bullet within 300.
            game.Until(g => g.GameRegions[0].Activated, 120);
            game.Until(g => Array.Exists(g.GameTurrets[0].Bullets, b => b != null), 300);
            // The key is held until walking reaches the region that starts a dialog, for up to 600
            // frames.
            game.Key(0x4000004F, true);
            game.Until(g => g.Dialog.DiscussionMode, 600);
            game.Key(0x4000004F, false);
            // A moves the dialog on, and after at most 30 presses the dialog must be over.
            for (int i = 0; i < 30 && game.Do(g => g.Dialog.DiscussionMode); i++)
                game.Press(Buttons.A);
            Assert.False(game.Do(g => g.Dialog.DiscussionMode));
        }

        [Fact]
        public void AnExpiredTutorialLineGoesAndOneThatNeverExpiresStays()
        {
            // This test needs no running game: the message list is built on its own with a null
            // first argument.
            var output = new OutputMSGClass(null, Vector2.Zero);
            var start = new GameTime(TimeSpan.Zero, TimeSpan.Zero);
            var later = new GameTime(TimeSpan.FromSeconds(20), TimeSpan.Zero);
            // One line lasts forever, while the other uses the default lifetime.
            output.WriteMsg("stays", ref start, Color.White, float.PositiveInfinity);
            output.WriteMsg("goes", ref start, Color.White);
            output.Update(ref start);
            output.Update(ref start);
            // An update 20 seconds later must drop the default-lifetime line, so that default is
            // under 20 seconds.
            output.Update(ref later);
            // Msgs is private, so the shown lines are read by reflection through each entry's Msg
            // field.
            var shown = (System.Collections.IEnumerable)typeof(OutputMSGClass).GetField("Msgs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(output);
            Assert.Equal(new[] { "stays" }, System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<object>(shown), m => (string)m.GetType().GetField("Msg").GetValue(m)));
        }

        [Fact]
        public void PauseMenuResumesRestartsAfterConfirmingAndExits()
        {
            ToLevelSelect();
            game.Press(Buttons.A);
            Landed("Demo1.map");
            // Start opens the pause menu, and A on its first option resumes play.
            game.Press(Buttons.Start);
            Assert.True(game.Do(g => g.InGameMenu));
            game.Press(Buttons.A);
            Assert.False(game.Do(g => g.InGameMenu));
            game.Frames(40);
            // After resuming, X must fire exactly one shot, so the pause did not swallow or repeat
            // input.
            game.Press(Buttons.X);
            Assert.Equal(1, game.Do(g => g.PlayerShotsFired));
            // The second pause-menu option is restart, and it asks for confirmation in a message
            // box first.
            game.Press(Buttons.Start);
            game.Press(Buttons.DPadDown);
            game.Press(Buttons.A);
            Assert.True(game.Do(g => g.MessageBoxHander.Is_Showing_Msg));
            game.Press(Buttons.A);
            game.Until(g => !g.InGameMenu);
            // A confirmed restart reloads the level: shots go back to 0 and the score returns to
            // its starting 999 to 1000.
            Assert.Equal(0, game.Do(g => g.PlayerShotsFired));
            Assert.InRange(game.Do(g => g.PlayerScores[0]), 999, 1000);
            game.Press(Buttons.Start);
            // The third option exits; after confirmation, game mode ends within 60 frames and
            // level select is shown.
            Down(2);
            game.Press(Buttons.A);
            Assert.True(game.Do(g => g.MessageBoxHander.Is_Showing_Msg));
            game.Press(Buttons.A);
            game.Until(g => !g.GameMode, 60);
            Assert.Equal("levelselect", game.Do(g => g.Menus.CurrentMenu));
        }
    }

    /// <summary>A shipped level loads through LevelData with its start locations, floor and animal emitter; a missing one falls back to the blank map.</summary>
    [Collection("game")]
    public class LevelFileTests
    {
        /// <summary>
        /// Shares the same fixture as PlayTests, so Reset runs before and after each load.
        /// </summary>
        readonly GameFixture game;

        public LevelFileTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// Reset first, so the load starts from the title screen and not from a level left by
        /// another test. The path is the content root plus a relative map path.
        /// </summary>
        void Load(string file)
        {
            game.Reset();
            game.Do(g => g.LevelSavingLoading.Load(g.Content.RootDirectory + file, false, false));
            // The load runs on the physics thread, so the test waits for game mode and both load
            // flags to clear.
            game.Until(g => g.GameMode && !g._Thread_Physics_LoadMapRequest && !g._Thread_Phyiscs_Prossesing_Load);
        }

        [Fact]
        public void ShippedLevelPutsStartFloorAndEmitterInTheGame()
        {
            Load("\\levels\\story\\level1.map");
            // These positions are the values stored in the shipped level1.map for start locations
            // 0 and 3.
            Assert.Equal(new Vector2(300, 520), game.Do(g => g.StartLocs[0]));
            Assert.Equal(new Vector2(480, 520), game.Do(g => g.StartLocs[3]));
            // The first object is the floor: a static body at (200, 600). The first emitter sits
            // at (1200, 564) and lets out animal type 1.
            Assert.Equal(new Vector2(200, 600), game.Do(g => g.GameObjects[0].body.Position));
            Assert.True(game.Do(g => g.GameObjects[0].body.IsStatic));
            Assert.Equal(new Vector2(1200, 564), game.Do(g => g.GameEnimeyEmitters[0].body.Position));
            Assert.Equal(1, game.Do(g => g.GameEnimeyEmitters[0].EnemyType));
            // Reset leaves the title screen for the next test, instead of this loaded level.
            game.Reset();
        }

        [Fact]
        public void MissingLevelFallsBackToTheBlankMap()
        {
            Load("\\levels\\story\\nosuchlevel.map");
            // A missing file leaves no objects and no emitters, yet start location 0 is still
            // (300, 520).
            Assert.Equal(0, game.Do(g => g.ObjectPointer + g.EnimeyEmitterPointer));
            Assert.Equal(new Vector2(300, 520), game.Do(g => g.StartLocs[0]));
            game.Reset();
        }
    }
}
