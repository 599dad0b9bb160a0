/*
 * Computes the view's top-left position and rotation each frame, either following a target or
 * running a pan. Update normally centers the view on the given point, clamps it to the parent's
 * camera limits, adds any shake and eases the rotation. While a pan is active it ignores the
 * target and moves toward the pan point instead. PanTo starts a pan only when none is running, and
 * ShakeCam is ignored during a pan.
 */
using System;
using Microsoft.Xna.Framework;

namespace ValmeRa
{
    public class CameraClass
    {
        /// <summary>
        /// Top-left corner of the view; Update gets it by subtracting half the viewport size from
        /// the followed point.
        /// </summary>
        public Vector2 pos;
        public float Rotation;
        public float NewRotation;
        
        Game1 Parent;
        public Rectangle ViewPort;

        bool IsPaning;
        Vector2 PanLoc;
        public float TheNewAngle;
        bool SnapBack;
        int shakecamframes;

        public bool Panning
        {
            get
            {
                return IsPaning;
            }
        }

        float PanningSpeed = 20f;
        int PanHold = 150;
        Vector2 Originalpos = Vector2.Zero;

        System.Random rand=new System.Random ();

        public CameraClass(Vector2 inpos, Rectangle View, Game1 theparent)
        {
            Parent = theparent;
            pos = inpos;
            ViewPort = View;
        }

        public void SetPos(Vector2 inpos)
        {
            pos = inpos;
        }

        public void MoveCamera(Vector2 movepos)
        {
            pos += movepos;
        }

        public void RotateTo(float speed, float newangle)
        {
            TheNewAngle = newangle;
        }

        public void PanTo(Vector2 ThePanLoc)
        {
            if (!IsPaning)
            {
                IsPaning = true;
                PanHold = 150;
                PanLoc = ThePanLoc;
                SnapBack = true;
            }
        }


        public void PanTo(Vector2 ThePanLoc, bool DoSnapBack)
        {
            if (!IsPaning)
            {
                IsPaning = true;
                PanHold = 30;
                PanLoc = ThePanLoc;
                SnapBack = DoSnapBack;
                if (!SnapBack)
                {
                    Originalpos = pos;
                }
            }
        }

        public void BreakPan()
        {
            IsPaning = false;
        }

        public void ShakeCam(int numberofframes)
        {
            if (!IsPaning)
                shakecamframes = numberofframes;
        }

        public void Update(Vector2 newpos)
        {
            if (!IsPaning)
            {
                pos = newpos - new Vector2(ViewPort.Width / 2, ViewPort.Height / 2);

                if (pos.X > Parent.MaxCamX)
                    pos.X = Parent.MaxCamX;
                if (pos.Y > Parent.MaxCamY)
                    pos.Y = Parent.MaxCamY;
                if (pos.X < Parent.MinCamX)
                    pos.X = Parent.MinCamX;
                if (pos.Y < Parent.MinCamY)
                    pos.Y = Parent.MinCamY;

                // Shake is added after clamping, so on shaken frames the view can sit up to 100
                // units past the camera limits on each axis.
                if (shakecamframes > 0)
                {
                    pos.X += rand.Next(200) - 100;
                    pos.Y += rand.Next(200) - 100;
                    shakecamframes--;
                }

                if (Rotation > (MathHelper.Pi * 2))
                {
                    Rotation -= (MathHelper.Pi * 2);
                }
                if (Rotation < (-MathHelper.Pi * 2))
                {
                    Rotation += (MathHelper.Pi * 2);
                }

                // When the angles are more than half a turn apart, one is raised by a full turn so
                // the easing takes the short way: Rotation 0.2 with target 6.0 becomes 6.48
                // against 6.0, a turn of 0.48 instead of 5.8.
                if (MathHelper.Distance(Rotation, TheNewAngle) > MathHelper.Pi)
                {
                    if (Rotation < TheNewAngle)
                    {
                        Rotation += MathHelper.Pi * 2;
                    }
                    else
                    {
                        TheNewAngle += MathHelper.Pi * 2;
                    }
                }

                // Closes one twentieth of the remaining gap each frame, so the turn slows near the
                // target and never overshoots.
                Rotation += (-Rotation + TheNewAngle) / 20f;
            }
            else
            {
                Vector2 DistFrom = pos - PanLoc;
                // PanHold counts down only once within 2 units of the pan point; after it reaches
                // zero this branch is always taken, which keeps the return movement going as the
                // camera leaves the pan point.
                if (PanHold <= 0 || (Math.Abs(DistFrom.X) <= 2f && Math.Abs(DistFrom.Y) <= 2f))
                {
                    PanHold--;
                    if (PanHold <= 0)
                    {
                        if (SnapBack)
                        {
                            IsPaning = false;
                            return;
                        }
                        // Each return step is a fixed twentieth of the pan distance, so the camera
                        // gets back in about 20 frames and stops within 5 units of the start.
                        pos -= (PanLoc - Originalpos) / PanningSpeed;
                        DistFrom = pos - Originalpos;
                        if (Math.Abs(DistFrom.X) < 5f && Math.Abs(DistFrom.Y) < 5f)
                        {
                            IsPaning = false;
                            return;
                        }
                    }
                }
                else
                {
                    // Moves a twentieth of the remaining distance; from 200 units away the steps
                    // are 10, 9.5, 9.03 and so on.
                    pos += (PanLoc - pos) / PanningSpeed;
                }
            }
        }
    }
}
