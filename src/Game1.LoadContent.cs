/*
 * Loads the game's textures and fonts through the content manager into Game1 fields and the
 * world's texture tables, then builds the objects that need them. Screen bar rectangles come from
 * the device viewport and world.scale. Eight cloud objects are made from the cloud textures, and
 * the editor toolbar buttons are placed at scaled positions. Last, the player object is created
 * with its animations and its dialog and save helpers. The tables are filled by fixed integer
 * slots, so where each load sits decides which asset a given index selects.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using rsgameunit;


namespace gravity_game
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>

    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// XNA calls LoadContent once, after Initialize and before the first Update or Draw, so
        /// GraphicsDevice and Content are ready here. Any missing asset makes Content.Load throw a
        /// ContentLoadException, which stops every load after that line.
        /// </summary>
        protected override void LoadContent()
        {
            // Eight help pages go into helps[0] to helps[7], so the helps array must have at least
            // eight slots or the later assignments throw IndexOutOfRangeException.
            helps[0] = Content.Load<Texture2D>("imgs\\gui\\help1"); // help
            helps[1] = Content.Load<Texture2D>("imgs\\gui\\help2"); // help
            helps[2] = Content.Load<Texture2D>("imgs\\gui\\help3"); // help
            helps[3] = Content.Load<Texture2D>("imgs\\gui\\help4"); // help
            helps[4] = Content.Load<Texture2D>("imgs\\gui\\help5"); // help
            helps[5] = Content.Load<Texture2D>("imgs\\gui\\help6"); // help
            helps[6] = Content.Load<Texture2D>("imgs\\gui\\help7"); // help
            helps[7] = Content.Load<Texture2D>("imgs\\gui\\help8"); // help
            tutfont = Content.Load<SpriteFont>("fonts\\spritefont5"); // ingame tutoial
            greenback = Content.Load<Texture2D>("imgs\\gui\\greenback"); // ingame tutoial
            signin = Content.Load<Texture2D>("imgs\\gui\\signin"); // main menu
            Controles = Content.Load<Texture2D>("imgs\\gui\\controles"); // controles
            tilesafe = Content.Load<Texture2D>("imgs\\gui\\tilesafearea"); // Ruler
            consolasfont = Content.Load<SpriteFont>("fonts\\menufont"); // Edit Level
            Lindsey = Content.Load<SpriteFont>("fonts\\lyndsey"); // text display years
            LevelMenuFont = Content.Load<SpriteFont>("fonts\\spritefont4"); // Text displays on Edit Level Menu
            // Copies the device viewport into a Rectangle so the bar layout below can be derived
            // from it without touching the device's own viewport.
            viewport = new Rectangle(graphics.GraphicsDevice.Viewport.X, graphics.GraphicsDevice.Viewport.Y, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
            tutt = Content.Load<Texture2D>("imgs\\gui\\tutorial");
            // Rectangle is a struct, so topbar and botbar start as independent copies of viewport,
            // and changing their fields leaves viewport unchanged.
            topbar = viewport;
            // The bar height is 70 units scaled by world.scale.Y and truncated by the int cast.
            // With a scale of 0.75 this is 52.5, which becomes 52.
            topbar.Height = (int)((70) * world.scale.Y);
            botbar = viewport;
            botbar.Height = (int)((50) * world.scale.Y);
            // Puts the bottom bar flush against the bottom edge. For a 720-pixel-high viewport and
            // scale 1, the height is 50 and Y is 670.
            botbar.Y = viewport.Height - botbar.Height;
            // The top bar is stretched by the vertical offset after it is scaled, so the offset
            // itself is not scaled. With scale 1 and leoffset.Y of 20, the final height is 90.
            topbar.Height += (int)leoffset.Y;
            // Load Imgs
            font1 = Content.Load<SpriteFont>("fonts\\spritefont1"); // main menu font
            menufont = Content.Load<SpriteFont>("fonts\\spritefont2"); // main menu font
            bigfont = Content.Load<SpriteFont>("fonts\\bigfont"); // menu to edit
            // The SpriteBatch is made from the device, not from Content, so it is not one of the
            // assets the content manager loads.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            crosshair = Content.Load<Texture2D>("imgs\\icons\\crosshair");
            toolbar = Content.Load<Texture2D>("imgs\\icons\\toolbar");
            startloc = Content.Load<Texture2D>("imgs\\objs\\startloc");
            splashscreen = Content.Load<Texture2D>("imgs\\gui\\splashscreen");
            // The eight cloud textures fill slots 0 to 7, so maxclounds must be at least 8 for
            // these assignments and the loop below.
            Texture2D[] texs = new Texture2D[maxclounds];
            texs[0] = Content.Load<Texture2D>("imgs\\backdrops\\clound1");
            texs[1] = Content.Load<Texture2D>("imgs\\backdrops\\clound2");
            texs[2] = Content.Load<Texture2D>("imgs\\backdrops\\clound3");
            texs[3] = Content.Load<Texture2D>("imgs\\backdrops\\clound4");
            texs[4] = Content.Load<Texture2D>("imgs\\backdrops\\clound5");
            texs[5] = Content.Load<Texture2D>("imgs\\backdrops\\clound6");
            texs[6] = Content.Load<Texture2D>("imgs\\backdrops\\clound7");
            texs[7] = Content.Load<Texture2D>("imgs\\backdrops\\clound8");
            Clouds = new clouds[maxclounds];
            int index = 0;
            // The two nested loops run 4 × 2 = 8 times and only count. The running index, not i or
            // j, picks both the cloud slot and its texture.
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    // C# evaluates the array index on the left before the right side, so
                    // Clouds[index] and texs[index++] use the same value before it goes up. For
                    // example, the first pass fills Clouds[0] from texs[0] and leaves index at 1,
                    // and the last pass fills Clouds[7] from texs[7]. Every cloud gets the same
                    // random source and viewport.
                    Clouds[index] = new clouds(randomnumber, texs[index++], viewport);
                }

            }
            // Platform textures take slots 0 to 19: eleven platform images, then grass variants in
            // 11 to 18 and a ground image in 19. That is twenty entries, the same count passed to
            // the platform toolbar button.
            world.platformtextures[0] = Content.Load<Texture2D>("imgs\\objs\\platform1");
            world.platformtextures[1] = Content.Load<Texture2D>("imgs\\objs\\platform2");
            world.platformtextures[2] = Content.Load<Texture2D>("imgs\\objs\\platform3");
            world.platformtextures[3] = Content.Load<Texture2D>("imgs\\objs\\platform4");
            world.platformtextures[4] = Content.Load<Texture2D>("imgs\\objs\\platform5");
            world.platformtextures[5] = Content.Load<Texture2D>("imgs\\objs\\platform6");
            world.platformtextures[6] = Content.Load<Texture2D>("imgs\\objs\\platform7");
            world.platformtextures[7] = Content.Load<Texture2D>("imgs\\objs\\platform8");
            world.platformtextures[8] = Content.Load<Texture2D>("imgs\\objs\\platform9");
            world.platformtextures[9] = Content.Load<Texture2D>("imgs\\objs\\platform10");
            world.platformtextures[10] = Content.Load<Texture2D>("imgs\\objs\\platform11");
            // grass
            world.platformtextures[11] = Content.Load<Texture2D>("imgs\\objs\\grass");
            // The grass1l and grass1r variants sit right after grass1 at 13 and 14. Inserting or
            // reordering a load here shifts the asset that every later index selects.
            world.platformtextures[12] = Content.Load<Texture2D>("imgs\\objs\\grass1");
            world.platformtextures[13] = Content.Load<Texture2D>("imgs\\objs\\grass1l");
            world.platformtextures[14] = Content.Load<Texture2D>("imgs\\objs\\grass1r");
            world.platformtextures[15] = Content.Load<Texture2D>("imgs\\objs\\grass2");
            world.platformtextures[16] = Content.Load<Texture2D>("imgs\\objs\\grass3");
            world.platformtextures[17] = Content.Load<Texture2D>("imgs\\objs\\grass4");
            world.platformtextures[18] = Content.Load<Texture2D>("imgs\\objs\\grass5");
            // The same asset name is loaded again into backdropstexture[55]. ContentManager caches
            // assets by name, so both slots hold the same Texture2D instance.
            world.platformtextures[19] = Content.Load<Texture2D>("imgs\\backdrops\\groundbackdrop");
            // Object textures take slots 0 to 11, twelve in all, the same count passed to the
            // objects toolbar button.
            world.objtextures[0] = Content.Load<Texture2D>("imgs\\objs\\box1");
            world.objtextures[1] = Content.Load<Texture2D>("imgs\\objs\\obj1");
            world.objtextures[2] = Content.Load<Texture2D>("imgs\\objs\\obj2");
            world.objtextures[3] = Content.Load<Texture2D>("imgs\\objs\\obj3");
            world.objtextures[4] = Content.Load<Texture2D>("imgs\\objs\\obj4");
            world.objtextures[5] = Content.Load<Texture2D>("imgs\\objs\\obj5");
            world.objtextures[6] = Content.Load<Texture2D>("imgs\\objs\\obj6");
            world.objtextures[7] = Content.Load<Texture2D>("imgs\\objs\\obj7");
            world.objtextures[8] = Content.Load<Texture2D>("imgs\\objs\\obj8");
            world.objtextures[9] = Content.Load<Texture2D>("imgs\\objs\\obj9");
            world.objtextures[10] = Content.Load<Texture2D>("imgs\\objs\\obj10");
            world.objtextures[11] = Content.Load<Texture2D>("imgs\\objs\\largbin");
            // Background
            world.backdropstexture[0] = Content.Load<Texture2D>("imgs\\backdrops\\black");
            // Backdrop textures fill slots 0 to 73, seventy-four entries, the same count passed to
            // the backdrops toolbar button. Slots must stay contiguous, since the count alone
            // cannot skip a gap.
            world.backdropstexture[1] = Content.Load<Texture2D>("imgs\\backdrops\\black1");
            world.backdropstexture[2] = Content.Load<Texture2D>("imgs\\backdrops\\black2");
            world.backdropstexture[3] = Content.Load<Texture2D>("imgs\\backdrops\\white1");
            world.backdropstexture[4] = Content.Load<Texture2D>("imgs\\backdrops\\white");
            world.backdropstexture[5] = Content.Load<Texture2D>("imgs\\backdrops\\danger");
            world.backdropstexture[6] = Content.Load<Texture2D>("imgs\\backdrops\\bg1");
            world.backdropstexture[7] = Content.Load<Texture2D>("imgs\\backdrops\\bg2");
            world.backdropstexture[8] = Content.Load<Texture2D>("imgs\\backdrops\\bg3");
            world.backdropstexture[9] = Content.Load<Texture2D>("imgs\\backdrops\\bg4");
            world.backdropstexture[10] = Content.Load<Texture2D>("imgs\\backdrops\\bg5");
            world.backdropstexture[11] = Content.Load<Texture2D>("imgs\\backdrops\\bg6");
            world.backdropstexture[12] = Content.Load<Texture2D>("imgs\\backdrops\\bg7");
            world.backdropstexture[13] = Content.Load<Texture2D>("imgs\\backdrops\\bg8");
            world.backdropstexture[14] = Content.Load<Texture2D>("imgs\\backdrops\\bg9");
            world.backdropstexture[15] = Content.Load<Texture2D>("imgs\\backdrops\\bg10");
            world.backdropstexture[16] = Content.Load<Texture2D>("imgs\\backdrops\\bg11");
            world.backdropstexture[17] = Content.Load<Texture2D>("imgs\\backdrops\\bg12");
            world.backdropstexture[18] = Content.Load<Texture2D>("imgs\\backdrops\\bg13");
            world.backdropstexture[19] = Content.Load<Texture2D>("imgs\\backdrops\\bg14");
            world.backdropstexture[20] = Content.Load<Texture2D>("imgs\\backdrops\\llight");
            world.backdropstexture[21] = Content.Load<Texture2D>("imgs\\backdrops\\light");
            world.backdropstexture[22] = Content.Load<Texture2D>("imgs\\backdrops\\light2");
            world.backdropstexture[23] = Content.Load<Texture2D>("imgs\\backdrops\\linehor");
            world.backdropstexture[24] = Content.Load<Texture2D>("imgs\\backdrops\\linever");
            // new
            world.backdropstexture[25] = Content.Load<Texture2D>("imgs\\backdrops\\whitebackdrop");
            world.backdropstexture[26] = Content.Load<Texture2D>("imgs\\backdrops\\pc");
            world.backdropstexture[27] = Content.Load<Texture2D>("imgs\\backdrops\\mointer2");
            world.backdropstexture[28] = Content.Load<Texture2D>("imgs\\backdrops\\moniter");
            world.backdropstexture[29] = Content.Load<Texture2D>("imgs\\backdrops\\plug1");
            world.backdropstexture[30] = Content.Load<Texture2D>("imgs\\backdrops\\plug2");
            world.backdropstexture[31] = Content.Load<Texture2D>("imgs\\backdrops\\sockets");
            world.backdropstexture[32] = Content.Load<Texture2D>("imgs\\backdrops\\table");
            world.backdropstexture[33] = Content.Load<Texture2D>("imgs\\backdrops\\desk2");
            world.backdropstexture[34] = Content.Load<Texture2D>("imgs\\backdrops\\fileingcabinet");
            world.backdropstexture[35] = Content.Load<Texture2D>("imgs\\backdrops\\fireext");
            world.backdropstexture[36] = Content.Load<Texture2D>("imgs\\backdrops\\waterdrink");
            world.backdropstexture[37] = Content.Load<Texture2D>("imgs\\backdrops\\vent");
            world.backdropstexture[38] = Content.Load<Texture2D>("imgs\\backdrops\\plant");
            world.backdropstexture[39] = Content.Load<Texture2D>("imgs\\backdrops\\texturebackdrop");
            world.backdropstexture[40] = Content.Load<Texture2D>("imgs\\backdrops\\brickwall");
            world.backdropstexture[41] = Content.Load<Texture2D>("imgs\\backdrops\\sky");
            world.backdropstexture[42] = Content.Load<Texture2D>("imgs\\backdrops\\bush");
            world.backdropstexture[43] = Content.Load<Texture2D>("imgs\\backdrops\\labtest");
            world.backdropstexture[44] = Content.Load<Texture2D>("imgs\\backdrops\\bran1");
            world.backdropstexture[45] = Content.Load<Texture2D>("imgs\\backdrops\\bran2");
            world.backdropstexture[46] = Content.Load<Texture2D>("imgs\\backdrops\\bran3");
            world.backdropstexture[47] = Content.Load<Texture2D>("imgs\\backdrops\\bran4");
            world.backdropstexture[48] = Content.Load<Texture2D>("imgs\\backdrops\\bran5");
            world.backdropstexture[49] = Content.Load<Texture2D>("imgs\\backdrops\\stump1");
            world.backdropstexture[50] = Content.Load<Texture2D>("imgs\\backdrops\\stump2");
            world.backdropstexture[51] = Content.Load<Texture2D>("imgs\\backdrops\\dangerlab");
            world.backdropstexture[52] = Content.Load<Texture2D>("imgs\\backdrops\\dangerlab1");
            world.backdropstexture[53] = Content.Load<Texture2D>("imgs\\backdrops\\greenbackdrop");
            world.backdropstexture[54] = Content.Load<Texture2D>("imgs\\backdrops\\greenbackdropsmall");
            world.backdropstexture[55] = Content.Load<Texture2D>("imgs\\backdrops\\groundbackdrop");
            world.backdropstexture[56] = Content.Load<Texture2D>("imgs\\backdrops\\cloud");
            world.backdropstexture[57] = Content.Load<Texture2D>("imgs\\backdrops\\treetop");
            world.backdropstexture[58] = Content.Load<Texture2D>("imgs\\backdrops\\treetruck");
            world.backdropstexture[59] = Content.Load<Texture2D>("imgs\\backdrops\\bush2");
            world.backdropstexture[60] = Content.Load<Texture2D>("imgs\\backdrops\\bush3");
            world.backdropstexture[61] = Content.Load<Texture2D>("imgs\\backdrops\\treetop1");
            world.backdropstexture[62] = Content.Load<Texture2D>("imgs\\backdrops\\speaker");
            world.backdropstexture[63] = Content.Load<Texture2D>("imgs\\backdrops\\pannel1");
            world.backdropstexture[64] = Content.Load<Texture2D>("imgs\\backdrops\\pannel2");
            world.backdropstexture[65] = Content.Load<Texture2D>("imgs\\backdrops\\pannel3");
            world.backdropstexture[66] = Content.Load<Texture2D>("imgs\\backdrops\\pannel4");
            world.backdropstexture[67] = Content.Load<Texture2D>("imgs\\backdrops\\pannel5");
            world.backdropstexture[68] = Content.Load<Texture2D>("imgs\\backdrops\\pannel6");
            world.backdropstexture[69] = Content.Load<Texture2D>("imgs\\backdrops\\pannel7");
            world.backdropstexture[70] = Content.Load<Texture2D>("imgs\\backdrops\\pannel8");
            world.backdropstexture[71] = Content.Load<Texture2D>("imgs\\backdrops\\pannel9");
            world.backdropstexture[72] = Content.Load<Texture2D>("imgs\\backdrops\\pannel10");
            world.backdropstexture[73] = Content.Load<Texture2D>("imgs\\backdrops\\pannel11");
            // Only slot 0 of the gravity texture table is filled here.
            world.gravtexture[0] = Content.Load<Texture2D>("imgs\\objs\\gravfield");
            // The miscellaneous table mixes icons, menu art, GUI bars and mob images in slots 0 to
            // 24. Its index says nothing about the kind of image, so each slot number must be kept
            // as is.
            world.misstexture[0] = Content.Load<Texture2D>("imgs\\icons\\tel");
            world.misstexture[1] = Content.Load<Texture2D>("imgs\\objs\\regoin");
            world.misstexture[2] = Content.Load<Texture2D>("imgs\\menus\\mainmenu1024");
            world.misstexture[3] = Content.Load<Texture2D>("imgs\\menus\\menutxtback");
            world.misstexture[4] = Content.Load<Texture2D>("imgs\\menus\\textboxbg");
            world.misstexture[5] = Content.Load<Texture2D>("imgs\\gui\\energybar");
            world.misstexture[6] = Content.Load<Texture2D>("imgs\\gui\\energybarbg");
            world.misstexture[7] = Content.Load<Texture2D>("imgs\\menus\\ingames");
            world.misstexture[8] = Content.Load<Texture2D>("imgs\\gui\\lvlicon");
            world.misstexture[9] = Content.Load<Texture2D>("imgs\\gui\\caritorscreen");
            world.misstexture[10] = Content.Load<Texture2D>("imgs\\mobs\\forcegravity");
            world.misstexture[11] = Content.Load<Texture2D>("imgs\\objs\\turreimg");
            world.misstexture[12] = Content.Load<Texture2D>("imgs\\objs\\bullet");
            world.misstexture[13] = Content.Load<Texture2D>("imgs\\icons\\rad");
            world.misstexture[14] = Content.Load<Texture2D>("imgs\\gui\\talksystembackdrop");
            world.misstexture[15] = Content.Load<Texture2D>("imgs\\gui\\coddebylanvevio");
            world.misstexture[16] = Content.Load<Texture2D>("imgs\\gui\\zalneto");
            
            // Slots 17 and 22 hold two variants of the same backdrop family, and slot 23 holds a
            // plain image. Their positions must match whatever index is used to draw them.
            world.misstexture[17] = Content.Load<Texture2D>("imgs\\gui\\0101backdrop");
            world.misstexture[18] = Content.Load<Texture2D>("imgs\\gui\\textbackdrop");
            world.misstexture[19] = Content.Load<Texture2D>("imgs\\menus\\padlock");
            world.misstexture[20] = Content.Load<Texture2D>("imgs\\mobs\\tire");
            world.misstexture[21] = Content.Load<Texture2D>("imgs\\mobs\\gravbot");
            world.misstexture[22] = Content.Load<Texture2D>("imgs\\gui\\0101backdrop2");
            world.misstexture[23] = Content.Load<Texture2D>("imgs\\gui\\plainblak");
          
            // Slot 24 comes after the 24 slots above, so the table needs at least 25 entries.
            world.misstexture[24] = Content.Load<Texture2D>("imgs\\gui\\lvliconcom");

            // switchs
            world.switchtexturs[0, 1] = Content.Load<Texture2D>("imgs\\objs\\switchon");
            // The switch table is indexed as [direction, state]. The second index is 1 for the
            // switchon images and 0 for the switchoff images. The first index runs 0 to 3 for the
            // plain, d, r and l variants, which gives the four switch entries used by the switch
            // toolbar button.
            world.switchtexturs[0, 0] = Content.Load<Texture2D>("imgs\\objs\\switchoff");
            world.switchtexturs[2, 1] = Content.Load<Texture2D>("imgs\\objs\\switchonr");
            world.switchtexturs[2, 0] = Content.Load<Texture2D>("imgs\\objs\\switchoffr");
            world.switchtexturs[1, 1] = Content.Load<Texture2D>("imgs\\objs\\switchond");
            world.switchtexturs[1, 0] = Content.Load<Texture2D>("imgs\\objs\\switchoffd");
            world.switchtexturs[3, 1] = Content.Load<Texture2D>("imgs\\objs\\switchonl");
            world.switchtexturs[3, 0] = Content.Load<Texture2D>("imgs\\objs\\switchoffl");

            // mob textues
            world.mobtexturs[0] = Content.Load<Texture2D>("imgs\\mobs\\mob1");


            // controler add
            world.buttontextures[0] = Content.Load<Texture2D>("imgs\\controlericons\\abut");
            // Controller icons fill slots 0 to 6 in the order a, x, b, y, ls, rs, start, so the
            // index order does not follow the button letters alphabetically.
            world.buttontextures[1] = Content.Load<Texture2D>("imgs\\controlericons\\xbut");
            world.buttontextures[2] = Content.Load<Texture2D>("imgs\\controlericons\\bbut");
            world.buttontextures[3] = Content.Load<Texture2D>("imgs\\controlericons\\ybut");
            world.buttontextures[4] = Content.Load<Texture2D>("imgs\\controlericons\\ls");
            world.buttontextures[5] = Content.Load<Texture2D>("imgs\\controlericons\\rs");
            world.buttontextures[6] = Content.Load<Texture2D>("imgs\\controlericons\\start");

            // gui
            buttons[0] = new Buttons(Content.Load<Texture2D>("imgs\\icons\\platformicon"), new Vector2(170, 45) * scale2 + leoffset, 1, 20);
            // Each toolbar position is scaled by scale2 first and then shifted by leoffset, so the
            // offset is not scaled. The buttons sit 90 units apart starting at x 170 and y 45. The
            // third argument counts up from 1 with the array index. The last argument equals the
            // number of textures loaded above for that category.
            buttons[1] = new Buttons(Content.Load<Texture2D>("imgs\\icons\\objs"), new Vector2(260, 45) * scale2 + leoffset, 2, 12);
            buttons[2] = new Buttons(Content.Load<Texture2D>("imgs\\icons\\startloc"), new Vector2(350, 45) * scale2 + leoffset, 3, 1);
            // Array slot 3 is placed far right at x 1130, apart from the 90-unit row. Array order
            // therefore does not follow left-to-right screen order, since slot 4 sits at x 440.
            buttons[3] = new Buttons(Content.Load<Texture2D>("imgs\\icons\\crosshairicon"), new Vector2(1130, 45) * scale2 + leoffset, 4, 1);
            buttons[4] = new Buttons(Content.Load<Texture2D>("imgs\\icons\\gravicon"), new Vector2(440, 45) * scale2 + leoffset, 5, 1);
            // The 74 here matches the backdropstexture slots 0 to 73 filled above. Adding a
            // backdrop means raising both together.
            buttons[5] = new Buttons(Content.Load<Texture2D>("imgs\\icons\\backdrops"), new Vector2(530, 45) * scale2 + leoffset, 6, 74);
            buttons[6] = new Buttons(Content.Load<Texture2D>("imgs\\icons\\telto"), new Vector2(620, 45) * scale2 + leoffset, 7, 1);
            buttons[7] = new Buttons(Content.Load<Texture2D>("imgs\\icons\\regionicon"), new Vector2(710, 45) * scale2 + leoffset, 8, 1);
            // The 4 matches the four switch directions in the first dimension of switchtexturs.
            buttons[8] = new Buttons(Content.Load<Texture2D>("imgs\\icons\\switchs"), new Vector2(800, 45) * scale2 + leoffset, 9, 4);
            buttons[9] = new Buttons(Content.Load<Texture2D>("imgs\\icons\\turreticon"), new Vector2(890, 45) * scale2 + leoffset, 10, 1);
            buttons[10] = new Buttons(Content.Load<Texture2D>("imgs\\icons\\npcicon"), new Vector2(980, 45) * scale2 + leoffset, 11, 1);
            // Eleven buttons, in slots 0 to 10, were created just above. This count must be
            // updated whenever a button is added or removed.
            numbutts = 11;  
            //icon
            tmpicon = new tempicon();
            // set player specs
            //testplayer
            world.player1 = new mobobj(Content.Load<Texture2D>("imgs\\mobs\\mob"));// normal mob
            // Passing world by ref gives the constructor access to Game1's world field itself, so
            // it can read the player just assigned and could even replace the field.
            setdialog = new Dialog(ref world);
            world.player1.ProfileSave = new SaveGameData(ref world);
            // All four animated textures are built from freshly loaded sheets and stored on
            // player1. Their numeric arguments are passed through unchanged.
            world.player1.gravbox = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\gui\\orangebox"), 4, 30);
            world.player1.fallbar = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\gui\\fallbar"), 4, 20);
            world.player1.Changeinggravityicon = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\gui\\playerchangegrav"), 8, 10);
            world.player1.playeranimation = new AnimatedTexture2D(Content.Load<Texture2D>("imgs\\mobs\\mobani"), 11, 50);
            // The zoom level starts at the horizontal world scale, so the initial zoom equals the
            // scale the layout was built with.
            world.zoominscale = world.scale.X;
            // This runs last, after every texture table, the buttons and the player are set up.
            setupsecretdis();
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {          
        }
     
    }
}
