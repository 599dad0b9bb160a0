/*
 * Animates a column of up to five menu buttons and moves the highlighted option held in the owning
 * MenuClass. ChangeMenu only stores new labels; later Update calls slide the buttons right one
 * after another, copy the labels in once the selected button passes X 1400, and slide the column
 * back until each button stops at X 100. Between changes, Update steps Parent.optSelected from
 * keyboard, stick and D-pad presses, wrapping at both ends.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ValmeRa
{
    public struct ButtonStru
    {

        public string Text;
        public Vector2 pos;

        public ButtonStru(Vector2 thepos)
        {
            pos = thepos;
            Text = "";
        }
    }

    public class ButtonHander
    {
        /// <summary>
        /// Five slots each, so MaxNumberOfOptions must not exceed 5.
        /// </summary>
        ButtonStru[] Buttons;
        Vector2[] ButtonVel;

        bool IsChanginMenu = false;

        MenuClass Parent;

        string MenuText = "";

        string temptitle;
        byte tempnumber;

        public byte MaxNumberOfOptions = 4;

        bool ChangeTheMenu = false;
        float ChangeMenuTimer = 0;
        int NextButtonToMove = 0;

        string[] PendingTexts = new string[5];

        bool HaveStartedMenuTransation = false;

        public ButtonHander(MenuClass theparent)
        {
            Buttons = new ButtonStru[5];
            ButtonVel = new Vector2[5];
            Parent = theparent;

            for (byte i = 0; i < 5; i++)
            {
                // Buttons sit at X 100 and Y 200 to 600, 100 pixels apart; X 100 is also where
                // Update stops them.
                Buttons[i] = new ButtonStru(new Vector2(100, 200 + (i * 100)));
            }

        }

        /// <summary>
        /// Stores the labels and count only; the swap happens in Update partway through the slide,
        /// and labels past the count are not copied.
        /// </summary>
        public void ChangeMenu(byte numberofoptions, string t1, string t2, string t3, string t4, string t5 = null)
        {
            MaxNumberOfOptions = numberofoptions;

            PendingTexts[0] = t1;
            PendingTexts[1] = t2;
            PendingTexts[2] = t3;
            PendingTexts[3] = t4;
            PendingTexts[4] = t5;

            ChangeTheMenu = true;
        }

        private void ChangeTheMenuNow()
        {
            for (byte i = 0; i < MaxNumberOfOptions; i++)
            {
                Buttons[i].Text = PendingTexts[i];
            }
        }

        /// <summary>
        /// Applies the labels at once with no slide; a fifth label keeps its old text.
        /// </summary>
        public void SetMenu(byte numberofoptions, string t1, string t2, string t3, string t4)
        {
            MaxNumberOfOptions = numberofoptions;

            Buttons[0].Text = t1;
            Buttons[1].Text = t2;
            Buttons[2].Text = t3;
            Buttons[3].Text = t4;
        }

        public void Update(ref GameTime time, int optselected, KeyboardState kb, KeyboardState lastkb, GamePadState pad1, GamePadState lastpad1)
        {
            if (ChangeTheMenu)
            {
                // A shorter new menu may leave the selection past its end, so it is reset to the
                // first option before it is used as an index.
                if (optselected >= MaxNumberOfOptions)
                {
                    optselected = Parent.optSelected = 0;
                }
                if (HaveStartedMenuTransation == false)
                {
                    ButtonVel[optselected] += new Vector2(40, 0);
                    HaveStartedMenuTransation = true;
                    NextButtonToMove = optselected;
                }

                //this will just add a bit more action and looks cool wooo!
                ChangeMenuTimer += (float)time.ElapsedGameTime.TotalMilliseconds;
                // Every 100 ms the next button, wrapping after the last, gets the same speed; with
                // four options and option 2 selected, the order is 2, 3, 0, 1.
                if (ChangeMenuTimer > 100)
                {
                    NextButtonToMove++;

                    if (NextButtonToMove >= MaxNumberOfOptions)
                    {
                        NextButtonToMove = 0;
                    }

                    ChangeMenuTimer = 0;
                    ButtonVel[NextButtonToMove] = new Vector2(40, 0);
                }

                // Subtracting 1400, a multiple of the 40-pixel step, keeps a moving button on the
                // 100 + 40k grid so it lands exactly on 100: 1420 becomes 20, then 60, then 100.
                if (Buttons[optselected].pos.X > 1400)
                {
                    ChangeTheMenuNow();
                    ChangeTheMenu = false;

                    byte k;

                    for (k = 0; k < MaxNumberOfOptions; k++)
                    {
                        Buttons[k].pos.X -= 1400;
                    }
                }
            }
            else
            {
                // Outside a change, a selected button past X 4400 gets the pending labels again
                // and the whole column is put back at X 100.
                if (Buttons[optselected].pos.X > 4400)
                {
                    ChangeTheMenuNow();
                    ChangeTheMenu = false;

                    byte k;

                    for (k = 0; k < MaxNumberOfOptions; k++)
                    {
                        Buttons[k].pos.X = 100;
                    }
                }

                ChangeMenuTimer = 0;
                HaveStartedMenuTransation = false;

                for (byte k = 0; k < MaxNumberOfOptions; k++)
                {
                    // The exact comparison relies on that 40-pixel grid.
                    if (Buttons[k].pos.X == 100)
                    {
                        ButtonVel[k] = Vector2.Zero;
                    }
                }
                // Up wraps from the first option to the last; each input counts only on the frame
                // it starts.
                if ((kb.IsKeyDown(Keys.Up) & lastkb.IsKeyUp(Keys.Up)) ||
                    (pad1.ThumbSticks.Left.Y > 0.8f & lastpad1.ThumbSticks.Left.Y <= 0.8f) ||
                    (pad1.DPad.Up == ButtonState.Pressed & lastpad1.DPad.Up == ButtonState.Released))
                {
                    //moves menu option up
                    Parent.Parent.Soundsystem.EffectSystem.Ui_Up_Down.Play(Parent.Parent.Soundsystem.EffectSystem.EffectVolume / 10, 0, 0);
                    Parent.optSelected--;
                    if (Parent.optSelected < 0)
                    {
                        Parent.optSelected = MaxNumberOfOptions - 1;
                    }
                }
                // The nested previous-state check below makes the D-pad edge-triggered and also
                // gates the keyboard and stick paths.
                if ((kb.IsKeyDown(Keys.Down) & lastkb.IsKeyUp(Keys.Down) ||
                    (pad1.ThumbSticks.Left.Y < -0.8f & lastpad1.ThumbSticks.Left.Y >= -0.8f) ||
                    (pad1.DPad.Down == ButtonState.Pressed)))
                {
                    //move menu option down
                    if (lastpad1.DPad.Down == ButtonState.Released)
                    {
                        Parent.Parent.Soundsystem.EffectSystem.Ui_Up_Down.Play(Parent.Parent.Soundsystem.EffectSystem.EffectVolume / 10, 0, 0);
                        Parent.optSelected++;
                        if (Parent.optSelected >= MaxNumberOfOptions)
                        {
                            Parent.optSelected = 0;
                        }
                    }
                }
            }

            for (byte i = 0; i < MaxNumberOfOptions; i++)
            {
                Buttons[i].pos += ButtonVel[i];
            }
        }

        public void Draw(ref SpriteBatch sb, int optSelected)
        {
            // A black copy 3 pixels down and right, then white on top, gives a drop shadow.
            sb.DrawString(Parent.Parent.FontPack.DebugFontExtraLarge, MenuText, new Vector2(453, 83), Color.Black);
            sb.DrawString(Parent.Parent.FontPack.DebugFontExtraLarge, MenuText, new Vector2(450, 80), Color.White);

            for (byte i = 0; i < MaxNumberOfOptions; i++)
            {
                // The selected button uses the pressed texture shifted 30 pixels right, with its
                // label moved along with it.
                if (optSelected == i)
                {
                    sb.Draw(Parent.ButtonDown, Buttons[i].pos + new Vector2(30, 0), Color.White);
                    Helpers.DrawText(ref Parent.Parent.TexturePack.MyFont, ref sb, Buttons[i].pos + new Vector2(50, 15), Buttons[i].Text);
                }
                else
                {
                    sb.Draw(Parent.ButtonUp, Buttons[i].pos, Color.White);
                    Helpers.DrawText(ref Parent.Parent.TexturePack.MyFont, ref sb, Buttons[i].pos + new Vector2(20, 15), Buttons[i].Text);
                }
            }
        }
    }
}
