/*
 * Saves player progress and a shared best-time table as XML in XNA storage containers, and
 * simulates and draws NPCs that move under gravity. SaveGameData and maingamesave each build a
 * snapshot of a worldobject in their constructor and write it with XmlSerializer. On load they
 * copy the fields back into the same worldobject, and if no file exists they write one from the
 * current state. gameplatform and gravityfield hold data that npc reads each frame. npc.update
 * sums world gravity and any active fields it overlaps, picks a main gravity direction, changes
 * velocity and calls col_detect, which runs getcol against nearby platforms, objects and the
 * player before the position moves. The methods take the worldobject by ref and write into it: a
 * load copies saved values in, and npc collisions can push objects, kill the player or play
 * sounds.
 */
using System;
using System.IO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using System.Xml.Serialization;

namespace gravity_game
{
    /// <summary>
    /// Save record for one player, written as XML from its public fields, so the world's data is
    /// flattened into one-dimensional arrays and plain numbers before it is written.
    /// </summary>
    [Serializable]
    public struct SaveGameData
    {
        /// <summary>
        /// Copied from and back to world.player1.LvlCompleat.
        /// </summary>
        public int LvlCompleat;
        /// <summary>
        /// Copied from world.version. On load, zero means nothing is applied, and values above 2.3
        /// also restore the secrets, the abilities and the force-gravity area.
        /// </summary>
        public float version;
        /// <summary>
        /// Per-level completion flags taken directly from world.CompleatedLevels.
        /// </summary>
        public bool[] CompleatedLevels;

        /// <summary>
        /// world.secrets flattened row by row: the 40 by 17 grid becomes 680 entries, with [a, b]
        /// at index a * 17 + b, so [2, 5] lands at 39.
        /// </summary>
        public bool[] secrets;

        /// <summary>
        /// Minute, second and millisecond parts of each of the 60 entries of player1.pb, kept in
        /// three parallel arrays that share an index.
        /// </summary>
        public double[] pbm;
        public double[] phs;
        public double[] phms;
        /// <summary>
        /// Snapshots of the player's lvlobj fields, restored one to one on load when the version is
        /// above 2.3.
        /// </summary>
        public lvlobj sstaminer, slift, sdown, sright, sleft, ssense, sforcelift, sforcedown, sforceright, sforceleft;
        /// <summary>
        /// Width and height of the player's ForceGravity rectangle, stored as X and Y.
        /// </summary>
        public Vector2 sforcearea;
        public bool unlockleveleditor;
        /// <summary>
        /// These values mirror the world's gamemax limits; gamemobs maps to gamemaxnpcs.
        /// </summary>
        public int gameplat;
        public int gameobj;
        public int gameback;
        public int gameswit;
        public int gametur;
        public int gamemobs;
        public int gametel;

        /// <summary>
        /// Copied from player1.rumbleuse.
        /// </summary>
        public bool userumble;
        /// <summary>
        /// Copied from player1.senceuseb.
        /// </summary>
        public bool useb;

        /// <summary>
        /// Copied from player1.musicon.
        /// </summary>
        public bool music;


