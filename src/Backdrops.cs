/*
 * Holds one backdrop image's placement: a layer value, an image index and a position, plus
 * rotation, selection and axis-lock flags that start at zero or false.
 */
using Level_Saving_And_Loading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ValmeRa
{
    public class backdropclass
    {
        public float Layer;
        public int imgid;
        public float Rotation;
        public Vector2 Pos = Vector2.Zero;
        public bool Selected;
        public bool LockXAxis;
        public bool LockYAxis;

        public backdropclass(float layer, Vector2 possison, int img)
        {
            Layer = layer;
            Pos = possison;
            imgid = img;
        }
    }
}
