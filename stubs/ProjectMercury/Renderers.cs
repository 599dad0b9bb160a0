// Stand-in for the Mercury Particle Engine 3.0 renderer (ProjectMercury.Renderers): draws an emitter's live
// particles with its ParticleTexture through a SpriteBatch, fading each one out over its term.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using ProjectMercury.Emitters;

namespace ProjectMercury.Renderers
{
    public class SpriteBatchRenderer
    {
        private SpriteBatch Batch;

        public IGraphicsDeviceService GraphicsDeviceService { get; set; }

        public void LoadContent(ContentManager content)
        {
            Batch = new SpriteBatch(GraphicsDeviceService.GraphicsDevice);
        }

        public void RenderEmitter(Emitter emitter)
        {
            Matrix transform = Matrix.Identity;
            RenderEmitter(emitter, ref transform);
        }

        public void RenderEmitter(Emitter emitter, ref Matrix transform)
        {
            Texture2D texture = emitter.ParticleTexture;
            Vector2 origin = new Vector2(texture.Width, texture.Height) / 2f;
            Batch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, transform);
            lock (emitter.Particles)
            {
                foreach (Particle particle in emitter.Particles)
                {
                    Color colour = emitter.ReleaseColour * (1f - particle.Age / emitter.Term);
                    Batch.Draw(texture, particle.Position, null, colour, 0f, origin, emitter.ReleaseScale, SpriteEffects.None, 0f);
                }
            }
            Batch.End();
        }
    }
}
