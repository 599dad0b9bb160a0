/*
 * Draws one frame of the level editor view. Backdrops with Layer at most 1 go first, then physics
 * objects, then property panels for selected objects, switches, enemy emitters, turret bullets and
 * guns, regions and player start markers. Backdrops with Layer above 1 are drawn over the world,
 * followed by the editor interface: buttons, drag box, file list, delete prompt, menu and camera
 * limits. World items are shifted by Camera.pos, while backdrops scale that shift by their Layer
 * as a parallax factor. Only Draw calls are issued here, so the caller must have begun gameBatch
 * and guiBatch.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
namespace ValmeRa
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Level Editor code
        /// <summary>
        /// Painter's order matters: anything drawn later in this method covers what was drawn
        /// earlier. PrintScreenMode hides vertex dots, regions, start markers and the whole
        /// interface block, but property panels for selected items still appear.
        /// </summary>
        public void LevelEditorDraw(ref GameTime time)
        {
            // One vector is shared by both backdrop loops and is rebuilt from each backdrop's
            // Layer before that backdrop is drawn.
            Vector2 paraFactor = Vector2.Zero;
            int i;
            // The camera offset is multiplied by Layer, so Layer 0.5 with the camera at (200,100)
            // shifts the image by (100,50) instead of (200,100).
            for (i = 0; i < BackdropPointer; i++)
            {
                if (GameBackDrops[i] != null && GameBackDrops[i].Layer <= 1)
                {
                    paraFactor.X = GameBackDrops[i].Layer;
                    paraFactor.Y = GameBackDrops[i].Layer;
                    // LockYAxis forces the X factor to 1, and LockXAxis forces the Y factor to 1.
                    // For example, Layer 0.5 with LockYAxis and the camera at (200,100) subtracts
                    // (200,50).
                    if (GameBackDrops[i].LockYAxis) paraFactor.X = 1;
                    if (GameBackDrops[i].LockXAxis) paraFactor.Y = 1;
                    // Selected backdrops are tinted red; the rest draw untinted.
                    if (GameBackDrops[i].Selected)
                        gameBatch.Draw(TexturePack.BackDropTextures[GameBackDrops[i].imgid], GameBackDrops[i].Pos - Camera.pos * paraFactor, Color.Red);
                    else
                        gameBatch.Draw(TexturePack.BackDropTextures[GameBackDrops[i].imgid], GameBackDrops[i].Pos - Camera.pos * paraFactor, Color.White);
                }
            }
            int j, k;
            // ObjectPointer bounds the used slots and null slots are skipped. Selected objects get
            // no dots here because the next loop draws their dots.
            for (j = 0; j < ObjectPointer; j++)
            {
                if (GameObjects[j] != null)
                {
                    // A selected object is always drawn red, even if its body is disabled. The
                    // destination rectangle is placed at body position minus camera, sized from
                    // size, and rotated about center.
                    if (GameObjects[j].Selected)
                        gameBatch.Draw(TexturePack.Textures[GameObjects[j].imgid], new Rectangle((int)(GameObjects[j].body.Position.X - Camera.pos.X), (int)(GameObjects[j].body.Position.Y - Camera.pos.Y), (int)GameObjects[j].size.X, (int)GameObjects[j].size.Y), null, Color.Red, GameObjects[j].body.Rotation, GameObjects[j].center, SpriteEffects.None, 0);
                    else
                    {
                        // An unselected disabled body is not drawn, but its collision vertex dots
                        // below still are.
                        if (GameObjects[j].body.Enabled)
                            gameBatch.Draw(TexturePack.Textures[GameObjects[j].imgid], new Rectangle((int)(GameObjects[j].body.Position.X - Camera.pos.X), (int)(GameObjects[j].body.Position.Y - Camera.pos.Y), (int)GameObjects[j].size.X, (int)GameObjects[j].size.Y), null, Color.White, GameObjects[j].body.Rotation, GameObjects[j].center, SpriteEffects.None, 0);
                        // This if guards the whole dot loop that follows.
                        if (!PrintScreenMode)
                        for (k = 0; k < GameObjects[j].Col.LocalVertices.Count; k++)
                        {
                            // Each local collision vertex is rotated by the body rotation, then
                            // moved to the body position and into screen space. For example,
                            // vertex (10,0) at rotation π/2 becomes (0,10) plus the position.
                            // Origin (2,2) offsets the dot texture from that point.
                            gameBatch.Draw(dottexture, Vector2.Transform(new Vector2(GameObjects[j].Col.LocalVertices[k].X, GameObjects[j].Col.LocalVertices[k].Y), Matrix.CreateRotationZ((GameObjects[j].body.Rotation))) + GameObjects[j].body.Position - Camera.pos, null, Color.White, 0, new Vector2(2, 2), 1f, SpriteEffects.None, 0);
                        }
                    }
                }

            }
            int l, m;
            // A second pass over the objects, so panels and dots for selected objects sit above
            // every object sprite.
            for (l = 0; l < ObjectPointer; l++)
            {
                if (GameObjects[l] != null && GameObjects[l].Selected == true)
                {
                    // A 410×100 panel is placed 100 pixels above the object's top-left corner,
                    // found as position minus center, in screen space.
                    gameBatch.Draw(ButtonHandler.TaskBar, new Rectangle((int)(GameObjects[l].body.Position.X - Camera.pos.X - GameObjects[l].center.X), (int)(GameObjects[l].body.Position.Y - 100 - Camera.pos.Y - GameObjects[l].center.Y), 410, 100), Color.White);
                    // Dynamic bodies list friction, mass and restitution in rows at −100, −70 and
                    // −40. Static bodies show rotation in degrees in place of mass.
                    if (!GameObjects[l].body.IsStatic)
                    {
                        gameBatch.DrawString(FontPack.DebugFont, "Friction: " + GameObjects[l].Col.FrictionCoefficient.ToString(), new Vector2(GameObjects[l].body.Position.X + 10, GameObjects[l].body.Position.Y - 100) - Camera.pos - GameObjects[l].center, Color.White);
                        gameBatch.DrawString(FontPack.DebugFont, "Weight: " + GameObjects[l].body.Mass.ToString(), new Vector2(GameObjects[l].body.Position.X + 10, GameObjects[l].body.Position.Y - 70) - Camera.pos - GameObjects[l].center, Color.White);
                        gameBatch.DrawString(FontPack.DebugFont, "Bounce: " + GameObjects[l].Col.RestitutionCoefficient.ToString(), new Vector2(GameObjects[l].body.Position.X + 10, GameObjects[l].body.Position.Y - 40) - Camera.pos - GameObjects[l].center, Color.White);
                    }
                    else
                    {
                        gameBatch.DrawString(FontPack.DebugFont, "Friction: " + GameObjects[l].Col.FrictionCoefficient.ToString(), new Vector2(GameObjects[l].body.Position.X + 10, GameObjects[l].body.Position.Y - 100) - Camera.pos - GameObjects[l].center, Color.White);
                        gameBatch.DrawString(FontPack.DebugFont, "Rotation: " + (MathHelper.ToDegrees(GameObjects[l].body.Rotation)).ToString(), new Vector2(GameObjects[l].body.Position.X + 10, GameObjects[l].body.Position.Y - 70) - Camera.pos - GameObjects[l].center, Color.White);
                        gameBatch.DrawString(FontPack.DebugFont, "Bounce: " + GameObjects[l].Col.RestitutionCoefficient.ToString(), new Vector2(GameObjects[l].body.Position.X + 10, GameObjects[l].body.Position.Y - 40) - Camera.pos - GameObjects[l].center, Color.White);
                        // Moving platforms mark their start position in green and their end
                        // position in red, both in world coordinates shifted by the camera.
                        if (GameObjects[l]._IsMovingPlatform)
                            gameBatch.Draw(TexturePack.BulletTexture, GameObjects[l]._StartPos - Camera.pos, Color.Green);
                        if (GameObjects[l]._IsMovingPlatform)
                            gameBatch.Draw(TexturePack.BulletTexture, GameObjects[l]._EndPos - Camera.pos, Color.Red);
                    }
                    // Selected objects get their vertex dots here, using the same transform as in
                    // the first object loop.
                    if (!PrintScreenMode)
                    {
                        for (m = 0; m < GameObjects[l].Col.LocalVertices.Count; m++)
                        {
                            gameBatch.Draw(dottexture, Vector2.Transform(new Vector2(GameObjects[l].Col.LocalVertices[m].X, GameObjects[l].Col.LocalVertices[m].Y), Matrix.CreateRotationZ((GameObjects[l].body.Rotation))) + GameObjects[l].body.Position - Camera.pos, null, Color.White, 0, new Vector2(2, 2), 1f, SpriteEffects.None, 0);
                        }
                    }
                }

            }


            // The loop variable i is reused across loops. Switch slots up to SwitchPointer are
            // scanned and null slots are skipped.
            for (i = 0; i < SwitchPointer; i++)
            {
                if (GameSwitchs[i] != null)
                {
                    if (GameSwitchs[i].Selected)
                    {
                        // While selected, a switch always uses the off texture tinted red,
                        // whatever its Activated state.
                        gameBatch.Draw(SwitchTexture, (GameSwitchs[i].body.Position - Camera.pos), null, Color.Red, GameSwitchs[i].body.Rotation, GameSwitchs[i].center, 1, SpriteEffects.None, 1f);
                        // The panel sits 100 pixels above the switch's position minus its center,
                        // matching the layout used for objects.
                        gameBatch.Draw(ButtonHandler.TaskBar, new Rectangle((int)(GameSwitchs[i].body.Position.X - Camera.pos.X - GameSwitchs[i].center.X), (int)(GameSwitchs[i].body.Position.Y - 100 - Camera.pos.Y - GameSwitchs[i].center.Y), 410, 100), Color.White);
                        // Text rows go at −100 for Stick, −70 for the timer and −50 for Pan, each
                        // relative to position minus center.
                        if (GameSwitchs[i].StayOn)
                            gameBatch.DrawString(FontPack.DebugFont, "Stick: On", new Vector2(GameSwitchs[i].body.Position.X + 10, GameSwitchs[i].body.Position.Y - 100) - Camera.pos - GameSwitchs[i].center, Color.White);
                        else
                            gameBatch.DrawString(FontPack.DebugFont, "Stick: Off", new Vector2(GameSwitchs[i].body.Position.X + 10, GameSwitchs[i].body.Position.Y - 100) - Camera.pos - GameSwitchs[i].center, Color.White);
                        if (GameSwitchs[i].Pan)
                            gameBatch.DrawString(FontPack.DebugFont, "Pan: On", new Vector2(GameSwitchs[i].body.Position.X + 10, GameSwitchs[i].body.Position.Y - 50) - Camera.pos - GameSwitchs[i].center, Color.White);
                        else
                            gameBatch.DrawString(FontPack.DebugFont, "Pan: Off", new Vector2(GameSwitchs[i].body.Position.X + 10, GameSwitchs[i].body.Position.Y - 50) - Camera.pos - GameSwitchs[i].center, Color.White);
                        gameBatch.DrawString(FontPack.DebugFont, "Time before Deactiveate: " + GameSwitchs[i].timer.ToString(), new Vector2(GameSwitchs[i].body.Position.X + 10, GameSwitchs[i].body.Position.Y - 70) - Camera.pos - GameSwitchs[i].center, Color.White);
                        // point1 and point2 are drawn as plain dots with no rotation and no
                        // origin, so the dot's top-left lands on each point.
                        gameBatch.Draw(dottexture, GameSwitchs[i].point1 - Camera.pos, Color.White);
                        gameBatch.Draw(dottexture, GameSwitchs[i].point2 - Camera.pos, Color.White);
                    }

                    else if (GameSwitchs[i].Activated)
                        gameBatch.Draw(SwitchTextureOn, (GameSwitchs[i].body.Position - Camera.pos), null, Color.White, GameSwitchs[i].body.Rotation, GameSwitchs[i].center, 1, SpriteEffects.None, 1f);
                    else
                        gameBatch.Draw(SwitchTexture, (GameSwitchs[i].body.Position - Camera.pos), null, Color.White, GameSwitchs[i].body.Rotation, GameSwitchs[i].center, 1, SpriteEffects.None, 1f);
                }
            }
            // Each emitter draws its own sprite. Its panel and text are offset from the body
            // position only, with no center correction.
            for (i = 0; i < EnimeyEmitterPointer; i++)
            {
                if (GameEnimeyEmitters[i] != null)
                {
                    GameEnimeyEmitters[i].Draw(ref gameBatch);
                    if (GameEnimeyEmitters[i].Selected)
                    {
                        gameBatch.Draw(ButtonHandler.TaskBar, new Rectangle((int)(GameEnimeyEmitters[i].body.Position.X - Camera.pos.X), (int)(GameEnimeyEmitters[i].body.Position.Y - 100 - Camera.pos.Y), 410, 100), Color.White);
                        // EnemyType is cast to int and used as an index into EnimeyNames.
                        gameBatch.DrawString(FontPack.DebugFont, "Eniemy Emitter Name " + this.EnimeyNames[(int)GameEnimeyEmitters[i].EnemyType], new Vector2(GameEnimeyEmitters[i].body.Position.X + 10, GameEnimeyEmitters[i].body.Position.Y - 100) - Camera.pos, Color.White);
                        gameBatch.DrawString(FontPack.DebugFont, "Release Amout" + GameEnimeyEmitters[i].Base_Amout_Remaing.ToString(), new Vector2(GameEnimeyEmitters[i].body.Position.X + 10, GameEnimeyEmitters[i].body.Position.Y - 70) - Camera.pos, Color.White);
                        gameBatch.DrawString(FontPack.DebugFont, "Release Timer" + GameEnimeyEmitters[i].TimeRequiredToRelease.ToString(), new Vector2(GameEnimeyEmitters[i].body.Position.X + 10, GameEnimeyEmitters[i].body.Position.Y - 40) - Camera.pos, Color.White);
                        gameBatch.DrawString(FontPack.DebugFont, "Activated" + GameEnimeyEmitters[i].BaseActiavated.ToString(), new Vector2(GameEnimeyEmitters[i].body.Position.X + 10, GameEnimeyEmitters[i].body.Position.Y - 10) - Camera.pos, Color.White);
                    }
                }
            }
            // Each turret has ten bullet slots, scanned with a fixed count.
            for (i = 0; i < TurretPointer; i++)
            {
                if (GameTurrets[i] != null)
                {
                    for (j = 0; j < 10; j++)
                    {
                        if (GameTurrets[i].Bullets[j] != null)
                        {
                            // Bullets with Lifetime above 160 fade with alpha 400 − Lifetime, so
                            // Lifetime 200 gives alpha 200 and 300 gives 100. Younger bullets draw
                            // fully opaque.
                            if (GameTurrets[i].Bullets[j].Lifetime > 160)
                                gameBatch.Draw(TexturePack.ArrowTexture, GameTurrets[i].Bullets[j].body.Position - Camera.pos, null, new Color((byte)255, (byte)255, (byte)255, (byte)(400 - GameTurrets[i].Bullets[j].Lifetime)), 0, new Vector2(1, 1), 1f, SpriteEffects.None, 0f);
                            else
                                gameBatch.Draw(TexturePack.ArrowTexture, GameTurrets[i].Bullets[j].body.Position - Camera.pos, null, Color.White, 0, new Vector2(1, 1), 1f, SpriteEffects.None, 0f);
                        }
                    }
                    // A gun rotation below π/2 draws the turret unflipped; any larger rotation
                    // flips it vertically.
                    if (GameTurrets[i].TurretGunBody.Rotation < MathHelper.PiOver2)
                        (TexturePack.TurretGun).Draw(time, gameBatch, GameTurrets[i].TurretGunBody.Position - Camera.pos, Color.White, 1f, GameTurrets[i].TurretGunBody.Rotation, SpriteEffects.None);
                    else
                        (TexturePack.TurretGun).Draw(time, gameBatch, GameTurrets[i].TurretGunBody.Position - Camera.pos, Color.White, 1f, GameTurrets[i].TurretGunBody.Rotation, SpriteEffects.FlipVertically);
                }
            }
            
            
            
            // This guard covers the whole region loop. Regions store integer rectangles, so the
            // camera position is truncated to int before subtracting.
            if (!PrintScreenMode)
            for (i = 0; i < RegionPointer; i++)
            {
                if (GameRegions[i] != null)
                {
                    if (GameRegions[i].Selected == true)
                    {
                        // A selected region is filled red and its panel sits 100 pixels above its
                        // top edge. Only the four RegionModes values checked below get a type
                        // label, and any other Type shows none.
                        gameBatch.Draw(ButtonHandler.TaskBar, new Rectangle(GameRegions[i].Rect.X - (int)Camera.pos.X, GameRegions[i].Rect.Y - (int)Camera.pos.Y, GameRegions[i].Rect.Width, GameRegions[i].Rect.Height), Color.Red);
                        gameBatch.Draw(ButtonHandler.TaskBar, new Rectangle(GameRegions[i].Rect.X  - (int)Camera.pos.X, GameRegions[i].Rect.Y - 100 - (int)Camera.pos.Y, 410, 100), Color.White);
                        if (GameRegions[i].Type == (byte)RegionModes.CheckPoint)
                            gameBatch.DrawString(FontPack.DebugFont, "Region Type: Check Point", new Vector2(GameRegions[i].Rect.X + 10, GameRegions[i].Rect.Y-100) - Camera.pos, Color.White);
                        else if (GameRegions[i].Type == (byte)RegionModes.Text)
                            gameBatch.DrawString(FontPack.DebugFont, "Region Type: Text", new Vector2(GameRegions[i].Rect.X + 10, GameRegions[i].Rect.Y-100) - Camera.pos, Color.White);
                        else if (GameRegions[i].Type == (byte)RegionModes.Script)
                            gameBatch.DrawString(FontPack.DebugFont, "Region Type: Script", new Vector2(GameRegions[i].Rect.X + 10, GameRegions[i].Rect.Y-100) - Camera.pos, Color.White);
                        else if (GameRegions[i].Type == (byte)RegionModes.Trigger)
                            gameBatch.DrawString(FontPack.DebugFont, "Region Type: Trigger", new Vector2(GameRegions[i].Rect.X + 10, GameRegions[i].Rect.Y-100) - Camera.pos, Color.White);
                        
                    }
                    else
                        gameBatch.Draw(ButtonHandler.TaskBar, new Rectangle(GameRegions[i].Rect.X  - (int)Camera.pos.X, GameRegions[i].Rect.Y - (int)Camera.pos.Y, GameRegions[i].Rect.Width, GameRegions[i].Rect.Height), Color.Blue);
                }
            }


            // One marker is drawn per player, from StartLocs[0] up to NumberOfPlayers − 1.
            if (!PrintScreenMode)
            for (i = 0; i < NumberOfPlayers; i++)
                gameBatch.Draw(Player1StartLocTexture, StartLocs[i] - Camera.pos, Color.White);
           
            



           

            // This pass recomputes the parallax factor for every backdrop. It draws images only
            // for Layer above 1, but draws panels for selected backdrops of any layer, so those
            // panels cover the world.
            for (i = 0; i < BackdropPointer; i++)
            {
                if (GameBackDrops[i] != null)
                {
                    paraFactor.X = GameBackDrops[i].Layer;
                    paraFactor.Y = GameBackDrops[i].Layer;
                    if (GameBackDrops[i].LockYAxis) paraFactor.X = 1;
                    if (GameBackDrops[i].LockXAxis) paraFactor.Y = 1;
                    if (GameBackDrops[i].Layer > 1)
                    {
                        if (GameBackDrops[i].Selected)
                            gameBatch.Draw(TexturePack.BackDropTextures[GameBackDrops[i].imgid], GameBackDrops[i].Pos - Camera.pos * paraFactor, Color.Red);
                        else
                            gameBatch.Draw(TexturePack.BackDropTextures[GameBackDrops[i].imgid], GameBackDrops[i].Pos - Camera.pos * paraFactor, Color.White);
                    }
                    if (GameBackDrops[i].Selected)
                    {
                        // The panel uses the same parallax-shifted position as the image, raised
                        // 100 pixels. The Layer text sits 10 pixels right and 90 pixels up from
                        // it.
                        gameBatch.Draw(ButtonHandler.TaskBar, new Rectangle((int)(GameBackDrops[i].Pos.X - Camera.pos.X * paraFactor.X), (int)(GameBackDrops[i].Pos.Y - Camera.pos.Y * paraFactor.Y) - 100, 410, 100), Color.White);
                        gameBatch.DrawString(FontPack.DebugFont, "Layer: " + GameBackDrops[i].Layer.ToString(), GameBackDrops[i].Pos - Camera.pos * paraFactor + new Vector2(10, -90), Color.White);
                    }
                }
            }

            // Editor interface drawn last, so it covers the world.
            if (!PrintScreenMode)
            {
                // Editor buttons are hidden while the menu or the file list is open.
                if (!InGameMenu && !LoadFromFile)
                    ButtonHandler.Draw(ref gameBatch,ref time);
                // dragarea is kept in world coordinates and drawn as a faint white box at alpha
                // 50.
                if (dragarea != Rectangle.Empty)
                    gameBatch.Draw(ButtonHandler.TaskBar, new Rectangle((int)(dragarea.X - Camera.pos.X), (int)(dragarea.Y - Camera.pos.Y), dragarea.Width, dragarea.Height), new Color((byte)255, (byte)255, (byte)255, (byte)50));
                // The file dialog draws on guiBatch at fixed screen positions, unaffected by the
                // camera.
                if (LoadFromFile)
                {
                    guiBatch.Draw(ButtonHandler.TaskBar, new Rectangle(200, 150, 880, 500), Color.White);
                    // The selection is clamped to the last file; with an empty list it becomes −1.
                    if (filenumberselected >= filenames.Length) filenumberselected = filenames.Length - 1;
                    // Rows start at filenameoffset and are spaced 30 pixels apart. Each name is
                    // drawn twice, first as a black copy one pixel lower-right, and only the
                    // selected name gets a white top copy.
                    for (i = filenameoffset; i < filenames.Length; i++)
                    {
                        if (i == filenumberselected)
                        {
                            guiBatch.DrawString(FontPack.DebugFontLarge, filenames[i], new Vector2(301, 201 + (i - filenameoffset) * 30), Color.Black);
                            guiBatch.DrawString(FontPack.DebugFontLarge, filenames[i], new Vector2(300, 200 + (i - filenameoffset) * 30), Color.White);
                        }
                        else
                        {
                            guiBatch.DrawString(FontPack.DebugFontLarge, filenames[i], new Vector2(301, 201 + (i - filenameoffset) * 30), Color.Black);
                            guiBatch.DrawString(FontPack.DebugFontLarge, filenames[i], new Vector2(300, 200 + (i - filenameoffset) * 30), Color.Black);
                        }
                        // Scrolling is adjusted inside the row loop. The offset moves down when
                        // the selection is within two rows of the top and up when it is past eight
                        // rows, and later rows in the same frame use the new offset. Example:
                        // offset 0 with selection 9 gives offset 1 on the first row.
                        if (filenumberselected < filenameoffset + 2 && filenameoffset > 0)
                            filenameoffset--;
                        if (filenumberselected > filenameoffset + 8)
                            filenameoffset++;
                        // The loop stops after the row with i = filenameoffset + 11, which is
                        // about twelve rows when the offset does not change.
                        if (i > filenameoffset + 10)
                            break;
                    }

                    // The Load and Delete labels use the same shadow trick with a two-pixel
                    // offset. Each is followed by its controller button icon: A for load and Y for
                    // delete.
                    guiBatch.DrawString(FontPack.DebugFontExtraLarge, "Load", new Vector2(302, 582), Color.Black);
                    guiBatch.DrawString(FontPack.DebugFontExtraLarge, "Load", new Vector2(300, 580), Color.White);
                    guiBatch.Draw(buttonA, new Vector2(420, 580), Color.White);

                    guiBatch.DrawString(FontPack.DebugFontExtraLarge, "Delete", new Vector2(702, 582), Color.Black);
                    guiBatch.DrawString(FontPack.DebugFontExtraLarge, "Delete", new Vector2(700, 580), Color.White);
                    guiBatch.Draw(buttonY, new Vector2(850, 580), Color.White);

                    guiBatch.DrawString(FontPack.DebugFontExtraLarge, "Load Level", new Vector2(522, 152), Color.Black);
                    guiBatch.DrawString(FontPack.DebugFontExtraLarge, "Load Level", new Vector2(520, 150), Color.White);
                }
                // The mouse cursor is drawn unless the menu is open.
                if (!InGameMenu)
                    gameMouse.Draw(ref gameBatch);
                // The delete confirmation uses fixed screen positions but is drawn on gameBatch.
                // Its 250 alpha makes the backing almost opaque black.
                if (deleteobj)
                {
                    gameBatch.Draw(ButtonHandler.TaskBar, new Rectangle(365, 300, 550, 200), new Color(0, 0, 0, 250));
                    gameBatch.DrawString(FontPack.DebugFontLarge, "Do You Wish To Delete?", new Vector2(455, 340), Color.White);
                    gameBatch.DrawString(FontPack.DebugFontLarge, "Yes!", new Vector2(465, 400), Color.Green);
                    gameBatch.Draw(buttonA, new Vector2(545, 395), Color.White);
                    gameBatch.DrawString(FontPack.DebugFontLarge, "No!", new Vector2(665, 400), Color.Red);
                    gameBatch.Draw(buttonB, new Vector2(745, 395), Color.White);
                }
                // The menu draws after everything else in this block except the camera labels.
                if (InGameMenu)
                    LevelEditorMenuDraw();
                // The four camera limit values are shown as labelled: MinCamX and MinCamY appear
                // as x and y, and MaxCamX and MaxCamY appear as Width and Height.
                guiBatch.DrawString(FontPack.DebugFont, "Cam x = " + MinCamX.ToString(), new Vector2(50, 600), Color.White);
                guiBatch.DrawString(FontPack.DebugFont, "Cam y = " + MinCamY.ToString(), new Vector2(50, 650), Color.White);
                guiBatch.DrawString(FontPack.DebugFont, "Cam Width = " + MaxCamX.ToString(), new Vector2(250, 600), Color.White);
                guiBatch.DrawString(FontPack.DebugFont, "Cam Height = " + MaxCamY.ToString(), new Vector2(250, 650), Color.White);
            }
        }
#endregion
    }
}
