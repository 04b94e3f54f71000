/*
 * Moves the player between teleporter pads, or ends the current run when a pad is an exit. Each
 * pad holds its position and sprite, a target index into world.tels set by set_tel_to, and an
 * optional map name set by movemap. teliport branches on that target. With -1 it ends the run: in
 * "Level Select" it records the run time, unlocks levels, saves outside trial mode and loads the
 * menu level; otherwise it loads dump.xml. With a real target it either stays on the current map
 * and sets a checkpoint, or loads the named map and puts the player on the target pad.
 */
namespace gravity_game
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;

    public class teliporters
    {
        public Vector2 pos;
        public Texture2D sprite;
        /// <summary>
        /// Index into world.tels of the destination pad; -1 marks this pad as a level exit instead
        /// of a link.
        /// </summary>
        public int tel_to;
        /// <summary>
        /// Null keeps the destination on the current map; otherwise this file is loaded first,
        /// prefixed with world.leveldir when that is set.
        /// </summary>
        public string mapname;
        public short num;


        public teliporters(Texture2D loadtexture, Vector2 inpos)
        {
            sprite = loadtexture;
            pos = inpos;
        }

        public void movemap(string mapnames)
        {
            mapname = mapnames;
        }

        public void set_tel_to(int inloc)
        {
            tel_to = inloc;
        }

        /// <summary>
        /// All run times below are time.TotalRealTime - world.leveltimestart. The gamemenu flag is
        /// set true only when an exit is taken in Level Select, and gamemode is cleared only when
        /// an exit is taken in any other game.
        /// </summary>
        public void teliport(ref mobobj p1, ref worldobject world, ref GameTime time, ref bool gamemenu, ref bool gamemode)
        {
            if (tel_to == -1)
            {
                if (world.currentgame == "Level Select")
                {
                    gamemenu = true;
                    world.lvlselected++;

                    // A personal best of TimeSpan.Zero means "no time yet", so the first finish
                    // always records. The slot is lastlevelselect + yourlevelsoffset; for example
                    // 4 + 0 gives slot 4.
                    if (world.player1.pb[world.lastlevelselect + world.yourlevelsoffset] == TimeSpan.Zero | world.player1.pb[world.lastlevelselect + world.yourlevelsoffset] > time.TotalRealTime - world.leveltimestart)
                    {
                        world.player1.pb[world.lastlevelselect + world.yourlevelsoffset] = time.TotalRealTime - world.leveltimestart;
                    }

                    world.player1.lasttime[world.lastlevelselect + world.yourlevelsoffset] = time.TotalRealTime - world.leveltimestart;
                
                    // The three ranks are kept fastest first, with zero as an empty rank, and a
                    // new time goes into the first rank it beats. For example, with ranks [30s,
                    // 45s, empty] and a run of 40s, rank 0 is not beaten; rank 1 is, so 45s moves
                    // to rank 2 and 40s takes rank 1, giving [30s, 40s, 45s]. Names move in step
                    // with their times.
                    if (world.BestTimes[world.lastlevelselect + world.yourlevelsoffset,0] > time.TotalRealTime - world.leveltimestart | world.BestTimes[world.lastlevelselect + world.yourlevelsoffset,0] == TimeSpan.Zero)
                    {
                        world.BestTimes[world.lastlevelselect + world.yourlevelsoffset,2] = world.BestTimes[world.lastlevelselect + world.yourlevelsoffset,1]; 
                        world.BestTimes[world.lastlevelselect + world.yourlevelsoffset,1] = world.BestTimes[world.lastlevelselect + world.yourlevelsoffset,0];
                        world.BestTimes[world.lastlevelselect + world.yourlevelsoffset,0] = time.TotalRealTime - world.leveltimestart;

                        world.BestTimesName[world.lastlevelselect + world.yourlevelsoffset, 2] = world.BestTimesName[world.lastlevelselect + world.yourlevelsoffset, 1];
                        world.BestTimesName[world.lastlevelselect + world.yourlevelsoffset, 1] = world.BestTimesName[world.lastlevelselect + world.yourlevelsoffset, 0];
                        world.BestTimesName[world.lastlevelselect + world.yourlevelsoffset, 0] = world.player1.name;

                    }
                    else if (world.BestTimes[world.lastlevelselect + world.yourlevelsoffset,1] > time.TotalRealTime - world.leveltimestart | world.BestTimes[world.lastlevelselect + world.yourlevelsoffset,1] == TimeSpan.Zero)
                    {
                        world.BestTimes[world.lastlevelselect + world.yourlevelsoffset,2] = world.BestTimes[world.lastlevelselect + world.yourlevelsoffset,1];
                        world.BestTimes[world.lastlevelselect + world.yourlevelsoffset,1] = time.TotalRealTime - world.leveltimestart;

                        world.BestTimesName[world.lastlevelselect + world.yourlevelsoffset, 2] = world.BestTimesName[world.lastlevelselect + world.yourlevelsoffset, 1];
                        world.BestTimesName[world.lastlevelselect + world.yourlevelsoffset, 1] = world.player1.name;

                    }
                    else if (world.BestTimes[world.lastlevelselect + world.yourlevelsoffset,2] > time.TotalRealTime - world.leveltimestart | world.BestTimes[world.lastlevelselect + world.yourlevelsoffset,2] == TimeSpan.Zero)
                    {
                        world.BestTimes[world.lastlevelselect + world.yourlevelsoffset,2] = time.TotalRealTime - world.leveltimestart;

                        world.BestTimesName[world.lastlevelselect + world.yourlevelsoffset, 2] = world.player1.name;

                    }

                    // The unlock counter only rises. For example, finishing level 5 with
                    // LvlCompleat at 6 sets it to 8, while a counter already at 9 stays at 9.
                    if (world.player1.LvlCompleat <= (world.lastlevelselect + 2))
                    {
                        world.player1.LvlCompleat = world.lastlevelselect + 3;
                    }

                    // Unlike the time tables, this index does not add yourlevelsoffset.
                    world.CompleatedLevels[world.lastlevelselect] = true;
                    
                    // In trial mode nothing is written to storage, so progress lasts only for the
                    // session.
                    if (!Guide.IsTrialMode)
                    {
                        world.player1.save(ref world);
                        world.MainSave.SaveGame(world.Maindevice, ref world);
                    }

                    // Loads the menu level and switches the music back to Menu. setmode ignores
                    // the request when musicon is false.
                    Datuma scam = new Datuma(ref world,0);
                    LevelData newlevel = new LevelData(ref scam);
                    newlevel.Load(@"Content\levels\puzels\newlevel.xml", ref world, false, world.Maindevice);
                    world.AudioEngine.setmode("Menu", world.player1.musicon);
                    
                }
                else
                {
                    Datuma scam = new Datuma(ref world,0);
                    LevelData newlevel = new LevelData(ref scam);
                    // Any game other than Level Select reloads dump.xml with the third argument
                    // true and drops out of game mode.
                    newlevel.Load(@"dump.xml", ref world, true, world.Maindevice);
                    gamemode = false;
                }

                    // Restarts the run clock on both exit paths, so the next run times from here.
                    world.leveltimestart = time.TotalRealTime;

            }
            else
            {
                // A target at exactly this pad's position does nothing, so a pad linked to itself
                // is inert.
                if (pos != world.tels[tel_to].pos)
                {
                    // On the same map, p1.pos is not touched here. Only the destination standing
                    // point (pad top minus the player's height) is stored in oldplayerloc, along
                    // with the zoom flags, the checkpoint and a saved state. The early return
                    // skips the map load below.
                    if (mapname == null)
                    {
                        world.oldplayerloc.X = world.tels[tel_to].pos.X;
                        world.oldplayerloc.Y = world.tels[tel_to].pos.Y - p1.spriterect.Height;

                        world.zoomout = true;

                        //set the checkpoint
                        world.checkpoint = world.tels[tel_to].pos;
                        // The checkpoint height offset comes from player1's texture height, while
                        // oldplayerloc above uses p1.spriterect.Height.
                        world.checkpoint.Y -= world.player1.sprite.Height;

                        world.dozoom = true;
                        world.states.SaveState(ref world);

                        return;  
                    }
                    else
                    {
                        // Leaving a map through a linked pad in Level Select records the time
                        // under currentmapnum with no offset, using the same three-rank insertion
                        // as the exit. It does not update the personal best, CompleatedLevels or
                        // the save.
                        if (world.currentgame == "Level Select")
                        {
                            if (world.player1.LvlCompleat <= (world.currentmapnum + 2))
                            {
                                world.player1.LvlCompleat = world.currentmapnum + 3;
                            }

                            if (world.BestTimes[world.currentmapnum,0] > time.TotalRealTime - world.leveltimestart | world.BestTimes[world.currentmapnum,0] == TimeSpan.Zero)
                            {
                                world.BestTimes[world.currentmapnum,2] = world.BestTimes[world.currentmapnum,1];
                                world.BestTimes[world.currentmapnum,1] = world.BestTimes[world.currentmapnum,0];
                                world.BestTimes[world.currentmapnum,0] = time.TotalRealTime - world.leveltimestart;

                                world.BestTimesName[world.currentmapnum, 2] = world.BestTimesName[world.currentmapnum, 1];
                                world.BestTimesName[world.currentmapnum, 1] = world.BestTimesName[world.currentmapnum, 0];
                                world.BestTimesName[world.currentmapnum, 0] = world.player1.name;

                            }
                            else if (world.BestTimes[world.currentmapnum,1] > time.TotalRealTime - world.leveltimestart | world.BestTimes[world.currentmapnum,1] == TimeSpan.Zero)
                            {
                                world.BestTimes[world.currentmapnum,2] = world.BestTimes[world.currentmapnum,1];
                                world.BestTimes[world.currentmapnum,1] = time.TotalRealTime - world.leveltimestart;

                                world.BestTimesName[world.currentmapnum, 2] = world.BestTimesName[world.currentmapnum, 1];
                                world.BestTimesName[world.currentmapnum, 1] = world.player1.name;

                            }
                            else if (world.BestTimes[world.currentmapnum,2] > time.TotalRealTime - world.leveltimestart | world.BestTimes[world.currentmapnum,2] == TimeSpan.Zero)
                            {
                                world.BestTimes[world.currentmapnum,2] = time.TotalRealTime - world.leveltimestart;
                                
                                world.BestTimesName[world.currentmapnum, 2] = world.player1.name;

                            }

                            // The run clock restarts here only in Level Select. Other games keep
                            // timing across map changes.
                            world.leveltimestart = time.TotalRealTime;
                        }

                    }

                    Datuma scam = new Datuma(ref world, 0);
                    LevelData newlevel = new LevelData(ref scam);
                    // For example, leveldir "levels" and mapname "a.xml" load "levels\a.xml".
                    if (world.leveldir == null)
                    {
                        newlevel.Load(mapname, ref world, false, world.Maindevice); 
                    }
                    else
                    {
                        newlevel.Load(world.leveldir + "\\" + mapname, ref world, false, world.Maindevice); 
                    }
                    // Every region from index 0 up to numofregions is made visible again after the
                    // load.
                    for (int x = 0; x < world.numofregions; x++)
                    {
                        world.regions[x].show = true;
                    }
                    // world.tels is read after Load, so tel_to selects whatever pad the newly
                    // loaded map left at that index. The player is placed standing on top of it.
                    p1.pos.X = world.tels[tel_to].pos.X;
                    p1.pos.Y = world.tels[tel_to].pos.Y - p1.spriterect.Height;
                }
            }
        }
    }
}
