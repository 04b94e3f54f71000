/*
 * Central game state that the rest of the game passes around by ref. It holds fixed-capacity
 * entity arrays paired with live counts, texture tables, best-time, secret and completion tables,
 * and the save and audio managers. The constructor allocates all of these, marks which secret
 * slots each level uses, and creates the audio engine with music off. reset clears a player's
 * progress and feature limits. SetVibration starts gamepad rumble and UpdateVibration stops it
 * once its delay has passed. The dec overloads move a value toward zero without crossing it.
 */
namespace gravity_game
{   
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;
    using Microsoft.Xna.Framework.Storage;

    using gravity_game.Particles;

    public class worldobject
    {
        /// <summary>
        /// vibrationdelay and vibrationtimer are in milliseconds of game time. laststrenght holds
        /// the small motor in X and the large motor in Y.
        /// </summary>
        float vibrationdelay = 1f;
        public PlayerIndex newindex;
        double vibrationtimer = 0;
        Vector2 laststrenght;
        public bool zoomout;
        public bool dozoom;

        /// <summary>
        /// The level slot used by the exit teleporter: for the time tables it is combined with
        /// yourlevelsoffset, and CompleatedLevels uses it alone.
        /// </summary>
        public int lastlevelselect = 0;
        public int lvlselected = 0;

        //set up save and load managers
        public maingamesave MainSave;
        public savestateclass states = new savestateclass();

        //particle systems
        public ParticleSystem smoke;

        public Vector2 scale;

        public audioengin AudioEngine;

        public SaveGameData saveload;

        //it quite important that its public
        public StorageDevice Maindevice;
        public StorageDevice LevelDevice;
        public bool savereq;
        public bool loadreq;

        //Feature control
        public int gamemaxplatforms;
        public int gamemaxobjs;
        public int gamemaxbackdrops;
        public int gamemaxturrents;
        public int gamemaxtel;
        public int gamemaxswitchs;
        public bool unlockleveleditor;

        /// <summary>
        /// BestTimes is indexed [level, rank], with rank 0 the fastest and TimeSpan.Zero an empty
        /// rank. BestTimesName holds the matching names.
        /// </summary>
        public TimeSpan[,] BestTimes;
        public string[,] BestTimesName;
        /// <summary>
        /// Both tables are [level, slot]. secretsuse marks which slots exist in a level, and
        /// secrets marks the ones the player has found.
        /// </summary>
        public bool[,] secrets;
        public bool[,] secretsuse;
        public bool[] CompleatedLevels;

        public float zoomoutscale = 0.1f;
        public float zoominscale = 1f;

        /// <summary>
        /// Capacities of the entity arrays allocated in the constructor.
        /// </summary>
        public int maxplatforms = 200;
        public int maxobjs = 90;
        public int maxgravfields = 100;
        public int maxbackdrops = 800;
        public int maxregions = 20; 
        public int maxturrents = 50;
        public int maxtels = 40;
        public int maxswitchs = 50;
        public int maxnpcs = 50;

        public int gamemaxgravfields = 100;
        public int gamemaxregions = 20;
        public int gamemaxnpcs = 50;

        /// <summary>
        /// The time-table row used when a teleporter leads to another map.
        /// </summary>
        public int currentmapnum = 0;
        public bool yourlevels = false;
        public byte yourlevelsoffset = 0;
        /// <summary>
        /// When null, map names from teleporters are loaded as given; otherwise this directory and
        /// a backslash are put in front.
        /// </summary>
        public string leveldir = null;
            
        /// <summary>
        /// Each array is paired with a count, and the loops shown iterate up to the count rather
        /// than the array length.
        /// </summary>
        public gravityfield[] gravfields;
        public int numberofgravfields;
        public gameplatform[] platforms;
        public int numberofplatforms;
        public gameobject[] objs;
        public int numberofobs;
        public teliporters[] tels;
        public int numtels;
        public backdropsobj[] backdrops;
        public int numofbackdrops;
        public region[] regions; //used to show and hide a background for night and day ect
        public int numofregions; //amount of region objects
        public switchobj[] switchs;
        public int numofswitchs;
        public autoturretobject[] turrets;
        public int numofturrets;
        public npc[] npcs;
        public int numofnpcs;

        public Vector2 grav;
        public Vector2 start_loc;
        public Vector2 offset;

        public Texture2D[] platformtextures;
        public Texture2D[] objtextures;
        public Texture2D[] gravtexture;
        public Texture2D[] backdropstexture;
        public Texture2D[] misstexture;
        public Texture2D[,] switchtexturs;
        public Texture2D[] mobtexturs;
        public Texture2D[] buttontextures;

        public float air_ris = 0.013333334f;
        public TimeSpan leveltimestart;
        public float version = 2.5f;

