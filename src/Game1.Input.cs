/*
 * Turns each frame's keyboard and gamepad state into actions for the level editor, gameplay, the
 * main menu, the in-game pause menu and an open text box. The method first moves the previous
 * frame's states into lastkb and lastpad and then reads new ones. Nearly every action compares the
 * two so that it fires once per press rather than on every frame a key is held. Which block runs
 * depends on the shared flags textbox, gamemode, gamemenu, ingamemenu and leveleditermenus.
 * Several blocks change those flags or overwrite lastpad and lastkb so that a press that has just
 * switched modes is not handled again by a later block in the same call. Level files go through a
 * Datuma built from world, wrapped in a LevelData.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Net;
using System.Xml.Serialization;
#endregion
namespace gravity_game
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Call this once per update with that frame's GameTime. TotalGameTime drives the look-down
        /// delay and the pause adjustment, and TotalRealTime resets the level timer. Every edge
        /// test assumes lastkb and lastpad hold the state from the previous call.
        /// </summary>
        public void inputk(ref GameTime time)
        {
            // The old states must be copied before new ones are read. If the order were reversed,
            // current and last would always match and no "pressed now, released before" test could
            // ever fire.
            lastpad = pad;
            lastpad2 = pad2;
            lastkb = kb;
            kb = Keyboard.GetState();
            // Only the controller at world.newindex is polled. Every pad test in this method
            // refers to that single controller.
            pad = GamePad.GetState(world.newindex);

            // If that controller is unplugged during play while a gamer is signed in at the same
            // index, the in-game menu opens at level 1, which pauses play.
            if (!pad.IsConnected && lastpad.IsConnected && Gamer.SignedInGamers[world.newindex] != null && gamemode)
            {
                ingamemenu = true;
                ingamemenulvl = 1;
            }
            // These keys run before the textbox check, so they work in every mode. They set all
            // four ability levels together. The tests run in order from 1 to 4, so if several keys
            // are held, the highest one wins.
            if (kb.IsKeyDown(Keys.D1))
            {
                world.player1.lift.lvl = 1; world.player1.down.lvl = 1; world.player1.right.lvl = 1; world.player1.left.lvl = 1;
            }
            if (kb.IsKeyDown(Keys.D2))
            {
                world.player1.lift.lvl = 2; world.player1.down.lvl = 2; world.player1.right.lvl = 2; world.player1.left.lvl = 2;
            }
            if (kb.IsKeyDown(Keys.D3))
            {
                world.player1.lift.lvl = 3; world.player1.down.lvl = 3; world.player1.right.lvl = 3; world.player1.left.lvl = 3;
            }
            if (kb.IsKeyDown(Keys.D4))
            {
                world.player1.lift.lvl = 4; world.player1.down.lvl = 4; world.player1.right.lvl = 4; world.player1.left.lvl = 4;
            }
            // This test has no edge check, so Zoomout is called on every frame that K is held.
            if (kb.IsKeyDown(Keys.K))
            {
                Zoomout();
            }
            // While a text box is open, all other input is skipped and only the dismiss handling
            // in the final else branch runs.
            if (!textbox)
            {
                // This is the editor block, which runs only when gameplay, the main menu and the
                // editor menus are all inactive.
                if (!gamemode & !gamemenu & !leveleditermenus)
                {
                    // With a pad connected, A and B stand in for the left and right mouse buttons
                    // and the left stick moves the editor cursor.
                    if (pad.IsConnected)
                    {
                        // The previous-frame mouse buttons are also copied from lastpad, so any
                        // click-edge logic driven by mouse and lastmouse sees a pad press exactly
                        // once.
                        lastmouse.LeftButton = lastpad.Buttons.A;
                        lastmouse.RightButton = lastpad.Buttons.B;
                        mouse.LeftButton = pad.Buttons.A;
                        mouse.RightButton = pad.Buttons.B;
                        // The cursor is clamped before this frame's stick movement is applied, so
                        // it can end a frame past these limits and is pulled back on the next
                        // call. A cursor at X 5, for example, is reset to 12.
                        if (mouse.X < 11)
                        {
                            mouse.X = 12;
                        }
                        if (mouse.Y < 2)
                        {
                            mouse.Y = 3;
                        }
                        if (mouse.X > viewport.Width - 11)
                        {
                            mouse.X = viewport.Width - 12;
                        }
                        if (mouse.Y > viewport.Height - 11)
                        {
                            mouse.Y = viewport.Height - 12;
                        }
                        // Speed is stick × 5 × (1 + right trigger) × (1 + left trigger). A full
                        // stick with no triggers moves 5 pixels and with both triggers fully
                        // pulled moves 20. The int cast truncates, so a deflection under 0.2 with
                        // no triggers moves nothing. Y is subtracted because stick-up is positive
                        // while screen Y grows downward.
                        mouse.X += (int)(pad.ThumbSticks.Left.X * 5 * (pad.Triggers.Right + 1) * (pad.Triggers.Left + 1));
                        mouse.Y -= (int)(pad.ThumbSticks.Left.Y * 5 * (pad.Triggers.Right + 1) * (pad.Triggers.Left + 1));
                        // The D-pad nudges the cursor by one pixel per press, for fine placement.
                        if (pad.DPad.Left == ButtonState.Pressed & lastpad.DPad.Left == ButtonState.Released)
                        {
                            mouse.X--;
                        }
                        if (pad.DPad.Right == ButtonState.Pressed & lastpad.DPad.Right == ButtonState.Released)
                        {
                            mouse.X++;
                        }
                        if (pad.DPad.Up == ButtonState.Pressed & lastpad.DPad.Up == ButtonState.Released)
                        {
                            mouse.Y--;
                        }
                        if (pad.DPad.Down == ButtonState.Pressed & lastpad.DPad.Down == ButtonState.Released)
                        {
                            mouse.Y++;
                        }
                    }
                    // Clicking the right stick clears the palette item being placed. The same
                    // click also has other uses below for turrets and gravity fields.
                    if (pad.Buttons.RightStick == ButtonState.Pressed)
                    {
                        tmpicon.id = 0; tmpicon.sprite = null;
                    }
                    // T or Back switches between editing and test play (& binds tighter than |, so
                    // each side is its own edge test). Position state is reset first so the test
                    // starts clean.
                    if (kb.IsKeyDown(Keys.T) & !lastkb.IsKeyDown(Keys.T) | pad.Buttons.Back == ButtonState.Pressed & lastpad.Buttons.Back == ButtonState.Released)
                    {
                        // Copying pad into lastpad here makes every later edge test in this call
                        // see no new press. The Back press therefore cannot also fire something in
                        // the gameplay block, which now runs in this same call.
                        lastpad = pad;
                        world.checkpoint = Vector2.Zero;
                        world.player1.vel = Vector2.Zero;
                        tempgrav = Vector2.Zero;
                        gamemode = !gamemode;
                        world.player1.alive = true;
                        world.checkpoint = Vector2.Zero;
                        // The level is written to dump.xml only when more than 2097152 bytes (2
                        // MiB) are free. The in-game menu reloads dump.xml to undo a test run and
                        // return to the editor.
                        if (world.Maindevice.FreeSpace > 2097152)
                        {
                            Datuma d = new Datuma(ref world, savenumber);
                            LevelData l = new LevelData(ref d);
                            l.Save(world.Maindevice, "dump.xml");
                        }
                        // Regions that were hidden by dismissing their text box during play are
                        // made visible again, and every switch timer is reset.
                        for (int i = 0; i < world.numofregions; i++)
                        {
                            world.regions[i].show = true;
                        }
                        for (int i = 0; i < world.numofswitchs; i++)
                        {
                            world.switchs[i].resettime(ref world);
                        }
                        ingamemenulvl = 1;
                    }
                    // Type 4 is a backdrop. The lastselected > 0 test excludes index 0, where
                    // there is nothing to move.
                    if (typeselected == 4 & !(lastselected == -1) && lastselected > 0)
                    {
                        // B or Y moves the selected backdrop to index 0 and shifts each earlier
                        // one up by one place. With lastselected 3, slot 3 gets 2, slot 2 gets 1,
                        // slot 1 gets 0, and slot 0 gets the saved copy. lastselected stays 3, so
                        // it now names a different backdrop.
                        if (kb.IsKeyDown(Keys.B) & !lastkb.IsKeyDown(Keys.B) | pad.Buttons.Y == ButtonState.Pressed & lastpad.Buttons.Y == ButtonState.Released)
                        {
                            // A new backdropsobj is built from the selected entry's texture,
                            // position and image id before the shift, because the shift overwrites
                            // that slot.
                            backdropsobj temp = new backdropsobj(world.backdropstexture[world.backdrops[lastselected].imgid], world.backdrops[lastselected].pos, world.backdrops[lastselected].imgid);
                            for (int i = lastselected; i > 0; i--)
                            {
                                world.backdrops[i] = world.backdrops[i - 1];
                            }
                            world.backdrops[0] = temp;
                        }
                    }
                    // Type 9 is a switch, and these keys edit its timer. Down lowers it by 1 on
                    // every frame it is held. Up raises it only on frames where Up was also held
                    // on the previous frame, so a single tap does nothing.
                    if (typeselected == 9 & !(lastselected == -1))
                    {
                        if (kb.IsKeyDown(Keys.Up) & lastkb.IsKeyDown(Keys.Up))
                        {
                            world.switchs[lastselected].timer += 1;
                        }
                        if (kb.IsKeyDown(Keys.Down))
                        {
                            world.switchs[lastselected].timer -= 1f;
                        }
                        // RightShift adds ±10 on top of the ±1 above, so holding Up with
                        // RightShift for more than one frame changes the timer by 11 per frame.
                        if (kb.IsKeyDown(Keys.Up) & kb.IsKeyDown(Keys.RightShift))
                        {
                            world.switchs[lastselected].timer += 10;
                        }
                        if (kb.IsKeyDown(Keys.Down) & kb.IsKeyDown(Keys.RightShift))
                        {
                            world.switchs[lastselected].timer -= 10;
                        }
                        if (pad.IsConnected)
                        {
                            // The stick delta is truncated to an int. A full stick with no
                            // triggers adds 1 per frame, and with both triggers fully pulled it
                            // adds 4.
                            world.switchs[lastselected].timer += (int)((pad.ThumbSticks.Right.Y) * (pad.Triggers.Right + 1) * (pad.Triggers.Left + 1));
                            // D-pad steps are ignored while A is held, because in the editor A
                            // acts as the left mouse button.
                            if (pad.DPad.Up == ButtonState.Pressed & lastpad.DPad.Up == ButtonState.Released & pad.Buttons.A == ButtonState.Released)
                            {
                                world.switchs[lastselected].timer += 1f;
                            }
                            if (pad.DPad.Down == ButtonState.Pressed & lastpad.DPad.Down == ButtonState.Released & pad.Buttons.A == ButtonState.Released)
                            {
                                world.switchs[lastselected].timer -= 1f;
                            }
                        }


                        // All of the adjustments above run before this clamp, so the timer never
                        // stays below zero at the end of a frame.
                        if (world.switchs[lastselected].timer < 0)
                        {
                            world.switchs[lastselected].timer = 0;
                        }
                        // Enter or X toggles stick and Space or Y toggles defalt, each once per
                        // press.
                        if (kb.IsKeyDown(Keys.Enter) & !lastkb.IsKeyDown(Keys.Enter) | pad.Buttons.X == ButtonState.Pressed & lastpad.Buttons.X == ButtonState.Released)
                        {
                            world.switchs[lastselected].stick = !world.switchs[lastselected].stick;
                        }
                        if (kb.IsKeyDown(Keys.Space) & !lastkb.IsKeyDown(Keys.Space) | pad.Buttons.Y == ButtonState.Pressed & lastpad.Buttons.Y != ButtonState.Pressed)
                        {
                            world.switchs[lastselected].defalt = !world.switchs[lastselected].defalt;
                        }
                    }
                    // Type 10 is a turret. Arrow keys change its values on every frame held, with
                    // no edge test. Without LeftShift, Left and Right change firerate. With
                    // LeftShift they change proxsimity.
                    if (typeselected == 10 & !(lastselected == -1))
                    {
                        if (kb.IsKeyDown(Keys.Up))
                        {
                            world.turrets[lastselected].speed++;
                        }
                        if (kb.IsKeyDown(Keys.Down))
                        {
                            world.turrets[lastselected].speed--;
                        }
                        if (kb.IsKeyDown(Keys.Right) & !kb.IsKeyDown(Keys.LeftShift))
                        {
                            world.turrets[lastselected].firerate++;
                        }
                        if (kb.IsKeyDown(Keys.Left) & !kb.IsKeyDown(Keys.LeftShift))
                        {
                            world.turrets[lastselected].firerate--;
                        }
                        if (kb.IsKeyDown(Keys.Right) & kb.IsKeyDown(Keys.LeftShift))
                        {
                            world.turrets[lastselected].proxsimity++;
                        }
                        if (kb.IsKeyDown(Keys.Left) & kb.IsKeyDown(Keys.LeftShift))
                        {
                            world.turrets[lastselected].proxsimity--;
                        }
                        if (pad.IsConnected)
                        {
                            // Normally the right stick's Y axis sets speed and its X axis sets
                            // firerate. Holding the right stick down switches its Y axis to
                            // proxsimity instead.
                            if (pad.Buttons.RightStick == ButtonState.Released)
                            {
                                world.turrets[lastselected].speed += (int)((pad.ThumbSticks.Right.Y) * (pad.Triggers.Right + 1) * (pad.Triggers.Left + 1));
                                world.turrets[lastselected].firerate += (int)((pad.ThumbSticks.Right.X) * (pad.Triggers.Right + 1) * (pad.Triggers.Left + 1));
                            }
                            else
                            {
                                world.turrets[lastselected].proxsimity += (int)((pad.ThumbSticks.Right.Y) * (pad.Triggers.Right + 1) * (pad.Triggers.Left + 1));
                            }
                        }
                        // The clamps run after all inputs: proxsimity stays within 20 to 1000,
                        // speed within 1 to 15, and firerate has a floor of 10 but no ceiling.
                        if (world.turrets[lastselected].proxsimity < 20)
                        {
                            world.turrets[lastselected].proxsimity = 20;
                        }
                        if (world.turrets[lastselected].proxsimity > 1000)
                        {
                            world.turrets[lastselected].proxsimity = 1000;
                        }
                        if (world.turrets[lastselected].speed < 1)
                        {
                            world.turrets[lastselected].speed = 1;
                        }
                        if (world.turrets[lastselected].speed > 15)
                        {
                            world.turrets[lastselected].speed = 15;
                        }
                        if (world.turrets[lastselected].firerate < 10)
                        {
                            world.turrets[lastselected].firerate = 10;
                        }
                    }
                    // Type 11 is an NPC. Its id cycles between 0 and 1. Keyboard Up or pushing the
                    // stick down past -0.8 increases it, and keyboard Down or pushing the stick up
                    // past 0.8 decreases it, each only on the frame the threshold is crossed.
                    if (typeselected == 11 & !(lastselected == -1))
                    {
                        if (kb.IsKeyDown(Keys.Up) & !lastkb.IsKeyDown(Keys.Up) | pad.ThumbSticks.Right.Y < -0.8 & lastpad.ThumbSticks.Right.Y > -0.8)
                        {
                            world.npcs[lastselected].id++;
                        }
                        if (kb.IsKeyDown(Keys.Down) & !lastkb.IsKeyDown(Keys.Down) | pad.ThumbSticks.Right.Y > 0.8 & lastpad.ThumbSticks.Right.Y < 0.8)
                        {
                            world.npcs[lastselected].id--;
                        }
                        // Only the values one step out of range are wrapped: 1 + 1 = 2 goes to 0,
                        // and 0 - 1 = -1 goes to 1.
                        if (world.npcs[lastselected].id == 2)
                        {
                            world.npcs[lastselected].id = 0;
                        }
                        if (world.npcs[lastselected].id == -1)
                        {
                            world.npcs[lastselected].id = 1;
                        }
                    }
                    // Type 7 is a teleporter. Pressing Y resets its tel_to to -1 on every frame it
                    // is held, with no edge test.
                    if (typeselected == 7)
                    {
                        if (pad.Buttons.Y == ButtonState.Pressed & lastselected != -1)
                        {
                            world.tels[lastselected].tel_to = -1;
                        }
                        // Shift+Down raises num and rebuilds mapname from it. For example, num 4
                        // becomes 5 and the name becomes "level5.xml".
                        if (kb.IsKeyDown(Keys.LeftShift) & kb.IsKeyDown(Keys.Down) & !lastkb.IsKeyDown(Keys.Down) & lastselected != -1)
                        {
                            world.tels[lastselected].num++;
                            world.tels[lastselected].mapname = "level" + world.tels[lastselected].num.ToString() + ".xml";
                        }
                        if (kb.IsKeyDown(Keys.LeftShift) & kb.IsKeyDown(Keys.Up) & !lastkb.IsKeyDown(Keys.Up) & lastselected != -1)
                        {
                            world.tels[lastselected].num--;
                            // num is kept at 0 or above. After the clamp the name is rebuilt from
                            // the clamped num.
                            if (world.tels[lastselected].num < 0)
                            {
                                world.tels[lastselected].num = 0;
                                world.tels[lastselected].mapname = null;
                            }
                            world.tels[lastselected].mapname = "level" + world.tels[lastselected].num.ToString() + ".xml";
                        }
                        // && has the lowest precedence, so the lastselected check guards both the
                        // keyboard test and the stick test. Pushing the right stick left past -0.8
                        // raises tel_to.
                        if (kb.IsKeyDown(Keys.LeftShift) & kb.IsKeyDown(Keys.Right) & !lastkb.IsKeyDown(Keys.Right) | pad.ThumbSticks.Right.X <= -0.8 & lastpad.ThumbSticks.Right.X > -0.8 && lastselected != -1)
                        {
                            world.tels[lastselected].tel_to++;
                        }
                        // Pushing the stick right past 0.8, or Shift+Left, lowers tel_to. The
                        // lastselected checks sit inside this block, and tel_to is floored at -1.
                        if (kb.IsKeyDown(Keys.LeftShift) & kb.IsKeyDown(Keys.Left) & !lastkb.IsKeyDown(Keys.Left) | pad.ThumbSticks.Right.X >= 0.8 & lastpad.ThumbSticks.Right.X < 0.8)
                        {
                            if (lastselected != -1)
                            {
                                world.tels[lastselected].tel_to--;
                            }
                            if (lastselected != -1 && world.tels[lastselected].tel_to < -1)
                            {
                                world.tels[lastselected].tel_to = -1;
                            }
                        }
                    }
                    // deltod is cleared only when neither Delete nor pad Y is held. Whatever sets
                    // it stays set for as long as either input is held.
                    if (!kb.IsKeyDown(Keys.Delete) & pad.Buttons.Y == ButtonState.Released)
                    {
                        deltod = false;
                    }
                    // C or a left-stick click recenters the view on the start location. offset
                    // becomes -start_loc + (400, 300), so a start of (1000, 500) gives an offset
                    // of (-600, -200).
                    if (kb.IsKeyDown(Keys.C) | pad.Buttons.LeftStick == ButtonState.Pressed)
                    {
                        world.offset = -world.start_loc;
                        world.offset.X += 400;
                        world.offset.Y += 300;
                    }
                    // Ctrl+N loads the blank newlevel.xml from the content folder, with the third
                    // Load argument set to false.
                    if (kb.IsKeyDown(Keys.N) & !lastkb.IsKeyDown(Keys.N) & kb.IsKeyDown(Keys.LeftControl))
                    {
                        Datuma d = new Datuma(ref world, 0);
                        LevelData l = new LevelData(ref d);
                        l.Load("content\\levels\\puzels\\newlevel.xml", ref world, false, world.Maindevice);
                    }
                    // Escape or Start opens the editor menus. Setting lastkb and lastpad to the
                    // current state here stops every later edge test in this block, such as Ctrl+S
                    // or Ctrl+L, from firing in the same call.
                    if (kb.IsKeyDown(Keys.Escape) & !lastkb.IsKeyDown(Keys.Escape) | pad.Buttons.Start == ButtonState.Pressed & lastpad.Buttons.Start == ButtonState.Released)
                    {
                        leveleditermenus = true;
                        lastkb = kb;
                        lastpad = pad;
                    }

                    #region shortcut
                    // Alt+L has no edge test, so backuplevelN.xml for the current savenumber is
                    // reloaded on every frame the keys are held.
                    if (kb.IsKeyDown(Keys.LeftAlt) & kb.IsKeyDown(Keys.L))
                    {
                        Datuma d = new Datuma(ref world, 0);
                        LevelData l = new LevelData(ref d);
                        l.Load("backuplevel" + savenumber.ToString() + ".xml", ref world, true, world.Maindevice);
                    }
                    #endregion  shortcut
                    // numselect steps through the palette only while selected is -1. It is wrapped
                    // against tmpicon.numof further down.
                    if (selected == -1)
                    {
                        if (kb.IsKeyDown(Keys.Down) & !lastkb.IsKeyDown(Keys.Down) | pad.Buttons.LeftShoulder == ButtonState.Pressed & lastpad.Buttons.LeftShoulder == ButtonState.Released)
                        {
                            numselect--;
                        }
                        if (kb.IsKeyDown(Keys.Up) & !lastkb.IsKeyDown(Keys.Up) | pad.Buttons.RightShoulder == ButtonState.Pressed & lastpad.Buttons.RightShoulder == ButtonState.Released)
                        {
                            numselect++;
                        }
                    }
                    #region saveload
                    // Ctrl+S writes levelN.xml for the current savenumber. For savenumber below 30
                    // it also clears the best times, names, personal best and last time stored at
                    // savenumber + 30. For example, saving slot 5 clears row 35.
                    if (kb.IsKeyDown(Keys.S) & kb.IsKeyDown(Keys.LeftControl) & !lastkb.IsKeyDown(Keys.S))
                    {
                        Datuma d = new Datuma(ref world, savenumber);
                        LevelData l = new LevelData(ref d);
                        l.Save(world.Maindevice, "level" + savenumber.ToString() + ".xml");
                        if (savenumber < 30)
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                world.BestTimes[savenumber + 30, i] = TimeSpan.Zero;
                                world.BestTimesName[savenumber + 30, i] = null;
                                world.player1.pb[savenumber + 30] = TimeSpan.Zero;
                                world.player1.lasttime[savenumber + 30] = TimeSpan.Zero;
                            }
                        }
                    }
                    // Ctrl+L reads levelN.xml back for the current savenumber, with the third Load
                    // argument set to true.
                    if (kb.IsKeyDown(Keys.L) & kb.IsKeyDown(Keys.LeftControl) & !lastkb.IsKeyDown(Keys.L))
                    {
                        Datuma d = new Datuma(ref world, 0);
                        LevelData l = new LevelData(ref d);
                        l.Load("level" + savenumber.ToString() + ".xml", ref world, true, world.Maindevice);
                    }
                    #endregion saveload
                    // Numpad + and − change the save slot once per press. The slot is floored at 0
                    // and has no upper limit in this method.
                    if (kb.IsKeyDown(Keys.Add) & !lastkb.IsKeyDown(Keys.Add))
                    {
                        savenumber++;
                    }
                    if (kb.IsKeyDown(Keys.Subtract) & !lastkb.IsKeyDown(Keys.Subtract))
                    {
                        savenumber--;
                    }
                    if (savenumber < 0)
                    {
                        savenumber = 0;
                    }
                    // numselect wraps around: with numof 5, -1 becomes 4 and 5 becomes 0. If numof
                    // is 0, the first rule leaves -1 and the second does not change it.
                    if (numselect < 0)
                    {
                        numselect = tmpicon.numof; numselect--;
                    }
                    if (numselect >= tmpicon.numof)
                    {
                        numselect = 0;
                    }
                    // Type 3 is a gravity field. Enter or Y switches between editing its gravity
                    // vector (changegrav) and resizing it. Space or X toggles the field on and
                    // off, and the && makes that toggle require a selection.
                    if (typeselected == 3)
                    {
                        if (kb.IsKeyDown(Keys.Enter) & !lastkb.IsKeyDown(Keys.Enter) | pad.Buttons.Y == ButtonState.Pressed & lastpad.Buttons.Y != ButtonState.Pressed)
                        {
                            changegrav = !changegrav;
                        }
                        if (kb.IsKeyDown(Keys.Space) & !lastkb.IsKeyDown(Keys.Space) | pad.Buttons.X == ButtonState.Pressed & lastpad.Buttons.X == ButtonState.Released && lastselected != -1)
                        {
                            world.gravfields[lastselected].on = !world.gravfields[lastselected].on;
                        }
                    }
                    else
                    {
                        // Selecting any other type clears changegrav, so a gravity field always
                        // starts in resize mode when it is next selected.
                        changegrav = false;

                    }
                    // Type 1 is an object, and these inputs edit its mass. Up and Down change it
                    // by ±1 once per press, and the D-pad does the same while A is not held.
                    if (!(lastselected == -1) & typeselected == 1)
                    {
                        if (kb.IsKeyDown(Keys.Up) & !lastkb.IsKeyDown(Keys.Up) | pad.DPad.Up == ButtonState.Pressed & lastpad.DPad.Up == ButtonState.Released & pad.Buttons.A == ButtonState.Released)
                        {
                            world.objs[lastselected].mass += 1;
                        }
                        if (kb.IsKeyDown(Keys.Down) & !lastkb.IsKeyDown(Keys.Down) | pad.DPad.Down == ButtonState.Pressed & lastpad.DPad.Down == ButtonState.Released & pad.Buttons.A == ButtonState.Released)
                        {
                            world.objs[lastselected].mass -= 1;
                        }
                        // With RightShift held, mass also changes by ±1 on every frame, including
                        // the first frame, where the edge test has already added 1.
                        if (kb.IsKeyDown(Keys.Up) & kb.IsKeyDown(Keys.RightShift))
                        {
                            world.objs[lastselected].mass += 1;
                        }
                        if (kb.IsKeyDown(Keys.Down) & kb.IsKeyDown(Keys.RightShift))
                        {
                            world.objs[lastselected].mass -= 1;
                        }
                        // The stick delta is truncated as for switch timers: it adds at most 1 per
                        // frame with no triggers and 4 with both triggers fully pulled.
                        if (pad.IsConnected)
                            world.objs[lastselected].mass += (int)((pad.ThumbSticks.Right.Y) * (pad.Triggers.Right + 1) * (pad.Triggers.Left + 1));
                        // Mass never ends a frame below 1. A value of 0 or below is set to 1.
                        if (world.objs[lastselected].mass <= 0)
                        {
                            world.objs[lastselected].mass = 1;
                        }
                    }
                    // Type 8 is a region. Up and Down change its id once per press, and the guard
                    // stops Down at 0. Space cycles its type through 0, 1, 2, 3 and back to 0.
                    if (!(lastselected == -1) & typeselected == 8)
                    {
                        if (kb.IsKeyDown(Keys.Up) & !lastkb.IsKeyDown(Keys.Up))
                        {
                            world.regions[lastselected].id += 1;
                        }
                        if (kb.IsKeyDown(Keys.Down) & !lastkb.IsKeyDown(Keys.Down) & world.regions[lastselected].id > 0)
                        {
                            world.regions[lastselected].id -= 1;
                        }
                        if (kb.IsKeyDown(Keys.Space) & !lastkb.IsKeyDown(Keys.Space))
                        {
                            world.regions[lastselected].type += 1;
                            if (world.regions[lastselected].type > 3)
                            {
                                world.regions[lastselected].type = 0;
                            }
                        }
                    }

                    // For the selected gravity field, changegrav decides whether arrow keys change
                    // the gravity vector or the field's rectangle.
                    if (!(lastselected == -1) & typeselected == 3)
                    {
                        if (changegrav)
                        {
                            // R or a right-stick click sets the gravity vector to zero.
                            if (kb.IsKeyDown(Keys.R) | pad.Buttons.RightStick == ButtonState.Pressed)
                            {
                                world.gravfields[lastselected].grav = Vector2.Zero;
                            }
                            // A plain arrow key changes the vector by 0.01 per frame, and with
                            // RightShift by 0.1 instead. Up raises Y and Right raises X.
                            if (kb.IsKeyDown(Keys.Up) & !kb.IsKeyDown(Keys.RightShift))
                            {
                                world.gravfields[lastselected].grav.Y += 0.01f;
                            }
                            if (kb.IsKeyDown(Keys.Down) & !kb.IsKeyDown(Keys.RightShift))
                            {
                                world.gravfields[lastselected].grav.Y -= 0.01f;
                            }
                            if (kb.IsKeyDown(Keys.Up) && kb.IsKeyDown(Keys.RightShift))
                            {
                                world.gravfields[lastselected].grav.Y += 0.1f;
                            }
                            if (kb.IsKeyDown(Keys.Down) && kb.IsKeyDown(Keys.RightShift))
                            {
                                world.gravfields[lastselected].grav.Y -= 0.1f;
                            }
                            if (kb.IsKeyDown(Keys.Left) & !kb.IsKeyDown(Keys.RightShift))
                            {
                                world.gravfields[lastselected].grav.X -= 0.01f;
                            }
                            if (kb.IsKeyDown(Keys.Right) & !kb.IsKeyDown(Keys.RightShift))
                            {
                                world.gravfields[lastselected].grav.X += 0.01f;
                            }
                            if (kb.IsKeyDown(Keys.Left) && kb.IsKeyDown(Keys.RightShift))
                            {
                                world.gravfields[lastselected].grav.X -= 0.1f;
                            }
                            if (kb.IsKeyDown(Keys.Right) && kb.IsKeyDown(Keys.RightShift))
                            {
                                world.gravfields[lastselected].grav.X += 0.1f;
                            }
                            // The LeftControl steps of ±1 do not exclude the plain case, so
                            // Ctrl+Right adds 0.01 + 1 = 1.01 per frame.
                            if (kb.IsKeyDown(Keys.Right) && kb.IsKeyDown(Keys.LeftControl))
                            {
                                world.gravfields[lastselected].grav.X += 1f;
                            }
                            if (kb.IsKeyDown(Keys.Left) && kb.IsKeyDown(Keys.LeftControl))
                            {
                                world.gravfields[lastselected].grav.X -= 1f;
                            }
                            if (kb.IsKeyDown(Keys.Up) && kb.IsKeyDown(Keys.LeftControl))
                            {
                                world.gravfields[lastselected].grav.Y += 1f;
                            }
                            if (kb.IsKeyDown(Keys.Down) && kb.IsKeyDown(Keys.LeftControl))
                            {
                                world.gravfields[lastselected].grav.Y -= 1f;
                            }
                            // The pad adds the stick value scaled by the trigger factor without an
                            // int cast, so gravity changes smoothly, by up to 4 per frame. The
                            // vector has no clamp.
                            if (pad.IsConnected)
                            {
                                world.gravfields[lastselected].grav.Y += pad.ThumbSticks.Right.Y * (pad.Triggers.Left + 1) * (pad.Triggers.Right + 1);
                                world.gravfields[lastselected].grav.X += pad.ThumbSticks.Right.X * (pad.Triggers.Left + 1) * (pad.Triggers.Right + 1);
                            }
                        }
                        else
                        {
                            // In resize mode, arrow keys change width or height by 1 on every
                            // frame held. Up makes the field shorter and Down makes it taller.
                            if (kb.IsKeyDown(Keys.Left))
                            {
                                world.gravfields[lastselected].rect.Width -= 1;
                            }
                            if (kb.IsKeyDown(Keys.Right))
                            {
                                world.gravfields[lastselected].rect.Width += 1;
                            }
                            if (kb.IsKeyDown(Keys.Up))
                            {
                                world.gravfields[lastselected].rect.Height -= 1;
                            }
                            if (kb.IsKeyDown(Keys.Down))
                            {
                                world.gravfields[lastselected].rect.Height += 1;
                            }
                            if (pad.IsConnected)
                            {
                                // The stick moves the size 10 times as fast as the keys. Y is
                                // subtracted so that pushing up shrinks the height, as the Up key
                                // does. A full right stick with no triggers adds 10 to the width
                                // per frame.
                                world.gravfields[lastselected].rect.Width += (int)(pad.ThumbSticks.Right.X * 10 * (pad.Triggers.Right + 1) * (pad.Triggers.Left + 1));
                                world.gravfields[lastselected].rect.Height -= (int)(pad.ThumbSticks.Right.Y * 10 * (pad.Triggers.Right + 1) * (pad.Triggers.Left + 1));
                            }
                            // Width and height never end a frame below 10.
                            if (world.gravfields[lastselected].rect.Width < 10)
                            {
                                world.gravfields[lastselected].rect.Width = 10;
                            }
                            if (world.gravfields[lastselected].rect.Height < 10)
                            {
                                world.gravfields[lastselected].rect.Height = 10;
                            }
                        }
                    }
                }
                // The gameplay block also runs in the call where T or Back has just entered test
                // play.
                if (gamemode & !gamemenu & !ingamemenu)
                {

                    // This opens the pause menu. The lastpad Start check also applies to Escape.
                    // Because lastpad is then set to pad, the pause-menu branch that runs later in
                    // this same call does not treat this Start press as "resume".
                    if (kb.IsKeyDown(Keys.Escape) | pad.Buttons.Start == ButtonState.Pressed)
                    {
                        if (lastpad.Buttons.Start == ButtonState.Released)
                        {
                            ingamemenu = true;
                            ingamemenulvl = 1;
                            lastpad = pad;
                        }
                    }
                    // senceuseb decides whether pad B or a right-stick click triggers grav_sense.
                    // G works in both cases, and releasing the input clears issense.
                    if (world.player1.senceuseb)
                    {
                        if (kb.IsKeyDown(Keys.G) | pad.Buttons.B == ButtonState.Pressed)
                        {
                            world.player1.grav_sense();
                        }
                        else
                        {
                            world.player1.issense = false;
                        }
                    }
                    else
                    {
                        if (kb.IsKeyDown(Keys.G) | pad.Buttons.RightStick == ButtonState.Pressed)
                        {
                            world.player1.grav_sense();
                        }
                        else
                        {
                            world.player1.issense = false;
                        }
                    }
                    // ForceGravity.grav is zeroed at the start of every gameplay frame, so no
                    // value carries over from the previous call into the movement handling below.
                    world.player1.ForceGravity.grav = Vector2.Zero;
                    // Holding LeftShift, or pulling the left trigger past 0.5, switches from
                    // normal movement to force-gravity control in the else branch.
                    if (!kb.IsKeyDown(Keys.LeftShift) & pad.Triggers.Left <= 0.5)
                    {
                        // The keyboard passes (1, 3)-sized values to the move methods and the
                        // D-pad passes smaller ones, (0.5, 1). Up and left values are negative.
                        if (kb.IsKeyDown(Keys.Up))
                        {
                            world.player1.moveup(ref world, -1f, -3f);
                        }
                        if (pad.DPad.Down == ButtonState.Pressed)
                        {
                            world.player1.movedown(ref world, 0.5f, 1f);
                        }
                        if (pad.DPad.Up == ButtonState.Pressed)
                        {
                            world.player1.moveup(ref world, -0.5f, -1f);
                        }
                        if (pad.DPad.Left == ButtonState.Pressed)
                        {
                            world.player1.moveleft(ref world, -1f, -1f);
                        }
                        if (pad.DPad.Right == ButtonState.Pressed)
                        {
                            world.player1.moveright(ref world, 1f, 1f);
                        }
                        // Holding down (key, stick below -0.8 or D-pad) while touching ground
                        // starts lookdowntimer at the current total milliseconds, but only if it
                        // is not already running. Letting go resets it to 0. The keyboard calls
                        // movedown only when no pad is connected.
                        if (kb.IsKeyDown(Keys.Down) | pad.ThumbSticks.Left.Y < -0.8 || pad.DPad.Down == ButtonState.Pressed)
                        {
                            if (world.player1.ground[0] || world.player1.ground[1])
                                if (world.player1.lookdowntimer == 0)
                                {
                                    world.player1.lookdowntimer = time.TotalGameTime.TotalMilliseconds;
                                }
                            if (!pad.IsConnected)
                            {
                                world.player1.movedown(ref world, 1f, 3f);
                            }
                        }
                        else
                        {
                            world.player1.lookdowntimer = 0;
                        }
                        // After down has been held for more than 1000 ms, and gravdir is neither 2
                        // nor 3, the view scrolls by 1 pixel per frame until offset.Y reaches
                        // dumpoffset - 250. Otherwise it creeps back by 1 per frame toward
                        // dumpoffset. With dumpoffset 100, it stops at -150 and then returns to
                        // 100.
                        if (time.TotalGameTime.TotalMilliseconds - world.player1.lookdowntimer > 1000 & world.player1.lookdowntimer != 0 & world.player1.gravdir != 2 & world.player1.gravdir != 3)
                        {
                            if (world.offset.Y > dumpoffset - 250)
                            {
                                world.offset.Y -= 1;
                            }
                        }
                        else
                            if (world.offset.Y < dumpoffset)
                        {
                            world.offset.Y += 1;
                        }
                        // LeftControl switches the keyboard's horizontal movement from (1, 3) to
                        // the slower (0.5, 1).
                        if (kb.IsKeyDown(Keys.Left) & !kb.IsKeyDown(Keys.LeftControl))
                        {
                            world.player1.moveleft(ref world, -1f, -3f);
                        }
                        if (kb.IsKeyDown(Keys.Right) & !kb.IsKeyDown(Keys.LeftControl))
                        {
                            world.player1.moveright(ref world, 1f, 3f);
                        }
                        if (kb.IsKeyDown(Keys.Left) & kb.IsKeyDown(Keys.LeftControl))
                        {
                            world.player1.moveleft(ref world, -0.5f, -1f);
                        }
                        if (kb.IsKeyDown(Keys.Right) & kb.IsKeyDown(Keys.LeftControl))
                        {
                            world.player1.moveright(ref world, 0.5f, 1f);
                        }
                        // Any nonzero stick reading moves the player with values scaled like the
                        // keyboard's. A stick X of 0.5 passes (0.5, 1.5) to moveright, and a
                        // negative X passes two negative values to moveleft. Up and down negate Y,
                        // so up gives negative values, as the Up key does.
                        if (pad.IsConnected)
                        {
                            if (pad.ThumbSticks.Left.X > 0)
                            {
                                world.player1.moveright(ref world, pad.ThumbSticks.Left.X, pad.ThumbSticks.Left.X * 3);
                            }
                            if (pad.ThumbSticks.Left.X < 0)
                            {
                                world.player1.moveleft(ref world, pad.ThumbSticks.Left.X, pad.ThumbSticks.Left.X * 3);
                            }
                            if (pad.ThumbSticks.Left.Y > 0)
                            {
                                world.player1.moveup(ref world, -pad.ThumbSticks.Left.Y, pad.ThumbSticks.Left.Y * -3);
                            }
                            if (pad.ThumbSticks.Left.Y < 0)
                            {
                                world.player1.movedown(ref world, -pad.ThumbSticks.Left.Y, pad.ThumbSticks.Left.Y * -3);
                            }
                        }
                        // Each ability is active on every frame its key is held or the right stick
                        // is past 0.4 on that axis. When neither is held, its flag is cleared.
                        // Stick up maps to lift.
                        if (kb.IsKeyDown(Keys.W) | pad.ThumbSticks.Right.Y >= 0.4)
                        {
                            world.player1.grav_lift();
                        }
                        else
                        {
                            world.player1.islift = false;
                        }
                        if (kb.IsKeyDown(Keys.S) | pad.ThumbSticks.Right.Y <= -0.4)
                        {
                            world.player1.grav_down();
                        }
                        else
                        {
                            world.player1.isdown = false;
                        }
                        if (kb.IsKeyDown(Keys.D) | pad.ThumbSticks.Right.X >= 0.4)
                        {
                            world.player1.grav_right();
                        }
                        else
                        {
                            world.player1.isright = false;
                        }
                        if (kb.IsKeyDown(Keys.A) | pad.ThumbSticks.Right.X <= -0.4)
                        {
                            world.player1.grav_left();
                        }
                        else
                        {
                            world.player1.isleft = false;
                        }
                    }
                    else
                    {
                        // All four ability flags are cleared on entering force mode, so no ability
                        // stays active while force gravity is being aimed.
                        world.player1.isdown = false;
                        world.player1.isleft = false;
                        world.player1.islift = false;
                        world.player1.isright = false;
                        // forcepos is reset to (426, 266) unless the left trigger was already past
                        // 0.5 on the previous frame. Holding LeftShift with the trigger untouched
                        // therefore resets it on every frame.
                        if (lastpad.Triggers.Left <= 0.5f)
                        {
                            world.player1.forcepos.X = 426;
                            world.player1.forcepos.Y = 266;
                        }
                        // Arrow keys move the force point by 3 pixels per frame. The pad's left
                        // stick moves it by up to 6, with Y negated, and is applied every frame
                        // even when the stick is at rest.
                        if (kb.IsKeyDown(Keys.Up))
                        {
                            world.player1.MoveForceGravity(new Vector2(0, -3), ref world, viewport, scale2);
                        }
                        if (kb.IsKeyDown(Keys.Down))
                        {
                            world.player1.MoveForceGravity(new Vector2(0, +3), ref world, viewport, scale2);
                        }
                        if (kb.IsKeyDown(Keys.Left))
                        {
                            world.player1.MoveForceGravity(new Vector2(-3, 0), ref world, viewport, scale2);
                        }
                        if (kb.IsKeyDown(Keys.Right))
                        {
                            world.player1.MoveForceGravity(new Vector2(+3, 0), ref world, viewport, scale2);
                        }
                        world.player1.MoveForceGravity(new Vector2(pad.ThumbSticks.Left.X * 6, pad.ThumbSticks.Left.Y * -6), ref world, viewport, scale2);
                        // The keyboard and the right stick are checked independently here, so
                        // holding both can call the same force method twice in one frame.
                        if (kb.IsKeyDown(Keys.W))
                        {
                            world.player1.force_lift();
                        }
                        if (kb.IsKeyDown(Keys.S))
                        {
                            world.player1.force_down();
                        }
                        if (kb.IsKeyDown(Keys.A))
                        {
                            world.player1.force_left();
                        }
                        if (kb.IsKeyDown(Keys.D))
                        {
                            world.player1.force_right();
                        }
                        if (pad.ThumbSticks.Right.X >= 0.4)
                        {
                            world.player1.force_right();
                        }
                        if (pad.ThumbSticks.Right.X <= -0.4)
                        {
                            world.player1.force_left();
                        }
                        if (pad.ThumbSticks.Right.Y >= 0.4)
                        {
                            world.player1.force_lift();
                        }
                        if (pad.ThumbSticks.Right.Y <= -0.4)
                        {
                            world.player1.force_down();
                        }
                    }
                    // A jump can be requested by a Space press, a right-shoulder press, or the
                    // right trigger crossing 0.2.
                    if (kb.IsKeyDown(Keys.Space) & !lastkb.IsKeyDown(Keys.Space))
                    {
                        world.player1.jumprequest = true;
                    }
                    if (pad.Buttons.RightShoulder == ButtonState.Pressed &
                        lastpad.Buttons.RightShoulder != ButtonState.Pressed)
                    {
                        world.player1.jumprequest = true;
                    }
                    if (pad.Triggers.Right >= 0.2f)
                    {
                        if (lastpad.Triggers.Right < 0.2f)
                        {
                            world.player1.jumprequest = true;
                        }
                    }
                    // This method never clears jumprequest, so jump() runs on every call for as
                    // long as the flag stays set.
                    if (world.player1.jumprequest)
                    {
                        world.player1.jump();
                    }
                    // Enter or X tries each teleporter in turn. The player's box uses a quarter of
                    // the sprite's width. The break means at most one teleport happens per press.
                    if (kb.IsKeyDown(Keys.Enter) & !lastkb.IsKeyDown(Keys.Enter) | pad.Buttons.X == ButtonState.Pressed & lastpad.Buttons.X == ButtonState.Released)
                    {
                        Rectangle r = new Rectangle();
                        for (int i = 0; i < world.numtels; i++)
                        {
                            r.X = (int)world.tels[i].pos.X;
                            r.Y = (int)world.tels[i].pos.Y;
                            r.Width = world.tels[i].sprite.Width;
                            r.Height = world.tels[i].sprite.Height;
                            if (r.Intersects(new Rectangle((int)world.player1.pos.X, (int)world.player1.pos.Y, world.player1.sprite.Width / 4, world.player1.sprite.Height)))
                            {
                                // teliport receives gamemenu and gamemode by reference and can
                                // switch modes. Setting menukey and lastkb to kb stops the same
                                // Enter press from counting as a menu selection when the menu
                                // block runs later in this call.
                                world.tels[i].teliport(ref world.player1, ref world, ref time, ref gamemenu, ref gamemode);
                                menukey = kb;
                                lastkb = kb;
                                break;
                            }
                        }
                    }

                }
                // This is the main menu. At menulevel 0, B or Backspace opens the sign-in screen.
                if (gamemenu)
                {
                    if (menulevel == 0)
                    {
                        if (pad.Buttons.B == ButtonState.Pressed & lastpad.Buttons.B == ButtonState.Released |
                            kb.IsKeyDown(Keys.Back) & !lastkb.IsKeyDown(Keys.Back))
                        {
                            signinscreen = true;
                        }
                    }
                    // The inner lastpad D-pad check makes a held D-pad step only once. It also
                    // applies to the key and stick paths. At the top level with the editor locked,
                    // the step from item 1 jumps straight to 3, skipping the editor entry.
                    if (kb.IsKeyDown(Keys.Down) & !lastkb.IsKeyDown(Keys.Down) | pad.ThumbSticks.Left.Y <= -0.8f & lastpad.ThumbSticks.Left.Y > -0.8f | pad.DPad.Down == ButtonState.Pressed)
                    {
                        if (lastpad.DPad.Down == ButtonState.Released)
                        {
                            if (menulevel == 0 && menu_select == 1 && world.unlockleveleditor == false)
                                menu_select = 3;
                            else
                                menu_select++;
                            world.AudioEngine.soundBank.PlayCue("menuclick1");
                        }
                    }
                    if (kb.IsKeyDown(Keys.Up) & !lastkb.IsKeyDown(Keys.Up) | pad.ThumbSticks.Left.Y >= 0.8f & lastpad.ThumbSticks.Left.Y < 0.8f | pad.DPad.Up == ButtonState.Pressed)
                    {
                        if (lastpad.DPad.Up == ButtonState.Released)
                        {
                            // Moving up mirrors moving down: with the editor locked, the step from
                            // item 3 jumps back to 1.
                            if (menulevel == 0 && menu_select == 3 && world.unlockleveleditor == false)
                                menu_select = 1;
                            else
                                menu_select--;
                            world.AudioEngine.soundBank.PlayCue("menuclick1");
                        }
                    }
                    // Holding D-pad up, Y, X and both stick clicks together unlocks the editor. It
                    // also raises each gameplay object limit to the matching editor maximum.
                    if (menulevel == 0)
                    {
                        if (pad.DPad.Up == ButtonState.Pressed)
                        {
                            if (pad.Buttons.Y == ButtonState.Pressed)
                            {
                                if (pad.Buttons.X == ButtonState.Pressed)
                                {
                                    if (pad.Buttons.LeftStick == ButtonState.Pressed)
                                    {
                                        if (pad.Buttons.RightStick == ButtonState.Pressed)
                                        {
                                            world.unlockleveleditor = true;
                                            world.gamemaxplatforms = world.maxplatforms;
                                            world.gamemaxobjs = world.maxobjs;
                                            world.gamemaxgravfields = world.maxgravfields;
                                            world.gamemaxbackdrops = world.maxbackdrops;
                                            world.gamemaxregions = world.maxregions;
                                            world.gamemaxturrents = world.maxturrents;
                                            world.gamemaxnpcs = world.maxnpcs;
                                            world.gamemaxtel = world.maxtels;
                                            world.gamemaxswitchs = world.maxswitchs;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Enter or A selects the highlighted entry. At the top level the same
                    // five-button chord sets the unlock flag again, but here it does not change
                    // the limits.
                    if (kb.IsKeyDown(Keys.Enter) & !lastkb.IsKeyDown(Keys.Enter) | pad.Buttons.A == ButtonState.Pressed & lastpad.Buttons.A != ButtonState.Pressed)
                    {
                        world.AudioEngine.soundBank.PlayCue("mencsel1");
                        if (menulevel == 0)
                        {
                            if (pad.DPad.Up == ButtonState.Pressed)
                            {
                                if (pad.Buttons.Y == ButtonState.Pressed)
                                {
                                    if (pad.Buttons.X == ButtonState.Pressed)
                                    {
                                        if (pad.Buttons.LeftStick == ButtonState.Pressed)
                                        {
                                            if (pad.Buttons.RightStick == ButtonState.Pressed)
                                            {
                                                world.unlockleveleditor = true;
                                            }
                                        }
                                    }
                                }
                            }
                            // The tests below run in sequence, and options resets menu_select to 1
                            // only after the start-game test has already been passed. Each
                            // selection therefore runs at most one branch.
                            lastpad = pad;
                            if (menu_select == 1) // Start game
                            {
                                menu_select = 1;
                                menulevel++;
                                menukey = kb;
                                lastpad = pad;

                                world.yourlevels = false;
                                levelset = 0;
                                world.lvlselected = 0;
                            }
                            // Choosing the level editor leaves the menu, enters editing and
                            // switches the music. lastpad and lastkb are updated so the selecting
                            // press does nothing in the editor.
                            if (menu_select == 2)// level editor
                            {
                                gamemenu = false;
                                gamemode = false;
                                inlevelediter = true;
                                lastpad = pad;
                                lastkb = kb;
                                world.AudioEngine.setmode("LevelEditor", world.player1.musicon);
                            }
                            if (menu_select == 3)// options
                            {
                                menu_select = 1;
                                menulevel = 6;
                                lastkb = kb;
                                lastpad = pad;
                            }
                            // Choosing Exit first saves progress, but only if a storage device is
                            // connected, more than 2 MiB is free, and the game is not in trial
                            // mode. In trial mode the splash screen is shown instead of exiting.
                            if (menu_select == 4)// exit game
                            {
                                if (world.Maindevice != null && world.Maindevice.IsConnected && world.Maindevice.FreeSpace > 2097152 && !Guide.IsTrialMode)
                                {
                                    world.player1.save(ref world);
                                    world.MainSave.SaveGame(world.Maindevice, ref world);
                                }
                                if (Guide.IsTrialMode)
                                {
                                    ShowSplashScreen = true;
                                }
                                else
                                {
                                    this.Exit();
                                }
                                lastkb = kb;
                                lastpad = pad;
                                exitreqest = true;
                            }
                        }
                    }
                    // Menu entries wrap within 1 to 4, so going down from 4 returns to 1. This
                    // wrap is skipped when menulevel is 6 (options).
                    if (menulevel != 6)
                    {
                        if (menu_select > 4)
                        {
                            menu_select = 1;
                        }
                        if (menu_select < 1)
                        {
                            menu_select = 4;
                        }
                    }
                }
                else if (ingamemenu & gamemode)
                {
                    // Start or Enter resumes play, but only while the player is alive. The time
                    // spent paused, TotalGameTime minus changeintime, is added to leveltimestart.
                    // A pause from 30 s to 45 s therefore moves the start 15 s later.
                    if (world.player1.alive)
                    {
                        if (pad.Buttons.Start == ButtonState.Pressed | kb.IsKeyDown(Keys.Enter) & !lastkb.IsKeyDown(Keys.Enter))
                        {
                            if (lastpad.Buttons.Start == ButtonState.Released & world.player1.alive)
                            {
                                ingamemenu = false;
                                world.leveltimestart += time.TotalGameTime - changeintime;
                                lastpad = pad;
                            }
                        }
                    }


                    // X or the X key restarts from the checkpoint if one is set, or from the level
                    // start if none is.
                    if (pad.Buttons.X == ButtonState.Pressed | kb.IsKeyDown(Keys.X) & !lastkb.IsKeyDown(Keys.X))
                    {
                        if (lastpad.Buttons.X == ButtonState.Released)
                        {
                            ingamemenu = false;
                            world.player1.alive = true;
                            world.player1.vel = Vector2.Zero;
                            world.player1.canmove = true;
                            if (world.checkpoint != Vector2.Zero)
                            {
                                // The current map number and name are saved before LoadState and
                                // restored after it, so restoring a checkpoint does not change
                                // which map counts as current.
                                int menustatenum = world.currentmapnum;
                                string menustatemap = world.currentmap;
                                world.states.LoadState(ref world);
                                world.player1.pos.X = world.checkpoint.X;
                                world.player1.pos.Y = world.checkpoint.Y;
                                world.currentmapnum = menustatenum;
                                world.currentmap = menustatemap;
                            }
                            else
                            {
                                // With no checkpoint, an editor test run reloads dump.xml.
                                // Otherwise the level file is reloaded, stamina is refilled and
                                // the timer restarts.
                                if (inlevelediter)
                                {
                                    Datuma d = new Datuma(ref world, 0);
                                    LevelData l = new LevelData(ref d);
                                    l.Load("dump.xml", ref world, true, world.Maindevice);
                                }
                                else
                                {
                                    Datuma d = new Datuma(ref world, 0);
                                    LevelData l = new LevelData(ref d);
                                    l.Load(world.currentmap, ref world, false, world.Maindevice);
                                    world.player1.staminer.amount = world.player1.staminer.maxamout;
                                    world.leveltimestart = time.TotalRealTime;
                                }
                                // The player is placed at start_loc, raised by the sprite height
                                // and then lowered by 41. For example, a start Y of 500 with a
                                // height of 64 gives 477.
                                world.player1.pos.X = world.start_loc.X;
                                world.player1.pos.Y = world.start_loc.Y - world.player1.spriterect.Height + 41f;
                            }
                        }
                    }
                    // Y or the Y key restarts the level fully. It refills stamina, clears the
                    // checkpoint, reloads the level, places the player at start_loc as above and
                    // resets the level timer.
                    if (pad.Buttons.Y == ButtonState.Pressed | kb.IsKeyDown(Keys.Y) & !lastkb.IsKeyDown(Keys.Y))
                    {
                        if (lastpad.Buttons.Y == ButtonState.Released)
                        {
                            ingamemenu = false;
                            world.player1.staminer.amount = world.player1.staminer.maxamout;
                            world.player1.canmove = true;
                            world.player1.alive = true;
                            world.checkpoint = Vector2.Zero;
                            world.player1.vel = Vector2.Zero;
                            if (inlevelediter)
                            {
                                Datuma d = new Datuma(ref world, 0);
                                LevelData l = new LevelData(ref d);
                                l.Load("dump.xml", ref world, true, world.Maindevice);
                            }
                            else
                            {
                                Datuma d = new Datuma(ref world, 0);
                                LevelData l = new LevelData(ref d);
                                l.Load(world.currentmap, ref world, false, world.Maindevice);
                            }
                            world.player1.pos.X = world.start_loc.X;
                            world.player1.pos.Y = world.start_loc.Y - world.player1.spriterect.Height + 41f;
                            world.leveltimestart = time.TotalRealTime;
                        }
                    }
                    // B or the B key quits the level. From an editor test it reloads dump.xml and
                    // returns to the editor with editor music. Otherwise it loads the blank level
                    // and returns to the main menu with menu music.
                    if (pad.Buttons.B == ButtonState.Pressed | kb.IsKeyDown(Keys.B) & !lastkb.IsKeyDown(Keys.B))
                    {
                        if (lastpad.Buttons.B == ButtonState.Released)
                        {
                            if (inlevelediter)
                            {
                                lastpad = pad;
                                Datuma d = new Datuma(ref world, 0);
                                LevelData l = new LevelData(ref d);
                                l.Load("dump.xml", ref world, true, world.Maindevice);
                                ingamemenu = false;
                                gamemode = false;
                                world.player1.canmove = true;
                                world.AudioEngine.setmode("LevelEditor", world.player1.musicon);
                            }
                            else
                            {
                                lastpad = pad;
                                Datuma d = new Datuma(ref world, 0);
                                LevelData l = new LevelData(ref d);
                                l.Load("Content\\levels\\puzels\\newlevel.xml", ref world, false, world.Maindevice);
                                gamemenu = true;
                                ingamemenu = false;
                                gamemode = false;
                                world.player1.canmove = true;
                                menukey = kb;
                                world.checkpoint = Vector2.Zero;
                                world.AudioEngine.setmode("Menu", world.player1.musicon);
                            }
                        }
                    }
                    lastpad = pad;
                }
            }
            else
            {
                // With a text box open, Enter (on every frame held) or an A press hides the first
                // region the player's rectangle overlaps and then closes the box. Entering test
                // play makes such regions visible again.
                if (kb.IsKeyDown(Keys.Enter) | pad.Buttons.A == ButtonState.Pressed & lastpad.Buttons.A != ButtonState.Pressed)
                {
                    for (int i = 0; i < world.numofregions; i++)
                    {
                        if (world.regions[i].rect.Intersects(new Rectangle((int)world.player1.pos.X, (int)world.player1.pos.Y, world.player1.spriterect.Width, world.player1.spriterect.Height)))
                        {
                            world.regions[i].show = false;
                            break;
                        }
                    }
                    textbox = false;
                }
            }
        }
    }
}
