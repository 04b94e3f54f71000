/*
 * Runs one frame of the level select screen, reading input and drawing in the same pass, so it
 * must be called between spriteBatch Begin and End. Levels are shown in pages of ten: levelset
 * (kept between 0 and 2 here) picks the page, world.lvlselected is the 0 to 9 slot on that page,
 * and the absolute level index is lvlselected + levelset * 10. A slot value of -1 marks the
 * highlighted level as not yet unlocked, which blocks starting it. Keyboard presses are
 * edge-detected against menukey and gamepad presses against lastpad, and menukey is refreshed only
 * at the very end. Confirming a level sets the play-mode flags, resets the player and loads the
 * level file, and the same state drives the completion percentage and the level editor unlock.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion


namespace gravity_game
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Handles navigation, level start and drawing for the level select menu; leveltypes is
        /// both the title drawn at the top and the final value of world.currentgame, and time
        /// supplies the start time recorded when a level is launched.
        /// </summary>
        public void drawLevelMenu(string leveltypes, ref worldobject world, ref GameTime time)
        {
            world.currentgame = "Level Select";
            // Both counters are rebuilt from scratch every frame further down, so they stay 0 on
            // frames where that code does not run, such as in trial mode or while viewing your
            // levels.
            percompleate = 0;
            levelscompleate=0;
            // Player-made levels keep their best times, names, personal bests and last times in a
            // second block of the same arrays starting at index 30, so this offset is added to
            // every lookup into those tables.
            if (world.yourlevels == false)
            {
                world.yourlevelsoffset = 0;
            }
            else
            {
                world.yourlevelsoffset = 30;
            }
            // Overwrites the "Level Select" value set above, so the caller's leveltypes string is
            // what currentgame holds after this call.
            world.currentgame = leveltypes;
            spriteBatch.Draw(world.misstexture[2], viewport, Color.White);

            // The title is drawn twice, first in a blue-grey shade offset by 3 pixels and then in
            // white, to give it a drop shadow.
            spriteBatch.DrawString(bigfont, leveltypes, new Vector2(93 * scale2.X, 43 * scale2.Y) + lvlmenuoffset, new Color(128, 152, 190), 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
            spriteBatch.DrawString(bigfont, leveltypes, new Vector2(90 * scale2.X, 40 * scale2.Y) + lvlmenuoffset, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
            int count = 0;
            int g = 0;
              // Moving up goes back one row of five; the slot must be 5 or more so the result
              // never drops below 0.
              if (kb.IsKeyDown(Keys.Up) & menukey.IsKeyUp(Keys.Up) && world.lvlselected >= 5 || pad.ThumbSticks.Left.Y >= 0.8f && lastpad.ThumbSticks.Left.Y < 0.8f && world.lvlselected >= 5 || pad.DPad.Up == ButtonState.Pressed)
            {
                // The inner check needs the D-pad to have been released last frame, so holding Up
                // on the D-pad does not repeat the move every frame.
                if (lastpad.DPad.Up == ButtonState.Released&& world.lvlselected >= 5)
                {
                    world.lvlselected -= 5;
                }
            }
              // Moving down is disabled in trial mode, which only offers slots 0 to 3 on the first
              // row.
              if (!Guide.IsTrialMode)
              {
                  // The target slot must be below the number of unlocked levels on this page,
                  // LvlCompleat - levelset * 10. For example, with LvlCompleat 13 on page 1 only 3
                  // slots are open, so moving from slot 0 to 5 is refused.
                  if (kb.IsKeyDown(Keys.Down) & menukey.IsKeyUp(Keys.Down) && world.lvlselected + 5 < world.player1.LvlCompleat - (levelset * 10) || pad.ThumbSticks.Left.Y <= -0.8f && lastpad.ThumbSticks.Left.Y > -0.8f && world.lvlselected + 5 < world.player1.LvlCompleat - (levelset * 10) || pad.DPad.Down == ButtonState.Pressed)
                  {
                      if (lastpad.DPad.Down == ButtonState.Released && world.lvlselected + 5  < world.player1.LvlCompleat - (levelset* 10))
                      {
                          world.lvlselected += 5;
                      }
                  }
              }
              // Keeps the slot inside the two-row grid in case a move left it past the last slot.
              if (world.lvlselected > 9)
              {
                  world.lvlselected -= 5;

              }

            // Moving left steps back one slot and, from slot 0, wraps to the last slot of the
            // previous page.
            if (kb.IsKeyDown(Keys.Left) & menukey.IsKeyUp(Keys.Left) && world.lvlselected >= 0 || pad.ThumbSticks.Left.X <= -0.8f && lastpad.ThumbSticks.Left.X > -0.8f && world.lvlselected >= 0 || pad.DPad.Left == ButtonState.Pressed)
            {
                if (lastpad.DPad.Left == ButtonState.Released && world.lvlselected >= 0)
                {
                    world.AudioEngine.soundBank.PlayCue("menuclick1");
                    world.lvlselected--;
                    // On wrap the slot becomes 9, or 3 in trial mode where only four demo levels
                    // exist, and the page drops by one.
                    if (world.lvlselected<0)
                    {
                        if (!Guide.IsTrialMode)
                        {
                            world.lvlselected = 9;
                        }
                        else
                        {
                            world.lvlselected = 3;
                        }
                        levelset--;
                    }
                    // On page 0 the wrap still moves to the last slot, but the page stays at 0; if
                    // that slot is locked the check further down turns it into -1.
                    if (levelset < 0)
                    {
                        levelset = 0;
                    }
                }
            }
            // Moving right is allowed only when the next slot is already unlocked, using the same
            // per-page count as the Down check.
            if (kb.IsKeyDown(Keys.Right) & menukey.IsKeyUp(Keys.Right) && world.lvlselected + 1 < world.player1.LvlCompleat - (levelset * 10) || pad.ThumbSticks.Left.X > 0.8f && lastpad.ThumbSticks.Left.X <= 0.8f && world.lvlselected + 1 < world.player1.LvlCompleat - (levelset * 10) || pad.DPad.Right == ButtonState.Pressed)
            {

                if (lastpad.DPad.Right == ButtonState.Released && world.lvlselected + 1 <  world.player1.LvlCompleat - (levelset * 10))
                {
                    world.AudioEngine.soundBank.PlayCue("menuclick1");
                    world.lvlselected++;
                    if (Guide.IsTrialMode && world.lvlselected > 3)
                    {
                        world.lvlselected = 3;
                    }
                    // Passing slot 9 wraps to slot 0 of the next page, up to page 2. Reaching 10
                    // here needs LvlCompleat greater than levelset * 10 + 10, so a page change
                    // only happens once the whole current page is unlocked.
                    if (world.lvlselected > 9)
                    {
                        world.AudioEngine.soundBank.PlayCue("menuclick1");
                        world.lvlselected = 0;
                        if (levelset < 2)
                        {
                            levelset++;
                        }
                    }
                }
            }
            // Catches a negative slot left by earlier steps before the page and trial logic below
            // use it.
            if (world.lvlselected < 0)
            {
                world.lvlselected = 0;
            }

            // The shoulder buttons and the Q and E keys turn the page directly, staying within
            // pages 0 to 2, and always reset the highlight to the first slot.
            if (pad.Buttons.LeftShoulder == ButtonState.Pressed)
            {
                if (lastpad.Buttons.LeftShoulder == ButtonState.Released && levelset > 0)
                {
                    world.AudioEngine.soundBank.PlayCue("menuclick2");
                    levelset--;
                    world.lvlselected = 0;
                }
            }
            if (kb.IsKeyDown(Keys.Q) & menukey.IsKeyUp(Keys.Q) && levelset > 0)
            {
                world.AudioEngine.soundBank.PlayCue("menuclick2");
                levelset--;
                world.lvlselected = 0;
            }

            if (pad.Buttons.RightShoulder == ButtonState.Pressed)
            {
                if (lastpad.Buttons.RightShoulder == ButtonState.Released && levelset < 2)
                {
                    world.AudioEngine.soundBank.PlayCue("menuclick2");
                    levelset++;
                    world.lvlselected = 0;
                }
            }
            if (kb.IsKeyDown(Keys.E) & menukey.IsKeyUp(Keys.E) && levelset < 2)
            {
                world.AudioEngine.soundBank.PlayCue("menuclick2");
                levelset++;
                world.lvlselected = 0;
            }

            // Trial mode is locked to page 0, and each demo slot sets fixed upgrade levels on the
            // player's abilities. Slots 1 and 2 leave the four force upgrades unchanged from
            // whatever they held before.
            if (Guide.IsTrialMode)
            {
                levelset = 0;
                if (world.lvlselected == 0)
                {
                   world.player1.lift.lvl=1;
                   world.player1.down.lvl=1;
                   world.player1.left.lvl=1;
                   world.player1.right.lvl=1;
                   world.player1.staminer.lvl=1;
                   world.player1.sense.lvl = 1;
                   world.player1.forcelift.lvl = 1;
                   world.player1.forceleft.lvl = 1;
                   world.player1.forceright.lvl = 1;
                   world.player1.forcedown.lvl = 1;
                }
                else if (world.lvlselected == 1 || world.lvlselected == 2)
                {
                    world.player1.lift.lvl = 2;
                    world.player1.down.lvl = 2;
                    world.player1.left.lvl = 2;
                    world.player1.right.lvl = 2;
                    world.player1.staminer.lvl = 5;
                    world.player1.sense.lvl = 3;
                }
                else if (world.lvlselected == 3)
                {
                    world.player1.lift.lvl = 4;
                    world.player1.down.lvl = 4;
                    world.player1.left.lvl = 4;
                    world.player1.right.lvl = 4;
                    world.player1.staminer.lvl = 12;
                    world.player1.forcelift.lvl =2;
                    world.player1.forceleft.lvl =2;
                    world.player1.forceright.lvl = 2;
                    world.player1.forcedown.lvl = 2;
                    world.player1.sense.lvl = 5;
                }
            }
            // Marks the highlight as locked when its absolute index is not below LvlCompleat. For
            // example, LvlCompleat 7 with slot 7 on page 0 gives 7 >= 7, so the slot becomes -1
            // and Enter or A does nothing.
            if (world.lvlselected + (levelset * 10) >= (world.player1.LvlCompleat))
            {
                world.lvlselected = -1;
            }
            // Starting a level needs a fresh Enter press or a fresh A press, and a highlighted
            // slot that is not locked.
            if ((kb.IsKeyDown(Keys.Enter) & menukey.IsKeyUp(Keys.Enter) & world.lvlselected != -1) || (pad.Buttons.A == ButtonState.Pressed && lastpad.Buttons.A!=ButtonState.Pressed && world.lvlselected!=-1))
            {
                // Switches the main loop out of the menu and into play, and clears the checkpoint,
                // velocity and stored gravity so nothing carries over from a previous run.
                gamemenu = false;
                gamemode = true;
                ingamemenu = false;
                world.player1.alive = true;
                world.checkpoint = Vector2.Zero;
                world.player1.vel = Vector2.Zero;

                tempgrav = Vector2.Zero;
                // lastlevelselect holds the absolute level index, 0 to 29, for use after the level
                // has loaded.
                world.lastlevelselect = world.lvlselected + (10 * levelset);
                // The listed levels start the audio engine in "In" mode and every other level in
                // "Out" mode; the player's music setting is passed along in both cases.
                switch (world.lastlevelselect)
                {

                    case 0:
                        world.AudioEngine.setmode("In",world.player1.musicon);
                        break;

                    case 4:
                        world.AudioEngine.setmode("In", world.player1.musicon);
                        break;
                    case 5:
                        world.AudioEngine.setmode("In", world.player1.musicon);
                        break;
                    case 14:
                        world.AudioEngine.setmode("In", world.player1.musicon);
                        break;
                    case 16:
                        world.AudioEngine.setmode("In", world.player1.musicon);
                        break;
                    case 21:
                        world.AudioEngine.setmode("In", world.player1.musicon);
                        break;
                    case 25:
                        world.AudioEngine.setmode("In", world.player1.musicon);
                        break;
                    case 26:
                        world.AudioEngine.setmode("In", world.player1.musicon);
                        break;

                    default:
                        world.AudioEngine.setmode("Out", world.player1.musicon);
                        break;
                }
                // Stamina is refilled to its maximum before the level loads.
                world.player1.staminer.amount = world.player1.staminer.maxamout;

                // The loader is built on a Datuma object created from the world, and Load then
                // fills the world from the chosen XML file.
                Datuma compstart = new Datuma(ref world, 0);

                LevelData loadlvl = new LevelData(ref compstart);
                int levelnumber = world.lvlselected + (10 * levelset);
                // Official levels are read from the content levels folder, player-made levels are
                // read by bare file name with the loader's flag set to true, and trial mode reads
                // the demolevel files instead.
                if (!Guide.IsTrialMode)
                {
                    if (world.yourlevels == false)
                    {
                        loadlvl.Load("content\\levels\\puzels\\level" + levelnumber.ToString() + ".xml", ref world, false, world.Maindevice);
                    }
                    else
                    {
                        loadlvl.Load("level" + levelnumber.ToString() + ".xml", ref world, true, world.Maindevice);
                    }
                }
                else
                {
                    loadlvl.Load("content\\levels\\puzels\\demolevel" + levelnumber.ToString() + ".xml", ref world, false, world.Maindevice);
                }

                // Every region in the newly loaded level is made visible at the start of a run.
                for (int i = 0; i < world.numofregions; i++)
                {
                    world.regions[i].show = true;

                }

                // leveldir is set to the official levels folder whichever source the level was
                // loaded from.
                world.leveldir = "content\\levels\\puzels";

                // The run timer starts from real elapsed time, so the speed-run time is measured
                // against this value.
                world.leveltimestart = time.TotalRealTime;

            }

            // Leaves the level select screen for the top menu. Because & binds tighter than |,
            // this fires while Back is held, or on a fresh press of B.
            if (kb.IsKeyDown(Keys.Back) | pad.Buttons.B == ButtonState.Pressed & lastpad.Buttons.B == ButtonState.Released)
            {
                lastkb = kb;
                menulevel = 0;
                menu_select = 1;
                world.AudioEngine.soundBank.PlayCue("menuclick2");
            }

            // Draws the 2 by 5 grid; count runs from 1 to 10 and is the 1-based slot number, so
            // slot index count - 1 matches lvlselected.
            count = 0;
            for (int i = 0; i < 2; i++)
            {
                for (int h = 0; h < 5; h++)
                {
                    count++;


                    // Tiles past the number of unlocked levels on this page are drawn faint and
                    // see-through, and they get no best time or name below.
                    if (world.player1.LvlCompleat - (levelset * 10) < count)
                    {
                        // Tile position is 115 + h * 210 across and 200 + i * 170 down, before
                        // scaling. For example, the third tile of the second row (h 2, i 1) lands
                        // at 535 by 370.
                        spriteBatch.Draw(world.misstexture[8], new Rectangle((int)(scale2.X * (h * 210 + 115) + lvlmenuoffset.X), (int)(scale2.Y * (i * 170 + 200 + lvlmenuoffset.Y)),
                        (int)(world.misstexture[8].Width * scale2.X), (int)(world.misstexture[8].Height * scale2.Y)), new Color(8, 255, 0, 70));
                    }
                    else if (world.lvlselected == count - 1)
                    {
                        // The highlighted tile is tinted blue; a completed level uses texture 24
                        // instead of texture 8, while both are sized from texture 8 so every tile
                        // has the same size.
                        if (world.CompleatedLevels[count-1+(levelset*10)]==true)
                        {
                            spriteBatch.Draw(world.misstexture[24], new Rectangle((int)(scale2.X * (h * 210 + 115) + lvlmenuoffset.X), (int)(scale2.Y * (i * 170 + 200 + lvlmenuoffset.Y)), (int)(world.misstexture[8].Width * scale2.X), (int)(world.misstexture[8].Height * scale2.Y)),
                           new Color(40, 40, 200, (240)));
                        }
                        else
                        {
                        spriteBatch.Draw(world.misstexture[8], new Rectangle((int)(scale2.X * (h * 210 + 115) + lvlmenuoffset.X), (int)(scale2.Y * (i * 170 + 200 + lvlmenuoffset.Y)),
                           (int)(world.misstexture[8].Width * scale2.X), (int)(world.misstexture[8].Height * scale2.Y)), new Color(40, 40, 200, (240)));
                        }
                    }
                    else 
                    {
                        // Unlocked tiles that are not highlighted are tinted green, again with
                        // texture 24 for completed levels.
                        if (world.CompleatedLevels[count - 1 + (levelset * 10)] == true)
                        {
                            spriteBatch.Draw(world.misstexture[24], new Rectangle((int)(scale2.X * (h * 210 + 115) + lvlmenuoffset.X), (int)(scale2.Y * (i * 170 + 200 + lvlmenuoffset.Y)), (int)(world.misstexture[8].Width * scale2.X), (int)(world.misstexture[8].Height * scale2.Y)),
                           new Color(80, 255, 71, 240));
                        }
                        else
                        {
                            spriteBatch.Draw(world.misstexture[8], new Rectangle((int)(scale2.X * (h * 210 + 115) + lvlmenuoffset.X), (int)(scale2.Y * (i * 170 + 200 + lvlmenuoffset.Y)),
                          (int)(world.misstexture[8].Width * scale2.X), (int)(world.misstexture[8].Height * scale2.Y)), new Color(80, 255, 71, (240)));
                        }
                    }


                    // The label shows the 1-based absolute level number, so slot 0 on page 1 reads
                    // "Level: 11".
                    spriteBatch.DrawString(LevelMenuFont, "Level: " + ((10 * levelset) + count).ToString(), new Vector2(((h * 210 + 160)*scale2.X), ((i * 170 + 210 + lvlmenuoffset.Y)*scale2.Y)), Color.LightGreen,0f,Vector2.Zero,scale2,SpriteEffects.None,0f);

                    if (world.player1.LvlCompleat - (levelset * 10) >= count)
                    {

                        spriteBatch.DrawString(LevelMenuFont, "Best Time: ", new Vector2(scale2.X * (h * 210 + 130), scale2.Y * (i * 170 + 240 + lvlmenuoffset.Y)), Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                        // Each unlocked tile shows only the first-place entry, column 0, of the
                        // best times table for that level, shifted by the your-levels offset.
                        spriteBatch.DrawString(LevelMenuFont, outtimespan(world.BestTimes[world.yourlevelsoffset + count - 1 + (levelset * 10), 0]), new Vector2(scale2.X * (h * 210 + 130), scale2.Y * (i * 170 + 260 + lvlmenuoffset.Y)), Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                        spriteBatch.DrawString(LevelMenuFont, "Name: ", new Vector2(scale2.X * (h * 210 + 130), scale2.Y * (i * 170 + 300 + lvlmenuoffset.Y)), Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                        // A name is drawn only when one is stored, so an unset entry leaves the
                        // space blank.
                        if (world.BestTimesName[world.yourlevelsoffset + count - 1 + (levelset * 10), 0] != null)
                        {
                            spriteBatch.DrawString(LevelMenuFont, world.BestTimesName[world.yourlevelsoffset + count - 1 + (levelset * 10), 0], new Vector2(scale2.X * (h * 210 + 130), scale2.Y * (i * 170 + 320 + lvlmenuoffset.Y)), Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);

                        }
                    }
                    // In trial mode, texture 19 is drawn over tiles 5 to 10, which the demo does
                    // not offer.
                    if (Guide.IsTrialMode)
                    {
                        if (count > 4)
                        {
                            spriteBatch.Draw(world.misstexture[19], new Rectangle((int)(scale2.X * (h * 210 + 115) + lvlmenuoffset.X+ 80), (int)(scale2.Y * (i * 170 + 200 + lvlmenuoffset.Y)+70),
                        (int)(world.misstexture[19].Width * scale2.X), (int)(world.misstexture[19].Height * scale2.Y)), Color.White);
                        }
                    }

                }
            }
            // Dark, mostly opaque panel behind the details area in the lower part of the screen.
            spriteBatch.Draw(world.misstexture[23], new Rectangle((int)(-80 * scale2.X), (int)((540 + lvlmenuoffset.Y) * scale2.Y), (int)((1430 + lvlmenuoffset.X) * scale2.X), (int)((820 + lvlmenuoffset.Y) * scale2.Y)), new Color(0, 0, 0, 200));
            if (!Guide.IsTrialMode)
            {
                // Secrets and completion are tracked only for official levels, so this block is
                // skipped when viewing your levels.
                if (world.yourlevels == false)
                {

                    int h = 0;
                    // A locked highlight (-1) is put back on slot 0 here so the secrets arrays are
                    // never read at index -1.
                    if (world.lvlselected < 0)
                    {
                        world.lvlselected = 0;
                    }
                    // Each level has 17 secret slots: secretsuse marks the slots that level
                    // actually contains and secrets marks the ones found. h counts those found and
                    // g those available in the highlighted level.
                    for (int j = 0; j < 17; j++)
                    {
                        if (world.secrets[world.lvlselected + (levelset * 10), j] == true)
                        {
                            h++;
                        }
                        if (world.secretsuse[world.lvlselected + (levelset * 10), j] == true)
                        {
                            g++;
                        }
                    }

                    int totalsecrets = 0;
                    int totalsecrets2 = 0;
                    // Totals cover all 30 official levels: secrets found, secrets available, and
                    // completed levels, which feed both percompleate and levelscompleate.
                    for (int d = 0; d < 30; d++)
                    {
                        for (int j = 0; j < 17; j++)
                        {
                            if (world.secrets[d, j] == true)
                            {
                                totalsecrets++;
                            }
                            if (world.secretsuse[d, j] == true)
                            {
                                totalsecrets2++;
                            }
                        }
                        if (world.CompleatedLevels[d] == true)
                        {
                            percompleate++;
                            levelscompleate++;
                        }

                    }
                    totalsecretsfound = (byte)totalsecrets;
                    // Completion counts each finished level and each found secret as one point,
                    // out of 30 levels plus all available secrets. For example, 12 levels and 20
                    // of 50 secrets give (12 + 20) / (30 + 50) * 100 = 40.
                    percompleate = Math.Round(((percompleate + (float)totalsecrets) / (30 + totalsecrets2)) * 100, 2);


                    // The line reads found over available, for example "Secrets Found 2/ 5".
                    spriteBatch.DrawString(LevelMenuFont, "Secrets Found " + h.ToString() + "/ " + g.ToString(), new Vector2((130) * scale2.X, (545) * scale2.Y) + lvlmenuoffset, Color.LightGreen, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(LevelMenuFont, percompleate.ToString() + "% Complete", new Vector2((850) * scale2.X, (545) * scale2.Y) + lvlmenuoffset, Color.LightGreen, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);

                    // here moves each secret description down 30 pixels, so only slots the level
                    // contains take up a line.
                    int here = 0;
                    for (int j = 0; j < 17; j++)
                    {

                        if (world.secretsuse[world.lvlselected + (levelset * 10), j] == true)
                        {
                            // Secrets not yet found are listed in yellow and found ones in white.
                            if (world.secrets[world.lvlselected + (levelset * 10), j] == false)
                            {
                                spriteBatch.DrawString(LevelMenuFont, secretdis[j], new Vector2((130) * scale2.X, (570 + (here)) * scale2.Y) + lvlmenuoffset, Color.Yellow,0f,Vector2.Zero,scale2,SpriteEffects.None,0f);
                            }
                            else
                            {
                                spriteBatch.DrawString(LevelMenuFont, secretdis[j], new Vector2((130) * scale2.X, (570 + (here)) * scale2.Y) + lvlmenuoffset, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                            }
                            here += 30;
                        }
                    }

                    // More than 35 percent completion unlocks the level editor; nothing in this
                    // method locks it again.
                    if (percompleate > 35f)
                    {
                       world.unlockleveleditor=true ;
                    }
                }

                spriteBatch.DrawString(LevelMenuFont, "Best Times", new Vector2((500) * scale2.X, (545) * scale2.Y) + lvlmenuoffset, Color.LightGreen, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);

                // Lists the top three best times for the highlighted level, rank number first,
                // then name and formatted time, using the same offset as the tile text.
                for (int j = 0; j < 3; j++)
                {
                    spriteBatch.DrawString(LevelMenuFont, (1 + j).ToString() + "# " + world.BestTimesName[world.lvlselected + (levelset * 10) + world.yourlevelsoffset, j] + " " + outtimespan(world.BestTimes[world.lvlselected + (levelset * 10) + world.yourlevelsoffset, j]), new Vector2(scale2.X * 500, scale2.Y * ((j * 30) + 570)) + lvlmenuoffset, Color.White, 0f, Vector2.Zero,scale2, SpriteEffects.None, 0f);

                }
                // Personal best and last run come from the player's per-level arrays, indexed the
                // same way as the best times table.
                spriteBatch.DrawString(LevelMenuFont, "Personal Best: " + outtimespan(world.player1.pb[world.lvlselected + (levelset * 10) + world.yourlevelsoffset]), new Vector2(850 * scale2.X, 570 * scale2.Y) + lvlmenuoffset, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                spriteBatch.DrawString(LevelMenuFont, "Last Speed Run: " + outtimespan(world.player1.lasttime[world.lvlselected + (levelset * 10) + world.yourlevelsoffset]), new Vector2(850 * scale2.X, 630 * scale2.Y) + lvlmenuoffset, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
            }
            else
            {
                // Trial mode shows the same best time panel but no secrets or completion.
                spriteBatch.DrawString(LevelMenuFont, "Best Times", new Vector2((500) * scale2.X, (545) * scale2.Y) + lvlmenuoffset, Color.LightGreen, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                for (int j = 0; j < 3; j++)
                {
                    spriteBatch.DrawString(LevelMenuFont, (1 + j).ToString() + "# " + world.BestTimesName[world.lvlselected + (levelset * 10) + world.yourlevelsoffset, j] + " " + outtimespan(world.BestTimes[world.lvlselected + (levelset * 10) + world.yourlevelsoffset, j]), new Vector2(scale2.X * 500, scale2.Y * ((j * 30) + 570)) + lvlmenuoffset, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);

                }
                spriteBatch.DrawString(LevelMenuFont, "Personal Best: " + outtimespan(world.player1.pb[world.lvlselected + (levelset * 10) + world.yourlevelsoffset]), new Vector2(850 * scale2.X, 570 * scale2.Y) + lvlmenuoffset, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                spriteBatch.DrawString(LevelMenuFont, "Last Speed Run: " + outtimespan(world.player1.lasttime[world.lvlselected + (levelset * 10) + world.yourlevelsoffset]), new Vector2(850 * scale2.X, 630 * scale2.Y) + lvlmenuoffset, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
            }

            // Two button images are drawn beside the title, one on the left at x 130 and one
            // right-aligned to x 1130, both at y 160 and shifted by the menu offset.
            spriteBatch.Draw(world.buttontextures[4], new Vector2(scale2.X* (130), scale2.Y* (800 / 5)) + lvlmenuoffset, null, Color.White, 0f, Vector2.Zero, scale2,SpriteEffects.None, 0f);

            spriteBatch.Draw(world.buttontextures[5], new Vector2(scale2.X* (1130 - world.buttontextures[5].Width), scale2.Y* (160)) + lvlmenuoffset, null, Color.White, 0f, Vector2.Zero,scale2, SpriteEffects.None, 0f);
            if (!Guide.IsTrialMode)
            {
                // The switch between official levels and your levels appears once completion
                // reaches 60 percent, or any time your levels are already shown so the player can
                // always switch back. percompleate is only worked out while viewing official
                // levels.
                if ((percompleate >= 60f) || world.yourlevels==true)
                {
                    // The label names the set the switch leads to, not the one currently shown.
                    if (world.yourlevels == false)
                    {
                        spriteBatch.DrawString(LevelMenuFont, "YOUR LEVELS", new Vector2(scale2.X* (550), scale2.Y* (60)), Color.Red, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                        spriteBatch.Draw(world.buttontextures[3], new Rectangle((int)(scale2.X * (620)), (int)(scale2.Y * (90)), (int)(world.buttontextures[3].Width * scale2.X), (int)(world.buttontextures[3].Height * scale2.Y)), Color.White);
                    }
                    else
                    {
                        spriteBatch.DrawString(LevelMenuFont, "OFFICAL LEVELS", new Vector2(scale2.X* (530), scale2.Y* (60)), Color.Red, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                        spriteBatch.Draw(world.buttontextures[3], new Rectangle((int)(scale2.X * (620)), (int)(scale2.Y * (90)), (int)(world.buttontextures[3].Width * scale2.X), (int)(world.buttontextures[3].Height * scale2.Y)), Color.White);
                    }




                    // A fresh Y press on the keyboard or the pad flips between the two sets; the
                    // offset at the top of the next frame then picks the matching table block.
                    if (kb.IsKeyDown(Keys.Y) & menukey.IsKeyUp(Keys.Y) || pad.Buttons.Y == ButtonState.Pressed && lastpad.Buttons.Y == ButtonState.Released)
                    {
                        world.yourlevels = !world.yourlevels;
                    }
                }
            }

            // Saving the keyboard state last is what makes every menukey.IsKeyUp check on the next
            // frame a true edge test; moving this earlier would make keys either repeat or be
            // missed.
            menukey = kb;

        }
    }
}
