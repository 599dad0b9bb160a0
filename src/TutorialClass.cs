/*
 * Builds a fixed table of tutorial texts, one row per tutorial, with the heading in column 0 and
 * the lines after it. NewTutorial starts a new row and AddLine appends to the current row.
 */
namespace ValmeRa
{
    public class TutorialClass
    {
        public string[,] Text;
        const int MaxTutorials = 10;
        byte LineNumber;
        public byte TutorialNumber;

        void NewTutorial(string heading)
        {
            // The very first call, with both counters at 0, fills row 0 instead of advancing;
            // every later call moves to the next row. Headings are stored upper-cased.
            if(TutorialNumber != 0 || LineNumber != 0)
            {
                TutorialNumber++;
            }
            LineNumber = 0;
            Text[TutorialNumber, LineNumber] = heading.ToUpper();
            LineNumber++;
        }
        void AddLine(string line)
        {
            Text[TutorialNumber, LineNumber] = line;
            LineNumber++;
        }
        public TutorialClass()
        {
            // Holds ten tutorials of ten entries each, heading included; writing past either limit
            // throws IndexOutOfRangeException. The seven tutorials below use rows 0 to 6, so
            // TutorialNumber ends at 6.
            Text = new string[MaxTutorials, 10];
            NewTutorial("");
            AddLine("Hint");
            AddLine("Try changing gravity around the soldiers");
            AddLine("to stun them!");

            NewTutorial("");
            AddLine("[Dr Rove] Ahead of you is a Gravity Field. ");
            AddLine("[Dr Rove] That is why there is a box on the ceiling.");
            AddLine("[Dr Rove] You have the abilty to see the Gravitron particles.");
            AddLine("[Dr Rove] Just Press the B button and the direction the particles.");
            AddLine("flow in is the direction of the gravity field.");


            NewTutorial("");
            AddLine("[Dr Rove] Do you see that glowing token? ");
            AddLine("[Dr Rove] Collect enough of these to upgrade your abiltiys.");

            NewTutorial("");
            AddLine("[Dr Rove] Can't get past? ");
            AddLine("[Dr Rove] Try using your gravity bending to lift");
            AddLine("it up out of the way.");

            NewTutorial("");
            AddLine("Due to quarantine protocols, Teleporters");
            AddLine("with bio filters will be used throughout");
            AddLine("this facility.");

            NewTutorial("");
            AddLine("[Dr Rove] If you get stuck try using your");
            AddLine("abilities to pull the box down.");
            AddLine("You will then be able to get to the next ledge");
            NewTutorial("");
            AddLine("Get as high as you can in 20 seconds");


        }
    }
}
