// Stand-in for XNA 3.1 GamerServices (Microsoft.Xna.Framework.GamerServices): one local gamer signed in at
// PlayerIndex.One under the OS user name, a Guide that is always in trial mode and buys nothing, a keyboard
// input dialog typed into the game window, and a storage device selector giving the folder device of Storage.
using System;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerPrivileges
    {
        /// <summary>
        /// Always true in this stub, unlike XNA, where the value follows the signed-in profile's
        /// privileges.
        /// </summary>
        public bool AllowPurchaseContent { get { return true; } }
    }

    public abstract class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers { get { return signedInGamers; } }

        public string Gamertag { get; protected set; }

        public override string ToString()
        {
            return Gamertag;
        }
    }

    public class SignedInGamer : Gamer
    {
        readonly GamerPrivileges privileges = new GamerPrivileges();

        internal SignedInGamer(string gamertag)
        {
            Gamertag = gamertag;
        }

        /// <summary>
        /// Always true here, whereas XNA reports whether the gamer is actually signed in to Xbox
        /// LIVE.
        /// </summary>
        public bool IsSignedInToLive { get { return true; } }

        public GamerPrivileges Privileges { get { return privileges; } }
    }

    public class SignedInGamerCollection
    {
        readonly SignedInGamer playerOne = new SignedInGamer(Environment.UserName);

        public int Count { get { return 1; } }

        public SignedInGamer this[PlayerIndex index] { get { return index == PlayerIndex.One ? playerOne : null; } }

        public SignedInGamer this[int index] { get { return index == 0 ? playerOne : null; } }
    }

    public static class Guide
    {
        static GameWindow window;
        static string windowTitle;
        static string keyboardTitle;
        static GuideResult keyboardInput;
        static Keys closingKey;

        // Unpaid: only the test assembly may change it.
        public static bool IsTrialMode { get; internal set; } = true;

        public static bool IsVisible { get { return keyboardInput != null; } }

        /// <summary>
        /// Does nothing in this stub; XNA shows the sign-in panes.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
        }

        /// <summary>
        /// Does nothing in this stub; XNA opens the marketplace.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        /// <summary>
        /// The player and description arguments are ignored, and a call while a dialog is open
        /// replaces it instead of throwing GuideAlreadyVisibleException as XNA does.
        /// </summary>
        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            keyboardInput = new GuideResult(callback, state);
            keyboardInput.Text = defaultText ?? "";
            keyboardTitle = title;
            if (window != null)
                windowTitle = window.Title;
            ShowText();
            return keyboardInput;
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return ((GuideResult)result).Text;
        }

        /// <summary>
        /// Shows no selector: the callback runs before this returns, though CompletedSynchronously
        /// still reports false.
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            GuideResult result = new GuideResult(callback, state);
            result.Device = new StorageDevice();
            result.Complete();
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((GuideResult)result).Device;
        }

        internal static void HookWindow(GameWindow gameWindow)
        {
            window = gameWindow;
            window.TextInput += OnTextInput;
        }

        internal static void OnTextInput(object sender, TextInputEventArgs e)
        {
            GuideResult result = keyboardInput;
            if (result == null)
                return;
            if (e.Key == Keys.Enter || e.Key == Keys.Escape)
            {
                // Ends when the key is let go (see GamerServicesComponent.Update), so the game never sees it pressed.
                closingKey = e.Key;
                return;
            }
            if (e.Key == Keys.Back)
            {
                if (result.Text.Length > 0)
                    result.Text = result.Text.Substring(0, result.Text.Length - 1);
            }
            else if (!char.IsControl(e.Character))
            {
                result.Text += e.Character;
            }
            ShowText();
        }

        internal static void EndOnRelease()
        {
            GuideResult result = keyboardInput;
            if (result == null || closingKey == Keys.None || Keyboard.GetState().IsKeyDown(closingKey))
                return;
            if (closingKey == Keys.Escape)
                result.Text = null;
            closingKey = Keys.None;
            keyboardInput = null;
            if (window != null)
                window.Title = windowTitle;
            result.Complete();
        }

        static void ShowText()
        {
            if (window != null)
                window.Title = keyboardTitle + ": " + keyboardInput.Text + "_";
        }
    }

    class GuideResult : IAsyncResult
    {
        readonly AsyncCallback callback;
        readonly ManualResetEvent done = new ManualResetEvent(false);

        public string Text;
        public StorageDevice Device;

        public GuideResult(AsyncCallback callback, object state)
        {
            this.callback = callback;
            AsyncState = state;
        }

        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get { return done; } }
        public bool CompletedSynchronously { get { return false; } }
        public bool IsCompleted { get; private set; }

        public void Complete()
        {
            IsCompleted = true;
            done.Set();
            if (callback != null)
                callback(this);
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
            Guide.HookWindow(game.Window);
        }

        public override void Update(GameTime gameTime)
        {
            Guide.EndOnRelease();
        }
    }
}
