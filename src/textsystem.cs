/*
 * Draws text one character at a time, and holds dialogue tables. textclass keeps a timer and a
 * character count between calls, so one instance serves one string until reset is called.
 * talksystemstru only allocates arrays sized by the number of phrases, with up to 4 options and 10
 * lines per phrase.
 */
namespace gravity_game
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;

    public class textclass
    {
        TimeSpan outtexttimer;
        bool outtextfirsttime;
        int outtextpointer;

        public textclass()
        {
            this.reset();
        }

        public void reset()
        {
            outtextfirsttime = false;
            outtextpointer = 0;
        }

        /// <summary>
        /// The first call only starts the timer and returns false without drawing. Each later call
        /// reveals at most one more character once delay milliseconds of game time have passed,
        /// draws the revealed prefix, and returns true once the whole string is shown. For example,
        /// with delay 50 and "Hi", "H" appears after 50 ms and "Hi" after 100 ms, when true is
        /// returned. At a low frame rate the reveal slows down, since each call adds no more than
        /// one character.
        /// </summary>
        public bool outtextclass(Vector2 cor, string text, SpriteFont font, float delay, GameTime gametime, ref SpriteBatch spritebatch)
        {
            if (!outtextfirsttime)
            {
                outtexttimer = gametime.TotalGameTime;
                outtextfirsttime = true;
                outtextpointer = 0;
                return false;
            }
            else
            {
                if (outtexttimer.TotalMilliseconds + delay <= gametime.TotalGameTime.TotalMilliseconds & outtextpointer < text.Length)
                {
                    outtexttimer = gametime.TotalGameTime;
                    outtextpointer++;
                }

                spritebatch.DrawString(font, text.Substring(0, outtextpointer), cor, Color.White);

                if (outtextpointer >= text.Length)
                {
                    return true;
                }
            }

            return false;
        
        }

    }

    public struct talksystemstru
    {

        public string[,] options; // 1st array = text; 2nd array = each option;
        public int[,] optlink;
        public string[,] lines;
        public int[] optpoint;
        public int[,] startvalue;

        public int talking;

        public int defaltalk;

        /// <summary>
        /// Each phrase gets 4 option texts with matching links and start values, 10 lines and one
        /// option pointer. talking and defaltalk start at 0.
        /// </summary>
        public talksystemstru(int MaxPhras)
        {

            options = new string[MaxPhras, 4];
            optlink = new int[MaxPhras, 4];
            startvalue = new int[MaxPhras, 4];
            lines = new string[MaxPhras, 10];
            optpoint = new int[MaxPhras];
            talking = 0;
            defaltalk = 0;
        }

    }
    
}
