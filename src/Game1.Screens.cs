/*
 * Draws the intro, credits and sign-in screens and keeps a frame counter, as methods of the game
 * class that share its fields. Each call does one frame of work; drawintro and drawcredits issue
 * sprite draws, so they must run between the sprite batch's Begin and End. They leave their screen
 * by clearing showintro or creaditmode. New presses are found by comparing kb and pad with lastkb
 * and lastpad, which several of these methods overwrite, so the order of calls within a frame
 * decides which press a screen sees.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace gravity_game
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Fades in two full-screen textures by time since the game started, not since the intro
        /// began. The texture at index 16 goes from alpha 0 to 255 over the first 2550 ms (at 1000
        /// ms, 1000/10 = alpha 100). From 3000 ms the texture at index 15 fades in on top (at 4000
        /// ms, (4000 - 3000)/10 = alpha 100) and is drawn opaque after 5100 ms.
        /// </summary>
        public void drawintro(GameTime time)
        {
            // Escape or a held Start skips the rest of the intro; this method does not poll the
            // controller, so it sees whatever was last stored in pad.
            if (Keyboard.GetState().IsKeyDown(Keys.Escape))
            {
                showintro = false;
            }
            if (pad.Buttons.Start == ButtonState.Pressed)
            {
                // Storing pad as lastpad marks Start as already held, so a screen that checks
                // against lastpad does not take the same press as a new one.
                lastpad = pad;
                showintro = false;
            }
            if (time.TotalGameTime.TotalMilliseconds / 10d <= 255)
            {
                spriteBatch.Draw(world.misstexture[16], new Rectangle(0, 0, viewport.Width, viewport.Height), new Color(255, 255, 255, (int)(time.TotalGameTime.TotalMilliseconds / 10d)));
            }
            else
            {
                spriteBatch.Draw(world.misstexture[16], new Rectangle(0, 0, viewport.Width, viewport.Height), new Color(255, 255, 255, 255));
            }
            if (time.TotalGameTime.TotalMilliseconds / 10d > 300 & time.TotalGameTime.TotalMilliseconds / 10d <= 510)
            {
                spriteBatch.Draw(world.misstexture[15], new Rectangle(0, 0, viewport.Width, viewport.Height), new Color(255, 255, 255, (int)(((time.TotalGameTime.TotalMilliseconds) - 3000) / 10d)));
            }
            if (time.TotalGameTime.TotalMilliseconds / 10d > 510)
            {
                spriteBatch.Draw(world.misstexture[15], new Rectangle(0, 0, viewport.Width, viewport.Height), new Color(255, 255, 255, 255));
            }
            // After 7000 ms of game time the intro ends on its own.
            if (time.TotalGameTime.TotalMilliseconds / 10d > 700)
            {
                showintro = false;
            }

        }

        /// <summary>
        /// Counts calls and, once at least a second of real time has passed, copies the count to
        /// outfps and starts again; 60 calls in that second leave outfps at 60.
        /// </summary>
        public void calfps(GameTime time)
        {
            fps++;
            if ((lastfpstime + (1000d)) <= time.TotalRealTime.TotalMilliseconds)//if 1 sec has past
            {
                outfps = fps;
                fps = 0;
                // Restarting from the current time rather than adding 1000 means each window lasts
                // at least one second, not exactly one.
                lastfpstime = time.TotalRealTime.TotalMilliseconds;
            }
        }

        /// <summary>
        /// The array position is each text's key, with 0 to 10 for level-ups and 11 to 16 for
        /// unlocks, so reordering entries changes the text shown for an index.
        /// </summary>
        public void setupsecretdis()
        {
            secretdis = new string[17];
            secretdis[0] = "Level Up Lift";
            secretdis[1] = "Level Up Down";
            secretdis[2] = "Level Up Left";
            secretdis[3] = "Level Up Right";
            secretdis[4] = "Level Up Sense";
            secretdis[5] = "Level Up Grav Lift";
            secretdis[6] = "Level Up Grav Down";
            secretdis[7] = "Level Up Grav Left";
            secretdis[8] = "Level Up Grav Right";
            secretdis[9] = "Grav Area Size Increase";
            secretdis[10] = "Level Up Stamina";
            secretdis[11] = "Unlock Backdrops";
            secretdis[12] = "Unlock Switchs";
            secretdis[13] = "Unlock Teleporters";
            secretdis[14] = "Unlock Turrets";
            secretdis[15] = "Unlock Objects";
            secretdis[16] = "Unlock Platforms";

        }

        /// <summary>
        /// Draws one frame of scrolling credits and handles leaving the screen. The background goes
        /// through the spriteBatch field but the text through the spritebatch argument, so both
        /// batches must be begun.
        /// </summary>
        public void drawcredits(ref SpriteBatch spritebatch)
        {
            spriteBatch.Draw(world.misstexture[2], new Rectangle(0, 0, viewport.Width, viewport.Height), Color.White);
            #region credits
            kb = Keyboard.GetState();
            pad = GamePad.GetState(world.newindex);

            // Start on the pad at world.newindex, or Enter, counts only on the frame it goes down,
            // because the previous state must show it released; leaving puts the audio in "Menu"
            // mode with the player's music setting.
            if ((pad.Buttons.Start == ButtonState.Pressed & lastpad.Buttons.Start == ButtonState.Released)
                | (kb.IsKeyDown(Keys.Enter) & !lastkb.IsKeyDown(Keys.Enter)))
            {
                creaditmode = false;
                world.AudioEngine.setmode("Menu", world.player1.musicon);
            }
            lastkb = kb;
            lastpad = pad;
            // Each call moves every line up one pixel. A line is drawn at its base y plus
            // creditoffset, so the last line (base 3070) has risen to about y 70 when the offset
            // passes -3000 and the screen closes by itself.
            creditoffset--;
            if (creditoffset < -3000)
            {
                world.AudioEngine.setmode("Menu", world.player1.musicon);
                creaditmode = false;
            }
            // Lines within a group are 30 px apart and groups start 100 px apart, so adding a line
            // means shifting every later base y.
            spritebatch.DrawString(bigfont, "CREDITS", new Vector2(100, 1000 + creditoffset), Color.White);

            spritebatch.DrawString(LevelMenuFont, "The Gravity Effect", new Vector2(100, 1300 + creditoffset), Color.White);

            spritebatch.DrawString(LevelMenuFont, "Concept", new Vector2(100, 1400 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Sam Rowe", new Vector2(100, 1430 + creditoffset), Color.White);

            spritebatch.DrawString(LevelMenuFont, "Design", new Vector2(100, 1530 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Sam Rowe", new Vector2(100, 1560 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Jo Tanner", new Vector2(100, 1590 + creditoffset), Color.White);

            spritebatch.DrawString(LevelMenuFont, "Programmer", new Vector2(100, 1690 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Sam Rowe", new Vector2(100, 1720 + creditoffset), Color.White);

            spritebatch.DrawString(LevelMenuFont, "Art", new Vector2(100, 1820 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Sam Rowe", new Vector2(100, 1850 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Sprite Library", new Vector2(100, 1880 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Jo Tanner", new Vector2(100, 1910 + creditoffset), Color.White);

            spritebatch.DrawString(LevelMenuFont, "Music", new Vector2(100, 2010 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Arcadia Kevin MacLeod (incompetech.com)", new Vector2(100, 2040 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "BlockMan Kevin MacLeod (incompetech.com)", new Vector2(100, 2070 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Dark Star Kevin MacLeod (incompetech.com)", new Vector2(100, 2100 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Dirt Rhodes Kevin MacLeod (incompetech.com)", new Vector2(100, 2130 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Interloper Kevin MacLeod (incompetech.com)", new Vector2(100, 2160 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "One Sly Move Kevin MacLeod (incompetech.com)", new Vector2(100, 2190 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "With a Creation Kevin MacLeod (incompetech.com)", new Vector2(100, 2220 + creditoffset), Color.White);

            spritebatch.DrawString(LevelMenuFont, "Sound Effects", new Vector2(100, 2320 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Sam Rowe", new Vector2(100, 2350 + creditoffset), Color.White);

            spritebatch.DrawString(LevelMenuFont, "Level Design", new Vector2(100, 2450 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Sam Rowe", new Vector2(100, 2480 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Jo Tanner", new Vector2(100, 2510 + creditoffset), Color.White);

            spritebatch.DrawString(LevelMenuFont, "Testers", new Vector2(100, 2610 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Sam Rowe", new Vector2(100, 2640 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Jo Tanner", new Vector2(100, 2670 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Kit Marsh", new Vector2(100, 2700 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Dan Pell", new Vector2(100, 2730 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "GreenFrogTom", new Vector2(100, 2760 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Ray Hollis", new Vector2(100, 2790 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Vexo", new Vector2(100, 2820 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Ben Archer", new Vector2(100, 2850 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "tileWave", new Vector2(100, 2880 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Silverfin", new Vector2(100, 2910 + creditoffset), Color.White);

            spritebatch.DrawString(LevelMenuFont, "Studio Example Production", new Vector2(100, 3010 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "Copyright 2009 (c) Studio Example", new Vector2(100, 3040 + creditoffset), Color.White);
            spritebatch.DrawString(LevelMenuFont, "www.studio.example", new Vector2(100, 3070 + creditoffset), Color.White);
            #endregion
        }

        /// <summary>
        /// While the sign-in screen is up, the first of pads One to Four with Start held becomes
        /// the active controller, so the lower index wins if several are held. Enter on the
        /// keyboard forces PlayerIndex.One instead.
        /// </summary>
        public void getpad()
        {
            if (signinscreen)
            {
                // After the loop, pad holds the state of the pad that pressed Start, or of pad
                // Four if none did.
                for (PlayerIndex n = PlayerIndex.One; n <= PlayerIndex.Four; n++)
                {
                    pad = GamePad.GetState(n);
                    if (pad.Buttons.Start == ButtonState.Pressed)
                    {
                        world.newindex = n;
                        GetPlayerSignIn = true;
                        signinscreen = false;
                        break;
                    }
                }
                // lastindex holds the previous call's index, so a new controller resets the world:
                // both devices are cleared, a load is requested and newlevel.xml is loaded with
                // the now-null Maindevice.
                if (lastindex != world.newindex)
                {
                    world.Maindevice = null;
                    world.LevelDevice = null;
                    world.loadreq = true;
                    hasloaded = false;
                    world.reset();
                    Datuma densdata = new Datuma(ref world, 0);
                    LevelData level = new LevelData(ref densdata);
                    level.Load("Content\\levels\\puzels\\newlevel.xml", ref world, false, world.Maindevice);
                }
                kb = Keyboard.GetState();
                if (kb.IsKeyDown(Keys.Enter))
                {
                    world.newindex = PlayerIndex.One;
                    GetPlayerSignIn = true;
                    signinscreen = false;
                }
                // Saved so the next call compares against this frame's values.
                lastindex = world.newindex;
                lastkb = kb;
                lastpad = pad;
            }
        }
    }
}