        /// <summary>
        /// Builds a snapshot from world and only reads it. Times are split with the TimeSpan part
        /// properties, so Minutes runs from 0 to 59 and is not a count of total minutes: 2:03.004
        /// is stored as 2, 3 and 4.
        /// </summary>
        public SaveGameData(ref gravity_game.worldobject world)
        {

            version = world.version;

            pbm = new double[60];
            phms = new double[60];
            phs = new double[60];
            // Copies exactly 60 entries, so player1.pb must hold at least 60.
            for (int a = 0; a < 60; a++)
            {
                pbm[a] = world.player1.pb[a].Minutes;
                phs[a] = world.player1.pb[a].Seconds;
                phms[a] = world.player1.pb[a].Milliseconds;
            }
            // The new lvlobj instances made here are replaced by the values assigned from player1
            // further down.
            sstaminer = new lvlobj();
            sleft = new lvlobj();
            sdown = new lvlobj();
            sright = new lvlobj();
            sleft = new lvlobj();
            ssense = new lvlobj();
            sforcelift = new lvlobj();
            sforcedown = new lvlobj();
            sforceright = new lvlobj();
            sforceleft = new lvlobj();
            // 40 * 17 matches the bounds of the nested loops below, which read world.secrets[a, b]
            // in row-major order.
            secrets = new bool[40 * 17];
            sforcearea = new Vector2(world.player1.ForceGravity.rect.Width, world.player1.ForceGravity.rect.Height);
            int temp = 0;
            for (int a = 0; a < 40; a++)
            {
                for (int b = 0; b < 17; b++)
                {
                    secrets[temp++] = world.secrets[a, b];
                }
            }
            sstaminer = world.player1.staminer;
            slift = world.player1.lift;
            sdown = world.player1.down;
            sright = world.player1.right;
            sleft = world.player1.left;
            ssense = world.player1.sense;
            sforcelift = world.player1.forcelift;
            sforcedown = world.player1.forcedown;
            sforceright = world.player1.forceright;
            sforceleft = world.player1.forceleft;

            // This array is replaced by the assignment just after it, so the field refers to
            // world.CompleatedLevels itself when it is serialized.
            CompleatedLevels = new bool[40];
            LvlCompleat = world.player1.LvlCompleat;
            CompleatedLevels = world.CompleatedLevels;

            unlockleveleditor = world.unlockleveleditor;
            gameplat = world.gamemaxplatforms;
            gameobj = world.gamemaxobjs;
            gameback = world.gamemaxbackdrops;
            gameswit = world.gamemaxswitchs;
            gametur = world.gamemaxturrents;
            gametel = world.gamemaxtel;
            gamemobs = world.gamemaxnpcs;

            userumble = world.player1.rumbleuse;
            useb = world.player1.senceuseb;

            music = world.player1.musicon;
        }
        /// <summary>
        /// Writes a fresh snapshot of world, not this instance's own fields, to "savegame.sav" in a
        /// container named from the player name plus " Save". FileMode.Create truncates any earlier
        /// file, so the new XML fully replaces the previous save.
        /// </summary>
        public void SaveGame(StorageDevice device, ref gravity_game.worldobject world)
        {
            
            // Only world is read, so the instance this is called on does not affect what is
            // written.
            SaveGameData data = new SaveGameData(ref world);

            // Open a storage container
            StorageContainer container =
                device.OpenContainer(world.player1.name + " " + "Save");

            // Get the path of the save game
            string filename = Path.Combine(container.Path, "savegame.sav");

            // Open the file, creating it if necessary
            FileStream stream = File.Open(filename, FileMode.Create);

            // Convert the object to XML data and put it in the stream
            XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
            serializer.Serialize(stream, data);

            // Close the file
            stream.Close();

            // Dispose the container, to commit changes
            container.Dispose();
        }
        /// <summary>
        /// Reads the player's save back into world. A file whose version is 0 is read but changes
        /// nothing. Otherwise times, progress, limits and options are copied, and the secrets,
        /// abilities and force area are copied only for versions above 2.3. When no file exists,
        /// the current world state is saved so a later load finds one.
        /// </summary>
        public void LoadGame(StorageDevice device, ref gravity_game.worldobject world)
        {
            
            // Default value, replaced by the deserialized record when the file exists.
            SaveGameData data = new SaveGameData();

            // Open a storage container
            StorageContainer container =
                device.OpenContainer(world.player1.name + " " + "Save");

            // Get the path of the save game
            string filename = Path.Combine(container.Path, "savegame.sav");

            // Check to see whether the save exists
            if (File.Exists(filename))
            {
                // Open the file
                FileStream stream = File.Open(filename, FileMode.Open);

                // Read the data from the file
                XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                data = (SaveGameData)serializer.Deserialize(stream);

                // With a zero version, world is left as it was even though the file was read.
                if (data.version != 0)
                {
                    if (data.pbm != null)
                    {
                        // The loop length follows pbm; phs and phms are indexed with the same a,
                        // and player1.pb must hold at least pbm.Length entries.
                        for (int a = 0; a < data.pbm.Length; a++)
                        {
                            // The constructor is TimeSpan(days, hours, minutes, seconds,
                            // milliseconds), and the double casts truncate toward zero.
                            world.player1.pb[a] = new TimeSpan(0, 0, (int)data.pbm[a], (int)data.phs[a], (int)data.phms[a]);
                        }
                    }
                    // A stored NPC limit of zero is replaced with 50 before it is copied to
                    // world.gamemaxnpcs.
                    if (data.gamemobs == 0)
                    {
                        data.gamemobs = 50;
                    }
                    // Older files leave the world's current secrets, abilities and force area in
                    // place.
                    if (data.version > 2.3f)
                    {
                        int temp = 0;
                        // Reverses the constructor's flattening: index a * 17 + b goes back to [a,
                        // b].
                        for (int a = 0; a < 40; a++)
                        {
                            for (int b = 0; b < 17; b++)
                            {
                                world.secrets[a, b] = data.secrets[temp++];
                            }
                        }
                        world.player1.staminer = data.sstaminer;
                        world.player1.lift = data.slift;
                        world.player1.down = data.sdown;
                        world.player1.right = data.sright;
                        world.player1.left = data.sleft;
                        world.player1.sense = data.ssense;
                        world.player1.forcelift = data.sforcelift;
                        world.player1.forcedown = data.sforcedown;
                        world.player1.forceright = data.sforceright;
                        world.player1.forceleft = data.sforceleft;

                        // The float parts are truncated when cast back to int.
                        world.player1.ForceGravity.rect.Width = (int)data.sforcearea.X;
                        world.player1.ForceGravity.rect.Height = (int)data.sforcearea.Y;
                    }

                    world.player1.LvlCompleat = data.LvlCompleat;
                    // Assigns the deserialized array itself, so the world's array takes whatever
                    // length the file held.
                    world.CompleatedLevels = data.CompleatedLevels;

                    world.unlockleveleditor = data.unlockleveleditor;
                    world.gamemaxplatforms = data.gameplat;
                    world.gamemaxobjs = data.gameobj;
                    world.gamemaxbackdrops = data.gameback;
                    world.gamemaxswitchs = data.gameswit;
                    world.gamemaxturrents = data.gametur;
                    world.gamemaxtel = data.gametel;
                    world.gamemaxnpcs = data.gamemobs;

                    world.player1.senceuseb = data.useb;
                    world.player1.rumbleuse = data.userumble;

                    world.player1.musicon = data.music;

                    // Raises a zero or negative force area to 20 on each axis.
                    if (world.player1.ForceGravity.rect.Width <= 0)
                    {
                        world.player1.ForceGravity.rect.Width = 20;
                    }
                    if (world.player1.ForceGravity.rect.Height <= 0)
                    {
                        world.player1.ForceGravity.rect.Height = 20;
                    }
                }
                // Close the file
                stream.Close();

                // Dispose the container, to commit changes
                container.Dispose();
            }
            else
            {
                // Released before SaveGame, which opens the same container name again.
                container.Dispose();
                // Creates the save from the world's current values, so a first run ends up with a
                // file.
                SaveGame(device, ref world);
            }
        }
    }

