using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using GamePads;
using Microsoft.Xna.Framework;
using ValmeRa;
using Xunit;

namespace ValmeRa.Tests
{
    /// <summary>
    /// One Game1 started as Program.Main starts it, running on its own thread; tests hand it work between frames.
    /// The controller stand-in is created (attaching the four controllers) but not added as a component,
    /// so the keys do not overwrite what a test sets on a controller.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        public Game1 Game;
        internal VirtualGamePads Pads;
        /// <summary>
        /// The process id keeps concurrent test runs from sharing one storage folder, which Dispose
        /// deletes.
        /// </summary>
        public readonly string Storage = Path.Combine(Path.GetTempPath(), "valmera-tests-" + Environment.ProcessId);
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        readonly Thread thread;

        public GameFixture()
        {
            // Set before Game1 is constructed on the game thread.
            Environment.SetEnvironmentVariable("VALMERA_STORAGE", Storage);
            var ready = new ManualResetEventSlim();
            // Game1 is created and run on this thread only; every later access goes through the
            // work queue.
            thread = new Thread(() =>
            {
                Game = new Game1();
                Pads = new VirtualGamePads(Game);
                Game.Components.Add(new Driver(Game, work, ready));
                Game.Run();
            });
            thread.Start();
            // Released by the first Driver.Update; after two minutes it returns anyway and the
            // first Do then fails on its own timeout.
            ready.Wait(TimeSpan.FromMinutes(2));
        }

        /// <summary>Runs f on the game thread after the next frame's Update and returns its result.</summary>
        public T Do<T>(Func<Game1, T> f)
        {
            T result = default(T);
            Exception error = null;
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                // Caught here so a failing test never throws out of the game's Update; rethrown
                // below on the test thread, wrapped.
                try { result = f(Game); }
                catch (Exception e) { error = e; }
                done.Set();
            });
            // Each call waits at most 60 s for a frame to pick up the work.
            Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "the game stopped running frames");
            if (error != null)
                throw new Exception("on the game thread", error);
            return result;
        }

        public void Do(Action<Game1> a)
        {
            Do<bool>(g => { a(g); return true; });
        }

        /// <summary>Lets n frames run.</summary>
        public void Frames(int n)
        {
            for (int i = 0; i < n; i++)
                Do(g => { });
        }

        /// <summary>Runs frames until the condition holds, or fails after max frames.</summary>
        public void Until(Func<Game1, bool> condition, int max = 1200)
        {
            for (int i = 0; i < max; i++)
                if (Do(condition))
                    return;
            // Reached only when the condition stayed false for all max frames.
            Assert.Fail("the game did not reach the expected state");
        }

        /// <summary>Back to the title screen in the trial, the way the game's own sign-out does it.</summary>
        public void Reset()
        {
            Do(g =>
            {
                // Trial mode is set before sign-out so the title screen comes back as in the
                // trial.
                Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode = true;
                g.OnSignOut();
                // What earlier tests leave set and sign-out does not clear.
                g.SurviverMode = false;
                g.LevelCompleate = false;
                g.Difficulty = 1;
                g.AirliftCountDownTimer = 1000f;
                g.InGameMenu = false;
                g.MessageBoxHander.Is_Showing_Msg = false;
            });
            // Two frames so Update runs on the reset state before the test continues.
            Frames(2);
        }

        /// <summary>From the title screen to the main menu with Start; paid makes the game bought first (the test's own call).</summary>
        public void Start(bool paid = false)
        {
            Reset();
            if (paid)
            {
                Do(g => Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode = false);
                Frames(2);
            }
            Press(Microsoft.Xna.Framework.Input.Buttons.Start);
            // Also waits for a chosen device and no pending load, so the next press is not lost.
            Until(g => g.Menus.CurrentMenu == "mainmenu" && g.DeviceHander.GotDevice == 2 && !g.loadreq);
        }

        /// <summary>Holds buttons on controller One for a few frames, then lets go.</summary>
        public void Press(Microsoft.Xna.Framework.Input.Buttons buttons, PlayerIndex index = PlayerIndex.One)
        {
            // Pads is not a game component, so this state stays until the next Set clears it.
            Do(g => Pads.Set(index, Vector2.Zero, Vector2.Zero, 0, 0, buttons));
            Frames(3);
            Do(g => Pads.Set(index, Vector2.Zero, Vector2.Zero, 0, 0, 0));
            Frames(3);
        }

        /// <summary>Sends a key press or release through SDL, as the window would get it.</summary>
        public void Key(int sdlKeycode, bool down)
        {
            // Handle of the SDL library the framework loaded, read from its internal Sdl type.
            IntPtr sdl = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null);
            var push = Marshal.GetDelegateForFunctionPointer<PushEvent>(NativeLibrary.GetExport(sdl, "SDL_PushEvent"));
            // 56-byte SDL event buffer: event type in bytes 0–3, pressed state at byte 12, keycode
            // from byte 20.
            byte[] e = new byte[56];
            BitConverter.GetBytes(down ? 0x300 : 0x301).CopyTo(e, 0);
            e[12] = (byte)(down ? 1 : 0);
            BitConverter.GetBytes(sdlKeycode).CopyTo(e, 20);
            // Pushed between frames, so the next frame's event poll sees it.
            Do(g => push(e));
        }

        /// <summary>
        /// The byte array is marshalled as a pointer to its first element.
        /// </summary>
        delegate int PushEvent(byte[] e);

        public void Dispose()
        {
            // Exit is queued so it runs on the game thread; the join is bounded so a hung game
            // cannot block disposal.
            work.Add(() => Game.Exit());
            thread.Join(TimeSpan.FromSeconds(30));
            if (Directory.Exists(Storage))
                Directory.Delete(Storage, true);
        }

        class Driver : GameComponent
        {
            readonly BlockingCollection<Action> work;
            readonly ManualResetEventSlim ready;

            public Driver(Game game, BlockingCollection<Action> work, ManualResetEventSlim ready) : base(game)
            {
                this.work = work;
                this.ready = ready;
            }

            public override void Update(GameTime gameTime)
            {
                ready.Set();
                Action a;
                // At most one action per frame, so Frames(n) really spans n Updates.
                if (work.TryTake(out a))
                    a();
            }
        }
    }

    /// <summary>
    /// One collection: every test class shares the single game, and their tests never run in
    /// parallel.
    /// </summary>
    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
