/*
 * Draws the in-game menu panel with a title, rows of black labels each paired with a button
 * texture on the right, and a red Game Over banner while world.player1 is dead. All positions are
 * fixed design coordinates multiplied by scale2, so the layout stretches with the window. The
 * method only issues SpriteBatch draw calls, so the caller must have called Begin on spriteBatch
 * beforehand. It also reads the pad and kb states, and while A is held on either one it draws the
 * Controles image over the whole viewport.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace gravity_game
{
    /// This is the main type for your game
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
         /// <summary>
         /// Each row's label and button share one y value, stepping 100 units from 170 down to 570.
         /// </summary>
         public void drawgamemenu()
         {
             // The backdrop spans x 350 to 930 and y 100 to 620 in design units, so at scale2
             // (2,2) it covers 700 to 1860 by 200 to 1240 pixels.
             spriteBatch.Draw(world.misstexture[7], new Rectangle((int)(350 * scale2.X), (int)(100 * scale2.Y), (int)(scale2.X * 580), (int)(scale2.Y * 520)), null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 1);
             // Text scale is scale2 plus 0.2 on each axis, so at scale2 (1,1) labels draw at 1.2
             // times size. Text and panel use layer depth 1 and buttons use 0, which only affects
             // ordering if Begin sorts by depth.
             spriteBatch.DrawString(menufont, "Game Menu", new Vector2(460 * scale2.X, (100) * scale2.Y), Color.Blue, 0, new Vector2(0, 0), scale2 + new Vector2(.2f, 0.2f), SpriteEffects.None, 1);

             // Draws Controls
             spriteBatch.DrawString(LevelMenuFont, "Controls", new Vector2(360 * scale2.X, 170 * scale2.Y), Color.Black, 0, new Vector2(0, 0), scale2 + new Vector2(.2f, 0.2f), SpriteEffects.None, 1);
             // Controls Button
             spriteBatch.Draw(world.buttontextures[0], new Vector2(830 * scale2.X, 170 * scale2.Y), null, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
             // At y 40 the banner sits above the panel's top edge at 100.
             if (!world.player1.alive)
                 spriteBatch.DrawString(this.menufont, "Game Over", new Vector2(360 * scale2.X, 40 * scale2.Y), Color.Red, 0, new Vector2(0, 0), scale2 + new Vector2(.2f, 0.2f), SpriteEffects.None, 1);
             // Checkpoint Resume
             if (world.player1.alive)
             {
                 // Only a living player gets a Resume button; when dead the label is drawn with no
                 // button beside it.
                 spriteBatch.DrawString(LevelMenuFont, "Resume", new Vector2(360 * scale2.X, 270 * scale2.Y), Color.Black, 0, new Vector2(0, 0), scale2 + new Vector2(.2f, 0.2f), SpriteEffects.None, 1);
                 // Checkpoint Resume Button
                 spriteBatch.Draw(world.buttontextures[6], new Vector2(830 * scale2.X, 270 * scale2.Y), null, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
             }
             else
                 spriteBatch.DrawString(LevelMenuFont, "Resume", new Vector2(360 * scale2.X, 270 * scale2.Y), Color.Black, 0, new Vector2(0, 0), scale2 + new Vector2(.2f, 0.2f), SpriteEffects.None, 1);
             
             // Checkpoint Try Button
                 spriteBatch.DrawString(LevelMenuFont, "Re-Try From Checkpoint", new Vector2(360 * scale2.X, 370 * scale2.Y), Color.Black, 0, new Vector2(0, 0), scale2 + new Vector2(.2f, 0.2f), SpriteEffects.None, 1);
                 // The retry row is drawn with its button whether or not the player is alive.
                 spriteBatch.Draw(world.buttontextures[1], new Vector2(830 * scale2.X, 370 * scale2.Y), null, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
             
             // Restart Level
             spriteBatch.DrawString(LevelMenuFont, "Restart Level", new Vector2(360*scale2.X, 470*scale2.Y), Color.Black,0,new Vector2(0,0),scale2+new Vector2(.2f,0.2f),SpriteEffects.None,1);
             // Restart Level Button
             spriteBatch.Draw(world.buttontextures[3], new Vector2(830 * scale2.X, 470 * scale2.Y), null, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);
             
             // Exit Game
             spriteBatch.DrawString(LevelMenuFont, "Exit", new Vector2(360 * scale2.X, 570 * scale2.Y), Color.Black, 0, new Vector2(0, 0), scale2 + new Vector2(.2f, 0.2f), SpriteEffects.None, 1);
            // Exit Game Button
             spriteBatch.Draw(world.buttontextures[2], new Vector2(830 * scale2.X, 570 * scale2.Y), null, Color.White, 0, Vector2.Zero, scale2, SpriteEffects.None, 0);

             // Checks for input to draw controls to the screen
             if (pad.Buttons.A == ButtonState.Pressed || kb.IsKeyDown(Keys.A))
                 spriteBatch.Draw(Controles, viewport, Color.White);
        }
    }
}
