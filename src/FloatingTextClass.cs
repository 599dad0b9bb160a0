/*
 * Keeps up to 20 short text labels that drift upward in a zigzag for two seconds, then fade and
 * free their slot. AddFloatingText fills a slot and Update ages and moves each live label. Draw
 * paints them relative to the camera with a one-pixel black shadow, through the SpriteBatch given
 * at construction.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ValmeRa
{
    public class FloatingTextClass
    {
        #region Texts
        public class TextStru
        {
            public Vector2 Pos;
            public Vector2 Vel;
            public string Text;
            /// <summary>
            /// Milliseconds since creation; Update removes the label once this passes MaxLiftTime.
            /// </summary>
            public float lifetime;
            public bool moveleft;
            public float TimeSinceChange;
            public TextStru(Vector2 thepos, string intext)
            {
                Pos = thepos;
                Vel = new Vector2(0, -0.6f);
                Text = intext;
                lifetime = 0;
                moveleft = true;
                lifetime = 0;
            }
        }
        #endregion
        #region Globals
        SpriteFont Font;
        SpriteBatch Sb;
        TextStru[] Texts;
        const int MaxTexts = 20;
        const float MaxLiftTime = 2000;
        #endregion
        public FloatingTextClass(SpriteFont thefont, SpriteBatch batch)
        {
            Texts = new TextStru[MaxTexts];
            Font = thefont;
            Sb = batch;
        }
        public void AddFloatingText(string text, Vector2 pos)
        {
            // Takes the first empty slot; when all 20 are in use, the text is dropped.
            for (int x = 0; x < MaxTexts; x++)
            {
                if (Texts[x] == null)
                {
                    Texts[x] = new TextStru(pos, text);
                    break;
                }
            }
        }
        public void Update(ref GameTime time)
        {
            for (int x = 0; x < MaxTexts; x++)
            {
                if (Texts[x] != null)
                {
                    Texts[x].lifetime += (float)time.ElapsedGameTime.TotalMilliseconds;
                    Texts[x].TimeSinceChange += (float)time.ElapsedGameTime.TotalMilliseconds;
                    // Movement is per call, not per millisecond: 0.6 up and 0.4 sideways each
                    // update, with the side flipping once more than 200 ms have built up, so the
                    // label zigzags and its speed follows the update rate.
                    Texts[x].Pos += Texts[x].Vel;
                    if (Texts[x].moveleft == true)
                    {
                        Texts[x].Pos.X -= 0.4f;
                    }
                    else
                    {
                        Texts[x].Pos.X += 0.4f;
                    }
                    if (Texts[x].TimeSinceChange > 200)
                    {
                        Texts[x].moveleft = !Texts[x].moveleft;
                        Texts[x].TimeSinceChange = 0;
                    }
                    if (Texts[x].lifetime > MaxLiftTime)
                    {
                        Texts[x] = null;
                    }
                }
            }
        }
        public void Draw(ref Vector2 cam)
        {
            for (int x = 0; x < MaxTexts; x++)
            {
                if (Texts[x] != null)
                {
                    // For the last 250 ms the alpha is 2000 minus lifetime, so at 1900 ms it is
                    // 100; it stays within 0 to 250 because Update removes labels past 2000.
                    if (Texts[x].lifetime < 1750)
                    {
                        // The black copy one pixel down and right is drawn first so the white text
                        // sits on top as a shadow.
                        Sb.DrawString(Font, Texts[x].Text, Texts[x].Pos - cam + Vector2.One, Color.Black);
                        Sb.DrawString(Font, Texts[x].Text, Texts[x].Pos - cam, Color.White);
                    }
                    else
                    {
                        Sb.DrawString(Font, Texts[x].Text, Texts[x].Pos - cam + Vector2.One, new Color(0, 0, 0, (int)(byte)(MaxLiftTime - Texts[x].lifetime)));
                        Sb.DrawString(Font, Texts[x].Text, Texts[x].Pos - cam, new Color(255, 255, 255, (int)(byte)(MaxLiftTime - Texts[x].lifetime)));
                    }
                }
            }
        }
    }
}