    /// <summary>
    /// Best-time table kept under one fixed container name for all players: 60 levels with three
    /// slots each. Slots 0, 1 and 2 of world.BestTimes and BestTimesName map to the fields ending
    /// in 1, 2 and 3.
    /// </summary>
    [Serializable]
    public struct maingamesave
    {
        /// <summary>
        /// Copied from world.version; zero on load means nothing is applied.
        /// </summary>
        public float Version;

        /// <summary>
        /// For each slot, mi holds milliseconds, s seconds and m the minute part, as floats indexed
        /// by level.
        /// </summary>
        public float[] BestTimesmi1;
        public float[] BestTimess1;
        public float[] BestTimesm1;

        public float[] BestTimesmi2;
        public float[] BestTimess2;
        public float[] BestTimesm2;

        public float[] BestTimesmi3;
        public float[] BestTimess3;
        public float[] BestTimesm3;

        /// <summary>
        /// Names paired by index with the times of the same slot.
        /// </summary>
        public string[] BestTimesName1;
        public string[] BestTimesName2;
        public string[] BestTimesName3;


        /// <summary>
        /// Copies the 60 by 3 world tables into twelve flat arrays of 60. For example,
        /// world.BestTimes[7, 2] goes to BestTimesm3[7], BestTimess3[7] and BestTimesmi3[7].
        /// </summary>
        public maingamesave(ref gravity_game.worldobject world)
        {

            Version = world.version;

            BestTimesm1 = new float[60];
            BestTimesmi1 = new float[60];
            BestTimess1 = new float[60];
            BestTimesName1 = new string[60];

            BestTimesm2 = new float[60];
            BestTimesmi2 = new float[60];
            BestTimess2 = new float[60];
            BestTimesName2 = new string[60];

            BestTimesm3 = new float[60];
            BestTimesmi3 = new float[60];
            BestTimess3 = new float[60];
            BestTimesName3 = new string[60];
            for (int a = 0; a < 60; a++)
            {
                BestTimesm1[a] = world.BestTimes[a, 0].Minutes;
                BestTimess1[a] = world.BestTimes[a, 0].Seconds;
                BestTimesmi1[a] = world.BestTimes[a, 0].Milliseconds;
                BestTimesName1[a] = world.BestTimesName[a, 0];

                BestTimesm2[a] = world.BestTimes[a, 1].Minutes;
                BestTimess2[a] = world.BestTimes[a, 1].Seconds;
                BestTimesmi2[a] = world.BestTimes[a, 1].Milliseconds;
                BestTimesName2[a] = world.BestTimesName[a, 1];

                BestTimesm3[a] = world.BestTimes[a, 2].Minutes;
                BestTimess3[a] = world.BestTimes[a, 2].Seconds;
                BestTimesmi3[a] = world.BestTimes[a, 2].Milliseconds;
                BestTimesName3[a] = world.BestTimesName[a, 2];
            }
        }
        /// <summary>
        /// Same write steps as the per-player save, but under the fixed container
        /// "TheGravityEffect", so one file is shared whatever the player name.
        /// </summary>
        public void SaveGame(StorageDevice device, ref gravity_game.worldobject world)
        {
            maingamesave data = new maingamesave(ref world);

            // Open a storage container
            StorageContainer container =
                device.OpenContainer("TheGravityEffect");

            // Get the path of the save game
            string filename = Path.Combine(container.Path, "savegame.sav");

            // Open the file, creating it if necessary
            FileStream stream = File.Open(filename, FileMode.Create);

            // Convert the object to XML data and put it in the stream
            XmlSerializer serializer = new XmlSerializer(typeof(maingamesave));
            serializer.Serialize(stream, data);

            // Close the file
            stream.Close();

            // Dispose the container, to commit changes
            container.Dispose();
        }
        /// <summary>
        /// Loads the shared table into world when the version is not zero. A missing file causes
        /// the current table to be written instead.
        /// </summary>
        public void LoadGame(StorageDevice device, ref gravity_game.worldobject world)
        {

            maingamesave data = new maingamesave();

            // Open a storage container
            StorageContainer container =
                device.OpenContainer("TheGravityEffect");

            // Get the path of the save game
            string filename = Path.Combine(container.Path, "savegame.sav");

            // Check to see whether the save exists
            if (File.Exists(filename))
            {
                // Open the file
                FileStream stream = File.Open(filename, FileMode.Open);

                // Read the data from the file
                XmlSerializer serializer = new XmlSerializer(typeof(maingamesave));
                data = (maingamesave)serializer.Deserialize(stream);

                if (data.Version != 0)
                {
                    // The loop length follows BestTimesm1; the other eleven arrays use the same a
                    // and must be at least as long.
                    for (int a = 0; a < data.BestTimesm1.Length; a++)
                    {
                        // The casts truncate the float parts, then TimeSpan(days, hours, minutes,
                        // seconds, milliseconds) rebuilds each time.
                        world.BestTimes[a, 0] = new TimeSpan(0, 0, (int)data.BestTimesm1[a], (int)data.BestTimess1[a], (int)data.BestTimesmi1[a]);
                        world.BestTimes[a, 1] = new TimeSpan(0, 0, (int)data.BestTimesm2[a], (int)data.BestTimess2[a], (int)data.BestTimesmi2[a]);
                        world.BestTimes[a, 2] = new TimeSpan(0, 0, (int)data.BestTimesm3[a], (int)data.BestTimess3[a], (int)data.BestTimesmi3[a]);
                        world.BestTimesName[a, 0] = data.BestTimesName1[a];
                        world.BestTimesName[a, 1] = data.BestTimesName2[a];
                        world.BestTimesName[a, 2] = data.BestTimesName3[a];
                    }

                }
                // Close the file
                stream.Close();

                // Dispose the container, to commit changes
                container.Dispose();
            }
            else
            {
                // Released before SaveGame opens the same container again.
                container.Dispose();
                SaveGame(device, ref world);
            }
        }
    }


