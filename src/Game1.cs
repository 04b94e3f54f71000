/*
 * Declares the state shared by the partial Game1 class: editor selection and drag fields read by
 * change_object, keyboard, pad and cursor states, fonts, textures and menu flags. The constructor
 * sets up the graphics device manager, gamer services, the content root, scale factors, the smoke
 * particle system and the cursor objects before Initialize runs.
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

using gravity_game.Particles;
using System.IO.IsolatedStorage;

using System.Xml.Serialization;


#endregion

namespace gravity_game
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        const int maxclounds = 10;
        int currenthelp = 0;

        public bool wasindemo = false;
        public float dumpoffset = 0;

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        worldobject world = new worldobject();
        scripts Scripts = new scripts();

        bool showtextbox = false;
        KeyboardState kb;
        KeyboardState lastkb;

        bool saverequest = false, loadrequest = false;
        IAsyncResult result;
        object statobj;

        Texture2D[] helps = new Texture2D[8];

        //title screen
        Vector2 lvlmenuoffset = Vector2.Zero;
        /// <summary>
        /// Its Y is added to the 50-pixel threshold in change_object; editor clicks above that line
        /// are ignored.
        /// </summary>
        Vector2 leoffset = Vector2.Zero;
        Buttons[] buttons = new Buttons[14];
        Texture2D crosshair;
        /// <summary>
        /// Index of the held item within its category's array, or -1 when nothing is held;
        /// change_object sets it on a left-click pick and resets it on release.
        /// </summary>
        int selected = -1;
        /// <summary>
        /// Index of the most recently held item, kept after release so change_object's link actions
        /// can target it; -1 means none.
        /// </summary>
        int lastselected = -1;
        /// <summary>
        /// tempoffset is item position minus cursor at grab time and tempoffset2 is world.offset at
        /// grab time; both feed the drag formula.
        /// </summary>
        Vector2 tempoffset = Vector2.Zero;
        Vector2 tempoffset2 = Vector2.Zero;
        Texture2D startloc;
        bool signinscreen = true;
        string lastname = "";

        Texture2D toolbar;
        SpriteFont Lindsey, font1;
        double flashtimer = 0;
        bool drawbuygame = false;
        SpriteFont menufont, LevelMenuFont;

        int creditoffset = -100;
        double lastfpstime;
        TimeSpan devicetime = new TimeSpan(),devicetime2 = new TimeSpan();
        float LevelEditorZoom = 1;
        TimeSpan changeintime = TimeSpan.Zero;

        GamePadState pad, lastpad, pad2, lastpad2;

        int levelset;

        System.Random randomnumber = new Random();
        int numberofclounds = 10;
        clouds[] Clouds;

        xboxmouse mouse; //mouse/touch pad
        xboxmouse lastmouse;

        TimeSpan lasttime;

        bool deltod = false, textbox = false;

        SpriteFont bigfont;
        Texture2D greenback;
        Dialog setdialog;
        infoclass info = new infoclass();
        bool showintro = true;
        Texture2D MovingBackdrop;
        Vector2 MovingBackdroppos = Vector2.Zero;
        string[] secretdis;
        KeyboardState menukey;

        byte menu_select = 1;
        byte menulevel;
        byte ingamemenulvl;
        /// <summary>
        /// Category code of the held or last-held item as assigned in change_object, such as 1 for
        /// objects, 9 for switches and 11 for NPCs.
        /// </summary>
        byte typeselected = 0;
        byte numbutts;
        short numselect = 0;

        bool changegrav = false;

        Vector2 clouds = Vector2.Zero;

        tempicon tmpicon;

        Color tran = new Color(255, 255, 255, 228);
        Color trannot = new Color(255, 255, 255, 128);
        Color transel = new Color(0, 0, 200, 220);
        Color transmall = new Color(255, 255, 255, 220);

        SpriteFont consolasfont;
        bool exitreqest = false;

        tutorial tut = new tutorial();


        Vector2 tempgrav = Vector2.Zero;

        int savenumber = 0;

        Texture2D cloudsbackdrop;

        double showmsgtimer = 0;

        Texture2D signin;
        Texture2D Controles;
        PlayerIndex lastindex;
        bool GetPlayerSignIn = false, showcontroles = false;

        bool inlevelediter = false;
        bool gamemode;
        bool gamemenu = true;

        float outfps;
        float totalfps;
        bool firstload;
        bool selectingdevice = false, selectingdevice2 = false;
        bool ingamemenu = false;
        double percompleate;
        byte totalsecretsfound;
        byte levelscompleate;

        public float textscale = 1;

        Vector2 dumpmouse = Vector2.Zero;

        string lastplayername;
        bool playersignedin = false;
        Rectangle viewport;
        Vector2 drawscale = Vector2.Zero;
        bool firstload2;
        Rectangle topbar;
        Rectangle botbar;

        public bool drawfps = false;
        /// <summary>
        /// Read-only access to the private spriteBatch field for code outside this class.
        /// </summary>
        public SpriteBatch SpriteBatch
        {
            get
            {
                return spriteBatch;
            }
        }

        Texture2D tilesafe;
        Texture2D tutt;
        float fps;
        Texture2D splashscreen;
        bool ShowSplashScreen = false;
        SpriteFont tutfont;
        Vector2 scale2 = Vector2.Zero;
        bool shownotbuy = false;
        bool creaditmode;
        bool hasloaded = false;
        bool leveleditermenus = false;
        int leveleditnumber = 0;  // what level are we editing

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // Registered as a component so gamer services are updated with the game loop.
            Components.Add(new GamerServicesComponent(this));
            Content.RootDirectory = "Content";
            Window.Title = "The Gravity Effect V 2.5";
            // Scale factors against 800x470 and 1280x728 reference sizes, taken from the preferred
            // back-buffer size at construction; for a 1280x720 buffer, world.scale is (1.6, about
            // 1.53), drawscale is a uniform (1.6, 1.6) because its Y copies X, and scale2 is (1.0,
            // about 0.99).
            world.scale.X =graphics.PreferredBackBufferWidth / 800f;
            world.scale.Y = graphics.PreferredBackBufferHeight / 470f;
            drawscale = world.scale;
            drawscale.Y = world.scale.X;
            scale2.X = graphics.PreferredBackBufferWidth / 1280f;
            scale2.Y = graphics.PreferredBackBufferHeight / 728f;

            // Added to Components so XNA updates and draws the smoke system each frame without
            // explicit calls.
            world.smoke = new
            ExplosionSmokeParticleSystem(this, 2, "imgs\\particals\\smoke");
            Components.Add(world.smoke);



            // Both the current and previous cursor states are sized to the preferred back buffer.
            mouse = new xboxmouse(new Vector2(graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight)); // mouse position on the 360
            lastmouse = new xboxmouse(new Vector2(graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight));
        }
        protected override void Initialize()
        {
           
            // base.Initialize initializes the registered components and calls LoadContent, so it
            // has to stay.
            base.Initialize();

        }
    }
}
