/*
 * Renders one gameplay frame and also runs the logic that regions trigger while it draws. drawgame
 * clears the screen and draws world layers offset by the player's position and scaled by
 * drawscale. It then draws the player, foreground backdrops, turrets and gravity fields. Next it
 * walks the regions to show tutorial and info panels, fire checkpoints and unlock secrets, and it
 * finishes with the level timer and stamina bar. Press detection compares kb/pad against
 * lastkb/lastpad, and showtextbox, textbox and lasttime carry state from one frame to the next.
 * outtimespan formats the elapsed time for the HUD.
 */
#region Using Statements
using System;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace gravity_game
{
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		/// <summary>
		/// Every world sprite is placed at (pos - player1.pos + offset) * drawscale, so the view
		/// follows the player. For example, pos (500,300), player (400,200), offset (640,360) and
		/// scale 1 give (740,460); at scale 0.5 the result is (370,230), because the offset is
		/// scaled too.
		/// </summary>
		public void drawgame(GameTime time)
		{
			graphics.GraphicsDevice.Clear(new Color(146,58,0));

			// Z zooms out and X zooms in by 0.01 on both axes for every frame the key is held.
			if(kb.IsKeyDown(Keys.Z))
			{
				drawscale.X -= 0.01f;
				drawscale.Y -= 0.01f;
			}
			if(kb.IsKeyDown(Keys.X))
			{
				drawscale.X += 0.01f;
				drawscale.Y += 0.01f;
			}

			// DrawClounds runs once per backdrop whose imgid is 56, so two such backdrops mean two
			// calls. Those backdrops are also drawn as sprites in the next loop.
			for(int i = 0; i < world.numofbackdrops; i++)
			{
				if(world.backdrops[i].imgid == 56)
				DrawClounds();
			}
			// Backdrops with imgid 0, 21 or 22 are held back here and drawn after the player, so
			// they appear in front of it.
			for(int i = 0; i < world.numofbackdrops; i++)
			{
				if(world.backdrops[i].imgid != 21 & world.backdrops[i].imgid != 22 & world.backdrops[i].imgid != 0)
				spriteBatch.Draw(world.backdrops[i].sprite,(world.backdrops[i].pos-world.player1.pos+world.offset)*drawscale,null,Color.White,0,Vector2.Zero,drawscale,SpriteEffects.None,0);
			}
			// Teleporter tint shows link state: dark blue means it has no target (tel_to is -1),
			// dark red means its target does not point back to it, and white means the two form a
			// mutual pair.
			for(int i = 0; i < world.numtels; i++)
			{
				if(world.tels[i].tel_to == -1)
				spriteBatch.Draw(world.misstexture[0],(world.tels[i].pos+world.offset-world.player1.pos)*drawscale,null,new Color(0,0,100),0,Vector2.Zero,drawscale,SpriteEffects.None,0);
				else if(world.tels[world.tels[i].tel_to].tel_to != i)
				spriteBatch.Draw(world.misstexture[0],(world.tels[i].pos+world.offset-world.player1.pos)*drawscale,null,new Color(100,0,0),0,Vector2.Zero,drawscale,SpriteEffects.None,0);
				else spriteBatch.Draw(world.misstexture[0],(world.tels[i].pos+world.offset-world.player1.pos)*drawscale,null,Color.White,0,Vector2.Zero,drawscale,SpriteEffects.None,0);
			}
			for(int i = 0; i < world.numofnpcs; i++)
			world.npcs[i].draw(ref spriteBatch,ref world,drawscale);
			for(int i = 0; i < world.numberofplatforms; i++)
			spriteBatch.Draw(world.platforms[i].sprite,(world.platforms[i].pos-world.player1.pos+world.offset)*drawscale,null,Color.White,0,Vector2.Zero,drawscale,SpriteEffects.None,0);
			// Switch tint: blue while stick is set, white when timer is 0, and green while a timer
			// is running.
			for(int i = 0; i < world.numofswitchs; i++)
			{
				if(world.switchs[i].stick)spriteBatch.Draw(world.switchs[i].sprite,(world.switchs[i].pos-world.player1.pos+world.offset)*drawscale,null,new Color(0,0,255),0,Vector2.Zero,drawscale,SpriteEffects.None,0);
				else if(world.switchs[i].timer == 0)spriteBatch.Draw(world.switchs[i].sprite,(world.switchs[i].pos-world.player1.pos+world.offset)*drawscale,null,Color.White,0,Vector2.Zero,drawscale,SpriteEffects.None,0);
				else spriteBatch.Draw(world.switchs[i].sprite,(world.switchs[i].pos-world.player1.pos+world.offset)*drawscale,null,Color.Green,0,Vector2.Zero,drawscale,SpriteEffects.None,0);
			}
			for(int i = 0; i < world.numberofobs; i++)
			spriteBatch.Draw(world.objs[i].sprite,(world.objs[i].pos-world.player1.pos+world.offset)*drawscale,null,Color.White,0,Vector2.Zero,drawscale,SpriteEffects.None,0);
			// The player is drawn between the world layers and the foreground backdrops, turrets
			// and gravity overlays that follow it.
			world.player1.drawmob(spriteBatch,ref world,drawscale,time,ref pad); 
			for(int i = 0; i < world.numofbackdrops; i++)
			{
				if(world.backdrops[i].imgid == 0)
					spriteBatch.Draw(world.backdrops[i].sprite,(world.backdrops[i].pos-world.player1.pos+world.offset)*drawscale,null,Color.White,0,Vector2.Zero,drawscale,SpriteEffects.None,0);
				if(world.backdrops[i].imgid == 21 | world.backdrops[i].imgid == 22)
					spriteBatch.Draw(world.backdrops[i].sprite,(world.backdrops[i].pos-world.player1.pos+world.offset)*drawscale,null,Color.White,0,Vector2.Zero,drawscale,SpriteEffects.None,0);
			}
			for(int i = 0; i < world.numofturrets; i++)
			{
				world.turrets[i].draw(ref spriteBatch,ref world,drawscale);
			}
			// Gravity fields are shown only while the player's issense flag is set and the field
			// is on. Each is a translucent rectangle (alpha 50) whose red and green come from the
			// field's grav X and Y.
			for(int i = 0; i < world.numberofgravfields; i++)
			{
				// In the Y term, player and offset positions are truncated to int separately
				// before scaling, while the X term scales the float sum.
				if(world.player1.issense & world.gravfields[i].on)
				spriteBatch.Draw(world.misstexture[1],new Rectangle((int)((world.gravfields[i].rect.X-world.player1.pos.X+world.offset.X)*drawscale.X),(int)((world.gravfields[i].rect.Y-(int)world.player1.pos.Y+(int)world.offset.Y)*drawscale.Y),
				(int)(world.gravfields[i].rect.Width*drawscale.X),(int)(world.gravfields[i].rect.Height*drawscale.Y))
				,new Color((int)world.gravfields[i].grav.X,(int)world.gravfields[i].grav.Y,0,50));
			}
			// gettingparson stays true unless a checkpoint or an info panel is handled this frame;
			// it decides whether story.resettextbox runs after the loop. isinparsonbox records
			// whether a tutorial panel was shown.
			bool gettingparson = true;
			bool isinparsonbox = false;
			// Cleared every frame and set again only while the player overlaps a type-0 region.
			world.player1.showybutt = false;
			for(int i = 0; i < world.numofregions; i++)
			{
				// Type-3 regions with ids 20 to 36 map to secret slots 0 to 16 (id - 20). A marker
				// is drawn when that slot is not yet held but is enabled for the current map.
				if(world.regions[i].id >= 20 & world.regions[i].id <= 36 & world.regions[i].type == 3)
				{
					if(!world.secrets[world.currentmapnum,world.regions[i].id-20] & world.secretsuse[world.currentmapnum,world.regions[i].id-20])
					spriteBatch.Draw(world.misstexture[19],new Vector2((world.regions[i].rect.X+world.offset.X-world.player1.pos.X)*drawscale.X,(world.regions[i].rect.Y+world.offset.Y-world.player1.pos.Y)*drawscale.Y),Color.White);
				}
				// The player's box is pos plus spriterect size. Every branch below ends in break,
				// so only the first overlapping region in array order is handled each frame.
				if(world.regions[i].rect.Intersects(new Rectangle((int)world.player1.pos.X,(int)world.player1.pos.Y,world.player1.spriterect.Width,world.player1.spriterect.Height)))
				{
					if (world.regions[i].type == 0)
					{
						world.player1.showybutt = true;
						// The keyboard needs a fresh Y press. Either input opens the box only if
						// the pad's Y was released on the last frame, so holding the pad button
						// does not reopen it.
						if((kb.IsKeyDown(Keys.Y) & !lastkb.IsKeyDown(Keys.Y)) || pad.Buttons.Y == ButtonState.Pressed)
						{
							if(lastpad.Buttons.Y == ButtonState.Released)
							showtextbox = true;
						}
						// Enter or a fresh pad A closes the box; the panel and text are still
						// drawn for this frame.
						if(showtextbox)
						{
							if(kb.IsKeyDown(Keys.Enter) && !lastkb.IsKeyDown(Keys.Enter))
							showtextbox = false;
							if(pad.Buttons.A == ButtonState.Pressed)
							{
								if(lastpad.Buttons.A == ButtonState.Released)
								showtextbox = false;
							}
							// The panel is 1080x528 at (100,100) in base units, scaled by scale2
							// like the text lines.
							spriteBatch.Draw(world.misstexture[17],new Rectangle((int)(100*scale2.X),(int)(100*scale2.Y),(int)(1080*scale2.X),(int)(528*scale2.Y)),Color.White);
							// Regions 25 and 31 show alternate text (columns 38 and 32 of
							// tut.dist) until the player's senceuseb flag is set. Column 38 allows
							// up to 11 lines; every other case allows 10.
							if(world.regions[i].id == 25) 
							{
								if(!world.player1.senceuseb)
								{
									for(int j = 0; j < 11; j++)
									{
										// Lines are read down the column until the first null,
										// each 30 units below the last.
										if(tut.dist[j,38] == null)break;
										spriteBatch.DrawString(tutfont,tut.dist[j,38],new Vector2(200,200+(j*30))*scale2,Color.White,0,Vector2.Zero,scale2,SpriteEffects.None,0);
									}
								}
								else
								{
									for(int j = 0; j < 10; j++)
									{
										if(tut.dist[j,world.regions[i].id] == null)break;
										spriteBatch.DrawString(tutfont,tut.dist[j,world.regions[i].id],new Vector2(200,200+(j*30))*scale2,Color.White,0,Vector2.Zero,scale2,SpriteEffects.None,0);
									}
								}
							}
							else if(world.regions[i].id == 31) 
							{
								if(!world.player1.senceuseb)
								{
									for(int j = 0; j < 10; j++)
									{
										if(tut.dist[j,32] == null)break;
										spriteBatch.DrawString(tutfont,tut.dist[j,32],new Vector2(200,200+(j*30))*scale2,Color.White,0,Vector2.Zero,scale2,SpriteEffects.None,0);
									}
								}
								else
								{
									for(int j = 0; j < 10; j++)
									{
										if(tut.dist[j,world.regions[i].id] == null)break;
										spriteBatch.DrawString(tutfont,tut.dist[j,world.regions[i].id],new Vector2(200,200+(j*30))*scale2,Color.White,0,Vector2.Zero,scale2,SpriteEffects.None,0);
									}
								}
							}
							else
							{
								for(int j = 0; j < 10; j++)
								{
									if(tut.dist[j,world.regions[i].id] == null)break;
									spriteBatch.DrawString(tutfont,tut.dist[j,world.regions[i].id],new Vector2(200,200+(j*30))*scale2,Color.White,0,Vector2.Zero,scale2,SpriteEffects.None,0);
								}
							}
							// Marks the box as shown so the reset after the loop leaves
							// showtextbox set.
							isinparsonbox = true;
							break;
						}
						break;
					}
					// A checkpoint fires only while show is true, and it clears show, so each
					// checkpoint region fires once. It stores the player's position and saves the
					// world state.
					if(world.regions[i].type == 1 & world.regions[i].show)
					{
						world.AudioEngine.soundBank.PlayCue("check");
						world.drawtext.AddText("CheckPoint",new Vector2(viewport.Width/2-130,400));
						world.regions[i].show = false;
						world.checkpoint = world.player1.pos;
						world.states.SaveState(ref world);
						gettingparson = false;
						break;
					}
					// Info regions draw while E is held. Once drawn, textbox stays true, and
					// nothing in this method clears it, so the panel keeps showing on later
					// frames.
					if(world.regions[i].type == 2)
					{
						if(kb.IsKeyDown(Keys.E) || textbox)
						{
							spriteBatch.Draw(world.misstexture[17],new Rectangle(100,100,viewport.Width-200,viewport.Height-200),Color.Wheat);
							// Up to 12 lines of info.dis are drawn. Null rows are skipped rather
							// than ending the loop, so gaps keep their vertical spacing.
							for(int j = 0; j < 12; j++)
							if(info.dis[j,world.regions[i].id] != null)
							{
								world.story.drawstring(consolasfont,info.dis[j,world.regions[i].id],new Vector2(200,200+j*30),0,Vector2.Zero,0.5f,SpriteEffects.None,1,spriteBatch,world);
							}
							textbox = true;
							gettingparson = false;
							break;
						}
						break;
					}
					// Each block handles one secret id from 20 to 36. A block runs only while the
					// slot is unset and enabled for this map; it calls the matching Scripts
					// unlock, clears show and plays the unlock cue. The secrets flag itself is not
					// set in this method.
					if(world.regions[i].id == 20 & !world.secrets[world.currentmapnum,0] & world.secretsuse[world.currentmapnum,0])
					{
						Scripts.UnlockSecretl(ref world,world.currentmapnum,world.regions[i].id-20,menufont,spriteBatch,viewport);
						world.regions[i].show = false;
						world.AudioEngine.soundBank.PlayCue("unlock");
					}
				
					if(world.regions[i].id == 21 & !world.secrets[world.currentmapnum,1] & world.secretsuse[world.currentmapnum,1])
					{
						Scripts.UnlockSecretd(ref world,world.currentmapnum,world.regions[i].id-20,menufont,spriteBatch,viewport);
						world.regions[i].show = false;
						world.AudioEngine.soundBank.PlayCue("unlock");
					}
				
					if(world.regions[i].id == 22 & !world.secrets[world.currentmapnum,2] & world.secretsuse[world.currentmapnum,2])
					{
						Scripts.UnlockSecretle(ref world,world.currentmapnum,world.regions[i].id-20,menufont,spriteBatch,viewport);
						world.regions[i].show = false;
						world.AudioEngine.soundBank.PlayCue("unlock");
					}
				
					if(world.regions[i].id == 23 & !world.secrets[world.currentmapnum,3] & world.secretsuse[world.currentmapnum,3])
					{
						Scripts.UnlockSecretr(ref world,world.currentmapnum,world.regions[i].id-20,menufont,spriteBatch,viewport);
						world.regions[i].show = false;
						world.AudioEngine.soundBank.PlayCue("unlock");
					}
				
					if(world.regions[i].id == 24 & !world.secrets[world.currentmapnum,4] & world.secretsuse[world.currentmapnum,4])
					{
						Scripts.UnlockSecrets(ref world,world.currentmapnum,world.regions[i].id-20,menufont,spriteBatch,viewport);
						world.regions[i].show = false;
						world.AudioEngine.soundBank.PlayCue("unlock");
					}
				
					if(world.regions[i].id == 25 & !world.secrets[world.currentmapnum,5] & world.secretsuse[world.currentmapnum,5])
					{
						Scripts.UnlockSecretfl(ref world,world.currentmapnum,world.regions[i].id-20,menufont,spriteBatch,viewport);
						world.regions[i].show = false;
						world.AudioEngine.soundBank.PlayCue("unlock");
					}
				
					if(world.regions[i].id == 26 & !world.secrets[world.currentmapnum,6] & world.secretsuse[world.currentmapnum,6])
					{
						Scripts.UnlockSecretfd(ref world,world.currentmapnum,world.regions[i].id-20,menufont,spriteBatch,viewport);
						world.regions[i].show = false;
						world.AudioEngine.soundBank.PlayCue("unlock");
					}
				
					if(world.regions[i].id == 27 & !world.secrets[world.currentmapnum,7] & world.secretsuse[world.currentmapnum,7])
					{
						Scripts.UnlockSecretfle(ref world,world.currentmapnum,world.regions[i].id-20,menufont,spriteBatch,viewport);
						world.regions[i].show = false;
						world.AudioEngine.soundBank.PlayCue("unlock");
					}
				
					if(world.regions[i].id == 28 & !world.secrets[world.currentmapnum,8] & world.secretsuse[world.currentmapnum,8])
					{
						Scripts.UnlockSecretfr(ref world,world.currentmapnum,world.regions[i].id-20,menufont,spriteBatch,viewport);
						world.regions[i].show = false;
						world.AudioEngine.soundBank.PlayCue("unlock");
					}
				
					if(world.regions[i].id == 29 & !world.secrets[world.currentmapnum,9] & world.secretsuse[world.currentmapnum,9])
					{
						Scripts.UnlockSecretfg(ref world,world.currentmapnum,world.regions[i].id-20,menufont,spriteBatch,viewport);
						world.regions[i].show = false;
						world.AudioEngine.soundBank.PlayCue("unlock");
					}
				
					if(world.regions[i].id == 30 & !world.secrets[world.currentmapnum,10] & world.secretsuse[world.currentmapnum,10])
					{
						Scripts.UnlockSecretst(ref world,world.currentmapnum,world.regions[i].id-20,menufont,spriteBatch,viewport);
						world.regions[i].show = false;
						world.AudioEngine.soundBank.PlayCue("unlock");
					}
				
					if(world.regions[i].id == 31 & !world.secrets[world.currentmapnum,11] & world.secretsuse[world.currentmapnum,11])
					{
						Scripts.UnlockLevelEditorb(ref world,world.currentmapnum,world.regions[i].id-20,menufont,spriteBatch,viewport);
						world.regions[i].show = false;
						world.AudioEngine.soundBank.PlayCue("unlock");
					}
				
					if(world.regions[i].id == 32 & !world.secrets[world.currentmapnum,12] & world.secretsuse[world.currentmapnum,12])
					{
						Scripts.UnlockLevelEditorsw(ref world,world.currentmapnum,world.regions[i].id-20,menufont,spriteBatch,viewport);
						world.regions[i].show = false;
						world.AudioEngine.soundBank.PlayCue("unlock");
					}
				
					if(world.regions[i].id == 33 & !world.secrets[world.currentmapnum,13] & world.secretsuse[world.currentmapnum,13])
					{
						Scripts.UnlockLevelEditort(ref world,world.currentmapnum,world.regions[i].id-20,menufont,spriteBatch,viewport);
						world.regions[i].show = false;
						world.AudioEngine.soundBank.PlayCue("unlock");
					}
				
					if(world.regions[i].id == 34 & !world.secrets[world.currentmapnum,14] & world.secretsuse[world.currentmapnum,14])
					{
						Scripts.UnlockLevelEditortu(ref world,world.currentmapnum,world.regions[i].id-20,menufont,spriteBatch,viewport);
						world.regions[i].show = false;
						world.AudioEngine.soundBank.PlayCue("unlock");
					}
				
					if(world.regions[i].id == 35 & !world.secrets[world.currentmapnum,15] & world.secretsuse[world.currentmapnum,15])
					{
						Scripts.UnlockLevelEditoro(ref world,world.currentmapnum,world.regions[i].id-20,menufont,spriteBatch,viewport);
						world.regions[i].show = false;
						world.AudioEngine.soundBank.PlayCue("unlock");
					}
				
					if(world.regions[i].id == 36 & !world.secrets[world.currentmapnum,16] & world.secretsuse[world.currentmapnum,16])
					{
						Scripts.UnlockLevelEditorp(ref world,world.currentmapnum,world.regions[i].id-20,menufont,spriteBatch,viewport);
						world.regions[i].show = false;
						world.AudioEngine.soundBank.PlayCue("unlock");
					}
					// Ends the scan after the first overlapping region, whether or not a secret
					// block ran.
					break;
				}
				
			}
			// Leaving the tutorial region, or failing to reach the box, closes it, so it does not
			// reopen on re-entry without a new Y press.
			if(!isinparsonbox)
			{
				showtextbox = false;
			}
			// Runs unless a checkpoint or an info panel was handled this frame.
			if(gettingparson)world.story.resettextbox();
			world.drawtext.DrawText(spriteBatch,menufont,scale2);
			// The timer is drawn twice: first in black offset by 2 units as a shadow, then in
			// white. Outside the in-game menu it shows live elapsed real time since leveltimestart
			// and stores it in lasttime.
			if(!ingamemenu)
			{
				spriteBatch.DrawString(LevelMenuFont,"Time: "+outtimespan(time.TotalRealTime-world.leveltimestart),new Vector2(viewport.Width-282*scale2.X,62*scale2.Y),Color.Black,0,Vector2.Zero,scale2,SpriteEffects.None,1);
				spriteBatch.DrawString(LevelMenuFont,"Time: "+outtimespan(time.TotalRealTime-world.leveltimestart),new Vector2(viewport.Width-280*scale2.X,60*scale2.Y),Color.White,0,Vector2.Zero,scale2,SpriteEffects.None,1);
				lasttime = time.TotalRealTime-world.leveltimestart;
			}
			else
			{
				// While the menu is open, the last stored value is shown, so the displayed time
				// stays fixed.
				spriteBatch.DrawString(LevelMenuFont,"Time: "+outtimespan(lasttime),new Vector2(viewport.Width-282*scale2.X,62*scale2.Y),Color.Black,0,Vector2.Zero,scale2,SpriteEffects.None,1);
				spriteBatch.DrawString(LevelMenuFont,"Time: "+outtimespan(lasttime),new Vector2(viewport.Width-280*scale2.X,60*scale2.Y),Color.White,0,Vector2.Zero,scale2,SpriteEffects.None,1);
			}
			// The bar's filled width is the stamina ratio times the width of the bar texture. It
			// is used as the source crop width, so the bar shrinks from the right.
			float stam = world.player1.staminer.amount/world.player1.staminer.maxamout*world.misstexture[5].Width;
			// The frame texture is drawn first with the transmall tint, and the cropped fill is
			// drawn over it at the same spot.
			spriteBatch.Draw(world.misstexture[6],new Vector2(100*scale2.X,60*scale2.Y),null,transmall,0,Vector2.Zero,scale2,SpriteEffects.None,1);
			spriteBatch.Draw(world.misstexture[5],new Vector2(100*scale2.X,60*scale2.Y),new Rectangle(0,0,(int)stam,world.misstexture[5].Height),new Color(255,255,255,255),0,Vector2.Zero,scale2,SpriteEffects.None,1);
		}
		/// <summary>
		/// Builds an H:M:S:ms string and omits leading fields that are zero. For example, 1 minute,
		/// 5 seconds and 30 ms gives "01:05:030". A zero span returns an empty string. Hours,
		/// minutes and seconds are padded to 2 digits and milliseconds to 3.
		/// </summary>
		public string outtimespan(TimeSpan time)
		{
			string sreturn = "";
			string ss = "";
			// Each later condition includes all earlier ones. If a field is skipped, every earlier
			// field was also skipped, so ss is still empty when it is appended.
			if(time.Hours > 0)
			{
				ss = "";
				if(time.Hours < 10)ss = "0";
				ss += time.Hours+":";
			}
			sreturn += ss;
			if(time.Minutes > 0 | time.Hours > 0)
			{
				ss = "";
				if(time.Minutes < 10)ss = "0";
				ss += time.Minutes+":";
			}
			sreturn += ss;
			if(time.Seconds > 0 | time.Minutes > 0 | time.Hours > 0)
			{
				ss = "";
				if(time.Seconds < 10)ss = "0";
				ss += time.Seconds+":";
			}
			sreturn += ss;
			// The milliseconds field has no trailing colon.
			if(time.Milliseconds > 0 | time.Seconds > 0 | time.Minutes > 0 | time.Hours > 0)
			{
				ss = "";
				// A value under 100 gets one leading zero, and a value under 10 gets two instead,
				// so 30 becomes "030" and 5 becomes "005".
				if(time.Milliseconds < 100)ss = "0";
				if(time.Milliseconds < 10)ss = "00";
				ss += time.Milliseconds;
			}
			sreturn += ss;
			return sreturn;
		}
	}
}
