// Stand-in for Xbox 360 controllers (a device): four SDL virtual game controllers, PlayerIndex One to Four,
// attached in the SDL library MonoGame loaded, so that MonoGame's GamePad reads them as connected pads.
// Each frame the controller chosen with F1-F4 follows a block of keys the game itself never reads:
// numeric keypad (sticks, buttons, shoulders, triggers), PageUp/PageDown/Home/End (right stick), F5-F8 (D-pad).
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace GamePads
{
    public unsafe class VirtualGamePads : GameComponent
    {
        // The buttons of an SDL virtual game controller, in SDL_GameControllerButton order.
        static readonly Buttons[] ButtonOrder = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton,
            Buttons.Start, Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };

        static readonly Keys[] ButtonKeys = { Keys.NumPad0, Keys.Decimal, Keys.NumPad1, Keys.NumPad3, Keys.Subtract, Keys.None,
            Keys.Add, Keys.None, Keys.None, Keys.NumPad7, Keys.NumPad9,
            Keys.F5, Keys.F6, Keys.F7, Keys.F8 };

        delegate* unmanaged<IntPtr, int, short, int> setAxis;
        delegate* unmanaged<IntPtr, int, byte, int> setButton;
        delegate* unmanaged<void> update;

        IntPtr[] pads = new IntPtr[4];
        PlayerIndex driven = PlayerIndex.One;

        public VirtualGamePads(Game game) : base(game)
        {
            // MonoGame keeps the handle of the SDL library it loaded in its internal class Sdl.
            IntPtr sdl = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null);
            var attachVirtual = (delegate* unmanaged<int, int, int, int, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickAttachVirtual");
            var open = (delegate* unmanaged<int, IntPtr>)NativeLibrary.GetExport(sdl, "SDL_JoystickOpen");
            setAxis = (delegate* unmanaged<IntPtr, int, short, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickSetVirtualAxis");
            setButton = (delegate* unmanaged<IntPtr, int, byte, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickSetVirtualButton");
            update = (delegate* unmanaged<void>)NativeLibrary.GetExport(sdl, "SDL_JoystickUpdate");
            for (int i = 0; i < 4; i++)
                pads[i] = open(attachVirtual(1, 6, ButtonOrder.Length, 0)); // 1 = SDL_JOYSTICK_TYPE_GAMECONTROLLER
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState kb = Keyboard.GetState();
            for (int i = 0; i < 4; i++)
                if (kb.IsKeyDown(Keys.F1 + i) && driven != (PlayerIndex)i)
                {
                    Set(driven, Vector2.Zero, Vector2.Zero, 0, 0, 0);
                    driven = (PlayerIndex)i;
                }
            Buttons buttons = 0;
            for (int i = 0; i < ButtonOrder.Length; i++)
                if (ButtonKeys[i] != Keys.None && kb.IsKeyDown(ButtonKeys[i]))
                    buttons |= ButtonOrder[i];
            Set(driven,
                new Vector2(Axis(kb, Keys.NumPad4, Keys.NumPad6), Axis(kb, Keys.NumPad2, Keys.NumPad8)),
                new Vector2(Axis(kb, Keys.Home, Keys.End), Axis(kb, Keys.PageDown, Keys.PageUp)),
                kb.IsKeyDown(Keys.Divide) ? 1 : 0, kb.IsKeyDown(Keys.Multiply) ? 1 : 0, buttons);
        }

        static float Axis(KeyboardState kb, Keys minus, Keys plus)
        {
            return (kb.IsKeyDown(plus) ? 1 : 0) - (kb.IsKeyDown(minus) ? 1 : 0);
        }

        // Sets one controller's sticks (-1..1, Y up), triggers (0..1) and buttons (D-pad included).
        internal void Set(PlayerIndex index, Vector2 leftStick, Vector2 rightStick, float leftTrigger, float rightTrigger, Buttons buttons)
        {
            IntPtr pad = pads[(int)index];
            setAxis(pad, 0, (short)(leftStick.X * 32767));
            setAxis(pad, 1, (short)(-leftStick.Y * 32767));
            setAxis(pad, 2, (short)(rightStick.X * 32767));
            setAxis(pad, 3, (short)(-rightStick.Y * 32767));
            setAxis(pad, 4, (short)(leftTrigger * 65535 - 32768));
            setAxis(pad, 5, (short)(rightTrigger * 65535 - 32768));
            for (int i = 0; i < ButtonOrder.Length; i++)
                setButton(pad, i, (byte)((buttons & ButtonOrder[i]) != 0 ? 1 : 0));
            update();
        }
    }
}
