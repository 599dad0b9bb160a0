/*
 * Plays a sprite-strip animation, treating the texture as a single row of equal-width frames.
 * Every timed Draw overload first advances the current frame on a millisecond timer, then draws
 * that frame's slice of the texture. The frame index and the time of the last advance live on the
 * instance, so every Draw call on it shares one timer. Pause, SetFrame and ChangeDelay adjust that
 * state between draws, while the DrawFrame overloads render a chosen frame without touching it.
 */
using System;
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion
namespace ValmeRa
{
    public class AnimatedTexture2D
    {
        /// <summary>
        /// Frame count used for wrapping and clamping; the constructor caps it at maxframes.
        /// </summary>
        private int numberofframes = 1;
        private const int maxframes = 30;
        /// <summary>
        /// When false, the Draw overloads keep rendering curframe but stop advancing it.
        /// </summary>
        public bool animate = true;
        Texture2D sprite;
        /// <summary>
        /// width is one frame's width in pixels; curframe is the zero-based index of the frame
        /// currently shown.
        /// </summary>
        int width, curframe;
        /// <summary>
        /// TotalGameTime in milliseconds at the last advance; starting at 0 means the first advance
        /// happens once game time reaches delay.
        /// </summary>
        double lasttime = 0;
        /// <summary>
        /// Milliseconds between frame advances, compared against TotalGameTime.TotalMilliseconds.
        /// </summary>
        float delay;

        public int FrameWidth
        {
            get
            { return width; }
        }

        /// <summary>
        /// Full strip width, unlike FrameWidth.
        /// </summary>
        public int Width
        {
            get
            { return sprite.Width; }
        }

        public int Height
        {
            get
            { return sprite.Height; }
        }

        public int getframe
        {
            get
            { return curframe; }
        }

        public float getdelay
        {
            get
            { return delay; }
        }

        /// <summary>
        /// Frame width uses integer division on the count as passed, before the cap; for example
        /// 322 pixels over 4 frames gives 80, leaving 2 columns never drawn. A count of 0 throws
        /// DivideByZeroException.
        /// </summary>
        public AnimatedTexture2D(Texture2D loadtexture, int numofframes, float framedelay)
        {
            sprite = loadtexture;
            width = loadtexture.Width / numofframes;
            numberofframes = numofframes;
            if (numberofframes > maxframes)
                numberofframes = maxframes;
            delay = framedelay;
        }

        /// <summary>
        /// Toggles rather than stops, so a second call resumes the animation.
        /// </summary>
        public void Pause()
        {
            animate = !animate;
        }

        /// <summary>
        /// Enforces an 80 ms minimum, so 50 becomes 80; the constructor applies no such floor.
        /// </summary>
        public void ChangeDelay(float newdelay)
        {
            delay = newdelay;
            if (delay < 80)
                delay = 80;
        }

