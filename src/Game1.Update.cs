/*
 * Runs the per-frame logic for the game class: profile sign-in and storage-device selection, the
 * level editor (edge panning, toolbar tool picking, placing items with the mouse), and stepping
 * the player and level entities during play. Update drives the frame: it tracks trial state and
 * sign-in, polls the pad, routes input, pans the editor view, then calls additems and
 * change_object for editor clicks, and finally advances the world while no in-game menu is open.
 * Each level item kind lives in a fixed-size array in world with a count and a maximum; placement
 * writes at the count, and del_object removes by swapping in the last item, by shifting later
 * items down, or, for gravity fields, by marking the slot with a sentinel that additems reuses.
 * tmpicon holds the chosen tool id and variant count, and numselect holds the variant index that
 * both tool selection and placement read.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace gravity_game
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Places one item of the current tool kind at the mouse. The screen position becomes a
        /// world position by subtracting world.offset. An item is added only while its kind's count
        /// is below that kind's maximum; when the array is full the click does nothing.
        /// </summary>
        public void additems()
        {
            // Pressed now and released last frame, so holding the button down places a single item
            // rather than one per frame.
            if (mouse.LeftButton == ButtonState.Pressed && lastmouse.LeftButton == ButtonState.Released)
            {
                // Each branch repeats the toolbar test, so a click above the line at 108 *
                // scale2.Y + leoffset.Y matches no branch and places nothing. For example, with
                // scale2.Y 1 and leoffset.Y 0, a click at Y 100 places nothing and a click at Y
                // 120 places an item.
                if (tmpicon.id == 1 && mouse.Y > (108f * scale2.Y + leoffset.Y))
                {
                    if (world.numberofplatforms < world.gamemaxplatforms)
                    {
                        // numselect picks the platform texture and variant; Update has already
                        // clamped it below tmpicon.numof before this call.
                        world.platforms[world.numberofplatforms] = new gameplatform(world.platformtextures[numselect], numselect);
                        // Stored in world coordinates: mouse (500, 300) with offset (390, 220)
                        // gives (110, 80), so the item stays put when the view pans.
                        world.platforms[world.numberofplatforms].pos = new Vector2(mouse.X, mouse.Y) - world.offset;
                        world.numberofplatforms++;
                    }
                }
                else
                    if (tmpicon.id == 2 && mouse.Y > (108f * scale2.Y + leoffset.Y))
                    {
                        if (world.numberofobs < world.gamemaxobjs)
                        {
                            // The object receives its array index as its id; del_object renumbers
                            // ids after a removal so that id keeps matching the index.
                            world.objs[world.numberofobs] = new gameobject(world.objtextures[numselect], world.numberofobs, (byte)numselect);
                            world.objs[world.numberofobs].pos = new Vector2(mouse.X, mouse.Y) - world.offset;
                            world.numberofobs++;
                        }
                    }
                    else
                        if (tmpicon.id == 3 && mouse.Y > (108f * scale2.Y + leoffset.Y))
                        {
                            // There is a single start location, so each click overwrites it
                            // instead of appending.
                            startloc = this.Content.Load<Texture2D>("imgs\\objs\\startloc");
                            world.start_loc = (new Vector2(mouse.X, mouse.Y) - world.offset);
                        }
                        else
                            if (tmpicon.id == 5 && mouse.Y > (108f * scale2.Y + leoffset.Y))
                            {
                                // A gravity-field slot whose grav.X holds the sentinel was cleared
                                // by del_object; such a slot is reused first, and the array grows
                                // only if none is found.
                                bool used = false;
                                for (int i = 0; i < world.numberofgravfields; i++)
                                {
                                    if (world.gravfields[i].grav.X == -0.9876543f)
                                    {
                                        used = true;
                                        // New fields are 50 by 50 with zero gravity; the int casts
                                        // drop any fractional part of the offset.
                                        world.gravfields[i] = new gravityfield(new Rectangle(mouse.X - (int)world.offset.X, mouse.Y - (int)world.offset.Y, 50, 50), new Vector2(0, 0));
                                        break;
                                    }
                                }
                                // The count grows only on an append, so cleared sentinel slots
                                // stay inside the counted range.
                                if (!used && world.numberofgravfields < world.gamemaxgravfields)
                                {
                                    world.gravfields[world.numberofgravfields] = new gravityfield(new Rectangle(mouse.X - (int)world.offset.X, mouse.Y - (int)world.offset.Y, 50, 50), new Vector2(0, 0));
                                    world.numberofgravfields++;
                                }
                            }
                            else
                                if (tmpicon.id == 6 && mouse.Y > (108f * scale2.Y + leoffset.Y))
                                {
                                    if (world.numofbackdrops < world.gamemaxbackdrops)
                                    {
                                        // The backdrop's variant index is passed as an int
                                        // together with the texture for that index.
                                        world.backdrops[world.numofbackdrops] = new backdropsobj(world.backdropstexture[numselect], new Vector2(mouse.X - (int)world.offset.X, mouse.Y - (int)world.offset.Y), (int)numselect);
                                        world.numofbackdrops++;
                                    }
                                }
                                else
                                    if (tmpicon.id == 7 && mouse.Y > (108f * scale2.Y + leoffset.Y))
                                    {
                                        if (world.numtels < world.gamemaxtel)
                                        {
                                            // Teleporters use one texture and no variant index.
                                            world.tels[world.numtels] = new teliporters(Content.Load<Texture2D>("imgs\\icons\\tel"), new Vector2(mouse.X - world.offset.X, mouse.Y - world.offset.Y));

                                            world.numtels++;
                                        }
                                    }
                                    else
                                        if (tmpicon.id == 8 && mouse.Y > (108f * scale2.Y + leoffset.Y))
                                        {
                                            if (world.numofregions < world.gamemaxregions)
                                            {
                                                // Regions start as 100 by 100 rectangles, and the
                                                // region's array index is passed as its id.
                                                world.regions[world.numofregions] = new region(new Rectangle(mouse.X - (int)world.offset.X, mouse.Y - (int)world.offset.Y, 100, 100), world.numofregions, 0);

                                                world.numofregions++;
                                            }
                                        }
                                        else
                                            if (tmpicon.id == 9 && mouse.Y > (108f * scale2.Y + leoffset.Y))
                                            {
                                                if (world.numofswitchs < world.gamemaxswitchs)
                                                {
                                                    // The switch texture comes from row numselect,
                                                    // column 0, of the two-dimensional texture array.
                                                    world.switchs[world.numofswitchs] = new switchobj(world.switchtexturs[numselect, 0], new Vector2(mouse.X - world.offset.X, mouse.Y - world.offset.Y), numselect);

                                                    world.numofswitchs++;
                                                }
                                            }
                                            else
                                                if (tmpicon.id == 10 && mouse.Y > (108f * scale2.Y + leoffset.Y))
                                                {
                                                    if (world.numofturrets < world.gamemaxturrents)
                                                    {
                                                        // The turret is built with the world passed by
                                                        // reference.
                                                        world.turrets[world.numofturrets] = new autoturretobject(ref world, new Vector2(mouse.X - world.offset.X, mouse.Y - world.offset.Y));
                                                        world.numofturrets++;
                                                    }
                                                }
                                                else
                                                    if (tmpicon.id == 11 && mouse.Y > (108f * scale2.Y + leoffset.Y))
                                                    {
                                                        if (world.numofnpcs < world.gamemaxnpcs)
                                                        {
                                                            // NPCs always use the first mob texture and variant
                                                            // 0, whatever numselect holds.
                                                            world.npcs[world.numofnpcs] = new npc(world.mobtexturs[0], 0, new Vector2(mouse.X - world.offset.X, mouse.Y - world.offset.Y), "Mark");
                                                            world.numofnpcs++;
                                                        }
                                                    }
            }
        }

        /// <summary>
        /// Completion callback for the selector opened by getdevice: the chosen device becomes both
        /// the main device and the level device.
        /// </summary>
        private void findstoragedevice(IAsyncResult result)
        {

            StorageDevice device = Microsoft.Xna.Framework.GamerServices.Guide.EndShowStorageDeviceSelector(result);
            world.Maindevice = device;
            world.LevelDevice = world.Maindevice;
        }

        /// <summary>
        /// Completion callback for the selector opened by getdevices: it replaces only the level
        /// device, and the main device is left as it is.
        /// </summary>
        private void findstoragedevice2(IAsyncResult result)
        {

            StorageDevice device = Microsoft.Xna.Framework.GamerServices.Guide.EndShowStorageDeviceSelector(result);

            world.LevelDevice = device;
        }

        /// <summary>
        /// Opens the selector only when there is no main device, the guide is hidden and no request
        /// is pending. selectingdevice stops the selector from being reopened every frame while the
        /// asynchronous call runs, and devicetime marks the start of the one-second timeout that
        /// Update checks.
        /// </summary>
        public void getdevice(GameTime time)
        {
            if (world.Maindevice == null && !Guide.IsVisible && !selectingdevice)
            {
                selectingdevice = true;
                devicetime = time.TotalGameTime;
                Guide.BeginShowStorageDeviceSelector(new AsyncCallback(findstoragedevice), "getdevice");
            }
        }

        /// <summary>
        /// Checks only that the guide is hidden; the device picked is then stored as the level
        /// device by findstoragedevice2.
        /// </summary>
        public void getdevices(GameTime time)
        {
            if (!Guide.IsVisible)
            {
                Guide.BeginShowStorageDeviceSelector(new AsyncCallback(findstoragedevice2), "getdevice");
            }
        }

        /// <summary>
        /// Maps a PlayerIndex to 1 through 4, and any value other than One, Two or Three gives 4.
        /// Update passes the result to Guide.ShowSignIn as the number of sign-in panes, so
        /// PlayerIndex.Two asks for two panes.
        /// </summary>
        public int indextoint(PlayerIndex index)
        {
            if (index == PlayerIndex.One) return 1;
            if (index == PlayerIndex.Two) return 2;
            if (index == PlayerIndex.Three) return 3;
            else
                return 4;
        }

        /// <summary>
        /// Order matters within a frame: trial and sign-in state are settled first, then input,
        /// zoom, the editor and game stepping, and finally audio, vibration and base.Update.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // wasindemo latches true while the game runs in trial mode.
            if (Guide.IsTrialMode)
            {
                wasindemo = true;
            }
            // The first frame after trial mode ends, the flags differ, so the world is reset once
            // and the latch is cleared; on later frames both are false and nothing happens.
            if (wasindemo != Guide.IsTrialMode)
            {
                world.reset();
                wasindemo = false;
            }
            if (GetPlayerSignIn)
            {

                // Sign-in handling waits until 500 ms of game time have passed.
                if (gameTime.TotalGameTime.TotalMilliseconds > 500)
                {
                    // With no profile signed in, the sign-in guide opens with the pane count for
                    // world.newindex.
                    if (Gamer.SignedInGamers.Count < 1)
                    {
                        if (!Guide.IsVisible)
                        {
                            Guide.ShowSignIn(indextoint(world.newindex), false);
                        }
                    }
                    else
                    if (Gamer.SignedInGamers[world.newindex] != null)
                    {
                        // The gamertag becomes the player's name and marks the player as signed
                        // in.
                        world.player1.name = Gamer.SignedInGamers[world.newindex].Gamertag;
                        playersignedin = true;
                    }
                    // Because && binds tighter than ||, this reads as (no gamer at newindex and a
                    // name is held) or (a gamer is present and the held name differs from the
                    // tag). A present gamer's tag was just copied into the name, so this mostly
                    // fires when that profile has signed out.
                    if (Gamer.SignedInGamers[world.newindex] == null && world.player1.name != null || Gamer.SignedInGamers[world.newindex] != null && world.player1.name != Gamer.SignedInGamers[world.newindex].Gamertag)
                    {
                        playersignedin = false;
                        hasloaded = false;
                        // Clearing the main device makes the device selection run again for the
                        // next profile.
                        world.Maindevice = null;
                        if (world.player1.name != null)
                        {
                            // Only when a name is still held: the newlevel.xml puzzle level is
                            // loaded into the world with a null device, and the audio switches to
                            // menu mode.
                            Datuma dumpdata = new Datuma(ref world, 0);
                            LevelData leveldata = new LevelData(ref dumpdata);
                            leveldata.Load("Content\\levels\\puzels\\newlevel.xml", ref world, false, world.Maindevice);
                            world.AudioEngine.setmode("Menu", world.player1.musicon);
                        }

                        // Goes back to the top-level game menu with the level set and menu depth
                        // reset.
                        world.reset();
                        gamemenu = true;
                        gamemode = false;
                        menulevel = 0;
                        levelset = 0;
                    }
                    // Device handling runs only while the profile at newindex is present and the
                    // guide is hidden.
                    if (Gamer.SignedInGamers[world.newindex] != null && !Guide.IsVisible)
                    {
                        // After 600 ms with no main device, getdevice tries to open the selector;
                        // its own flags stop repeat prompts.
                        if (gameTime.TotalGameTime.TotalMilliseconds > 600 && world.Maindevice == null && !Guide.IsVisible)
                        {
                            getdevice(gameTime);
                        }
                        // When the device is unplugged it is forgotten, and the pending flag is
                        // cleared so getdevice can prompt again.
                        if (world.Maindevice != null && world.Maindevice.IsConnected == false)
                        {
                            selectingdevice = false;
                            world.Maindevice = null;
                        }
                        // hasloaded makes this load happen once for each connected device: the
                        // world is reset, the level device follows the main device, and outside
                        // trial mode the player data and saved game are loaded from it.
                        if (world.Maindevice != null && world.Maindevice.IsConnected == true && hasloaded == false)
                        {
                            hasloaded = true;
                            world.reset();
                            world.LevelDevice = world.Maindevice;
                            world.player1.name = Gamer.SignedInGamers[world.newindex].Gamertag;
                            if (!Guide.IsTrialMode)
                            {
                                world.player1.load(ref world);
                                world.MainSave.LoadGame(world.Maindevice, ref world);
                            }
                        }
                        // Timeout: if a selection started at 2000 ms and the guide is hidden, the
                        // pending flag clears once game time passes 3000 ms.
                        if (selectingdevice && !Guide.IsVisible)
                        {
                            if (devicetime.TotalMilliseconds + 1000 < gameTime.TotalGameTime.TotalMilliseconds)
                            {
                                selectingdevice = false;
                            }
                        }
                        // If the level device is unplugged while the main device is still
                        // connected, levels fall back to the main device, unless selectingdevice2
                        // is set.
                        if (world.Maindevice != null && world.LevelDevice != null && world.Maindevice.IsConnected == true && world.LevelDevice.IsConnected == false && !Guide.IsVisible && !selectingdevice2)
                        {
                            world.LevelDevice = world.Maindevice;
                        }
                        // A disconnected level device clears selectingdevice2.
                        if (world.LevelDevice != null && world.LevelDevice.IsConnected == false)
                        {
                            selectingdevice2 = false;
                        }
                    }
                }
            }
            // This is checked every frame, outside the GetPlayerSignIn block: with no gamer at
            // newindex and the guide hidden, the game goes back to the sign-in screen and drops
            // both devices.
            if (Gamer.SignedInGamers[world.newindex] == null && !Guide.IsVisible)
            {
                GetPlayerSignIn = false;
                signinscreen = true;
                world.Maindevice = null;
                world.LevelDevice = null;
            }
            // The pad is polled only while the guide is hidden.
            if (!Guide.IsVisible)
            {
                this.getpad();
            }

            // Keyboard and mouse input runs only with no overlay screen up and the profile signed
            // in; otherwise, during play, the in-game menu opens at level 1.
            if (!Guide.IsVisible && !creaditmode && !ShowSplashScreen && !showintro && !leveleditermenus && (Gamer.SignedInGamers[world.newindex] != null) && !signinscreen)
            {
                inputk(ref gameTime);
            }
            else
                if (gamemode)
                {
                    ingamemenu = true;
                    ingamemenulvl = 1;
                }

            // Zoom moves toward zoomed out or zoomed in each frame, depending on world.zoomout.
            if (world.zoomout)
            {
                Zoomout();
            }
            else
            {
                Zoomin();
            }
            // While textbox is set, editor and game stepping are skipped; audio and vibration
            // below still run.
            if (!textbox)
            {

                // A dead player during play opens the in-game menu at level 2.
                if (!world.player1.alive && gamemode && !ingamemenu)
                {
                    ingamemenu = true;
                    ingamemenulvl = 2;
                }
                #region Editor update functions on levels
                // Runs whenever leveleditermenus is false.
                if (!leveleditermenus)
                {
                    // Edge panning moves the view 15 px per frame. The left and right edges (a 10
                    // px zone) pan only below the toolbar line; the top zone is 2 px and the
                    // bottom zone 10 px. Raising offset.X shifts the world right, which shows more
                    // of its left side.
                    if (mouse.X <= 10 && mouse.Y > 108 * scale2.Y + leoffset.Y)
                    {
                        world.offset.X += 15;
                    }
                    if (mouse.X >= viewport.Width - 10 && mouse.Y > 108 * scale2.Y + leoffset.Y)
                    {
                        world.offset.X -= 15;
                    }
                    if (mouse.Y <= 2)
                    {
                        world.offset.Y += 15;
                    }
                    if (mouse.Y >= viewport.Height - 10)
                    {
                        world.offset.Y -= 15;
                    }

                    // A click in the toolbar band clears typeselected, so the current selection is
                    // dropped.
                    if (mouse.Y < (108 * scale2.Y + leoffset.Y) && mouse.LeftButton == ButtonState.Pressed && lastmouse.LeftButton == ButtonState.Released)
                    {
                        typeselected = 0;
                    }
                    if (mouse.LeftButton == ButtonState.Pressed && lastmouse.LeftButton == ButtonState.Released)
                    {
                        // Every fresh left click plays the click cue, wherever it lands.
                        world.AudioEngine.soundBank.PlayCue("menuclick2");
                    }

                    // Each toolbar button is hit-tested with a 1 by 1 rectangle at the mouse. A
                    // button sets the tool id and its variant count, but kinds whose maximum is 0
                    // in this level are ignored, so their tool can't be chosen.
                    for (int i = 0; i < numbutts; i++)
                    {
                        if (buttons[i].rect.Intersects(new Rectangle(mouse.X, mouse.Y, 1, 1)) && mouse.LeftButton == ButtonState.Pressed && lastmouse.LeftButton == ButtonState.Released)
                        {
                            if (buttons[i].id == 1 && world.gamemaxplatforms > 0)
                            {
                                tmpicon.numof = buttons[i].num;
                                tmpicon.id = buttons[i].id;
                                // Clamps numselect into 0 through numof - 1; for example, numof 4
                                // with numselect 6 gives 0.
                                if (numselect > tmpicon.numof - 1) numselect = 0;
                                if (numselect < 0) numselect = 0;
                                tmpicon.changeicon(world.platformtextures[numselect]);
                            }
                            else
                                if (buttons[i].id == 2 && world.gamemaxobjs > 0)
                                {
                                    tmpicon.numof = buttons[i].num;
                                    tmpicon.id = buttons[i].id;
                                    if (numselect > tmpicon.numof - 1) numselect = 0;
                                    if (numselect < 0) numselect = 0;
                                    tmpicon.changeicon(world.objtextures[numselect]);
                                }
                                else
                                    if (buttons[i].id == 3)
                                    {
                                        tmpicon.numof = buttons[i].num;
                                        tmpicon.id = buttons[i].id;
                                        tmpicon.changeicon(Content.Load<Texture2D>("imgs\\objs\\startloc"));
                                    }
                                    else
                                        if (buttons[i].id == 4)
                                        {
                                            // Tool 4 clears the tool: id 0 matches no branch in
                                            // additems, so clicks place nothing.
                                            tmpicon.id = 0;
                                            tmpicon.sprite = null;
                                        }
                                        else
                                            if (buttons[i].id == 5 && world.gamemaxgravfields > 0)
                                            {
                                                tmpicon.numof = buttons[i].num;
                                                tmpicon.id = buttons[i].id;
                                                // Gravity fields have one icon, gravtexture[0], and
                                                // no variants.
                                                tmpicon.changeicon(world.gravtexture[0]);
                                            }
                                            else
                                                if (buttons[i].id == 6 && world.gamemaxbackdrops > 0)
                                                {
                                                    tmpicon.numof = buttons[i].num;
                                                    tmpicon.id = buttons[i].id;
                                                    if (numselect > tmpicon.numof - 1) numselect = 0;
                                                    if (numselect < 0) numselect = 0;
                                                    tmpicon.changeicon(world.backdropstexture[numselect]);
                                                }
                                                else
                                                    if (buttons[i].id == 7 && world.gamemaxtel > 0)
                                                    {
                                                        tmpicon.numof = buttons[i].num;
                                                        tmpicon.id = buttons[i].id;
                                                        tmpicon.changeicon(Content.Load<Texture2D>("imgs\\icons\\tel"));
                                                    }
                                                    else
                                                        if (buttons[i].id == 8 && world.gamemaxregions > 0)
                                                        {
                                                            tmpicon.numof = buttons[i].num;
                                                            tmpicon.id = buttons[i].id;
                                                            // Same clamp written with >=: numselect equal to
                                                            // numof resets to 0.
                                                            if (numselect >= tmpicon.numof) numselect = 0;
                                                            tmpicon.changeicon(Content.Load<Texture2D>("imgs\\objs\\regoin"));
                                                        }
                                                        else
                                                            if (buttons[i].id == 9 && world.gamemaxswitchs > 0)
                                                            {
                                                                tmpicon.numof = buttons[i].num;
                                                                tmpicon.id = buttons[i].id;
                                                                // For switches, a numselect above 3 wraps to 0, and
                                                                // a negative one is set to numof.
                                                                if (numselect > 3) numselect = 0;
                                                                if (numselect < 0) numselect = tmpicon.numof;
                                                                tmpicon.changeicon(world.switchtexturs[numselect, 0]);
                                                            }
                                                            else
                                                                if (buttons[i].id == 10 && world.gamemaxturrents > 0)
                                                                {
                                                                    tmpicon.numof = buttons[i].num;
                                                                    tmpicon.id = buttons[i].id;
                                                                    // Here numselect resets only when it is strictly
                                                                    // above numof, so a value equal to numof survives
                                                                    // until the check after the loop.
                                                                    if (numselect > tmpicon.numof) numselect = 0;
                                                                    if (numselect < 0) numselect = tmpicon.numof;
                                                                    tmpicon.changeicon(world.misstexture[11]);
                                                                }
                                                                else
                                                                    if (buttons[i].id == 11 && world.gamemaxnpcs > 0)
                                                                    {
                                                                        tmpicon.numof = buttons[i].num;
                                                                        tmpicon.id = buttons[i].id;
                                                                        if (numselect > tmpicon.numof) numselect = 0;
                                                                        if (numselect < 0) numselect = tmpicon.numof;
                                                                        tmpicon.changeicon(world.mobtexturs[0]);
                                                                    }
                        }
                    }
                    // Runs every frame for every tool: numof 3 with numselect 3 gives 0, which
                    // keeps the texture lookups below in range.
                    if (numselect >= tmpicon.numof)
                        numselect = 0;
                    // The icon is refreshed each frame so that numselect changes made elsewhere
                    // show up; tools 5, 7, 8, 10 and 11 keep the icon they got when chosen.
                    if (tmpicon.id == 1)
                    {
                        tmpicon.changeicon(world.platformtextures[numselect]);
                    }
                    else
                        if (tmpicon.id == 2)
                        {
                            tmpicon.changeicon(world.objtextures[numselect]);
                        }
                        else
                            if (tmpicon.id == 3)
                            {
                                tmpicon.changeicon(Content.Load<Texture2D>("imgs\\objs\\startloc"));
                            }
                            else
                                if (tmpicon.id == 6)
                                {
                                    tmpicon.changeicon(world.backdropstexture[numselect]);
                                }
                                else
                                    if (tmpicon.id == 9)
                                    {
                                        tmpicon.changeicon(world.switchtexturs[numselect, 0]);
                                    }
                    // Placement runs before change_object, within the same frame and for the same
                    // click.
                    additems();
                    change_object();
                }
                #endregion

                if (gamemode)
                {
                    // The first frame of play puts the player at start_loc, raised by the sprite
                    // height minus 41. For example, a start Y of 500 with sprite height 64 gives
                    // 477. The editor offset is saved in dumpmouse and a fixed view offset of 390,
                    // 220 is set.
                    if (!firstload)
                    {
                        firstload = true;
                        firstload2 = false;
                        world.player1.pos.X = world.start_loc.X;
                        world.player1.pos.Y = world.start_loc.Y - world.player1.spriterect.Height + 41;
                        dumpmouse = world.offset;
                        world.offset.X = 390;
                        world.offset.Y = 220;
                        dumpoffset = world.offset.Y;
                    }
                    if (!ingamemenu)
                    {

                        // The player is stepped first, then objects, switches, turrets and NPCs,
                        // all sharing the world by reference. Smoke then moves by the player's
                        // velocity times the world scale, and changeintime records the last frame
                        // that was stepped.
                        world.player1.update(ref world, viewport, gameTime, scale2);
                        for (int i = 0; i < world.numberofobs; i++)
                        {
                            world.objs[i].update(ref world, gameTime);
                        }
                        for (int i = 0; i < world.numofswitchs; i++)
                        {
                            world.switchs[i].update(ref world, gameTime);
                        }
                        for (int i = 0; i < world.numofturrets; i++)
                        {
                            world.turrets[i].update(ref world, gameTime);
                        }
                        for (int i = 0; i < world.numofnpcs; i++)
                        {
                            world.npcs[i].update(ref world, ref gameTime);
                        }
                        world.smoke.move(world.player1.vel * world.scale);
                        changeintime = gameTime.TotalGameTime;
                    }
                }
                else
                {
                    // Leaving play clears firstload so the next entry places the player again;
                    // firstload2 makes the editor offset restore happen only once per exit.
                    firstload = false;
                    if (!firstload2)
                    {
                        world.offset = dumpmouse;
                    }

                    firstload2 = true;
                }

            }
            // Audio and vibration update every frame in every mode, and base.Update runs last.
            world.AudioEngine.Run(world.player1.musicon);
            world.AudioEngine.engine.Update();
            world.UpdateVibration(gameTime);

            base.Update(gameTime);
        }
        /// <summary>
        /// Removes the item at lastselected of the kind in typeselected, then clears the selection.
        /// These type codes differ from the tool ids: 1 is objects and 2 is platforms here.
        /// lastselected must index a live item of that kind.
        /// </summary>
        public void del_object()
        {
            if (typeselected == 1)
            {
                // Swap-remove: the last object fills the gap, so order changes. With 5 objects,
                // removing index 1 moves object 4 into slot 1, the count becomes 4, and the loop
                // renumbers the ids 0 to 3.
                world.objs[lastselected] = world.objs[world.numberofobs - 1];
                world.objs[world.numberofobs - 1].id = -1;
                world.numberofobs--;
                for (int i = 0; i < world.numberofobs; i++)
                {
                    world.objs[i].id = i;
                }
            }
            if (typeselected == 2)
            {
                // Shifting down keeps order. Removing index 1 of 4 moves slots 2 and 3 to 1 and 2,
                // and the count becomes 3.
                for (int i = lastselected; i < world.numberofplatforms - 1; i++)
                {
                    world.platforms[i] = world.platforms[i + 1];
                }
                world.numberofplatforms--;
            }
            if (typeselected == 3)
            {
                // Gravity fields are not compacted: the rectangle moves off the map with zero
                // size, and the grav.X sentinel marks the slot for reuse by additems; the count is
                // unchanged, so the indices of other fields stay stable.
                world.gravfields[lastselected].rect = new Rectangle(-9999, -9999, 0, 0);
                world.gravfields[lastselected].grav.X = -0.9876543f;
            }
            if (typeselected == 4)
            {
                for (int i = lastselected; i < world.numofbackdrops - 1; i++)
                {
                    world.backdrops[i] = world.backdrops[i + 1];
                }
                world.numofbackdrops--;
            }
            if (typeselected == 7)
            {
                for (int i = lastselected; i < world.numtels - 1; i++)
                {
                    world.tels[i] = world.tels[i + 1];
                }
                world.numtels--;
            }
            if (typeselected == 8)
            {
                for (int i = lastselected; i < world.numofregions - 1; i++)
                {
                    world.regions[i] = world.regions[i + 1];
                }
                world.numofregions--;
            }
            if (typeselected == 9)
            {
                // Switches, turrets and NPCs use swap-remove without renumbering anything.
                world.switchs[lastselected] = world.switchs[world.numofswitchs - 1];
                world.numofswitchs--;
            }
            if (typeselected == 10)
            {
                world.turrets[lastselected] = world.turrets[world.numofturrets - 1];
                world.numofturrets--;
            }
            if (typeselected == 11)
            {
                world.npcs[lastselected] = world.npcs[world.numofnpcs - 1];
                world.numofnpcs--;
            }
            // Resets the selection so that nothing is highlighted or removed twice.
            lastselected = -1;
            selected = -1;
            typeselected = 0;
        }
    }
}
