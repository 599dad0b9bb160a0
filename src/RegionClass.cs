/*
 * Holds a square area in the level and runs its effect when Check is called. A trigger region
 * switches on an enemy emitter, a script region starts a dialog chosen by idnumber, and other
 * non-checkpoint types print a tutorial's lines to the output. Check marks the region Activated in
 * every case, checkpoints included.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ValmeRa
{
    public class RegionClass
    {
        public bool Selected;
        public bool Activated;
        /// <summary>
        /// 0 = start level, 1 = gravity flip, 2 = tutorial, 3 = enimey ramp up, 4 = endgame, 5 == Script
        /// </summary>
        public byte Type;
        public Rectangle Rect;
        /// <summary>
        /// if it's 2 or 3 them this is the enimey number for 3 and the tutorial number for 2
        /// </summary>
        public byte idnumber;
        public ScriptType Script;
        private Game1 Parent;
        public delegate void ScriptType();
        public RegionClass(byte thetype, Vector2 pos, Game1 theparent)
        {
            Parent = theparent;
            Type = thetype;
            // The 200 by 200 square starts 50 pixels up and left of pos, so pos lies near its
            // top-left corner and not its centre; for pos (300, 300) it covers 250 to 450 on each
            // axis.
            Rect = new Rectangle((int)pos.X - 50, (int)pos.Y - 50, 200, 200);
        }
        public void Check(ref GameTime time)
        {
            if (Type == (byte)RegionModes.Trigger) //if its a enimes ramp
            {
                // The emitter is switched on only if idnumber is below EnimeyEmitterPointer and
                // that slot is non-null; otherwise nothing is activated.
                if (idnumber < Parent.EnimeyEmitterPointer)
                {
                    if (Parent.GameEnimeyEmitters[idnumber] != null)
                    {
                        Parent.GameEnimeyEmitters[idnumber].Activated = true;
                    }
                }
            }
            else if (Type == (byte)RegionModes.Script) //dialog script
            {
                if (idnumber == 0)
                {
                    Parent.Dialog.StartDiscussions("tutorial", "one");
                }
                if (idnumber == 1)
                {
                    Parent.Dialog.StartDiscussions("tutorial", "two");
                }
                if (idnumber == 2)
                {
                    Parent.Dialog.StartDiscussions("tutorial", "three");
                }
                if (idnumber == 3)
                {
                    Parent.Dialog.StartDiscussions("tutorial", "four");
                }
                if (idnumber == 3)
                {
                    Parent.Dialog.StartDiscussions("tutorialdemo", "four");
                }
            }
            else if (Type != (byte)RegionModes.CheckPoint)// tutorial text output
            {
                // Covers Text and any other value not caught above; idnumber picks a row of
                // Tutorials.Text, which is shown only if it is at most TutorialNumber, writing up
                // to ten non-null lines after clearing the output.
                if (idnumber <= Parent.Tutorials.TutorialNumber)
                {
                    Parent.OutputHandler.Clear();
                    for (int x = 0; x < 10; x++)
                    {
                        if (Parent.Tutorials.Text[idnumber, x] != null)
                        {
                            Parent.OutputHandler.WriteMsg(Parent.Tutorials.Text[idnumber, x], ref time, Color.White, true);
                        }
                    }
                }
            }
            // Set for every type, checkpoints included.
            Activated = true;
        }
    }
    /// <summary>
    /// The region types the level editor names (see RegionClass.Check and GameDraw).
    /// </summary>
    public enum RegionModes : byte { CheckPoint = 0, Text = 1, Script = 2, Trigger = 3 }
}
