/*
 * Tracks ten score thresholds, each granting a weapon upgrade to all four players, and announces
 * an unlock with flying, blinking text. Update tests the lowest locked threshold and unlocks it
 * once the total score exceeds it. It then applies the bonus to Players 0 to 3 and starts a
 * five-second display, which Draw shows while no in-game menu is open. check unlocks every passed
 * threshold at once with no display. Both set the same unlocked flags, so each bonus is applied
 * once, by whichever call gets there first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace ValmeRa
{
    public class Upgrades
    {
        const byte Max_Amount = 10;
        const float Time_To_Show_Upgrade = 5000;
        Texture2D Backdrop;
        public struct UpgradeStruct
        {
            public float _Amount_Required;
            public bool _Upgrade_Unlocked;
        }
        Game1 Parent;
        public bool ShowingUpgrade;
        string Upgrade_Text;
        string Upgrade_Text2;
        float ShowingUpgradeTimer;
        Vector2 DrawPos;
        /// <summary>
        /// Added to DrawPos on each Update while the text is moving, starting from (-100, -100).
        /// </summary>
        Vector2 Vel = new Vector2(8, 4.5f);
        /// <summary>
        /// Blink clock: Draw shows the text only above 300 and resets it to 0 after 600, so between
        /// the first and fourth second it shows and hides in 300 ms steps; while moving, Update
        /// holds it at 301 so the text stays visible.
        /// </summary>
        float FlaherTimer;
        public Upgrades(Game1 theparent)
        {
            Parent = theparent;
            // Each threshold adds 15 times its index plus 10 to the one before, starting at 20:
            // 20, 45, 85, 140, 210, 295, 395, 510, 640, 785. The Upgrade array declared below is
            // made by its field initializer before this body runs.
            for (byte i = 0; i < Max_Amount; i++)
            {
                if (i > 0)
                    Upgrade[i]._Amount_Required = 15 * i + Upgrade[i - 1]._Amount_Required + 10;
                else
                    Upgrade[i]._Amount_Required = 10 * i + 20;
                Upgrade[i]._Upgrade_Unlocked = false;
            }
            Backdrop = Parent.Content.Load<Texture2D>(@"imgs\gui\UpgradesBackDrop");
        }
        UpgradeStruct[] Upgrade = new UpgradeStruct[Max_Amount];
        public void check(ref float TotalScore)
        {
            for (byte i = 0; i < Max_Amount; i++)
            {
                // Strictly greater, so a score of exactly 20 does not unlock the first; index 5
                // raises fire power, index 9 raises the shot count, and each of the other eight
                // cuts TimeBetweenFiring by 30, 240 in all.
                if (Upgrade[i]._Upgrade_Unlocked == false && TotalScore > Upgrade[i]._Amount_Required)
                {
                    Upgrade[i]._Upgrade_Unlocked = true;
                    if (i == 5)
                    {
                        for (byte B = 0; B < 4; B++)
                            ++Parent.Players[B].FirePower;
                    }
                    else if (i == 9)
                    {
                        for (byte B = 0; B < 4; B++)
                            ++Parent.Players[B].MaxNumberOfShots;
                    }
                    else
                    {
                        for (byte B = 0; B < 4; B++)
                            Parent.Players[B].TimeBetweenFiring -= 30;
                    }
                }
            }
        }
        public void Update(ref GameTime time, ref float TotalScore)
        {
            if (ShowingUpgrade == true)
            {
                // In the first and last second of the five, the text slides by Vel each update; in
                // between it holds still and blinks.
                if (ShowingUpgradeTimer < 1000 || ShowingUpgradeTimer > 4000)
                {
                    DrawPos += Vel;
                    FlaherTimer = 301;
                }
                else
                {
                    FlaherTimer += (float)time.ElapsedGameTime.TotalMilliseconds;
                }
                ShowingUpgradeTimer += (float)time.ElapsedGameTime.TotalMilliseconds;
                if (ShowingUpgradeTimer > Time_To_Show_Upgrade)
                {
                    ShowingUpgrade = false;
                }
            }
            else
            {
                // Only the lowest locked upgrade is tested: the loop stops if the score does not
                // exceed it and also right after an unlock, so at most one upgrade is unlocked and
                // shown per call; since thresholds rise with index, no later one can be met first.
                for (byte i = 0; i < Max_Amount; i++)
                {
                    if (Upgrade[i]._Upgrade_Unlocked == false)
                    {
                        if (TotalScore > Upgrade[i]._Amount_Required) //if we have the required amount of score
                        {
                            ShowingUpgrade = true;
                            ShowingUpgradeTimer = 0;
                            Upgrade[i]._Upgrade_Unlocked = true;
                            DrawPos = new Vector2(-100, -100);
                            if (i == 5)
                            {
                                Upgrade_Text = "Weapon Upgrade Unlocked";
                                Upgrade_Text2 = "Fire Power Increase";
                                for (byte B = 0; B < 4; B++)
                                    ++Parent.Players[B].FirePower;
                            }
                            else if (i == 9)
                            {
                                Upgrade_Text = "Weapon Upgrade Unlocked";
                                Upgrade_Text2 = "Number Of Shots Increase";
                                for (byte B = 0; B < 4; B++)
                                    ++Parent.Players[B].MaxNumberOfShots;
                            }
                            else
                            {
                                Upgrade_Text = "Weapon Upgrade Unlocked";
                                Upgrade_Text2 = "Reload Speed Increase";
                                for (byte B = 0; B < 4; B++)
                                    Parent.Players[B].TimeBetweenFiring -= 30;
                            }
                            break;
                        }
                        else
                            break;
                    }
                }
            }
        }
        public void Draw(ref SpriteBatch sb)
        {
            if (ShowingUpgrade == true && FlaherTimer > 300)
            {
                // The text is hidden while the in-game menu is open, but the timers keep running
                // in Update.
                if (Parent.InGameMenu == false)
                {
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref sb, DrawPos + new Vector2(-100, 20), Upgrade_Text);
                    Helpers.DrawText(ref Parent.TexturePack.MyFont, ref sb, DrawPos + new Vector2(-100, 60), Upgrade_Text2);
                    if (FlaherTimer > 600)
                    {
                        FlaherTimer = 0;
                    }
                }
            }
        }
    }
}
