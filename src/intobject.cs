/*
 * Pressure switches that turn gravity fields on or off. switchstr copies one switch's settings out
 * of world.switchs. switchobj.update runs the runtime logic: it tests whether the player or any
 * world object overlaps the switch, applies the optional start delay and hold timer, then shows
 * the pressed or released texture and drives the linked gravity field. When the state changes it
 * plays a sound if the player is near, and a sticky switch then locks. resettime and makeoff
 * return the linked field to its default.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace gravity_game
{
    /// <summary>
    /// A value copy of switch p's settings. Runtime state such as on, laststate, lockit, startdelay
    /// and the time stamps is not included.
    /// </summary>
    public struct switchstr
    {
        /// <summary>
        /// The state of the linked gravity field while the switch is released; pressing gives the
        /// opposite.
        /// </summary>
        public bool defalt;
        public int id;
        public Rectangle rect;
        public Vector2 pos;
        /// <summary>
        /// Index into world.gravfields, or -1 when no field is linked.
        /// </summary>
        public int gravid;
        /// <summary>
        /// Hold time in milliseconds: a switch with a timer stays on this long after its last
        /// contact.
        /// </summary>
        public float timer;
        /// <summary>
        /// When set, the first state change locks the switch for good through lockit.
        /// </summary>
        public bool stick;
        /// <summary>
        /// Milliseconds between the first contact and the switch responding.
        /// </summary>
        public float delay;

        public switchstr(ref worldobject world, int p)
        {
            this.defalt = world.switchs[p].defalt;
            this.id = world.switchs[p].id;
            this.delay = world.switchs[p].delay;
            this.rect = world.switchs[p].rect;
            this.pos = world.switchs[p].pos;
            this.gravid = world.switchs[p].gravid;
            this.timer = world.switchs[p].timer;
            this.stick = world.switchs[p].stick;
        }
    }

    public class switchobj
    {
        public bool on;
        public bool stick;
        public float timer;
        public int gravid;
        public Vector2 pos;
        public Rectangle rect;
        public Texture2D sprite;
        public bool defalt;


        public int id;
        public float delay;
        /// <summary>
        /// delaytimer marks when the current delay began. switchtime marks the last contact under a
        /// hold timer, and zero means no contact yet.
        /// </summary>
        public TimeSpan delaytimer;
        public TimeSpan switchtime;

        public bool laststate;
        public bool lockit;
        public bool startdelay;

        public switchobj(Texture2D loadtexure, Vector2 inpos, int ind)
        {
            this.id = ind;
            this.sprite = loadtexure;
            this.defalt = false;
            this.on = false;
            this.stick = false;
            this.timer = 0;
            this.gravid = -1;
            this.pos = inpos;
            // The hit box is the sprite's size at the given position, so a texture must be
            // supplied.
            this.rect = new Rectangle((int)pos.X, (int)pos.Y, sprite.Width, sprite.Height);
            this.startdelay = false;
            this.laststate = false;
            this.lockit = false;
        }

        public void update(ref worldobject world, GameTime worldtime)
        {
            Rectangle srect; 
            srect = new Rectangle((int)world.player1.pos.X, (int)world.player1.pos.Y, world.player1.spriterect.Width, world.player1.spriterect.Height);
            bool ron = false;
            
            if (srect.Intersects(rect))
            {
                ron = true;
            }
            int i;
            if (!ron)
            {
                // World objects are checked only when the player is not already on the switch, and
                // the loop stops at the first object that overlaps.
                for (i = 0; i < world.numberofobs; i++)
                {
                    srect = new Rectangle((int)world.objs[i].pos.X, (int)world.objs[i].pos.Y, world.objs[i].sprite.Width, world.objs[i].sprite.Height);
                    if (srect.Intersects(rect))
                    {
                        ron = true;
                        break;
                    }

                }


            }

            // Only the first contact starts a delay; later contacts before it expires do not push
            // it back.
            if (delay > 0 & !startdelay & ron)
            {
                delaytimer = worldtime.TotalRealTime;
                startdelay = true;
            }

            // While a delay is running, every update skips this block. For example, with delay 500
            // and contact at 1000 ms, updates before 1500 ms do nothing. The first update at or
            // after 1500 ms treats the switch as pressed even if nothing is on it any more. A
            // locked switch never gets past this test.
            if ((delay <= 0 | delaytimer.TotalMilliseconds + delay <= worldtime.TotalRealTime.TotalMilliseconds) && !lockit)
            {
                if (startdelay)
                {
                    ron = true;
                }

                // Each update with something on the switch refreshes switchtime, so the hold
                // counts from the last contact. For example, with timer 2000 and contact ending at
                // 5000 ms, the switch stays on until 7000 ms.
                if (ron & timer > 0)
                {
                    switchtime = worldtime.TotalRealTime;
                }

                // With a timer, contact alone does not decide the state: the switch is on only
                // while the hold window lasts, and a zero switchtime (no contact yet) leaves it
                // off.
                if (timer > 0 & !(switchtime.TotalMilliseconds == 0))
                {
                    if (switchtime.TotalMilliseconds + timer <= worldtime.TotalRealTime.TotalMilliseconds)
                    {
                        ron = false;
                    }
                    else
                    {
                        ron = true;
                    }
                }


                if (ron)
                {
                    // id selects the texture row; column 1 is the pressed look and column 0 the
                    // released look.
                    sprite = world.switchtexturs[id, 1];
                    if (gravid != -1)
                    {
                        world.gravfields[gravid].on = !defalt;
                    }
                }
                else
                {
                    sprite = world.switchtexturs[id, 0];
                    if (gravid != -1)
                    {
                        world.gravfields[gravid].on = defalt;
                    }
                }

                // Only a change of state plays the sound, and only when the player is within 450
                // units of the switch position.
                if (laststate != ron)
                {

                    if (System.Math.Abs((world.player1.pos - pos).Length()) < 450)
                    {
                        world.AudioEngine.soundBank.PlayCue("switchchange");
                    }

                    if (stick)
                    {
                        lockit = true;
                    }
                }
                // Clearing startdelay lets the next contact start a new delay, and laststate feeds
                // the next change check.
                startdelay = false;
                laststate = ron;
            }


        }

        /// <summary>
        /// Clears the hold timer so the switch reads as never pressed, and forces the field to its
        /// default. lockit, laststate and the sprite are left as they are.
        /// </summary>
        public void resettime(ref worldobject world)
        {
            switchtime = TimeSpan.Zero;
            makeoff(ref world);

        }

        public void makeoff(ref worldobject world)
        {

                if (gravid != -1)
                {
                    world.gravfields[gravid].on = defalt;
                }
        }

    }
}
