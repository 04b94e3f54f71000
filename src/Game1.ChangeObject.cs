/*
 * Handles one frame of level-editor input, working in world coordinates by subtracting
 * world.offset from the cursor. While nothing is held (selected is -1), a left-click hit-tests the
 * item arrays in a fixed priority order and stores the grabbed index in selected and a category
 * code in typeselected. In the same idle state, A/B keys, X/Y pad buttons and right-click link the
 * last-held item to a gravity field or teleporter under the cursor. While something is held, each
 * call moves it after the cursor using offsets saved at grab time, and releasing the left button
 * ends the drag.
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

namespace gravity_game
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        public void change_object()
        {
            // Set as soon as one category claims the click, so the later hit tests are skipped and
            // only one item is grabbed per click.
            bool tmpbool = false;

            // Idle branch: no item is being dragged, so this call may link, pick or deselect.
            if (selected == -1)
            {
                int tmp;
                // r1 is a 1x1 rectangle at the cursor's world position and r2 the candidate's
                // sprite bounds; both are reused across iterations of the object and platform
                // tests.
                Rectangle r1 = new Rectangle();
                Rectangle r2 = new Rectangle();

                // Every editor action in the idle branch runs only while tmpicon.id is 0;
                // otherwise this call does nothing.
                if (tmpicon.id == 0)
                {
                    // A (or pad X), below the y = 50 + leoffset.Y line, with a remembered NPC
                    // whose id is 1, assigns gravity slot 1 of that NPC to the field under the
                    // cursor.
                    if(((kb.IsKeyDown(Keys.A) && mouse.Y >= 50f + leoffset.Y) || (pad.Buttons.X == ButtonState.Pressed && mouse.Y >= 50f + leoffset.Y)) && typeselected == 11 && lastselected >= 0 && world.npcs[lastselected].id == 1)
                    {
                        bool found = false;
                        // The loop has no break, so when fields overlap, the highest-index field
                        // containing the cursor wins because it is written last.
                        for (tmp = 0; tmp < world.numberofgravfields; tmp++)
                        {
                            if (world.gravfields[tmp].rect.Contains(new Point(mouse.X - (int)world.offset.X, mouse.Y - (int)world.offset.Y)))
                            {
                                world.npcs[lastselected].gravfield[1].id = (byte)tmp;
                                world.npcs[lastselected].gravfield[1].on = true;
                                world.npcs[lastselected].gravfield[1].active = true;
                                found = true;
                            }
                        }
                        // Pressing over empty space switches the slot off and deactivates it, but
                        // leaves its stored id unchanged.
                        if (!found)
                        {
                            world.npcs[lastselected].gravfield[1].on = false;
                            world.npcs[lastselected].gravfield[1].active = false;
                        }
                    }
                    // Same as the A/X case but for slot 2, driven by B or pad Y.
                    if (((kb.IsKeyDown(Keys.B) && mouse.Y >= 50f + leoffset.Y) || (pad.Buttons.Y == ButtonState.Pressed && mouse.Y >= 50f + leoffset.Y)) && typeselected == 11 && lastselected >= 0 && world.npcs[lastselected].id == 1)
                    {
                        bool found = false;
                        for (tmp = 0; tmp < world.numberofgravfields; tmp++)
                        {
                            if (world.gravfields[tmp].rect.Contains(new Point(mouse.X - (int)world.offset.X, mouse.Y - (int)world.offset.Y)))
                            {
                                world.npcs[lastselected].gravfield[2].id = (byte)tmp;
                                world.npcs[lastselected].gravfield[2].on = true;
                                world.npcs[lastselected].gravfield[2].active = true;
                                found = true;
                            }
                        }
                        if (!found)
                        {
                            world.npcs[lastselected].gravfield[2].on = false;
                            world.npcs[lastselected].gravfield[2].active = false;
                        }
                    }
                    // Right-click links the remembered item according to its category without
                    // moving it; typeselected still holds that item's code because a release only
                    // resets selected.
                    if (mouse.RightButton == ButtonState.Pressed && mouse.Y >= 50 + leoffset.Y && lastselected >= 0)
                    {
                        // Switch: stores the index of the gravity field under the cursor; with no
                        // field there, gravid keeps its old value, unlike the NPC slots.
                        if (typeselected == 9)
                        {
                            for (tmp = 0; tmp < world.numberofgravfields; tmp++)
                            {
                                if (world.gravfields[tmp].rect.Contains(new Point(mouse.X - (int)world.offset.X, mouse.Y - (int)world.offset.Y)))
                                {
                                    world.switchs[lastselected].gravid = (byte)tmp;
                                }
                            }
                        }
                        // An NPC of id 1 gets slot 0 filled, with the same switch-off-on-miss
                        // behaviour as slots 1 and 2.
                        if (typeselected == 11 && world.npcs[lastselected].id == 1)
                        {
                            bool found = false;
                            for (tmp = 0; tmp < world.numberofgravfields; tmp++)
                            {
                                if (world.gravfields[tmp].rect.Contains(new Point(mouse.X - (int)world.offset.X, mouse.Y - (int)world.offset.Y)))
                                {
                                    world.npcs[lastselected].gravfield[0].id = (byte)tmp;
                                    world.npcs[lastselected].gravfield[0].on = true;
                                    world.npcs[lastselected].gravfield[0].active = true;
                                    found = true;
                                }
                            }
                            if (!found)
                            {
                                world.npcs[lastselected].gravfield[0].on = false;
                                world.npcs[lastselected].gravfield[0].active = false;
                            }
                        }
                        // Region: like switches, overlapping fields resolve to the highest index
                        // and a miss changes nothing.
                        if (typeselected == 8)
                        {
                            for (tmp = 0; tmp < world.numberofgravfields; tmp++)
                            {
                                if (world.gravfields[tmp].rect.Contains(new Point(mouse.X - (int)world.offset.X, mouse.Y - (int)world.offset.Y)))
                                {
                                    world.regions[lastselected].gravid = (byte)tmp;
                                }

                            }
                        }
                        // Teleporter: points tel_to at the teleporter whose sprite bounds contain
                        // the cursor, built from pos and sprite size since no rect is used for
                        // teleporters here.
                        if (typeselected == 7)
                        {
                            Rectangle r = new Rectangle();
                            for (tmp = 0; tmp < world.numtels; tmp++)
                            {
                                Point p = new Point(mouse.X - (int)world.offset.X, mouse.Y - (int)world.offset.Y);
                                r.X = (int)world.tels[tmp].pos.X;
                                r.Y = (int)world.tels[tmp].pos.Y;
                                r.Width = world.tels[tmp].sprite.Width;
                                r.Height = world.tels[tmp].sprite.Height;
                                if (r.Contains(p))
                                {
                                    world.tels[lastselected].tel_to = (byte)tmp;
                                }
                            }
                        }
                    }
                    // Picking needs lastselected to be -1; if an item is remembered, the deselect
                    // check below clears it in this same call, so the pick happens on the next
                    // frame's click.
                    if (mouse.LeftButton == ButtonState.Pressed && mouse.Y >= 50 + leoffset.Y && lastselected == -1)
                    {
                        // Saves the scroll offset at grab time; the drag formula subtracts the
                        // current offset from it, so the item keeps its grip under the cursor even
                        // if the view scrolls mid-drag.
                        tempoffset2 = world.offset;
                        // Categories are tried in this order: objects, switches, NPCs, turrets,
                        // platforms, teleporters, gravity fields, regions, backdrops; within each,
                        // indices run downward, so the highest-index item under the cursor is
                        // grabbed.
                        for (tmp = world.numberofobs - 1; tmp >= 0; tmp--)
                        {
                            r1.X = mouse.X - (int)world.offset.X;
                            r1.Y = mouse.Y - (int)world.offset.Y;
                            r1.Width = 1;
                            r1.Height = 1;
                            r2.X = (int)world.objs[tmp].pos.X;
                            r2.Y = (int)world.objs[tmp].pos.Y;
                            r2.Width = world.objs[tmp].sprite.Width;
                            r2.Height = world.objs[tmp].sprite.Height;
                            if (r2.Intersects(r1))
                            {
                                // tempoffset is item position minus the screen cursor: an object
                                // at world (300,200) with offset (-100,0) and the cursor at
                                // (210,205) gives tempoffset (90,-5) and tempoffset2 (-100,0).
                                tempoffset = (world.objs[tmp].pos - new Vector2(mouse.X, mouse.Y));
                                selected = tmp;
                                // Category codes used in this method: 1 object, 2 platform, 3
                                // gravity field, 4 backdrop, 7 teleporter, 8 region, 9 switch, 10
                                // turret, 11 NPC.
                                typeselected = 1;
                                tmpbool = true;
                                break;
                            }
                        }
                        if (!tmpbool)
                        {
                            // start switchs
                            for (tmp = world.numofswitchs - 1; tmp >= 0; tmp--)
                            {
                                Point p = new Point(mouse.X - (int)world.offset.X, mouse.Y - (int)world.offset.Y);
                                if (world.switchs[tmp].rect.Contains(p))
                                {
                                    // Switches, NPCs, turrets, gravity fields and regions are
                                    // hit-tested and gripped by their rect corner rather than a
                                    // pos vector.
                                    tempoffset.X = world.switchs[tmp].rect.X - mouse.X;
                                    tempoffset.Y = world.switchs[tmp].rect.Y - mouse.Y;
                                    selected = tmp;
                                    typeselected = 9;
                                    tmpbool = true;
                                    break;
                                }
                            }
                            // end switch selection
                        }
                        if (!tmpbool)
                        {
                            // start npc selection
                            for (tmp = world.numofnpcs - 1; tmp >= 0; tmp--)
                            {
                                Point p = new Point(mouse.X - (int)world.offset.X, mouse.Y - (int)world.offset.Y);
                                if (world.npcs[tmp].rect.Contains(p))
                                {
                                    tempoffset.X = world.npcs[tmp].rect.X - mouse.X;
                                    tempoffset.Y = world.npcs[tmp].rect.Y - mouse.Y;
                                    selected = tmp;
                                    typeselected = 11;
                                    tmpbool = true;
                                    break;
                                }
                            }
                            // end npc selection
                        }
                        if (!tmpbool)
                        {

                            for (tmp = (world.numofturrets - 1); tmp >= 0; tmp--)
                            {
                                Point p = new Point(mouse.X - (int)world.offset.X, mouse.Y - (int)world.offset.Y);
                                if (world.turrets[tmp].rect.Contains(p))
                                {
                                    tempoffset.X = world.turrets[tmp].rect.X - mouse.X;
                                    tempoffset.Y = world.turrets[tmp].rect.Y - mouse.Y;
                                    selected = tmp;
                                    typeselected = 10;
                                    tmpbool = true;
                                    break;
                                }
                            }
                        }
                        if (!tmpbool)
                        {


                            // Platforms use the same 1x1 intersection test as objects.
                            for (tmp = (world.numberofplatforms - 1); tmp >= 0; tmp--)
                            {

                                r1.X = mouse.X - (int)world.offset.X;
                                r1.Y = mouse.Y - (int)world.offset.Y;
                                r1.Width = 1;
                                r1.Height = 1;
                                r2.X = (int)world.platforms[tmp].pos.X;
                                r2.Y = (int)world.platforms[tmp].pos.Y;
                                r2.Width = world.platforms[tmp].sprite.Width;
                                r2.Height = world.platforms[tmp].sprite.Height;
                                if (r2.Intersects(r1))
                                {
                                    tempoffset = (world.platforms[tmp].pos - new Vector2(mouse.X, mouse.Y));
                                    selected = tmp;
                                    typeselected = 2;
                                    tmpbool = true;
                                    break;
                                }
                            }
                        }

                        if (!tmpbool)
                        {
                            // start teleports selection
                            for (tmp = world.numtels - 1; tmp >= 0; tmp--)
                            {
                                Point p = new Point(mouse.X - (int)world.offset.X, mouse.Y - (int)world.offset.Y);
                                Rectangle r = new Rectangle();
                                r.X = (int)world.tels[tmp].pos.X;
                                r.Y = (int)world.tels[tmp].pos.Y;
                                r.Width = world.tels[tmp].sprite.Width;
                                r.Height = world.tels[tmp].sprite.Height;
                                if (r.Contains(p))
                                {
                                    tempoffset.X = r.X - mouse.X;
                                    tempoffset.Y = r.Y - mouse.Y;
                                    selected = tmp;
                                    typeselected = 7;
                                    tmpbool = true;
                                    break;
                                }
                            }
                            // end teleports selection
                        }
                        if (!tmpbool)
                        {
                                for (tmp = world.numberofgravfields-1; tmp >= 0; tmp--)
                                {
                                    Point p = new Point(mouse.X - (int)world.offset.X, mouse.Y - (int)world.offset.Y);
                                    if (world.gravfields[tmp].rect.Contains(p))
                                    {
                                        tempoffset.X = world.gravfields[tmp].rect.X - mouse.X;
                                        tempoffset.Y = world.gravfields[tmp].rect.Y - mouse.Y;
                                        selected = tmp;
                                        typeselected = 3;
                                        tmpbool = true;
                                        break;
                                    }
                                
                            }
                        }
                        if (!tmpbool)
                        {

                            for (tmp = world.numofregions - 1; tmp >= 0; tmp--)
                            {
                                Point p = new Point(mouse.X - (int)world.offset.X, mouse.Y - (int)world.offset.Y);
                                if (world.regions[tmp].rect.Contains(p))
                                {
                                    tempoffset.X = world.regions[tmp].rect.X - mouse.X;
                                    tempoffset.Y = world.regions[tmp].rect.Y - mouse.Y;
                                    selected = tmp;
                                    typeselected = 8;
                                    tmpbool = true;
                                    break;
                                }
                            }
                        }
                        if (!tmpbool)
                        {
                            // Backdrops are tested last, so any other item overlapping a backdrop
                            // is grabbed instead of it.
                            for (tmp = world.numofbackdrops - 1; tmp >= 0; tmp--)
                            {
                                Rectangle r = new Rectangle();
                                r.X = (int)world.backdrops[tmp].pos.X;
                                r.Y = (int)world.backdrops[tmp].pos.Y;
                                r.Width = world.backdrops[tmp].sprite.Width;
                                r.Height = world.backdrops[tmp].sprite.Height;
                                Point p = new Point(mouse.X - (int)world.offset.X, mouse.Y - (int)world.offset.Y);

                                if (r.Contains(p))
                                {
                                    tempoffset.X = world.backdrops[tmp].pos.X - mouse.X;
                                    tempoffset.Y = world.backdrops[tmp].pos.Y - mouse.Y;
                                    selected = tmp;
                                    typeselected = 4;
                                    tmpbool = true;
                                    break;
                                }
                            }
                        }

                       
                    }
                    // A left-click that grabbed nothing, or was skipped because an item was
                    // remembered, forgets the remembered item, so the link actions stop applying
                    // to it.
                    if (mouse.LeftButton == ButtonState.Pressed && mouse.Y >= 50f + leoffset.Y && selected == -1)
                    {
                        lastselected = -1;
                    }
                }
            }
            else
            {
                // Drag branch: position = cursor + tempoffset + tempoffset2 - current offset.
                // Continuing the pick example with the view scrolled to (-150,0) and the cursor at
                // (220,205), x = 220 + 90 - 100 + 150 = 360, shown at 360 - 150 = 210, the same 10
                // px left of the cursor as at grab time.
                if (typeselected == 2)
                {
                    world.platforms[selected].pos = new Vector2(mouse.X, mouse.Y) + tempoffset + tempoffset2 - world.offset;
                }
                if (typeselected == 1)
                {
                    world.objs[selected].pos = new Vector2(mouse.X, mouse.Y) + tempoffset + tempoffset2 - world.offset;
                }
                if (typeselected == 3)
                {
                    // Gravity fields keep their position only in rect, so the whole sum is
                    // truncated to int once.
                    world.gravfields[selected].rect.X = (int)(mouse.X + tempoffset.X + tempoffset2.X - world.offset.X);
                    world.gravfields[selected].rect.Y = (int)(mouse.Y + tempoffset.Y + tempoffset2.Y - world.offset.Y);
                }
                if (typeselected == 4)
                {

                    world.backdrops[selected].pos = new Vector2(mouse.X, mouse.Y) + tempoffset + tempoffset2 - world.offset;
                }
                if (typeselected == 7)
                {
                    // For teleporters, regions, switches, turrets and NPCs the offset sum is
                    // truncated to int before the integer cursor is added, so they land on whole
                    // pixels while objects, platforms and backdrops keep fractions.
                    world.tels[selected].pos.X = mouse.X + (int)(tempoffset.X + tempoffset2.X - world.offset.X);
                    world.tels[selected].pos.Y = mouse.Y + (int)(tempoffset.Y + tempoffset2.Y - world.offset.Y);
                }

                if (typeselected == 8)
                {
                    world.regions[selected].rect.X = mouse.X + (int)(tempoffset.X + tempoffset2.X - world.offset.X);
                    world.regions[selected].rect.Y = mouse.Y + (int)(tempoffset.Y + tempoffset2.Y - world.offset.Y);
                }

                if (typeselected == 9)
                {
                    world.switchs[selected].pos.X = mouse.X + (int)(tempoffset.X + tempoffset2.X - world.offset.X);
                    world.switchs[selected].pos.Y = mouse.Y + (int)(tempoffset.Y + tempoffset2.Y - world.offset.Y);
                    // Switch picking tests rect, so rect is copied from the new pos to keep the
                    // hit area under the moved switch.
                    world.switchs[selected].rect.X = (int)world.switchs[selected].pos.X;
                    world.switchs[selected].rect.Y = (int)world.switchs[selected].pos.Y;
                }
                if (typeselected == 10)
                {
                    world.turrets[selected].pos.X = mouse.X + (int)(tempoffset.X + tempoffset2.X - world.offset.X);
                    world.turrets[selected].pos.Y = mouse.Y + (int)(tempoffset.Y + tempoffset2.Y - world.offset.Y);
                }
                if (typeselected == 11) 
                {
                    world.npcs[selected].pos.X = mouse.X + (int)(tempoffset.X + tempoffset2.X - world.offset.X);
                    world.npcs[selected].pos.Y = mouse.Y + (int)(tempoffset.Y + tempoffset2.Y - world.offset.Y);
                }

                // Refreshed on every drag frame, so after release the link actions and the pick
                // guard know which item was last held.
                lastselected = selected;
                // Releasing ends the drag but keeps lastselected and typeselected; the next call
                // runs the idle branch.
                if (mouse.LeftButton == ButtonState.Released)
                {
                    selected = -1;
                }
            }
        }
    }
}
