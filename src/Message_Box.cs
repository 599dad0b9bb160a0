/*
 * Shows one modal message box at a time and turns keyboard and gamepad presses into a close or a
 * yes/no answer. NewMsg shows a plain box closed by Enter or A; NewMsgConfirm shows a box that
 * closes with Confirm set on Enter or A, or Cancel set on B. Update must run each frame while
 * Is_Showing_Msg is true, and the caller reads Confirm and Cancel afterwards. Draw renders the
 * same fixed rectangle for both kinds, differing only in background image.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace ValmeRa
{
    public class MessageBoxClass
    {
        /// <summary>
        /// Gates both Update and Draw; callers can watch it to know when the box has closed.
        /// </summary>
        public bool Is_Showing_Msg;

        Rectangle Location;
        Game1 parent;

        Texture2D Icon;
        public Texture2D ConfirmIcon;

        KeyboardState kb, lastkb;
        GamePadState pad, lastpad;

        string Title, Description, Description1, Description2;

        bool ConfirmBox;
        /// <summary>
        /// Set on each new message so the first Update only records input, since lastkb and lastpad
        /// still hold states from the last time a box was shown.
        /// </summary>
        bool firstupdate;

        /// <summary>
        /// Left unchanged after the box closes, because Update does nothing while no box is
        /// showing; only NewMsgConfirm or the next shown box clears them.
        /// </summary>
        public bool Confirm, Cancel;

        /// <summary>
        /// Recomputed each frame: true only when Enter and A were both released on the previous
        /// frame, so a button held from before the box appeared cannot answer it.
        /// </summary>
        bool ReadyForInput;
        /// <summary>
        /// A plain box stays up until Enter and A are both released, so the press that dismisses it
        /// is not seen by the game on the following frames.
        /// </summary>
        bool Waiting_to_close_box;

        public MessageBoxClass(ContentManager Content, Game1 theparent)
        {
            parent = theparent;

            // A 480 by 320 box with its top-left at (400, 200); all text is placed relative to it.
            Location = new Rectangle(400, 200, 480, 320);

            Icon = Content.Load<Texture2D>("imgs\\gui\\continuebox");
            ConfirmIcon = Content.Load<Texture2D>("imgs\\gui\\Confirmbox");

            ConfirmBox = false;
            firstupdate = true;
        }

        /// <summary>
        /// Each overload passes null for unused lines, and Draw skips null lines.
        /// </summary>
        public void NewMsg(string title, string description) { Title = title; Description = description; Description1 = null; Description2 = null; Is_Showing_Msg = true; ConfirmBox = false; firstupdate = true; }
        public void NewMsg(string title, string description, string description1) { Title = title; Description = description; Description1 = description1; Description2 = null; Is_Showing_Msg = true; ConfirmBox = false; firstupdate = true; }
        public void NewMsg(string title, string description, string description1, string description2) { Title = title; Description = description; Description1 = description1; Description2 = description2; Is_Showing_Msg = true; ConfirmBox = false; firstupdate = true; }
        public void NewMsgConfirm(string title, string description) { Title = title; Description = description; Description1 = null; Description2 = null; Is_Showing_Msg = true; ConfirmBox = true; firstupdate = true; Confirm = false; Cancel = false; }
        public void NewMsgConfirm(string title, string description, string description1) { Title = title; Description = description; Description1 = description1; Description2 = null; Is_Showing_Msg = true; ConfirmBox = true; firstupdate = true; Confirm = false; Cancel = false; }
        public void NewMsgConfirm(string title, string description, string description1, string description2) { Title = title; Description = description; Description1 = description1; Description2 = description2; Is_Showing_Msg = true; ConfirmBox = true; firstupdate = true; Confirm = false; Cancel = false; }

        public void Update(PlayerIndex Contorler)
        {

            if (Is_Showing_Msg)
            {
                ReadyForInput = false;
                Cancel = false;
                Confirm = false;

                kb = Keyboard.GetState();
                pad = GamePad.GetState(Contorler);

                if (!firstupdate)
                {
                    // Should we check for a press to close the msgbox?
                    if (Waiting_to_close_box)
                    {
                        // Wait for release
                        if (kb.IsKeyUp(Keys.Enter))
                            if (pad.Buttons.A == ButtonState.Released)
                            {
                                Waiting_to_close_box = false;
                                Is_Showing_Msg = false;
                            }
                    }
                    else
                    {
                        // Lets check for a press and release first
                        if (lastkb.IsKeyUp(Keys.Enter))
                            if (lastpad.Buttons.A == ButtonState.Released)
                            {
                                ReadyForInput = true;
                            }

                        if (ReadyForInput)
                        {
                            // Normal Box
                            if (!ConfirmBox)
                            {
                                // A press counts only on the frame the key or button goes from up
                                // to down.
                                if ((kb.IsKeyDown(Keys.Enter) & lastkb.IsKeyUp(Keys.Enter)) || (pad.Buttons.A == ButtonState.Pressed && lastpad.Buttons.A == ButtonState.Released))
                                {
                                    ReadyForInput = false;
                                    Waiting_to_close_box = true;
                                }
                            }

                            // Confirm Box
                            else
                            {
                                // Check for Confirm key press
                                if ((kb.IsKeyDown(Keys.Enter) & lastkb.IsKeyUp(Keys.Enter)) || (pad.Buttons.A == ButtonState.Pressed && lastpad.Buttons.A == ButtonState.Released))
                                {
                                    // A confirm box closes at once on the press, without the
                                    // release wait used by plain boxes.
                                    Confirm = true;
                                    Is_Showing_Msg = false;
                                    ReadyForInput = false;
                                }

                                // Check for cancel key press
                                if ((kb.IsKeyDown(Keys.B) & lastkb.IsKeyUp(Keys.B)) || (pad.Buttons.B == ButtonState.Pressed && lastpad.Buttons.B == ButtonState.Released))
                                {
                                    // Cancel is checked after confirm, so pressing both on the
                                    // same frame leaves Confirm and Cancel both true.
                                    Cancel = true;
                                    Is_Showing_Msg = false;
                                }

                            }
                        }
                    }
                }
                else
                {
                    firstupdate = false;
                }

                // Stored every frame the box is showing, including the first, so the next frame
                // can detect presses and releases.
                lastkb = kb;
                lastpad = pad;
            }
        }

        public void Draw(ref SpriteBatch sb, SpriteFont font, SpriteFont font2)
        {
            if (Is_Showing_Msg)
            {
                if (!ConfirmBox)
                {
                    sb.Draw(Icon, Location, Color.White);
                    // The title is drawn at full scale 20 units in; description lines use scale
                    // 0.6 and sit 100, 140 and 180 units below the top.
                    Helpers.DrawText(ref parent.TexturePack.MyFont, ref sb, new Vector2(Location.X + 20, Location.Y + 20), Title);
                    if (Description != null)
                        Helpers.DrawText(ref parent.TexturePack.MyFont, ref sb, new Vector2(Location.X + 20, Location.Y + 100), Description, 0.6f);
                    if (Description1 != null)
                        Helpers.DrawText(ref parent.TexturePack.MyFont, ref sb, new Vector2(Location.X + 20, Location.Y + 140), Description1, 0.6f);
                    if (Description2 != null)
                        Helpers.DrawText(ref parent.TexturePack.MyFont, ref sb, new Vector2(Location.X + 20, Location.Y + 180), Description2, 0.6f);
                }
                else
                {
                    sb.Draw(ConfirmIcon, Location, Color.White);
                    Helpers.DrawText(ref parent.TexturePack.MyFont, ref sb, new Vector2(Location.X + 20, Location.Y + 20), Title);
                    if (Description != null)
                        Helpers.DrawText(ref parent.TexturePack.MyFont, ref sb, new Vector2(Location.X + 20, Location.Y + 100), Description, 0.6f);
                    if (Description1 != null)
                        Helpers.DrawText(ref parent.TexturePack.MyFont, ref sb, new Vector2(Location.X + 20, Location.Y + 140), Description1, 0.6f);
                    if (Description2 != null)
                        Helpers.DrawText(ref parent.TexturePack.MyFont, ref sb, new Vector2(Location.X + 20, Location.Y + 180), Description2, 0.6f);
                }
            }
        }
    }
}
