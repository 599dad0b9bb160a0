using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ValmeRa
{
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
        public struct N_To_T
        {
            public byte _out;
            public char _in;
        }
        static byte spacing = 0;
        static N_To_T[] NArray;
        public static void buildtext()
        {
            NArray = new N_To_T[57];
            NArray[00]._in = 'a';
            NArray[01]._in = 'b';
            NArray[02]._in = 'c';
            NArray[03]._in = 'd';
            NArray[04]._in = 'e';
            NArray[05]._in = 'f';
            NArray[06]._in = 'g';
            NArray[07]._in = 'h';
            NArray[08]._in = 'i';
            NArray[09]._in = 'j';
            NArray[10]._in = 'k';
            NArray[11]._in = 'l';
            NArray[12]._in = 'm';
            NArray[13]._in = 'n';
            NArray[14]._in = 'o';
            NArray[15]._in = 'p';
            NArray[16]._in = 'q';
            NArray[17]._in = 'r';
            NArray[18]._in = 's';
            NArray[19]._in = 't';
            NArray[20]._in = 'u';
            NArray[21]._in = 'v';
            NArray[22]._in = 'w';
            NArray[23]._in = 'x';
            NArray[24]._in = 'y';
            NArray[25]._in = 'z';
            NArray[26]._in = 'A';
            NArray[27]._in = 'B';
            NArray[28]._in = 'C';
            NArray[29]._in = 'D';
            NArray[30]._in = 'E';
            NArray[31]._in = 'F';
            NArray[32]._in = 'G';
            NArray[33]._in = 'H';
            NArray[34]._in = 'I';
            NArray[35]._in = 'J';
            NArray[36]._in = 'K';
            NArray[37]._in = 'L';
            NArray[38]._in = 'M';
            NArray[39]._in = 'N';
            NArray[40]._in = 'O';
            NArray[41]._in = 'P';
            NArray[42]._in = 'Q';
            NArray[43]._in = 'R';
            NArray[44]._in = 'S';
            NArray[45]._in = 'T';
            NArray[46]._in = 'U';
            NArray[47]._in = 'V';
            NArray[48]._in = 'W';
            NArray[49]._in = 'X';
	        NArray[50]._in = 'Y';
            NArray[51]._in = 'Z';
            NArray[52]._in = ',';
	        NArray[53]._in = '.';
	        NArray[54]._in = ':';
	        NArray[55]._in = '\"';
	        NArray[56]._in = '\"';
            for (byte i = 0; i < NArray.Length; i++)
            {
                NArray[i]._out = i;
            }
        }
        public static void DrawNumbers(ref AnimatedTexture2D tex, ref SpriteBatch sb, Vector2 pos, int number)
        {
            if (number < 0)
            {
                number = 0;
            }
            string num = number.ToString();
            byte[] convertsto = new byte[num.Length];
            for (byte i = 0; i < num.Length; i++)
            {
                convertsto[i] = Convert.ToByte(num.Substring(i, 1));
            }
            spacing = 0;
            for (byte i = 0; i < num.Length; i++)
            {
                tex.DrawFrame(convertsto[i], ref sb, pos + new Vector2(spacing, 0), Color.White, 0.8f);
                if (convertsto[i] == 1)
                {
                    spacing += 20;
                }
                else
                {
                    spacing += 30;
                }
            }
        }
        public static void DrawNumbers(ref AnimatedTexture2D tex, ref SpriteBatch sb, Vector2 pos, int number, float scale)
        {
            if (number < 0)
            {
                number = 0;
            }
            string num = number.ToString();
            byte[] convertsto = new byte[num.Length];
            for (byte i = 0; i < num.Length; i++)
            {
                convertsto[i] = Convert.ToByte(num.Substring(i, 1));
            }
            spacing = 0;
            for (byte i = 0; i < num.Length; i++)
            {
                tex.DrawFrame(convertsto[i], ref sb, pos + new Vector2(spacing * scale, 0), Color.White, scale);
                if (convertsto[i] == 1)
                {
                    spacing += 20;
                }
                else
                {
                    spacing += 30;
                }
            }
        }
        public static void DrawText(ref Texture2D tex, ref SpriteBatch sb, Vector2 pos, string text)
        {
            int lenght = 0;
            byte[] indexes = new byte[text.Length];
            for (int j = 0; j < text.Length; j++)
            {
                for (byte i = 0; i < NArray.Length; i++)
                {
                    if (NArray[i]._in == text[j])
                    {
                        indexes[j] = NArray[i]._out;
                        break;
                    }
                    else if (i == NArray.Length - 1)
                    {
                        indexes[j] = 255;
                    }
                }
            }
            for (byte i = 0; i < indexes.Length; i++)
            {
                if (indexes[i] != 255)
                {
                    sb.Draw(tex, pos + new Vector2(lenght, 0), new Rectangle(0, indexes[i] * 58 + 10, tex.Width, 58), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                }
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
        public static void DrawText(ref Texture2D tex, ref SpriteBatch sb, Vector2 pos, string text, float scale)
        {
            int lenght = 0;
            byte[] indexes = new byte[text.Length];
            for (int j = 0; j < text.Length; j++)
            {
                for (byte i = 0; i < NArray.Length; i++)
                {
                    if (NArray[i]._in == text[j])
                    {
                        indexes[j] = NArray[i]._out;
                        break;
                    }
                    else if (i == NArray.Length - 1)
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
                    sb.Draw(tex, pos + new Vector2((float)lenght * scale, 0), new Rectangle(0, indexes[i] * 58 + 10, tex.Width, 58), Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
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
        static int frames = 0;
        static string Fps = "";
        public static float FpsIntervel = 1000;
        static float sec;
        public static string CalFps(ref GameTime Time)
        {
            ++frames;
            sec += (float)Time.ElapsedGameTime.TotalMilliseconds;
            if (sec > FpsIntervel)
            {
                sec -= FpsIntervel;
                Fps = ("Fps: " + (frames * (1000 / FpsIntervel))).ToString();
                frames = 0;
            }
            return Fps;
        }
        public static int FadeColor = 0;
        static int Fade = 0;
        public static Color ColorFade = Color.Black;
        static Color flashcol;
        public static Texture2D FadeText;
        public static void FadeToColor()
        {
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
            FadeColor = 254;
            Fade = -1;
        }
        public static void ClearFade()
        {
            FadeColor = 0;
        }
        public static void DrawFade(ref SpriteBatch sb, ref Rectangle view)
        {
            if (FadeColor > 0 && FadeColor <= 255)
            {
                sb.Draw(FadeText, new Rectangle(0, 0, 1280, 800), new Color(ColorFade, (byte)FadeColor));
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
        static byte lenghtofflash = 0;
        public static void TriggerFlash(byte length, Color col)
        {
            lenghtofflash = length;
            flashcol = col;
        }

        public static void DrawFlash(ref SpriteBatch sb, ref Rectangle view)
        {
            if (lenghtofflash > 0)
            {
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
