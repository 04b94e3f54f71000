/*
 * a turret that turns to face the living player's centre and fires a bullet each firerate
 * milliseconds while that centre is within range. Each update moves every live bullet. A bullet is
 * dropped when it hits a platform, hits the player (killing them), or strays more than twice the
 * range from the turret. bulletpos and bulletvel are parallel lists, so an index names the same
 * bullet in both.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace gravity_game
{
    public class autoturretobject
    {
        public Vector2 pos;
        public int speed = 5; //bullet speed each frame
        public int firerate = 1000; //milliseconds between shots
        public int proxsimity = 300; //how near the player must be before it fires
        public Texture2D sprite;
        Texture2D bulletsprite;
        /// <summary>
        /// radians; it keeps the last aim after the player leaves range, so the turret holds its
        /// heading.
        /// </summary>
        double angle;
        Vector2 origin;
        /// <summary>
        /// starts at zero, so the first shot waits until game time reaches firerate.
        /// </summary>
        TimeSpan firetime;
        List<Vector2> bulletpos = new List<Vector2>();
        List<Vector2> bulletvel = new List<Vector2>();

        public Rectangle rect
        {
            get { return new Rectangle((int)pos.X, (int)pos.Y, sprite.Width, sprite.Height); }
        }

        public autoturretobject(ref worldobject world, Vector2 inpos)
        {
            pos = inpos;
            sprite = world.misstexture[11];
            bulletsprite = world.misstexture[12];
            origin = new Vector2(sprite.Width / 2, sprite.Height / 2);
        }

        public void update(ref worldobject world, GameTime time)
        {
            Rectangle playerrect = new Rectangle((int)world.player1.pos.X, (int)world.player1.pos.Y, world.player1.spriterect.Width, world.player1.spriterect.Height);
            // this runs from turret centre to player centre; e.g. a player 200 px straight right
            // gives length 200, within the default 300.
            Vector2 aim = new Vector2(playerrect.Center.X, playerrect.Center.Y) - (pos + origin);
            if (aim.Length() <= proxsimity && world.player1.alive)
            {
                angle = Math.Atan2(aim.Y, aim.X);
                if (time.TotalGameTime - firetime >= TimeSpan.FromMilliseconds(firerate))
                {
                    firetime = time.TotalGameTime;
                    aim.Normalize();
                    bulletpos.Add(pos + origin);
                    bulletvel.Add(aim * speed);
                }
            }
            // it walks backwards so RemoveAt(i) shifts only bullets already visited.
            for (int i = bulletpos.Count - 1; i >= 0; i--)
            {
                bulletpos[i] += bulletvel[i];
                Rectangle b = new Rectangle((int)bulletpos[i].X - bulletsprite.Width / 2, (int)bulletpos[i].Y - bulletsprite.Height / 2, bulletsprite.Width, bulletsprite.Height);
                bool hit = false;
                for (int c = 0; c < world.numberofplatforms; c++)
                {
                    if (b.Intersects(new Rectangle((int)world.platforms[c].pos.X, (int)world.platforms[c].pos.Y, world.platforms[c].sprite.Width, world.platforms[c].sprite.Height)))
                    {
                        hit = true;
                    }
                }
                if (b.Intersects(playerrect))
                {
                    world.player1.alive = false;
                    hit = true;
                }
                // the distance is from pos, the turret's top-left corner, not its centre.
                if (hit || (bulletpos[i] - pos).Length() > proxsimity * 2)
                {
                    bulletpos.RemoveAt(i);
                    bulletvel.RemoveAt(i);
                }
            }
        }

        public void draw(ref SpriteBatch spritebatch, ref worldobject world, Vector2 scale)
        {
            for (int i = 0; i < bulletpos.Count; i++)
            {
                spritebatch.Draw(bulletsprite, (bulletpos[i] - world.player1.pos + world.offset) * scale, null, Color.White, 0, new Vector2(bulletsprite.Width / 2, bulletsprite.Height / 2), scale, SpriteEffects.None, 0);
            }
            // drawn at pos+origin, rotating about origin, so the sprite turns on its middle yet
            // covers the same area as rect.
            spritebatch.Draw(sprite, (pos + origin - world.player1.pos + world.offset) * scale, null, Color.White, (float)angle, origin, scale, SpriteEffects.None, 0);
        }
    }
}