        /// <summary>
        /// Clamps into range: with 4 frames, 7 becomes 3 and -2 becomes 0. lasttime is left alone,
        /// so the next Draw may advance straight away.
        /// </summary>
        public void SetFrame(int theframenum)
        {
            curframe = theframenum;

            if (curframe >= numberofframes)
                curframe = numberofframes - 1;
            if (curframe < 0)
                curframe = 0;
        }

        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 pos, Color col)
        {
            if (animate == true)
            {
                // lasttime is set to the current time rather than lasttime + delay, so a call
                // advances at most one frame and any lateness is dropped: with delay 100, last
                // 1000 and now 1130, the frame advances and the next one is due at 1230.
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {
                    lasttime = time.TotalGameTime.TotalMilliseconds;
                    curframe++;
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }

            // Convert.ToInt32 rounds the float position to the nearest integer; the source
            // rectangle picks frame curframe, e.g. frame 2 of 80-pixel frames starts at x = 160.
            spritebatch.Draw(sprite, new Rectangle(Convert.ToInt32(pos.X), Convert.ToInt32(pos.Y),
                width, sprite.Height), new Rectangle(curframe * width, 0, width, sprite.Height), col);
        }

        /// <summary>
        /// Draws the given frame without advancing or changing curframe.
        /// </summary>
        public void DrawFrame(byte renderframe, ref SpriteBatch spritebatch, Vector2 pos, Color col)
        {
            spritebatch.Draw(sprite, new Rectangle(Convert.ToInt32(pos.X), Convert.ToInt32(pos.Y),
                width, sprite.Height), new Rectangle(renderframe * width, 0, width, sprite.Height), col);
        }

        /// <summary>
        /// Uniform scale about the top-left corner, with no rotation.
        /// </summary>
        public void DrawFrame(byte renderframe, ref SpriteBatch spritebatch, Vector2 pos, Color col, float scale)
        {
            spritebatch.Draw(sprite, pos, new Rectangle(renderframe * width, 0, width, sprite.Height), col, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);
        }

        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 pos, Color col, Vector2 Scale)
        {
            if (animate == true)
            {
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {
                    lasttime = time.TotalGameTime.TotalMilliseconds;
                    curframe++;
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }

            // The destination size is scaled per axis, so X and Y may stretch differently.
            spritebatch.Draw(sprite, new Rectangle(Convert.ToInt32(pos.X), Convert.ToInt32(pos.Y),
                Convert.ToInt32(width * Scale.X), Convert.ToInt32(sprite.Height * Scale.Y)), new Rectangle(curframe * width, 0, width, sprite.Height), col);
        }

        public void Draw(GameTime time, SpriteBatch spritebatch, Rectangle pos, Color col)
        {
            if (animate == true)
            {
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {
                    lasttime = time.TotalGameTime.TotalMilliseconds;
                    curframe++;
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }

            // The frame is stretched to fill the given rectangle.
            spritebatch.Draw(sprite, pos, new Rectangle(curframe * width, 0, width, sprite.Height), col);
        }

        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 pos, Color col, Vector2 Scale, float rotation, SpriteEffects se)
        {
            if (animate == true)
            {
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {
                    lasttime = time.TotalGameTime.TotalMilliseconds;
                    curframe++;
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }

            // Position is also multiplied by Scale. The origin is the centre of one frame, e.g.
            // 320 / (4 * 2) = 40 and height / 2, so rotation and flipping pivot there.
            spritebatch.Draw(sprite, new Rectangle(Convert.ToInt32(pos.X * Scale.X), Convert.ToInt32(pos.Y * Scale.Y),
                Convert.ToInt32(width * Scale.X), Convert.ToInt32(sprite.Height * Scale.Y)), new Rectangle(curframe * width, 0, width, sprite.Height), col,
                rotation, new Vector2(sprite.Width / (numberofframes * 2), sprite.Height / 2), se, 0.0f);
        }

        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 pos, Color col, float Scale, float rotation, SpriteEffects se)
        {
            if (animate == true)
            {
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {
                    lasttime = time.TotalGameTime.TotalMilliseconds;
                    curframe++;
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }

            // Same as the Vector2 overload but with one scale for both axes.
            spritebatch.Draw(sprite, new Rectangle(Convert.ToInt32(pos.X * Scale), Convert.ToInt32(pos.Y * Scale),
                Convert.ToInt32(FrameWidth * Scale), Convert.ToInt32(sprite.Height * Scale)), new Rectangle(curframe * width, 0, width, sprite.Height), col,
                rotation, new Vector2(sprite.Width / (numberofframes * 2), sprite.Height / 2), se, 0.0f);
        }

        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 pos, Color col, float Scale, Vector2 Pivot, float rotation, SpriteEffects se)
        {
            if (animate == true)
            {
                if (lasttime + delay <= time.TotalGameTime.TotalMilliseconds)
                {
                    lasttime = time.TotalGameTime.TotalMilliseconds;
                    curframe++;
                    if (curframe >= numberofframes)
                        curframe = 0;
                }
            }

            // Rotation and flipping use the caller's Pivot instead of the frame centre.
            spritebatch.Draw(sprite, new Rectangle(Convert.ToInt32(pos.X * Scale), Convert.ToInt32(pos.Y * Scale),
                Convert.ToInt32(width * Scale), Convert.ToInt32(Height * Scale)), new Rectangle(curframe * width, 0, width, sprite.Height), col,
                rotation, Pivot, se, 0.0f);
        }

    }
}
