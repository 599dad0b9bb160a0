/*
 * Tracks profile sign-in for the chosen controller and drives that pad's two vibration motors.
 * Update, called each frame, compares sign-in state with havesignedin and invokes SignedIn or
 * SignedOut on each change; SignPlayerIn queues a request that the next Update turns into the
 * sign-in guide. SetLRumble and SetSRumble start timed motor effects that CheckRumbe counts down
 * and switches off.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace ValmeRa
{
    public class ProfileHandlerClass
    {
        public bool HaveControler = false;
        public PlayerIndex Controler = PlayerIndex.One;
        bool SignInRequest = false;

        public delegate void SignOut();
        /// <summary>
        /// Both delegates are invoked without a null check, so they must be assigned before Update
        /// can see a sign-in change.
        /// </summary>
        public SignOut SignedOut;

        public delegate void SignIn();
        public SignIn SignedIn; 

        Game1 parent;
        bool havesignedin = false;

        //Rumble Vars

        float Rumble_Large_Amount = 0;
        float Rumble_Small_Amount = 0;

        float Rumble_Large_Time = 0;
        float Rumble_Small_Time = 0;

        public ProfileHandlerClass(Game1 theparent)
        {
            parent = theparent;
        }

        public void SetLRumble(float amount, float time)
        {
            // Scaled by parent.RumbleLevel out of 10: amount 0.8 at level 5 gives 0.4. Each call
            // sends both motors, so the other motor keeps its current strength.
            Rumble_Large_Amount = amount * (parent.RumbleLevel/10f);
            Rumble_Large_Time = time;
            GamePad.SetVibration(Controler, Rumble_Large_Amount, Rumble_Small_Amount);
        }

        public void SetSRumble(float amount, float time)
        {
            Rumble_Small_Amount = amount * (parent.RumbleLevel/10f);
            Rumble_Small_Time = time;
            GamePad.SetVibration(Controler, Rumble_Large_Amount, Rumble_Small_Amount);
        }

        /// <summary>
        /// True only when a gamer is signed in at the Controler index and has a gamertag.
        /// </summary>
        public bool IsSigedIn
        {
            get
            {
                if (Gamer.SignedInGamers.Count > 0)
                {
                    if (Gamer.SignedInGamers[Controler] != null && Gamer.SignedInGamers[Controler].Gamertag != null)
                    {
                        return true;
                    }
                    else { return false; }
                }

                else { return false; }
            }
        }

        public void SignPlayerIn()
        {
            SignInRequest = true;
        }

        public void Update(ref GameTime time)
        {
            // Nothing happens during the first second of game time.
            if (time.TotalGameTime.TotalMilliseconds > 1000)
            {
                if (Guide.IsVisible == false)
                {
                    if (IsSigedIn == false)
                    {
                        // A lost sign-in fires SignedOut once and cancels any pending request or
                        // attempt.
                        if (havesignedin)
                        {
                            SignedOut();
                            SignInRequest = false;
                            havesignedin = false;
                            TrySignedIn = false;
                        }

                        // A guide opened earlier has closed without a sign-in, so the player is
                        // told that saving needs a profile.
                        if (TrySignedIn)
                        {
                            TrySignedIn = false;
                            SignInRequest = false;
                            parent.MessageBoxHander.NewMsg("Saving", "In order to save any", "progress you must be", "signed in with a profile.");
                            TrySignedIn = false;
                        }

                        if (SignInRequest)
                        {
                            // Opens the guide with one sign-in pane, not limited to online
                            // profiles; TrySignedIn lets a later update report it if no one signs
                            // in.
                            Guide.ShowSignIn(1, false);
                            SignInRequest = false;
                            TrySignedIn = true;

                        }                       

                        
                    }
                    // Covers a request made while a profile is already signed in: SignedIn fires
                    // without showing the guide.
                    if ((havesignedin == false && SignInRequest == true) && IsSigedIn == true )
                    {
                        havesignedin = true;
                        SignedIn();
                        SignInRequest = false;
                        TrySignedIn = false;                       
                    }
                }
                else
                {
                    // While the guide is open, sign-in changes made in it are reported as they
                    // happen.
                    if (IsSigedIn == false && havesignedin == true )
                    {
                        SignedOut();
                        SignInRequest = false;
                        havesignedin = false;
                    }

                    if (havesignedin == false && IsSigedIn == true)
                    {
                        havesignedin = true;
                        SignedIn();
                        SignInRequest = false;
                    }
 
                }
                 
            } 
        }

        bool TrySignedIn = false;

        public void CheckRumbe(ref GameTime time)
        {
            if (GamePad.GetState(Controler).IsConnected == false)
            {
                Rumble_Large_Time = 0;
                Rumble_Large_Amount = 0;
                Rumble_Small_Amount = 0;
                Rumble_Small_Time = 0;
            }
                // Times keep falling after expiry, so the zeroing below and its SetVibration call
                // repeat every update until a new effect starts.
                Rumble_Small_Time -= (float)time.ElapsedGameTime.TotalMilliseconds;
                Rumble_Large_Time -= (float)time.ElapsedGameTime.TotalMilliseconds;

                if (Rumble_Large_Time < 0)
                {
                    Rumble_Large_Amount = 0;
                    GamePad.SetVibration(Controler, Rumble_Large_Amount, Rumble_Small_Amount);
                }
                if (Rumble_Small_Time < 0)
                {
                    Rumble_Small_Amount = 0;
                    GamePad.SetVibration(Controler, Rumble_Large_Amount, Rumble_Small_Amount);
                }
        }

    }
}
