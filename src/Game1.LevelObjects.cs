/*
 * Places, removes, selects and drags the level items that Game1 keeps in fixed-size arrays, and
 * spawns random pickups. Most item kinds have an array and a pointer one past the highest slot
 * ever filled. Most Add methods first reuse a null slot below that pointer and otherwise append
 * while the pointer is under the kind's maximum. DeleteObject nulls slots without lowering any
 * pointer, so holes are refilled before an array grows. New items go at the mouse's game position,
 * using the tool selection and rotation held in ButtonHandler. SelectionHandler compares the
 * current and previous left-button states: a fresh click hit-tests items and records clickLoc, and
 * a held button moves selected items by the mouse travel since the previous frame.
 */
#region
using System;
using System.Collections.Generic;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Collisions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ProjectMercury;
using ProjectMercury.Emitters;
using ProjectMercury.Modifiers;
using ProjectMercury.Renderers;
#endregion

namespace ValmeRa
{
    public partial class Game1 : Game
    {
        /// <summary>
        /// Spawns at most one pickup at pos, chosen by random rolls: a weapon roll first, and only
        /// if it fails, a second roll for a health-type pickup; if both fail nothing is created.
        /// Only slots below PowerUpPointer are searched for reuse. When there is no null slot and
        /// PowerUpPointer has reached MaxPowerUPs, the drop is skipped without notice.
        /// </summary>
        public void AddPowerUp(Vector2 pos)
        {
            // In trial mode, while fistpowerup is still set, the call always places type 2 and
            // clears the flag, so this happens once. This path skips the dice, the free-slot
            // search, the MaxPowerUPs check and the ParashootMode gravity setting, and always
            // appends at PowerUpPointer.
            if (Guide.IsTrialMode)
                if (fistpowerup)
                {
                    PowerUps[PowerUpPointer] = new PowerUpClass(this, pos, 2);
                    PowerUpPointer++;
                    fistpowerup = false;
                    return;
                }
            // Only a roll of 9 or more takes the weapon branch; any lower roll falls through to
            // the health roll below.
            if (RandomNumber.Next(10) >= 9)//drop a gun if true
            {
                // The first null slot below PowerUpPointer is reused; freeSlot stays 0 and is
                // ignored unless foundFree is set.
                Boolean foundFree = false;
                int freeSlot = 0;
                for (int i = 0; i < PowerUpPointer; i++)
                {
                    if (PowerUps[i] == null)
                    {
                        foundFree = true;
                        freeSlot = i;
                        break;
                    }
                }
                // Roll mapping: 0 gives weapon 1, 1 to 3 give 2, 4 to 6 give 3, and any higher
                // roll leaves weapon at 0. For example, a roll of 5 passes only the third test and
                // yields 3.
                int WeaponType = RandomNumber.Next(10); //to select wich gun type to drop
                byte weapon = 0;
                if (WeaponType == 0)
                {
                    weapon = 1;
                }
                if (WeaponType > 0 && WeaponType <= 3)
                {
                    weapon = 2;
                }
                if (WeaponType > 3 && WeaponType <= 6)
                {
                    weapon = 3;
                }

                // Appending advances PowerUpPointer so later searches cover the new slot; reusing
                // a hole leaves the pointer unchanged.
                if (!foundFree)
                {
                    if (PowerUpPointer < MaxPowerUPs)
                    {
                        PowerUps[PowerUpPointer] = new PowerUpClass(this, pos, weapon);
                        // In ParashootMode the new pickup's body is flagged to ignore gravity, so
                        // the simulator does not apply gravity to it.
                        if (ParashootMode)
                            PowerUps[PowerUpPointer].body.IgnoreGravity = true;
                        PowerUpPointer++;

                    }
                }
                else
                {
                    PowerUps[freeSlot] = new PowerUpClass(this, pos, weapon);
                    if (ParashootMode)
                        PowerUps[freeSlot].body.IgnoreGravity = true;
                }
            }
            else if (RandomNumber.Next(9) > 5) //drop a helth pick up if true
            {

                // Reached only when the weapon roll failed and the second roll exceeded 5; the
                // same hole-then-append slot rule as the weapon branch applies.
                Boolean foundFree = false;
                int freeSlot = 0;
                for (int i = 0; i < PowerUpPointer; i++)
                {
                    if (PowerUps[i] == null)
                    {
                        foundFree = true;
                        freeSlot = i;
                        break;
                    }
                }

                if (!foundFree)
                {
                    if (PowerUpPointer < MaxPowerUPs)
                    {
                        // In trial mode, a player 0 with Helth below 3 gets type 3 instead of the
                        // usual type 0; outside trial mode, or at Helth 3 or more, type 0 is used.
                        // For example, Helth 2.5 gives type 3 and Helth 3 gives type 0. Players[0]
                        // must exist whenever trial mode is on.
                        if (Guide.IsTrialMode)
                            if (Players[0].Helth < 3f)
                                PowerUps[PowerUpPointer] = new PowerUpClass(this, pos, 3);
                            else
                                PowerUps[PowerUpPointer] = new PowerUpClass(this, pos, 0);
                        else
                            PowerUps[PowerUpPointer] = new PowerUpClass(this, pos, 0);

                        if (ParashootMode)
                            PowerUps[PowerUpPointer].body.IgnoreGravity = true;
                        PowerUpPointer++;

                    }
                }
                else
                {
                    // Same type choice as the append path, written into the reused slot without
                    // moving PowerUpPointer.
                    if (Guide.IsTrialMode)
                        if (Players[0].Helth < 3f)
                            PowerUps[freeSlot] = new PowerUpClass(this, pos, 3);
                        else
                            PowerUps[freeSlot] = new PowerUpClass(this, pos, 0);
                    else
                        PowerUps[freeSlot] = new PowerUpClass(this, pos, 0);

                    if (ParashootMode)
                        PowerUps[freeSlot].body.IgnoreGravity = true;
                }

            }

        }


