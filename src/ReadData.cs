/*
 * Saves and loads levels as XML. Datuma flattens a worldobject into public counts and parallel
 * arrays that XmlSerializer can write, and LevelData wraps one Datuma. Save writes it into the
 * "Levels" storage container. Load reads a file back into Level and then rebuilds the live world
 * from it: it creates each object with its texture, resets the player to the start location, and
 * applies newer sections only when the file's Version is high enough. The world passed by ref is
 * changed in place, so its textures and capacity arrays must exist before Load runs.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Xna.Framework.Storage;



namespace gravity_game
{
    /// <summary>
    /// Snapshot of one level in serializable form. Each group of arrays shares one index: platform
    /// c is psize[c], ppos[c] and pid[c], and box c is bgrav[c], bmass[c], bpos[c] and so on.
    /// Arrays are sized to the world's max capacity, but only the first count entries hold data.
    /// </summary>
    [Serializable()]
    public struct Datuma
    {
        public int numberofplatforms;
        public Vector2 grav;
        public int numberofobs;
        public Rectangle[] psize;
        public Vector2[] ppos;
        public int[] pid;
        public Vector2[] bgrav;
        public int[] bmass;
        public Vector2[] bpos;
        public byte[] bdir;
        public float[] bfriction;
        public int[] bid;
        public byte[] imgid;
        public Vector2 startloc;
        public int numberofgravfields;
        public Vector2 start_loc;
        public Rectangle[] grect;
        public Vector2[] ggrav;
        public bool[] gon;
        public Vector2[] dpos;
        public int[] dimgid;
        public int numofbackdrops;
        /// <summary>
        /// Region, switch, turret and npc entries are stored as whole values, unlike the other
        /// groups, which are split into per-field arrays.
        /// </summary>
        public region[] regions;
        public int numofregions;
        public Vector2[] trect;
        public int[] ttel_to;
        public int numoftells;
        public string[] tellmap;
        public Int16[] tellnum;
        public turretstr[] turrets;
        public int numofturrets;
        public npc[] Npcs;
        public int numofnpcs;
        public float air_ris;
        public float Version;
        public int numofswitchs;
        public switchstr[] switchss;
        public int levelnumber;


        /// <summary>
        /// Copies the current world into this snapshot and tags it with innum as the level number.
        /// Each loop runs to the world's current count. For example, with numberofplatforms = 3 and
        /// maxplatforms = 50, entries 3 to 49 stay at their default values.
        /// </summary>
        public Datuma(ref worldobject inworld, int innum)
        {
            numberofplatforms = inworld.numberofplatforms;
            grav = inworld.grav;
            numberofobs = inworld.numberofobs;
            // Capacity arrays are allocated before the loops fill them, so a count above its max
            // throws IndexOutOfRangeException.
            psize = new Rectangle[inworld.maxplatforms];
            ppos = new Vector2[inworld.maxplatforms];
            pid = new int[inworld.maxplatforms];
            bgrav = new Vector2[inworld.maxobjs];
            bmass = new int[inworld.maxobjs];
            bpos = new Vector2[inworld.maxobjs];
            bdir = new byte[inworld.maxobjs];
            ggrav = new Vector2[inworld.maxgravfields];
            grect = new Rectangle[inworld.maxgravfields];
            gon = new bool[inworld.maxgravfields];
            bfriction = new float[inworld.maxobjs];
            bid = new int[inworld.maxobjs];
            imgid = new byte[inworld.maxobjs];
            startloc = inworld.start_loc;
            Version = inworld.version;
            numofbackdrops = inworld.numofbackdrops;
            dpos = new Vector2[inworld.maxbackdrops];
            dimgid = new int[inworld.maxbackdrops];
            for (int c = 0; c < inworld.numofbackdrops; c++)
            {
                dpos[c] = inworld.backdrops[c].pos;
                dimgid[c] = inworld.backdrops[c].imgid;
            }
            
            for (int c = 0; c < inworld.numberofgravfields; c++)
            {
                grect[c] = inworld.gravfields[c].rect;
                ggrav[c] = inworld.gravfields[c].grav;
                gon[c] = inworld.gravfields[c].on;
            }
            for (int c = 0; c < inworld.numberofobs; c++)
            {
                bgrav[c] = inworld.objs[c].grav;
                bmass[c] = inworld.objs[c].mass;
                bpos[c] = inworld.objs[c].pos;
                bdir[c] = inworld.objs[c].dir;
                bid[c] = inworld.objs[c].id;
                imgid[c] = inworld.objs[c].imgid;
            }
            for (int c = 0; c < inworld.numberofplatforms; c++)
            {
                psize[c] = inworld.platforms[c].size;
                ppos[c] = inworld.platforms[c].pos;
                pid[c] = inworld.platforms[c].id;
            }
            numberofgravfields = inworld.numberofgravfields;
            start_loc = inworld.start_loc;
            air_ris = inworld.air_ris;
            trect = new Vector2[inworld.maxtels];
            ttel_to = new int[inworld.maxtels];
            tellmap = new string[inworld.maxtels];
            tellnum = new Int16[inworld.maxtels];
            numoftells = inworld.numtels;
            for (int c = 0; c < inworld.numtels; c++)
            {
                trect[c] = inworld.tels[c].pos;
                ttel_to[c] = inworld.tels[c].tel_to;
                tellnum[c] = inworld.tels[c].num;
                tellmap[c] = inworld.tels[c].mapname;
            }

            // Only rect, id, type and gravid are copied; Load sets show itself.
            regions = new region[inworld.maxregions];
            numofregions = inworld.numofregions;
            for (int c = 0; c < numofregions; c++)
            {
                regions[c].rect = inworld.regions[c].rect;
                regions[c].id = inworld.regions[c].id;
                regions[c].type = inworld.regions[c].type;
                regions[c].gravid = inworld.regions[c].gravid;
            }

            numofswitchs = inworld.numofswitchs;
            switchss = new switchstr[inworld.maxswitchs];
            for (int c = 0; c < inworld.numofswitchs; c++)
            {
                // switchstr builds its entry from the world's switch at index c.
                switchss[c] = new switchstr(ref inworld, c);
                
            }

            numofturrets = inworld.numofturrets;
            // Only firerate, pos, proxsimity and speed are copied for each turret, and these are
            // the only turretstr fields XmlSerializer writes.
            turrets = new turretstr[inworld.maxturrents];
            for (int c = 0; c < numofturrets; c++)
            {
                turrets[c].firerate = inworld.turrets[c].firerate;
                turrets[c].pos = inworld.turrets[c].pos;
                turrets[c].proxsimity = inworld.turrets[c].proxsimity;
                turrets[c].speed = inworld.turrets[c].speed;
            }

            numofnpcs = inworld.numofnpcs;
            Npcs = new npc[inworld.maxnpcs];
            for (int c = 0; c < numofnpcs; c++)
            {
                // Each npc entry gets a fresh npc before its fields are copied, and the entry
                // carries no texture.
                Npcs[c] = new npc();
                Npcs[c].imgid = inworld.npcs[c].imgid;
                Npcs[c].pos = inworld.npcs[c].pos;
                Npcs[c].name = inworld.npcs[c].name;
                Npcs[c].talkid = inworld.npcs[c].talkid;
                Npcs[c].id = inworld.npcs[c].id;
                Npcs[c].gravfield = inworld.npcs[c].gravfield;
            }
            levelnumber = innum;
        }
    }

    [Serializable()]
    public class LevelData
    {
        /// <summary>
        /// Wraps an already built snapshot, typically before Save. Load replaces Level wholesale.
        /// </summary>
        public LevelData(ref Datuma indata)
        {
            Level = indata;
        }

        public Datuma Level;

        /// <summary>
        /// Does nothing when file is null. Otherwise it reads the level from the device's "Levels"
        /// container when device is non-null and loadfromstoragedevice is true, and from the title
        /// location in every other case. It then writes every section back into world. Sections
        /// guarded by Version are skipped for older files, and the world keeps its previous values
        /// for them.
        /// </summary>
        public void Load(string file, ref worldobject world,bool loadfromstoragedevice,StorageDevice device)
        {
            string path;
             StorageContainer container = null;
            
            if (file != null)
            {
                // currentmap is set to the requested name even when the fallback file is loaded.
                world.currentmap = file;
                if (!(device == null)&(loadfromstoragedevice))
                {
                    container = device.OpenContainer("Levels");
                }
                if (!(device == null) & loadfromstoragedevice)
                {
                    path = Path.Combine(container.Path, file);
                }
                else
                {
                    path = Path.Combine(StorageContainer.TitleLocation, file);   
                }
                // Backslashes become forward slashes so the combined path uses one separator
                // style.
                path = path.Replace('\\', '/');
                // A missing file falls back to the title location's newlevel.xml, so Load opens a
                // default level rather than failing on a bad name.
                if (!File.Exists(path)){ path = Path.Combine(StorageContainer.TitleLocation, "Content/levels/puzels/newlevel.xml"); }
                FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read);
                // The finally block closes the stream even if deserialization throws. Nothing in
                // world has been changed at that point.
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Datuma));
                    Level = (Datuma)serializer.Deserialize(stream);
                }
                finally
                {
                    stream.Close();
                }
                world.numberofplatforms = Level.numberofplatforms;
                world.grav = Level.grav;
                world.numberofobs = Level.numberofobs;
                // Gravity fields are built from their rect and pull. Their on state is only read
                // from files newer than 1.5; older files keep whatever on value the gravityfield
                // constructor gives.
                for (int c = 0; c < Level.numberofgravfields; c++)
                {
                    world.gravfields[c] = new gravityfield(Level.grect[c], Level.ggrav[c]);
                    if (Level.Version > 1.5)
                    {
                        world.gravfields[c].on = Level.gon[c];
                    }
                }
                for (int c = 0; c < Level.numberofobs; c++)
                {
                    // Each texture is picked by the stored image id, so every imgid in the file
                    // must be a valid index into world.objtextures.
                    world.objs[c] = new gameobject(world.objtextures[Level.imgid[c]], Level.bid[c], Level.imgid[c]);
                    world.objs[c].grav = Level.bgrav[c];
                    world.objs[c].mass = Level.bmass[c];
                    world.objs[c].pos = Level.bpos[c];
                }
                for (int c = 0; c < Level.numberofplatforms; c++)
                {
                    // Platform textures are indexed by pid, which also serves as the platform's
                    // id.
                    world.platforms[c] = new gameplatform(world.platformtextures[Level.pid[c]], Level.pid[c]);
                    world.platforms[c].size = Level.psize[c];
                    world.platforms[c].pos = Level.ppos[c];
                }
                world.start_loc = Level.start_loc;
                world.numberofgravfields = Level.numberofgravfields;
                world.start_loc = Level.start_loc;
                world.numofbackdrops = Level.numofbackdrops;
                for (int c = 0; c < Level.numofbackdrops; c++)
                {
                    // Backdrop textures are looked up by dimgid in the same way.
                    world.backdrops[c] = new backdropsobj(world.backdropstexture[Level.dimgid[c]],Level.dpos[c],Level.dimgid[c]);
                }

                world.numtels = Level.numoftells;
                for (int c = 0; c < Level.numoftells; c++)
                {
                    // All teleporters share misstexture[0]. trect holds a position, which is
                    // passed to the constructor and then assigned again.
                    world.tels[c] = new teliporters(world.misstexture[0], new Vector2(Level.trect[c].X, Level.trect[c].Y));
                    world.tels[c].pos = Level.trect[c];
                    world.tels[c].tel_to = Level.ttel_to[c];
                    // Target map name and number exist only from version 1.4. Older teleporters
                    // keep only tel_to.
                    if (Level.Version >= 1.4f)
                    {
                        world.tels[c].mapname = Level.tellmap[c];
                        world.tels[c].num = Level.tellnum[c];
                    }
                }

                world.numofregions = Level.numofregions;
                for (int c = 0; c < Level.numofregions; c++)
                {
                    world.regions[c].rect = Level.regions[c].rect;
                    world.regions[c].id = Level.regions[c].id;
                    // gravid and type are read only for versions above 1.5. show is forced on for
                    // every loaded region.
                    if (Level.Version > 1.5)
                    {
                        world.regions[c].gravid = Level.regions[c].gravid;
                        world.regions[c].type = Level.regions[c].type;
                    }
                    world.regions[c].show = true;
                }
                // The player is stopped and placed at start_loc, raised by its sprite height. For
                // example, a start of (100, 400) with a 48-pixel-tall sprite puts pos at (100,
                // 352), so the sprite's bottom sits on the start point.
                world.player1.vel = Vector2.Zero;
                world.player1.pos = world.start_loc;
                world.player1.pos.Y -= world.player1.spriterect.Height;
                // Switches are rebuilt only from version 1.7. Each one's delay timer is cleared
                // and its timer set up through resettime after every field is copied.
                if (Level.Version >= 1.7f)
                {
                    world.numofswitchs = Level.numofswitchs;
                    for (int c = 0; c < Level.numofswitchs; c++)
                    {
                        // The switch texture is taken from the first column of the row chosen by
                        // the switch id.
                        world.switchs[c] = new switchobj(world.switchtexturs[Level.switchss[c].id,0], Level.switchss[c].pos,Level.switchss[c].id);
                        world.switchs[c].id = Level.switchss[c].id;
                        world.switchs[c].gravid = Level.switchss[c].gravid;
                        world.switchs[c].pos = Level.switchss[c].pos;
                        world.switchs[c].rect = Level.switchss[c].rect;
                        world.switchs[c].defalt = Level.switchss[c].defalt;
                        world.switchs[c].stick = Level.switchss[c].stick;
                        world.switchs[c].timer = Level.switchss[c].timer;
                        world.switchs[c].delay =Level.switchss[c].delay;
                        world.switchs[c].delaytimer = TimeSpan.Zero;
                        world.switchs[c].resettime(ref world);
                    }
                }
                // Level number, turrets (1.9) and npcs (2.0) follow the same pattern: each section
                // is read only when the file's version includes it.
                if (Level.Version >= 1.8f)
                {
                    world.currentmapnum = Level.levelnumber;
                }
                if (Level.Version >= 1.9f)
                {
                    world.numofturrets = Level.numofturrets;
                    for (int c = 0; c < world.numofturrets; c++)
                    {
                        // Turrets are built with the world and a position, then given the stored
                        // rate, range and speed.
                        world.turrets[c] = new autoturretobject(ref world, Level.turrets[c].pos);
                        world.turrets[c].firerate = Level.turrets[c].firerate;
                        world.turrets[c].proxsimity = Level.turrets[c].proxsimity;
                        world.turrets[c].speed = Level.turrets[c].speed;
                    }

                }
                if (Level.Version >= 2.0f)
                {
                    world.numofnpcs = Level.numofnpcs;
                    for (int c = 0; c < world.numofnpcs; c++)
                    {
                        // Loaded npcs always start alive, with their texture chosen by imgid from
                        // mobtexturs.
                        world.npcs[c] = new npc(world.mobtexturs[Level.Npcs[c].imgid],Level.Npcs[c].imgid);
                        world.npcs[c].pos = Level.Npcs[c].pos;
                        world.npcs[c].name = Level.Npcs[c].name;
                        world.npcs[c].talkid = Level.Npcs[c].talkid;
                        world.npcs[c].alive = true;
                        world.npcs[c].id = Level.Npcs[c].id;
                        world.npcs[c].gravfield = Level.Npcs[c].gravfield;
                    }
                }

                    // The container is disposed only on the storage-device path, the only path
                    // that opened it.
                    if (!(device == null) & loadfromstoragedevice)
                    {
                        container.Dispose();
                    }
                
            }
        }

        /// <summary>
        /// Writes Level as XML into the device's "Levels" container under the given file name.
        /// device must be non-null, and FileMode.Create replaces any existing file with that name.
        /// </summary>
        public void Save(StorageDevice device, string file)
        {

            // Open a storage container.
            StorageContainer container = device.OpenContainer("Levels");
            string path = Path.Combine(container.Path, file);

            FileStream stream = File.Open(path, FileMode.Create);
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Datuma));
                serializer.Serialize(stream, Level);
                
            }
            finally
            {
                stream.Close();
            }

            // Close the container, writing the file.
            container.Dispose();
        }

    }

    public struct gfield
    {
        public bool on;
        public int id;
        public bool active;
    }
    public struct lvlobj
    {
        public float maxamout;
        public int lvl;
        public float exp;
        public int nextexp;
        public float amount;
    }
    /// <summary>
    /// Turret settings as stored in a level. XmlSerializer writes only public fields, so
    /// bulletsprite, angle, origin and firetime never reach the file.
    /// </summary>
    public struct turretstr
    {
        public Vector2 pos;
        public int speed;
        public int firerate;
        public int proxsimity;
        Texture2D bulletsprite;
        double angle;
        Vector2 origin;
        TimeSpan firetime;
    }
}
