/*
 * Simulates a movable box in the level and holds backdrop images. Each frame, update adds up the
 * gravity acting on the box, changes its velocity, and runs collision checks before moving it. The
 * collision pass (col_detect, then getcol for each nearby platform, box, live npc and the player)
 * pushes the box out of overlaps and records which of its sides touch something. It also snaps it
 * against whatever it would hit this frame and zeroes that velocity. Hits can pass motion on to
 * other boxes, kill the player or npcs, and play sounds. The ground flags left by one frame
 * control how gravity and friction apply in the next.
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

namespace gravity_game
{
    /// <summary>
    /// A physics box. Its collision rectangle is pos with the sprite's width and height, so sprite
    /// must be set before update runs.
    /// </summary>
    public class gameobject
    {
        public Vector2 grav;
        public int mass = 10;
        public Vector2 pos;
        /// <summary>
        /// Sides resting on something, by index: 0 = something below, 1 = above, 2 = left, 3 =
        /// right. Flags persist across frames until cleared.
        /// </summary>
        public bool[] ground = new bool[4];
        /// <summary>
        /// Per-frame contact flags with the same indices as ground. They are cleared at the start
        /// of col_detect and set by the 1-pixel probes in getcol.
        /// </summary>
        public bool[] groundstate = new bool[4];
        //collition
        public byte dir;
        //world props
        public Vector2 vel;
        //sprite props
        public Texture2D sprite;
        /// <summary>
        /// Number of ground flags set after the last getcol. Platform and box checks are skipped
        /// once this reaches 3.
        /// </summary>
        private byte numofcol;
        public float friction = 0.1f;
        //collition detectione
        public Vector2 pushout;
        /// <summary>
        /// Last offset from this box to a candidate, used only for its distance test.
        /// </summary>
        public Vector2 apart;
        /// <summary>
        /// Index of this box in world.objs, used to skip checking against itself. An id of -1
        /// disables all box-to-box checks.
        /// </summary>
        public int id;
        public byte imgid;
        public gameobject(Texture2D loadtexture, int ind, byte inimgid)
        {
            sprite = loadtexture;
            id = ind;
            imgid = inimgid;
            vel = Vector2.Zero;
        }

        /// <summary>
        /// Magnitude of this box's own grav vector; for example, (3, 4) gives 5.
        /// </summary>
        public double cal_grav_force()
        {
            return Math.Sqrt((grav.X * grav.X) + (grav.Y * grav.Y));
        }

        public void setpos(Vector2 setvect)
        {
            pos = setvect;
        }

        /// <summary>
        /// Checks this box against one other thing chosen by types: 0 platform, 1 box, 2 player,
        /// anything else npc. c indexes the matching world array. It first resolves any overlap,
        /// then records contact sides, and finally predicts this frame's move, handling it on Y
        /// first, or on X if the X step alone also collides.
        /// </summary>
        private void getcol(ref worldobject world, ref int c, byte types, GameTime time)
        {
            bool play = false;
            Rectangle othersRect;
            othersRect = new Rectangle();
            if (types == 0)//platform
            {
                othersRect.X = (int)world.platforms[c].pos.X;
                othersRect.Y = (int)world.platforms[c].pos.Y;
                othersRect.Width = world.platforms[c].sprite.Width;
                othersRect.Height = world.platforms[c].sprite.Height;

            }
            else if (types == 1)//object
            {
                othersRect.X = (int)world.objs[c].pos.X;
                othersRect.Y = (int)world.objs[c].pos.Y;
                othersRect.Width = world.objs[c].sprite.Width;
                othersRect.Height = world.objs[c].sprite.Height;
            }
            else if (types == 2)//player 1
            {
                // The player rectangle is trimmed by 4 pixels on the left only; its right edge
                // stays at pos.X + width.
                othersRect.X = (int)world.player1.pos.X + 4;
                othersRect.Y = (int)world.player1.pos.Y;
                othersRect.Width = world.player1.spriterect.Width - 4;
                othersRect.Height = world.player1.spriterect.Height;
            }
            else//npc
            {
                othersRect.X = (int)world.npcs[c].pos.X;
                othersRect.Y = (int)world.npcs[c].pos.Y;
                othersRect.Width = world.npcs[c].sprite.Width;
                othersRect.Height = world.npcs[c].sprite.Height;
            }

            if (new Rectangle((int)pos.X, (int)pos.Y, this.sprite.Width, this.sprite.Height).Intersects(othersRect))
            {
                int distance = 1;
                pushout = Vector2.Zero;
                // Searches outward one pixel per round, trying up, left, right and down in that
                // order. The first shift that clears the overlap wins, so ties resolve upward. For
                // example, an overlap of 3 pixels from above is cleared by a shift of (0, -3) in
                // the third round.
                while (new Rectangle((int)(pos.X + pushout.X), (int)(pos.Y + pushout.Y), this.sprite.Width, this.sprite.Height).Intersects(othersRect))
                {
                    pushout.Y = -distance;
                    pushout.X = 0;
                    if (!new Rectangle((int)(pos.X + pushout.X), (int)(pos.Y + pushout.Y), this.sprite.Width, this.sprite.Height).Intersects(othersRect)) { break; }
                    pushout.X = -distance;
                    pushout.Y = 0;
                    if (!new Rectangle((int)(pos.X + pushout.X), (int)(pos.Y + pushout.Y), this.sprite.Width, this.sprite.Height).Intersects(othersRect)) { break; }
                    pushout.X = distance;
                    pushout.Y = 0;
                    if (!new Rectangle((int)(pos.X + pushout.X), (int)(pos.Y + pushout.Y), this.sprite.Width, this.sprite.Height).Intersects(othersRect)) { break; }
                    pushout.Y = distance;
                    pushout.X = 0;
                    if (!new Rectangle((int)(pos.X + pushout.X), (int)(pos.Y + pushout.Y), this.sprite.Width, this.sprite.Height).Intersects(othersRect)) { break; }
                    distance++;
                }
                pos+= pushout;
                
                
            }
            // 1-pixel probes: contact below sets index 0, above 1, right 3 and left 2. col_detect
            // later uses these to clear stale ground flags.
            if (new Rectangle((int)pos.X, (int)(pos.Y + 1), this.sprite.Width, this.sprite.Height).Intersects(othersRect))
            {
                groundstate[0] = true;
            }
            if (new Rectangle((int)pos.X, (int)(pos.Y - 1), this.sprite.Width, this.sprite.Height).Intersects(othersRect))
            {
                groundstate[1] = true;
            }
            if (new Rectangle((int)(pos.X + 1), (int)pos.Y, this.sprite.Width, this.sprite.Height).Intersects(othersRect))
            {
                groundstate[3] = true;
            }
            if (new Rectangle((int)(pos.X - 1), (int)pos.Y, this.sprite.Width, this.sprite.Height).Intersects(othersRect))
            {
                groundstate[2] = true;

            }
            // A box resting on something below loses upward velocity's ground flag when it moves
            // up, and has downward velocity removed.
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
                else if (ground[1])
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
            // A vertical hit counts only when moving by vel.Y alone collides and moving by vel.X
            // alone does not. When both collide, the hit is handled as horizontal.
            if ((new Rectangle((int)pos.X, (int)(pos.Y + vel.Y), this.sprite.Width, this.sprite.Height).Intersects(othersRect)) & !(new Rectangle((int)(pos.X + vel.X), (int)pos.Y, this.sprite.Width, this.sprite.Height).Intersects(othersRect)))
            {

                // The player dies when momentum is above 70 and speed above 3. For example, mass
                // 10 falling at 8 gives 80 and kills, while falling at 5 gives 50 and does not.
                if (types == 2 && ((this.cal_imp_force().Y > 70) & makepositive(vel.Y) > 3))
                {
                    world.SetVibaration(-1f, this.cal_imp_force().Y / 200, 1000, time);
                    world.player1.alive = false;

                }
                if (types == 1)
                {
                    // Passes this box's vertical velocity to the other box when its momentum meets
                    // that box's required force.
                    if (this.cal_force().Y >= world.objs[c].moving_force_req(ref world).Y)
                    {
                        world.objs[c].vel.Y = vel.Y;
                    }
                }
                // Precedence makes this (fast and heavy enough) or mass over 200. So on a vertical
                // hit, a box heavier than 200 kills an npc at any speed.
                if (types == 3 && ((this.cal_imp_force().Y > 70) & makepositive(vel.Y) > 3)|mass >200)
                {
                    world.npcs[c].alive = false;
                    // Smoke is placed at the npc's centre relative to the player, shifted by
                    // world.offset and multiplied by world.scale.
                    world.smoke.AddParticles((new Vector2((othersRect.X + (othersRect.Width / 2)), (othersRect.Y + (othersRect.Height / 2))) - world.player1.pos + world.offset) * world.scale);

                    if (makepositive((world.player1.pos - this.pos).Length()) < 450)
                    {
                        world.AudioEngine.soundBank.PlayCue("exsp");
                    }

                }
                // Snaps flush against the other rectangle: below it when moving up (sets
                // ground[1]), on top of it otherwise (sets ground[0]).
                if (vel.Y < 0)
                {
                    pos.Y = othersRect.Y + othersRect.Height;
                    ground[1] = true;
                }
                else
                {
                    pos.Y = othersRect.Y - this.sprite.Height;
                    ground[0] = true;
                }
                // Impact sounds play only above speed 2 and within 450 units of the player; image
                // ids 7 and 8 use a different cue.
                if (Math.Abs(vel.Y) > 2)
                {
                    if (makepositive((world.player1.pos - this.pos).Length()) < 450)
                    {
                        if (imgid == 7 | imgid == 8)
                        {
                            world.AudioEngine.soundBank.PlayCue("bang3");
                        }
                        else
                        {
                            world.AudioEngine.soundBank.PlayCue("boxbang");
                        }
                        play = true;
                    }
                }
                // Vertical velocity is zeroed after the snap, so the pos += vel in update adds no
                // Y movement this frame.
                vel.Y = 0;
            }
            else if (new Rectangle((int)(pos.X + vel.X), (int)pos.Y, this.sprite.Width, this.sprite.Height).Intersects(othersRect))
            {

                // A horizontal push is passed on when the momentum meets the other box's
                // requirement, or when this box is heavier than 200.
                if (types == 1 && (this.cal_force().X >= world.objs[c].moving_force_req(ref world).X | mass > 200))
                {
                    world.objs[c].vel.X = vel.X;
                    
                }
                if (types == 2 && ((this.cal_imp_force().X > 70) & makepositive(vel.X) > 3))
                {
                    world.player1.alive = false;
                    world.SetVibaration(this.cal_imp_force().X / 200, -1, 1000, time);
                }
                if (types == 3 && ((this.cal_imp_force().X > 70) & makepositive(vel.X) > 3))
                {
                    world.npcs[c].alive = false;
                    world.smoke.AddParticles((new Vector2((othersRect.X + (othersRect.Width / 2)), (othersRect.Y + (othersRect.Height / 2))) - world.player1.pos + world.offset) * world.scale);

                    if (makepositive((world.player1.pos - this.pos).Length()) < 450)
                    {
                        world.AudioEngine.soundBank.PlayCue("exsp");
                    }
                }
                // Moving left snaps to the other's right edge and sets ground[2]; otherwise it
                // snaps to the left edge and sets ground[3].
                if (vel.X < 0)
                {
                    pos.X = othersRect.X + othersRect.Width;
                    ground[2] = true;
                }
                else
                {
                    pos.X = othersRect.X - this.sprite.Width;
                    ground[3] = true;
                }
                if (Math.Abs(vel.X) > 2&!play)
                {
                    if (makepositive((world.player1.pos - this.pos).Length()) < 450)
                    {
                        if (imgid == 7 | imgid == 8)
                        {
                            world.AudioEngine.soundBank.PlayCue("bang3");
                        }
                        else
                        {
                            world.AudioEngine.soundBank.PlayCue("boxbang");
                        }

                    }
                }
                vel.X = 0;
            }
            // Recounts touching sides for the next numofcol limit; for example, flags 0 and 3 set
            // give 2.
            numofcol =0;
            if (ground[0]){numofcol++;}
            if (ground[1]){numofcol++;}
            if (ground[2]){numofcol++;}
            if (ground[3]){numofcol++;}
        }

        /// <summary>
        /// Runs getcol against everything near enough, then clears each ground flag that this
        /// frame's probes no longer confirm, and finally checks the player. The player check comes
        /// after that clearing, so its contacts remain set into the next frame.
        /// </summary>
        private void col_detect(ref worldobject world,GameTime time)
        {
            // dir records the velocity quadrant: 1 right/down, 2 left/up, 3 left/down, 4 right/up.
            // Zero counts as positive.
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
            // Platforms are measured from their centre to this box's corner and checked within 850
            // units; boxes are checked within 300, corner to corner.
            for (int c = 0; c < world.numberofplatforms; c++)
            {
                 apart = pos - world.platforms[c].pos - new Vector2(world.platforms[c].sprite.Width / 2, world.platforms[c].sprite.Height / 2);
                if (apart.Length() < 850 && numofcol < 3)
                {
                    getcol(ref world,ref c, 0, time);
                }
            }
            for (int c = 0; c < world.numberofobs; c++)
            {
                if (!(c == id) & !(id == -1))
                {
                    apart = pos - world.objs[c].pos;
                    if (apart.Length() < 300 && numofcol < 3)
                    {
                        getcol(ref world,ref c, 1, time);

                    }
                }
            }
            for (int c = 0; c < world.numofnpcs; c++)
            {
                if (world.npcs[c].alive)
                {
                    apart = pos - world.npcs[c].pos - new Vector2(world.npcs[c].sprite.Width / 2, world.npcs[c].sprite.Height / 2);
                    // Npcs are checked within 150 of their centre, regardless of numofcol.
                    if (apart.Length() < 150)
                    {
                        getcol(ref world,ref c, 3, time);

                    }
                }
            }

            // The player is not in an array, so a throwaway index 0 is passed for the ref
            // parameter.
            int imp3 =0;
            if (!groundstate[0])
            {
                ground[0] = false;
            }
            if (!groundstate[1])
            {
                ground[1] = false;
            }
            if (!groundstate[2])
            {
                ground[2] = false;
            }
            if (!groundstate[3])
            {
                ground[3] = false;
            }
            getcol(ref world,ref imp3, 2, time);
        }

        /// <summary>
        /// Per-frame step. It adds up gravity, turns it into velocity, applies friction and air
        /// resistance through world.dec, drops ground flags the gravity no longer supports, and
        /// resolves collisions before applying vel to pos. Collision must run before the move so
        /// that snapping and zeroed velocities take effect this frame.
        /// </summary>
        public void update(ref worldobject world ,GameTime time)
        {
            // Net gravity is the world value plus every active field overlapping the box, plus the
            // player's ForceGravity area when it overlaps.
            Vector2 netgrav = world.grav;
            for (int c = 0; c < world.numberofgravfields; c++)
            {
                if (world.gravfields[c].on)
                {
                    if (new Rectangle((int)pos.X, (int)pos.Y, this.sprite.Width, this.sprite.Height).Intersects(world.gravfields[c].rect))
                    {
                        netgrav += world.gravfields[c].grav;
                    }
                }
            }
            if (world.player1.ForceGravity.rect.Intersects(new Rectangle((int)this.pos.X, (int)this.pos.Y, this.sprite.Width, this.sprite.Height)))
            {
                netgrav += world.player1.ForceGravity.grav;
            }
            // Gravity is added per frame as netgrav / 60. For example, 9.81 downward adds about
            // 0.1635 to vel.Y per call. It is not added toward a side the box is resting on,
            // unless the pull on that axis is weak (within 0.5).
            if (!ground[0] & netgrav.Y > -0.5)
            {
                vel.Y += (netgrav.Y / 60);
            }
            
            else if (!ground[1] & netgrav.Y < .5)
            {
                vel.Y += (netgrav.Y / 60);
            }
            if (!ground[2] & netgrav.X < .5)
            {
                vel.X += (netgrav.X / 60);
            }
            else if (!ground[3] & netgrav.X > -.5)
            {
                vel.X += (netgrav.X / 60);
            }
            // Friction scales with the pull pressing into the surface. With the default friction
            // 0.1 and netgrav.Y = 9.81, the amount passed to world.dec is 0.1 on X.
            if (ground[0] | ground[1])
            {
                vel = world.dec(vel, new Vector2(friction * (netgrav.Y / 9.81f) , 0));
            }
            if (ground[2] | ground[3])
            {
                vel = world.dec(vel, new Vector2(0, friction * (netgrav.X / 9.81f)));
            }
            vel = world.dec(vel, new Vector2(world.air_ris , world.air_ris));
            // Resting flags are dropped once gravity stops pressing into that side by at least
            // 0.4. For example, flipping gravity upward clears ground[0] so the box can fall up.
            if (netgrav.Y < 0.4f)
            {
                ground[0] = false;
            }
            if (netgrav.Y > -0.4f)
            {
                ground[1] = false;
            }
            if (netgrav.X < 0.4f)
            {
                ground[3] = false;
            }
            if (netgrav.X > -0.4f)
            {
                ground[2] = false;
            }
            this.col_detect(ref world, time);
            pos += vel;
        }

        private float makepositive(float num)
        {
            if (num >= 0)
            {
                return num;
            }
            else
            {
                return (num = num * -1);
            }
        }

        /// <summary>
        /// Momentum magnitude per axis, |mass * vel|, with a zero replaced by mass. Mass 10 and vel
        /// (0, -3) give (10, 30).
        /// </summary>
        public Vector2 cal_force()
        {
            Vector2 ret = Vector2.Zero;
            ret.X = makepositive(mass * vel.X);
            ret.Y = makepositive(mass * vel.Y);
            if (ret.X == 0)
            {
                ret.X = mass;
            }
            if (ret.Y == 0)
            {
                ret.Y = mass;
            }
            return ret;
        }
        /// <summary>
        /// Force needed to shove this box along each axis. It is mass * friction * pull² / 9.81 on
        /// the sliding axis when resting against the perpendicular surface, and mass otherwise.
        /// With mass 10, friction 0.1 and pull 9.81, X needs 9.81, so a pusher of mass 10 moving at
        /// 1 (force 10) is enough.
        /// </summary>
        public Vector2 moving_force_req(ref worldobject world)
        {
            Vector2 netgrav = world.grav;
            for (int c = 0; c < world.numberofgravfields; c++)
            {
                if (world.gravfields[c].on)
                {
                    if (world.gravfields[c].rect.Intersects(new Rectangle((int)pos.X, (int)pos.Y, this.sprite.Width, this.sprite.Height)))
                    {
                        netgrav += world.gravfields[c].grav;
                    }
                }
            }
            Vector2 ret = Vector2.Zero;
            if (ground[0] | ground[1])
            {
                ret.X = makepositive((netgrav.Y * mass * friction * (netgrav.Y / 9.81f)));
            }
            if (ret.X == 0)
            {
                ret.X = mass;
            }
            if (ground[2] | ground[3])
            {   
                ret.Y = makepositive((netgrav.X * mass * friction * (netgrav.X / 9.81f)));
            }
            if (ret.Y == 0)
            {
                ret.Y = mass;
            }
            return ret;
        }


        /// <summary>
        /// Same momentum rule as cal_force, used for the impact kill tests.
        /// </summary>
        public Vector2 cal_imp_force()
        {
            Vector2 ret = Vector2.Zero;
            ret.X = makepositive(mass * vel.X);
            ret.Y = makepositive(mass * vel.Y);
            if (ret.X == 0)
            {
                ret.X = mass;
            }
            if (ret.Y == 0)
            {
                ret.Y = mass;
            }
            return ret;
        }

    }
    /// <summary>
    /// A backdrop image drawn at pos. Load builds each one from world.backdropstexture using imgid.
    /// </summary>
    public class backdropsobj
    {
        public Vector2 pos;
        public Texture2D sprite;
        public int imgid;

        public backdropsobj()
        { }

        public backdropsobj(Texture2D insprite, Vector2 inpos, int inimg)
        {
            sprite = insprite;
            pos = inpos;
            imgid = inimg;
        }
    }

}
