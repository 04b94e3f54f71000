/*
 * Draws two screens for the Game1 class: a stats panel showing the player's ability levels and
 * achievement progress, and a backdrop with drifting clouds. Both methods only issue SpriteBatch
 * draw calls, so they must run between the Begin and End calls made by the caller. They read
 * shared Game1 state, including spriteBatch, world, the fonts, scale2 and the progress counters,
 * and change nothing except the cloud positions.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace gravity_game
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        /// <summary>
        /// Lays out the stats screen using fixed coordinates, each multiplied by scale2 so the
        /// whole panel scales with the display. For example, with scale2 at (0.5, 0.5) the name
        /// position (220, 130) becomes (110, 65), and the text itself is drawn at half size because
        /// scale2 is also passed as the scale argument. Nothing is computed or stored here; the
        /// method only reads values kept elsewhere.
        /// </summary>
        public void drawmobstats()
        {


            // Draws outlines for the menuing system
            spriteBatch.Draw(world.misstexture[17], new Rectangle((int)(100 * scale2.X), (int)(100 * scale2.Y),
             (int)(1080 * scale2.X), (int)(578 * scale2.Y)), Color.White);


            //draws Player Stats
            if (world.player1.name != null)
            {
                // The name is skipped when it is null, so the player line stays blank rather than
                // DrawString receiving a null string.
                spriteBatch.DrawString(menufont, world.player1.name, (new Vector2(220, 130)) * scale2,
               Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);
            }

            // The ability table uses two columns, labels at x 220 and values at x 400, with a
            // header row at y 170 and rows 30 units apart. A new ability row must follow that
            // spacing, and the rows below it must move down, or text will overlap.
            spriteBatch.DrawString(LevelMenuFont, "Abilities", (new Vector2(220, 170)) * scale2,
         Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, "Level", (new Vector2(400, 170)) * scale2,
                 Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, "Lift", (new Vector2(220, 200)) * scale2,
                 Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            // Each value is the lvl field of the matching ability object on world.player1, turned
            // into text with ToString. Those objects must not be null when this screen is drawn.
            spriteBatch.DrawString(LevelMenuFont, world.player1.lift.lvl.ToString(), (new Vector2(400, 200)) * scale2,
             Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, "Left", (new Vector2(220, 230)) * scale2,
             Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, world.player1.left.lvl.ToString(), (new Vector2(400, 230)) * scale2,
               Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, "Right", (new Vector2(220, 260)) * scale2,
             Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, world.player1.right.lvl.ToString(), (new Vector2(400, 260)) * scale2,
               Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, "Down", (new Vector2(220, 290)) * scale2,
             Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, world.player1.down.lvl.ToString(), (new Vector2(400, 290)) * scale2,
               Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, "Sense", (new Vector2(220, 320)) * scale2,
             Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, world.player1.sense.lvl.ToString(), (new Vector2(400, 320)) * scale2,
               Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, "Stamina", (new Vector2(220, 350)) * scale2,
             Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, world.player1.staminer.lvl.ToString(), (new Vector2(400, 350)) * scale2,
               Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, "Grav Lift", (new Vector2(220, 380)) * scale2,
             Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, world.player1.forcelift.lvl.ToString(), (new Vector2(400, 380)) * scale2,
               Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, "Grav Left", (new Vector2(220, 410)) * scale2,
             Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, world.player1.forceleft.lvl.ToString(), (new Vector2(400, 410)) * scale2,
               Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, "Grav Right", (new Vector2(220, 440)) * scale2,
             Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, world.player1.forceright.lvl.ToString(), (new Vector2(400, 440)) * scale2,
               Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, "Grav Down", (new Vector2(220, 470)) * scale2,
            Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, world.player1.forcedown.lvl.ToString(), (new Vector2(400, 470)) * scale2,
               Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            //draws achievments
            spriteBatch.DrawString(LevelMenuFont, "Achievements", (new Vector2(620, 130)) * scale2,
                Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            // The totals 30 and 48 are fixed in the text and are not read from the level or secret
            // data. The thresholds further down use the same numbers.
            spriteBatch.DrawString(LevelMenuFont, "Levels Complete: " + levelscompleate.ToString() + "/30", (new Vector2(620, 160)) * scale2,
               Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            spriteBatch.DrawString(LevelMenuFont, "Secrets Found: " + totalsecretsfound.ToString() + "/48", (new Vector2(620, 190)) * scale2,
              Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            // Each achievement is a white label at x 620, followed by a red line at x 650 and 25
            // units lower that appears only once its threshold is met. Labels are 50 units apart,
            // so an unmet achievement leaves a gap under its label.
            spriteBatch.DrawString(LevelMenuFont, "Find 5 Secrets: ", (new Vector2(620, 220)) * scale2,
               Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            // The secret thresholds are checked one by one, so every rank reached is shown. With
            // totalsecretsfound at 14, Founder shows but Seeker and Master Seeker do not.
            if (totalsecretsfound >= 5)
            {

                spriteBatch.DrawString(LevelMenuFont, "Founder Rank Achieved", (new Vector2(650, 245)) * scale2,
                Color.Red, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            }

            spriteBatch.DrawString(LevelMenuFont, "Find 15 Secrets: ", (new Vector2(620, 270)) * scale2,
               Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            // Shown at 15 or more secrets found; 15 exactly counts because the test is >=.
            if (totalsecretsfound >= 15)
            {

                spriteBatch.DrawString(LevelMenuFont, "Seeker Rank Achieved", (new Vector2(650, 295)) * scale2,
                Color.Red, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            }

            spriteBatch.DrawString(LevelMenuFont, "Find 30 Secrets: ", (new Vector2(620, 320)) * scale2,
               Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            if (totalsecretsfound >= 30)
            {
                spriteBatch.DrawString(LevelMenuFont, "Master Seeker Rank Achieved", (new Vector2(650, 345)) * scale2,
                Color.Red, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            }

            spriteBatch.DrawString(LevelMenuFont, "complete 10 Levels: ", (new Vector2(620, 370)) * scale2,
           Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            // The level thresholds work the same way on levelscompleate. At 20, both Novice and
            // Clever show and Genius does not.
            if (levelscompleate >= 10)
            {
                spriteBatch.DrawString(LevelMenuFont, "Novice Rank Achieved", (new Vector2(650, 395)) * scale2,
               Color.Red, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);
            }

            spriteBatch.DrawString(LevelMenuFont, "complete 20 Levels: ", (new Vector2(620, 420)) * scale2,
                Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            if (levelscompleate >= 20)
            {
                spriteBatch.DrawString(LevelMenuFont, "Clever Rank Achieved", (new Vector2(650, 445)) * scale2,
               Color.Red, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);
            }

            spriteBatch.DrawString(LevelMenuFont, "complete All Levels: ", (new Vector2(620, 470)) * scale2,
                Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            // Shown once levelscompleate reaches 30, the fixed level total.
            if (levelscompleate >= 30)
            {
                spriteBatch.DrawString(LevelMenuFont, "Genius Rank Achieved", (new Vector2(650, 495)) * scale2,
               Color.Red, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);
            }

            spriteBatch.DrawString(LevelMenuFont, "complete Everything: ", (new Vector2(620, 520)) * scale2,
                Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            // This rank needs both conditions at once. Thirty levels with 47 secrets shows Genius
            // but not Master Genius.
            if (levelscompleate >= 30 && totalsecretsfound >= 48)
            {
                spriteBatch.DrawString(LevelMenuFont, "Master Genius Rank Achieved", (new Vector2(650, 545)) * scale2,
               Color.Red, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);
            }


            spriteBatch.DrawString(LevelMenuFont, "complete 35%", (new Vector2(620, 570)) * scale2,
               Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            // percompleate is compared as a percentage and is only read here. Its value of 35 or
            // more adds the red line, and the check is separate from the 60 check below.
            if (percompleate >= 35)
            {
                spriteBatch.DrawString(LevelMenuFont, "Level Editor Unlocked", (new Vector2(650, 595)) * scale2,
               Color.Red, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);
            }

            spriteBatch.DrawString(LevelMenuFont, "complete 60%", (new Vector2(620, 620)) * scale2,
               Color.White, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);

            // At 60 or more, both percentage lines appear, because the 35 line is tested on its
            // own.
            if (percompleate >= 60)
            {
                spriteBatch.DrawString(LevelMenuFont, "Unlock Your Levels", (new Vector2(650, 645)) * scale2,
               Color.Red, 0.0f, Vector2.Zero, scale2, SpriteEffects.None, 0.0f);
            }

        }

        /// <summary>
        /// Draws the cloud backdrop and also moves the clouds, so calling it more than once per
        /// frame would make them move faster.
        /// </summary>
        public void DrawClounds()
        {
            // clouds.X drops by 0.5 on each call. The drift is counted in calls, not in elapsed
            // time, so its speed follows the frame rate.
            clouds.X -= 0.5f;
            // The backdrop is stretched over the whole viewport and drawn first, so the clouds
            // drawn in the loop land on top of it. Drawing it after the loop would hide them.
            spriteBatch.Draw(world.backdropstexture[41], viewport, Color.White);

            // The bound of 8 is fixed, so Clouds must hold at least eight entries or the loop
            // throws an index error.
            for (int i = 0; i < 8; i++)
            {
                // Each cloud is updated before it is drawn, so the frame shows its new state. It
                // receives the viewport and the shared randomnumber source, and world and
                // spriteBatch are passed by ref to draw.
                Clouds[i].update(viewport, randomnumber);
                Clouds[i].draw(ref world, ref spriteBatch, drawscale);
            }
        }
    
    }
}
