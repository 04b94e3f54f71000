/*
 * Draws one frame of the level editor and handles its delete key, all from fields shared across
 * the partial Game1 class. It first reads keyboard and gamepad state to delete the selected object
 * and to set the zoom for this frame. It then draws every world object list in a fixed order, so
 * later lists appear on top: backdrops, teleporters, platforms, objects, turrets, gravity fields,
 * regions, switches, NPCs, the start marker and the turret ranges. Over those it draws the side
 * panel for the item picked by lastselected and typeselected, then the top bar, the buttons, the
 * red marks, the cursor and the pointer's world position. No Begin or End is called here, so
 * spriteBatch must already be open when this runs.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace gravity_game
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
       
        public void drawlevelediter()
        {
            // Reset on every frame the editor draws, before any input or drawing is handled.
            world.currentgame = "";

            //delete stuff from the evel
            if (lastselected != -1 && !leveleditermenus)
            {
                // Delete on the keyboard, or Y held together with D-pad down, triggers deletion;
                // deltod blocks a repeat while it stays true.
                if ((kb.IsKeyDown(Keys.Delete) && !deltod) || (pad.Buttons.Y == ButtonState.Pressed && pad.DPad.Down == ButtonState.Pressed && !deltod))
                {
                    // del_object works on the current lastselected and typeselected, so it must
                    // run before those are read again below.
                    del_object();
                    // This method only sets the flag, so holding the key does not delete one
                    // object per frame.
                    deltod = true;
                }
                
            }

            // Zoom is decided fresh each frame: holding End shows the level at 0.2 scale and
            // releasing it returns to 1, with no in-between state.
            if (kb.IsKeyDown(Keys.End))
            {
                
                LevelEditorZoom = .2f;
            }
            else
            {
                
                LevelEditorZoom = 1f;
            }



          
            // Clearing first wipes the previous frame; everything below draws over this
            // background.
            graphics.GraphicsDevice.Clear(Color.CornflowerBlue);


            //backdrops stuff 
            for (int i = 0; i < world.numofbackdrops; i++)
            {
                // Each screen rectangle is (world position + camera offset) * zoom; for example
                // pos.X 500 with offset.X -100 at zoom 0.2 gives X 80, and a 64-pixel-wide sprite
                // becomes 12.8, which Convert.ToInt32 rounds to 13 while (int) truncates
                // positions.
                Rectangle b = new Rectangle((int)((world.backdrops[i].pos.X + world.offset.X)*LevelEditorZoom), (int)((world.backdrops[i].pos.Y + world.offset.Y)*LevelEditorZoom), Convert.ToInt32(world.backdrops[i].sprite.Width * LevelEditorZoom), Convert.ToInt32(world.backdrops[i].sprite.Height * LevelEditorZoom));

                // typeselected 4 marks the selection as a backdrop, so the same index in another
                // list is not highlighted.
                if (lastselected == i && typeselected == 4)
                {
                    spriteBatch.Draw(world.backdrops[i].sprite, b, Color.Red);
                }
                else
                {
                    spriteBatch.Draw(world.backdrops[i].sprite, b, Color.White);
                }

            }



            //tels

            for (int i = 0; i < world.numtels; i++)
            {
                // The rectangle takes its size from the teleporter's own sprite, but a shared
                // texture is drawn into it instead.
                Rectangle b = new Rectangle((int)((world.tels[i].pos.X + world.offset.X) * LevelEditorZoom), (int)((world.tels[i].pos.Y + world.offset.Y) * LevelEditorZoom), Convert.ToInt32(world.tels[i].sprite.Width * LevelEditorZoom), Convert.ToInt32(world.tels[i].sprite.Height * LevelEditorZoom));

                // typeselected 7 means lastselected indexes the teleporter list.
                if (lastselected == i && typeselected == 7)
                {
                    spriteBatch.Draw(world.misstexture[0] , b, Color.Red);
                }
                else
                {
                    spriteBatch.Draw(world.misstexture[0], b, Color.White);
                }

                // The label shows this teleporter's index and its tel_to value, separated by a
                // slash, at the zoomed top-left corner.
                spriteBatch.DrawString(font1,i.ToString()+"/"+world.tels[i].tel_to.ToString(),(world.tels[i].pos + world.offset) * LevelEditorZoom,Color.White);
            }
           


            // Platforms draw after backdrops and teleporters, so they cover them where they
            // overlap.
            for (int i = 0; i < world.numberofplatforms; i++)
            {
                Rectangle b = new Rectangle((int)((world.platforms[i].pos.X + world.offset.X)*LevelEditorZoom), (int)((world.platforms[i].pos.Y + world.offset.Y)*LevelEditorZoom), Convert.ToInt32(world.platforms[i].sprite.Width*LevelEditorZoom), Convert.ToInt32(world.platforms[i].sprite.Height*LevelEditorZoom));

                // typeselected 2 means the selection is a platform.
                if (lastselected == i && typeselected == 2)
                {
                    spriteBatch.Draw(world.platforms[i].sprite, b, Color.Red);
                }
                else
                {
                    spriteBatch.Draw(world.platforms[i].sprite, b, Color.White);
                }

               
            }

            // Loose objects draw over platforms.
            for (int i = 0; i < world.numberofobs; i++)
            {
                Rectangle b = new Rectangle((int)((world.objs[i].pos.X + world.offset.X)*LevelEditorZoom), (int)((world.objs[i].pos.Y + world.offset.Y)*LevelEditorZoom), Convert.ToInt32(world.objs[i].sprite.Width*LevelEditorZoom), Convert.ToInt32(world.objs[i].sprite.Height*LevelEditorZoom));

                // typeselected 1 means the selection is one of these objects.
                if (lastselected == i && typeselected == 1)
                {
                    spriteBatch.Draw(world.objs[i].sprite, b, Color.Red);
                }
                else
                {
                    spriteBatch.Draw(world.objs[i].sprite, b, Color.White);
                }
            }

            //autoturret
            for (int i = 0; i < world.numofturrets; i++)
            {
                // Like the teleporters, turrets are sized from their own sprite but drawn with a
                // shared texture.
                Rectangle b = new Rectangle((int)((world.turrets[i].pos.X + world.offset.X)*LevelEditorZoom), (int)((world.turrets[i].pos.Y + world.offset.Y)*LevelEditorZoom), Convert.ToInt32(world.turrets[i].sprite.Width*LevelEditorZoom), Convert.ToInt32(world.turrets[i].sprite.Height*LevelEditorZoom));
                // typeselected 10 means lastselected indexes the turret list.
                if (lastselected == i && typeselected == 10)
                {
                    spriteBatch.Draw(world.misstexture[11], b, Color.Red);
                }
                else
                {
                    spriteBatch.Draw(world.misstexture[11], b, Color.White);
                }
            }


            //draw grav fields
            for (int i = 0; i < world.numberofgravfields; i++)
            {
                // Gravity fields use their rect for both position and size, unlike the
                // sprite-sized items above.
                Rectangle b = new Rectangle((int)((world.gravfields[i].rect.X + world.offset.X)*LevelEditorZoom), (int)((world.gravfields[i].rect.Y + world.offset.Y)*LevelEditorZoom), Convert.ToInt32(world.gravfields[i].rect.Width*LevelEditorZoom), Convert.ToInt32(world.gravfields[i].rect.Height*LevelEditorZoom));

                // Both tints use alpha 150, so the field stays see-through over what lies under
                // it; the selected field is tinted red instead of black.
                if (lastselected == i && typeselected == 3)
                {
                    spriteBatch.Draw(world.gravtexture[0], b, new Color(255, 0, 0, 150));
                }
                else
                {
                    spriteBatch.Draw(world.gravtexture[0], b, new Color(0, 0, 0, 150));
                }

                // While a switch is selected, lastselected indexes switchs, and the field whose
                // index equals that switch's gravid gets a light green overlay to show which field
                // the switch is tied to.
                if (typeselected == 9 && lastselected != -1 && world.switchs[lastselected].gravid == i)
                {
                    spriteBatch.Draw(world.gravtexture[0], b, Color.LightGreen);
                }
            }


            //region

            for (int i = 0; i < world.numofregions; i++)
            {

                // Regions are also sized from their rect and drawn over the gravity fields.
                Rectangle b = new Rectangle((int)((world.regions[i].rect.X + world.offset.X)*LevelEditorZoom), (int)((world.regions[i].rect.Y + world.offset.Y)*LevelEditorZoom), Convert.ToInt32(world.regions[i].rect.Width*LevelEditorZoom), Convert.ToInt32(world.regions[i].rect.Height*LevelEditorZoom));

                // typeselected 8 means a region is selected; it gets a red tint with alpha 200,
                // the rest use the tran color.
                if (lastselected == i && typeselected == 8)
                {
                    spriteBatch.Draw(world.misstexture[1], b, new Color(255, 0, 0, 200));
                }
                else
                {
                    spriteBatch.Draw(world.misstexture[1], b, tran);
                }

            }
            


            // Switches draw after regions, so a switch placed inside a region stays visible.
            for (int i = 0; i < world.numofswitchs; i++)
            {

                Rectangle b = new Rectangle((int)((world.switchs[i].pos.X + world.offset.X)*LevelEditorZoom), (int)((world.switchs[i].pos.Y + world.offset.Y)*LevelEditorZoom), Convert.ToInt32(world.switchs[i].sprite.Width*LevelEditorZoom), Convert.ToInt32(world.switchs[i].sprite.Height*LevelEditorZoom));

                // typeselected 9 marks a switch; the same value drives the green gravity field
                // link above.
                if (lastselected == i && typeselected == 9)
                {
                    spriteBatch.Draw(world.switchs[i].sprite, b, Color.Red);
                }
                else
                {
                    spriteBatch.Draw(world.switchs[i].sprite, b, Color.White);
                }

            }


            //npcs
            for (int i = 0; i < world.numofnpcs; i++)
            {
                // NPCs draw themselves; the scale argument is the sum of world.scale.X and the
                // zoom, not their product.
                world.npcs[i].draw(ref spriteBatch, ref world, world.scale.X +LevelEditorZoom,null);
            }


            
            //level start location

            if (world.start_loc != Vector2.Zero)
            {
              
                // The marker is a fixed 40 by 40 square at zoom 1, so at 0.2 zoom it becomes 8 by
                // 8.
                Rectangle r = new Rectangle((int)((world.start_loc.X + world.offset.X)*LevelEditorZoom), (int)((world.start_loc.Y + world.offset.Y)*LevelEditorZoom), Convert.ToInt32(40*LevelEditorZoom), Convert.ToInt32(40*LevelEditorZoom));
                spriteBatch.Draw(startloc, r, Color.White);
            }
         


            //auto turret cone thing
            for (int i = 0; i < world.numofturrets; i++)
            {
                // Each range square has side proxsimity * 2, with its centre at the turret
                // position plus (15, 20); for proxsimity 100 at pos (300, 200) and zero offset the
                // square starts at (215, 120) and is 200 wide before zoom, drawn with alpha 50 so
                // it is faint.
                spriteBatch.Draw(world.misstexture[13], new Rectangle((int)((world.turrets[i].pos.X - world.turrets[i].proxsimity + world.offset.X + 15) * LevelEditorZoom), (int)((world.turrets[i].pos.Y - world.turrets[i].proxsimity + world.offset.Y + 20) * LevelEditorZoom), (int)(world.turrets[i].proxsimity * 2 * LevelEditorZoom), (int)(world.turrets[i].proxsimity * 2 * LevelEditorZoom)), new Color(255, 255, 255, 50));
            }




#region menu ons

            // The info panel only appears with a selection, and each block below reads the list
            // that typeselected names, indexed by lastselected.
            if (lastselected != -1)
            {
                // Panel coordinates are given at a reference size and multiplied by scale2, so the
                // panel keeps its place when the screen size changes.
                spriteBatch.Draw(world.misstexture[1], new Rectangle((int)(880 * scale2.X), (int)(50 * scale2.Y), (int)(400 * scale2.X), (int)(650 * scale2.Y)), new Color(0, 255, 0, 140));


                if (typeselected == 1)
                {
                    // Text positions are multiplied by scale2 and scale2 is passed as the text
                    // scale, so the labels line up with the scaled panel.
                    spriteBatch.DrawString(LevelMenuFont, "Objs", new Vector2(910, 120) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(LevelMenuFont, "Mass: " + world.objs[lastselected].mass.ToString(), new Vector2(910, 160) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(LevelMenuFont, "Pos: " + world.objs[lastselected].pos.ToString(), new Vector2(910, 200) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);

                }

                // The title sits further right than the field lines, matching the other types
                // apart from objects.
                if (typeselected == 2)
                {
                    spriteBatch.DrawString(LevelMenuFont, "Platform", new Vector2(1080, 120) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(LevelMenuFont, "Pos: " + world.platforms[lastselected].pos.ToString(), new Vector2(910, 160) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                }

                if (typeselected == 3)
                {
                    spriteBatch.DrawString(LevelMenuFont, "Gravity Field", new Vector2(1080, 120) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(LevelMenuFont, "On: " + world.gravfields[lastselected].on.ToString(), new Vector2(910, 160) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    // A gravity field has no pos field, so its position and size come from the X,
                    // Y, Width and Height of its rect.
                    spriteBatch.DrawString(LevelMenuFont, "Pos: " + world.gravfields[lastselected].rect.X.ToString() + " " + world.gravfields[lastselected].rect.Y.ToString(), new Vector2(910, 200) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(LevelMenuFont, "Size: " + world.gravfields[lastselected].rect.Width.ToString() + " " + world.gravfields[lastselected].rect.Height.ToString(), new Vector2(910, 240) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(LevelMenuFont, "Grav X: " + world.gravfields[lastselected].grav.X.ToString(), new Vector2(910, 280) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(LevelMenuFont, "Grav Y: " + world.gravfields[lastselected].grav.Y.ToString(), new Vector2(910, 320) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    // The id shown is just the list index, so it shifts when earlier fields are
                    // deleted.
                    spriteBatch.DrawString(LevelMenuFont, "Id: " + lastselected.ToString(), new Vector2(910, 360) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                }

                //tels
                if (typeselected == 7)
                {
                    spriteBatch.DrawString(LevelMenuFont, "Teliporters", new Vector2(1080, 120) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    // The num value appears in yellow under the title.
                    spriteBatch.DrawString(LevelMenuFont, "File : " + world.tels[lastselected].num.ToString(), new Vector2(1080, 140) * scale2, Color.Yellow, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                }

                //region
                if (typeselected == 8)
                {
                    spriteBatch.DrawString(LevelMenuFont, "Region", new Vector2(1080, 120) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);

                    // For type 3 regions the shown id is the stored id minus 20, so a stored 23
                    // shows as 3; other types show the stored id unchanged.
                    if (world.regions[lastselected].type == 3)
                    {
                        int s = world.regions[lastselected].id - 20;
                        spriteBatch.DrawString(LevelMenuFont, "Id Number: " + s.ToString(), new Vector2(910, 160) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        spriteBatch.DrawString(LevelMenuFont, "Id Number: " + world.regions[lastselected].id.ToString(), new Vector2(910, 160) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    }


                    // Only types 0 to 3 have a label; any other type value shows no type line.
                    if (world.regions[lastselected].type == 0)
                    {
                        spriteBatch.DrawString(LevelMenuFont, "Region Type: Text Box", new Vector2(910, 200) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    }
                    else if (world.regions[lastselected].type == 1)
                    {
                        spriteBatch.DrawString(LevelMenuFont, "Region Type: Check Point", new Vector2(910, 200) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    }
                    else if (world.regions[lastselected].type == 2)
                    {
                        spriteBatch.DrawString(LevelMenuFont, "Region Type: Info Box", new Vector2(910, 200) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    }
                    else if (world.regions[lastselected].type == 3)
                    {
                        spriteBatch.DrawString(LevelMenuFont, "Region Type: Secret", new Vector2(910, 200) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    }
                   

                    


                }

                //switchs
                if (typeselected == 9)
                {
                    spriteBatch.DrawString(LevelMenuFont, "Switches", new Vector2(1080, 120) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);

                    // Switch fields are drawn at 40-unit steps, with the gravid line set apart
                    // lower down the panel.
                    spriteBatch.DrawString(LevelMenuFont, "Timer : " + world.switchs[lastselected].timer.ToString(), new Vector2(910, 140) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(LevelMenuFont, "Stay On: " + world.switchs[lastselected].stick.ToString(), new Vector2(910, 180) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(LevelMenuFont, "Defalt: " + world.switchs[lastselected].defalt.ToString(), new Vector2(910, 220) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(LevelMenuFont, "Id: " + world.switchs[lastselected].id.ToString(), new Vector2(910, 260) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    // This is the same gravid value that picks the gravity field drawn light green
                    // above.
                    spriteBatch.DrawString(LevelMenuFont, "Gravid: " + world.switchs[lastselected].gravid.ToString(), new Vector2(910, 400) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                }

                //turrent
                if (typeselected == 10)
                {
                    spriteBatch.DrawString(LevelMenuFont, "Auto Turret", new Vector2(1080, 120) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    // These values are joined to the strings without ToString, which string
                    // concatenation does on its own.
                    spriteBatch.DrawString(LevelMenuFont, "Fire Delay: " + world.turrets[lastselected].firerate, new Vector2(910, 160) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(LevelMenuFont, "Speed: " + world.turrets[lastselected].speed, new Vector2(910, 200) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(LevelMenuFont, "Prox: " + world.turrets[lastselected].proxsimity, new Vector2(910, 240) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                }


                //npcs
                if (typeselected == 11)
                {
                    spriteBatch.DrawString(LevelMenuFont, "Npc", new Vector2(1080, 120) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);

                    spriteBatch.DrawString(LevelMenuFont, "Id: " + world.npcs[lastselected].id, new Vector2(910, 160) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    spriteBatch.DrawString(LevelMenuFont, "Name " + world.npcs[lastselected].name, new Vector2(910, 200) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);


                    // Only NPCs with id 1 show the three gravity field states; gravfield[0], [1]
                    // and [2] are labelled left, up and right.
                    if (world.npcs[lastselected].id == 1)
                    {
                        spriteBatch.DrawString(LevelMenuFont, "Gravity Fields", new Vector2(910, 240) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                        spriteBatch.DrawString(LevelMenuFont, "Left Field : " + world.npcs[lastselected].gravfield[0].active.ToString(), new Vector2(910, 280) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                        spriteBatch.DrawString(LevelMenuFont, "Up Field: " + world.npcs[lastselected].gravfield[1].active.ToString(), new Vector2(910, 320) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                        spriteBatch.DrawString(LevelMenuFont, "Right Field: " + world.npcs[lastselected].gravfield[2].active.ToString(), new Vector2(910, 360) * scale2, Color.White, 0f, Vector2.Zero, scale2, SpriteEffects.None, 0f);
                    }

                }
            }


            #endregion

            //draw the top bar
            spriteBatch.Draw(world.misstexture[23], topbar, new Color(255, 255, 255, 200));



            //drwa the butttons
            for (int i = 0; i < numbutts; i++)
            {
                spriteBatch.Draw(buttons[i].sprite, buttons[i].pos, Color.White);
            }

            //draw red x on the under contruction ones
            if (world.gamemaxplatforms == 0)
            {
                // Button 0 is paired with platforms, and the checks below pair buttons 1, 4, 5, 6,
                // 8, 10 and 9 with objects, gravity fields, backdrops, teleporters, switches, NPCs
                // and turrets.
                spriteBatch.Draw(world.misstexture[19], buttons[0].pos + leoffset, Color.Red);
            }
            if (world.gamemaxobjs == 0)
            {
                spriteBatch.Draw(world.misstexture[19], buttons[1].pos + leoffset, Color.Red);
            }
            if (world.gamemaxgravfields == 0)
            {
                spriteBatch.Draw(world.misstexture[19], buttons[4].pos + leoffset, Color.Red);
            }
            if (world.gamemaxbackdrops == 0)
            {
                spriteBatch.Draw(world.misstexture[19], buttons[5].pos + leoffset, Color.Red);
            }
            if (world.gamemaxtel == 0)
            {
                spriteBatch.Draw(world.misstexture[19], buttons[6].pos + leoffset, Color.Red);
            }
            if (world.gamemaxswitchs == 0)
            {
                spriteBatch.Draw(world.misstexture[19], buttons[8].pos + leoffset, Color.Red);
            }
            if (world.gamemaxnpcs == 0)
            {
                spriteBatch.Draw(world.misstexture[19], buttons[10].pos + leoffset, Color.Red);
            }
            if (world.gamemaxturrents == 0)
            {
                spriteBatch.Draw(world.misstexture[19], buttons[9].pos + leoffset, Color.Red);
            }



            // The cursor is drawn 10 pixels up and left of the pointer, and after everything else
            // so it stays on top.
            spriteBatch.Draw(crosshair, new Vector2(mouse.X - 10, mouse.Y - 10), Color.White);

            // The icon of the item being placed follows the pointer only when the pointer is below
            // 108 reference units, scaled by scale2.Y, and only if an icon sprite is set.
            if (mouse.Y > 108 * scale2.Y && tmpicon.sprite != null)
            {
                spriteBatch.Draw(tmpicon.sprite, new Vector2(mouse.X, mouse.Y), Color.White);
            }

            // Subtracting the camera offset turns the pointer's screen position into world
            // coordinates; it is not divided by the zoom, so it matches drawn positions only at
            // zoom 1.
            Vector2 wmxy = new Vector2(mouse.X, mouse.Y) - world.offset;

           // The readout is placed at a fixed screen position and is not scaled by scale2.
           spriteBatch.DrawString(font1, wmxy.ToString(), new Vector2(10, 750), Color.White);

        }
    }
}
