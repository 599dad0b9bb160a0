// Stand-in for Farseer Physics 2.x (FarseerGames.FarseerPhysics.Collisions.Vertices): a polygon outline.
// CreatePolygon traces a texture as the convex hull of its non-transparent pixels (a plain stand-in's outline:
// hollows and notches of the sprite are filled in), in pixel coordinates from the texture's top-left corner.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Collisions
{
    public class Vertices : List<Vector2>
    {
        // data as Texture2D.GetData<uint> gives it: alpha in the top byte.
        public static Vertices CreatePolygon(uint[] data, int width, int height)
        {
            List<Vector2> corners = new List<Vector2>();
            for (int y = 0; y < height; y++)
            {
                int left = -1, right = -1;
                for (int x = 0; x < width; x++)
                    if (data[y * width + x] >> 24 != 0)
                    {
                        if (left < 0)
                            left = x;
                        right = x + 1;
                    }
                if (left < 0)
                    continue;
                corners.Add(new Vector2(left, y));
                corners.Add(new Vector2(left, y + 1));
                corners.Add(new Vector2(right, y));
                corners.Add(new Vector2(right, y + 1));
            }
            // Convex hull (monotone chain), collinear points dropped.
            corners.Sort((a, b) => a.X != b.X ? a.X.CompareTo(b.X) : a.Y.CompareTo(b.Y));
            Vertices hull = new Vertices();
            for (int pass = 0; pass < 2; pass++)
            {
                int start = hull.Count;
                foreach (Vector2 point in corners)
                {
                    while (hull.Count >= start + 2 && Cross(hull[hull.Count - 2], hull[hull.Count - 1], point) <= 0)
                        hull.RemoveAt(hull.Count - 1);
                    hull.Add(point);
                }
                hull.RemoveAt(hull.Count - 1); // the next pass starts there
                corners.Reverse();
            }
            return hull;
        }

        static float Cross(Vector2 o, Vector2 a, Vector2 b)
        {
            return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
        }

        // Adds points along the edges so that none is longer than maxEdgeLength.
        public void SubDivideEdges(float maxEdgeLength)
        {
            Vector2[] corners = ToArray();
            Clear();
            for (int i = 0; i < corners.Length; i++)
            {
                Vector2 a = corners[i], b = corners[(i + 1) % corners.Length];
                int parts = Math.Max(1, (int)Math.Ceiling(Vector2.Distance(a, b) / maxEdgeLength));
                for (int k = 0; k < parts; k++)
                    Add(Vector2.Lerp(a, b, (float)k / parts));
            }
        }

        // Centre of the enclosed area.
        public Vector2 GetCentroid()
        {
            float area = 0;
            Vector2 sum = Vector2.Zero;
            for (int i = 0; i < Count; i++)
            {
                Vector2 a = this[i], b = this[(i + 1) % Count];
                float cross = a.X * b.Y - b.X * a.Y;
                area += cross;
                sum += (a + b) * cross;
            }
            return sum / (3 * area);
        }
    }
}
