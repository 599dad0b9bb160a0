/*
 * Saves and loads game levels as XML. Datuma is a flat snapshot of the game's regions, objects,
 * backdrops, turrets and enemy emitters; its constructor builds it from the Game1 arrays and
 * XmlSerializer writes it. LevelData.Save and Load only record a path and raise request flags on
 * Game1, while SaveLevel and LoadLevel do the file work and clear those flags. LoadLevel
 * deserializes a Datuma and rebuilds each Game1 array in turn, raising PercentCompleate as it
 * goes. Empty Game1 slots are written with marker values (an empty rectangle, a layer or fire rate
 * of -1, an emitter position of (-9993, -9993)), and the loader checks these markers to leave
 * those slots null.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

using System.Xml.Serialization;
using System.IO;

namespace Level_Saving_And_Loading
{
    /// <summary>
    /// Every array is indexed by slot number and runs parallel to the others in its section, so
    /// objectpos[i], rotation[i] and mass[i] describe the same object. Each section's arrays are as
    /// long as its Number count.
    /// </summary>
    [Serializable()]
    public struct Datuma
    {
        /// <summary>
        /// Camera limits are copied to and from Game1's MinCamX, MaxCamX, MinCamY and MaxCamY.
        /// </summary>
        public int mincamx;
        public int mincamy;
        public int maxcamy;
        public int maxcamx;
        public Vector2[] StartLocations;//for each player
        /// <summary>
        /// Slot counts come from Game1's Pointer fields. Each count sizes the arrays of its
        /// section, and on load it becomes that section's loop bound.
        /// </summary>
        public Int32 NumberOfObjects;      
        public Int32 NumberOfRegions;
        public Int32 NumberOfBackdrops;
        public Int32 NumberOfTurrets;
        public Int32 NumberOfEnimeyEmitters;

        //Emitters
        public Vector2[] EnimeyEmitterpos;
        public byte[] EnimeyEmiiterType;
        public byte[] NumberOfEnemysToRelease;
        public float[] TimeToReleaseEnimy;
        public Boolean[] IsActivated;

        //Backdrops
        public float [] layer;
        public Vector2[] backdroppos;
        public Int32[] backdropimgid;
        public float [] backdroprotation;
        public Boolean[] LockTheXAxis;
        public Boolean[] LockTheYAxis;

        //Objects
        public Vector2[] objectpos;
        public float[] rotation;
        public Vector2[] vel;
        public Boolean[] Static;
        public float[] mass;
        public Int32[] imgid;
        public string[] type;
        public float[] friction;
        /// <summary>
        /// Turret section: a fire rate of -1 marks an empty slot.
        /// </summary>
        public float[] firerate;
        public Int32[] targetarea;
        public Vector2[] turretpos;
        //Moving platforms
        public Boolean[] _IsMovingPlatforms;
        /// <summary>
        /// Moving-platform data for each object. On load, a platform flagged here is placed at the
        /// midpoint of its start and end positions.
        /// </summary>
        public Vector2[] _StartPoss;
        public Vector2[] _EndPoss;

        /// <summary>
        /// Region section: an empty slot is stored as Rectangle.Empty, and its thetype and idnumber
        /// stay 0.
        /// </summary>
        public Rectangle[] regionpos;
        public Byte[] thetype;
        public Byte[] idnumber;
        /// <summary>
        /// Set to 1 by the constructor; the loader does not read it.
        /// </summary>
        public float FileVersion;



        /// <summary>
        /// Copies the live state of parent into the parallel arrays. Each section loops up to its
        /// Game1 pointer and copies fields from non-null slots. For a null slot it writes a marker
        /// into one field and leaves that slot's other entries at their defaults. StartLocs must
        /// hold at least four entries.
        /// </summary>
        public Datuma(ValmeRa.Game1 parent)
        {
            mincamx = parent.MinCamX;
            maxcamx = parent.MaxCamX;
            mincamy = parent.MinCamY;
            maxcamy = parent.MaxCamY;
            StartLocations = new Vector2[4];

            for(byte i = 0; i < 4; i++)
            {
                StartLocations[i] = parent.StartLocs[i];
            }

            FileVersion = 1;
            NumberOfObjects = parent.ObjectPointer;
            NumberOfRegions = parent.RegionPointer;
            NumberOfBackdrops = parent.BackdropPointer;
            NumberOfEnimeyEmitters = parent.EnimeyEmitterPointer;
            NumberOfTurrets = parent.TurretPointer;
            regionpos = new Rectangle[NumberOfRegions];
            thetype = new Byte[NumberOfRegions];
            idnumber = new Byte[NumberOfRegions];

            for(Int32 i = 0; i < NumberOfRegions; i++)
            {
                if(parent.GameRegions[i] != null)
                {
                    regionpos[i] = parent.GameRegions[i].Rect;
                    thetype[i] = parent.GameRegions[i].Type;
                    idnumber[i] = parent.GameRegions[i].idnumber;
                }
                else
                    regionpos[i] = Rectangle.Empty;
            }

            objectpos = new Vector2[NumberOfObjects];
            rotation = new float[NumberOfObjects];
            vel = new Vector2[NumberOfObjects];
            Static = new Boolean[NumberOfObjects];
            imgid = new Int32[NumberOfObjects];
            mass = new float[NumberOfObjects];
            type = new String[NumberOfObjects];
            friction = new float[NumberOfObjects];
            _IsMovingPlatforms = new bool[NumberOfObjects];
            _StartPoss = new Vector2[NumberOfObjects];
            _EndPoss = new Vector2[NumberOfObjects];
            for(Int32 i = 0; i < NumberOfObjects; i++)
            {
                if (parent.GameObjects[i] != null)
                {
                    objectpos[i] = parent.GameObjects[i].body.Position;
                    rotation[i] = parent.GameObjects[i].body.Rotation;
                    vel[i] = parent.GameObjects[i].body.LinearVelocity;
                    Static[i] = parent.GameObjects[i].body.IsStatic;
                    mass[i] = parent.GameObjects[i].body.Mass;
                    imgid[i] = parent.GameObjects[i].imgid;
                    type[i] = parent.GameObjects[i].type;
                    friction[i] = parent.GameObjects[i].Col.FrictionCoefficient;
                    _IsMovingPlatforms[i] = parent.GameObjects[i]._IsMovingPlatform;
                    _EndPoss[i] = parent.GameObjects[i]._EndPos;
                    _StartPoss[i] = parent.GameObjects[i]._StartPos;
                }
                else
                    objectpos[i] = new Vector2(-999999, -999999);
            }

            layer = new float[NumberOfBackdrops];
            backdroppos = new Vector2[NumberOfBackdrops];
            backdropimgid = new Int32[NumberOfBackdrops];
            backdroprotation = new float[NumberOfBackdrops];
            LockTheXAxis = new Boolean[NumberOfBackdrops];
            LockTheYAxis = new Boolean[NumberOfBackdrops];
            for(Int32 i = 0; i < NumberOfBackdrops; i++)
            {
                if (parent.GameBackDrops[i] != null)
                {
                    layer[i] = parent.GameBackDrops[i].Layer;
                    backdroppos[i] = parent.GameBackDrops[i].Pos;
                    backdropimgid[i] = parent.GameBackDrops[i].imgid;
                    // Backdrop rotation is always written as 0, and the loader does not read it.
                    backdroprotation[i] = 0.0f;
                    LockTheXAxis[i] = parent.GameBackDrops[i].LockXAxis;
                    LockTheYAxis[i] = parent.GameBackDrops[i].LockYAxis;

                }
                else
                    layer[i] = -1;
                
            }


            firerate = new float[NumberOfTurrets];
            targetarea = new Int32[NumberOfTurrets];
            turretpos = new Vector2[NumberOfTurrets];
            for(Int32 i = 0; i < NumberOfTurrets; i++)
            {
                if(parent.GameTurrets[i] != null)
                {
                    firerate[i] = parent.GameTurrets[i].FireRate;
                    targetarea[i] = parent.GameTurrets[i].TargetArea;
                    turretpos[i] = parent.GameTurrets[i].TurretGunBody.Position;
                }
                else
                    firerate[i] = -1;
            }

            EnimeyEmitterpos = new Vector2[NumberOfEnimeyEmitters];
            EnimeyEmiiterType = new byte[NumberOfEnimeyEmitters];
            NumberOfEnemysToRelease = new byte[NumberOfEnimeyEmitters];
            TimeToReleaseEnimy = new float[NumberOfEnimeyEmitters];
            IsActivated = new Boolean[NumberOfEnimeyEmitters];
            // Uses EnimeyEmitterPointer, which holds the same value as NumberOfEnimeyEmitters set
            // above, so the indices stay inside the new arrays.
            for(Int32 i = 0; i < parent.EnimeyEmitterPointer; i++)
            {
                if(parent.GameEnimeyEmitters[i] != null)
                {
                    EnimeyEmitterpos[i] = parent.GameEnimeyEmitters[i].body.Position;
                    EnimeyEmiiterType[i] = parent.GameEnimeyEmitters[i].EnemyType;
                    NumberOfEnemysToRelease[i] = parent.GameEnimeyEmitters[i].Base_Amout_Remaing;
                    TimeToReleaseEnimy[i] = parent.GameEnimeyEmitters[i].TimeRequiredToRelease;
                    IsActivated[i] = parent.GameEnimeyEmitters[i].BaseActiavated;
                }
                else
                    EnimeyEmitterpos[i] = new Vector2(-9993, -9993);
            }
        }
    }
    /// <summary>
    /// Holds the last saved or loaded Datuma and the flags that decide where LoadLevel reads from.
    /// Default_File_Loc is the title-relative fallback level, used when the requested file does not
    /// exist.
    /// </summary>
    [Serializable()]
    public class LevelData
    {
        /// <summary>
        /// Rough progress of LoadLevel. It is reset to 0 at the start and set to 100 once every
        /// section has loaded.
        /// </summary>
        public float PercentCompleate;
        public Datuma Level;
        public ValmeRa.Game1 parent;
        private Boolean viewmode = false;
        /// <summary>
        /// Stored by Load for LoadLevel. When true, the file is read from the user storage
        /// container instead of the title folder.
        /// </summary>
        private Boolean fromStorageDevice;
        public String Default_File_Loc = "";

        public LevelData(ValmeRa.Game1 TheParent, string BlankLevelLoc)
        {
            parent = TheParent;
            Default_File_Loc = BlankLevelLoc;
        }
        /// <summary>
        /// Only queues the load. It clears ParashootMode, stores the path in
        /// _Thread_Physics_SavePath and raises _Thread_Physics_LoadMapRequest. LoadLevel reads the
        /// file later and clears that flag.
        /// </summary>
        public void Load(string file, Boolean loadfromstoragedevice , Boolean ViewMode)
        {
            parent.ParashootMode = false;
            parent._Thread_Physics_LoadMapRequest = true;
            viewmode = ViewMode;
            fromStorageDevice = loadfromstoragedevice;
            parent._Thread_Physics_SavePath = file;
        }

        /// <summary>
        /// Start positions of the players present during loading. After the file is closed, these
        /// positions are applied to all four player bodies.
        /// </summary>
        Vector2[] tmploc = new Vector2[4];
        /// <summary>
        /// Rebuilds the level from a file. The physics simulator is cleared before reading, so
        /// every body is recreated from the file. Player reboots, camera limits, regions, objects,
        /// backdrops, turrets and emitters are restored in that order. A null file skips everything
        /// except the flag and counter resets.
        /// </summary>
        public void LoadLevel(string file, StorageDevice device)
        {
            parent._Thread_Physics_LoadMapRequest = false;
            PercentCompleate = 0;
            parent._currentfilepath = file;
            parent._Loading_Screen_Bonus_Points = 0;
            if (file != null)
            {
                String filePath;
                StorageContainer container = null;
                // The container is opened only when a device was given and Load asked for
                // storage-device loading. The finally block disposes it under the same condition.
                if (device != null &(fromStorageDevice))
                {
                    container = device.OpenContainer("Levels");
                }
                // Storage-device paths are joined to the container folder. Other paths are
                // resolved against the title install folder, with backslashes turned into forward
                // slashes.
                if(fromStorageDevice)
                    filePath = Path.Combine(container.Path, file);
                else
                    filePath = Path.Combine(StorageContainer.TitleLocation, file.Replace('\\', '/'));

                parent.physicsSimulator.Clear();


                // A missing file falls back to the blank level given to the constructor, which is
                // always looked up in the title folder.
                if(!File.Exists(filePath))
                {
                    filePath = Path.Combine(StorageContainer.TitleLocation, Default_File_Loc.Replace('\\', '/'));
                }
                parent.storageloc = StorageContainer.TitleLocation;

                // Each load advances Day_Night by one and restarts Game_Parashoot_In with its
                // timer at 0.
                parent.Day_Night++;
                parent.Game_Parashoot_In = true;
                parent.Game_Parashoot_In_Timer = 0;


                // Open the file

                FileStream stream = File.Open(filePath, FileMode.Open,FileAccess.Read);

                // The finally block closes the stream and disposes the container even if
                // deserialization or rebuilding throws.
                try
                {
                    parent.PlayerAccurcy = 0;
                    parent.PlayerShotsFired = 0;
                    parent.PlayerShotsHit = 0;
                    // Read the XML data from the stream
                    XmlSerializer serializer = new XmlSerializer(typeof(Datuma));
                    Level = new Datuma();
                    Level = (Datuma)serializer.Deserialize(stream);

                    //load stuffs
                    
                    for(Int32 i = 0; i < 4; i++)
                    {
                        // All four start locations are restored even for absent players, so the
                        // file must hold at least four.
                        parent.StartLocs[i] = Level.StartLocations[i];
                    }
                    for(Int32 i = 0; i < parent.NumberOfPlayers; i++)
                    {
                        if(parent.Players[i] != null)
                        {
                            // Each present player among the first NumberOfPlayers is rebooted at
                            // its saved start location, and that location is remembered in tmploc.
                            parent.Players[i].Reboot(Level.StartLocations[i], 20, parent.Content.Load<Texture2D>("imgs\\mobs\\player"), parent);
                            tmploc[i] = Level.StartLocations[i];
                        }
                    }

                    parent.MaxCamX = Level.maxcamx;
                    parent.MaxCamY = Level.maxcamy;
                    parent.MinCamX = Level.mincamx;
                    parent.MinCamY = Level.mincamy;
                    // A MinCamX of 0 is replaced with -20; any other value is kept.
                    if(parent.MinCamX == 0)
                    {
                        parent.MinCamX = -20;
                    }
                    // The pointers are replaced with the file's counts before the rebuild loops,
                    // which use them as bounds. ObjectPointer is handled separately below because
                    // adding objects advances it.
                    parent.BackdropPointer = Level.NumberOfBackdrops;
                    parent.RegionPointer = Level.NumberOfRegions;
                    parent.TurretPointer = Level.NumberOfTurrets;
                    parent.EnimeyEmitterPointer = Level.NumberOfEnimeyEmitters;

                    // Existing enemies are dropped by nulling their slots; Enimeypointer itself
                    // keeps its value.
                    for(Int32 i = 0; i < parent.Enimeypointer; i++)
                    {
                        if(parent.GameEnimeys[i] != null)
                        {
                            parent.GameEnimeys[i] = null;
                        }
                    }

                    //At 2% finished
                    PercentCompleate = 2;
                    for (Int32 i = 0; i < parent.RegionPointer; i++)
                    {
                        if (Level.regionpos[i] != Rectangle.Empty & Level.regionpos[i] != Rectangle.Empty & i < parent.RegionPointer)
                        {
                            // A region is recreated at its rectangle's corner plus 50 on each
                            // axis, so a rectangle at (200, 300) gives (250, 350), and then its id
                            // is restored. Progress in this loop scales from 0 to 30.
                            parent.GameRegions[i] = new ValmeRa.RegionClass(Level.thetype[i], new Vector2(Level.regionpos[i].X + 50, Level.regionpos[i].Y + 50), parent);
                            parent.GameRegions[i].idnumber = Level.idnumber[i];
                            PercentCompleate = (((float)i) / ((float)parent.RegionPointer)) * 30;
                        }
                        else
                        {
                            parent.GameRegions[i] = null;
                        }
                    }

                    PercentCompleate = 3;
                    // Every old object slot is cleared and ObjectPointer is reset to 0, so the
                    // objects from the file fill the array from slot 0.
                    for (Int32 i = 0; i < parent.ObjectPointer; i++)
                    {
                        parent.GameObjects[i] = null;
                    }
                    parent.ObjectPointer = 0;
                    for (Int32 i = 0; i < Level.NumberOfObjects; i++)
                    {
                        // The editor button state is primed with the saved image id and zero
                        // rotation before each AddObject call. The code then treats ObjectPointer
                        // - 1 as the newly added object.
                        parent.ButtonHandler.buttonSelect = 0;
                        parent.ButtonHandler.Buttons[0].cursel = Level.imgid[i];
                        parent.ButtonHandler.Rotation = 0;
                        // Positions are rounded to whole units by Convert.ToInt32, which rounds
                        // halves to even: 12.5 becomes 12 and 13.5 becomes 14.
                        parent.AddObject(Level.Static[i], new Vector2(Convert.ToInt32(Level.objectpos[i].X), Convert.ToInt32(Level.objectpos[i].Y)));
                        parent.GameObjects[parent.ObjectPointer - 1].body.Rotation = Level.rotation[i];
                        parent.GameObjects[parent.ObjectPointer - 1].body.LinearVelocity = Level.vel[i];
                        // A saved mass of 0 becomes 10. Mass is then truncated to an integer, so
                        // 2.7 is set as 2.
                        if(Level.mass[i] == 0)
                        {
                            Level.mass[i] = 10;
                        }
                        parent.GameObjects[parent.ObjectPointer - 1].body.Mass = (Int32)Level.mass[i];
                        // Moment of inertia of a solid rectangle, mass × (width² + height²) / 12.
                        // For example, mass 10 and size 40×20 give 10 × 2000 / 12 ≈ 1666.7.
                        parent.GameObjects[parent.ObjectPointer - 1].body.MomentOfInertia = (parent.GameObjects[parent.ObjectPointer - 1].body.Mass * (
                                parent.GameObjects[parent.ObjectPointer - 1].size.X * 
                                parent.GameObjects[parent.ObjectPointer - 1].size.X + 
                                parent.GameObjects[parent.ObjectPointer - 1].size.Y* 
                                parent.GameObjects[parent.ObjectPointer - 1].size.Y))/12.0f;
                        // Friction, moving-platform, backdrop-lock and activation arrays are
                        // checked for null. When a file lacks those elements they stay null, and
                        // the objects keep the values they were created with.
                        if(Level.friction != null)
                        {
                            parent.GameObjects[i].Col.FrictionCoefficient = Level.friction[i];
                        }
                        
                        // Object progress runs from 3 to 95: object 5 of 10 gives 5 / 10 × 92 + 3
                        // = 49.
                        PercentCompleate = (((float)i) / ((float)Level.NumberOfObjects)) * 92 + 3;

                        if(Level._IsMovingPlatforms != null)
                        {
                            parent.GameObjects[i]._IsMovingPlatform = Level._IsMovingPlatforms[i];
                            parent.GameObjects[i]._EndPos = Level._EndPoss[i];
                            parent.GameObjects[i]._StartPos = Level._StartPoss[i];
                            if(Level._IsMovingPlatforms[i])
                            {
                                // A moving platform starts halfway between its ends, so start (0,
                                // 0) and end (100, 40) place it at (50, 20).
                                parent.GameObjects[i].body.Position = (Level._StartPoss[i] + Level._EndPoss[i])/2;
                            }
                        }
                    }

                    PercentCompleate = 95;
                    for (Int32 i = 0; i < parent.BackdropPointer; i++)
                    {
                        // A backdrop is rebuilt only when the layer array covers every slot and
                        // the slot's layer is not the -1 marker; otherwise the slot is set to
                        // null. Progress here runs from 70 to 80.
                        if (Level.layer.Length >= parent.BackdropPointer && Level.layer[i] != -1 && i < parent.BackdropPointer)
                        {
                            parent.GameBackDrops[i] = new ValmeRa.backdropclass(Level.layer[i], Level.backdroppos[i], Level.backdropimgid[i]);
                            if(Level.LockTheXAxis != null)
                            {
                                parent.GameBackDrops[i].LockXAxis = Level.LockTheXAxis[i];
                            }
                            if(Level.LockTheYAxis != null)
                            {
                                parent.GameBackDrops[i].LockYAxis = Level.LockTheYAxis[i];
                            }
                            PercentCompleate = (((float)i) / ((float)parent.BackdropPointer)) * 10 + 70;
                        }
                        else
                            parent.GameBackDrops[i] = null;

                    }
                    for(Int32 i = 0; i < parent.TurretPointer; i++)
                    {
                        // Turrets follow the same rule, with a fire rate of -1 as the empty
                        // marker. Each turret is rebuilt at its saved gun position, and progress
                        // runs from 80 to 90.
                        if(Level.firerate.Length >= parent.TurretPointer && Level.firerate[i] != -1 && i < parent.TurretPointer)
                        {
                            parent.GameTurrets[i] = new ValmeRa.Turretclass(parent, Level.turretpos[i]);
                            parent.GameTurrets[i].FireRate = Level.firerate[i];
                            parent.GameTurrets[i].TargetArea = Level.targetarea[i];
                            PercentCompleate = (((float)i) / ((float)parent.TurretPointer)) * 10 + 80;
                        }
                        else
                        {
                            parent.GameTurrets[i] = null;
                        }
                    }

                    PercentCompleate = 96;
                    for (Int32 i = 0; i < parent.EnimeyEmitterPointer; i++)
                    {
                        // An emitter slot whose position equals the (-9993, -9993) marker written
                        // by Datuma is left null. Progress here runs from 95 to 100.
                        if (Level.EnimeyEmitterpos[i] != new Vector2(-9993, -9993) & i < parent.EnimeyEmitterPointer)
                        {
                            parent.GameEnimeyEmitters[i] = new ValmeRa.Enimy_Emitter(parent, Level.EnimeyEmitterpos[i]);
                            parent.GameEnimeyEmitters[i].EnemyType = Level.EnimeyEmiiterType[i];
                            parent.GameEnimeyEmitters[i].Base_Amout_Remaing = Level.NumberOfEnemysToRelease[i];
                            parent.GameEnimeyEmitters[i].TimeRequiredToRelease = Level.TimeToReleaseEnimy[i];
                            if(Level.IsActivated != null)
                            {
                                parent.GameEnimeyEmitters[i].BaseActiavated = Level.IsActivated[i];
                            }
                            PercentCompleate = (((float)i) / ((float)parent.EnimeyEmitterPointer)) * 5 + 95;
                        }
                        else
                        {
                            parent.GameEnimeyEmitters[i] = null;
                        }
                    }

                    //All beter and load at 100%

                    PercentCompleate = 100;

                }
                finally
                {
                    stream.Close();
                    if (device != null & fromStorageDevice)
                    {
                        container.Dispose();
                    }
                }

                // Leaves no editor button selected, since the selection primed above was only
                // needed for adding objects.
                parent.ButtonHandler.buttonSelect = -1;
                for(int i = 0; i < 4; i++)
                {
                    // All four player bodies are moved to the tmploc positions recorded during the
                    // reboot step.
                    parent.Players[i].body.Position = tmploc[i];
                }
            }
        }
        /// <summary>
        /// Only queues the save by storing the path and raising _Thread_Physics_SaveMapRequest.
        /// SaveLevel writes the file and clears that flag.
        /// </summary>
        public void Save(String file)
        {
            parent._Thread_Physics_SavePath = file;
            parent._Thread_Physics_SaveMapRequest = true;
        }
        /// <summary>
        /// Writes a fresh Datuma snapshot of the current game into the Levels container on the
        /// given device. FileMode.Create replaces any existing file of the same name.
        /// </summary>
        public void SaveLevel(string file, StorageDevice device)
        {
            parent._Thread_Physics_SaveMapRequest = false;
            // Open a storage container
            StorageContainer container = device.OpenContainer("Levels");

            // Get the path of the save game
            string filePath = Path.Combine(container.Path, file);

            // Open the file, creating it if necessary
            if (container.StorageDevice.FreeSpace > (200 * 1024))
            {
                // The file is written only when more than 200 × 1024 = 204,800 bytes are free.
                // Otherwise a message box reports the lack of space and nothing is written.
                FileStream stream = File.Open(filePath, FileMode.Create);

                try
                {
                    // Convert the object to XML data and put it in the stream
                    Level = new Datuma(parent);
                    // The snapshot is also kept in Level, so the data last saved stays on this
                    // object.
                    XmlSerializer serializer = new XmlSerializer(typeof(Datuma));
                    serializer.Serialize(stream, Level);
                }
                finally
                {
                    // Close the file
                    stream.Close();
                }
            }
            else
            {
                parent.MessageBoxHander.NewMsg("Error", "There is not enough free space", "to save the file");
            }
            // Dispose the container, to commit changes
            container.Dispose();
        }
    }
}
