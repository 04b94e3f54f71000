/*
 * Shows up to ten short texts that drift upward and fade out, using a fixed ring of slots. AddText
 * fills the next slot. DrawText is called once per frame inside an open SpriteBatch, and it moves,
 * fades and draws every slot.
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
    public class DrawMovingText
    {
        public struct movingtext
        {
            public Vector2 pos;
            public int trans;
            public bool draw;
            public string text;
        }
        /// <summary>
        /// Ring of ten slots. Once all are used, AddText overwrites the oldest, because
        /// textspointer wraps from 9 back to 0.
        /// </summary>
        private movingtext[] texts = new movingtext[10];
        private int textspointer;
        public DrawMovingText()
        {
            for (int c = 0; c < 10; c++)
            {
                texts[c] = new movingtext();
                texts[c].draw = false;
                texts[c].trans = 255;
                texts[c].text = null;
            }
        }

        /// <summary>
        /// Does not reset trans, so a reused slot keeps whatever fade it had reached. Only DrawText
        /// restores 255, when a slot scrolls off the top.
        /// </summary>
        public void AddText(string text, Vector2 inpos)
        {
            texts[textspointer].draw = true;
            texts[textspointer].pos = inpos;
            texts[textspointer].text = text;
            textspointer++;
            if (textspointer > 9)
            {
                textspointer = 0;
            }
        }
       
        public void DrawText(SpriteBatch spritebatch, SpriteFont font, Vector2 scale)
        {
            // Example: a text added at Y = 100 rises 2 per call and reaches -30 after 65 calls,
            // with alpha down from 255 to 190. On the next call it is hidden and reset. Hidden
            // slots keep moving and fading as well.
            for (int c = 0; c < 10; c++)
            {
                if (texts[c].trans > 0)
                {
                    texts[c].trans--;
                }
                if (texts[c].trans <= 0)
                {
                    texts[c].trans = 0;
                }
                if (texts[c].pos.Y > -30)
                {
                    texts[c].pos.Y -= 2;
                }
                else
                {
                    texts[c].draw = false;
                    texts[c].trans = 255;
                }
                if (texts[c].draw)
                {
                    spritebatch.DrawString(font, texts[c].text, texts[c].pos, new Color(255, 255, 255, texts[c].trans), 0, Vector2.Zero, scale, SpriteEffects.None, 0);
                }
            }
        }
    }
}
