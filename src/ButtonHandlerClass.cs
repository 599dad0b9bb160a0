/*
 * Runs the editor's tool bar: a 150-pixel strip of ten icon buttons, one chosen tool id in
 * buttonSelect, and a see-through cursor preview of what that tool will place. Each ButtonsClass
 * holds an icon rectangle, the id it selects and a cursel index that is stepped within its own
 * range. Update reads mouse clicks in the strip to clear or change the selection. It steps cursel
 * and Rotation from keys, wheel and gamepad, then passes clicks in the level to the parent game's
 * Add methods. Draw paints the strip, the icons and the preview picked by buttonSelect and cursel.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ValmeRa
{
    public class ButtonHandlerClass
    {
        #region buttons
        /// <summary>
        /// One tool bar button; id is the value written to buttonSelect when it is clicked, and it
        /// need not equal the button's array index.
        /// </summary>
        public class ButtonsClass
        {
            ButtonHandlerClass Parent;
            public int MinIdNum;
            public int MaxIdNum;
            public int id;
            /// <summary>
            /// Index of the current variant for this tool, starting at MinIdNum; LeftItem and
            /// RightItem move it one step and stop at the ends, so with the range 0 to 42 a
            /// RightItem at 42 leaves it at 42.
            /// </summary>
            public int cursel;
            public Rectangle area;
            public Texture2D icon;
            public ButtonsClass(ButtonHandlerClass theparent, Texture2D img, Vector2 pos, int inid, int minval, int maxval)
            {
                Parent = theparent;
                icon = img;
                // The clickable rectangle is exactly the icon's size, placed with its top-left
                // corner at pos.
                area = new Rectangle((int)pos.X, (int)pos.Y, img.Width, img.Height);
                id = inid;
                MinIdNum = minval;
                MaxIdNum = maxval;
                cursel = MinIdNum;
            }
            public void LeftItem()
            {
                if (cursel > MinIdNum)
                {
                    cursel--;
                }
            }
            public void RightItem()
            {
                if (cursel < MaxIdNum)
                {
                    cursel++;
                }
            }
        }
        #endregion

        #region Globals
        /// <summary>
        /// Size of Buttons; Draw and the hit test loop index every slot up to this count, so each
        /// one has to be filled in the constructor.
        /// </summary>
        const int maxbuttons = 10;
        Game1 Parent;
		public Texture2D TaskBar;
        /// <summary>
        /// Preview and placement angle in radians, changed in quarter turns by Update and reset to
        /// 0 whenever a button is clicked; it is not wrapped, so it can grow past a full turn.
        /// </summary>
        public float Rotation;
        Texture2D EnimeyEmittersprite;
        public ButtonsClass[] Buttons = new ButtonsClass[maxbuttons];
        /// <summary>
        /// Id of the chosen tool, or -1 for none; it holds a button's id, not its index, so the
        /// last button yields 10.
        /// </summary>
        public int buttonSelect = -1;
        #endregion

        #region Main
        public ButtonHandlerClass(Game1 theparent)
        {
            Parent = theparent;
            Buttons[0] = new ButtonsClass(this, Parent.Content.Load<Texture2D>(@"imgs\gui\plticon"), new Vector2(150, 80), 0, 0, 42);
            // Buttons at Y -1080 are laid out far above the 150-pixel strip, so they are drawn off
            // screen, while their ids still have cases in Draw and Update.
            Buttons[1] = new ButtonsClass(this, Parent.Content.Load<Texture2D>(@"imgs\gui\gicon"), new Vector2(250, -1080), 1, 0, 0);
            Buttons[2] = new ButtonsClass(this, Parent.Content.Load<Texture2D>(@"imgs\gui\pressureswitch"), new Vector2(350, -1080), 2, 0, 0);
            Buttons[3] = new ButtonsClass(this, Parent.Content.Load<Texture2D>(@"imgs\gui\teleportericon"), new Vector2(450, -1080), 3, 0, 0);
            // The start location button ranges from 1 to 2; Update passes cursel straight to
            // AddStartLoc, and Draw shows the player 1 marker only when it is 1.
            Buttons[4] = new ButtonsClass(this, Parent.Content.Load<Texture2D>(@"imgs\gui\levelstarticon"), new Vector2(550, 80), 4, 1, 2);
            Buttons[5] = new ButtonsClass(this, Parent.Content.Load<Texture2D>(@"imgs\gui\backdrops"), new Vector2(650, 80), 5, 0, 43);
            Buttons[6] = new ButtonsClass(this, Parent.Content.Load<Texture2D>(@"imgs\gui\Turreticon"), new Vector2(750, 80), 6, 0, 0);
            Buttons[7] = new ButtonsClass(this, Parent.Content.Load<Texture2D>(@"imgs\gui\Cp"), new Vector2(850, 80), 7, 0, 0);
            Buttons[8] = new ButtonsClass(this, Parent.Content.Load<Texture2D>(@"imgs\gui\rsicon"), new Vector2(950, -1080), 8, 0, 0);
            // The last slot gets id 10 rather than 9, so choosing it sets buttonSelect to 10;
            // Update keeps that value out of its Buttons lookups by checking it against
            // maxbuttons.
            Buttons[9] = new ButtonsClass(this, Parent.Content.Load<Texture2D>(@"imgs\gui\EnimeyEmittericon"), new Vector2(1050, 80), 10, 0, 0);
            EnimeyEmittersprite = Parent.Content.Load<Texture2D>(@"imgs\enemys\enimyemitter");
            TaskBar = Parent.Content.Load<Texture2D>(@"imgs\gui\textback"); 
        }

        public void Draw(ref SpriteBatch sb, ref GameTime time)
        {
            // The strip is 1280 by 150, the same height that Update tests with Y <= 150 to tell
            // strip clicks from level clicks.
            sb.Draw(TaskBar, new Rectangle(0, 0, 1280, 150), Color.Black); //control panel backdrop
            for (int x = 0; x < maxbuttons; x++)
            {
                sb.Draw(Buttons[x].icon, Buttons[x].area, Color.White);
                // Only tool 0 shows its current texture under its icon, scaled to 30% and placed
                // 80 pixels lower.
                if (buttonSelect == 0 && x == 0)
                {
                    sb.Draw(Parent.TexturePack.Textures[Buttons[x].cursel], new Vector2(Buttons[x].area.X, Buttons[x].area.Y + 80), null, Color.White, 0, Vector2.Zero, .3f, SpriteEffects.None, 0);
                }
            }
            // Previews follow the mouse at about half alpha (128 of 255), and most turn by
            // Rotation about the texture centre; tool 3 draws no preview.
            if (buttonSelect == 0) //player texture cusor
            {
                if (Buttons[buttonSelect].cursel == 10) //if eraser draw differently
                {
                    // For this variant the origin is moved from the texture centre by -46 in X and
                    // +40 in Y.
                    sb.Draw(Parent.TexturePack.Textures[Buttons[buttonSelect].cursel], Parent.gameMouse.pos, null, new Color(255, 255, 255, 128), Rotation, new Vector2(Parent.TexturePack.Textures[Buttons[buttonSelect].cursel].Width / 2 - 46, Parent.TexturePack.Textures[Buttons[buttonSelect].cursel].Height / 2 + 40), 1, SpriteEffects.None, 0);
                }
                else
                {
                    sb.Draw(Parent.TexturePack.Textures[Buttons[buttonSelect].cursel], Parent.gameMouse.pos, null, new Color(255, 255, 255, 128), Rotation, new Vector2(Parent.TexturePack.Textures[Buttons[buttonSelect].cursel].Width / 2, Parent.TexturePack.Textures[Buttons[buttonSelect].cursel].Height / 2), 1, SpriteEffects.None, 0);
                }
            }
            else if (buttonSelect == 1) // gravity field cursor
            {
                // Gravity fields, and regions below, reuse the TaskBar texture and centre it on
                // the mouse by subtracting half its size; the region preview is tinted blue.
                sb.Draw(TaskBar, Parent.gameMouse.pos - new Vector2(TaskBar.Width / 2, TaskBar.Height / 2), new Color(255, 255, 255, 128));
            }
            else if (buttonSelect == 2) //switch cursor
            {
                sb.Draw(Parent.SwitchTexture, Parent.gameMouse.pos, null, new Color(255, 255, 255, 128), Rotation, new Vector2(Parent.SwitchTexture.Width / 2, Parent.SwitchTexture.Height / 2), 1, SpriteEffects.None, 0);
            }
            else if (buttonSelect == 4) //start location cursor
            {
                if (Buttons[buttonSelect].cursel == 1) //see if its cursor 1 or cursor 2
                {
                    sb.Draw(Parent.Player1StartLocTexture, Parent.gameMouse.pos, null, new Color(255, 255, 255, 128), Rotation, new Vector2(Parent.Player1StartLocTexture.Width / 2, Parent.Player1StartLocTexture.Height / 2), 1, SpriteEffects.None, 0);
                }
                else
                {
                    sb.Draw(Parent.Player2StartLocTexture, Parent.gameMouse.pos, null, new Color(255, 255, 255, 128), Rotation, new Vector2(Parent.Player1StartLocTexture.Width / 2, Parent.Player1StartLocTexture.Height / 2), 1, SpriteEffects.None, 0);
                }
            }
            else if (buttonSelect == 5)//backdrops
            {
                // Backdrop previews are fainter (alpha 100) and ignore Rotation.
                sb.Draw(Parent.TexturePack.BackDropTextures[Buttons[buttonSelect].cursel], Parent.gameMouse.pos, null, new Color(255, 255, 255, 100), 0, new Vector2(Parent.TexturePack.BackDropTextures[Buttons[buttonSelect].cursel].Width / 2, Parent.TexturePack.BackDropTextures[Buttons[buttonSelect].cursel].Height / 2), 1, SpriteEffects.None, 0);
            }
            else if (buttonSelect == 6) //turret cusor
            {
                // The turret preview goes through its own animated draw, which needs the GameTime,
                // and is fully opaque.
                Parent.TexturePack.TurretGun.Draw(time, sb, Parent.gameMouse.pos, Color.White, 1, 0f, SpriteEffects.None);
            }
            else if (buttonSelect == 7) //region cusor
            {
                sb.Draw(TaskBar, Parent.gameMouse.pos - new Vector2(TaskBar.Width / 2, TaskBar.Height / 2), new Color(0, 38, 255, 128));
            }
            else if (buttonSelect == 8) //enimey cusor
            {
                sb.Draw(Parent.TexturePack.EnimeyTextures[0], Parent.gameMouse.pos - new Vector2(Parent.TexturePack.EnimeyTextures[0].Width / 2, Parent.TexturePack.EnimeyTextures[0].Height / 2), new Color(0, 38, 255, 128));
            }
            else if (buttonSelect == 10)
            {
                // The emitter sprite is offset by a fixed 20 pixels on each axis and drawn opaque.
                sb.Draw(EnimeyEmittersprite, Parent.gameMouse.pos - new Vector2(20, 20), Color.White);
            }
        }
        public void Update()
        {
            // A new left or right press anywhere in the strip clears the selection first, so
            // clicking an empty part of the strip deselects and no strip click reaches the
            // placement code below; a click on a button is picked up again by the hit test loop.
            if ((Parent.gameMouse.Lbutton == ButtonState.Pressed && Parent.gameMouse.lastLbutton == ButtonState.Released || Parent.gameMouse.Rbutton == ButtonState.Pressed && Parent.gameMouse.lastRbutton == ButtonState.Released) && Parent.gameMouse.pos.Y <= 150)
            {
                buttonSelect = -1;
            }
            // The bound shuts out id 10, whose Buttons index would be out of range; left key or
            // wheel down steps back, right key or wheel up steps forward.
            if (buttonSelect != -1 && buttonSelect < maxbuttons)
            {
                if (Parent.kb.IsKeyDown(Keys.Left) && Parent.lastkb.IsKeyUp(Keys.Left) || Parent.gameMouse.SWheelDown)
                {
                    Buttons[buttonSelect].LeftItem();
                }
                if (Parent.kb.IsKeyDown(Keys.Right) && Parent.lastkb.IsKeyUp(Keys.Right) || Parent.gameMouse.SWheelUp)
                {
                    Buttons[buttonSelect].RightItem();
                }
            }
            // Only the player texture and switch tools rotate, by 90 degrees for each new press of
            // a shoulder button or the up and down keys.
            if (buttonSelect == 0 || buttonSelect == 2) //rotate cursor
            {
                if (Parent.Pad1.Buttons.LeftShoulder == ButtonState.Pressed && Parent.LastPad1.Buttons.LeftShoulder == ButtonState.Released || Parent.kb.IsKeyDown(Keys.Up) && Parent.lastkb.IsKeyUp(Keys.Up))
                {
                    Rotation -= MathHelper.ToRadians(90);
                }
                if (Parent.Pad1.Buttons.RightShoulder == ButtonState.Pressed && Parent.LastPad1.Buttons.RightShoulder == ButtonState.Released || Parent.kb.IsKeyDown(Keys.Down) && Parent.lastkb.IsKeyUp(Keys.Down))
                {
                    Rotation += MathHelper.ToRadians(90);
                }
            }
            for (int x = 0; x < maxbuttons; x++)
            {
                // A new left click inside a button selects its id and zeroes Rotation; copying
                // Lbutton into lastLbutton marks the press as used, so the placement checks below
                // see no new press in this same call and nothing is placed.
                if (Parent.gameMouse.Lbutton == ButtonState.Pressed && Parent.gameMouse.lastLbutton == ButtonState.Released && Buttons[x].area.Contains(new Point((int)Parent.gameMouse.pos.X, (int)Parent.gameMouse.pos.Y)))
                {
                    Rotation = 0;
                    buttonSelect = Buttons[x].id;
                    Parent.gameMouse.lastLbutton = Parent.gameMouse.Lbutton;
                    break;
                }
            }
            // Tool 0 places with a left click and removes with a right click at RealGamePos; each
            // handled press copies its state into the last state so a held button acts only once.
            if (buttonSelect == 0)
            {
                if (Parent.gameMouse.Lbutton == ButtonState.Pressed && Parent.gameMouse.lastLbutton == ButtonState.Released)//adding player texture
                {
                    Parent.AddObject(true, Parent.gameMouse.RealGamePos);
                    Parent.gameMouse.lastLbutton = Parent.gameMouse.Lbutton;
                }
                if (Parent.gameMouse.Rbutton == ButtonState.Pressed && Parent.gameMouse.lastRbutton == ButtonState.Released)//removing player texture
                {
                    Parent.AddObject(false, Parent.gameMouse.RealGamePos);
                    Parent.gameMouse.lastRbutton = Parent.gameMouse.Rbutton;
                }
            }
            else if (Parent.gameMouse.Lbutton == ButtonState.Pressed && Parent.gameMouse.lastLbutton == ButtonState.Released)
            {
                if (buttonSelect == 1) //add gravity field
                {
                    Parent.AddGravityField();
                    Parent.gameMouse.lastLbutton = Parent.gameMouse.Lbutton;
                }
                else if (buttonSelect == 2) //add switch
                {
                    Parent.AddSwitch();
                    Parent.gameMouse.lastLbutton = Parent.gameMouse.Lbutton;
                }
                else if (buttonSelect == 3)
                {
                    Parent.gameMouse.lastLbutton = Parent.gameMouse.Lbutton;
                }
                else if (buttonSelect == 4) //start location
                {
                    // cursel is 1 or 2 here, given Buttons[4]'s range, so the byte cast keeps its
                    // value.
                    Parent.AddStartLoc((byte)Buttons[buttonSelect].cursel);
                    Parent.gameMouse.lastLbutton = Parent.gameMouse.Lbutton;
                }
                else if (buttonSelect == 5)//add backdrops
                {
                    Parent.AddBackdrop();
                    Parent.gameMouse.lastLbutton = Parent.gameMouse.Lbutton;
                }
                else if (buttonSelect == 6)//turret
                {
                    Parent.AddTurret();
                    Parent.gameMouse.lastLbutton = Parent.gameMouse.Lbutton;
                }
                else if (buttonSelect == 7)//add Region
                {
                    Parent.AddRegion();
                    Parent.gameMouse.lastLbutton = Parent.gameMouse.Lbutton;
                }
                else if (buttonSelect == 8) //enimey
                {
                    Parent.gameMouse.lastLbutton = Parent.gameMouse.Lbutton;
                }
                else if (buttonSelect == 10)
                {
                    Parent.AddEnimeyEmitter();
                    Parent.gameMouse.lastLbutton = Parent.gameMouse.Lbutton;
                }
            }
        }
        #endregion
    }
}
