/*
 * Shows scripted dialogue in a boxed window. Callers register discussions, each a list of lines
 * tied to a speaker and a name, through CreateNewDiscussion followed by AddConversation calls,
 * which append to the discussion created last. StartDiscussions picks the active discussion by
 * speaker and name and sizes the window from its longest line. Each frame, Update advances the
 * active discussion on a fresh Enter or A press and clears DiscussionMode after its last line.
 * Draw renders the window, a blinking prompt and the current line wrapped to LengthPerLine
 * characters.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace ValmeRa
{
    public class DialogClass
    {
        /// <summary>
        /// One discussion: the speaker, its name, its lines in order and the index of the line on
        /// screen. Being a struct, the copies made by foreach don't share that index, so Update
        /// advances it through the array element itself.
        /// </summary>
        public struct DiscussionStru
        {
            public string PersonName, Name;
            public List<string> Conversations;
            public int CurrentConversations;
            public DiscussionStru(string ThePersonName, string thename)
            {
                PersonName = ThePersonName;
                Name = thename;
                Conversations = new List<string>();
                CurrentConversations=0;
            }

            /// <summary>
            /// Moves to the next line and returns true while one exists. Past the last line it
            /// rewinds to 0 and returns false, so a later start begins at the first line. With 3
            /// lines, index 2 becomes 3, which exceeds 2, so it resets.
            /// </summary>
            public bool NextConversation()
            {
                CurrentConversations++;
                if(CurrentConversations>Conversations.Count-1)
                {
                    CurrentConversations = 0;
                    return false;
                }
                return true;
            }

            public void AddConversation(string conversation)
            {
                Conversations.Add(conversation);
            }

            public void Reset()
            {
                CurrentConversations = 0;
            }
        }
        Texture2D ButtonA,ButtonB,ButtonX,ButtonY,WindowTextrue;
        SpriteFont TitleFont, TextFont;
        Game1 Parent; 
        /// <summary>
        /// Fixed store of 100 slots filled from index 0. DiscussionPointer counts the used slots;
        /// unused slots keep default values with null names and a null list.
        /// </summary>
        DiscussionStru[] Discussions = new DiscussionStru[100];
        public bool DiscussionMode;
        string CurrentDiscussionName, CurrentDiscussionPersonName;
        int DiscussionPointer;
        /// <summary>
        /// LengthPerLine is characters per wrapped line and HeightPerLine is pixels per line, both
        /// from the constructor. StartDiscussions sets textureHeight to the window height and
        /// drawoffset to its top offset.
        /// </summary>
        int LengthPerLine,HeightPerLine,textureHeight,drawoffset;

        public DialogClass(Game1 theparent, SpriteFont TitleFontLoad, SpriteFont TextFontLoad, int width,int height)
        {
            Parent = theparent;
            TitleFont = TitleFontLoad;
            TextFont = TextFontLoad;

            ButtonA = Parent.Content.Load<Texture2D>("imgs\\buttons\\buttona");
            ButtonB = Parent.Content.Load<Texture2D>("imgs\\buttons\\buttonb");
            ButtonX = Parent.Content.Load<Texture2D>("imgs\\buttons\\buttonx");
            ButtonY = Parent.Content.Load<Texture2D>("imgs\\buttons\\buttony");
            WindowTextrue = Parent.Content.Load<Texture2D>("imgs\\gui\\menutextbox");

            LengthPerLine = width;
            HeightPerLine = height;
        }

        public void CreateNewDiscussion(string PersonName, string name)
        {
            Discussions[DiscussionPointer] = new DiscussionStru(PersonName, name);
            DiscussionPointer++;
        }

        /// <summary>
        /// Appends to the discussion created most recently, so it must follow at least one
        /// CreateNewDiscussion call.
        /// </summary>
        public void AddConversation(string conversation)
        {
            
            Discussions[DiscussionPointer-1].AddConversation(conversation);
        }

        /// <summary>
        /// Ignored while a discussion is running. Otherwise it scans every slot for a matching
        /// speaker and name; with no match nothing changes and DiscussionMode stays false.
        /// </summary>
        public void StartDiscussions(string personName, string name)
        {
            if (!DiscussionMode)
            {
                foreach (DiscussionStru Dis in Discussions)
                {
                    if (name == Dis.Name && personName == Dis.PersonName)
                    {
                        CurrentDiscussionName = name;
                        CurrentDiscussionPersonName = personName;
                        DiscussionMode = true;
                        //compute the texture height and offset:
                        float maxLenght = 0;
                            foreach(string nStr in Dis.Conversations)
                            {
                            if (nStr.Length > maxLenght)
                            {
                                maxLenght = nStr.Length;
                            }
                            }
                            // If every line is empty, textureHeight keeps its previous value.
                            if (maxLenght > 0)
                            {
                                // Float division gives the estimated line count. With
                                // LengthPerLine 40, HeightPerLine 20 and a longest line of 100
                                // characters, 100/40 = 2.5 lines; times 20 is 50, and five lines
                                // of padding (100) make 150.
                                textureHeight = Convert.ToInt32((maxLenght / LengthPerLine) * HeightPerLine) + (HeightPerLine * 5);
                            }
                            // Centres the window about y = 300, so a height of 150 gives an offset
                            // of 225.
                            drawoffset = 300-(textureHeight / 2);
                    }
                }
            }
        }

        float Flasher;

        int currentLenght,CurrentLine,CurrentPoint;
        string text;

        /// <summary>
        /// Acts only on an edge: the key or button must be down now and up in the previous state,
        /// so holding it advances just one line. Only used slots are scanned. NextConversation is
        /// called on the array element so the new index persists, and its false return ends
        /// DiscussionMode.
        /// </summary>
        public void Update(ref KeyboardState kb,ref KeyboardState lastkb)
        {
            if (DiscussionMode)
            {
                for (int i = 0; i < DiscussionPointer; i++)
                {
                    if ((kb.IsKeyDown(Keys.Enter) && lastkb.IsKeyUp(Keys.Enter)) || (Parent.Pad1.Buttons.A == ButtonState.Pressed && Parent.LastPad1.Buttons.A == ButtonState.Released) || (Parent.Pad2.Buttons.A == ButtonState.Pressed && Parent.LastPad2.Buttons.A == ButtonState.Released))
                    {
                        if (CurrentDiscussionName == Discussions[i].Name && CurrentDiscussionPersonName == Discussions[i].PersonName)
                        {
                            DiscussionMode=Discussions[i].NextConversation();
                        }
                    }
                }
            }
        }

        public void Draw(ref SpriteBatch sb)
        {
            if (DiscussionMode)
            {
                foreach (DiscussionStru Dis in Discussions)
                {
                    if (CurrentDiscussionName == Dis.Name && CurrentDiscussionPersonName == Dis.PersonName)
                    {
                        // Adds the frame time in milliseconds. The prompt stays hidden for the
                        // first 600 ms and shows until 1200 ms, then the counter restarts, so it
                        // blinks on a cycle of about 1.2 s.
                        Flasher = Flasher + (float)Parent.GloableTimeSpan.ElapsedGameTime.TotalMilliseconds;
                        sb.Draw(WindowTextrue, new Rectangle(300, drawoffset + 60, 680, textureHeight), Color.White);

                        if (Flasher > 600)
                        {
                            sb.Draw(Parent.buttonA, new Vector2(550, drawoffset + 60+textureHeight-100), Color.White);
                            Helpers.DrawText(ref Parent.TexturePack.MyFont,ref sb, new Vector2(630, drawoffset + 60 + textureHeight - 100), "Next");
                            if (Flasher > 1200)
                            {
                                Flasher = 0;
                            }
                        }

                        currentLenght = Dis.Conversations[Dis.CurrentConversations].Length;
                        text = Dis.Conversations[Dis.CurrentConversations];

                        // Longer lines are split into chunks. Each chunk takes up to LengthPerLine
                        // characters from start and is cut at its last space, and start then skips
                        // past that space. With LengthPerLine 10 and "hello there my friend", the
                        // first chunk cuts at index 5 to draw "hello". The chunk from 6 cuts at 8
                        // to draw "there my", and the rest, "friend", is drawn whole as the final
                        // chunk.
                        if (currentLenght > LengthPerLine)
                        {
                            CurrentLine = 0;
                            int sub = 0;
                            int start = 0;
                            int count=LengthPerLine;
                            bool conloop = true;
                            CurrentLine = 0;
                            while (conloop)
                            {
                                // The last chunk is clipped to the end of the text and ends the
                                // loop; it is drawn in full rather than cut at a space.
                                if (count + start > text.Length)
                                {
                                    count = text.Length - start;
                                    conloop = false;
                                }
                                string substr=text.Substring(start, count);
                                sub = substr.Length;
                                // If the chunk has no space, sub keeps the full chunk length and
                                // the whole chunk is drawn.
                                for (int x = substr.Length-1; x >= 0; x--)
                                {
                                    if (substr[x] == ' ')
                                    {
                                        sub = x;
                                        break;
                                    }
                                }
                                if (!conloop)
                                {
                                    sub = substr.Length;
                                }
                                if (sub > substr.Length)
                                {
                                    sub = substr.Length;
                                }
                                // Rows start two line heights below the window offset and step
                                // down by HeightPerLine, drawn at scale 0.9.
                                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref sb, new Vector2(370, 50+drawoffset + HeightPerLine * 2 + HeightPerLine * CurrentLine), substr.Substring(0,sub), 0.9f);

                                start = start + sub+1;
                                CurrentLine = CurrentLine + 1;
                            }
                        }
                        else
                        {

                                // Short lines fit on a single row and are drawn at full scale.
                                Helpers.DrawText(ref Parent.TexturePack.MyFont, ref sb, new Vector2(370, 60 + drawoffset + HeightPerLine * 2), Dis.Conversations[Dis.CurrentConversations]);
                            
                        }
                        
                    }
                }
            }
        }
    }
}
