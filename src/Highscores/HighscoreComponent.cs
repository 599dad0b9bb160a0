using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace Highscores
{
    /// <summary>
    /// Keeps the table of highscores, local only, in the owner's storage device.
    /// </summary>
    public class HighscoreComponent : GameComponent
    {
        private const string FileName = "Highscores.txt";
        private List<Highscore> scores = new List<Highscore>();
        private string containerName;
        private ValmeRa.Game1 owner;

        /// <summary>
        /// Set when the table is to be read back from the storage device.
        /// </summary>
        public bool userWantsToLoad_;

        /// <summary>
        /// Prefixes the trace messages written when an entry fails to decode, write or read.
        /// </summary>
        public static string HostType
        {
            get { return "Local"; }
        }

        /// <param name="network">The network session scores were shared over; there is none.</param>
        public HighscoreComponent(Game game, object network, string gameName, ValmeRa.Game1 owner)
            : base(game)
        {
            containerName = gameName;
            this.owner = owner;
        }

        public override void Update(GameTime gameTime)
        {
            StorageDevice device = owner.DeviceHander.MainDevice;
            // While no connected device is available the request stays set and is retried on the
            // next update.
            if (userWantsToLoad_ && device != null && device.IsConnected)
            {
                // Cleared before reading, so a read that throws is not repeated every frame.
                userWantsToLoad_ = false;
                List<Highscore> loaded = new List<Highscore>();
                using (StorageContainer container = device.OpenContainer(containerName))
                {
                    string path = Path.Combine(container.Path, FileName);
                    // A missing file gives an empty table; lines that fail to decode are skipped.
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            Highscore score = new Highscore();
                            if (score.Decode(line))
                                loaded.Add(score);
                        }
                }
                // The file contents replace the whole in-memory table, including scores added
                // before the load.
                lock (scores)
                    scores = loaded;
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Adds a score for the gamer signed in at the index, and keeps the table in storage.
        /// </summary>
        public void SetNewScore(PlayerIndex index, long score, string message)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[index];
            // Nothing is recorded when no gamer is signed in at that index.
            if (gamer == null)
                return;
            Highscore entry = new Highscore();
            entry.When = DateTime.Now;
            entry.Gamer = gamer.Gamertag;
            entry.Score = score;
            entry.Message = message;
            entry.IsLocal = true;
            lock (scores)
                scores.Add(entry);
            StorageDevice device = owner.DeviceHander.MainDevice;
            // Without a connected device the score is kept in memory only; otherwise one encoded
            // line is appended to the file.
            if (device != null && device.IsConnected)
                using (StorageContainer container = device.OpenContainer(containerName))
                    File.AppendAllLines(Path.Combine(container.Path, FileName), new string[] { entry.Encode() });
        }

        /// <summary>
        /// Copies the table into target, best first. Returns the number copied.
        /// </summary>
        public int GetHighscores(Highscore[] target)
        {
            return GetHighscores(target, null);
        }

        /// <summary>
        /// Copies the scores of one gamer (all when gamertag is null) into target, best first.
        /// </summary>
        public int GetHighscores(Highscore[] target, string gamertag)
        {
            int count = 0;
            lock (scores)
            {
                // Sorts the stored list in place; with a gamertag, copying stops once target is
                // full of that gamer's entries.
                scores.Sort();
                foreach (Highscore s in scores)
                {
                    if (count == target.Length)
                        break;
                    if (gamertag == null || s.Gamer == gamertag)
                        target[count++] = s;
                }
            }
            return count;
        }
    }
}