    /// <summary>
    /// A drawable platform holding its texture, a placement and an id.
    /// </summary>
    public class gameplatform
    {
        public Texture2D sprite;

        /// <summary>
        /// Starts as the texture size, and LoadPlat can replace it. npc.getcol sizes platform
        /// collisions from sprite, not from this rectangle.
        /// </summary>
        public Rectangle size;

        public Vector2 pos;
        public int id;


        /// <summary>
        /// loadtexture must not be null, since its Width and Height are read at once.
        /// </summary>
        public gameplatform(Texture2D loadtexture, int ind)
        {
            id = ind;
            sprite = loadtexture;
            size.Width = sprite.Width;
            size.Height = sprite.Height;
        }
        /// <summary>
        /// Overwrites both the position and the size rectangle, including the texture-based size
        /// set by the constructor.
        /// </summary>
        public void LoadPlat(Vector2 inpos, Rectangle inrect)
        {
            pos = inpos;
            size = inrect;
        }
        public void setpos(Vector2 inpos)
        {
            pos = inpos;
        }
    }
    /// <summary>
    /// An axis-aligned region that adds grav to the gravity an npc feels while the npc overlaps
    /// rect and on is true.
    /// </summary>
    public class gravityfield
    {
        public Rectangle rect;
        /// <summary>
        /// Added unchanged to world.grav in npc.update, so it uses the same units as world.grav.
        /// </summary>
        public Vector2 grav = Vector2.Zero;
        /// <summary>
        /// npc.update skips fields where this is false, and a dead npc sets it false on its
        /// attached fields.
        /// </summary>
        public bool on = true;
        public gravityfield(Rectangle inrec, Vector2 ingrav)
        {
            rect = inrec;
            grav = ingrav;
        }
        public void setgrav(Vector2 ingrav)
        {
            grav = ingrav;
        }
        public void setpos(Rectangle inrec)
        {
            rect = inrec;
        }
    }
    /// <summary>
    /// A moving actor pushed by gravity that collides with the level. Id 0 uses one spinning sprite
    /// and feels gravity fields and the player's ForceGravity. Any other id uses world.grav only, a
    /// fixed texture and up to three attached gravity fields.
    /// </summary>
    public class npc
    {

        public string name;
        [XmlIgnore] public Texture2D sprite;
        public Vector2 pos = Vector2.Zero;
        /// <summary>
        /// Contact probe for one pass, filled by getcol. col_detect clears it at the start of each
        /// pass and uses it to drop ground flags that no longer have contact. It uses the same
        /// index order as ground.
        /// </summary>
        public bool[] groundstate = new bool[4];
        /// <summary>
        /// 0 bottom,1 top,2 left,3 right
        /// </summary>
        public bool[] ground = new bool[4];
        /// <summary>
        /// Added to pos once per update, after collision handling.
        /// </summary>
        public Vector2 vel = Vector2.Zero;

        /// <summary>
        /// Direction code: 3 is +X, 2 is −X, 1 is +Y and 0 is −Y. update remaps it when gravity
        /// changes axis, and a hit in getcol sets the code pointing away from the surface struck.
        /// </summary>
        public int movedir = 3;
        public byte imgid;
        public byte talkid;
        public bool talking;
        public bool alive = true;


        public int currentdir;
        /// <summary>
        /// Velocity quadrant set by col_detect.
        /// </summary>
        public int dir;
        public int id;
        public float rot;
        /// <summary>
        /// Main gravity axis: 0 is +Y, 1 is −Y, 3 is +X and 2 is −X.
        /// </summary>
        public int gravdir;
        /// <summary>
        /// Slots for up to three world gravity fields carried with this npc. active marks a used
        /// slot and id indexes world.gravfields.
        /// </summary>
        public gfield[] gravfield = new gfield[3];

