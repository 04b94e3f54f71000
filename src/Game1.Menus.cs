/*
 * Draws the options and main menus, a shaded progress bar, and the camera zoom steps for the game.
 * drawoptionsmenu both draws and handles input each frame: it toggles settings on world.player1
 * and moves between the options list, a full-screen controls image and credits mode. It copies pad
 * and kb into lastpad and lastkb at its end, which the next frame's press detection depends on.
 * drawmainmenu only draws, highlighting the row chosen by menu_select. Zoomout and Zoomin move
 * drawscale.X one step per call toward world.zoomoutscale or world.zoominscale while world.dozoom
 * is set, and player movement stays off until zoom-in finishes.
 */
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace gravity_game
{
    public partial class Game1 : Game
    {
        /// <summary>
        /// Reads the current and previous keyboard and pad states from fields, so it must run once
        /// per frame after kb and pad are refreshed, between spriteBatch Begin and End.
        /// </summary>
        public void drawoptionsmenu(GameTime time)
        {
            if (!showcontroles)
            {
                // This check uses the held state rather than a new press, and it is skipped while
                // the controls image is shown so Back or B cannot leave the options from there.
                if (kb.IsKeyDown(Keys.Back) | pad.Buttons.B == ButtonState.Pressed)
                {
                    menulevel = 0;
                    world.AudioEngine.soundBank.PlayCue("menuclick2");
                }
            }
            spriteBatch.Draw(world.misstexture[2], new Rectangle(0, 0, viewport.Width, viewport.Height), Color.White);
            // Drawing the title twice, 2 pixels apart in the same color, gives it a thicker look.
            spriteBatch.DrawString(bigfont, "Options", new Vector2(90, 50) * scale2 + lvlmenuoffset, new Color(128, 152, 190, 255), 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(bigfont, "Options", new Vector2(92, 52) * scale2 + lvlmenuoffset, new Color(128, 152, 190, 255), 0, Vector2.Zero, scale2, SpriteEffects.None, 0);

            // Every row is drawn in black at x 792 and y 102 + 100 per row; the selected row is
            // drawn again 2 pixels up and left in the highlight color on top.
            if (world.player1.senceuseb) { spriteBatch.DrawString(consolasfont, "Sense: B Button", new Vector2(792 * scale2.X, 102 * scale2.Y) + lvlmenuoffset, Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0); }
            else { spriteBatch.DrawString(consolasfont, "Sense: R Thumbstick", new Vector2(792 * scale2.X, 102 * scale2.Y) + lvlmenuoffset, Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0); }
            if (world.player1.rumbleuse) { spriteBatch.DrawString(consolasfont, "Rumble: On", new Vector2(792 * scale2.X, 202 * scale2.Y) + lvlmenuoffset, Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0); }
            else { spriteBatch.DrawString(consolasfont, "Rumble: Off", new Vector2(792 * scale2.X, 202 * scale2.Y) + lvlmenuoffset, Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0); }
            if (world.player1.musicon) { spriteBatch.DrawString(consolasfont, "Music: On", new Vector2(792 * scale2.X, 302 * scale2.Y) + lvlmenuoffset, Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0); }
            else { spriteBatch.DrawString(consolasfont, "Music: Off", new Vector2(792 * scale2.X, 302 * scale2.Y) + lvlmenuoffset, Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0); }
            spriteBatch.DrawString(consolasfont, "Credits", new Vector2(792 * scale2.X, 402 * scale2.Y) + lvlmenuoffset, Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(consolasfont, "Controls", new Vector2(792 * scale2.X, 502 * scale2.Y) + lvlmenuoffset, Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            // Wraps the selection into the range 1 to 5 before the switch, so 6 becomes 1 and 0
            // becomes 5.
            if (menu_select > 5)
            {
                menu_select = 1;
            }
            if (menu_select < 1)
            {
                menu_select = 5;
            }
            if (!showcontroles)
            {
                switch (menu_select)
                {
                    case 1:
                        {
                            if (world.player1.senceuseb) { spriteBatch.DrawString(consolasfont, "Sense: B Button", new Vector2(790 * scale2.X, 100 * scale2.Y) + lvlmenuoffset, new Color(128, 152, 190, 255), 0, Vector2.Zero, scale2, SpriteEffects.None, 0); }
                            else { spriteBatch.DrawString(consolasfont, "Sense: R Thumbstick", new Vector2(790 * scale2.X, 100 * scale2.Y) + lvlmenuoffset, new Color(128, 152, 190, 255), 0, Vector2.Zero, scale2, SpriteEffects.None, 0); }
                            // Because & binds tighter than |, this reads as (Enter down now and
                            // not last frame) or (A down now and up last frame), so holding the
                            // button toggles the setting only once.
                            if (kb.IsKeyDown(Keys.Enter) & !lastkb.IsKeyDown(Keys.Enter) | pad.Buttons.A == ButtonState.Pressed & lastpad.Buttons.A == ButtonState.Released)
                            {
                                world.player1.senceuseb = !world.player1.senceuseb;
                            }
                            break;
                        }
                    case 2:
                        { 
                            if (world.player1.rumbleuse) { spriteBatch.DrawString(consolasfont, "Rumble: On", new Vector2(790 * scale2.X, 200 * scale2.Y) + lvlmenuoffset, new Color(128, 152, 190, 255), 0, Vector2.Zero, scale2, SpriteEffects.None, 0); }
                            else { spriteBatch.DrawString(consolasfont, "Rumble: Off", new Vector2(790 * scale2.X, 200 * scale2.Y) + lvlmenuoffset, new Color(128, 152, 190, 255), 0, Vector2.Zero, scale2, SpriteEffects.None, 0); }
                            if (kb.IsKeyDown(Keys.Enter) & !lastkb.IsKeyDown(Keys.Enter) | pad.Buttons.A == ButtonState.Pressed & lastpad.Buttons.A == ButtonState.Released)
                            {
                                world.player1.rumbleuse = !world.player1.rumbleuse;
                                // Vibration is started only when rumble is switched on, as
                                // feedback; switching it off starts none.
                                if (world.player1.rumbleuse)
                                {
                                    world.SetVibaration(1, 1, 1000, time);
                                }
                            }
                            break;
                        }
                    case 3:
                        {
                            if (world.player1.musicon) { spriteBatch.DrawString(consolasfont, "Music: On", new Vector2(790 * scale2.X, 300 * scale2.Y) + lvlmenuoffset, new Color(128, 152, 190, 255), 0, Vector2.Zero, scale2, SpriteEffects.None, 0); }
                            else { spriteBatch.DrawString(consolasfont, "Music: Off", new Vector2(790 * scale2.X, 300 * scale2.Y) + lvlmenuoffset, new Color(128, 152, 190, 255), 0, Vector2.Zero, scale2, SpriteEffects.None, 0); }
                            if (kb.IsKeyDown(Keys.Enter) & !lastkb.IsKeyDown(Keys.Enter) | pad.Buttons.A == ButtonState.Pressed & lastpad.Buttons.A == ButtonState.Released)
                            {
                                world.player1.musicon = !world.player1.musicon;
                            }
                            break;
                        }
                    case 4:
                        {
                            spriteBatch.DrawString(consolasfont, "Credits", new Vector2(790 * scale2.X, 400 * scale2.Y) + lvlmenuoffset, new Color(128, 152, 190, 255), 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
                            if (kb.IsKeyDown(Keys.Enter) & !lastkb.IsKeyDown(Keys.Enter) | pad.Buttons.A == ButtonState.Pressed & lastpad.Buttons.A == ButtonState.Released)
                            {
                                creaditmode = true;
                                // Copying the current input into lastkb and lastpad here makes the
                                // confirm check below see no new press this frame, so the same
                                // press cannot also trigger something else.
                                lastkb = kb;
                                lastpad = pad;
                                world.AudioEngine.setmode("Credits", world.player1.musicon);
                                // Sets creditoffset to -300 each time credits are entered.
                                creditoffset = -300;
                            }
                            break;
                        }
                    case 5:
                        {
                            spriteBatch.DrawString(consolasfont, "Controls", new Vector2(790 * scale2.X, 500 * scale2.Y) + lvlmenuoffset, new Color(128, 152, 190, 255), 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
                            if (kb.IsKeyDown(Keys.Enter) & !lastkb.IsKeyDown(Keys.Enter) | pad.Buttons.A == ButtonState.Pressed & lastpad.Buttons.A == ButtonState.Released)
                            {
                                showcontroles = true;
                                // Without this copy, the check below would see the same Enter or A
                                // press as new and hide the controls image on the frame it opened.
                                lastkb = kb;
                                lastpad = pad;
                            }
                            break;
                        }
                }
            }
            // While the image is up it covers the menu, and menu_select is held at 5 so Controls
            // stays highlighted after it closes.
            if (showcontroles)
            {
                spriteBatch.Draw(Controles, viewport, Color.White);
                menu_select = 5;
            }
            // Any new confirm press hides the controls image. When the image is already hidden,
            // this only sets the flag to false again.
            if (pad.Buttons.A == ButtonState.Pressed & lastpad.Buttons.A == ButtonState.Released | kb.IsKeyDown(Keys.Enter) & !lastkb.IsKeyDown(Keys.Enter))
            {
                showcontroles = false;
            }
            // These copies must stay last so every check in the next call compares against this
            // frame's input.
            lastpad = pad;
            lastkb = kb;
        }
        /// <summary>
        /// Draws only; nothing here reads input or changes menu_select, and a value outside 1 to 4
        /// leaves every row unhighlighted.
        /// </summary>
        public void drawmainmenu()
        {
            spriteBatch.Draw(world.misstexture[2], new Rectangle(0, 0, viewport.Width, viewport.Height), Color.White);
            // The highlight-colored copy is drawn first at +2 pixels, so the white title on top
            // looks like it has a drop shadow.
            spriteBatch.DrawString(bigfont, "The Gravity Effect", new Vector2(92, 52) * scale2 + lvlmenuoffset, new Color(128, 152, 190, 255), 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(bigfont, "The Gravity Effect", new Vector2(90, 50) * scale2 + lvlmenuoffset, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            // While the editor is locked, texture 19 is drawn over the Level Editor row with a
            // black tint. The unlock hint appears only when not in trial mode, and unlike the menu
            // rows it ignores lvlmenuoffset.
            if (world.unlockleveleditor == false)
            {
                spriteBatch.Draw(world.misstexture[19], new Rectangle((int)(860 * scale2.X), (int)(250 * scale2.Y), (int)(world.misstexture[19].Width * scale2.X), (int)(world.misstexture[19].Height * scale2.Y)), Color.Black);
                if (Guide.IsTrialMode == false)
                {
                    spriteBatch.DrawString(LevelMenuFont, "Complete 35% To Unlock", new Vector2(950, 300) * scale2, Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
                }
            }
            spriteBatch.DrawString(consolasfont, "Options", new Vector2(900 * scale2.X, 350 * scale2.Y) + lvlmenuoffset, Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(consolasfont, "Puzzle Game", new Vector2(900 * scale2.X, 150 * scale2.Y) + lvlmenuoffset, Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(consolasfont, "Level Editor", new Vector2(900 * scale2.X, 250 * scale2.Y) + lvlmenuoffset, Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            spriteBatch.DrawString(consolasfont, "Exit", new Vector2(900 * scale2.X, 450 * scale2.Y) + lvlmenuoffset, Color.Black, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
            switch (menu_select)
            {
                case 1:
                    {
                        spriteBatch.DrawString(consolasfont, "Puzzle Game", new Vector2(902 * scale2.X, 152 * scale2.Y) + lvlmenuoffset, new Color(128, 152, 190, 255), 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
                        break;
                    }
                case 2:
                    {
                        spriteBatch.DrawString(consolasfont, "Level Editor", new Vector2(902 * scale2.X, 252 * scale2.Y) + lvlmenuoffset, new Color(128, 152, 190, 255), 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
                        break;
                    }
                case 3:
                    {
                        spriteBatch.DrawString(consolasfont, "Options", new Vector2(902 * scale2.X, 352 * scale2.Y) + lvlmenuoffset, new Color(128, 152, 190, 255), 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
                        break;
                    }
                case 4:
                    {
                        spriteBatch.DrawString(consolasfont, "Exit", new Vector2(902 * scale2.X, 452 * scale2.Y) + lvlmenuoffset, new Color(128, 152, 190, 255), 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
                        break;
                    }
            }
        }
        /// <summary>
        /// Shrinks the rectangle to the fraction num1 / max and fills it with 1-pixel-wide columns.
        /// For example, a width of 200 with num1 30 and max 60 gives per 50 and a width of 100.
        /// </summary>
        public void drawperbar(Rectangle rect,float num1,float max)
        {
            float per = num1 / max*100;
            rect.Width = (int)(rect.Width / 100f * per);
            for (int i = 0; i < rect.Width; i++)
            {
                // The blue value is i * 2 cast to byte, which wraps in unchecked context: column
                // 127 gives 254 and column 128 gives 0. On bars wider than 128 pixels the shading
                // therefore restarts every 128 columns.
                spriteBatch.Draw(world.misstexture[1], new Rectangle(i + rect.X, rect.Y, 1, rect.Height), new Color(0, 0, (int)(byte)(i * 2), 128));
            }
        }
        /// <summary>
        /// Each call lowers drawscale.X by 0.05 and keeps the player frozen. Going from 1.0 to 0.5
        /// takes 10 calls, and the last one clamps the value and clears world.zoomout while
        /// world.dozoom stays set.
        /// </summary>
        public void Zoomout()
        {
            if(world.dozoom)
            {
                world.player1.canmove = false;
                drawscale.X -= 0.05f;
                if(drawscale.X<world.zoomoutscale)
                {
                    drawscale.X = world.zoomoutscale;
                    world.zoomout = false;
                }
            }
        }
        /// <summary>
        /// Each call raises drawscale.X by 0.06 and holds the player at world.oldplayerloc. The
        /// second check runs after the increment, so the last step finishes in the same call. For
        /// example, from 0.5 toward 1.0, call 9 reaches 1.04, which is clamped to 1.0, and then
        /// dozoom is cleared and movement restored.
        /// </summary>
        public void Zoomin()
        {
            if(world.dozoom)
            {
                if (drawscale.X < world.zoominscale)
                {
                    drawscale.X += 0.06f;
                    world.player1.pos = world.oldplayerloc;
                }
                if(drawscale.X >= world.zoominscale)
                {
                    drawscale.X = world.zoominscale;
                    world.dozoom = false;
                    world.player1.canmove = true;
                }
            }
        }
    }
}
