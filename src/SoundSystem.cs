/*
 * Plays background music through an XACT engine and short sound effects through SoundEffect
 * objects. SoundSystem loads the engine, the banks and one Cue per track name. Its Update, called
 * once per frame, follows the requested mode: a mode change stops the current cue and starts a
 * track chosen from the per-mode history in lasttracks, and a cue that has finished is replaced by
 * the next track for that mode. Music is silenced through the "Music" category whenever the
 * MediaPlayer is playing, and restored once it stops. The nested EffectsSystemClass loads every
 * effect up front and scales each play by EffectVolume on a 0 to 10 scale.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace ValmeRa
{
    public class SoundSystem
    {
        /// <summary>
        /// Size of Tracks, tracklist and lasttracks; it must match the four track names the
        /// constructor assigns.
        /// </summary>
        private const int NumberOfTracks = 4;
        public EffectsSystemClass EffectSystem;
        public AudioEngine engine;       
        public SoundBank soundBank;
        public WaveBank waveBank;   
        /// <summary>
        /// Compared case-sensitively in Update; the constructor replaces this value with "menu",
        /// the spelling that Update's menu branch matches.
        /// </summary>
        private string Mode = "Menu";
        /// <summary>
        /// Starts empty so the first Update sees Mode differ from it and starts the opening track.
        /// </summary>
        private string LastMode = "";     
        public Cue[] Tracks;
        /// <summary>
        /// Last track index played in each mode: slot 0 for "menu", slot 1 for "game1". Update
        /// reads it on entering a mode to pick the next track.
        /// </summary>
        private byte[] lasttracks;
        Random NextTrack = new Random();
        string[] tracklist;
        /// <summary>
        /// Index into Tracks and tracklist of the cue Update is playing or watching. It starts at
        /// 1, so the first menu entry, with lasttracks[0] still 0, plays tracklist[1].
        /// </summary>
        public byte currenttrack = 1;
        AudioCategory MusicLevel;
        public bool IsMute;
        private Game1 parent;

        /// <summary>
        /// Music volume on a 0 to 10 scale, divided by 10 to give the category's 0.0 to 1.0 level.
        /// </summary>
        public int MusicVolume = 10;
        private bool play = true;

        public SoundSystem(ContentManager Content, Game1 theparent)
        {
            this.parent = theparent;
            this.EffectSystem = new EffectsSystemClass(Content);

            // MusicVolume still holds 10 from its initializer here, so play starts true.
            if (this.MusicVolume == 0)
                play = false;
            else
                play = true;

            this.Tracks = new Cue[NumberOfTracks];

            this.tracklist = new string[NumberOfTracks];
            this.lasttracks = new byte[NumberOfTracks];

           
            
            // Setting up the XACT audio engine and banks.
           this.engine = new AudioEngine("Content\\Audio\\AudioEngin.xgs");

            this.soundBank = new SoundBank(engine, "Content\\audio\\Sound Bank.xsb");
            this.waveBank = new WaveBank(engine, "Content\\audio\\Wave Bank.xwb");

            // A list of all the music we have in the game.   
            this.tracklist[0] = "track2";
            this.tracklist[1] = "track1";
            this.tracklist[2] = "track3";
            this.tracklist[3] = "track4";

            // setting up the tracks so we can play them.
            for (int x = 0; x < NumberOfTracks; x++)
            {
                // Each Cue is fetched by name from the sound bank. A Cue plays only once, so
                // Update fetches a new one before an index is played again.
                this.Tracks[x] = this.soundBank.GetCue(this.tracklist[x]);
            }

            for (int x = 0; x < NumberOfTracks; x++)
                this.lasttracks[x] = 0;

            


            // Volume is set on the XACT "Music" category rather than on each Cue, so UpdateVolume
            // and MuteVolume affect whichever track is playing.
            this.MusicLevel = this.engine.GetCategory("Music");

            // Setting the music volume.

            this.MusicLevel.SetVolume(this.MusicVolume / 10f);
            // With LastMode still empty, the next Update treats this as a mode change and starts a
            // track.
            this.Mode = "menu";

        }


        /// <summary>
        /// Stopping the cue is enough: the next Update finds it stopped in the same mode and moves
        /// on to the following track for that mode.
        /// </summary>
        public void SkipTrack()
        {
            Tracks[currenttrack].Stop(AudioStopOptions.Immediate);
        }

        /// <summary>
        /// The switch takes effect on the next Update, which compares Mode with LastMode; while
        /// play is false the request is dropped.
        /// </summary>
        public void setmode(string inmode)
        {
            if (play)
                this.Mode = inmode;
        }

        /// <summary>
        /// Dividing by 10f keeps the result fractional: MusicVolume 7 gives 0.7, where integer
        /// division would give 0.
        /// </summary>
        public void UpdateVolume()
        {
            this.MusicLevel.SetVolume(this.MusicVolume / 10f);
        }


        /// <summary>
        /// Sets IsMute so Update can later restore the level. Update clears the mute on any frame
        /// where it is set and the MediaPlayer is stopped.
        /// </summary>
        public void MuteVolume()
        {
            this.IsMute = true;
            this.MusicLevel.SetVolume(0f);
        }

       
        // Updates the sound system.
        public void Update()
        {
            if(play)
            {
                // When the MediaPlayer plays its own song, the game music is muted rather than
                // stopped, so its cue keeps running silently.
                if (!IsMute)
                {
                    if (MediaPlayer.State == MediaState.Playing)
                    {
                            this.MuteVolume();
                    }
                }
                else
                {
                    // The saved MusicVolume is restored only once the MediaPlayer has stopped; a
                    // paused MediaPlayer leaves the music muted.
                    if (MediaPlayer.State == MediaState.Stopped)
                    {
                            this.UpdateVolume();
                            this.IsMute = false;
                    }

                }
                // A mode change is handled once, because LastMode is set to Mode at the end of
                // every frame on which play is true.
                if (this.Mode != this.LastMode)
                {
                    // Stops immediately rather than letting the track fade, then replaces the
                    // stopped cue with a fresh one so this index can be played again later.
                    this.Tracks[currenttrack].Stop(AudioStopOptions.Immediate);
                    this.Tracks[currenttrack] = soundBank.GetCue(this.tracklist[currenttrack]);

                    // Example: the first menu entry finds lasttracks[0] at 0, so it keeps
                    // currenttrack and stores it; the next entry finds a nonzero value and plays
                    // track 0.
                    if (this.Mode == "menu")
                    {
                        if (this.lasttracks[0] != 0)
                            currenttrack = 0;
                        lasttracks[0] = currenttrack;
                    }

                    // Entries into "game1" step through 1, 2, 3 and back to 1 using the stored
                    // index: a stored 2 gives 3, a stored 1 gives 2, and anything else gives 1.
                    if (this.Mode == "game1")
                    {
                        if (this.lasttracks[1] == 2)
                            currenttrack = 3;
                        else if (this.lasttracks[1] == 1)
                            currenttrack = 2;
                        else
                            currenttrack = 1;

                        this.lasttracks[1] = currenttrack;
                    }
                    // Modes without a branch above keep currenttrack, so the same index restarts
                    // from the beginning.
                    this.Tracks[currenttrack].Play();
                }
                else
                {
                    // IsStopped becomes true when a track ends or SkipTrack stops it; only then is
                    // the next track chosen.
                    if (this.Tracks[currenttrack].IsStopped)
                    {
                        // The finished cue is replaced before currenttrack changes, so the slot
                        // that just played holds a playable cue for next time.
                        this.Tracks[currenttrack] = soundBank.GetCue(tracklist[currenttrack]);

                        // In the menu the tracks alternate between 0 and 1, and the choice is
                        // stored for the next menu entry.
                        if (this.Mode == "menu")
                        {
                            if (currenttrack == 0)
                                currenttrack = 1;

                            else
                                currenttrack = 0;
                            this.lasttracks[0] = currenttrack;
                        }


                        // In "game1" the tracks alternate: 3 follows 2, and 2 follows anything
                        // else.
                        if (this.Mode == "game1")
                        {
                            if (currenttrack == 2)
                                currenttrack = 3;

                            else
                                currenttrack = 2;
                            this.lasttracks[1] = currenttrack;
                        }

                        if (this.Mode == "game2")
                        {

                            if (currenttrack == 4)
                                currenttrack = 5;

                            else
                                currenttrack = 4;
                            this.lasttracks[2] = currenttrack;

                        }

                        if (this.Mode == "leveleditor")
                        {
                            ++currenttrack;
                            if (currenttrack > 6)
                                currenttrack = 0;
                        }

                        // Incase a error was made. It's good proticce to add error handling.
                        if (this.currenttrack == 4)
                            this.currenttrack = 3;

                        this.Tracks[currenttrack].Play();
                    }
                }

                this.LastMode = this.Mode;
            }
            else
            {
                // With play false no new track starts, and a cue that is still playing is stopped.
                if (Tracks[currenttrack].IsPlaying)
                    Tracks[currenttrack].Stop(AudioStopOptions.Immediate);
            }

        }


        // For all the sounds effects.
        public class EffectsSystemClass
        {
            /// <summary>
            /// Effect volume on a 0 to 10 scale. Each play divides it by 10 and multiplies by a
            /// per-effect factor, so 7 gives 0.56 for ambients, 0.21 for footsteps and 0.49 for the
            /// jump.
            /// </summary>
            public int EffectVolume = 7;

            public SoundEffect SplashScreenStart;
            public SoundEffect TurretFire;
            public SoundEffect MettleHit1;
            public SoundEffect WoodHit1;
            public SoundEffect TickSound;
            SoundEffect JumpEffect;
            public SoundEffect GunFire;
            public SoundEffect Land;
            public SoundEffect BoxBang;           
            public SoundEffect[] Exsplotions;
            SoundEffect[] Walking;
            public SoundEffect[] Animal_Ambient = new SoundEffect[5];
            
            public SoundEffect[] Night_Animal_Ambient = new SoundEffect[10];
            public SoundEffect Teleport;

            public SoundEffect Ui_Up_Down;
            public SoundEffect Ui_Click;
            public SoundEffect Ui_Error2;
            public SoundEffect Ui_Back;
            public SoundEffect Plant_Fire;
            public SoundEffect InvisbleSound;
            public SoundEffect EnimeyEmitterFire;
            
            /// <summary>
            /// Index of the next footstep clip in Walking, which WalingSound keeps within 0 to 4.
            /// </summary>
            byte currentWalkingEffect;
            double walkingDt;
            public SoundEffect PickUpCoin;
            /// <summary>
            /// A single looped instance, so callers start and stop the same sound rather than
            /// creating new ones.
            /// </summary>
            public SoundEffectInstance wind;
            public SoundEffect DieEffect;
          
            public Random randomNumber = new Random();

            /// <summary>
            /// Milliseconds gathered since the last ambient clip.
            /// </summary>
            float TimeSincePlayAmbents;
            /// <summary>
            /// Loads every effect through the content manager at construction, so a missing asset
            /// fails here rather than during play.
            /// </summary>
            public EffectsSystemClass(ContentManager Content)
            {
                this.DieEffect = Content.Load<SoundEffect>("audio\\effects\\die");
                // Only the instance is kept, and IsLooped is set before the instance is ever
                // played.
                this.wind = Content.Load<SoundEffect>("Audio\\Effects\\wind").CreateInstance();
                this.wind.IsLooped = true;

                this.PickUpCoin = Content.Load<SoundEffect>("Audio\\Effects\\UI_Misc12");
                this.InvisbleSound = Content.Load<SoundEffect>("Audio\\Effects\\invins");
               

                this.Animal_Ambient[0] = Content.Load<SoundEffect>("Audio\\Effects\\NightAmbientCreatureOneShot_02");
                this.Animal_Ambient[1] = Content.Load<SoundEffect>("Audio\\Effects\\AfternoonAmbientBirdOneShot_07");
                this.Animal_Ambient[2] = Content.Load<SoundEffect>("Audio\\Effects\\AfternoonAmbientBirdOneShot_08");
                this.Animal_Ambient[3] = Content.Load<SoundEffect>("Audio\\Effects\\AfternoonAmbientBirdOneShot_09");
                this.Animal_Ambient[4] = Content.Load<SoundEffect>("Audio\\Effects\\AfternoonAmbientBirdOneShot_10");

                // Builds names ending 01 to 09 by putting a zero before x+1. The tenth name has no
                // extra zero, so it is loaded separately below.
                for (int x = 0; x < 9; x++)
                {
                    Night_Animal_Ambient[x] = Content.Load<SoundEffect>("Audio\\Effects\\Night\\NightAmbientCreatureOneShot_0" + (x+1).ToString()); ;
                }
                this.Night_Animal_Ambient[9] = Content.Load<SoundEffect>("Audio\\Effects\\Night\\NightAmbientCreatureOneShot_10");

                this.Plant_Fire = Content.Load<SoundEffect>("Audio\\Effects\\Plant_fire");
                this.Ui_Back = Content.Load<SoundEffect>("Audio\\Effects\\ui\\Ui_Clicks12");
                this.Ui_Up_Down = Content.Load<SoundEffect>("Audio\\Effects\\ui\\UI_Clicks06");
                this.Ui_Click = Content.Load<SoundEffect>("Audio\\Effects\\ui\\UI_Clicks11");
                this.Ui_Error2 = Content.Load<SoundEffect>("Audio\\Effects\\ui\\UIerror2");
               
                this.TickSound = Content.Load<SoundEffect>("Audio\\Effects\\Tick");
                this.SplashScreenStart = Content.Load<SoundEffect>("Audio\\Effects\\WeirdMetalicSelect");

                this.TurretFire = Content.Load<SoundEffect>("Audio\\Effects\\turretfire");
                this.MettleHit1 = Content.Load<SoundEffect>("Audio\\Effects\\bangmvm");
                this.WoodHit1 = Content.Load<SoundEffect>("Audio\\Effects\\boxbang");

                // Loads the same asset as WoodHit1.
                this.BoxBang = Content.Load<SoundEffect>("Audio\\Effects\\boxbang");
               
                this.Teleport = Content.Load<SoundEffect>("Audio\\Effects\\teleportsound");
               
               this.Walking = new SoundEffect[5];
                
                this.Walking[0] = Content.Load<SoundEffect>("audio\\effects\\concrete\\Footstep_Concrete_01");
                this.Walking[1] = Content.Load<SoundEffect>("audio\\effects\\concrete\\Footstep_Concrete_02");
                this.Walking[2] = Content.Load<SoundEffect>("audio\\effects\\concrete\\Footstep_Concrete_03");
                this.Walking[3] = Content.Load<SoundEffect>("audio\\effects\\concrete\\Footstep_Concrete_04");
                this.Walking[4] = Content.Load<SoundEffect>("audio\\effects\\concrete\\Footstep_Concrete_05");

                this.GunFire = Content.Load<SoundEffect>("audio\\effects\\fire");
                
                this.Exsplotions = new SoundEffect[4];
                this.Exsplotions[0] = Content.Load<SoundEffect>("audio\\effects\\explo\\explo1");
                this.Exsplotions[1] = Content.Load<SoundEffect>("audio\\effects\\explo\\explo2");
                this.Exsplotions[2] = Content.Load<SoundEffect>("audio\\effects\\explo\\explo3");
                this.Exsplotions[3] = Content.Load<SoundEffect>("audio\\effects\\explo\\explo4");

                // Landing reuses the first concrete footstep clip.
                this.Land = Content.Load<SoundEffect>("audio\\effects\\concrete\\Footstep_Concrete_01");
                this.JumpEffect = Content.Load<SoundEffect>("audio\\effects\\jumpeffect");
            }
            

            /// <summary>
            /// Meant to be called every frame. It adds the frame's elapsed milliseconds and plays
            /// one random clip once the total passes 8000 ms.
            /// </summary>
            public void PlayAmbents(ref GameTime time,Game1 theparent)
            {
                TimeSincePlayAmbents += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (TimeSincePlayAmbents > 8000f)
                {
                    // NightPer below 128 picks from the five day clips, otherwise from the ten
                    // night clips. Next(n) returns 0 to n-1, which matches each array's length.
                    if (theparent.NightPer < 128f)
                    {
                        this.Animal_Ambient[randomNumber.Next(5)].Play((this.EffectVolume / 10f) * 0.8f, 0f, 0f);
                    }
                    else
                    {
                        this.Night_Animal_Ambient[randomNumber.Next(10)].Play((this.EffectVolume / 10f) * 0.8f, 0f, 0f);
                    }

                    // Resetting to zero drops any time beyond 8000 ms, so clips are at least eight
                    // seconds apart.
                    TimeSincePlayAmbents = 0f; 
                }
            }
           
            /// <summary>
            /// Called each frame while walking. No time is added on the frame a step plays, so with
            /// 20 ms frames the count reaches 320 after 16 frames and the next frame plays: one
            /// footstep every 17 frames, about 340 ms.
            /// </summary>
            public void WalingSound(ref GameTime time)
            {
                // We set a delay so the sound effect don't sound as crappy if the game is running slow.
                if (walkingDt > 300)
                {
                    walkingDt = 0.0;
                    // The post-increment plays the current index and then advances it; the check
                    // below wraps it from 5 back to 0, so clips 0 to 4 repeat in order.
                    Walking[currentWalkingEffect++].Play((EffectVolume / 10f) * 0.3f, 0f, 0f);
                            
                    
                    
                    if (currentWalkingEffect >= 5)
                        currentWalkingEffect = 0;
                }
                else
                    walkingDt += time.ElapsedGameTime.TotalMilliseconds;
            }

            public void JumpSound()
            {
                // NextDouble is in [0, 1), so the pitch is in [-1, 0): the jump plays at normal
                // pitch or lower, down to an octave below.
                JumpEffect.Play((EffectVolume / 10f) * 0.7f, ((float)randomNumber.NextDouble() - 1), 0f);
            }

            // You could add a parameter so you could adjust how loud the effect should be.
            public void BigExsplotion()
            {
                // Two explosion clips start together at the full effect volume, both an octave
                // down.
                Exsplotions[0].Play((EffectVolume / 10f), -1, 0f);
                Exsplotions[3].Play((EffectVolume / 10f),-1, 0f);
            }

            /// <summary>
            /// idnum must be 0 to 3, the indices of the four loaded explosion clips.
            /// </summary>
            public void PlayExplotion(int idnum)
            {
                this.Exsplotions[idnum].Play((EffectVolume / 10f), -1, 0f);
            }
            
        }
    }
}