        /// <summary>
        /// Creates one editor object at pos with the texture and image id of the selected tool
        /// button's current choice and ButtonHandler.Rotation. It reuses the first null slot below
        /// ObjectPointer, or else appends while ObjectPointer is under MaxObjects. The reuse and
        /// append branches apply identical setup, so a change to one must be mirrored in the other.
        /// </summary>
        public void AddObject(bool isstatic, Vector2 pos)
        {
            Boolean found = false;
            for (int i = 0; i < ObjectPointer; i++)
            {
                if (GameObjects[i] == null)
                {
                    GameObjects[i] = new GameObjectsClass(pos, 10, ButtonHandler.Rotation, isstatic, TexturePack.Textures[ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel], true, ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel, "vector", this);
                    // Default damping and friction; the tag checks below may override the
                    // friction.
                    GameObjects[i].body.LinearDragCoefficient = .1f;
                    GameObjects[i].body.RotationalDragCoefficient = 1f;
                    GameObjects[i].Col.FrictionCoefficient = .4f;
                    // Tag and friction are keyed on Buttons[0].cursel. Id 41 gets the "spickes"
                    // tag and friction 1; ids 16, 19 and 21 get "mettlebox"; ids 17 and 18 get
                    // "woodbox"; any other id gets no tag here.
                    if (ButtonHandler.Buttons[0].cursel == 41)
                    {
                        GameObjects[i].Col.Tag = "spickes";
                        GameObjects[i].Col.FrictionCoefficient = 1f;
                    }
                    if (ButtonHandler.Buttons[0].cursel == 16 || ButtonHandler.Buttons[0].cursel == 21 || ButtonHandler.Buttons[0].cursel == 19)
                    {
                        GameObjects[i].Col.Tag = "mettlebox";
                    }
                    if (ButtonHandler.Buttons[0].cursel == 17 || ButtonHandler.Buttons[0].cursel == 18)
                    {
                        GameObjects[i].Col.Tag = "woodbox";
                    }
                    // Mass is the footprint area divided by 150, rounded to a whole number; a 60
                    // by 50 object gives 3000 / 150 = 20. Math.Round rounds halves to even, so 375
                    // / 150 = 2.5 becomes 2, and any area under 75 rounds to a mass of 0.
                    GameObjects[i].body.Mass = (float)Math.Round((GameObjects[i].size.X * GameObjects[i].size.Y) / 150);
                    // Moment of inertia of a solid rectangle, m(w² + h²)/12, computed from the
                    // rounded mass. The 60 by 50, mass 20 example gives 20 × 6100 / 12 ≈ 10166.7,
                    // and a mass of 0 makes it 0 as well.
                    GameObjects[i].body.MomentOfInertia = GameObjects[i].body.Mass * (GameObjects[i].size.X * GameObjects[i].size.X + GameObjects[i].size.Y * GameObjects[i].size.Y) / 12.0f;

                    found = true;
                    break;
                }
            }

            // Reached when no hole was found; at MaxObjects with no holes, the call places
            // nothing.
            if (!found && ObjectPointer < MaxObjects)
            {
                GameObjects[ObjectPointer] = new GameObjectsClass(pos, 10, ButtonHandler.Rotation, isstatic, TexturePack.Textures[ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel], true, ButtonHandler.Buttons[ButtonHandler.buttonSelect].cursel, "vector", this);
                GameObjects[ObjectPointer].body.LinearDragCoefficient = .1f;
                GameObjects[ObjectPointer].body.RotationalDragCoefficient = 1f;
                GameObjects[ObjectPointer].Col.FrictionCoefficient = .4f;
                if (ButtonHandler.Buttons[0].cursel == 41)
                {
                    GameObjects[ObjectPointer].Col.Tag = "spickes";
                    GameObjects[ObjectPointer].Col.FrictionCoefficient = 1f;
                }
                if (ButtonHandler.Buttons[0].cursel == 16 || ButtonHandler.Buttons[0].cursel == 21 || ButtonHandler.Buttons[0].cursel == 19)
                {
                    GameObjects[ObjectPointer].Col.Tag = "mettlebox";
                }
                if (ButtonHandler.Buttons[0].cursel == 17 || ButtonHandler.Buttons[0].cursel == 18)
                {
                    GameObjects[ObjectPointer].Col.Tag = "woodbox";
                }
                GameObjects[ObjectPointer].body.Mass = (float)Math.Round((GameObjects[ObjectPointer].size.X * GameObjects[ObjectPointer].size.Y) / 150);
                GameObjects[ObjectPointer].body.MomentOfInertia = GameObjects[ObjectPointer].body.Mass * (GameObjects[ObjectPointer].size.X * GameObjects[ObjectPointer].size.X + GameObjects[ObjectPointer].size.Y * GameObjects[ObjectPointer].size.Y) / 12.0f;
                ObjectPointer++;
            }
        }

