/*
 * Small data holders for the level editor: an icon whose texture can be swapped, an area record
 * built on a rectangle, and a cursor position with two button states.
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
    public class tempicon
    {
        public Texture2D sprite;
        public byte numof;
        public byte id;
        /// <summary>
        /// An icon has no texture until changeicon supplies one.
        /// </summary>
        public tempicon()
        {
            sprite = null;
        }
        public void changeicon(Texture2D loadtexture)
        {
            sprite = loadtexture;
        }
    }

    public struct region //temp structur for level editors grav areas
    {
        public Rectangle rect;
        public int id;
        public bool show;
        public byte type;
        public int gravid;
        /// <summary>
        /// A new area starts shown and with gravid 0; only its rect, id and type come from the
        /// caller.
        /// </summary>
        public region(Rectangle inrect, int inid, byte intype)
        {
            rect = inrect;
            id = inid;
            show = true;
            type = intype;
            gravid = 0;
        }
    }

    public struct xboxmouse //the level editors cursor, moved by the pad
    {
        public int X;
        public int Y;
        public ButtonState LeftButton;
        public ButtonState RightButton;
        /// <summary>
        /// The cursor starts at the screen centre, truncated to whole pixels: a 1280 by 720 size
        /// gives (640, 360), with both buttons released.
        /// </summary>
        public xboxmouse(Vector2 screensize)
        {
            X = (int)(screensize.X / 2);
            Y = (int)(screensize.Y / 2);
            LeftButton = ButtonState.Released;
            RightButton = ButtonState.Released;
        }
    }
}
