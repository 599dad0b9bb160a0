/*
 * Turns gamepad 1 into an on-screen cursor and scrolls the shared camera when the cursor nears a
 * screen edge. Each update saves last frame's buttons and wheel count, then, with a pad connected,
 * moves the cursor by left stick and D-pad, maps A, B and Y to the three buttons and converts
 * right-stick tilt into wheel steps.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace ValmeRa
{
    public class GameMouse
    {
        public Texture2D cursoricon;
        public Vector2 pos;
        public ButtonState Lbutton;
        public ButtonState Rbutton;
        public ButtonState MButton;

        public ButtonState lastLbutton;
        public ButtonState lastRbutton;
        public ButtonState lastMButton;

        public bool SWheelUp;
        public bool SWheelDown;

        public Vector2 RealGamePos;

        private int SWheelState;
        private int LastSWheelState;

        private MouseState mouse;

        private Game1 Parent;

        private float HeldDownTime = 0;

        private float wheelstate = 0;

        public GameMouse(Game1 theparent)
        {
            Parent = theparent;
            cursoricon = Parent.Content.Load<Texture2D>(@"imgs\gui\mouseicon");
            pos = new Vector2(Parent.ViewPort.Width / 2, Parent.ViewPort.Height / 2);
        }
        public void update(ref CameraClass Cam)
        {
            LastSWheelState = SWheelState;

            lastLbutton = Lbutton;
            lastRbutton = Rbutton;
            lastMButton = MButton;

            if (Parent.Pad1.IsConnected == true)
            {
                // Full stick tilt moves 10 pixels per update and the D-pad 1 pixel for fine aim;
                // stick Y is negated because screen Y grows downward.
                pos += new Vector2(Parent.Pad1.ThumbSticks.Left.X * 10, -Parent.Pad1.ThumbSticks.Left.Y * 10);
                if (Parent.Pad1.DPad.Left == ButtonState.Pressed)
                {
                    pos.X -= 1;
                }
                if (Parent.Pad1.DPad.Right == ButtonState.Pressed)
                {
                    pos.X += 1;
                }
                if (Parent.Pad1.DPad.Up == ButtonState.Pressed)
                {
                    pos.Y -= 1;
                }
                if (Parent.Pad1.DPad.Down == ButtonState.Pressed)
                {
                    pos.Y += 1;
                }

                Lbutton = Parent.Pad1.Buttons.A;
                Rbutton = Parent.Pad1.Buttons.B;
                MButton = Parent.Pad1.Buttons.Y;

                

                // HeldDownTime counts updates, not milliseconds, that the right stick is off
                // center; releasing it resyncs the float accumulator to the whole-step count.
                if (Parent.Pad1.ThumbSticks.Right.Y > 0.1f || Parent.Pad1.ThumbSticks.Right.Y < -0.1f)
                {
                    HeldDownTime++;
                }
                else
                {
                    wheelstate = SWheelState;
                    HeldDownTime = 0;
                }

                // After more than 30 held updates the wheel scrolls continuously: each update adds
                // a fifth of the tilt, so full tilt gives one step every 5 updates. Before that,
                // only a flick past 0.8 from at or below it counts as one step.
                if (HeldDownTime > 30)
                {
                    wheelstate += (Parent.Pad1.ThumbSticks.Right.Y / 5);
                    SWheelState = (int)wheelstate;
                }
                else
                {
                    if (Parent.Pad1.ThumbSticks.Right.Y > 0.8)
                    {
                        if (Parent.LastPad1.ThumbSticks.Right.Y <= 0.8f)
                        {
                            this.SWheelState++;
                        }
                    }

                    if (Parent.Pad1.ThumbSticks.Right.Y < -0.8)
                    {
                        if (Parent.LastPad1.ThumbSticks.Right.Y >= -0.8f)
                        {
                            this.SWheelState--;
                        }
                    }
                }
            }

            this.SWheelUp = false;
            this.SWheelDown = false;

            // Comparing against the count saved at the start of update sets at most one of the two
            // flags per call.
            if (this.SWheelState > LastSWheelState)
            {
                this.SWheelUp = true;
                this.SWheelDown = false;
            }
            else if (this.SWheelState < LastSWheelState)
            {
                this.SWheelDown = true;
                this.SWheelUp = false;
            }
            LastSWheelState = SWheelState;

            RealGamePos = this.pos + Parent.Camera.pos;

            // A copy, so all four edge tests use the position from before any pad nudge.
            Vector2 local_mpos = pos;

            // Within 50 pixels of an edge the camera moves 10 pixels that way, and a pad-driven
            // cursor is pushed back 10 so it rests against the margin; e.g. X 30 becomes 40 while
            // the camera X drops by 10.
            if (local_mpos.X < ((Parent.ViewPort.X + 50)))
            {

                if (Parent.Pad1.IsConnected == true)
                {
                    pos.X += 10;
                }

                Parent.Camera.pos.X -= 10;
            }

            if (local_mpos.X > (Parent.ViewPort.Width - 50))
            {
                if (Parent.Pad1.IsConnected == true)
                {
                    pos.X -= 10;
                }

                Parent.Camera.pos.X += 10;
            }

            if (local_mpos.Y < ((Parent.ViewPort.Y + 50)))
            {
                if (Parent.Pad1.IsConnected == true)
                {
                    pos.Y += 10;
                }

                Parent.Camera.pos.Y -= 10;
            }

            if (local_mpos.Y > (Parent.ViewPort.Height - 50.0))
            {
                if (Parent.Pad1.IsConnected == true) 
                { 
                    pos.Y -= 10; 
                }

                Parent.Camera.pos.Y += 10;
            }

            // The camera is clamped to the parent's limits after scrolling, so edge pushes past a
            // limit leave the camera at that limit.
            if (Parent.Camera.pos.X > Parent.MaxCamX)
            {
                Parent.Camera.pos.X = Parent.MaxCamX;
            }
            if (Parent.Camera.pos.Y > Parent.MaxCamY)
            {
                Parent.Camera.pos.Y = Parent.MaxCamY;
            }

            if (Parent.Camera.pos.X < Parent.MinCamX)
            {
                Parent.Camera.pos.X = Parent.MinCamX;
            }
            if (Parent.Camera.pos.Y < Parent.MinCamY)
            {
                Parent.Camera.pos.Y = Parent.MinCamY;
            }


        }

        public void Draw(ref SpriteBatch sb)
        {
            // Drawn so the icon's center sits on pos.
            sb.Draw(cursoricon, pos - new Vector2(cursoricon.Width / 2, cursoricon.Height / 2), Color.White);
        }
    }
}
