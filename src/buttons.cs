/*
 * Holds a button's texture, position, id and count, with a hit rectangle sized to its texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace gravity_game
{
    public class Buttons
    {
        public Texture2D sprite;
        public Rectangle rect;
        public Vector2 pos;
        public byte id;
        public byte num = 1;
        public Buttons(Texture2D LoadTexture, Vector2 inpos, byte ind, byte nuof)
        {
            sprite = LoadTexture;
            pos = inpos;
            // The size comes from the texture, so LoadTexture must not be null, and the position
            // is truncated, so (10.7, 4.2) gives a corner at (10, 4).
            rect = new Rectangle((int)pos.X, (int)pos.Y, sprite.Width, sprite.Height);
            id = ind;
            num = nuof;
        }
        public void change(Texture2D LoadTexture, Vector2 inpos, byte ind, byte innum)
        {
        }
    }
}
