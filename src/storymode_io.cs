/*
 * Provides story-mode presentation helpers: timed fades of a full-screen texture, text output
 * through textclass slots, a string renderer with button icons, and a branching NPC dialogue
 * system. Fades work from start times stored by resetfadein and resetfadeout, which must be called
 * each time a fade begins. Dialogue data lives in 100 talksystemstru records with 20 sayings each.
 * SetSaying, AddOption and linkopts fill a record, and DrawTalkSystem shows the current saying,
 * reads number keys and follows option links until a link of 99 ends the talk. kb and lastkb
 * persist between frames so that a held key counts once.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace gravity_game
{
    public class storymodeio
    {
        // Timer stuff
        TimeSpan fadeouttimer;
        /// <summary>
        /// Stores the current game time as time zero for fadeout; fadeinout calls it itself when it
        /// switches phase.
        /// </summary>
        public void resetfadeout(GameTime intime)
        {
            fadeouttimer = intime.TotalGameTime;
        }
        /// <summary>
        /// Set once fadeinout has entered its fade-out phase, so resetfadeout runs only on the
        /// first frame of that phase; resetfadein clears it.
        /// </summary>
        bool fliptimer;
        TimeSpan fadeintimer;
        public void resetfadein(GameTime intime)
        {
            fadeintimer = intime.TotalGameTime;
            fliptimer = false;
        }
        /// <summary>
        /// Alpha falls by one per 10 ms since resetfadeout: at 1000 ms the texture is drawn with
        /// alpha 255 - 100 = 155, and after 2550 ms nothing is drawn and true is returned.
        /// </summary>
        public bool fadeout(GameTime time, Texture2D texture, SpriteBatch spritbatch, Rectangle viewport)
        {
            if ((time.TotalGameTime.TotalMilliseconds - fadeouttimer.TotalMilliseconds) / 10 <= 255)
            {
                spritbatch.Draw(texture, viewport, new Color((byte)255, (byte)255, (byte)255, (byte)(255 - ((time.TotalGameTime.TotalMilliseconds - fadeouttimer.TotalMilliseconds) / 10))));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Mirror of fadeout: alpha rises by one per 10 ms, so 500 ms gives 50; past 2550 ms the
        /// texture is drawn fully opaque on every call and true is returned.
        /// </summary>
        public bool fadein(GameTime time, Texture2D texture, SpriteBatch spritbatch, Rectangle viewport)
        {
            if ((time.TotalGameTime.TotalMilliseconds - fadeintimer.TotalMilliseconds) / 10 <= 255)
            {
                spritbatch.Draw(texture, viewport, new Color((byte)255, (byte)255, (byte)255, (byte)((time.TotalGameTime.TotalMilliseconds - fadeintimer.TotalMilliseconds) / 10)));
                return false;
            }
            else
            {
                spritbatch.Draw(texture, viewport, Color.White);
                return true;
            }
        }
        /// <summary>
        /// Times its first 3550 ms from resetfadein: 2550 ms of fade-in, then about 1000 ms of
        /// fadein drawing it opaque. It then restarts the fade-out clock once and returns true only
        /// when that fade-out ends, about 6100 ms after resetfadein.
        /// </summary>
        public bool fadeinout(GameTime time, Texture2D texture, SpriteBatch spritbatch, Rectangle viewport)
        {
            if ((time.TotalGameTime.TotalMilliseconds - fadeintimer.TotalMilliseconds) / 10 <= 355)
            {
                fadein(time, texture, spritbatch, viewport);
                return false;
            }
            else
            {
                if (!fliptimer)
                {
                    resetfadeout(time);
                    fliptimer = true;
                }
                return fadeout(time, texture, spritbatch, viewport);
            }
        }
        /// <summary>
        /// texts holds single outputs for outtext; textboxs is split into blocks of ten slots, one
        /// block per inout value of outtextbox.
        /// </summary>
        textclass[] texts = new textclass[30];
        textclass[] textboxs = new textclass[30];
        talksystemstru[] Npcs = new talksystemstru[100];
        /// <summary>
        /// Only texts slots 0 to 9 get objects, so outtext expects inout below 10; the Npcs records
        /// are built for 20 sayings, matching the bound used by ResetTalkSystem.
        /// </summary>
        public storymodeio()
        {
            for (int i = 0; i < 100; i++)
            {
                Npcs[i] = new talksystemstru(20);
            }
            for (int i = 0; i < 10; i++)
                texts[i] = new textclass();
            for (int i = 0; i < 30; i++)
                textboxs[i] = new textclass();
            ResetTalkSystem();
        }




        

        public void drawstring(SpriteFont font, String text, Vector2 pos, float rot, Vector2 cent, float scale, SpriteEffects effect, float lare, SpriteBatch batch, worldobject world)
        {
            int nexttext = text.Length;
            byte buttonnot = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text.Substring(i, 1) == "@")
                {
                    nexttext = i;
                    // A letter other than the six leaves the icon index at its earlier value, 0 by
                    // default.
                    if (text.Substring(i + 1, 1).ToUpper() == "A") 
                        buttonnot = 0;
                    if (text.Substring(i + 1, 1).ToUpper() == "X")
                        buttonnot = 1;
                    if (text.Substring(i + 1, 1).ToUpper() == "B")
                        buttonnot = 2;
                    if (text.Substring(i + 1, 1).ToUpper() == "Y")
                        buttonnot = 3;
                    if (text.Substring(i + 1, 1).ToUpper() == "L")
                        buttonnot = 4;
                    if (text.Substring(i + 1, 1).ToUpper() == "R")
                        buttonnot = 5;

                }
            }
            if (nexttext == text.Length)
            {
                batch.DrawString(font, text.Substring(0, nexttext), pos, Color.White, rot, cent, scale, effect, lare);
                return;
            }
            batch.DrawString(font, text.Substring(0, nexttext), pos, Color.White, rot, cent, scale, effect, lare);
            // The icon's horizontal offset takes each character as 22 px at scale 1 instead of
            // measuring the font.
            batch.Draw(world.buttontextures[buttonnot], new Vector2(pos.X + (nexttext * 22 *scale), pos.Y-10), Color.White);
            batch.DrawString(font, text.Substring(nexttext + 2, text.Length - nexttext - 2), new Vector2(pos.X + (nexttext * 22 *scale) + world.buttontextures[buttonnot].Width, pos.Y), Color.White, rot, cent, scale, effect, lare);
        }

        /// <summary>
        /// Clears every saying of all 100 records. Links are set to 99, so an unlinked option ends
        /// the talk; start values and option counts go to 0; options and the ten line slots go to
        /// null. talking and defaltalk are not changed.
        /// </summary>
        public void ResetTalkSystem()
        {
            for (int i = 0; i < 100; i++)
            {
                for (int b = 0; b < 20; b++)
                {
                    for (int c = 0; c < 4; c++)
                        Npcs[i].optlink[b, c] = 99;
                    for (int ii = 0; ii < 4; ii++)
                        Npcs[i].startvalue[b, ii] = 0;
                    for (int ii = 0; ii < 4; ii++)
                        Npcs[i].options[b, ii] = null;
                    for (int ii = 0; ii < 10; ii++)
                        Npcs[i].lines[b, ii] = null;
                    Npcs[i].optpoint[b] = 0;
                }
            }
        }

        public void ResetSaying()
        {
        }
        public void SetSaying(string saying, int innum, int themob)
        {
            if (saying.Length <= 50)
                Npcs[themob].lines[innum, 0] = saying;
            if (saying.Length > 50 & saying.Length <= 100)
            {
                Npcs[themob].lines[innum, 0] = saying.Substring(0, 50);
                Npcs[themob].lines[innum, 1] = saying.Substring(50, saying.Length - 50);
            }
            if (saying.Length > 100 & saying.Length <= 150)
            {
                Npcs[themob].lines[innum, 0] = saying.Substring(0, 50);
                Npcs[themob].lines[innum, 1] = saying.Substring(50, 50);
                Npcs[themob].lines[innum, 2] = saying.Substring(100, saying.Length - 100);
            }
            if (saying.Length > 150 & saying.Length <= 200)
            {
                Npcs[themob].lines[innum, 0] = saying.Substring(0, 50);
                Npcs[themob].lines[innum, 1] = saying.Substring(50, 50);
                Npcs[themob].lines[innum, 2] = saying.Substring(100, 50);
                Npcs[themob].lines[innum, 3] = saying.Substring(150, saying.Length - 150);
            }
            if (saying.Length > 200)
            {
                Npcs[themob].lines[innum, 0] = saying.Substring(0, 50);
                Npcs[themob].lines[innum, 1] = saying.Substring(50, 50);
                Npcs[themob].lines[innum, 2] = saying.Substring(100, 50);
                Npcs[themob].lines[innum, 3] = saying.Substring(150, 50);
                Npcs[themob].lines[innum, 4] = saying.Substring(200, saying.Length - 200);
            }
        }
        /// <summary>
        /// Appends opt as the next of at most four options for saying optnum, with optpoint as the
        /// count; a fifth call is ignored. The order of adding gives the number key that picks the
        /// option.
        /// </summary>
        public void AddOption(string opt, int optnum, int themob)
        {
            if (Npcs[themob].optpoint[optnum] < 4)
            {
                Npcs[themob].options[optnum, Npcs[themob].optpoint[optnum]] = opt;
                Npcs[themob].optpoint[optnum]++;
            }
        }
        /// <summary>
        /// Makes option opts of saying saying lead to saying linkto; a link of 99 makes that choice
        /// close the talk.
        /// </summary>
        public void linkopts(int saying, int opts, int linkto, int themob)
        {
            Npcs[themob].optlink[saying, opts] = linkto;
        }
        /// <summary>
        /// Restarts record themob at defaltalk, which DrawTalkSystem sets from the startvalue of
        /// the last chosen option.
        /// </summary>
        public void resettalksystem(int themob)
        {
            Npcs[themob].talking = Npcs[themob].defaltalk;
        }
        /// <summary>
        /// Draws one frame of the talk panel and handles at most one choice. Returns false only
        /// when the chosen option links to 99; every other path, including no key pressed, returns
        /// true.
        /// </summary>
        public bool DrawTalkSystem(SpriteFont font, GameTime time, ref SpriteBatch spritbatch, worldobject world, int themob)
        {
            spritbatch.Draw(world.misstexture[14], new Vector2(250f, 150f), Color.White);
            spritbatch.DrawString(font, "Talk", new Vector2(350f, 170f), Color.White, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 1f);
            // Up to five lines of the current saying are drawn 20 px apart, skipping null slots;
            // the options follow from y 450 in the order they were added.
            for (int i = 0; i < 5; i++)
				if (Npcs[themob].lines[Npcs[themob].talking,i] != null)
					spritbatch.DrawString(font, Npcs[themob].lines[Npcs[themob].talking,i], new Vector2(300f, 250 + (20*i)), Color.White);
             for (int i = 0; i < Npcs[themob].optpoint[(Npcs[themob].talking)]; i++)
                 spritbatch.DrawString(font, Npcs[themob].options[Npcs[themob].talking,i], new Vector2(300f, 450 + (20 * i)), Color.White);
            kb = Keyboard.GetState();
            // A key counts only when it was up in lastkb, so holding it picks once; lastkb is
            // refreshed on every path before returning. Key 1 follows link 0 without checking for
            // an option, so a saying with no options can still be moved on or closed with 1.
            if (kb.IsKeyDown(Keys.D1) & lastkb.IsKeyDown(Keys.D1) == false)
            {
                lastkb = kb;
                // The start value is read before talking changes, so it comes from the saying the
                // choice was made in.
                Npcs[themob].defaltalk = Npcs[themob].startvalue[Npcs[themob].talking, 0];
                Npcs[themob].talking = Npcs[themob].optlink[Npcs[themob].talking, 0];
                if (Npcs[themob].talking == 99)
                    return false;
                return true;
            }
            if (kb.IsKeyDown(Keys.D2) & lastkb.IsKeyDown(Keys.D2) == false)
            {
                lastkb = kb;
                // Keys 2 to 4 do nothing but update lastkb when that option slot is empty.
                if (Npcs[themob].options[Npcs[themob].talking,1] != null)
                {
                    Npcs[themob].defaltalk = Npcs[themob].startvalue[Npcs[themob].talking, 1];
                    Npcs[themob].talking = Npcs[themob].optlink[Npcs[themob].talking, 1];
                    if (Npcs[themob].talking == 99)
                        return false;
                    return true;
                }
                return true;
            }
            if (kb.IsKeyDown(Keys.D3) & lastkb.IsKeyDown(Keys.D3) == false)
            {
                lastkb = kb;
                if (Npcs[themob].options[Npcs[themob].talking,2] != null)
                {
                    Npcs[themob].defaltalk = Npcs[themob].startvalue[Npcs[themob].talking, 2];
                    Npcs[themob].talking = Npcs[themob].optlink[Npcs[themob].talking, 2];
                    if (Npcs[themob].talking == 99)
                        return false;
                    return true;
                }
                return true;
            }
            if (kb.IsKeyDown(Keys.D4) & lastkb.IsKeyDown(Keys.D4) == false)
            {
                lastkb = kb;
                if (Npcs[themob].options[Npcs[themob].talking,3] != null)
                {
                    Npcs[themob].defaltalk = Npcs[themob].startvalue[Npcs[themob].talking, 3];
                    Npcs[themob].talking = Npcs[themob].optlink[Npcs[themob].talking, 3];
                    if (Npcs[themob].talking == 99)
                        return false;
                    return true;
                }
                return true;
            }
            lastkb = kb;
            return true;
        }
        


        /// <summary>
        /// Kept between DrawTalkSystem calls so that the press test can compare this frame with the
        /// last.
        /// </summary>
        KeyboardState kb;
        KeyboardState lastkb;

        /// <summary>
        /// Passes the work to texts slot inout, handing delay and game time on to outtextclass.
        /// </summary>
        public void outtext(Vector2 cor, String text, SpriteFont font, float delay, GameTime gametime, ref SpriteBatch spritebatch, int inout)
        {
            texts[inout].outtextclass(cor, text, font, delay, gametime, ref spritebatch);
        }
        /// <summary>
        /// The second line is drawn only once outtextclass returns true for the first, 20 px lower,
        /// in slots inout*10 and +1; inout 0 to 2 fit the 30 slots.
        /// </summary>
        public void outtextbox(Vector2 cor, String text, String text2, SpriteFont font, float delay, GameTime gametime, ref SpriteBatch spritebatch, int inout)
        {
            if (textboxs[(inout * 10)].outtextclass(cor, text, font, delay, gametime, ref spritebatch))
            {
                textboxs[(inout * 10) + 1].outtextclass(new Vector2(cor.X, cor.Y + 20f), text2, font, delay, gametime, ref spritebatch);
            }
        }
        /// <summary>
        /// Same chain with three lines in slots +0 to +2, each waiting on the line above.
        /// </summary>
        public void outtextbox(Vector2 cor, String text, String text2, String text3, SpriteFont font, float delay, GameTime gametime, ref SpriteBatch spritebatch, int inout)
        {
            if (textboxs[(inout * 10)].outtextclass(cor, text, font, delay, gametime, ref spritebatch))
            {
                if (textboxs[(inout * 10) + 1].outtextclass(new Vector2(cor.X, cor.Y + 20f), text2, font, delay, gametime, ref spritebatch))
                {
                    textboxs[(inout * 10) + 2].outtextclass(new Vector2(cor.X, cor.Y + 40f), text3, font, delay, gametime, ref spritebatch);
                }
            }
        }
        /// <summary>
        /// Same chain with four lines in slots +0 to +3.
        /// </summary>
        public void outtextbox(Vector2 cor, String text, String text2, String text3, String text4, SpriteFont font, float delay, GameTime gametime, ref SpriteBatch spritebatch, int inout)
        {
            if (textboxs[(inout * 10)].outtextclass(cor, text, font, delay, gametime, ref spritebatch))
            {
                if (textboxs[(inout * 10) + 1].outtextclass(new Vector2(cor.X, cor.Y + 20f), text2, font, delay, gametime, ref spritebatch))
                {
                    if (textboxs[(inout * 10) + 2].outtextclass(new Vector2(cor.X, cor.Y + 40f), text3, font, delay, gametime, ref spritebatch))
                    {
                        textboxs[(inout * 10) + 3].outtextclass(new Vector2(cor.X, cor.Y + 60f), text4, font, delay, gametime, ref spritebatch);
                    }
                }
            }
        }
        /// <summary>
        /// Same chain with five lines in slots +0 to +4, 80 px from first to last.
        /// </summary>
        public void outtextbox(Vector2 cor, String text, String text2, String text3, String text4, String text5, SpriteFont font, float delay, GameTime gametime, ref SpriteBatch spritebatch, int inout)
        {
            if (textboxs[(inout * 10)].outtextclass(cor, text, font, delay, gametime, ref spritebatch))
            {
                if (textboxs[(inout * 10) + 1].outtextclass(new Vector2(cor.X, cor.Y + 20f), text2, font, delay, gametime, ref spritebatch))
                {
                    if (textboxs[(inout * 10) + 2].outtextclass(new Vector2(cor.X, cor.Y + 40f), text3, font, delay, gametime, ref spritebatch))
                    {
                        if (textboxs[(inout * 10) + 3].outtextclass(new Vector2(cor.X, cor.Y + 60f), text4, font, delay, gametime, ref spritebatch))
                        {
                            textboxs[(inout * 10) + 4].outtextclass(new Vector2(cor.X, cor.Y + 80f), text5, font, delay, gametime, ref spritebatch);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls reset on all 30 box slots; the texts slots used by outtext are not reset here.
        /// </summary>
        public void resettextbox()
        {
            for (int i = 0; i < 30; i++)
                textboxs[i].reset();
        }
        public void resettextpointer()
        {
        }

        public void draw(ref GameTime gametime, ref worldobject world)
        {

        }
        public void drawstatsscreen(ref GameTime gametiem, ref worldobject world)
        {

        }
        public void drawinventory(ref GameTime gametime, ref worldobject world)
        {

        }
        public void io(ref GameTime gametime, ref worldobject world)
        {

        }
    }
}
