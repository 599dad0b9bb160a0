using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;
using Highscores;
using ProjectMercury;

namespace ValmeRa
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        public void DrawGameMenu()
        {
            if (SurviverMode == false || Players[0].Helth > 0.0f)
            {
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(0, 0, 1280, 100), Color.Black);
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(0, MaxBackDrops, 1280, MaxObjects*3/2), Color.Black);
                BelreRo.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(400.0f, 200.0f), "Game Menu", 1.4f);
                if (InGameMenuOpt == 0)
                {
                    if (NumberOfPlayers == 1)
			    {
				    if (Players [0].Helth > 0) {
					    guiBatch.Draw (TexturePack.Gui_Selection_Arrow, new Vector2 (400.0f, 315.0f), Color.White);
					    BelreRo.DrawText (ref TexturePack.MyFont, ref guiBatch, new Vector2 (450.0f, 300.0f), "Resume");
				    } else {
					    guiBatch.Draw (TexturePack.Gui_Selection_Arrow, new Vector2 (400.0f, 315.0f), Color.White);
					    BelreRo.DrawText (ref TexturePack.MyFont, ref guiBatch, new Vector2 (450.0f, 300.0f), "Resume");
				    }
			    }
			    else
			    {
				    guiBatch.Draw(TexturePack.Gui_Selection_Arrow, new Vector2(400.0f, 315.0f), Color.White);
				    BelreRo.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(450.0f, 300.0f), "Resume");
			    }
                }
                else
                {
                    BelreRo.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(400.0f, 300.0f), "Resume");
                }
                if (InGameMenuOpt == 1)
                {
                    guiBatch.Draw(TexturePack.Gui_Selection_Arrow, new Vector2(400.0f, 365.0f), Color.White);
                    BelreRo.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(450.0f, 350.0f), "Re-Start Level");
                }
                else
                {
                    BelreRo.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(400.0f, 350.0f), "Re-Start Level");
                }
                if (LevelEditorMode == true)
                {
                    if (InGameMenuOpt == 3)
                    {
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Return To Level Editor", new Vector2(400.0f, 400.0f), Color.White);
                    }
                    else
                    {
                        guiBatch.DrawString(FontPack.DebugFontLarge, "Return To Level Editor", new Vector2(400.0f, 400.0f), Color.Yellow);
                    }
                }
                else
                {
                    if (InGameMenuOpt == 3)
                    {
                        guiBatch.Draw(TexturePack.Gui_Selection_Arrow, new Vector2(400.0f, 415.0f), Color.White);
                        BelreRo.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(450.0f, 400.0f), "Exit Game");
                    }
                    else
                    {
                        BelreRo.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(400.0f, 400.0f), "Exit Game");
                    }
                }
            }
            else
            {
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(0, MaxObjects/3, 1280, MaxObjects*11/6), Color.Black);
                TimeSpan time2 = new TimeSpan((long)timerun * 1000000);
                BelreRo.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(400.0f, 150.0f), "Game Over", 1.9f);
                BelreRo.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(200.0f, 400.0f), "Restart");
                BelreRo.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(200.0f, 500.0f), "Exit");
                BelreRo.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(840.0f, 400.0f), "Time:");
                BelreRo.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(840.0f, 500.0f), "Score:");
                if ((InGameMenuOpt == 1))
                {
                    guiBatch.Draw(TexturePack.Gui_Selection_Arrow, new Vector2(150.0f, 415.0f), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                    guiBatch.Draw(TexturePack.Gui_Selection_Arrow, new Vector2(400.0f, 415.0f), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0.0f);
                }
                if ((InGameMenuOpt == 3))
                {
                    guiBatch.Draw(TexturePack.Gui_Selection_Arrow, new Vector2(150.0f, 515.0f), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
                    guiBatch.Draw(TexturePack.Gui_Selection_Arrow, new Vector2(350.0f, 515.0f), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0.0f);
                }
                BelreRo.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1000.0f, 510.0f), (int)PlayerScores[0]);
                if (CurrentTimeRun.Minutes < 10)
                {
                    BelreRo.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1000.0f, 410.0f), 0);
                    BelreRo.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1030.0f, 410.0f), time2.Minutes);
                }
                else
                {
                    BelreRo.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1000.0f, 410.0f), time2.Minutes);
                }
                BelreRo.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(1060.0f, 400.0f), ":");
                if (time2.Seconds < 10)
                {
                    BelreRo.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1080.0f, 410.0f), 0);
                    BelreRo.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1110.0f, 410.0f), time2.Seconds);
                }
                else
                {
                    BelreRo.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1080.0f, 410.0f), time2.Seconds);
                }
                BelreRo.DrawText(ref TexturePack.MyFont, ref guiBatch, new Vector2(1140.0f, 400.0f), ":");
                BelreRo.DrawNumbers(ref NumberSystem, ref guiBatch, new Vector2(1160.0f, 410.0f), time2.Milliseconds / 100);
            }
        }
        public void OnSignOut()
        {
            GameMode = false;
            ProflieSaving = new ProfileData(this);
            Menus = new MenuClass(this);
            LevelEditorMode = false;
            _Thread_CreateCheckPoint = false;
            _Thread_CreateLevelStart = false;
            _Thread_LoadCheckPoint = false;
            _Thread_LoadLevelStart = false;
            _Thread_Phyiscs_Prossesing_Load = false;
            _Thread_Phyiscs_Prossesing_Save = false;
            _Thread_Physics_LoadMapRequest = false;
            _Thread_Physics_SaveMapRequest = false;
            BelreRo.ClearFade();
            BelreRo.ClearFlash();
        }
        public void OnSignIn()
        {
            GameMode = false;
            LevelEditorMode = false;
            _Thread_CreateCheckPoint = false;
            _Thread_CreateLevelStart = false;
            _Thread_LoadCheckPoint = false;
            _Thread_LoadLevelStart = false;
            _Thread_Phyiscs_Prossesing_Load = false;
            _Thread_Phyiscs_Prossesing_Save = false;
            _Thread_Physics_LoadMapRequest = false;
            _Thread_Physics_SaveMapRequest = false;
        }
        public void DrawAdminMode()
        {
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(200, 100, 880, 520), Color.Black);
            guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(200, 100, 880, 520), Color.Black);
            guiBatch.DrawString(FontPack.DebugFontLarge, "Hello " + Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ProfileOne.Controler].Gamertag, new Vector2(250.0f, 150.0f), Color.White);
            if (adminmodecounter == 0)
            {
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(250, MaxObjects, 200, 40), Color.Green);
            }
            else
            {
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(250, MaxObjects, 200, 40), Color.White);
            }
            if (adminmodecounter == 1)
            {
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(500, MaxObjects, 200, 40), Color.Green);
            }
            else
            {
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(500, MaxObjects, 200, 40), Color.White);
            }
            if (adminmodecounter == 2)
            {
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(750, MaxObjects, 200, 40), Color.Green);
            }
            else
            {
                guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(750, MaxObjects, 200, 40), Color.White);
            }
            guiBatch.DrawString(FontPack.DebugFont, GamerTagToRemove, new Vector2(255.0f, 305.0f), Color.Black);
            guiBatch.DrawString(FontPack.DebugFont, ScoreToRemover.ToString(), new Vector2(505.0f, 305.0f), Color.Black);
            guiBatch.DrawString(FontPack.DebugFont, LevelToRemove, new Vector2(755.0f, 305.0f), Color.Black);
        }
	public void GetGamerTag(IAsyncResult result)
        {
            GamerTagToRemove = Guide.EndShowKeyboardInput(result);
        }
        public void GetScore(IAsyncResult result)
        {
            double enteredScore;
            if (double.TryParse(Guide.EndShowKeyboardInput(result), out enteredScore))
            {
                ScoreToRemover = (long)enteredScore;
            }
            else
            {
                ScoreToRemover = 0;
            }
        }
        public void GetLevelid(IAsyncResult result)
        {
            LevelToRemove = Guide.EndShowKeyboardInput(result);
        }
        public void UpdateAdminMode()
        {
            if (kb.IsKeyDown(Keys.Back))
            {
                AdminMode = false;
                DebugMode = false;
                lastkb = kb;
                GamerTagToRemove = "";
                ScoreToRemover = 0;
                LevelToRemove = "";
            }
            if (kb.IsKeyDown(Keys.Left) && lastkb.IsKeyUp(Keys.Left))
            {
                if (adminmodecounter > 0)
                {
                    adminmodecounter--;
                }
            }
            if (kb.IsKeyDown(Keys.Right) && lastkb.IsKeyUp(Keys.Right))
            {
                if (adminmodecounter < 2)
                {
                    adminmodecounter++;
                }
            }
            if (kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter))
            {
                if (Guide.IsTrialMode == false)
                {
                    if (adminmodecounter == 0)
                    {
                        Guide.BeginShowKeyboardInput(ProfileOne.Controler, "Enter Gamertag", "Please enter the gamertag that you wish to remove", null, GetGamerTag, GamerTagToRemove);
                    }
                    if (adminmodecounter == 1)
                    {
                        Guide.BeginShowKeyboardInput(ProfileOne.Controler, "Enter Score", "Please enter the score that you wish to remove", null, GetScore, ScoreToRemover);
                    }
                    if (adminmodecounter == 2)
                    {
                        Guide.BeginShowKeyboardInput(ProfileOne.Controler, "Enter Level", "Please enter the level that contains the data you wish to remove", null, GetLevelid, LevelToRemove);
                    }
                }
            }
            if (kb.IsKeyDown(Keys.D) && lastkb.IsKeyUp(Keys.D))
            {
                bool pro1 = true;
                bool pro2 = true;
                if (GamerTagToRemove != "" && ScoreToRemover != 0 && LevelToRemove != "")
                {
                    Highscore[] scores = new Highscore[50];
                    int gettingscore = GloableScores.GetHighscores(scores, GamerTagToRemove);
                    if (gettingscore > 0)
                    {
                        foreach (Highscore ret in scores)
                        {
                            if (ret != null)
                            {
                                if ((Math.Abs(ret.Score) == ScoreToRemover && ret.Message == LevelToRemove) || (ret.Score == ScoreToRemover && ret.Message == LevelToRemove))
                                {
                                    GamerTagToRemove = "";
                                    ScoreToRemover = 0;
                                    LevelToRemove = "";
                                    pro1 = false;
                                    pro2 = false;
                                }
                                else
                                {
                                    if ((ret.Score == ScoreToRemover || Math.Abs(ret.Score) == ScoreToRemover))
                                    {
                                        pro1 = false;
                                    }
                                    if ((ret.Message == LevelToRemove))
                                    {
                                        pro2 = false;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (MessageBoxHander.Is_Showing_Msg == false)
                        {
                            MessageBoxHander.NewMsg("Error", "Player does not exist");
                        }
                    }
                }
                else
                {
                    MessageBoxHander.NewMsg("Error", "Some fields are blank.", "Please fill in all blank fields.");
                }
                if (MessageBoxHander.Is_Showing_Msg == false)
                {
                    if (pro1)
                    {
                        MessageBoxHander.NewMsg("Error", "Score does not exist for the player");
                    }
                    if (MessageBoxHander.Is_Showing_Msg == false)
                    {
                        if (pro2)
                        {
                            MessageBoxHander.NewMsg("Error", "Level does not exist for the player");
                        }
                    }
                }
            }
        }
    }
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
    public class BelreRo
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