        /// <summary>
        /// Spawns an enemy of kind Idnumber at pos with the current Difficulty, facing set from
        /// player 0's side and a random vertical kick. It uses the same reuse-then-append slot
        /// rule, against Enimeypointer and MaxEnimeys.
        /// </summary>
        public void AddEnimey(byte Idnumber, Vector2 pos)
        {
            Boolean found = false;
            for (int i = 0; i < Enimeypointer; i++)
            {
                if (GameEnimeys[i] == null)
                {
                    GameEnimeys[i] = new EnemeyClass(this, pos, Idnumber, Difficulty);
                    // A player left of the spawn point sets direction false; a player to the right
                    // or at the same X sets it true. Players[0] and its body must exist.
                    if (Players[0].body.Position.X < pos.X)
                        GameEnimeys[i].direction = false;
                    else
                        GameEnimeys[i].direction = true;
                    found = true;
                    // The impulse is the mass times a negative roll from RandomNumber.Next(0, 40).
                    // A Farseer impulse changes velocity by impulse divided by mass, so every
                    // enemy gets the same Y velocity change whatever its mass: a roll of 25 gives
                    // -25, and a roll of 0 gives no kick.
                    GameEnimeys[i].body.ApplyImpulse(new Vector2(0, GameEnimeys[i].body.Mass * -RandomNumber.Next(0, 40)));
                    break;
                }
            }

            if (!found && Enimeypointer < MaxEnimeys)
            {
                GameEnimeys[Enimeypointer] = new EnemeyClass(this, pos, Idnumber, Difficulty);
                if (Players[0].body.Position.X < pos.X)
                    GameEnimeys[Enimeypointer].direction = false;
                else
                    GameEnimeys[Enimeypointer].direction = true;
                GameEnimeys[Enimeypointer].body.ApplyImpulse(new Vector2(0, GameEnimeys[Enimeypointer].body.Mass * -RandomNumber.Next(0, 40)));
                Enimeypointer++;
            }
        }

        /// <summary>
        /// Removes every enemy below Enimeypointer through its own Remove, nulls its slot, then
        /// resets Enimeypointer to 0, so the next AddEnimey appends from slot 0.
        /// </summary>
        public void ClearEnimeys()
        {
            for (int i = 0; i < Enimeypointer; ++i)
            {
                if (GameEnimeys[i] != null)
                {
                    GameEnimeys[i].Remove();
                    GameEnimeys[i] = null;
                }
            }
            Enimeypointer = 0;
        }

        /// <summary>
        /// Places an enemy emitter at the mouse's game position, reusing a null slot below
        /// EnimeyEmitterPointer or appending while under MaxEnimeyEmitters.
        /// </summary>
        public void AddEnimeyEmitter()
        {
            Boolean found = false;
            for (int i = 0; i < EnimeyEmitterPointer; i++)
            {
                if (GameEnimeyEmitters[i] == null)
                {
                    GameEnimeyEmitters[i] = new Enimy_Emitter(this, gameMouse.RealGamePos);
                    found = true;
                    break;
                }
            }

            if (!found && EnimeyEmitterPointer < MaxEnimeyEmitters)
            {
                GameEnimeyEmitters[EnimeyEmitterPointer] = new Enimy_Emitter(this, gameMouse.RealGamePos);
                EnimeyEmitterPointer++;
            }
        }

        /// <summary>
        /// Places a backdrop with the image chosen on Buttons[5], passing 1 as the first
        /// constructor argument. Half the texture size, by integer division, is subtracted so the
        /// image is centred on the mouse: a 200 by 100 texture under a mouse at (500, 300) is
        /// stored at top-left (400, 250).
        /// </summary>
        public void AddBackdrop()
        {
            Boolean found = false;
            for (int i = 0; i < BackdropPointer; i++)
            {
                if (GameBackDrops[i] == null)
                {
                    found = true;
                    GameBackDrops[i] = new backdropclass(1, gameMouse.RealGamePos - new Vector2(TexturePack.BackDropTextures[ButtonHandler.Buttons[5].cursel].Width / 2, TexturePack.BackDropTextures[ButtonHandler.Buttons[5].cursel].Height / 2), ButtonHandler.Buttons[5].cursel);
                    break;
                }
            }

            if (!found && BackdropPointer < MaxBackDrops)
            {
                GameBackDrops[BackdropPointer] = new backdropclass(1, gameMouse.RealGamePos - new Vector2(TexturePack.BackDropTextures[ButtonHandler.Buttons[5].cursel].Width / 2, TexturePack.BackDropTextures[ButtonHandler.Buttons[5].cursel].Height / 2), ButtonHandler.Buttons[5].cursel);
                BackdropPointer++;
            }
        }

