/*
 * Saves and restores player progress as an XML file inside the "Levels" storage container. Save
 * snapshots the parent game's unlocked levels, completion flag and total score into a Datuma and
 * serializes it. Load deserializes that struct and writes its values back into the parent game.
 * Both record the container path in the parent game before touching the file.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace ValmeRa
{
    /// <summary>
    /// Serialized progress record; XmlSerializer writes its public fields.
    /// </summary>
    [Serializable]
    public struct Datuma
    {
        public byte NumberOfLevelsUnlocked;
        public int score;
        public bool HaveCompleatedGame;

        /// <summary>
        /// Fills the data from the game's current progress
        /// </summary>
        public Datuma(Game1 parent)
        {
            NumberOfLevelsUnlocked = parent.Menus.LevelsUnlocked;
            // Cast to int, so the saved score is the integer form of TotalScore.
            score = (int)parent.TotalScore;
            HaveCompleatedGame = parent.Menus.CompleatedGame;
        }
    }

    [Serializable]
    public class ProfileData
    {
        /// <summary>
        /// Holds the record from the latest Load or Save.
        /// </summary>
        public Datuma Level;
        public Game1 parent;

        public ProfileData(Game1 TheParent)
        {
            parent = TheParent;
        }

        /// <summary>
        /// Opens the file and sets the public vars to the ones read from 
        /// </summary>
        public void Load(string file, Microsoft.Xna.Framework.Storage.StorageDevice device)
        {
            // Does nothing when either argument is null.
            if (file != null && device != null)
            {
                string AFile;
                Microsoft.Xna.Framework.Storage.StorageContainer container = null;

                // Open a storage container.
                if (device != null)
                {
                    container = device.OpenContainer("Levels");
                    parent.Storage_Loc = container.Path;
                }

                // Get path to the file we want to load
                AFile = System.IO.Path.Combine(container.Path, file);
                // Reset first, so a missing file leaves Level at default values and the game state
                // untouched.
                Level = new Datuma();

                // loads the file
                if (System.IO.File.Exists(AFile))
                {
                    System.IO.FileStream fileStream = System.IO.File.Open(AFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                    try
                    {
                        XmlSerializer SerializerTheLevel = new XmlSerializer(typeof(Datuma));
                        Level = (Datuma)SerializerTheLevel.Deserialize(fileStream);

                        // Pushes the loaded values back into the running game.
                        parent.Menus.LevelsUnlocked = Level.NumberOfLevelsUnlocked;
                        parent.Menus.CompleatedGame = Level.HaveCompleatedGame;
                        parent.TotalScore = Level.score;
                    }
                    finally
                    {
                        // Closes the stream even when deserialization throws; the exception still
                        // reaches the caller.
                        fileStream.Close();
                    }
                }

                container.Dispose();
            }
        }

        public void Save(string file, bool loadfromstoragedevice, Microsoft.Xna.Framework.Storage.StorageDevice device)
        {
            Microsoft.Xna.Framework.Storage.StorageContainer container = device.OpenContainer("Levels");
            if (container != null)
            {
                parent.Storage_Loc = container.Path;
            }

            string AFile = System.IO.Path.Combine(container.Path, file);


            // Requires more than 153600 bytes (150 KiB) of free space before writing.
            if (container.StorageDevice.FreeSpace > 153600)
            {
                // FileMode.Create overwrites any earlier save.
                System.IO.FileStream fileStream = System.IO.File.Open(AFile, System.IO.FileMode.Create);

                try
                {
                    // Progress is captured at save time, not when the object was created.
                    Level = new Datuma(parent);

                    XmlSerializer SerializerTheLevel = new XmlSerializer(typeof(Datuma));
                    SerializerTheLevel.Serialize(fileStream, Level);
                }
                finally
                {
                    fileStream.Close();
                }
            }
            else
            {
                // Nothing is written on this path; the player is told why instead.
                parent.MessageBoxHander.NewMsg("Error", "Not enough free space to save progress.", "Please free up some space in order", "to save your progress");
            }

            container.Dispose();
        }


    }


}