        public mobobj player1;

        public string currentmap;

        public Vector2 checkpoint = Vector2.Zero;
        /// <summary>
        /// Compared against "Level Select" to decide whether runs are timed and recorded.
        /// </summary>
        public string currentgame = null;

        public DrawMovingText drawtext = new DrawMovingText();
        public storymode story = new storymode();

        public bool releaseplayer = true;
        public Vector2 oldplayerloc = Vector2.Zero;

        public Vector2 xboxoffset = Vector2.Zero;

        public worldobject()
        {

            // Default gravity of 9.81 along positive Y, which is downward in screen coordinates.
            grav.Y = 9.81f;
            grav.X = 0;

            platforms = new gameplatform[maxplatforms];
            objs = new gameobject[maxobjs];
            gravfields = new gravityfield[maxgravfields];
            backdrops = new backdropsobj[maxbackdrops];
            regions = new region[maxregions];
            tels = new teliporters[maxtels];
            switchs = new switchobj[maxswitchs];
            turrets = new autoturretobject[maxturrents];
            npcs = new npc[maxnpcs];
            offset.X = 400;
            offset.Y = 220;
            platformtextures = new Texture2D[23];
            objtextures = new Texture2D[12];
            gravtexture = new Texture2D[1];
            backdropstexture = new Texture2D[74];
            misstexture = new Texture2D[25];
            // Four switch styles, each with a released texture (column 0) and a pressed texture
            // (column 1).
            switchtexturs = new Texture2D[4,2];
            mobtexturs = new Texture2D[5];
            buttontextures = new Texture2D[14];

            BestTimes = new TimeSpan[60, 3];
            BestTimesName = new string[60, 3];

            secrets = new bool[40, 17];
            secretsuse = new bool[40, 17];
            CompleatedLevels = new bool[40];

            // The time tables have 60 rows, while the completion and secret tables have 40, so the
            // inner block only runs for the first 40.
            for (int x = 0; x < 60; x++)
            {
                for (int x2 = 0; x2 < 3; x2++)
                {
                    BestTimes[x, x2] = TimeSpan.Zero;
                    BestTimesName[x, x2] = "";
                }

                if (x < 40)
                {
                    CompleatedLevels[x] = false;
                    for (int d = 0; d < 17; d++)
                    {
                        secrets[x, d] = false;
                        secretsuse[x, d] = false;
                    }
                }
            }


            // Marks the secret slots each level uses. Levels 12, 27 and 30 to 39 get none here.
            secretsuse[0, 0] = true;
            secretsuse[0, 10] = true;
            secretsuse[0, 9] = true;

            secretsuse[1, 9] = true;
            secretsuse[1, 4] = true;

            secretsuse[2, 4] = true;
            secretsuse[2, 9] = true;

            secretsuse[3, 4] = true;

            secretsuse[4, 10] = true;
            secretsuse[4, 11] = true;

            secretsuse[5, 10] = true;

            secretsuse[6, 5] = true;
            secretsuse[6, 6] = true;

            secretsuse[7, 13] = true;

            secretsuse[8, 1] = true;

            secretsuse[9, 14] = true;
            secretsuse[9, 10] = true;

            secretsuse[10, 9] = true;

            secretsuse[11, 16] = true;
            secretsuse[11, 15] = true;
            secretsuse[11, 0] = true;

            secretsuse[13, 11] = true;
            secretsuse[13, 7] = true;
            secretsuse[13, 6] = true;

            secretsuse[14, 2] = true;

            secretsuse[15, 10] = true;

            secretsuse[16, 12] = true;
            secretsuse[16, 8] = true;

            secretsuse[17, 3] = true;
            secretsuse[17, 10] = true;
            secretsuse[17, 9] = true; 

            secretsuse[18, 10] = true;

            secretsuse[19, 6] = true;

            secretsuse[20, 10] = true;

            secretsuse[21, 3] = true;
            secretsuse[21, 2] = true;
            secretsuse[21, 1] = true;
            secretsuse[21, 10] = true;

            secretsuse[22, 3] = true;

            secretsuse[23, 5] = true;

            secretsuse[24, 0] = true;
            secretsuse[24, 10] = true;

            secretsuse[25, 1] = true;
            secretsuse[25, 2] = true;

            secretsuse[26, 9] = true;

            secretsuse[28, 4] = true;
            secretsuse[28, 9] = true;

            secretsuse[29, 10] = true;  


            this.MainSave = new maingamesave();

            // false loads all cues but leaves the music silent until Run is called with play true.
            this.AudioEngine = new audioengin(false);


        }