        /// <summary>
        /// Removes each selected item in all eight arrays. Kinds with physics parts have their body
        /// and geometry taken out of physicsSimulator before the slot is nulled, so the simulator
        /// stops stepping them; gravity fields, backdrops and regions are only nulled. No pointer
        /// is lowered, so the holes stay until an Add method refills them.
        /// </summary>
        public void DeleteObject()
        {
            for (int i = 0; i < ObjectPointer; i++)
            {
                if (GameObjects[i] != null)
                {
                    if (GameObjects[i].Selected)
                    {
                        physicsSimulator.Remove(GameObjects[i].body);
                        physicsSimulator.Remove(GameObjects[i].Col);
                        GameObjects[i] = null;

                    }
                }


            }

            for (int i = 0; i < gravityfieldpointer; i++)
            {
                if (GameGravityFields[i] != null)
                {
                    if (GameGravityFields[i].Selected)
                    {
                        GameGravityFields[i] = null;

                    }
                }
            }

            for (int i = 0; i < SwitchPointer; i++)
            {
                if (GameSwitchs[i] != null)
                {
                    if (GameSwitchs[i].Selected)
                    {
                        physicsSimulator.Remove(GameSwitchs[i].body);
                        physicsSimulator.Remove(GameSwitchs[i].Col);
                        GameSwitchs[i] = null;
                    }
                }
            }


            for (int i = 0; i < BackdropPointer; i++)
            {
                if (GameBackDrops[i] != null)
                {
                    if (GameBackDrops[i].Selected)
                    {
                        GameBackDrops[i] = null;

                    }
                }
            }

            for (int i = 0; i < TurretPointer; i++)
            {
                if (GameTurrets[i] != null)
                {
                    if (GameTurrets[i].Selected)
                    {
                        // For turrets, only the gun body and gun geometry are taken out of the
                        // simulator.
                        physicsSimulator.Remove(GameTurrets[i].TurretGunBody);
                        physicsSimulator.Remove(GameTurrets[i].TurretGunCol);
                        GameTurrets[i] = null;

                    }
                }
            }

            for (int i = 0; i < Enimeypointer; i++)
            {
                if (GameEnimeys[i] != null)
                {
                    if (GameEnimeys[i].Selected)
                    {
                        // Enemies are taken out of the simulator directly here, while ClearEnimeys
                        // goes through their Remove.
                        physicsSimulator.Remove(GameEnimeys[i].body);
                        physicsSimulator.Remove(GameEnimeys[i].Col);
                        GameEnimeys[i] = null;
                    }
                }
            }

            for (int i = 0; i < RegionPointer; i++)
            {
                if (GameRegions[i] != null)
                {
                    if (GameRegions[i].Selected)
                    {
                        GameRegions[i] = null;
                    }
                }
            }

            for (int i = 0; i < EnimeyEmitterPointer; i++)
            {
                if (GameEnimeyEmitters[i] != null)
                {
                    if (GameEnimeyEmitters[i].Selected)
                    {
                        // Emitters are cleaned up through their own Remove before the slot is
                        // nulled.
                        GameEnimeyEmitters[i].Remove();
                        GameEnimeyEmitters[i] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a gravity field with force (0, -9.81) and true as the last argument; its rectangle
        /// has ButtonHandler.TaskBar's size and is centred on the mouse. With a 200 by 50 TaskBar
        /// and the mouse at (400, 300), the rectangle is (300, 275, 200, 50). Mouse coordinates are
        /// truncated to int before the half-size is subtracted.
        /// </summary>
        public void AddGravityField()
        {
            Boolean found = false;
            for (int i = 0; i < gravityfieldpointer; i++)
            {
                if (GameGravityFields[i] == null)
                {
                    GameGravityFields[i] = new GravityFieldClass(new Rectangle((int)gameMouse.RealGamePos.X - (ButtonHandler.TaskBar.Width / 2), (int)gameMouse.RealGamePos.Y - (ButtonHandler.TaskBar.Height / 2), ButtonHandler.TaskBar.Width, ButtonHandler.TaskBar.Height), new Vector2(0, -9.81f), true);
                    found = true;
                    break;
                }
            }
            if (!found && gravityfieldpointer < MaxGravityFields)
            {
                GameGravityFields[gravityfieldpointer] = new GravityFieldClass(new Rectangle((int)gameMouse.RealGamePos.X - (ButtonHandler.TaskBar.Width / 2), (int)gameMouse.RealGamePos.Y - (ButtonHandler.TaskBar.Height / 2), ButtonHandler.TaskBar.Width, ButtonHandler.TaskBar.Height), new Vector2(0, -9.81f), true);
                gravityfieldpointer++;
            }
        }

        /// <summary>
        /// Adds a switch at a copy of the mouse's game position with ButtonHandler.Rotation,
        /// following the slot rule with SwitchPointer and MaxSwitches.
        /// </summary>
        public void AddSwitch()
        {
            Boolean found = false;
            for (int i = 0; i < SwitchPointer; i++)
            {
                if (GameSwitchs[i] == null)
                {
                    GameSwitchs[i] = new SwitchesClass(this, new Vector2(gameMouse.RealGamePos.X, gameMouse.RealGamePos.Y), ButtonHandler.Rotation);
                    found = true;
                    break;
                }
            }
            if (!found && SwitchPointer < MaxSwitches)
            {
                GameSwitchs[SwitchPointer] = new SwitchesClass(this, new Vector2(gameMouse.RealGamePos.X, gameMouse.RealGamePos.Y), ButtonHandler.Rotation);
                SwitchPointer++;
            }
        }

        /// <summary>
        /// Records the start location for a 1-based player id as the top-left that centres
        /// Player1StartLocTexture on the mouse; every player is centred with that one texture's
        /// size. An id of 0 indexes -1 and throws IndexOutOfRangeException. A repeat call for the
        /// same id overwrites the earlier location.
        /// </summary>
        public void AddStartLoc(byte Playerid)
        {
            StartLocs[Playerid - 1] = new Vector2(gameMouse.RealGamePos.X - (Player1StartLocTexture.Width / 2), gameMouse.RealGamePos.Y - (Player1StartLocTexture.Height / 2));
            HaveStartLoc[Playerid - 1] = true;
        }

        /// <summary>
        /// Adds a turret at the mouse's game position, using TurretPointer and MaxTurrets with the
        /// same slot rule.
        /// </summary>
        public void AddTurret()
        {
            Boolean found = false;
            for (int i = 0; i < TurretPointer; i++)
            {
                if (GameTurrets[i] == null)
                {
                    GameTurrets[i] = new Turretclass(this, gameMouse.RealGamePos);
                    found = true;
                    break;
                }
            }

            if (!found && TurretPointer < MaxTurrets)
            {
                GameTurrets[TurretPointer] = new Turretclass(this, gameMouse.RealGamePos);
                TurretPointer++;
            }
        }

        /// <summary>
        /// Adds a region at the mouse's game position, passing 0 as the first constructor argument,
        /// with the RegionPointer and MaxRegions slot rule.
        /// </summary>
        public void AddRegion()
        {
            Boolean found = false;
            for (int i = 0; i < RegionPointer; i++)
            {
                if (GameRegions[i] == null)
                {
                    GameRegions[i] = new RegionClass(0, gameMouse.RealGamePos, this);
                    found = true;
                    break;
                }
            }

            if (!found && RegionPointer < MaxRegions)
            {
                GameRegions[RegionPointer] = new RegionClass(0, gameMouse.RealGamePos, this);
                RegionPointer++;
            }
        }

        /// <summary>
        /// Axis-aligned rectangle with its top-left at pos truncated toward zero and the texture's
        /// full size; any rotation of the item is not reflected.
        /// </summary>
        private Rectangle GetRect(Vector2 pos, Texture2D tx)
        {
            return new Rectangle((int)pos.X, (int)pos.Y, tx.Width, tx.Height);
        }

        /// <summary>
        /// Handles editor selection and dragging from the left button's current and previous
        /// states. A fresh click where gameMouse.pos.Y is under 150 clears selection of every kind.
        /// Elsewhere, with no tool button chosen, a fresh click hit-tests items and records
        /// clickLoc, a held button drags all selected items, and a non-empty dragarea box-selects
        /// objects. Whenever a tool button is chosen, objects and gravity fields are deselected at
        /// the end.
        /// </summary>
        public void SelectionHandler()
        {
            // The band test requires lastLbutton released, so a button already held when the mouse
            // enters the band falls into the else branch, where an ongoing drag continues.
            if (gameMouse.pos.Y < 150 && gameMouse.lastLbutton == ButtonState.Released)
            {
                if (gameMouse.Lbutton == ButtonState.Pressed && gameMouse.lastLbutton == ButtonState.Released)
                {
                    // A click in the band acts as deselect-all across the eight kinds; nothing is
                    // hit-tested there.
                    for (int i = 0; i < ObjectPointer; i++)
                    {
                        if (GameObjects[i] != null)
                        {
                            GameObjects[i].Selected = false;
                        }
                    }

                    for (int i = 0; i < EnimeyEmitterPointer; i++)
                    {
                        if (GameEnimeyEmitters[i] != null)
                        {
                            GameEnimeyEmitters[i].Selected = false;
                        }
                    }

                    for (int i = 0; i < SwitchPointer; i++)
                    {
                        if (GameSwitchs[i] != null)
                        {
                            GameSwitchs[i].Selected = false;
                        }
                    }


                    for (int i = 0; i < BackdropPointer; i++)
                    {
                        if (GameBackDrops[i] != null)
                        {
                            GameBackDrops[i].Selected = false;
                        }
                    }

                    for (int i = 0; i < TurretPointer; i++)
                    {
                        if (GameTurrets[i] != null)
                        {
                            GameTurrets[i].Selected = false;
                        }
                    }

                    for (int i = 0; i < RegionPointer; i++)
                    {
                        if (GameRegions[i] != null)
                        {
                            GameRegions[i].Selected = false;
                        }
                    }

                    for (int i = 0; i < Enimeypointer; i++)
                    {
                        if (GameEnimeys[i] != null)
                        {
                            GameEnimeys[i].Selected = false;
                        }
                    }

                    for (int i = 0; i < gravityfieldpointer; i++)
                    {
                        if (GameGravityFields[i] != null)
                        {
                            GameGravityFields[i].Selected = false;
                        }
                    }
                }
            }
            else
            {
                // Selecting and dragging happen only when buttonSelect is -1; otherwise this
                // branch does nothing and the block at the end clears selections.
                if (ButtonHandler.buttonSelect == -1)
                {
                    if (dragarea == Rectangle.Empty) // if not making a drag area then allow selecting
                    {
                        if (gameMouse.Lbutton == ButtonState.Pressed && gameMouse.lastLbutton == ButtonState.Released)
                        {
                            // found limits a click to one hit. Kinds are tested in the order
                            // emitters, switches, turrets, objects, gravity fields, enemies,
                            // regions, backdrops, and once one hits, later items are only
                            // deselected. Most loops scan from the highest index down, so the
                            // higher slot wins among overlaps; turrets and regions scan upward, so
                            // there the lower slot wins.
                            Boolean found = false;
                            for (int i = EnimeyEmitterPointer - 1; i >= 0; i--)
                            {
                                if (GameEnimeyEmitters[i] != null)
                                {
                                    // Without LeftShift or the pad's left shoulder held, each item
                                    // is deselected as it is scanned, so the click replaces the
                                    // selection; with either held, earlier selections stay and the
                                    // hit is added. Because the clear comes before the hit test,
                                    // items scanned after the hit are cleared too.
                                    if (kb.IsKeyUp(Keys.LeftShift))
                                    {
                                        if (Pad1.Buttons.LeftShoulder == ButtonState.Released)
                                        {
                                            GameEnimeyEmitters[i].Selected = false;
                                        }
                                    }
                                    if (!found)
                                    {
                                        // The rectangle starts at body.Position with the sprite's
                                        // size, and the mouse point is shifted by +center, which
                                        // tests the mouse against an area whose top-left is
                                        // Position - center. With Position (100, 100), center (16,
                                        // 16) and a 32 by 32 sprite, a mouse at (90, 90) becomes
                                        // (106, 106) and hits; on each axis, mouse values from 84
                                        // up to but not including 116 hit.
                                        Rectangle rect = new Rectangle((int)GameEnimeyEmitters[i].body.Position.X, (int)GameEnimeyEmitters[i].body.Position.Y, GameEnimeyEmitters[i].Sprite.Width, GameEnimeyEmitters[i].Sprite.Height);
                                        if (rect.Contains((int)(gameMouse.RealGamePos.X + GameEnimeyEmitters[i].center.X), (int)(gameMouse.RealGamePos.Y + GameEnimeyEmitters[i].center.Y)))
                                        {
                                            GameEnimeyEmitters[i].Selected = true;
                                            found = true;
                                        }
                                    }
                                }
                            }

                            for (int i = SwitchPointer - 1; i >= 0; i--)
                            {
                                if (GameSwitchs[i] != null)
                                {
                                    if (kb.IsKeyUp(Keys.LeftShift))
                                    {
                                        if (Pad1.Buttons.LeftShoulder == ButtonState.Released)
                                        {
                                            GameSwitchs[i].Selected = false;
                                        }
                                    }
                                    // Switches, turrets, objects and enemies are hit-tested with
                                    // their Farseer geometry's point test, which follows the
                                    // collision shape rather than a texture rectangle.
                                    if (!found)
                                        if (GameSwitchs[i].Col.Collide(gameMouse.RealGamePos))
                                        {
                                            GameSwitchs[i].Selected = true;
                                            found = true;
                                        }
                                }

                            }

                            for (int i = 0; i < TurretPointer; i++)
                            {
                                if (GameTurrets[i] != null)
                                {
                                    if (kb.IsKeyUp(Keys.LeftShift))
                                    {
                                        if (Pad1.Buttons.LeftShoulder == ButtonState.Released)
                                        {
                                            GameTurrets[i].Selected = false;
                                        }
                                    }
                                    if (!found)
                                        if (GameTurrets[i].TurretGunCol.Collide(gameMouse.RealGamePos))
                                        {
                                            GameTurrets[i].Selected = true;
                                            found = true;
                                        }
                                }
                            }

                            for (int i = ObjectPointer - 1; i >= 0; i--)
                            {
                                if (GameObjects[i] != null)
                                {
                                    if (kb.IsKeyUp(Keys.LeftShift))
                                    {
                                        if (Pad1.Buttons.LeftShoulder == ButtonState.Released)
                                        {
                                            GameObjects[i].Selected = false;
                                        }
                                    }
                                    Rectangle TempRect = GetRect(GameObjects[i].body.Position - GameObjects[i].center - Camera.pos, TexturePack.Textures[GameObjects[i].imgid]);
                                    if (!found)
                                        if (GameObjects[i].Col.Collide(gameMouse.RealGamePos))
                                        {
                                            GameObjects[i].Selected = true;


                                            found = true;
                                        }
                                }
                            }

                            for (int i = gravityfieldpointer - 1; i >= 0; i--)
                            {
                                if (GameGravityFields[i] != null)
                                {
                                    if (kb.IsKeyUp(Keys.LeftShift))
                                    {
                                        if (Pad1.Buttons.LeftShoulder == ButtonState.Released)
                                        {
                                            GameGravityFields[i].Selected = false;
                                        }
                                    }
                                    // Gravity fields and regions use their stored rectangles, with
                                    // the mouse coordinates truncated to int before Contains.
                                    if (!found)
                                        if (GameGravityFields[i].rect.Contains((int)gameMouse.RealGamePos.X, (int)gameMouse.RealGamePos.Y))
                                        {
                                            found = true;
                                            GameGravityFields[i].Selected = true;
                                        }
                                }
                            }

                            for (int i = Enimeypointer - 1; i >= 0; i--)
                            {
                                if (GameEnimeys[i] != null)
                                {
                                    if (kb.IsKeyUp(Keys.LeftShift))
                                    {
                                        if (Pad1.Buttons.LeftShoulder == ButtonState.Released)
                                        {
                                            GameEnimeys[i].Selected = false;
                                        }
                                    }
                                    if (!found)
                                        if (GameEnimeys[i].Col.Collide(gameMouse.RealGamePos))
                                        {
                                            GameEnimeys[i].Selected = true;
                                            found = true;
                                        }
                                }
                            }

                            for (int i = 0; i < RegionPointer; i++)
                            {
                                if (GameRegions[i] != null)
                                {
                                    if (kb.IsKeyUp(Keys.LeftShift))
                                    {
                                        if (Pad1.Buttons.LeftShoulder == ButtonState.Released)
                                        {
                                            GameRegions[i].Selected = false;
                                        }
                                    }
                                    if (!found)
                                        if (GameRegions[i].Rect.Contains((int)gameMouse.RealGamePos.X, (int)gameMouse.RealGamePos.Y))
                                        {
                                            found = true;
                                            GameRegions[i].Selected = true;
                                        }
                                }
                            }

                            // Backdrops are tested with the screen mouse position gameMouse.pos
                            // plus the camera offset scaled by a factor from Layer, against the
                            // rectangle at Pos with the texture's size.
                            Vector2 parralax = new Vector2(0, 0);
                            for (int i = BackdropPointer - 1; i >= 0; i--)
                            {
                                if (GameBackDrops[i] != null)
                                {
                                    if (kb.IsKeyUp(Keys.LeftShift))
                                    {
                                        if (Pad1.Buttons.LeftShoulder == ButtonState.Released)
                                        {
                                            GameBackDrops[i].Selected = false;
                                        }
                                    }
                                    if (!found)
                                    {
                                        Rectangle back = new Rectangle((int)GameBackDrops[i].Pos.X, (int)GameBackDrops[i].Pos.Y, TexturePack.BackDropTextures[GameBackDrops[i].imgid].Width, TexturePack.BackDropTextures[GameBackDrops[i].imgid].Height);
                                        parralax.X = GameBackDrops[i].Layer;
                                        parralax.Y = GameBackDrops[i].Layer;
                                        // LockYAxis forces the X factor to 1 and LockXAxis forces
                                        // the Y factor to 1, giving that axis the full camera
                                        // offset. For Layer 0.5, no locks, the camera at (200, 0)
                                        // and the mouse at screen (300, 100), the tested point is
                                        // (400, 100).
                                        if (GameBackDrops[i].LockYAxis)
                                        {
                                            parralax.X = 1;
                                        }
                                        if (GameBackDrops[i].LockXAxis)
                                        {
                                            parralax.Y = 1;
                                        }
                                        if (back.Contains((int)gameMouse.pos.X + ((int)(Camera.pos.X * parralax.X)), (int)gameMouse.pos.Y + ((int)(Camera.pos.Y * parralax.Y))))
                                        {
                                            GameBackDrops[i].Selected = true;
                                            found = true;
                                        }
                                    }
                                }
                            }
                            // clickLoc is the baseline for the drag delta on following frames; it
                            // is set after every fresh click, hit or miss.
                            clickLoc = gameMouse.RealGamePos;
                        }

                        // While the button stays down, every selected item moves by the mouse's
                        // game-space travel since clickLoc.
                        if (gameMouse.lastLbutton == ButtonState.Pressed && gameMouse.Lbutton == ButtonState.Pressed)
                        {
                            for (int i = 0; i < EnimeyEmitterPointer; i++)
                            {
                                if (GameEnimeyEmitters[i] != null)
                                {
                                    if (GameEnimeyEmitters[i].Selected)
                                    {
                                        GameEnimeyEmitters[i].body.Position += gameMouse.RealGamePos - clickLoc;

                                    }
                                }

                            }

                            for (int i = 0; i < ObjectPointer; i++)
                            {
                                if (GameObjects[i] != null)
                                {
                                    if (GameObjects[i].Selected)
                                    {
                                        GameObjects[i].body.Position += gameMouse.RealGamePos - clickLoc;
                                        // Zeroing the velocity keeps the simulator from carrying a
                                        // dragged object onward with momentum it had before the
                                        // move.
                                        GameObjects[i].body.LinearVelocity = Vector2.Zero;

                                    }
                                }

                            }

                            for (int i = 0; i < gravityfieldpointer; i++)
                            {
                                if (GameGravityFields[i] != null)
                                {
                                    if (GameGravityFields[i].Selected)
                                    {
                                        // Field and region rectangles move by the delta truncated
                                        // to int. Since clickLoc is reset every frame, sub-unit
                                        // travel is dropped rather than accumulated: a mouse
                                        // moving 0.6 per frame leaves these rectangles still while
                                        // bodies follow.
                                        GameGravityFields[i].rect.X += (int)(gameMouse.RealGamePos.X - clickLoc.X);
                                        GameGravityFields[i].rect.Y += (int)(gameMouse.RealGamePos.Y - clickLoc.Y);

                                    }
                                }
                            }

                            for (int i = 0; i < SwitchPointer; i++)
                            {
                                if (GameSwitchs[i] != null)
                                {
                                    if (GameSwitchs[i].Selected)
                                    {
                                        GameSwitchs[i].body.Position += gameMouse.RealGamePos - clickLoc;
                                        // The switch's three points shift with its body so they
                                        // keep their offsets from it.
                                        GameSwitchs[i].point1 += gameMouse.RealGamePos - clickLoc;
                                        GameSwitchs[i].point2 += gameMouse.RealGamePos - clickLoc;
                                        GameSwitchs[i].point3 += gameMouse.RealGamePos - clickLoc;


                                    }
                                }

                            }

                            for (int i = 0; i < TurretPointer; i++)
                            {
                                if (GameTurrets[i] != null)
                                {
                                    if (GameTurrets[i].Selected)
                                    {
                                        GameTurrets[i].TurretGunBody.Position += gameMouse.RealGamePos - clickLoc;

                                    }
                                }

                            }


                            for (int i = 0; i < BackdropPointer; i++)
                            {
                                if (GameBackDrops[i] != null)
                                {
                                    if (GameBackDrops[i].Selected)
                                    {
                                        GameBackDrops[i].Pos += gameMouse.RealGamePos - clickLoc;

                                    }
                                }

                            }

                            for (int i = 0; i < RegionPointer; i++)
                            {
                                if (GameRegions[i] != null)
                                {
                                    if (GameRegions[i].Selected)
                                    {
                                        GameRegions[i].Rect.X += (int)(gameMouse.RealGamePos.X - clickLoc.X);
                                        GameRegions[i].Rect.Y += (int)(gameMouse.RealGamePos.Y - clickLoc.Y);

                                    }
                                }
                            }

                            for (int i = 0; i < Enimeypointer; i++)
                            {
                                if (GameEnimeys[i] != null)
                                {
                                    if (GameEnimeys[i].Selected)
                                    {
                                        GameEnimeys[i].body.LinearVelocity = Vector2.Zero;

                                        GameEnimeys[i].body.Position += gameMouse.RealGamePos - clickLoc;

                                    }
                                }

                            }
                            // Resetting clickLoc makes the next frame's delta incremental; without
                            // it, a mouse moving 5 units per frame would move items by 5, then 10,
                            // then 15.
                            if (dragarea == Rectangle.Empty)
                                clickLoc = gameMouse.RealGamePos;
                        }
                    }

                    //drag area
                    if (gameMouse.Lbutton == ButtonState.Pressed && gameMouse.lastLbutton == ButtonState.Pressed && dragarea != Rectangle.Empty)
                    {


                        // Only editor objects are box-selected: an object is selected when its
                        // texture-sized rectangle, offset by -center and -Camera.pos, lies wholly
                        // inside dragarea. Nothing is deselected here, so an object stays selected
                        // if the area later shrinks past it.
                        for (int i = 0; i < ObjectPointer; i++)
                        {
                            if (GameObjects[i] != null)
                            {
                                Rectangle TempRect = GetRect(GameObjects[i].body.Position - GameObjects[i].center - Camera.pos, TexturePack.Textures[GameObjects[i].imgid]);
                                if (dragarea.Contains(TempRect))
                                {
                                    GameObjects[i].Selected = true;
                                }
                            }
                        }

                    }
                    // Releasing the button returns dragarea to Rectangle.Empty, which re-enables
                    // click selection on the next press.
                    if (gameMouse.Lbutton == ButtonState.Released)
                    {
                        dragarea = Rectangle.Empty;
                    }
                }
            }
            // With a tool button chosen, objects and gravity fields are deselected on every call;
            // the other kinds keep their selection.
            if (ButtonHandler.buttonSelect != -1)
            {
                for (int i = 0; i < ObjectPointer; i++)
                {
                    if (GameObjects[i] != null)
                    {
                        GameObjects[i].Selected = false;
                    }
                }

                for (int i = 0; i < gravityfieldpointer; i++)
                {
                    if (GameGravityFields[i] != null)
                    {
                        GameGravityFields[i].Selected = false;
                    }
                }
            }
        }
    }
}
