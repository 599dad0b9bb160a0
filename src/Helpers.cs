/*
 * Static helpers for XNA screens: digit and text drawing from sprite-sheet textures, time and bool
 * formatting, a frames-per-second counter, and full-screen fade and flash overlays. DrawText reads
 * the glyph table that buildtext fills, so buildtext must run before any DrawText call. Fade and
 * flash keep their state in static fields. FadeToColor, FadeFromColor and TriggerFlash only set
 * that state, and each DrawFade or DrawFlash call advances it and draws FadeText stretched over a
 * fixed 1280 by 800 rectangle, so FadeText has to be set before those calls. The spacing and FPS
 * fields are shared by every caller.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ValmeRa
{
    /// <summary>
    /// Loads three sizes of one font from the content pipeline when constructed. ContentManager
    /// caches loaded assets by name, so instances built from the same manager share the same
    /// SpriteFont objects.
    /// </summary>
    public class FontClass
    {
        public SpriteFont DebugFont;
        public SpriteFont DebugFontLarge;
        public SpriteFont DebugFontExtraLarge;
        public FontClass(ContentManager Content)
        {
            DebugFont = Content.Load<SpriteFont>(@"fonts\kootenay");
            DebugFontLarge = Content.Load<SpriteFont>(@"fonts\kootenaylarge");
            DebugFontExtraLarge = Content.Load<SpriteFont>(@"fonts\kootenayextralarge");
        }
    }
    public class Helpers
    {
        /// <summary>
        /// One table entry: _in is the character looked up, and _out is the row of that character's
        /// glyph in the text texture.
        /// </summary>
        public struct CharToGlyph
        {
            public byte _out;
            public char _in;
        }
        /// <summary>
        /// Running x offset of the digit being drawn. Both DrawNumbers overloads share it, and each
        /// call resets it at the start.
        /// </summary>
        static byte spacing = 0;
        /// <summary>
        /// Null until buildtext runs, so DrawText throws NullReferenceException before that.
        /// </summary>
        static CharToGlyph[] Glyphs;
        public static void buildtext()
        {
            // Table order is the order of glyph rows in the text texture: lower case, then upper
            // case, then punctuation. Row n starts at y = n * 58 + 10 in DrawText.
            Glyphs = new CharToGlyph[57];
            Glyphs[00]._in = 'a';
            Glyphs[01]._in = 'b';
            Glyphs[02]._in = 'c';
            Glyphs[03]._in = 'd';
            Glyphs[04]._in = 'e';
            Glyphs[05]._in = 'f';
            Glyphs[06]._in = 'g';
            Glyphs[07]._in = 'h';
            Glyphs[08]._in = 'i';
            Glyphs[09]._in = 'j';
            Glyphs[10]._in = 'k';
            Glyphs[11]._in = 'l';
            Glyphs[12]._in = 'm';
            Glyphs[13]._in = 'n';
            Glyphs[14]._in = 'o';
            Glyphs[15]._in = 'p';
            Glyphs[16]._in = 'q';
            Glyphs[17]._in = 'r';
            Glyphs[18]._in = 's';
            Glyphs[19]._in = 't';
            Glyphs[20]._in = 'u';
            Glyphs[21]._in = 'v';
            Glyphs[22]._in = 'w';
            Glyphs[23]._in = 'x';
            Glyphs[24]._in = 'y';
            Glyphs[25]._in = 'z';
            Glyphs[26]._in = 'A';
            Glyphs[27]._in = 'B';
            Glyphs[28]._in = 'C';
            Glyphs[29]._in = 'D';
            Glyphs[30]._in = 'E';
            Glyphs[31]._in = 'F';
            Glyphs[32]._in = 'G';
            Glyphs[33]._in = 'H';
            Glyphs[34]._in = 'I';
            Glyphs[35]._in = 'J';
            Glyphs[36]._in = 'K';
            Glyphs[37]._in = 'L';
            Glyphs[38]._in = 'M';
            Glyphs[39]._in = 'N';
            Glyphs[40]._in = 'O';
            Glyphs[41]._in = 'P';
            Glyphs[42]._in = 'Q';
            Glyphs[43]._in = 'R';
            Glyphs[44]._in = 'S';
            Glyphs[45]._in = 'T';
            Glyphs[46]._in = 'U';
            Glyphs[47]._in = 'V';
            Glyphs[48]._in = 'W';
            Glyphs[49]._in = 'X';
	        Glyphs[50]._in = 'Y';
            Glyphs[51]._in = 'Z';
            Glyphs[52]._in = ',';
	        Glyphs[53]._in = '.';
	        Glyphs[54]._in = ':';
	        Glyphs[55]._in = '\"';
	        Glyphs[56]._in = '\"';
            // Each entry's _out is its own index, so a lookup in DrawText yields the character's
            // position in this table. A byte holds all 57 entries and leaves 255 free as the
            // not-found mark.
            for (byte i = 0; i < Glyphs.Length; i++)
            {
                Glyphs[i]._out = i;
            }
        }
        /// <summary>
        /// Draws a non-negative integer one digit at a time, using the digit itself as the frame
        /// index of tex, so frames 0 to 9 are the digit images. Frames are drawn at scale 0.8 while
        /// the advance stays unscaled.
        /// </summary>
        public static void DrawNumbers(ref AnimatedTexture2D tex, ref SpriteBatch sb, Vector2 pos, int number)
        {
            // Clamping keeps a minus sign out of the per-character parse below, where
            // Convert.ToByte("-") would throw FormatException.
            if (number < 0)
            {
                number = 0;
            }
            string num = number.ToString();
            byte[] digits = new byte[num.Length];
            for (byte i = 0; i < num.Length; i++)
            {
                // Each one-character substring is a decimal digit, parsed to a value from 0 to 9.
                digits[i] = Convert.ToByte(num.Substring(i, 1));
            }
            spacing = 0;
            for (byte i = 0; i < num.Length; i++)
            {
                tex.DrawFrame(digits[i], ref sb, pos + new Vector2(spacing, 0), Color.White, 0.8f);
                // Digit 1 advances 20 pixels and every other digit 30. For example, 105 puts its
                // digits at x offsets 0, 20 and 50 from pos.
                if (digits[i] == 1)
                {
                    spacing += 20;
                }
                else
                {
                    spacing += 30;
                }
            }
        }
        /// <summary>
        /// Same as the overload above, but scale applies to both the drawn frames and the offsets,
        /// so 105 at scale 0.5 puts its digits at 0, 10 and 25.
        /// </summary>
        public static void DrawNumbers(ref AnimatedTexture2D tex, ref SpriteBatch sb, Vector2 pos, int number, float scale)
        {
            if (number < 0)
            {
                number = 0;
            }
            string num = number.ToString();
            byte[] digits = new byte[num.Length];
            for (byte i = 0; i < num.Length; i++)
            {
                digits[i] = Convert.ToByte(num.Substring(i, 1));
            }
            spacing = 0;
            for (byte i = 0; i < num.Length; i++)
            {
                tex.DrawFrame(digits[i], ref sb, pos + new Vector2(spacing * scale, 0), Color.White, scale);
                if (digits[i] == 1)
                {
                    spacing += 20;
                }
                else
                {
                    spacing += 30;
                }
            }
        }
        /// <summary>
        /// Draws text from a texture that holds one glyph per 58-pixel band, in the order of the
        /// Glyphs table.
        /// </summary>
        public static void DrawText(ref Texture2D tex, ref SpriteBatch sb, Vector2 pos, string text)
        {
            int lenght = 0;
            byte[] indexes = new byte[text.Length];
            // Linear search for each character, where the first matching table entry wins. A
            // character not in the table, such as a space or a digit, gets 255.
            for (int j = 0; j < text.Length; j++)
            {
                for (byte i = 0; i < Glyphs.Length; i++)
                {
                    if (Glyphs[i]._in == text[j])
                    {
                        indexes[j] = Glyphs[i]._out;
                        break;
                    }
                    else if (i == Glyphs.Length - 1)
                    {
                        indexes[j] = 255;
                    }
                }
            }
            for (byte i = 0; i < indexes.Length; i++)
            {
                // An index of 255 draws nothing but still advances 20 pixels, which is how spaces
                // come out.
                if (indexes[i] != 255)
                {
                    // The source rectangle spans the full texture width and is 58 pixels tall at y
                    // = index * 58 + 10. For example, 'c' (index 2) is read from y = 126.
                    sb.Draw(tex, pos + new Vector2(lenght, 0), new Rectangle(0, indexes[i] * 58 + 10, tex.Width, 58), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                }
                // The glyphs t, i, r, j, l and J and unmapped characters advance 20. The glyphs m,
                // W, w, U, H, M, O and Q advance 45, and P advances 35. Entries from index 49 on
                // (X, Y, Z and the punctuation) advance 42, and all other glyphs advance 30.
                if (indexes[i] == 19 || indexes[i] == 8 || indexes[i] == 17 || indexes[i] == 9 || indexes[i] == 11 || indexes[i] == 35 || indexes[i] == 255)
                {
                    lenght += 20;
                }
                else if (indexes[i] == 12 || indexes[i] == 48 || indexes[i] == 22 || indexes[i] == 46 || indexes[i] == 33 || indexes[i] == 38 || indexes[i] == 40 || indexes[i] == 41 || indexes[i] == 42)
                {
                    if (indexes[i] == 41 || indexes[i] == 50)
                    {
                        lenght += 35;
                    }
                    else
                    {
                        lenght += 45;
                    }
                }
                else if (indexes[i] >= 48)
                {
                    lenght += 42;
                }
                else
                {
                    lenght += 30;
                }
            }
        } 
        /// <summary>
        /// Scaled form of DrawText: glyphs are drawn at scale and the x offset is multiplied by
        /// scale. Advances differ from the unscaled overload from index 48 on, because every such
        /// entry takes the second branch: Y (50) advances 35, and X, Z and the punctuation advance
        /// 45.
        /// </summary>
        public static void DrawText(ref Texture2D tex, ref SpriteBatch sb, Vector2 pos, string text, float scale)
        {
            int lenght = 0;
            byte[] indexes = new byte[text.Length];
            for (int j = 0; j < text.Length; j++)
            {
                for (byte i = 0; i < Glyphs.Length; i++)
                {
                    if (Glyphs[i]._in == text[j])
                    {
                        indexes[j] = Glyphs[i]._out;
                        break;
                    }
                    else if (i == Glyphs.Length - 1)
                    {
                        indexes[j] = 255;
                        break;
                    }
                }
            }
            for (byte i = 0; i < indexes.Length; i++)
            {
                if (indexes[i] != 255)
                {
                    sb.Draw(tex, pos + new Vector2(lenght * scale, 0), new Rectangle(0, indexes[i] * 58 + 10, tex.Width, 58), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
                }
                if (indexes[i] == 19 || indexes[i] == 8 || indexes[i] == 17 || indexes[i] == 9 || indexes[i] == 11 || indexes[i] == 35 || indexes[i] == 255)
                {
                    lenght += 20;
                }
                else if (indexes[i] == 12 || indexes[i] >= 48 || indexes[i] == 22 || indexes[i] == 46 || indexes[i] == 33 || indexes[i] == 38 || indexes[i] == 40 || indexes[i] == 41 || indexes[i] == 42)
                {
                    if (indexes[i] == 41 || indexes[i] == 50)
                    {
                        lenght += 35;
                    }
                    else
                    {
                        lenght += 45;
                    }
                }
                else if (indexes[i] >= 48)
                {
                    lenght += 42;
                }
                else
                {
                    lenght += 30;
                }
            }
        }
        /// <summary>
        /// Joins only the minutes, seconds and milliseconds components with colons and no zero
        /// padding. Hours and days are dropped, so 1 h 2 min 5.007 s gives "2:5:7".
        /// </summary>
        public static string Timespan_To_String(TimeSpan time)
        {
            return time.Minutes.ToString() + ":" + time.Seconds.ToString() + ":" + time.Milliseconds.ToString();
        }
        public static string Timespan_To_String(ref TimeSpan time)
        {
            return time.Minutes.ToString() + ":" + time.Seconds.ToString() + ":" + time.Milliseconds.ToString();
        }
        public static string Bool_To_YesNo(bool input)
        {
            if (input == true)
            {
                return "Yes";
            }
            else
            {
                return "No";
            }
        }
        public static string Bool_To_YesNo(ref bool input)
        {
            if (input == true)
            {
                return "Yes";
            }
            else
            {
                return "No";
            }
        }
        /// <summary>
        /// FPS counter state: frames counted since the last report, the last report string, and
        /// game milliseconds gathered toward FpsIntervel.
        /// </summary>
        static int frames = 0;
        static string Fps = "";
        /// <summary>
        /// Reporting interval in milliseconds of game time.
        /// </summary>
        public static float FpsIntervel = 1000;
        static float elapsedMs;
        public static string CalFps(ref GameTime Time)
        {
            ++frames;
            elapsedMs += (float)Time.ElapsedGameTime.TotalMilliseconds;
            // The test is strictly greater, and only one interval is subtracted, so the remainder
            // carries into the next window.
            if (elapsedMs > FpsIntervel)
            {
                elapsedMs -= FpsIntervel;
                // Scales the count to one second: with a 500 ms interval and 30 frames counted,
                // the report is "Fps: 60". Until the first interval passes, the method returns an
                // empty string.
                Fps = ("Fps: " + (frames * (1000 / FpsIntervel))).ToString();
                frames = 0;
            }
            return Fps;
        }
        /// <summary>
        /// FadeColor is the overlay's alpha, where 0 means no fade is drawn. Fade is the change per
        /// draw: +1 to fade in, -1 to fade out, 0 to hold.
        /// </summary>
        public static int FadeColor = 0;
        static int Fade = 0;
        public static Color ColorFade = Color.Black;
        static Color flashcol;
        public static Texture2D FadeText;
        public static void FadeToColor()
        {
            // Starts at 1 rather than 0 so that DrawFade's range test sees the fade as active.
            FadeColor = 1;
            Fade = 1;
        }
        public static void FadeToColor(Color col)
        {
            FadeColor = 1;
            Fade = 1;
            ColorFade = col;
        }
        public static void FadeFromColor()
        {
            // Starts just below opaque so DrawFade's range test passes. 254 - 4n reaches 0 or less
            // on the 64th draw.
            FadeColor = 254;
            Fade = -1;
        }
        public static void ClearFade()
        {
            // Stops the overlay at once, including one held fully opaque after a finished
            // FadeToColor, since FadeColor 0 fails DrawFade's range test.
            FadeColor = 0;
        }
        public static void DrawFade(ref SpriteBatch sb, ref Rectangle view)
        {
            if (FadeColor > 0 && FadeColor <= 255)
            {
                // Draws FadeText tinted with ColorFade's colour, with FadeColor as its alpha, over
                // the fixed screen rectangle.
                sb.Draw(FadeText, new Rectangle(0, 0, 1280, 800), new Color(ColorFade, (byte)FadeColor));
                // Alpha moves by 4 per call. A fade in goes 1, 5, 9 and so on, clamps to 255 on
                // the 64th call, and then stays drawn fully opaque until ClearFade or
                // FadeFromColor. A fade out from 254 reaches 0 on the 64th call and stops drawing.
                FadeColor += Fade * 4;
                if (FadeColor <= 0)
                {
                    Fade = 0;
                    FadeColor = 0;
                }
                if (FadeColor >= 255)
                {
                    FadeColor = 255;
                    Fade = 0;
                }
            }
        }
        /// <summary>
        /// Number of DrawFlash calls that still draw the flash.
        /// </summary>
        static byte lenghtofflash = 0;
        /// <summary>
        /// A length of 0 cancels any flash in progress. The colour's own alpha sets how opaque the
        /// flash is.
        /// </summary>
        public static void TriggerFlash(byte length, Color col)
        {
            lenghtofflash = length;
            flashcol = col;
        }

        public static void DrawFlash(ref SpriteBatch sb, ref Rectangle view)
        {
            if (lenghtofflash > 0)
            {
                // TriggerFlash(3, c) draws on the next three calls. The count is above zero here,
                // so the decrement cannot wrap.
                lenghtofflash--;
                sb.Draw(FadeText, new Rectangle(0, 0, 1280, 800), flashcol);
            }
        }

        public static void ClearFlash()
        {
            lenghtofflash = 0;
        }
    }
} 