        /// <summary>
        /// Needs player1 to be set. Best times and secretsuse are left alone, the gravity-field and
        /// region limits go to their capacities, and every other limit drops to zero.
        /// </summary>
        public void reset()
        {
            player1.reset();

            for (int x = 0; x < 40; x++)
            {
                CompleatedLevels[x] = false;
            }           

            this.lvlselected = 0;
            for (int x = 0; x < 40; x++)
            {
                for (int d = 0; d < 17; d++)
                {
                    secrets[x, d] = false;
                }
            }


            gamemaxplatforms = 0;
            gamemaxobjs = 0;
            gamemaxgravfields = maxgravfields;
            gamemaxbackdrops = 0;
            gamemaxregions = maxregions;
            gamemaxturrents = 0;
            gamemaxnpcs = 0;
            gamemaxtel = 0;
            gamemaxswitchs = 0;
            unlockleveleditor = false;
        }

        /// <summary>
        /// Strengths above 1 are clamped to 1, and a negative strength keeps that motor's previous
        /// value. For example, sm -1 with lm 0.5 changes only the large motor. delay is in
        /// milliseconds.
        /// </summary>
        public void SetVibaration(float sm, float lm, float delay, GameTime time)
        {
            if (sm > 1)
            {
                sm = 1;
            }

            if (lm > 1)
            {
                lm = 1;
            }

            if (sm >= 0)
            {
                laststrenght.X = sm;
            }

            if (lm >= 0)
            {
                laststrenght.Y = lm;
            }

            GamePad.SetVibration(newindex, laststrenght.X, laststrenght.Y);
            vibrationtimer = time.TotalGameTime.TotalMilliseconds;
            vibrationdelay = delay;
        }

        public void UpdateVibration(GameTime time)
        {         
            // Once the delay has passed, every call sets both motors to zero again.
            if (vibrationtimer + vibrationdelay <= time.TotalGameTime.TotalMilliseconds)
            {
                GamePad.SetVibration(newindex, 0, 0);
            }
        }


        /// <summary>
        /// Returns the absolute value.
        /// </summary>
        public float makepositive(float num)
        {
            if (num < 0)
                num *= -1;
            else
                return num;

            return num;
        }

        /// <summary>
        /// Moves num1 toward zero by num2 and stops at zero. For example, dec(5, 3) is 2, dec(2, 3)
        /// is 0 and dec(-2, 3) is 0.
        /// </summary>
        public int dec(int num1, byte num2)
        {
            if (num1 > 0)
            {
                num1 -= num2;

                if (num1 < 0)
                {
                    num1 = 0;
                }
            }
            else
            {
                num1 += num2;

                if (num1 > 0)
                {
                    num1 = 0;
                }
            }

            return num1;
        }

        /// <summary>
        /// Each component moves toward zero by the size of the matching component of num2, stopping
        /// at zero. For example, (3, -1) with (1, 2) gives (2, 0).
        /// </summary>
        public Vector2 dec(Vector2 num1, Vector2 num2)
        {
            num2.X = makepositive(num2.X);
            num2.Y = makepositive(num2.Y);

            if (num1.X > 0)
            {
                num1.X -= num2.X;

                if (num1.X < 0)
                {
                    num1.X = 0;
                }
            }
            else
            {
                num1.X += num2.X;

                if (num1.X > 0)
                {
                    num1.X = 0;
                }
            }

            if (num1.Y > 0)
            {
                num1.Y -= num2.Y;

                if (num1.Y < 0)
                {
                    num1.Y = 0;
                }
            }
            else
            {
                num1.Y += num2.Y;

                if (num1.Y > 0)
                {
                    num1.Y = 0;
                }
            }

            return num1;
        }

        /// <summary>
        /// The step is the size of num2 divided by 60. For example, dec(1, 30) is 0.5 and dec(-0.2,
        /// 30) is 0.
        /// </summary>
        public float dec(float num1, float num2)
        {
            num2 = makepositive(num2);

            if (num1 > 0)
            {
                num1 -= (num2 / 60);

                if (num1 < 0)
                {
                    num1 = 0;
                }
            }
            else
            {
                num1 += (num2 / 60);

                if (num1 > 0)
                {
                    num1 = 0;
                }
            }

            return num1;
        }

        /// <summary>
        /// Unlike the float-float overload, the full num2 is applied in one step.
        /// </summary>
        public float dec(float num1, byte num2)
        {
            if (num1 > 0)
            {
                num1 -= (num2);

                if (num1 < 0)
                {
                    num1 = 0;
                }
            }
            else
            {
                num1 += (num2);

                if (num1 > 0)
                {
                    num1 = 0;
                }
            }

            return num1;
        }


        /// <summary>
        /// Returns -1, 1 or 0 by the sign of innum.
        /// </summary>
        public float getsign(float innum)
        {
            if (innum < 0)
            {
                return -1;
            }
            else if (innum > 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }


    }
}
