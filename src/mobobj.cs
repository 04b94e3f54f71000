/*
 * Simulates and draws one player character in a platformer where the direction of gravity can
 * change. It keeps a level record for each skill, a stamina pool, velocity and contact flags, and
 * turns world gravity, switched-on gravity fields and the player's own chosen gravity into motion.
 * Each update builds the combined gravity, adds to velocity, picks the strongest gravity direction
 * (gravdir) and applies friction. It then runs col_detect, which calls getcol on nearby platforms,
 * objects and npcs to push the hitbox out, snap it to surfaces and latch ground flags, before air
 * resistance is applied and vel is added to pos. The grav_*, force_*, move* and jump methods spend
 * stamina or change vel between updates, and drawmob renders the sprite using lastdir, an
 * orientation that trails gravdir after a short delay.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using rsgameunit;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace gravity_game
{
    public class mobobj
    {
        #region variables
        /// <summary>
        /// Set by a successful jump and cleared by update once the player is grounded along the
        /// gravity axis; while it is set, update holds the animation on frame 3 and drawmob skips
        /// its reset to frame 0.
        /// </summary>
        public bool hasjump;
        /// <summary>
        /// When true, drawmob draws buttontextures[3] at a spot chosen by lastdir.
        /// </summary>
        public bool showybutt;

        public SaveGameData ProfileSave;

        public AnimatedTexture2D fallbar;
        public int totalexp;

        /// <summary>
        /// Reads false only when the current vel.X and the vel.X stored at the end of the previous
        /// drawmob are both zero, so a single draw at rest does not yet count as idle.
        /// </summary>
        private bool moveingx
        {
            get
            {
                if (vel.X == 0 && lastmovestate.X == 0)
                    return false;

                return true;
            }
        }
        /// <summary>
        /// Same rule as moveingx on the Y axis; drawmob uses it when the player is drawn sideways.
        /// </summary>
        private bool moveingy
        {
            get
            {
                if (vel.Y == 0 && lastmovestate.Y == 0)
                    return false;

                return true;
            }
        }
        public string name;

        public bool alive;
        /// <summary>
        /// Copy of vel taken as the last step of drawmob; moveingx and moveingy compare against it
        /// on the next draw.
        /// </summary>
        public Vector2 lastmovestate = Vector2.Zero;
        /// <summary>
        /// The player's own gravity, rebuilt from zero each update from the islift, isright, isdown
        /// and isleft flags; gravdir is chosen with this part taken out.
        /// </summary>
        public Vector2 grav;
		public Vector2 pos;
        /// <summary>
        /// Set by col_detect from the signs of vel: 1 when vel.X and vel.Y are both zero or more, 4
        /// when vel.X is zero or more and vel.Y is negative, 3 when vel.X is negative and vel.Y is
        /// zero or more, 2 when both are negative.
        /// </summary>
        public Byte dir;
		public Texture2D sprite;
        public bool solid;
        /// <summary>
        /// 0 or 1 when the Y part of gravity (without grav) is larger, by its sign (0 for zero or
        /// positive); otherwise 3 or 2 for a zero-or-positive or negative X part. It decides which
        /// ground flag jump uses and which pair of move methods works.
        /// </summary>
        public int gravdir;
        /// <summary>
        /// getcol declares a local with this name, so its push-out search never writes here.
        /// </summary>
        public Vector2 pushout;
        public Vector2 apart;
        private bool ft;
        private int id;

        public bool autolevelup;

        /// <summary>
        /// Both arrays hold 60 entries; reset zeroes the first 40 of each.
        /// </summary>
        public System.TimeSpan[] pb;
        public System.TimeSpan[] lasttime;

        public AnimatedTexture2D gravbox;
        public AnimatedTexture2D Changeinggravityicon;

        public AnimatedTexture2D playeranimation;

        /// <summary>
        /// Stamina pool spent by every grav_* and force_* action and refilled in update; update
        /// also recomputes its maxamout from its level on every call.
        /// </summary>
        public lvlobj staminer;
        public lvlobj lift;
        public lvlobj down;
        public lvlobj right;
        public lvlobj left;

        public lvlobj sense;
        public double lookdowntimer;

        /// <summary>
        /// Each of these flags is set true by its grav_* method while stamina is positive and false
        /// once stamina is used up; within this class only those methods change them.
        /// </summary>
        public Boolean islift;
        public Boolean issense;

        public Boolean isright;

        public Boolean isleft;

        public Boolean isdown;

        /// <summary>
        /// A movable gravity field. The force_* methods set its pull, and MoveForceGravity places
        /// its rect at an offset from the player.
        /// </summary>
        public gravityfield ForceGravity;
        public Boolean useforce;

        public lvlobj forcelift;
        public lvlobj forcedown;
        public lvlobj forceright;
        public lvlobj forceleft;


        public int LvlCompleat;

        /// <summary>
        /// drawmob's own frame counter, cycling 0 to 3; it is separate from the frames of
        /// playeranimation.
        /// </summary>
        public int frame;

        public int timer;
        /// <summary>
        /// fliptimer, flip and flipdir delay the turning of the sprite after gravdir changes;
        /// lastgravdir holds the previous update's gravdir so a change can be detected.
        /// </summary>
        private int fliptimer;
        private bool flip;
        private int flipdir;
        private int lastgravdir;

        /// <summary>
        /// The orientation that is drawn. It is copied from gravdir only after fliptimer passes 10,
        /// and it decides the hitbox shape, the draw angle and the draw offsets.
        /// </summary>
        private int lastdir;
        public Vector2 forcepos;

        /// <summary>
        /// Used by every force and momentum calculation; with mass 10, a speed above 9 on one axis
        /// gives a momentum above 90, which kills the player on impact.
        /// </summary>
        public int mass = 10;

        /// <summary>
        /// Hitbox. update copies pos into X and Y, and sets the size to 22 by 70 upright or 70 by
        /// 22 sideways; getcol trims 4 pixels off its width while it runs.
        /// </summary>
        public Rectangle spriterect = new Rectangle(0, 0, 22, 70);

        public Vector2 vel = Vector2.Zero;

        public float playerangle;

        /// <summary>
        /// Passed to world.dec along the surface axis when grounded, and used as a factor in
        /// cal_force and moving_force_req.
        /// </summary>
        public float friction = 0.2f;

        /// <summary>
        /// 1 right, 2 left, 3 up, 4 down as set by the move methods; update forces it to 3 or 1
        /// when the sprite turns, and drawmob picks the horizontal flip from it.
        /// </summary>
        public Byte movedir = 1;

        /// <summary>
        /// Latched contacts: 0 floor reached moving down, 1 ceiling reached moving up, 2 wall
        /// reached moving left, 3 wall reached moving right. In this class only getcol's snap sets
        /// them true; col_detect clears one when its probe in groundstate finds nothing, and jump
        /// clears the one it leaves.
        /// </summary>
        public Boolean[] ground = new Boolean[4];
        /// <summary>
        /// Probe results for one col_detect pass, cleared at its start and then set by any nearby
        /// body in contact.
        /// </summary>
        public Boolean[] groundstate = new Boolean[4];
        public Boolean canmove = true;

        /// <summary>
        /// A pending jump request; jump clears it on success or after jumptimer passes
        /// jumprequesttime (20) calls.
        /// </summary>
        public bool jumprequest;
        private int jumptimer;
        private int jumprequesttime = 20;
       

        public int str = 10;//strenth which counts for the max speed each frame.
        #endregion

        #region setups


        //settings
        public bool senceuseb = true;
        public bool rumbleuse = true;
        public bool musicon = true;

        public bool bugfix1;
        #endregion

        /// <summary>
        /// setlvls does not touch the time arrays, so it can run before they exist; reset must run
        /// after them because it indexes both.
        /// </summary>
        public mobobj(Texture2D loadtexture)
        {
    
			sprite = loadtexture;

            id = 1;

            setlvls();

            pb = new System.TimeSpan[60];
                lasttime = new System.TimeSpan[60];
            reset();

			LvlCompleat = 1;

        }
        
        /// <summary>
        /// save and load hand the work to ProfileSave, passing the world's Maindevice and the world
        /// by reference.
        /// </summary>
        public void save(ref worldobject world)
        {
            ProfileSave.SaveGame(world.Maindevice,ref world);

        }
        public void load(ref worldobject world)
        {
            ProfileSave.LoadGame(world.Maindevice, ref world);

        }

        /// <summary>
        /// Puts the profile back to level 1 records and level 1 complete, and clears the name;
        /// entries 40 to 59 of pb and lasttime keep their values.
        /// </summary>
        public void reset()
        {
            name = null;
            LvlCompleat = 1;
            setlvls();
            for (int i = 0; i < 40; i++)
            {
                pb[i] = TimeSpan.Zero;
                lasttime[i] = TimeSpan.Zero;

            }
        }

        /// <summary>
        /// Gives stamina level 1, 9 of 9, exp 0 and a threshold of 10, then assigns staminer to the
        /// lift, down, left, right and sense records and those to the four force records. It also
        /// puts ForceGravity at (635, 395) as a 20 by 20 field with no pull, clears useforce and
        /// sets forcepos to (426, 266).
        /// </summary>
        private void setlvls()
        {
            staminer.maxamout = 9;
            staminer.amount = 9;
            staminer.lvl = 1;
            staminer.exp = 0;
            staminer.nextexp = 10;
            lift = staminer;
            down = staminer;
            left = staminer;
            right = staminer;
            sense = staminer;
            forcedown = down;
            forcelift = lift;
            forceleft = left;
            forceright = right;
                useforce = false;
           ForceGravity = new gravityfield(new Rectangle(635, 395, 20, 20),new Vector2(0,0));
            forcepos = new Vector2(426, 266);

        }

        /// <summary>
        /// levels the player up based on thier stats
        /// </summary>
        private void lvlup()
        {
            // Each record goes up at most one level per call and its exp is not reduced. Stamina:
            // at level 1 with threshold 10, reaching 10 exp gives level 2 and a threshold of 10 +
            // (2*20 + 2*2) = 54, and adds 2 to maxamout, though update soon recomputes
            // staminer.maxamout from the level. The other records add lvl*20 to the threshold and
            // 2*lvl to maxamout, so their level 2 threshold is 50.
            if (staminer.exp >= staminer.nextexp)
            {
                staminer.lvl = (int)staminer.lvl + 1;
                staminer.nextexp = (int)staminer.nextexp + (staminer.lvl * 20 + 2 * staminer.lvl);
                staminer.maxamout = (int)staminer.maxamout + (int)staminer.lvl;
            }
            if (sense.exp >= sense.nextexp)
            {
                sense.lvl = (int)sense.lvl + 1;
                sense.nextexp = (int)sense.nextexp + (sense.lvl * 20);
                sense.maxamout = (int)sense.maxamout + (int)sense.lvl*2;
            }
            if (left.exp >= left.nextexp)
            {
                left.lvl = (int)left.lvl + 1;
                left.nextexp = (int)left.nextexp + (left.lvl * 20);
                left.maxamout = (int)left.maxamout + (int)left.lvl * 2;
            }
            if (right.exp >= right.nextexp)
            {
                right.lvl = (int)right.lvl + 1;
                right.nextexp = (int)right.nextexp + (right.lvl * 20);
                right.maxamout = (int)right.maxamout + (int)right.lvl * 2;
            }
            if (down.exp >= down.nextexp)
            {
                down.lvl = (int)down.lvl + 1;
                down.nextexp = (int)down.nextexp + (down.lvl * 20);
                down.maxamout = (int)down.maxamout + (int)down.lvl * 2;
            }
            if (lift.exp >= lift.nextexp)
            {
                lift.lvl = (int)lift.lvl + 1;
                lift.nextexp = (int)lift.nextexp + (lift.lvl * 20);
                lift.maxamout = (int)lift.maxamout + (int)lift.lvl * 2;
            }
            if (forcelift.exp >= forcelift.nextexp)
            {
                forcelift.lvl = (int)forcelift.lvl + 1;
                forcelift.nextexp = (int)forcelift.nextexp + (forcelift.lvl * 20);
                forcelift.maxamout = (int)forcelift.maxamout + (int)forcelift.lvl * 2;
            }
            if (forceright.exp >= forceright.nextexp)
            {
                forceright.lvl = (int)forceright.lvl + 1;
                forceright.nextexp = (int)forceright.nextexp + (forceright.lvl * 20);
                forceright.maxamout = (int)forceright.maxamout + (int)forceright.lvl * 2;
            }
            if (forcedown.exp >= forcedown.nextexp)
            {
                forcedown.lvl = (int)forcedown.lvl + 1;
                forcedown.nextexp = (int)forcedown.nextexp + (forcedown.lvl * 20);
                forcedown.maxamout = (int)forcedown.maxamout + (int)forcedown.lvl * 2;
            }
            if (forceleft.exp >= forceleft.nextexp)
            {
                forceleft.lvl = (int)forceleft.lvl + 1;
                forceleft.nextexp = (int)forceleft.nextexp + (forceleft.lvl * 20);
                forceleft.maxamout = (int)forceleft.maxamout + (int)forceleft.lvl * 2;
            }

        }

		public void force_lift()
		{
			 // Acts only while stamina is positive, so stamina can end slightly below zero and the
			 // next call then does nothing. The pull is -(1.5*lvl) - 0.8, so level 1 gives -2.3
			 // and level 2 gives -3.8, and each call costs lvl/30 stamina. force_down, force_right
			 // and force_left follow the same pattern with the sign and axis changed.
			 if (staminer.amount > 0)
			{
				forcelift.amount = forcelift.lvl;
                ForceGravity.grav.Y = (-(1.5f * forcelift.amount) - 0.8f);
                staminer.amount -= forcelift.amount / 30;
                if (autolevelup)
                {
                    lvlup();
                }
			}

		}
		public void force_down()
		{
			if (staminer.amount > 0)
            {
				forcedown.amount = forcedown.lvl;
                // Same size as force_lift's pull but downward: level 1 gives +2.3 on Y.
                ForceGravity.grav.Y = (1.5f * forcedown.amount + 0.8f);
                staminer.amount -= forcedown.amount/30;
                if (autolevelup)
                {
                    lvlup();
                }
			}
		}
		public void force_right()
		{
			 if (staminer.amount > 0)
			{
				forceright.amount = forceright.lvl;
                // Positive X pull of 1.5*lvl + 0.8; it only replaces the X part, so a Y pull set
                // earlier stays.
                ForceGravity.grav.X = (1.5f * forceright.amount + 0.8f);
                staminer.amount -= forceright.amount/30;
                if (autolevelup)
                {
                    lvlup();
                }
			}
		}
		public void force_left()
		{
			if (staminer.amount > 0)
			{
				forceleft.amount = forceleft.lvl;
                // Negative X pull, the mirror of force_right.
                ForceGravity.grav.X = (-(1.5f * forceleft.amount) - 0.8f);
                staminer.amount -= forceleft.amount/30;
                if (autolevelup)
                {
                    lvlup();
                }
			}

		}
        public void MoveForceGravity(Vector2 vec, ref worldobject world, Rectangle viewport, Vector2 scale)
        {
            // forcepos is an offset from the player; the field's rect is forcepos + pos -
            // world.offset. The clamp runs after the rect is set, so an out-of-range move shows
            // for one call. update then calls this with a zero vector, which rebuilds the rect
            // from the clamped offset and keeps it following pos. A value below 30 becomes 31 and
            // one above 750 becomes 749.
            forcepos += vec;
            ForceGravity.rect.X = (int)(forcepos.X + pos.X - world.offset.X);
            ForceGravity.rect.Y = (int)(forcepos.Y + pos.Y - world.offset.Y);
            if (forcepos.X < 30)
			{
                forcepos.X = 31;
			}
			if (forcepos.Y < 20)
			{
                forcepos.Y = 21;
			}
			if (forcepos.X > 750)
			{
				forcepos.X = 749;
			}
			if (forcepos.Y > 480)
			{
				forcepos.Y = 479;
			}

		}

        /// <summary>
        /// gets the players graviational sences.
        /// </summary>
		public void grav_sense()
		{
			// The cost ratio lvl/(lvl*2) is 0.5 for any nonzero level, so each call costs half a
			// unit of stamina.
			if (staminer.amount > 0)
			{
				issense = true;
				staminer.amount -= ((float)sense.lvl / ((float)sense.lvl * 2));
			}
			else
			{
				issense = false;
			}
		}

        /// <summary>
        /// players upward vertical force onj gravity.
        /// </summary>
		public void grav_lift()
		{
			 if (staminer.amount > 0)
			{
				// lift.amount only sets the cost: at level 1 it is 1.5, so each call costs 0.05
				// stamina. The upward pull itself is worked out in update from lift.lvl.
				islift = true;
				lift.amount = lift.lvl + 0.5f;
				staminer.amount -= lift.amount/30;
                if (autolevelup)
                {
                    lvlup();
                }
			}
			else
			{
				islift = false;
			}
		}
        

        /// <summary>
        /// players rotation right encrease or decrease of gravity.
        /// </summary>
		public void grav_right()
		{
			if (staminer.amount > 0)
			{
				// Right push cost follows grav_lift: at level 1 it is 0.05 stamina per call;
				// update turns isright into a pull of lvl/2 + 0.5 on X.
				isright = true;
				right.amount = right.lvl + 0.5f;
				staminer.amount -= right.amount/30;
                if (autolevelup)
                {
                    lvlup();
                }
			}
			else
			{
				isright = false;
			}
		}
        /// <summary>
        /// encrese or decrease of gravity.
        /// </summary>
		public void grav_left()
		{
			 if (staminer.amount > 0)
			{
				// Mirrors grav_right; update turns isleft into -(lvl/2) - 0.5 on X, which replaces
				// any right pull.
				isleft = true;
				left.amount = left.lvl + 0.5f;
				staminer.amount -= left.amount/30;
                if (autolevelup)
                {
                    lvlup();
                }
			}
			else
			{
				isleft = false;
			}
		}
        /// <summary>
        /// encrese or decrease of gravity.
        /// </summary>
		public void grav_down()
		{
			if (staminer.amount > 0)
			{
				// Mirrors grav_lift; in update the down pull lvl + 0.5 replaces a lift pull set in
				// the same update.
				isdown = true;
				down.amount = down.lvl + 0.5f;
				staminer.amount -= down.amount/30;
                if (autolevelup)
                {
                    lvlup();
                }
			}
			else
			{
				isdown = false;
			}
		}

		/// <summary>
        /// makes the player jump based form the Polositional gravity.
        /// </summary>
		public void jump()
		{
            // jumptimer counts every call, whether or not a jump happens; past 20 the request is
            // dropped and counting restarts, so a request lasts 21 calls.
            jumptimer++;
            if (jumptimer > jumprequesttime)
            {
                jumptimer = 0;
                jumprequest = false;
            }
            // Jumps only off the surface that gravity points into, adding 5.5 away from it; for
            // example gravdir 1 with a ceiling contact adds 5.5 to vel.Y, pushing down. Clearing
            // that ground flag lets update apply gravity again at once.
            if (canmove)
            {
                if (ground[0] && gravdir == 0)
                {
                    vel.Y -= 5.5f;
                    ground[0] = false;
                    jumprequest = false;
                    hasjump = true;
                    return;
                }
                    


                else if (ground[1] && gravdir == 1)
                {
                    vel.Y += 5.5f;
                    ground[1] = false;
                    jumprequest = false;
                    hasjump = true;
                    return;
                }
                    

                else if (ground[2] &&gravdir == 2)
                {
                    vel.X += 5.5f;
                    ground[2] = false;
                    jumprequest = false;
                    hasjump = true;
                    return;
                }
                    

                else if (ground[3]  && gravdir == 3)
                {
                    vel.X -= 5.5f;
                    ground[3] = false;
                    jumprequest = false;
                    hasjump = true;
                }
            
            }
			}
        /// <returns>a double containing the gravitaionl force ont he player (not inc . mass).</returns>
        public double cal_grav_force()
        {
            // Size of the player's own grav only, without world or field gravity: grav (1, -1.5)
            // gives sqrt(3.25), about 1.80.
            return Math.Sqrt(grav.X * grav.X +grav.Y*grav.Y);
        }
        /// <summary>
        /// sets the player position.
        /// </summary>
        public void setpos(Vector2 setvect)
        {
            pos = setvect;
        }
		#region collosions


		private void getcol(ref worldobject world,ref int c, byte types, GameTime time)
		{
            Rectangle secrect = new Rectangle();
			// types selects the other body: 0 a platform, 1 an object, 2 world.player1, anything
			// else an npc; c indexes the matching array.
			if (types == 0)
			{
                secrect.X = (int)world.platforms[c].pos.X;
                secrect.Y = (int)world.platforms[c].pos.Y;
                secrect.Width = world.platforms[c].sprite.Width;
                secrect.Height = world.platforms[c].sprite.Height;
			}
            else if (types == 1)
            {
                secrect.X = (int)world.objs[c].pos.X;
                secrect.Y = (int)world.objs[c].pos.Y;
                secrect.Width = world.objs[c].sprite.Width;
                secrect.Height = world.objs[c].sprite.Height;

            }
            else if (types == 2)
            {
                secrect.X = (int)world.player1.pos.X;
                secrect.Y = (int)world.player1.pos.Y;
                secrect.Width = world.player1.spriterect.Width;
                secrect.Height = world.player1.spriterect.Height;
                
            }
            else
            {
                secrect.X = (int)world.npcs[c].pos.X;
                secrect.Y = (int)world.npcs[c].pos.Y;
                secrect.Width = world.npcs[c].sprite.Width;
                secrect.Height = world.npcs[c].sprite.Height;
                

            }
            // Trims 4 pixels off the hitbox's left edge for the whole method. The pos.X -= 4 and
            // Width += 4 at the end undo it, so the method must not return early, and all snaps
            // below work in trimmed coordinates.
            pos.X += 4;
            spriterect.Width -= 4;
            
			//collosions
            if (new Rectangle((int)pos.X,(int) pos.Y,spriterect.Width,spriterect.Height).Intersects(secrect))
			{
                // Searches growing distances j = 1, 2, ... and tries up, left, right, then down at
                // each; the first offset that no longer overlaps wins. A hitbox sunk 3 pixels into
                // a wide platform's top fails the sideways tries and leaves at j = 3 with (0, -3),
                // since XNA rectangles that only touch do not intersect.
                int j = 1;
                Vector2 pushout =Vector2.Zero;
                while (new Rectangle((int)(pos.X + pushout.X), (int)(pos.Y + pushout.Y),  spriterect.Width, spriterect.Height).Intersects(secrect))
                {
                    pushout.Y = -j;
                    pushout.X = 0;
                    if (!new Rectangle((int)(pos.X + pushout.X), (int)(pos.Y + pushout.Y),  spriterect.Width, spriterect.Height).Intersects(secrect))
                        break;
                    pushout.X = -j;
                    pushout.Y = 0;
                    if (!new Rectangle((int)(pos.X + pushout.X), (int)(pos.Y + pushout.Y),  spriterect.Width, spriterect.Height).Intersects(secrect))
                        break;
                    pushout.X = j;
                    pushout.Y = 0;
                    if (!new Rectangle((int)(pos.X + pushout.X), (int)(pos.Y + pushout.Y),  spriterect.Width, spriterect.Height).Intersects(secrect))
                        break;
                    pushout.Y = j;
                    pushout.X = 0;
                    if (!new Rectangle((int)(pos.X + pushout.X), (int)(pos.Y + pushout.Y), spriterect.Width, spriterect.Height).Intersects(secrect))
                        break;
                    j++;
                }
                pos+=pushout;

			}

            // Probes 2 pixels down, 2 up, 1 right and 2 left; any contact sets the matching
            // groundstate entry for col_detect.
            if (new Rectangle((int)pos.X,(int)(pos.Y + 2), spriterect.Width,spriterect.Height).Intersects(secrect))
			{
				groundstate[0] = true;
			}
            if (new Rectangle((int)pos.X,(int)(pos.Y - 2),  spriterect.Width, spriterect.Height).Intersects(secrect))
			{
				groundstate[1] = true;
			}
            if (new Rectangle((int)(pos.X + 1),(int)pos.Y,  spriterect.Width,spriterect.Height).Intersects(secrect))
			{
				groundstate[3] = true;
			}
            if (new Rectangle((int)(pos.X - 2),(int)pos.Y, spriterect.Width,spriterect.Height).Intersects(secrect))
			{
				groundstate[2] = true;
			}

			//quick gravity checks to aid movement.
			if (ground[0])
			{
				// Stops downward speed while standing; the ceiling case is checked only while
				// ground[0] is also set.
				if (vel.Y > 0)
				{
					vel.Y = 0;
				}
				else if (ground[1] && vel.Y < 0)
				{
					vel.Y = 0;
				}
			}

			//collosions.

            //ypos change col
            if (new Rectangle((int)pos.X,(int)(pos.Y + vel.Y),spriterect.Width,spriterect.Height).Intersects(secrect) && (new Rectangle((int)(pos.X + vel.X),(int)pos.Y,spriterect.Width,spriterect.Height).Intersects(secrect)) == false)
			{
                // Chosen only when the vertical step hits and the horizontal step alone does not;
                // if both hit, the X branch below handles it. Momentum above 80 gives a light
                // rumble and above 90 makes both calls, for example mass 10 with vel.Y 8.5 reads
                // 85.
                if (rumbleuse)
                {
                    if (cal_imp_force().Y > 80)
                    {
                        world.SetVibaration(0.2f, 0, 1000,time);

                    }
                    if (cal_imp_force().Y > 90)
                    {
                        world.SetVibaration(0.5f, 0.5f, 1000,time);

                    }
                }
                    // An object takes on the player's vel.Y when cal_force's Y part is larger than
                    // the object's own moving_force_req.
                    if (types == 1)
                    {
                        if (cal_force(ref world).Y > world.objs[c].moving_force_req(ref world).Y)
                        {
                            world.objs[c].vel.Y = vel.Y;

                        }
                    }
                   
                    // Touching an npc whose id is 0 kills the player on either axis.
                    if (types == 3)
                    {
                        if (world.npcs[c].id == 0)
                        {
                            alive = false;

                        }
                    }


				// Snaps flush to the body's bottom or top and latches ground[1] or ground[0];
				// momentum above 90 on Y kills, so with mass 10 a speed of 9.5 is fatal.
				if (vel.Y < 0)
				{
                    pos.Y = (secrect.Y + secrect.Height);
					ground[1] = true;
                    if (cal_imp_force().Y > 90)
                        alive = false;

				}
				else
				{
                    pos.Y = (secrect.Y - spriterect.Height);
					ground[0] = true;
                    if (cal_imp_force().Y > 90)
                        alive = false;
				}
				// vel.Y is zeroed after the snap so update's pos += vel does not push back into
				// the body.
				vel.Y = 0;
			}

            //x change col
            else if (new Rectangle((int)(pos.X + vel.X),(int)pos.Y,spriterect.Width,spriterect.Height).Intersects(secrect))
			{
                // Rumble and pushing work as in the Y branch but on X.
                if (rumbleuse)
                {
                    if (cal_imp_force().X > 80)
                    {
                        world.SetVibaration(0.2f, 0, 1000, time);

                    }
                    if (cal_imp_force().X > 90)
                    {
                        world.SetVibaration(0.5f, 0.5f, 1000, time);

                    }
                }
                
                    if (types == 1)
                    {
                        if (cal_force(ref world).X > world.objs[c].moving_force_req(ref world).X)
                        {
                            world.objs[c].vel.X = vel.X;

                        }
                    }
                    if (types == 3)
                    {
                        if (world.npcs[c].id == 0)
                        {
                            alive = false;

                        }
                    }
				// Snaps in trimmed coordinates: with width 22 (trimmed 18) against a wall at X =
				// 100, moving right sets pos.X to 82, and undoing the trim leaves pos.X at 78,
				// whose hitbox right edge pos.X + 22 meets the wall at 100.
				if (vel.X < 0)
				{
                    pos.X = (secrect.X + secrect.Width);
					ground[2] = true;
                    if (cal_imp_force().X > 90)
                        alive = false;

				}
				else
				{
                    pos.X = (secrect.X - spriterect.Width);
					ground[3] = true;
                    if (cal_imp_force().X > 90)
                        alive = false;

				}
				vel.X = 0;
			}
            // Restores the hitbox trimmed at the start; it must stay paired with that trim.
            pos.X -= 4;
            spriterect.Width += 4;

		}
		/// <summary>
        /// detects collosions with player
        /// </summary>

		private void col_detect(ref worldobject world, GameTime time)
		{

			// dir is worked out from velocity before any collision changes it.
			if (vel.X >= 0)
			{

				//facing right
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

				//facing left
				if (vel.Y >= 0)
				{
					dir = 3;
				}
				else
				{
					dir = 2;
				}

			}

			// groundstate is rebuilt from scratch each pass; ground stays latched until a probe
			// below finds no contact.
			groundstate[0] = false;
			groundstate[1] = false;
			groundstate[2] = false;
			groundstate[3] = false;

			// Distance checks pick bodies: platforms within 850 of their centre, objects within
			// 300 of their top-left pos, and only live npcs within 100 of their centre.
			for (int c = 0; c < world.numberofplatforms; c++)
			{
                Vector2 apart = pos - world.platforms[c].pos - new Vector2(world.platforms[c].sprite.Width / 2, world.platforms[c].sprite.Height / 2);
				if (apart.Length() < 850.0)
				{
					getcol(ref world,ref c, 0, time);
				}

			}
            for (int c = 0; c < world.numberofobs; c++)
            {
                Vector2 apart = pos - world.objs[c].pos;
                if (apart.Length() < 300.0f)
                {
                    getcol(ref world, ref c, 1, time);
                }

            }

            for(int c = 0; c < world.numofnpcs; c++)
            {
                if (world.npcs[c].alive)
                {
                    Vector2 apart = pos - world.npcs[c].pos - new Vector2(world.npcs[c].sprite.Width / 2, world.npcs[c].sprite.Height / 2);
                    if (apart.Length() < 100.0)
                    {
                        getcol(ref world, ref c, 3, time);
                    }
                }

            }
			// Only clears flags: a probe contact alone never sets ground true, that needs getcol's
			// snap.
			if (!groundstate[0])
			{
				ground[0] = groundstate[0];
			}
			if (!groundstate[1])
			{
				ground[1] = groundstate[1];
			}
			if (!groundstate[2])
			{
				ground[2] = groundstate[2];
			}
			if (!groundstate[3])
			{
				ground[3] = groundstate[3];
			}

		}
        #endregion

        /// <summary>
        /// main update loop for the player.
        /// </summary>
        /// <param name="world"></param>
        /// <param name="viewport"></param>
        /// <param name="time"></param>
        /// <param name="scale"></param>
		public void update(ref worldobject world,Rectangle viewport, GameTime time,Vector2 scale)
		{
            //autoset stamina levels
            if (staminer.lvl == 1)
            {
                // Level 1 gets a bonus so that it matches level 2: both give 6 (14 + 2 - 10 and 11
                // + 4 - 9). Level 3 gives 9 and each further level adds 3. This replaces any
                // maxamout set by lvlup.
                staminer.maxamout = 14 + (staminer.lvl * 2) - (11 - staminer.lvl);

            }
            else
            {
                staminer.maxamout = 11 + (staminer.lvl * 2) - (11 - staminer.lvl);

            }
            

            Vector2 worldgrav = world.grav;
            //player animation sprit
            spriterect.X = (int)(pos.X);
            // The hitbox follows pos from here on; getcol and cal_force read it this way.
            spriterect.Y = (int)pos.Y;

            // A zero move re-anchors ForceGravity's rect to the current pos and world offset.
            MoveForceGravity(new Vector2(0, 0), ref world, viewport, scale);


			// fliptimer goes past 10 only after eleven updates of a gravity change that is not
			// undone; the sprite then takes gravdir as lastdir.
			if (fliptimer > 10)
			{
				fliptimer = 0;
				flip = false;

				// gravdir values 2 and 3 are the sideways ones, so movedir is forced to 3 for them
				// and to 1 otherwise.
				if (gravdir == 2 | gravdir == 3)
				{
					movedir = 3;

                    // Turning from upright (lastdir 0) to gravdir 3 while moving right moves pos
                    // 45 pixels left; turning from 3 to 0 while moving down moves it 45 pixels up.
                    if (gravdir == 3 && lastdir == 0 && vel.X>0)
                    {
                        pos.X-= 45;
                    }
				}
				else
				{
					movedir = 1;
                    if (gravdir == 0 && lastdir == 3 && vel.Y>0)
                    {
                        pos.Y -= 45;
                    }

				}

				lastdir = gravdir;
			}

			// A new gravdir starts a turn and remembers the orientation shown when it began.
			if (gravdir != lastgravdir)
			{
				flip = true;
				flipdir = lastdir;
			}

			// If gravity returns to that orientation before the timer runs out, the turn is
			// cancelled and the timer resets.
			if (flipdir == gravdir)
			{
				flip = false;
				fliptimer = 0;

			}



			if (flip)
			{
                fliptimer++;
			}

			lastgravdir = gravdir;

			// The hitbox shape follows lastdir, not gravdir, so it changes only when the sprite
			// turns.
			if (lastdir == 0 | lastdir == 1)
			{
				spriterect.Width = 22;
				spriterect.Height = 70;

			}
			else
			{
                spriterect.Width = 70;
                spriterect.Height = 22;

			}


			//max the stamina back over time.
			if (staminer.amount < staminer.maxamout)
			{
				// Refills by (maxamout + lvl)/600 per update while below the max, and the cap
				// below trims any overshoot.
				staminer.amount = staminer.amount + ((staminer.maxamout + staminer.lvl) / 600);

			}
			//cap the stamina to the max amout.
			if (staminer.amount > staminer.maxamout)
			{
				staminer.amount = staminer.maxamout;
			}

            //creats the polositional graviity varible then adds neasary positional graivty.
			grav = Vector2.Zero;

			// Later flags win on a shared axis: down replaces lift and left replaces right. At
			// level 1 lift gives -1.5 on Y and right gives 1.0 on X; the result is added to
			// worldgrav.
			if (this.islift)
			{
				grav.Y = -((float)lift.lvl / 1) - 0.5f;
			}
			if (this.isright)
			{
				grav.X = right.lvl / 2f + 0.5f;
			}
			if (this.isdown)
			{
				grav.Y = (float) (down.lvl / 1) + 0.5f;
			}
			if (this.isleft)
			{
				grav.X = -(left.lvl / 2f) - 0.5f;
			}
			//addet to absolite polositional gravity.
			worldgrav+= grav;


			//for gravity fields.
            for (int i = 0; i< world.numberofgravfields;i++)
			{
                // Only fields that are on and overlap the hitbox add their pull; ForceGravity is
                // added only if it is in world.gravfields.
                if (world.gravfields[i].on)
                {
                    if (new Rectangle((int)pos.X, (int)pos.Y, spriterect.Width, spriterect.Height).Intersects(world.gravfields[i].rect))
                    {
                        worldgrav += world.gravfields[i].grav;
                    }
                }
			}

			// Adds a sixtieth of the combined gravity while the player is not resting against it:
			// a Y pull of 9 adds 0.15 to vel.Y. A Y pull between -0.5 and 0.5 goes through the
			// first test, so it needs ground[0] clear.
			if (ground[0] == false & worldgrav.Y > -0.5)
			{
				vel.Y += (worldgrav.Y)/60;

			}
			else if (ground[1] == false & worldgrav.Y < 0.5)
			{
				vel.Y += (worldgrav.Y) /60;

			}
			if (ground[2] == false & worldgrav.X < 0)
			{
				vel.X += (worldgrav.X) / 60;

			}
			if (ground[3] == false & worldgrav.X > 0)
			{
				vel.X += (worldgrav.X) / 60;

			}

            //selcts the nearest direction of gravity to the player.
			if ((makepositive(worldgrav.Y - grav.Y)) > (makepositive(worldgrav.X - grav.X)))
			{
				// The axis with the larger gravity, with grav taken out, wins and a tie goes to X.
				// For example world (0, 5) with a field (-8, 0) gives gravdir 2; the sign inside
				// the axis picks between the two values.
				if (worldgrav.Y - grav.Y >= 0)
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
				if (worldgrav.X - grav.X >= 0)
				{
					gravdir = 3;
				}
				else
				{
					gravdir = 2;
				}
			}


			// Friction passes through world.dec along the surface axis only while grounded on the
			// gravity axis, and reads world.player1's gravdir; landing also clears hasjump.
			if ((ground[0] || ground[1]) && (world.player1.gravdir == 0 || world.player1.gravdir == 1))
			{
                vel = world.dec(vel, new Vector2(friction, 0));
                hasjump = false;


			}

			if ((ground[2] || ground[3]) && (world.player1.gravdir == 3 || world.player1.gravdir == 2))
			{
                vel = world.dec(vel, new Vector2(0, friction));
                hasjump = false;

			}

            // A jump freezes the animation on frame 3; otherwise it runs, and drawmob may still
            // stop it when idle.
            if (hasjump)
            {
                playeranimation.SetFrame(3);
                playeranimation.animate = false;
            }
            else
            {
                playeranimation.animate = true;

            }
                //call the collision detector
            col_detect(ref world, time);
		
				// Collisions run before air resistance and pos += vel so they can zero or snap the
				// velocity that is about to be applied.
				if (vel.Y > 0.5 | vel.Y < -0.5)
				{
					bugfix1 = false;
				}
				//run frict for stoping.
                vel = world.dec(vel, new Vector2(world.air_ris, world.air_ris));
				//ad vel to position.
				pos+=vel;
  

		}
        /// <summary>
        /// removes the nugetive from an interegr leaveing it possitive.
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private float makepositive(float num)
        {
            // Absolute value: -3.5 gives 3.5, and 0 gives 0.
            if (num >= 0)
            {
                return num;
            }
            else
            {
                return num =num*-1;

            }
            }
        /// <returns>
        /// the force being excewrted on the player.
        /// </returns>
        public Vector2 cal_force(ref worldobject world)
        {
                // Sums the same gravity as update, but fields are tested against spriterect, which
                // holds this update's pos.
                Vector2 holder = Vector2.Zero;

            Vector2 worldgrav = world.grav;

            worldgrav += grav;
            for (int i = 0; i< world.numberofgravfields; i++)
            {
                if (spriterect.Intersects(world.gravfields[i].rect))
                {
                    worldgrav += world.gravfields[i].grav;
                }
            }

            // On a floor or ceiling the X part is |(gY*mass*vX + gX*10)*friction|: with gY 10,
            // mass 10, vX 2, gX 0 and friction 0.2 it is |200*0.2| = 40. The Y part on walls is
            // the same with the axes swapped.
            if (ground[0] || ground[1])
				{
               
					holder.X = makepositive((((worldgrav.Y) *mass) * vel.X + (worldgrav.X) * 10)*friction);

				}
				if (ground[2] || ground[3])
				{
                    holder.Y = makepositive((((worldgrav.X) *mass) * vel.Y + (worldgrav.Y) * 10)*friction);
				}
                // A zero result falls back to mass*0.2*velocity, which keeps its sign, unlike the
                // value above.
                if (holder.X == 0)
                {
                    holder.X = mass * 0.2f * vel.X;
                }
                if (holder.Y == 0)
                {
                    holder.Y = mass * 0.2f * vel.Y;

                }
				return holder;
			}
        /// <returns>returns the momentum of the player</returns>
        public Vector2 cal_imp_force()
        {
            // Momentum mass*|vel| per axis; values of 1 or less read as mass, so at rest it gives
            // 10 on each axis with mass 10, which is below the 80 and 90 thresholds in getcol.
            Vector2 holder = Vector2.Zero;

                holder.X = makepositive(mass * vel.X);
                holder.Y = makepositive(mass * vel.Y);
            if (holder.X <= 1)
            {
                holder.X = mass;

            }
            if (holder.Y <= 1)
            {
                holder.Y = mass;
            }
                return holder;
            }
        /// <returns>
        ///force required to move the player.
        /// </returns>
        /// <param name="worldgrav"> takes in the polositional gravity in a 2d float</param>
        public Vector2 moving_force_req(Vector2 worldgrav)
        {
            // The push needed to move the player: |gY*mass*friction*10| when on a floor or
            // ceiling, so gY 10 with mass 10 and friction 0.2 gives 200. A zero result reads as
            // mass, and the Y part on walls is the same with X gravity.
            Vector2 holder = Vector2.Zero;
            if (ground[0] || ground[1])


            {
                holder.X = makepositive((((worldgrav.Y)*mass )* friction*10));



            }
            if (holder.X == 0)
            {
                holder.X = mass;

            }
            if (ground[2] || ground[3])
            {
                holder.Y = makepositive((((worldgrav.X) * mass) * friction*10));
            }
            if (holder.Y == 0)
            {
                holder.Y = mass;

            }
            return holder;
        }

        /// <summary>
        /// drawing an and animating the player.
        /// </summary>
        /// <param name="spriteBatch"></param>
        /// <param name="world"></param>
        /// <param name="scale"></param>
        /// <param name="time"></param>
        public void drawmob(SpriteBatch spriteBatch,ref worldobject world,Vector2 scale, GameTime time, ref GamePadState padin)
		{

            //frame counter
            float framedelay = 18 - Math.Abs(vel.X * 2);
			// Faster horizontal motion shortens the frame delay: vel.X 3 gives 12, and vel.X 7
			// gives 4, which is raised to the floor of 6.
			if (framedelay < 6)
			{
				framedelay = 6;
			}
			
			if (timer > framedelay)
			{
				timer = 0;
				frame++;
				
				if (frame > 3)
				{
					frame = 0;
				}
			}
			timer++;

            
			// The flip and offset start cleared; if lastdir or movedir is outside the cases below,
			// the sprite draws unrotated and unflipped.
			SpriteEffects direction = SpriteEffects.None;
            Vector2 drawoffset = Vector2.Zero;

            //creats a direction and offsets based on other variables passed to it.

			if (this.lastdir == 0)
			{
				// lastdir chooses the rotation and a fixed offset; the draw position comes from
				// world.offset plus these offsets, not from pos.
				playerangle = 0;
				drawoffset.Y = -80;
			}
			if (this.lastdir == 1)
			{
				playerangle = MathHelper.Pi;
				drawoffset.Y = -290;
			}
			if (this.lastdir == 2)
			{
				playerangle = MathHelper.PiOver2;
				drawoffset = new Vector2(-176, 220 - 330);
			}
			if (this.lastdir == 3)
			{
				playerangle = MathHelper.Pi + MathHelper.PiOver2;
				drawoffset = new Vector2(30, 220 - 330);
			}
			// movedir picks the horizontal flip, read against lastdir: upright sprites use movedir
			// 1 and 2, sideways ones use 3 and 4.
			if (this.movedir == 1)
			{
				if (lastdir == 0)
				{
					direction = SpriteEffects.None;
				}
				else
				{
					direction = SpriteEffects.FlipHorizontally;
				}
			}
			if (this.movedir == 2)
			{
				if (lastdir == 0)
				{
					direction = SpriteEffects.FlipHorizontally;
				}
				else
				{
					direction = SpriteEffects.None;
				}
			}
			if (this.movedir == 3)
			{
				if (lastdir == 3)
				{
					direction = SpriteEffects.None;
				}
				else
				{
					direction = SpriteEffects.FlipHorizontally;
				}
			}
			if (this.movedir == 4)
			{
				if (lastdir == 3)
				{
					direction = SpriteEffects.FlipHorizontally;
				}
				else
				{
					direction = SpriteEffects.None;
				}
			}

			// Upright sprites check moveingx and sideways ones check moveingy; idle shows frame 0
			// unless a jump is in progress.
			if (this.lastdir == 0 | this.lastdir == 1)
			{
				if (!moveingx)
				{
                    if (!hasjump)
                    {
                        playeranimation.SetFrame(0);

                    }
					playeranimation.animate = false;
					playeranimation.Draw(time, spriteBatch,
                        new Vector2(14 + world.offset.X + drawoffset.X,
                            220 + world.offset.Y + drawoffset.Y)
						,Color.White ,scale.X, playerangle, direction);
				}
				else
				{
                    if (hasjump == false)
                    {
                        playeranimation.animate = true;
                    }
                    playeranimation.Draw(time, spriteBatch,new Vector2(14 + world.offset.X + drawoffset.X,
                        220 + world.offset.Y + drawoffset.Y), 
                         Color.White, scale.X, playerangle, direction);

				}
			}
			else
			{
				if (!moveingy)
				{
                    if (!hasjump)
                    {
                        playeranimation.SetFrame(0);
                    }
					playeranimation.animate = false;
					
					playeranimation.Draw(time, spriteBatch, new Vector2(110 + world.offset.X + drawoffset.X,
                        120 + world.offset.Y + drawoffset.Y),
                        Color.White, scale.X, playerangle, direction);
				}
				else
				{
                    if (hasjump == false)
                    {
                        playeranimation.animate = true;
                    }
					

                    playeranimation.Draw(time, spriteBatch, new Vector2(110 + world.offset.X + drawoffset.X,
                        120 + world.offset.Y + drawoffset.Y), 
                        Color.White, scale.X, playerangle, direction);
				}

			}
            // The animation delay drops from 100 to 60 to 30 as speed along the surface passes 1
            // and then 3.
            if (ground[0] || ground[1])
            {
                if (Math.Abs(vel.X) < 1)
                {
                    playeranimation.ChangeDelay(100);


                }
                else if(Math.Abs(vel.X) < 3)
                {
                    playeranimation.ChangeDelay(60);

                }
                else
                {
                    playeranimation.ChangeDelay(30);

                }
            }
            if (ground[2] || ground[3])
            {
                if (Math.Abs(vel.Y) < 1)
                {
                    playeranimation.ChangeDelay(100);


                }
                else if (Math.Abs(vel.Y) < 3)
                {
                    playeranimation.ChangeDelay(60);

                }
                else
                {
                    playeranimation.ChangeDelay(30);

                }
            }
			//reletive force request
			KeyboardState drawkeystate = Keyboard.GetState();
			// The force-field box is drawn at forcepos scaled to the screen while LeftShift is
			// held or the left trigger is past 0.5.
			if (drawkeystate.IsKeyDown(Keys.LeftShift))
			{

				gravbox.Draw(time,spriteBatch, 
					new Rectangle((int)(forcepos.X * scale.X), (int)(forcepos.Y * scale.Y), (int)(ForceGravity.rect.Width * scale.X), (int)(ForceGravity.rect.Height * scale.Y)),Color.White);

			}
			if (padin.Triggers.Left > 0.5f)
			{
					gravbox.Draw(time,spriteBatch,
					new Rectangle((int)(forcepos.X * scale.X), (int)(forcepos.Y * scale.Y), (int)(ForceGravity.rect.Width * scale.X), (int)(ForceGravity.rect.Height * scale.Y)),Color.White);
			}

            #region downbars
			//falling bar based on charicter direction.
			if (this.lastdir == 0)
			{
                // The fall bar is drawn while the left shoulder or RightShift is held, at an
                // offset chosen by lastdir.
                if (padin.Buttons.LeftShoulder == ButtonState.Pressed || drawkeystate.IsKeyDown(Keys.RightShift))
				{
                    fallbar.Draw(time,spriteBatch,
						new Rectangle((int)((-25 + world.offset.X + drawoffset.X) * scale.X), (int)((410 + world.offset.Y + drawoffset.Y) * scale.Y), (int)((60) * scale.X), (int)((5) * scale.Y)),Color.White);
				}
			}
			else if (this.lastdir == 1)
			{
				if (padin.Buttons.LeftShoulder == ButtonState.Pressed || drawkeystate.IsKeyDown(Keys.RightShift))
				{
                    fallbar.Draw(time,spriteBatch,
						new Rectangle((int)((-25 + world.offset.X + drawoffset.X) * scale.X), (int)((620 + world.offset.Y + drawoffset.Y) * scale.Y), (int)((60) * scale.X), (int)((5) * scale.Y)),Color.White);
				}
			}
			else if (this.lastdir == 2)
			{
				if (padin.Buttons.LeftShoulder == ButtonState.Pressed || drawkeystate.IsKeyDown(Keys.RightShift))
				{
                    fallbar.Draw(time,spriteBatch,
						new Rectangle((int)((155 + world.offset.X + drawoffset.X) * scale.X), (int)((440 + world.offset.Y + drawoffset.Y) * scale.Y), (int)((60) * scale.X), (int)((5) * scale.Y)),Color.White);
				}
			}
			else
			{
				if (padin.Buttons.LeftShoulder == ButtonState.Pressed || drawkeystate.IsKeyDown(Keys.RightShift))
				{
                    fallbar.Draw(time,spriteBatch,
						new Rectangle((int)((-65 + world.offset.X + drawoffset.X) * scale.X), (int)((440 + world.offset.Y + drawoffset.Y) * scale.Y), (int)((60) * scale.X), (int)((5) * scale.Y)),Color.White);
				}

			}
            #endregion
			// The button hint's position also follows lastdir; a lastdir outside 0 to 3 draws
			// nothing.
			if (showybutt)
			{
				if (this.lastdir == 0)
				{
                    spriteBatch.Draw(world.buttontextures[3],
                        new Rectangle((int)(scale.X * (-7 + world.offset.X + drawoffset.X)), (int)(scale.Y * (40 + world.offset.Y + drawoffset.Y)), (int)((world.buttontextures[3].Width) * scale.X), (int)((world.buttontextures[3].Height) * scale.Y)),
						null, Color.White);
				}
				else if (this.lastdir == 1)
				{
                    spriteBatch.Draw(world.buttontextures[3],
                        new Rectangle((int)(scale.X * (-7 + world.offset.X + drawoffset.X)), (int)(scale.Y * (250 + world.offset.Y + drawoffset.Y)), (int)((world.buttontextures[3].Width) * scale.X), (int)((world.buttontextures[3].Height) * scale.Y)),
						null, Color.White);
				}
				else if (this.lastdir == 2)
				{
                    spriteBatch.Draw(world.buttontextures[3],
                        new Rectangle((int)(scale.X * (253 + world.offset.X + drawoffset.X)), (int)(scale.Y * (100 + world.offset.Y + drawoffset.Y)), (int)((world.buttontextures[3].Width) * scale.X), (int)((world.buttontextures[3].Height) * scale.Y)),
                        null, Color.White);
				}
				else if (this.lastdir == 3)
				{
                    spriteBatch.Draw(world.buttontextures[3],
                        new Rectangle((int)(scale.X * (3 + world.offset.X + drawoffset.X)), (int)(scale.Y * (90 + world.offset.Y + drawoffset.Y)), (int)((world.buttontextures[3].Width) * scale.X), (int)((world.buttontextures[3].Height) * scale.Y)),
                        null, Color.White);
				}

			}
			// Must stay the last step, because the moveing checks on the next draw compare vel
			// against this copy.
			lastmovestate = vel;

		}



        /// <summary>
        /// applys left movement to the player.
        /// </summary>
        /// <param name="world"></param>
        /// <param name="numin">ad to the velocity</param>
        /// <param name="limit">maxsimume of the velocity</param>
        public void moveleft(ref worldobject world,float numin, float limit)
        {
             // Works only when gravity is vertical. limit is a lower bound on vel.X here, so speed
             // is added only while vel.X is above it and is clamped to it afterwards.
             if (canmove && (gravdir == 0 | gravdir == 1))
            {
                movedir = 2;
               
                if (vel.X > limit)
                {
                    // World gravity plus fields that are on and overlap the hitbox; its X part,
                    // times four, goes to world.dec together with the step.
                    Vector2 numout = world.grav;

                    for (int ite = 0; ite < world.numberofgravfields; ite++)
                    {
                        if ((world.gravfields[ite].rect.Intersects(new Rectangle((int)(pos.X),(int) pos.Y,spriterect.Width, spriterect.Height)) && world.gravfields[ite].on))
                        {
                            numout += world.gravfields[ite].grav;
                        }
                    }
                    // Grounded moves step by numin, while airborne steering uses a fixed -0.1.
                    if (ground[0] || ground[1])
                    {
                        vel.X += world.dec(numin, (numout.X) * 4);
                    }
                    else
                    {
                        vel.X += world.dec(-0.1f, (numout.X) * 4);
                    }

                    if (vel.X < limit)
                    {
                        vel.X = limit;
                    }
                }
            }
        }
        /// <summary>
        /// applys right movement to the player.
        /// </summary>
        /// <param name="world"></param>
        /// <param name="numin">ad to the velocity</param>
        /// <param name="limit">maxsimume of the velocity</param>
        public void moveright(ref worldobject world, float numin, float limit)
        {
            // The mirror of moveleft: limit is an upper bound, and the airborne step is +0.1. The
            // field test rectangle takes its X and width from world.player1.
            if (canmove && (gravdir == 0 | gravdir == 1))
            {
                movedir = 1;

                if (vel.X < limit)
				{
                    Vector2 numout = world.grav;

                    for (int ite = 0; ite < world.numberofgravfields; ite++)
                    {
                        if ((world.gravfields[ite].rect.Intersects(new Rectangle((int)(world.player1.pos.X), (int)pos.Y, world.player1.spriterect.Width, spriterect.Height)) && world.gravfields[ite].on))
                        {
                            numout += world.gravfields[ite].grav;
                        }
                    }
                    if (ground[0] || ground[1])
                    {
                        vel.X += world.dec(numin, (numout.X) * 4);
                    }
                    else
                    {
                        vel.X += world.dec(0.1f, (numout.X) * 4);
                    }

					if (vel.X > limit)
					{
                        vel.X = limit;

					}
				}

			}
		}
        /// <summary>
        /// applys left movement to the player.
        /// </summary>
        /// <param name="world"></param>
        /// <param name="numin">ad to the velocity</param>
        /// <param name="limit">maxsimume of the velocity</param>
        public void moveup(ref worldobject world, float numin, float limit)
        {
            // Vertical steering for sideways gravity: limit is a lower bound on vel.Y, numin
            // applies while touching a wall (ground 2 or 3), and -0.1 applies in the air.
            if (canmove && (gravdir == 2 | gravdir == 3))
            {
                movedir = 3;
               
                if (vel.Y > limit)
                {
                    Vector2 numout = world.grav;

                    for (int ite = 0; ite < world.numberofgravfields; ite++)
                    {
                        if ((world.gravfields[ite].rect.Intersects(new Rectangle((int)(world.player1.pos.X),(int) pos.Y,world.player1.spriterect.Width, spriterect.Height)) && world.gravfields[ite].on))
                        {
                            numout += world.gravfields[ite].grav;
                        }
                    }
                    if (ground[2] || ground[3])
                    {
                        vel.Y += world.dec(numin, (numout.Y) * 4);


                    }
                    else
                    {
                        vel.Y += world.dec(-0.1f, (numout.Y) * 4);

                    }

                    if (vel.Y < limit)
                    {
                        vel.Y = limit;
                    }
                }
            }
        }
        /// <summary>
        /// applys left movement to the player.
        /// </summary>
        /// <param name="world"></param>
        /// <param name="numin">ad to the velocity</param>
        /// <param name="limit">maxsimume of the velocity</param>
        public void movedown(ref worldobject world, float numin, float limit)
        {
            // The mirror of moveup with an upper bound on vel.Y and +0.1 airborne steering.
            if (canmove && (gravdir == 2 | gravdir == 3))
            {

                movedir = 4;

                if (vel.Y < limit)
				{
                    Vector2 numout = world.grav;

                    for (int ite = 0; ite < world.numberofgravfields; ite++)
                    {
                        if ((world.gravfields[ite].rect.Intersects(new Rectangle((int)(world.player1.pos.X),(int) pos.Y,world.player1.spriterect.Width, spriterect.Height)) && world.gravfields[ite].on))
                        {
                            numout += world.gravfields[ite].grav;
                        }
                    }
                    if (ground[2] || ground[3])
                    {
                        vel.Y += world.dec(numin, (numout.Y) * 4);


                    }
                    else
                    {
                        vel.Y += world.dec(0.1f, (numout.Y) * 4);

                    }

                    if (vel.Y > limit)
                    {
                        vel.Y = limit;
                    }
				}


			}
        }
    }
}
