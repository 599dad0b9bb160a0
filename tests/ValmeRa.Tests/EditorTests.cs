/*
 * End-to-end tests of the level editor. Each test starts with EnterEditor and then drives the game
 * only through input: key taps, clicks made by moving gameMouse and pressing A, stick and button
 * states set on player one's virtual pad, and names typed into the Guide keyboard by pushing a
 * text-input event into SDL. Results are read from Game1 through game.Do, with Field reaching
 * private fields by reflection, and from the Levels folder in the fixture's storage. Steps that
 * save, load or clear wait with game.Until until the save and load request and processing flags
 * have fallen before anything is checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace ValmeRa.Tests
{
    [Collection("game")]
    public class EditorTests
    {
        /// <summary>
        /// These are key codes in the form game.Key takes them. The arrows and left Ctrl are above
        /// 0x40000000, while Return, Backspace and Escape are plain character codes.
        /// </summary>
        const int Return = 13, Backspace = 8, Escape = 27, Right = 0x4000004F, Left = 0x40000050, Down = 0x40000051, Up = 0x40000052, LCtrl = 0x400000E0;
        /// <summary>
        /// Spot is where objects are placed. A click on BareToolbar comes between placing an object
        /// at Spot and clicking Spot again, and that second click selects the object.
        /// </summary>
        static readonly Vector2 Spot = new Vector2(640, 400), BareToolbar = new Vector2(400, 110);
        readonly GameFixture game;
        readonly string levels;

        public EditorTests(GameFixture game)
        {
            this.game = game;
            levels = Path.Combine(game.Storage, "Levels");
        }

        [Fact]
        public void PlayMenuOpensTheEditorOnTheBlankLevelAndItsMenuPagesHelpAndLeaves()
        {
            // A fresh editor holds no platforms, animal emitters or turrets. Its first start
            // location is (300, 520), which the toolbar test expects to move.
            EnterEditor();
            Assert.False(game.Do(g => g.GameMode));
            Assert.Equal(0, game.Do(g => g.ObjectPointer + g.EnimeyEmitterPointer + g.TurretPointer));
            Assert.Equal(new Vector2(300, 520), game.Do(g => g.StartLocs[0]));

            Tap(Escape);
            MenuTo(4); // Tutorial
            Tap(Return);
            Assert.True(game.Do(g => Field<bool>(g, "Showing_Level_Editor_Help")));
            for (int i = 0; i < 6; i++)
                Tap(Right);
            Tap(Left);
            Assert.Equal(3, game.Do(g => Field<byte>(g, "Current_Level_Editor_Help")));
            Tap(Return);
            Assert.False(game.Do(g => Field<bool>(g, "Showing_Level_Editor_Help")));

            MenuTo(5); // Main Menu
            Tap(Return);
            Assert.False(game.Do(g => g.LevelEditorMode));
            Assert.Equal("play", game.Do(g => g.Menus.CurrentMenu));
        }

        [Fact]
        public void EveryToolOnTheToolbarPlacesItsObject()
        {
            EnterEditor();
            // These are indexes into ButtonHandler.Buttons. Each tool places at x = 200 + 150·i,
            // so the six clicks land at 200, 350 … 950 and never overlap.
            int[] tools = { 0, 4, 5, 6, 7, 9 }; // platform, start location, backdrop, turret, region, animal emitter
            for (int i = 0; i < tools.Length; i++)
            {
                int tool = tools[i];
                Click(game.Do(g => g.ButtonHandler.Buttons[tool].area.Center.ToVector2()));
                Assert.Equal(game.Do(g => g.ButtonHandler.Buttons[tool].id), game.Do(g => g.ButtonHandler.buttonSelect));
                Click(new Vector2(200 + 150 * i, 450));
            }
            // The start-location tool is checked separately at the next line, because it moves
            // StartLocs[0] rather than raising a counter.
            Assert.Equal(new[] { 1, 1, 1, 1, 1 }, game.Do(g => new[] { g.ObjectPointer, g.BackdropPointer, g.TurretPointer, g.RegionPointer, g.EnimeyEmitterPointer }));
            Assert.NotEqual(new Vector2(300, 520), game.Do(g => g.StartLocs[0]));
        }

        [Fact]
        public void APlatformIsSelectedMovedTurnedAndDeletedOnlyAfterConfirmingAndSpikesReuseItsSlot()
        {
            EnterEditor();
            Click(game.Do(g => g.ButtonHandler.Buttons[0].area.Center.ToVector2()));
            Click(Spot);
            Click(BareToolbar);
            Click(Spot);
            Assert.True(game.Do(g => g.GameObjects[0].Selected));

            float x = game.Do(g => g.GameObjects[0].body.Position.X);
            // With the left stick right and A held for five frames, the platform must move more
            // than 20 pixels.
            game.Do(g => game.Pads.Set(PlayerIndex.One, new Vector2(1, 0), Vector2.Zero, 0, 0, Buttons.A));
            game.Frames(5);
            game.Press(0);
            Assert.True(game.Do(g => g.GameObjects[0].body.Position.X) > x + 20);

            game.Do(g => game.Pads.Set(PlayerIndex.One, Vector2.Zero, new Vector2(1, 0), 0, 0, 0)); // right stick turns it
            game.Frames(3);
            game.Press(0);
            Assert.True(game.Do(g => g.GameObjects[0].body.Rotation) > 0);

            // The Y then B pair must leave the platform in place. Only Y followed by A deletes it
            // and empties slot 0.
            game.Press(Buttons.Y);
            game.Press(Buttons.B);
            Assert.NotNull(game.Do(g => g.GameObjects[0]));
            game.Press(Buttons.Y);
            game.Press(Buttons.A);
            Assert.Null(game.Do(g => g.GameObjects[0]));

            Click(game.Do(g => g.ButtonHandler.Buttons[0].area.Center.ToVector2()));
            // Setting cursel to 41 makes the platform tool place the piece tagged "spickes". That
            // piece takes the freed slot 0, so ObjectPointer stays at 1.
            game.Do(g => g.ButtonHandler.Buttons[0].cursel = 41);
            Click(Spot);
            Assert.Equal("spickes", game.Do(g => g.GameObjects[0].Col.Tag));
            Assert.Equal(1, game.Do(g => g.ObjectPointer));
        }

        [Fact]
        public void ASavedMapComesBackWithItsObjectsAfterClearLevel()
        {
            EnterEditor();
            CleanLevels();
            Click(game.Do(g => g.ButtonHandler.Buttons[9].area.Center.ToVector2()));
            Click(Spot);
            Click(game.Do(g => g.ButtonHandler.Buttons[6].area.Center.ToVector2()));
            Click(Spot + new Vector2(200, 0));
            Save("roundtrip");

            Tap(Escape);
            MenuTo(1); // Clear Level
            Tap(Return);
            // Clearing is finished only once the load flags are down and the animal emitter is
            // gone.
            game.Until(g => !g._Thread_Physics_LoadMapRequest && !g._Thread_Phyiscs_Prossesing_Load && g.EnimeyEmitterPointer == 0);

            Ctrl('l');
            // CleanLevels left only "roundtrip", so Return loads it.
            Tap(Return);
            game.Until(g => !g._Thread_Physics_LoadMapRequest && !g._Thread_Phyiscs_Prossesing_Load && g.EnimeyEmitterPointer == 1);
            Assert.Equal(1, game.Do(g => g.TurretPointer));
            // The range from 199 to 201 allows for rounding while still proving that the saved
            // 200-pixel offset came back.
            Assert.InRange(game.Do(g => g.GameTurrets[0].TurretGunBody.Position.X - g.GameEnimeyEmitters[0].body.Position.X), 199, 201);
        }

        [Fact]
        public void TheLoadListNamesSavedMapsAndDeletesOneOnlyWhenConfirmed()
        {
            EnterEditor();
            CleanLevels();
            Save("first");
            Save("second");
            Ctrl('s'); // "first" again: the overwrite is cancelled, and no later box may overwrite it
            TypeAndEnter("first");
            game.Until(g => g.MessageBoxHander.Is_Showing_Msg);
            Tap('b');

            Ctrl('l');
            // The order of the list is not fixed, so the names are compared sorted, and
            // "first.map" is located by its own index.
            string[] names = game.Do(g => Field<string[]>(g, "filenames"));
            Assert.Equal(new[] { "first.map", "second.map" }, names.OrderBy(n => n));
            // Three Ups bring the cursor back to the first entry before counting Downs.
            for (int i = 0; i < 3; i++)
                Tap(Up);
            for (int i = 0; i < Array.IndexOf(names, "first.map"); i++)
                Tap(Down);
            // After 'y' the file must still exist. Return confirms the delete, and 30 frames let
            // it finish.
            Tap('y');
            Assert.True(File.Exists(Path.Combine(levels, "first.map")));
            Tap(Return);
            game.Frames(30);
            // This also shows that the cancelled overwrite of "first" left no extra file.
            Assert.Equal(new[] { "second.map" }, Directory.GetFiles(levels).Select(Path.GetFileName));

            Ctrl('l');
            Tap('y');
            Assert.True(File.Exists(Path.Combine(levels, "second.map")));
            Tap('b');
            // Neither 'b' at the delete question nor Backspace may remove the map.
            Tap(Backspace);
            Assert.True(File.Exists(Path.Combine(levels, "second.map")));

            // down past the last map and A in the same frame: the last map loads
            Ctrl('l');
            // VirtualGamePads.Set writes -Y·32767, so a stick at (0, -1) gives +32767 on axis 1,
            // which is down.
            game.Do(g => game.Pads.Set(PlayerIndex.One, new Vector2(0, -1), Vector2.Zero, 0, 0, Buttons.A));
            game.Frames(3);
            game.Press(0);
            game.Until(g => !g._Thread_Physics_LoadMapRequest && !g._Thread_Phyiscs_Prossesing_Load);
            Assert.Equal("second.map", game.Do(g => Field<string>(g, "leveleditorcurrentfilename")));
        }

        [Fact]
        public void AMovingPlatformTravelsFromItsStartPointToItsEndPoint()
        {
            EnterEditor();
            Click(game.Do(g => g.ButtonHandler.Buttons[0].area.Center.ToVector2()));
            Click(Spot);
            Click(BareToolbar);
            Click(Spot);
            // A freshly placed platform is static. Once selected, it is the object the V, B and M
            // keys act on.
            Assert.True(game.Do(g => g.GameObjects[0].Selected && g.GameObjects[0].body.IsStatic));
            Tap('v'); // V: the start point is where the platform stands
            game.Do(g => g.gameMouse.pos = Spot + new Vector2(300, -150)); // B: the end point, up and to the right
            Tap('b');
            Tap('m');
            Vector2 start = game.Do(g => g.GameObjects[0]._StartPos), end = game.Do(g => g.GameObjects[0]._EndPos);
            // The platform must reach within 60 pixels of the end point and then come back near
            // the start. 600 is the limit passed to Until.
            game.Until(g => Vector2.Distance(g.GameObjects[0].body.Position, end) < 60, 600);
            game.Until(g => Vector2.Distance(g.GameObjects[0].body.Position, start) < 60, 600);
        }

        [Fact]
        public void TTestPlaysTheLevelAndThePauseMenuReturnsToTheEditor()
        {
            EnterEditor();
            Tap('t');
            game.Until(g => g.GameMode && !g.Game_Parashoot_In); // after the parachute drop
            Tap(Escape);
            Assert.True(game.Do(g => g.InGameMenu));
            Tap(Up);
            Tap(Return); // "Return To Level Editor"
            // Leaving the played level asks for confirmation, and Return accepts it.
            Assert.True(game.Do(g => g.MessageBoxHander.Is_Showing_Msg));
            Tap(Return);
            game.Until(g => !g.GameMode);
            Assert.True(game.Do(g => g.LevelEditorMode && !g.InGameMenu));
        }

        /// <summary>
        /// DPadUp is pressed until option 4 is selected, at most 30 times, so a menu that never
        /// gets there fails at the Until below instead of looping. The Until then waits for the
        /// editor's blank level to finish loading.
        /// </summary>
        void EnterEditor()
        {
            game.Start();
            game.Press(Buttons.A); // Play
            for (int i = 0; i < 30 && game.Do(g => g.Menus.optSelected) != 4; i++)
                game.Press(Buttons.DPadUp);
            game.Press(Buttons.A); // Level Editor
            game.Until(g => g.LevelEditorMode && !g._Thread_Physics_LoadMapRequest && !g._Thread_Phyiscs_Prossesing_Load);
        }

        void CleanLevels()
        {
            // The whole folder is deleted recursively, so tests that count maps see only the ones
            // they saved themselves.
            if (Directory.Exists(levels))
                Directory.Delete(levels, true);
        }

        /// <summary>
        /// The wait ends only when the file exists and both save flags have cleared.
        /// </summary>
        void Save(string name)
        {
            Ctrl('s');
            TypeAndEnter(name);
            game.Until(g => File.Exists(Path.Combine(levels, name + ".map")) && !g._Thread_Physics_SaveMapRequest && !g._Thread_Phyiscs_Prossesing_Save);
        }

        // The Guide's keyboard: erase the offered name, type one into the window, Enter ends.
        void TypeAndEnter(string text)
        {
            Assert.True(game.Do(g => Guide.IsVisible));
            // Forty key-down events for Backspace with a single release erase the name the
            // keyboard offers.
            for (int i = 0; i < 40; i++)
                game.Key(Backspace, true);
            game.Key(Backspace, false);
            // This is a 56-byte SDL_Event. The type goes in the first four bytes and the UTF-8
            // text starts at byte 12, after the timestamp and window id, which stay zero. Text
            // longer than 44 bytes makes CopyTo throw.
            byte[] e = new byte[56];
            BitConverter.GetBytes(0x303).CopyTo(e, 0); // SDL_TEXTINPUT
            Encoding.UTF8.GetBytes(text).CopyTo(e, 12);
            game.Do(g => Push(e));
            Tap(Return);
            Assert.False(game.Do(g => Guide.IsVisible));
        }

        void MenuTo(int option)
        {
            // Six Ups first, so the Downs count from the top option. This holds only if Up stops
            // at the first option.
            for (int i = 0; i < 6; i++)
                Tap(Up);
            for (int i = 0; i < option; i++)
                Tap(Down);
        }

        void Click(Vector2 pos)
        {
            // The mouse position is set directly, and the A press serves as the click.
            game.Do(g => g.gameMouse.pos = pos);
            game.Press(Buttons.A);
        }

        void Ctrl(char key)
        {
            // Ctrl stays down through the whole tap. The two frames after its release let the
            // shortcut take effect before the next step.
            game.Key(LCtrl, true);
            Tap(key);
            game.Key(LCtrl, false);
            game.Frames(2);
        }

        void Tap(int key)
        {
            // Two frames after both the press and the release let the game register each change
            // before the next input.
            game.Key(key, true);
            game.Frames(2);
            game.Key(key, false);
            game.Frames(2);
        }

        static T Field<T>(Game1 g, string name)
        {
            // An unknown name makes GetField return null, so GetValue throws
            // NullReferenceException. A wrong T throws InvalidCastException.
            return (T)typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g);
        }

        static int Push(byte[] e)
        {
            // The SDL handle is found the same way VirtualGamePads finds it. The byte array is
            // passed as a pointer to its first byte, and SDL_PushEvent's result is returned
            // unchanged.
            IntPtr sdl = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null);
            return Marshal.GetDelegateForFunctionPointer<PushEvent>(NativeLibrary.GetExport(sdl, "SDL_PushEvent"))(e);
        }

        delegate int PushEvent(byte[] e);
    }
}
