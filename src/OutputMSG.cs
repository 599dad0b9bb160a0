/*
 * Keeps an on-screen message log. Each WriteMsg overload builds a MsgClass stamped with the
 * current game time and puts it on a waiting queue; every Update moves at most one waiting message
 * into the shown queue and drops at most one expired one. Draw stacks unplaced messages in a
 * column below drawPos, while placed ones are drawn at their own position.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ValmeRa
{
    public class OutputMSGClass
    {
        /// <summary>
        /// These only set the queues' initial capacity; nothing here caps how many messages are
        /// kept.
        /// </summary>
        const int MaxMsgs = 15;
        const int MaxMsgsToQueue = 5;

        /// <summary>
        /// Base lifetime added to each message's stamp; TimerOffset extends it, and an offset of
        /// positive infinity keeps the message forever.
        /// </summary>
        float MessageDisplay = 15000; //milliseconds before it disappears

        Vector2 drawPos;
        Queue<MsgClass> Msgs;
        Queue<MsgClass> Msgs_To_Write;

        SpriteFont Font;

        bool ClearMsgs = false;
        
        struct MsgClass
        {
            public string Msg;
            /// <summary>
            /// Game time in milliseconds when the message was written, not when it first appears.
            /// </summary>
            public double Timer;
            public Color Col;
            public float TimerOffset;
            /// <summary>
            /// Zero means the message joins the stacked column; any other value is an absolute draw
            /// position, so a message placed exactly at the origin is stacked instead.
            /// </summary>
            public Vector2 PosOffset;
            public bool HasShadow;
            public MsgClass(ref string text, ref GameTime time, ref Color incolor)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = 0;
                PosOffset = Vector2.Zero;
                HasShadow = false;
            }

            public MsgClass(ref string text, ref GameTime time, ref Color incolor, ref float timeroffset, bool shadow)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = timeroffset;
                PosOffset = Vector2.Zero;
                HasShadow = shadow;
            }

            public MsgClass(ref string text, ref GameTime time, ref Color incolor, ref float timeroffset, ref Vector2 inpos, bool shadow)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = timeroffset;
                PosOffset = inpos;
                HasShadow = shadow;
            }

            public MsgClass(ref string text, ref GameTime time, ref Color incolor, ref Vector2 inpos, bool shadow)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = 0;
                PosOffset = inpos;
                HasShadow = shadow;
            }

            public MsgClass(ref string text, ref GameTime time, ref Color incolor, bool shadow)
            {
                Msg = text;
                Timer = time.TotalGameTime.TotalMilliseconds;
                Col = incolor;
                TimerOffset = 0;
                PosOffset = Vector2.Zero;
                HasShadow = shadow;
            }
        }

        public OutputMSGClass(SpriteFont inFont, Vector2 Location)
        {
            Font = inFont;
            drawPos = Location;

            Msgs = new Queue<MsgClass>(MaxMsgs);
            Msgs_To_Write = new Queue<MsgClass>(MaxMsgsToQueue);
        }



        /// <summary>
        /// Writes never show directly; with five writes in one frame, the last appears four updates
        /// after the first.
        /// </summary>
        public void WriteMsg(string text, ref GameTime time, Color color)
        {
            Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color));     
        }

        public void WriteMsg(string text, ref GameTime time, Color color, float timeroffset)
        {
            Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, ref timeroffset, false));
        }

        public void WriteMsg(string text, ref GameTime time, Color color, float timeroffset, Vector2 Pos)
        {
            Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, ref timeroffset, ref Pos, false));
        }

        public void WriteMsg(string text, ref GameTime time, Color color, Vector2 Pos)
        {
            Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, ref Pos, false));
        }

        public void WriteMsg(string text, ref GameTime time, Color color, float timeroffset, Vector2 Pos, bool Shadow)
        {
            Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, ref timeroffset, ref Pos, Shadow));
        }

        public void WriteMsg(string text, ref GameTime time, Color color, Vector2 Pos, bool Shadow)
        {
            Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, ref Pos, Shadow));
        }

        public void WriteMsg(string text, ref GameTime time, Color color, bool Shadow)
        {
            Msgs_To_Write.Enqueue(new MsgClass(ref text, ref time, ref color, Shadow));
        }

        public void Draw(ref SpriteBatch DrawBatch, ref GameTime time)
        {
            int lineOffset = 0;
            // Queue order is write order, so the oldest stacked message is on top and each newer
            // one sits 25 pixels lower.
            foreach (MsgClass msg in Msgs)
            {
                if (msg.PosOffset == Vector2.Zero)
                {
                    // The black shadow is drawn 2 pixels down and right first so the colored text
                    // lies over it.
                    if (msg.HasShadow)
                    {
                        DrawBatch.DrawString(Font, msg.Msg, drawPos + new Vector2(0, lineOffset) + new Vector2(2, 2), Color.Black);
                    }
                    DrawBatch.DrawString(Font, msg.Msg, drawPos + new Vector2(0, lineOffset), msg.Col);
                    lineOffset += 25;
                }
                else
                {
                    if (msg.HasShadow)
                    {
                        DrawBatch.DrawString(Font, msg.Msg, msg.PosOffset + new Vector2(2, 2), Color.Black);
                    }
                    DrawBatch.DrawString(Font, msg.Msg, msg.PosOffset, msg.Col);
                }
            }
        }

        public void Update(ref GameTime time)
        {
            // Clear only sets a flag, so the log empties at the start of the next Update, before
            // that update's waiting message is moved in.
            if (ClearMsgs)
            {
                Msgs.Clear();
                ClearMsgs = false;
            }

            // Moving one per update spreads a burst of writes over several frames.
            if (Msgs_To_Write.Count > 0)
            {
                Msgs.Enqueue(Msgs_To_Write.Dequeue());
            }

            foreach (MsgClass msg in Msgs)
            {
                if (msg.TimerOffset != float.PositiveInfinity)
                {
                    // Example: written at 2000 ms with an offset of 5000, the message goes once
                    // total game time passes 22000 ms.
                    if ((msg.Timer + MessageDisplay) + msg.TimerOffset < time.TotalGameTime.TotalMilliseconds)
                    {
                        if (Msgs.Count > 0)
                        {
                            // Rebuilding the queue drops every entry equal field by field to the
                            // expired one, so an identical duplicate leaves with it; break then
                            // stops after one expiry per update.
                            Msgs = new Queue<MsgClass>(Msgs.Where(m => !m.Equals(msg)));
                        }
                        else
                        {
                            break;
                        }
                        break;
                    }
                }
            }
        }

        public void Clear()
        {
            ClearMsgs = true;
        }
    }
}
