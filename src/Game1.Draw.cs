/*
 * Draws every screen of the game each frame and, for the level editor pause menu and the purchase
 * splash screen, also reads input and acts on it inside the draw pass. Draw opens one SpriteBatch,
 * chooses what to draw from shared mode flags (ShowSplashScreen, showintro, gamemode, gamemenu,
 * ingamemenu, menulevel and others), and closes the batch at the end, so every helper it calls,
 * leveleditormenu included, draws into that open batch. leveleditormenu saves, loads and backs up
 * levels through Datuma and LevelData on the main or secondary storage device, and can clear
 * stored best times. Button presses are found by comparing the kb and pad fields with lastkb and
 * lastpad, which the input-reading code stores at its end.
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
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Runs the level editor pause menu for one frame, both handling its input and drawing it,
        /// and is only called from Draw while the batch is open. leveleditnumber selects one of six
        /// rows (0 Resume, 1 New Map, 2 Save, 3 Load, 4 Set Storage Device, 5 Main Menu) and
        /// savenumber selects the level slot used by save and load. Actions run on the index left
        /// by the previous frame, before the navigation code further down moves it.
        /// </summary>
        public void leveleditormenu(GameTime time)
        {
           
            // Input is polled here, in the draw pass, for the controller at world.newindex; the
            // fields are shared with Draw and the rest of the class.
            kb = Keyboard.GetState();
            pad = GamePad.GetState(world.newindex);

            spriteBatch.Draw(world.misstexture[22],new Rectangle((int)(80 * scale2.X),(int)(80*scale2.Y),(int)(1140*scale2.X),(int)(588*scale2.Y)),Color.White);

            // Shoulder presses count only on the frame the button goes from released to pressed.
            // The left shoulder stops at slot 0, but nothing in this method caps the slot on the
            // right shoulder.
            if (pad.Buttons.LeftShoulder == ButtonState.Pressed)
            {
                if (lastpad.Buttons.LeftShoulder == ButtonState.Released)
                {
                    if (savenumber > 0)
                    { savenumber--; }
                }
            }
            if (pad.Buttons.RightShoulder == ButtonState.Pressed)
            {
                if (lastpad.Buttons.RightShoulder == ButtonState.Released)
                {
                    savenumber++;
                }
            }

            // Escape and Start are edge-checked, so holding them closes the menu once rather than
            // on every frame.
            if (kb.IsKeyDown(Keys.Escape) & !lastkb.IsKeyDown(Keys.Escape) || pad.Buttons.Start == ButtonState.Pressed & lastpad.Buttons.Start == ButtonState.Released)
            { leveleditermenus = false; }

            // Enter and A are not compared with the previous frame, so these actions run on every
            // frame the key or button is held down.
            if (leveleditnumber == 0 & kb.IsKeyDown(Keys.Enter) || leveleditnumber == 0 & pad.Buttons.A == ButtonState.Pressed)
            {
                leveleditermenus = false;
            }
            if (leveleditnumber == 1 & kb.IsKeyDown(Keys.Enter) || leveleditnumber == 1 & pad.Buttons.A == ButtonState.Pressed)
            {
                Datuma info = new Datuma(ref world, 0);
                LevelData datts = new LevelData(ref info);
                // Loads the blank level template from content, passing false and the main device,
                // unlike the slot loads below, which pass true.
                datts.Load("content\\levels\\puzels\\newlevel.xml", ref world, false, world.Maindevice);
                leveleditermenus = false;
            }
            if (leveleditnumber == 2 & kb.IsKeyDown(Keys.Enter) || leveleditnumber == 2 & pad.Buttons.A == ButtonState.Pressed)
            {
                // Saving to the main device needs more than 2097152 bytes (2 MiB) free and a full,
                // non-trial copy of the game; otherwise the menu still closes without writing.
                if (world.Maindevice.FreeSpace > 2097152 && Guide.IsTrialMode == false)
                {
                    Datuma info = new Datuma(ref world,savenumber);
                    LevelData datts = new LevelData(ref info);
                    datts.Save(world.Maindevice,"level" + savenumber.ToString() + ".xml");
                }
                leveleditermenus = false;

                // This clearing runs whether or not the save above was written. Slot n maps to
                // score row n + 30, so saving slot 4 wipes all three best times and names in row
                // 34, plus the player's pb and lasttime for that row.
                if (savenumber < 30) // clear scores because it will not match
                {
                    for (int i = 0; i < 3; i++)
                    {
                        world.BestTimes[savenumber + 30, i] = TimeSpan.Zero;
                        world.BestTimesName[savenumber + 30, i] = null;
                        world.player1.pb[savenumber+30] = TimeSpan.Zero;
                        world.player1.lasttime[savenumber + 30] = TimeSpan.Zero;
                    }
                }

            }
            // X saves the same slot to the secondary LevelDevice. It has only the free-space
            // check, with no trial check, and it does not clear any scores.
            if (leveleditnumber == 2 & pad.Buttons.X == ButtonState.Pressed)
            {
                if (world.LevelDevice.FreeSpace > 2097152 )
                {
                    Datuma info = new Datuma(ref world, savenumber);
                    LevelData datts = new LevelData(ref info);
                    datts.Save(world.LevelDevice, "level" + savenumber.ToString() + ".xml");
                }
                leveleditermenus = false;

            }

            if (leveleditnumber == 3 & kb.IsKeyDown(Keys.Enter) || leveleditnumber == 3 & pad.Buttons.A == ButtonState.Pressed)
            {

                Datuma info = new Datuma(ref world, 0);
                LevelData datts = new LevelData(ref info);
                // Loads level<savenumber>.xml from the main device. The Datuma is built with slot
                // 0 here, whereas saves build it with savenumber.
                datts.Load("level" + savenumber.ToString() + ".xml", ref world,true,world.Maindevice);
                leveleditermenus = false;
                // A load from the main device clears only the best times and names for row
                // savenumber + 30; pb and lasttime are left as they are.
                if (savenumber < 30) // clear scores because it will not match
                {
                    for (int i = 0; i < 3; i++)
                    {
                        world.BestTimes[savenumber + 30, i] = TimeSpan.Zero;
                        world.BestTimesName[savenumber + 30, i] = null;
                    }
                }
            }

            if (leveleditnumber == 3 & pad.Buttons.X == ButtonState.Pressed)
            {
                Datuma info = new Datuma(ref world, 0);
                LevelData datts = new LevelData(ref info);
                // X loads the same file name from the secondary LevelDevice and leaves all scores
                // untouched.
                datts.Load("level" + savenumber.ToString() + ".xml", ref world, true, world.LevelDevice);
                leveleditermenus = false;

            }

            // Leaving for the main menu first writes a backup copy named backuplevel<n>.xml when
            // there is room, then clears the editor flags and switches the audio engine to the
            // menu mode.
            if (leveleditnumber == 5 & kb.IsKeyDown(Keys.Enter) || leveleditnumber == 5 & pad.Buttons.A == ButtonState.Pressed)
            {
                if (world.Maindevice.FreeSpace > 2097152)
                {
                    Datuma info = new Datuma(ref world, savenumber);
                    LevelData datts = new LevelData(ref info);
                    datts.Save(world.Maindevice, "backuplevel" + savenumber.ToString()+".xml");
                }
                gamemenu = true;
                gamemode = false;
                inlevelediter = false;
                leveleditermenus = false;
                world.AudioEngine.setmode("Menu", world.player1.musicon);
            }

            // Precedence groups this as (Enter on row 4 | A on row 4) && guide not visible,
            // because & binds tighter than |, and | binds tighter than &&. The device picker
            // therefore never opens while the Guide is already showing.
            if (leveleditnumber == 4 & kb.IsKeyDown(Keys.Enter) | leveleditnumber == 4 & pad.Buttons.A == ButtonState.Pressed
                && Guide.IsVisible == false)
            {
                getdevices(time);

            }

            // The stick counts as a move only on the frame it crosses the 0.9 threshold, so
            // holding it steps one row rather than scrolling.
            if (kb.IsKeyDown(Keys.Up) & !lastkb.IsKeyDown(Keys.Up) || pad.ThumbSticks.Left.Y >= 0.9f & lastpad.ThumbSticks.Left.Y < 0.9f)
            { leveleditnumber--; }
            if (kb.IsKeyDown(Keys.Down) & !lastkb.IsKeyDown(Keys.Down) || pad.ThumbSticks.Left.Y <= -0.9f & lastpad.ThumbSticks.Left.Y > -0.9f)
            { leveleditnumber++; }
            // Rows wrap around: pressing Down on row 5 gives 6, which becomes 0, and pressing Up
            // on row 0 gives -1, which becomes 5.
            if (leveleditnumber > 5)
            { leveleditnumber = 0; }
            if (leveleditnumber < 0)
            { leveleditnumber = 5; }


            // The title is drawn three times, each one pixel apart, so it looks thicker. Positions
            // are laid out in base coordinates and multiplied by scale2 to fit the current
            // resolution.
            spriteBatch.DrawString(Lindsey,"Level Statistics",new Vector2(658,122)*scale2,Color.White,0,Vector2.Zero,scale2,SpriteEffects.None,0);
            spriteBatch.DrawString(Lindsey,"Level Statistics", new Vector2(657, 121) * scale2, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(Lindsey,"Level Statistics", new Vector2(656, 120) * scale2, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);

            spriteBatch.DrawString(Lindsey, "Level : " +savenumber.ToString(), new Vector2(970, 122) * scale2, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            
            // Each line shows the current count of one kind of level element against that kind's
            // limit, both read from world.
            spriteBatch.DrawString(Lindsey, "Switches : " +world.numofswitchs.ToString() + " / " + world.gamemaxswitchs.ToString(), new Vector2(736, 170) * scale2, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(Lindsey, "Platforms : " +world.numberofplatforms.ToString() + " / " + world.gamemaxplatforms.ToString(), new Vector2(736, 220) * scale2, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(Lindsey, "Objects : " +world.numberofobs.ToString() + " / " + world.gamemaxobjs.ToString(), new Vector2(736, 270) * scale2, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(Lindsey, "Gravity Fields : " +world.numberofgravfields.ToString() + " / " + world.gamemaxgravfields.ToString(), new Vector2(736, 320) * scale2, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(Lindsey, "Backdrops : " +world.numofbackdrops.ToString() + " / " + world.gamemaxbackdrops.ToString(), new Vector2(736, 370) * scale2, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(Lindsey, "Teliporters : " + world.numtels.ToString() + " / " + world.gamemaxtel.ToString(), new Vector2(736, 420) * scale2, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(Lindsey, "Checkpoints : " +world.numofregions.ToString() + " / " + world.gamemaxregions.ToString(), new Vector2(736, 470) * scale2, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(Lindsey, "Turrets : " + world.numofturrets.ToString() + " / " + world.gamemaxturrents.ToString(), new Vector2(736, 520) * scale2, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(Lindsey, "Robots : " + world.numofnpcs.ToString() + " / " + world.gamemaxnpcs.ToString(), new Vector2(736, 570) * scale2, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);




            spriteBatch.DrawString(LevelMenuFont, "Help Press Y", new Vector2(255 * scale2.X, 80 * scale2.Y), Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);

            // All rows are drawn in black first; the selected row is then drawn again in white two
            // pixels lower and to the right, which highlights it.
            spriteBatch.DrawString(LevelMenuFont, "Resume", new Vector2(256 * scale2.X, 145 * scale2.Y), Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(LevelMenuFont, "New Map", new Vector2(256 * scale2.X, 225 * scale2.Y), Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(LevelMenuFont, "Save", new Vector2(256 * scale2.X, 305 * scale2.Y), Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(LevelMenuFont, "Load", new Vector2(256 * scale2.X, 385 * scale2.Y), Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
          
            spriteBatch.DrawString(LevelMenuFont, "Set Storage Device", new Vector2(256 * scale2.X, 465 * scale2.Y), Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            
            spriteBatch.DrawString(LevelMenuFont, "Main Menu", new Vector2(256 * scale2.X, 545 * scale2.Y), Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);


            if (leveleditnumber == 0)
            {
                spriteBatch.DrawString(LevelMenuFont, "Resume", new Vector2(258 * scale2.X, 147 * scale2.Y), Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            }
            if (leveleditnumber == 1)
            {
                spriteBatch.DrawString(LevelMenuFont, "New Map", new Vector2(258 * scale2.X, 227 * scale2.Y), Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            }
            if (leveleditnumber == 2)
            {
                spriteBatch.DrawString(LevelMenuFont, "Save", new Vector2(258 * scale2.X, 307 * scale2.Y), Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            }
            if (leveleditnumber == 3)
            {
                spriteBatch.DrawString(LevelMenuFont, "Load", new Vector2(258 * scale2.X, 387 * scale2.Y), Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            }
            if (leveleditnumber == 4)
            {
                spriteBatch.DrawString(LevelMenuFont, "Set Storage Device", new Vector2(258 * scale2.X, 467 * scale2.Y), Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            }
            if (leveleditnumber == 5)
            {
                spriteBatch.DrawString(LevelMenuFont, "Main Menu", new Vector2(258 * scale2.X, 547 * scale2.Y), Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            }
            // The hint lines for rows 2 to 4 are drawn black and then white with a two-pixel
            // offset, which gives the text a drop shadow.
            if (leveleditnumber == 2)
            {
                spriteBatch.DrawString(LevelMenuFont, "'A' Save To Primatry Device. 'X' Save To Secondry Device", new Vector2(300 * scale2.X, 620 * scale2.Y), Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
                spriteBatch.DrawString(LevelMenuFont, "'A' Save To Primatry Device. 'X' Save To Secondry Device", new Vector2(302 * scale2.X, 622 * scale2.Y), Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            }
            if (leveleditnumber == 3)
            {
                spriteBatch.DrawString(LevelMenuFont, "'A' Load From Primatry Device. 'X' Load From Secondry Device", new Vector2(300 * scale2.X, 620 * scale2.Y), Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
                spriteBatch.DrawString(LevelMenuFont, "'A' Load From Primatry Device. 'X' Load From Secondry Device", new Vector2(302 * scale2.X, 622 * scale2.Y), Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            }
            if (leveleditnumber == 4)
            {
                spriteBatch.DrawString(LevelMenuFont, "This Allows Your To Set The Secondry Storage Device", new Vector2(300 * scale2.X, 620 * scale2.Y), Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
                spriteBatch.DrawString(LevelMenuFont, "This Allows Your To Set The Secondry Storage Device", new Vector2(302 * scale2.X, 622 * scale2.Y), Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            }

            // Y is checked by held state, so the help page stays up only while the key or button
            // is held. The shoulder presses that turn help pages also change savenumber, because
            // the code above has already handled them on the same frame.
            if (pad.Buttons.Y == ButtonState.Pressed || kb.IsKeyDown(Keys.Y))
            {



                if (pad.Buttons.RightShoulder == ButtonState.Pressed & lastpad.Buttons.RightShoulder == ButtonState.Released)
                {
                    currenthelp++;
                }
                if (pad.Buttons.LeftShoulder == ButtonState.Pressed)
                { if (lastpad.Buttons.LeftShoulder == ButtonState.Released) { currenthelp--; } }

                // Help pages are clamped to 0 to 6; helps[7] is the purchase prompt that Draw
                // uses.
                if (currenthelp < 0)
                { currenthelp = 0; }
               
                if (currenthelp > 6)
                { currenthelp = 6; }

                spriteBatch.Draw(helps[currenthelp], viewport, Color.White);


            }

          

            // These must stay as the last steps, so that next frame's edge checks compare against
            // this frame's input.
            lastpad = pad;
            lastkb = kb;
        }

        /// <summary>
        /// Builds the whole frame inside one Begin/End pair. The branch taken depends on whether
        /// the purchase splash is showing and, if not, on the intro, editor, game and menu flags;
        /// overlays for FPS, credits, sign-in and low storage are drawn afterwards on top of every
        /// screen.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {

            spriteBatch.Begin();

          

            if (ShowSplashScreen == false)
            {

                if (showintro)
                {
                    drawintro(gameTime);
                }
                else
                {
                    // With gamemode and gamemenu both false, the game is in the level editor, and
                    // the pause menu is drawn over the editor view when it is open.
                    if (gamemode == false & gamemenu == false)
                    {
                        drawlevelediter();
                        if (leveleditermenus)
                        {
                            leveleditormenu(gameTime);
                        }
                    }

                    if (gamemode == true & gamemenu == false)
                    {
                        drawgame(gameTime);
                        // Holding C or Back during play adds the stats overlay for as long as it
                        // is held. kb and pad here are the stored fields, not a fresh poll.
                        if (kb.IsKeyDown(Keys.C) || pad.Buttons.Back == ButtonState.Pressed)
                        {
                            drawmobstats();

                        }

                       

                    }

                    // This test does not check gamemenu, so the in-game menu is drawn over the
                    // game view drawn just above.
                    if (gamemode == true & ingamemenu == true)
                    {
                        drawgamemenu();

                    }

                    if (gamemenu == true)
                    {
                        if (menulevel == 0)
                        {
                            drawmainmenu();
                        }
                        else if (menulevel == 1)
                        {
                            drawLevelMenu("Level Select", ref world, ref gameTime);
                        }
                        else if (menulevel == 6 && creaditmode == false)
                        {
                            drawoptionsmenu(gameTime);
                        }



                        // The Confirm and Back button prompts appear only on the main menu (0) and
                        // the options menu (6), and only while the controls screen is hidden.
                        if ((showcontroles == false & menulevel == 0) || (showcontroles == false & menulevel == 6))
                        {
                            spriteBatch.Draw(world.buttontextures[0], new Rectangle((int)(scale2.X * 900), (int)(scale2.Y * 600), (int)(scale2.X * world.buttontextures[0].Width), (int)(scale2.Y * world.buttontextures[0].Height)), Color.White);
                            spriteBatch.DrawString(LevelMenuFont, "Confirm",
                                         new Vector2(950, 605) * scale2, Color.Black, 0,
                                         Vector2.Zero, scale2, SpriteEffects.None, 0);

                            // The Back prompt uses texture 2 but takes its size from texture 0, so
                            // both buttons come out the same size.
                            spriteBatch.Draw(world.buttontextures[2], new Rectangle((int)(scale2.X * 900), (int)(scale2.Y * 640), (int)(scale2.X * world.buttontextures[0].Width), (int)(scale2.Y * world.buttontextures[0].Height)), Color.White);
                            spriteBatch.DrawString(LevelMenuFont, "Back",
                                                         new Vector2(950, 645) * scale2, Color.Black, 0,
                                                         Vector2.Zero, scale2, SpriteEffects.None, 0);
                        }


                    }

                    // The version label sits 200 pixels in from the right edge at a fixed y of
                    // 730, which is not scaled.
                    world.story.outtext(new Vector2(viewport.Width - 200, 730), "Version:" + world.version.ToString(), font1, 100, gameTime, ref spriteBatch, 0);
                    if (Guide.IsTrialMode == true)
                    {
                        if (ingamemenu == false & gamemode == false)
                        { spriteBatch.DrawString(LevelMenuFont, "To Buy Game Press Back & Start", new Vector2(780, 80) * scale2, Color.Blue, 0, Vector2.Zero, scale2, SpriteEffects.None, 0); }
                        // In trial mode, holding Back and Start together brings up the purchase
                        // splash screen on the next frame.
                        if (pad.Buttons.Start == ButtonState.Pressed)
                        {
                            if (pad.Buttons.Back == ButtonState.Pressed)
                            {
                                ShowSplashScreen = true;
                            }
                        }
                    }
                    // While the main device is set but disconnected, showmsgtimer is brought
                    // forward only when it is more than 1000 ms old, so it changes at most once
                    // per second.
                    if (world.Maindevice != null && world.Maindevice.IsConnected == false)
                    {
                        if ((showmsgtimer + 1000) < gameTime.TotalGameTime.TotalMilliseconds)
                        {
                            showmsgtimer = gameTime.TotalGameTime.TotalMilliseconds;
                        }
                    }
                }
                // The sign-in prompt is drawn over whichever screen was drawn above.
                if (signinscreen == true & showintro == false)
                {
                    spriteBatch.Draw(world.misstexture[2], new Rectangle(0, 0, viewport.Width, viewport.Height), Color.White);
                    spriteBatch.Draw(world.misstexture[17],
                        new Rectangle((int)(scale2.X * 416), (int)(scale2.Y * 280),
                            (int)(scale2.X * 426), (int)(scale2.Y * 170)), Color.White);

                    spriteBatch.DrawString(LevelMenuFont, "Press 'START' To Play", new Vector2(500, 350) * scale2, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
                }

                // Exit requests wait until the Guide has closed. Without the purchase prompt, a
                // trial copy exits at once and a full copy drops the request; with the prompt, X
                // exits and B cancels.
                if (exitreqest == true && Guide.IsVisible == false)
                {
                    if (shownotbuy == false)
                    {
                        if (Guide.IsTrialMode)
                        {
                            Exit();
                        }
                        else
                        {
                            exitreqest = false;
                        }
                    }
                    else
                    {

                        if (pad.Buttons.X == ButtonState.Pressed | kb.IsKeyDown(Keys.X))
                        {
                            Exit();
                        }
                        if (pad.Buttons.B == ButtonState.Pressed | kb.IsKeyDown(Keys.B))
                        {
                            // Storing pad in lastpad here means that edge checks against lastpad
                            // do not treat this B press as a new press on the next frame.
                            lastpad = pad;
                            exitreqest = false;
                            shownotbuy = false;
                        }

                        spriteBatch.Draw(helps[7], viewport, Color.White);
                    }

                }
            }
            else
            {

                spriteBatch.Draw(splashscreen, viewport, Color.White);
                // The splash screen polls input itself and stores lastkb and lastpad at its end,
                // as leveleditormenu does.
                kb = Keyboard.GetState();
                pad = GamePad.GetState(world.newindex);
                if (shownotbuy == false)
                {
                    if (kb.IsKeyDown(Keys.Enter) & lastkb.IsKeyUp(Keys.Enter) || pad.Buttons.A == ButtonState.Pressed & lastpad.Buttons.A == ButtonState.Released)
                    {
                        // The marketplace opens only for a profile that is signed in to Live and
                        // allowed to buy content; any other case shows the helps[7] prompt
                        // instead.
                        if (Gamer.SignedInGamers[world.newindex] != null && Gamer.SignedInGamers[world.newindex].IsSignedInToLive &&
                            Gamer.SignedInGamers[world.newindex].Privileges.AllowPurchaseContent)
                        {
                            Guide.ShowMarketplace(world.newindex);
                            ShowSplashScreen = false;
                        }
                        else
                        { shownotbuy = true; }
                    }
                }
                else
                {
                    spriteBatch.Draw(helps[7], viewport, Color.White);
                    if (pad.Buttons.X == ButtonState.Pressed | kb.IsKeyDown(Keys.X)) { Exit(); }
                    else if (pad.Buttons.B == ButtonState.Pressed | kb.IsKeyDown(Keys.B))
                    {
                        ShowSplashScreen = false;
                        shownotbuy = false;
                        exitreqest = false;
                    }
                }
                // Escape or B always leaves the splash screen, including while the purchase prompt
                // is showing.
                if (kb.IsKeyDown(Keys.Escape) || pad.Buttons.B == ButtonState.Pressed)
                {
                    ShowSplashScreen = false;
                }

                lastpad = pad;
                lastkb = kb;

            }
            if (drawfps == true)
            {
                calfps(gameTime);
                // The FPS counter is drawn at a fixed, unscaled position; calfps updates outfps
                // before it is drawn.
                spriteBatch.DrawString(LevelMenuFont, "FPS: " + outfps.ToString(), new Vector2(50, 50), Color.White);
            }

            if (creaditmode == true)
            {
                drawcredits(ref spriteBatch);
            }

            if (showintro == false)
            {
                // Outside the intro, the sign-in overlay covers the whole viewport whenever no
                // profile is signed in on controller world.newindex.
                if (Gamer.SignedInGamers[world.newindex] == null)
                {
                    spriteBatch.Draw(signin, viewport, Color.White);
                }
            }

            // The warning appears below 2097152 bytes, while saves need more than 2097152. A
            // device with exactly 2097152 bytes free gets neither the warning nor a save. This
            // warning shows only on main menu level 0 outside the editor.
            if (world.Maindevice != null && world.Maindevice.IsConnected && world.Maindevice.FreeSpace < 2097152 && menulevel == 0 & showintro == false & inlevelediter == false)
            {
                spriteBatch.DrawString(LevelMenuFont, "Saving Disabled Not Enough Room On Device", new Vector2(600, 600) * scale2, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            }

            // The secondary device warning shows only inside the level editor, where saves to
            // LevelDevice happen.
            if (world.LevelDevice != null && world.LevelDevice.IsConnected && world.LevelDevice.FreeSpace < 2097152 && inlevelediter == true)
            {
                spriteBatch.DrawString(LevelMenuFont, "Saving Disabled Not Enough Room On 2nd Device", new Vector2(600, 600) * scale2, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            }


            // The batch is ended before base.Draw, so every draw call in this method, including
            // those made from leveleditormenu, has to happen above this line.
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
