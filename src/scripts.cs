/*
 * Holds scripted game events that act directly on the shared world state. DrTopolLab1 is a
 * cutscene meant to be called once per frame. Two flag fields carry its progress between calls, so
 * it fades in, moves the player once the fade finishes, then fades back out and lets the player
 * move again. The remaining methods all reward a found secret the same way: set the secret's flag,
 * queue two lines of text, then either raise one player ability or lift one level editor limit to
 * its maximum.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace gravity_game
{
    class scripts
    {
        /// <summary>
        /// These are the progress flags for DrTopolLab1: script1a records that the fade-in timer
        /// was reset, and script1b records that the player has been moved. Nothing in this class
        /// clears them, so the cutscene plays through once per scripts instance.
        /// </summary>
        bool script1a; bool script1b;
        public void DrTopolLab1(ref worldobject world, GameTime time, SpriteBatch spritebatch, Rectangle viewport)
        {
            // Movement is locked at the start of every call, including after the cutscene has
            // finished. It becomes true again only on calls where fadeinout below returns true.
            world.player1.canmove = false;
            //tele in player
            if(script1b == false)
            {
                // Until the player is moved, each frame holds the player still, marks them alive
                // and keeps the gravity field at index 12 switched off. Any motion from the
                // previous frame is therefore undone while the screen fades in.
                world.player1.vel = Vector2.Zero;
                world.player1.alive = true;
                world.gravfields[12].on = false;
            }

            if(script1a == false)
            {
                // This runs only on the first call, so the fade-in timer starts from that frame's
                // GameTime instead of being restarted every frame.
                script1a = true;
                world.story.resetfadein(time);
            }
            // fadein is called every frame with the backdrop at index 2. On the call where it
            // returns true, the player is placed at (5000, 1600), script1b is set and the fade-out
            // timer is reset, all in the same frame.
            if(script1b == false)
            if (world.story.fadein(time, world.backdropstexture[2],spritebatch,viewport))
            {
                if (script1b == false)
                {
                    world.player1.pos.X = 5000;
                    world.player1.pos.Y = 1600;
                    script1b = true;
                    world.story.resetfadeout(time);
                }
            }
            // This test comes after the block above, so the frame that moves the player also makes
            // the first fadeinout call, using the timer that was just reset.
            if (script1b == true)
            {
                if (world.story.fadeinout(time, world.backdropstexture[2], spritebatch, viewport))
                {
                    world.player1.canmove = true;
                }
            }
        }
        /// <summary>
        /// Each UnlockSecret method sets the flag at [lvl, sct] without checking whether it was
        /// already set, so a second call for the same secret raises the ability level again. Both
        /// text positions are multiplied by world.scale so the two lines keep their layout; with a
        /// scale of 2 they land at (540, 800) and (760, 900).
        /// </summary>
        public void UnlockSecretl(ref worldobject world,int lvl ,int sct,SpriteFont font1,SpriteBatch spritebatch, Rectangle viewport)
        {
            world.secrets[lvl, sct] = true;
            world.drawtext.AddText("Secret Found", new Vector2(270, 400) * world.scale);
            world.drawtext.AddText("Lift +1", new Vector2(380, 450) * world.scale);
            world.player1.lift.lvl++;
        }
        public void UnlockSecretd(ref worldobject world, int lvl, int sct, SpriteFont font1, SpriteBatch spritebatch, Rectangle viewport)
        {
            world.secrets[lvl, sct] = true;
            world.drawtext.AddText("Secret Found", new Vector2(270, 400) * world.scale);
            world.drawtext.AddText("Down +1", new Vector2(380, 450) * world.scale);
            world.player1.down.lvl++;
        }
        public void UnlockSecretle(ref worldobject world, int lvl, int sct, SpriteFont font1, SpriteBatch spritebatch, Rectangle viewport)
        {
            world.secrets[lvl, sct] = true;
            world.drawtext.AddText("Secret Found", new Vector2(270, 400) * world.scale);
            world.drawtext.AddText("Left +1", new Vector2(380, 450) * world.scale);
            world.player1.left.lvl++;
        }
        public void UnlockSecretr(ref worldobject world, int lvl, int sct, SpriteFont font1, SpriteBatch spritebatch, Rectangle viewport)
        {
            world.secrets[lvl, sct] = true;
            world.drawtext.AddText("Secret Found", new Vector2(270, 400) * world.scale);
            world.drawtext.AddText("Right +1", new Vector2(380, 450) * world.scale);
            world.player1.right.lvl++;
        }
        public void UnlockSecrets(ref worldobject world, int lvl, int sct, SpriteFont font1, SpriteBatch spritebatch, Rectangle viewport)
        {
            world.secrets[lvl, sct] = true;
            world.drawtext.AddText("Secret Found", new Vector2(270, 400) * world.scale);
            world.drawtext.AddText("Sense +1", new Vector2(380, 450) * world.scale);
            world.player1.sense.lvl++;
        }
        public void UnlockSecretfl(ref worldobject world, int lvl, int sct, SpriteFont font1, SpriteBatch spritebatch, Rectangle viewport)
        {
            world.secrets[lvl, sct] = true;
            world.drawtext.AddText("Secret Found", new Vector2(270, 400) * world.scale);
            world.drawtext.AddText("Gravity Lift +1", new Vector2(380, 450) * world.scale);
            world.player1.forcelift.lvl++;
        }
        public void UnlockSecretfd(ref worldobject world, int lvl, int sct, SpriteFont font1, SpriteBatch spritebatch, Rectangle viewport)
        {
            world.secrets[lvl, sct] = true;
            world.drawtext.AddText("Secret Found", new Vector2(270, 400) * world.scale);
            world.drawtext.AddText("Gravity Down +1", new Vector2(380, 450) * world.scale);
            world.player1.forcedown.lvl++;
        }
        public void UnlockSecretfle(ref worldobject world, int lvl, int sct, SpriteFont font1, SpriteBatch spritebatch, Rectangle viewport)
        {
            world.secrets[lvl, sct] = true;
            world.drawtext.AddText("Secret Found", new Vector2(270, 400) * world.scale);
            world.drawtext.AddText("Gravity Left +1", new Vector2(380, 450) * world.scale);
            world.player1.forceleft.lvl++;
        }
        public void UnlockSecretfr(ref worldobject world, int lvl, int sct, SpriteFont font1, SpriteBatch spritebatch, Rectangle viewport)
        {
            world.secrets[lvl, sct] = true;
            world.drawtext.AddText("Secret Found", new Vector2(270, 400) * world.scale);
            world.drawtext.AddText("Gravity Right +1", new Vector2(380, 450) * world.scale);
            world.player1.forceright.lvl++;
        }
        public void UnlockSecretfg(ref worldobject world, int lvl, int sct, SpriteFont font1, SpriteBatch spritebatch, Rectangle viewport)
        {
            world.secrets[lvl, sct] = true;
            world.drawtext.AddText("Secret Found", new Vector2(270, 400) * world.scale);
            world.drawtext.AddText("Gravity Size Increase", new Vector2(380, 450) * world.scale);
            // Instead of raising a level, this reward grows the force gravity rectangle by 5 in
            // both width and height per call. Three such secrets make it 15 larger each way.
            world.player1.ForceGravity.rect.Width += 5;
            world.player1.ForceGravity.rect.Height += 5;
        }
        public void UnlockSecretst(ref worldobject world, int lvl, int sct, SpriteFont font1, SpriteBatch spritebatch, Rectangle viewport)
        {
            world.secrets[lvl, sct] = true;
            world.drawtext.AddText("Secret Found", new Vector2(270, 400) * world.scale);
            world.drawtext.AddText("Staminer +1", new Vector2(380, 450) * world.scale);
            // Staminer raises both its level and maxamout by one, so each of these secrets also
            // adds one to maxamout.
            world.player1.staminer.lvl++;
            world.player1.staminer.maxamout += 1;
        }
        /// <summary>
        /// The level editor unlocks copy a full maximum into the matching game limit rather than
        /// adding to it, so repeating one leaves the limit unchanged. For example, if maxbackdrops
        /// is 10, gamemaxbackdrops becomes 10 whatever it was before.
        /// </summary>
        public void UnlockLevelEditorb(ref worldobject world, int lvl, int sct, SpriteFont font1, SpriteBatch spritebatch, Rectangle viewport)
        {
            world.secrets[lvl, sct] = true;
            world.drawtext.AddText("Secret Found", new Vector2(270, 400) * world.scale);
            world.drawtext.AddText("Level Editor Unlock Backdrops", new Vector2(380, 450) * world.scale);
            world.gamemaxbackdrops = world.maxbackdrops;
        }
        public void UnlockLevelEditort(ref worldobject world, int lvl, int sct, SpriteFont font1, SpriteBatch spritebatch, Rectangle viewport)
        {
            world.secrets[lvl, sct] = true;
            world.drawtext.AddText("Secret Found", new Vector2(270, 400) * world.scale);
            world.drawtext.AddText("Level Editor Unlock Teliporters", new Vector2(380, 450) * world.scale);
            world.gamemaxtel = world.maxtels;
        }
        public void UnlockLevelEditorsw(ref worldobject world, int lvl, int sct, SpriteFont font1, SpriteBatch spritebatch, Rectangle viewport)
        {
            world.secrets[lvl, sct] = true;
            world.drawtext.AddText("Secret Found", new Vector2(270, 400) * world.scale);
            world.drawtext.AddText("Level Editor Unlock Switches", new Vector2(380, 450) * world.scale);
            world.gamemaxswitchs = world.maxswitchs;
        }
        public void UnlockLevelEditortu(ref worldobject world, int lvl, int sct, SpriteFont font1, SpriteBatch spritebatch, Rectangle viewport)
        {
            world.secrets[lvl, sct] = true;
            world.drawtext.AddText("Secret Found", new Vector2(270, 400) * world.scale);
            world.drawtext.AddText("Level Editor Unlock Tuttets", new Vector2(380, 450) * world.scale);
            world.gamemaxturrents = world.maxturrents;
        }
        public void UnlockLevelEditorp(ref worldobject world, int lvl, int sct, SpriteFont font1, SpriteBatch spritebatch, Rectangle viewport)
        {
            world.secrets[lvl, sct] = true;
            world.drawtext.AddText("Secret Found", new Vector2(270, 400) * world.scale);
            world.drawtext.AddText("Level Editor Unlock Platformes", new Vector2(380, 450) * world.scale);
            world.gamemaxplatforms = world.maxplatforms;
        }
        public void UnlockLevelEditoro(ref worldobject world, int lvl, int sct, SpriteFont font1, SpriteBatch spritebatch, Rectangle viewport)
        {
            world.secrets[lvl, sct] = true;
            world.drawtext.AddText("Secret Found", new Vector2(270, 400) * world.scale);
            world.drawtext.AddText("Level Editor Unlock Obj", new Vector2(380, 450)*world.scale);
            // Objects follow the same rule: gamemaxobjs takes the value of maxobjs.
            world.gamemaxobjs = world.maxobjs;
        }
    }
}