        /// <summary>
        /// Built from pos truncated to int and the current sprite size, so sprite must be set.
        /// </summary>
        public Rectangle rect
        {
            get { return new Rectangle((int)pos.X, (int)pos.Y, sprite.Width, sprite.Height); }
        }
        /// <summary>
        /// Leaves sprite null; the other fields keep their initializers.
        /// </summary>
        public npc()
        {
        }
        /// <summary>
        /// create a new npc
        /// </summary>
        /// <param name="loadtexture">the sprite</param>
        /// <param name="inimg">the image id of the npc</param>
        public npc(Texture2D loadtexture, byte inimg)
        {
            sprite = loadtexture;
            imgid = inimg;
            // Marks all three attached-field slots as unused.
            for (int a = 0; a < 3; a++)
            {
                gravfield[a].active = false;
            }
        }
        /// <summary>
        /// Same as the two-argument constructor, plus a start position and a name.
        /// </summary>
        public npc(Texture2D loadtexture, byte inimg, Vector2 inpos, string inname)
        {
            sprite = loadtexture;
            imgid = inimg;
            pos = inpos;
            name = inname;
            for (int a = 0; a < 3; a++)
            {
                gravfield[a].active = false;
            }
        }
        /// <summary>
        /// Draws relative to the player: the world position plus world.offset minus player1.pos,
        /// all multiplied by scale. Nothing is drawn once alive is false.
        /// </summary>
        public void draw(ref SpriteBatch spritebatch, ref worldobject world, Vector2 scale)
        {
            if (alive == true)
            {
                if (id == 0)
                {
                    // The origin is the sprite's centre, so rot turns it in place; the (20, 20)
                    // shift sets where that centre sits relative to pos.
                    spritebatch.Draw(sprite, (pos + world.offset - world.player1.pos + new Vector2(20, 20)) * scale, null, Color.White, rot, new Vector2(sprite.Width / 2, sprite.Height / 2), scale, SpriteEffects.None, 0);
                }
                else
                {
                    // Two copies of misstexture[20] are drawn rotated at fixed offsets from pos,
                    // then the body sprite on top without rotation, anchored at its top-left
                    // corner.
                    spritebatch.Draw(world.misstexture[20], (pos + world.offset - world.player1.pos + new Vector2(35, 17)) * scale, null, Color.White, rot, new Vector2(world.misstexture[20].Width / 2, world.misstexture[20].Height / 2), scale, SpriteEffects.None, 0);
                    spritebatch.Draw(world.misstexture[20], (pos + world.offset - world.player1.pos + new Vector2(10, 17)) * scale, null, Color.White, rot, new Vector2(world.misstexture[20].Width / 2, world.misstexture[20].Height / 2), scale, SpriteEffects.None, 0);
                    spritebatch.Draw(sprite, (pos + world.offset - world.player1.pos) * scale, null, Color.White, 0, new Vector2(0, 0), scale, SpriteEffects.None, 0);
                }
            }
        }
        /// <summary>
        /// Draws unscaled at pos + world.offset, with no player-relative shift, no rotation and no
        /// alive check. An npc whose id is not 0 uses misstexture[21] instead of sprite.
        /// </summary>
        public void draw(ref SpriteBatch spritebatch, ref worldobject world, float scale, string str)
        {
            if (id == 0)
            {
                spritebatch.Draw(sprite, pos + world.offset, Color.White);
            }
            else
            {
                spritebatch.Draw(world.misstexture[21], pos + world.offset, Color.White);
            }
        }
        /// <summary>
        /// Absolute value; for example, -3.5 gives 3.5.
        /// </summary>
        private float makepositive(float num)
        {
            if (num >= 0)
                return num;
            else
                return num = num * (-1);
        }
        /// <summary>
        /// Resolves contact between this npc and one target: types 0 is world.platforms[c], 1 is
        /// world.objs[c], and any other value is the player. It pushes the npc out of any overlap
        /// and records touching sides in groundstate. If the next move along vel would hit, it
        /// snaps to the surface, zeroes that velocity part, and may push objects, kill the player
        /// or play a sound. c is read only for types 0 and 1.
        /// </summary>
        private void getcol(ref worldobject world, ref int c, byte types, ref GameTime time)
        {

            Vector2 tempstuf;
            Rectangle temprect = new Rectangle();
            //platform col dec
            if (types == 0)
            {
                // Platform and object boxes come from pos and sprite size.
                temprect.X = (int)world.platforms[c].pos.X;
                temprect.Y = (int)world.platforms[c].pos.Y;
                temprect.Width = world.platforms[c].sprite.Width;
                temprect.Height = world.platforms[c].sprite.Height;
            }
            else if (types == 1)
            {
                temprect.X = (int)world.objs[c].pos.X;
                temprect.Y = (int)world.objs[c].pos.Y;
                temprect.Width = world.objs[c].sprite.Width;
                temprect.Height = world.objs[c].sprite.Height;
            }
            else
            {
                temprect.X = (int)world.player1.pos.X;
                temprect.Y = (int)world.player1.pos.Y;
                temprect.Width = world.player1.spriterect.Width;
                temprect.Height = world.player1.spriterect.Height;
            }



            int lvl;
            // Pushes the npc out of overlap. It tries offsets up, left, right and down at distance
            // 1, then 2, and so on, and keeps the first that clears the target. An npc sunk 3
            // pixels into a wide floor clears with up 3, because XNA's Rectangle.Intersects does
            // not count touching edges.
            if (new Rectangle((int)(pos.X), (int)(pos.Y), sprite.Width, sprite.Height).Intersects(temprect))
            {

                // Search distance in pixels, growing by one each round until an offset clears.
                lvl = 1;
                tempstuf = Vector2.Zero;
                while (new Rectangle((int)(pos.X + tempstuf.X), (int)(pos.Y + tempstuf.Y), sprite.Width, sprite.Height).Intersects(temprect))
                {
                    tempstuf.Y = -lvl;
                    tempstuf.X = 0;
                    if (!new Rectangle((int)(pos.X + tempstuf.X), (int)(pos.Y + tempstuf.Y), sprite.Width, sprite.Height).Intersects(temprect))
                    {
                        break;
                    }
                    tempstuf.X = -lvl;
                    tempstuf.Y = 0;
                    if (!new Rectangle((int)(pos.X + tempstuf.X), (int)(pos.Y + tempstuf.Y), sprite.Width, sprite.Height).Intersects(temprect))
                    {
                        break;
                    }
                    tempstuf.X = lvl;
                    tempstuf.Y = 0;
                    if (!new Rectangle((int)(pos.X + tempstuf.X), (int)(pos.Y + tempstuf.Y), sprite.Width, sprite.Height).Intersects(temprect))
                    {
                        break;
                    }
                    tempstuf.Y = lvl;
                    tempstuf.X = 0;
                    if (!new Rectangle((int)(pos.X + tempstuf.X), (int)(pos.Y + tempstuf.Y), sprite.Width, sprite.Height).Intersects(temprect))
                    {
                        break;
                    }
                    lvl = lvl + 1;
                }
                pos = pos + tempstuf;
            }
            // One-pixel probes on each side. Touching counts here, because the shifted box then
            // overlaps. Index 0 is bottom, 1 top, 2 left and 3 right.
            if (new Rectangle((int)(pos.X), (int)(pos.Y + 1), sprite.Width, sprite.Height).Intersects(temprect)) //bottom
            {
                groundstate[0] = true;
            }

            if (new Rectangle((int)(pos.X), (int)(pos.Y - 1), sprite.Width, sprite.Height).Intersects(temprect)) //top
            {
                groundstate[1] = true;
            }
            if (new Rectangle((int)(pos.X + 1), (int)(pos.Y), sprite.Width, sprite.Height).Intersects(temprect)) //right
            {
                groundstate[3] = true;
            }
            if (new Rectangle((int)(pos.X - 1), (int)(pos.Y), sprite.Width, sprite.Height).Intersects(temprect)) //left
            {
                groundstate[2] = true;
            }
            // While resting on the bottom, downward velocity is cancelled and upward velocity
            // clears the flag. With vel.Y exactly 0, a set ground[1] is cleared.
            if (ground[0])
            {
                if (vel.Y > 0)
                {
                    vel.Y = 0;
                }
                else if (vel.Y < 0)
                {
                    ground[0] = false;
                }
                else
                {
                    if (ground[1])
                    {
                        if (vel.Y < 0)
                        {
                            vel.Y = 0;
                        }
                        else
                        {
                            ground[1] = false;
                        }
                    }
                }
            }
            // Vertical hit: a move by vel.Y alone would overlap and a move by vel.X alone would
            // not. If both would overlap, the horizontal branch below handles it. With vel (3, 5)
            // landing on a floor away from walls, only the Y move overlaps, so the npc snaps onto
            // the floor.
            if (new Rectangle((int)(pos.X), (int)(pos.Y + (vel.Y)), sprite.Width, sprite.Height).Intersects(temprect) && !new Rectangle((int)(pos.X + (vel.X)), (int)(pos.Y), sprite.Width, sprite.Height).Intersects(temprect))
            {
                // An id 0 npc striking the player kills the player and starts a vibration. Other
                // contacts play "bang3" when the player is within 450 units.
                if (types == 2 && (id == 0))
                {
                    world.player1.alive = false;
                    world.SetVibaration(1, 1, 1000, time);
                }
                else if (makepositive((world.player1.pos - pos).Length()) < 450)
                {
                    world.AudioEngine.soundBank.PlayCue("bang3");
                }

                // Moving up: the npc sits just below the target, flags top contact and takes
                // movedir 1. An object is nudged up at speed 2 only if its moving_force_req Y is
                // under 20.
                if (vel.Y < 0) //top
                {
                    movedir = 1;
                    pos.Y = temprect.Y + (temprect.Height);
                    ground[1] = true;
                    if (types == 1)
                    {
                        if (world.objs[c].moving_force_req(ref world).Y < 20)
                        {
                            world.objs[c].vel.Y = -2;
                        }
                    }
                }
                else
                {
                    // Moving down or with zero vel.Y: the npc sits on top of the target, flags
                    // bottom contact and takes movedir 0. An object gets a downward speed of 2
                    // every time.
                    movedir = 0;
                    pos.Y = temprect.Y - (sprite.Height);
                    ground[0] = true;
                    if (types == 1)
                    {
                        world.objs[c].vel.Y = 2;
                    }
                }
                // Cleared so the pos += vel in update does not carry the npc into the target.
                vel.Y = 0;
            }
            else if (new Rectangle((int)(pos.X + (vel.X)), (int)(pos.Y), sprite.Width, sprite.Height).Intersects(temprect))
            {
                if (types == 2 && (id == 0))
                {
                    world.player1.alive = false;
                    world.SetVibaration(1, 1, 1000, time);
                }
                else if (makepositive((world.player1.pos - pos).Length()) < 450)
                {
                    world.AudioEngine.soundBank.PlayCue("bang3");
                }
                // Moving left: the npc sits against the target's right side, flags left contact
                // and takes movedir 3. Objects are pushed left at speed 2 when their force
                // requirement X is under 20. Moving right mirrors this with movedir 2 and a push
                // to the right.
                if (vel.X < 0)
                {
                    pos.X = temprect.X + (temprect.Width);
                    ground[2] = true;
                    movedir = 3;
                    if (types == 1)
                    {
                        if (world.objs[c].moving_force_req(ref world).X < 20)
                        {
                            world.objs[c].vel.X = -2;
                        }
                    }
                }
                else
                {
                    if (types == 1)
                    {
                        if (world.objs[c].moving_force_req(ref world).X < 20)
                        {
                            world.objs[c].vel.X = 2;
                        }
                    }
                    pos.X = temprect.X - (sprite.Width);
                    ground[3] = true;
                    movedir = 2;

                }
                vel.X = 0;
            }
        }
        /// <summary>
        /// Collision pass for one update. It sets dir and clears groundstate, then runs getcol on
        /// platforms within 850 units and objects within 400. It drops ground flags whose side saw
        /// no contact, and tests against the player last.
        /// </summary>
        private void col_detect(ref worldobject world, ref GameTime time)
        {
            // dir is 1 when vel.X ≥ 0 and vel.Y ≥ 0, 4 when X ≥ 0 and Y < 0, 3 when X < 0 and Y ≥
            // 0, and 2 when both are negative.
            if (vel.X >= 0)
            {
                if (vel.Y >= 0)
                {
                    dir = 1;
                }
                else
                {
                    dir = 4;
                }
            }
            else
            {
                if (vel.Y >= 0)
                {
                    dir = 3;
                }
                else
                {
                    dir = 2;
                }
            }
            groundstate[0] = false;
            groundstate[1] = false;
            groundstate[2] = false;
            groundstate[3] = false;


            int a;
            Vector2 templength;
            for (a = 0; a < world.numberofplatforms; a++)
            {
                // Distance cull. The vector is pos minus the platform's pos plus half its sprite
                // size.
                templength = pos - world.platforms[a].pos + new Vector2(world.platforms[a].sprite.Width / 2, world.platforms[a].sprite.Height / 2);
                if (templength.Length() < 850)
                {
                    getcol(ref world, ref a, 0, ref time);
                }
            }

            int b;
            Vector2 templenth;
            for (b = 0; b < world.numberofobs; b++)
            {
                templenth = pos - world.objs[b].pos + new Vector2(world.objs[b].sprite.Width / 2, world.objs[b].sprite.Height / 2);
                if (templenth.Length() < 400)
                {
                    getcol(ref world, ref b, 1, ref time);
                }
            }
            // Index placeholder for the player check, where getcol does not read c.
            int pl1 = 0;
            // Done before the player check, so contact with the player does not keep these flags
            // this pass. getcol can still set ground directly when it resolves a hit.
            if (!(groundstate[0]))
            {
                ground[0] = false;
            }
            if (!(groundstate[1]))
            {
                ground[1] = false;
            }
            if (!(groundstate[2]))
            {
                ground[2] = false;
            }
            if (!(groundstate[3]))
            {
                ground[3] = false;
            }
            getcol(ref world, ref pl1, 2, ref time);
        }
        /// <summary>
        /// One simulation step per call. A living npc works out gravity, adjusts its speed and
        /// rotation, adds gravity to velocity, runs collisions and then moves. A dead one only
        /// switches off its attached gravity fields.
        /// </summary>
        public void update(ref worldobject world, ref GameTime time)
        {

            if (alive == true)
            {
                if (id == 0)
                {
                    Vector2 temp;
                    // This first sum is used only to choose gravdir. Field overlap is tested
                    // against the current sprite box.
                    temp = world.grav;
                    int i;
                    for (i = 0; i < world.numberofgravfields; i++)
                    {
                        if (world.gravfields[i].on)
                        {
                            if (new Rectangle((int)pos.X, (int)pos.Y, sprite.Width, sprite.Height).Intersects(world.gravfields[i].rect))
                            {
                                temp = temp + world.gravfields[i].grav;
                            }
                        }
                    }
                    // Picks the larger axis; ties go to X, so zero gravity gives gravdir 3.
                    if (makepositive(temp.Y) > makepositive(temp.X))
                    {
                        if (temp.Y >= 0)
                        {
                            gravdir = 0;
                        }
                        else
                        {
                            gravdir = 1;
                        }
                    }
                    else
                    {
                        if (temp.X >= 0)
                        {
                            gravdir = 3;
                        }
                        else
                        {
                            gravdir = 2;
                        }
                    }

                    // Vertical gravity: vertical direction codes become horizontal ones, and on
                    // the floor or ceiling the npc keeps at least 4 units per step in its
                    // direction. For example, movedir 3 with vel.X 1.5 becomes 4.
                    if (gravdir == 0 | gravdir == 1)
                    {
                        if (movedir == 0)
                        {
                            movedir = 3;
                        }
                        if (movedir == 1)
                        {
                            movedir = 2;
                        }
                        if (ground[0] | ground[1])
                        {
                            if (movedir == 3)
                            {
                                if (vel.X < 4)
                                {
                                    vel.X = 4;
                                }
                            }
                            if (movedir == 2)
                            {
                                if (vel.X > -4)
                                {
                                    vel.X = -4;
                                }
                            }
                        }
                    }
                    // Horizontal gravity: code 3 becomes 1, and against a side wall vel.Y is held
                    // at 3 or more for movedir 1, or at −4 or less for movedir 0.
                    if (gravdir == 2 | gravdir == 3)
                    {
                        if (movedir == 3)
                        {
                            movedir = 1;
                        }
                        if (ground[3] | ground[2])
                        {
                            if (movedir == 1)
                            {
                                if (vel.Y < 3)
                                {
                                    vel.Y = 3;
                                }
                            }
                            if (movedir == 0)
                            {
                                if (vel.Y > -4)
                                {
                                    vel.Y = -4;
                                }
                            }
                        }
                    }


                    // Spin follows the summed velocity, with the sign flipped for gravdir 1 and 3.
                    // For example, vel (4, 0) changes rot by 0.2 radians per step.
                    if (gravdir == 3 | gravdir == 1)
                    {
                        rot = rot - (vel.X + vel.Y) / 20;
                    }
                    else
                    {
                        rot = rot + (vel.X + vel.Y) / 20;
                    }
                    // Summed again for this step's velocity change, now also adding the player's
                    // ForceGravity when its rectangle overlaps the npc.
                    temp = world.grav;
                    for (i = 0; i < world.numberofgravfields; i++)
                    {
                        if (world.gravfields[i].on)
                        {
                            if (new Rectangle((int)pos.X, (int)pos.Y, sprite.Width, sprite.Height).Intersects(world.gravfields[i].rect))
                            {
                                temp = temp + world.gravfields[i].grav;
                            }
                        }
                    }
                    if (world.player1.ForceGravity.rect.Intersects(new Rectangle((int)pos.X, (int)pos.Y, sprite.Width, sprite.Height)))
                    {
                        temp += world.player1.ForceGravity.grav;
                    }
                    // One sixtieth of the gravity is added per step, unless the npc rests on the
                    // side gravity points toward. With temp.Y at 9 and ground[0] set, the first
                    // test fails on ground and the second fails since 9 is not below 0.5, so vel.Y
                    // is unchanged.
                    if (!(ground[0]) & temp.Y > -0.5)
                    {
                        vel.Y = vel.Y + temp.Y / 60;
                    }
                    else if (!(ground[1]) & temp.Y < 0.5)
                    {
                        vel.Y = vel.Y + temp.Y / 60;
                    }

                    if (!(ground[2]) & temp.X < 0.5)
                    {
                        vel.X = vel.X + temp.X / 60;
                    }
                    else if (!(ground[3]) & temp.X > -0.5)
                    {
                        vel.X = vel.X + temp.X / 60;
                    }

                    // world.dec applies air resistance to both axes.
                    vel = world.dec(vel, new Vector2(world.air_ris, world.air_ris));

                    // Drops a contact flag once gravity along that axis no longer presses toward
                    // it by at least 0.4.
                    if (temp.Y < 0.4f)
                    {
                        ground[0] = false;
                    }
                    if (temp.Y > -0.4f)
                    {
                        ground[1] = false;
                    }
                    if (temp.X < 0.4f)
                    {
                        ground[3] = false;
                    }
                    if (temp.X > -0.4f)
                    {
                        ground[2] = false;
                    }

                    // Collision runs before the velocity is applied, so getcol can snap pos and
                    // zero vel before the move.
                    col_detect(ref world, ref time);
                    pos = pos + vel;
                }
                else
                {
                    // Keeps each attached field placed around the npc: a 100 by 30 box to its
                    // left, a 30 by 100 box above, and a 100 by 30 box to the right of the sprite.
                    if (gravfield[0].active)
                    {
                        if (world.gravfields[gravfield[0].id] != null)
                        {
                            world.gravfields[gravfield[0].id].rect = new Rectangle((int)pos.X - 100, (int)pos.Y, 100, 30);
                        }
                    }
                    if (gravfield[1].active)
                    {
                        if (world.gravfields[gravfield[1].id] != null)
                        {
                            world.gravfields[gravfield[1].id].rect = new Rectangle((int)pos.X + 5, (int)pos.Y - 105, 30, 100);
                        }
                    }
                    if (gravfield[2].active)
                    {
                        if (world.gravfields[gravfield[2].id] != null)
                        {
                            world.gravfields[gravfield[2].id].rect = new Rectangle((int)pos.X + sprite.Width, (int)pos.Y, 100, 30);
                        }
                    }
                    
                    // This kind always uses misstexture[21] as its collision and draw sprite,
                    // replacing the texture passed in.
                    sprite = world.misstexture[21];
                    Vector2 temp;
                    // Only world.grav drives this kind; gravity fields and ForceGravity are not
                    // added.
                    temp = world.grav;
                    if (makepositive(temp.Y) > makepositive(temp.X))
                    {
                        if (temp.Y >= 0)
                        {
                            gravdir = 0;
                        }
                        else
                        {
                            gravdir = 1;
                        }
                    }
                    else
                    {
                        if (temp.X >= 0)
                        {
                            gravdir = 3;
                        }
                        else
                        {
                            gravdir = 2;
                        }
                    }
                    if (gravdir == 0 | gravdir == 1)
                    {
                        if (movedir == 0)
                        {
                            movedir = 3;
                        }
                        if (movedir == 1)
                        {
                            movedir = 2;
                        }
                        // The minimum speed here is 2 instead of 4; the wall case keeps 3 and −4.
                        if (ground[0] | ground[1])
                        {
                            if (movedir == 3)
                            {
                                if (vel.X < 2)
                                {
                                    vel.X = 2;
                                }
                            }
                            if (movedir == 2)
                            {
                                if (vel.X > -2)
                                {
                                    vel.X = -2;
                                }
                            }
                        }
                    }
                    if (gravdir == 2 | gravdir == 3)
                    {
                        if (movedir == 3)
                        {
                            movedir = 1;
                        }
                        if (ground[3] | ground[2])
                        {
                            if (movedir == 1)
                            {
                                if (vel.Y < 3)
                                {
                                    vel.Y = 3;
                                }
                            }
                            if (movedir == 0)
                            {
                                if (vel.Y > -4)
                                {
                                    vel.Y = -4;
                                }
                            }
                        }
                    }


                    // Rotation always uses the same sign, whatever gravdir is.
                    rot = rot + (vel.X + vel.Y) / 20;

                    if (!(ground[0]) & temp.Y > -0.5)
                    {
                        vel.Y = vel.Y + temp.Y / 60;
                    }
                    else if (!(ground[1]) & temp.Y < 0.5)
                    {
                        vel.Y = vel.Y + temp.Y / 60;
                    }

                    if (!(ground[2]) & temp.X < 0.5)
                    {
                        vel.X = vel.X + temp.X / 60;
                    }
                    else if (!(ground[3]) & temp.X > -0.5)
                    {
                        vel.X = vel.X + temp.X / 60;
                    }
                    vel = world.dec(vel, new Vector2(world.air_ris, world.air_ris));

                    if (temp.Y < 0.4f)
                    {
                        ground[0] = false;
                    }
                    if (temp.Y > -0.4f)
                    {
                        ground[1] = false;
                    }
                    if (temp.X < 0.4f)
                    {
                        ground[3] = false;
                    }
                    if (temp.X > -0.4f)
                    {
                        ground[2] = false;
                    }
                    col_detect(ref world, ref time);
                    pos = pos + vel;
                }
            }
            else
            {
                // A dead npc switches off the world gravity field behind each slot marked active.
                if (gravfield[0].active) world.gravfields[gravfield[0].id].on = false;
                if (gravfield[1].active) world.gravfields[gravfield[1].id].on = false;
                if (gravfield[2].active) world.gravfields[gravfield[2].id].on = false;
            }
        }
    }
}
