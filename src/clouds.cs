/*
 * Scrolls a cloud sprite leftward across the top third of the view and recycles it to a random
 * spot past the right edge once it has crossed and left the viewport; beenonscreen tracks whether
 * it has entered view yet.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace gravity_game
{
    public class clouds
    {
        public Vector2 pos;
        public Vector2 vel;
        public Texture2D sprite;
        public bool beenonscreen;

        Rectangle rect
        {
            get
            {
                return new Rectangle((int)pos.X, (int)pos.Y, sprite.Width, sprite.Height);
            }
        }
        
        public clouds(Random inrand, Texture2D loadtexture, Rectangle viewport)
        {

            Random vrand = new Random(inrand.Next(0, 40));

            // Next's upper bound is exclusive, so values -30 to -11 divided by 20 give a leftward
            // speed from -1.5 to -0.55 per update.
            vel.X = vrand.Next(-30, -10) / 20f;

            sprite = loadtexture;

            beenonscreen = false;

            pos.X = inrand.Next(viewport.Width + 100, viewport.Width + 650);
            pos.Y = inrand.Next(10, viewport.Height / 3);
        }

        public void update(Rectangle viewport, Random inrand)
        {

            pos.X += vel.X;

            // A fresh cloud starts outside the viewport, so until it first overlaps the view it is
            // only moved; otherwise it would be respawned at once.
            if (!beenonscreen)
            {

                if (rect.Intersects(viewport))
                {

                    beenonscreen = true;
                }

                return;

            }

            if (!rect.Intersects(viewport))
            {
                // Having scrolled fully off screen, it is respawned with a new height and speed.
                pos.X = inrand.Next(viewport.Width + 100, viewport.Width + 650);
                pos.Y = inrand.Next(10, viewport.Height / 3);
                
                beenonscreen = false;

                vel.X = inrand.Next(-30, -10) / 20f;
            }

        }

        public void draw(ref worldobject world, ref SpriteBatch spritebatch, Vector2 scale)
        {
            spritebatch.Draw(sprite, pos, null, Color.White, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
        }

    }
}
