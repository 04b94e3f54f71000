using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace rsgameunit
{
    /// <summary>
    /// a strip of frames side by side across one texture, shown one after another.
    /// </summary>
    public class AnimatedTexture2D
    {
        Texture2D texture;
        public bool animate = true;

        int numofframes;
        int frame;
        int delay; // milliseconds a frame is shown
        double lastframetime;

        public AnimatedTexture2D(Texture2D loadtexture, int frames, int indelay)
        {
            texture = loadtexture;
            numofframes = frames;
            delay = indelay;
        }

        public void SetFrame(int inframe)
        {
            frame = inframe % numofframes;
        }

        public void ChangeDelay(int indelay)
        {
            delay = indelay;
        }

        private Rectangle nextframe(GameTime time)
        {
            if (!animate)
            {
                lastframetime = time.TotalGameTime.TotalMilliseconds;
            }
            else if (time.TotalGameTime.TotalMilliseconds - lastframetime >= delay)
            {
                frame = (frame + 1) % numofframes;
                lastframetime = time.TotalGameTime.TotalMilliseconds;
            }
            int width = texture.Width / numofframes;
            return new Rectangle(frame * width, 0, width, texture.Height);
        }

        /// <summary>
        /// draws the frame centred across position, hanging two frame heights above it (where the player's sprite sits).
        /// </summary>
        public void Draw(GameTime time, SpriteBatch spritebatch, Vector2 position, Color color, float scale, float rotation, SpriteEffects effects)
        {
            Rectangle source = nextframe(time);
            spritebatch.Draw(texture, position, source, color, rotation, new Vector2(source.Width / 2f, source.Height * 2f), scale, effects, 0);
        }

        public void Draw(GameTime time, SpriteBatch spritebatch, Rectangle destination, Color color)
        {
            spritebatch.Draw(texture, destination, nextframe(time), color);
        }
    }
}
