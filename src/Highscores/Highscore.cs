using System;
using System.Linq;
using Microsoft.Xna.Framework.Net;
using System.Diagnostics;

namespace Highscores
{
    /// <summary>
    /// Representation of a single highscore entry.
    /// </summary>
    public class Highscore : IComparable<Highscore>
    {
        public DateTime When;
        public string Gamer;
        public long Score;
        public string Message;

        /// <summary>
        /// Indicates if the score was locally set, or came through the network.
        /// </summary>
        public bool IsLocal;

        /// <summary>
        /// Encodes the object as a simple string, for use in local storage.
        /// </summary>
        public string Encode()
        {
            // Fields are joined by ';' without escaping, so a gamer tag or message containing ';'
            // gives more than four parts and Decode returns false for it.
            return string.Format("{0};{1};{2};{3}", When.Ticks, Gamer, Score, Message);
        }

        /// <summary>
        /// Decodes the object from a string. Returns true if successful.
        /// </summary>
        public bool Decode(string str)
        {
            string[] parts;
            try
            {
                if(str == null)
                    return false;

                parts = str.Split(';');
                if(parts.Length != 4)
                    return false;

                // Fields are assigned one by one, so when a later field fails to parse the earlier
                // ones keep their new values. When is kept as raw ticks, so the round trip is
                // exact.
                this.When = new DateTime(long.Parse(parts[0]));
                this.Gamer = parts[1];
                this.Score = long.Parse(parts[2]);
                this.Message = parts[3];
                return true;
            }
            catch(Exception e)
            {
                Trace.WriteLine(String.Format("{0}: {1}", HighscoreComponent.HostType, e.Message));
                return false;
            }
        }

        /// <summary>
        /// Writes the object to the given packet. Returns true if successful.
        /// </summary>
        public bool Write(PacketWriter wr)
        {
            // The trimming writes back to this entry, so Gamer and Message stay shortened after
            // sending. A null Gamer or Message ends up in the catch and gives false.
            try
            {
                // Prevent out of spec highscore messages...
                if(Gamer.Length > 32)
                    Gamer = Gamer.Substring(0, 32);
                if(Message.Length > 32)
                    Message = Message.Substring(0, 32);

                // Write the stuff...
                wr.Write(this.When.Ticks);
                wr.Write(this.Gamer);
                wr.Write(this.Score);
                wr.Write(this.Message);
                return true;
            }
            catch(Exception e)
            {
                Trace.WriteLine(String.Format("{0}: {1}", HighscoreComponent.HostType, e.Message));
                return false;
            }
        }

        /// <summary>
        /// Reads the object from the given packet. Returns true if successful.
        /// </summary>
        public bool Read(PacketReader rd)
        {
            try
            {
                // Reads in the order Write writes: ticks, gamer, score, message.
                this.When = new DateTime(rd.ReadInt64());
                this.Gamer = rd.ReadString();
                this.Score = rd.ReadInt64();
                this.Message = rd.ReadString();

                return true;
            }
            catch(Exception e)
            {
                Trace.WriteLine(String.Format("{0}: {1}", HighscoreComponent.HostType, e.Message));
                return false;
            }
        }

        /// <summary>
        /// Compare to other highscores. Higher is greater.
        /// If the score is the same, earlier is better.
        /// If the score and time are the same, order by player name.
        /// </summary>
        public int CompareTo(Highscore other)
        {
            // Sorting ascending with this puts the best entry first and a null after any entry;
            // entries with equal score and time order their gamer tags in reverse.
            if(other == null)
                return -1;

            if(other.Score > this.Score)
                return 1;

            if(other.Score < this.Score)
                return -1;

            if(other.When > this.When)
                return -1;

            if(other.When < this.When)
                return 1;

            return other.Gamer.CompareTo(this.Gamer);
        }


    }

    public delegate void HighscoresChanged(HighscoreComponent sender, Highscore highestScore);
}
