/*
 * keeps a fixed pool of particles, sized once as bursts times the most particles per burst, and
 * reuses inactive slots instead of making new ones. AddParticles claims free slots for one burst
 * at a screen point, Update advances the active ones by the frame's seconds, and Draw fades and
 * grows each by how far through its life it is. move shifts them all when the view scrolls.
 * Subclasses fill the protected ranges in their constructors, and LoadContent must run before Draw
 * because it loads the texture and its centre origin.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace gravity_game.Particles
{
    /// <summary>
    /// bursts of 2D particles drawn over the screen, each burst at a screen position.
    /// </summary>
    public class ParticleSystem : DrawableGameComponent
    {
        /// <summary>
        /// static, so every system and RandomBetween draw from one generator.
        /// </summary>
        static Random random = new Random();

        Game1 game;
        string texturename;
        Texture2D texture;
        Vector2 origin;
        Particle[] particles;

        //set by each kind of particle system
        protected int minnumparticles, maxnumparticles;
        protected float minspeed, maxspeed;
        protected float minlifetime, maxlifetime;
        protected float minscale, maxscale;
        protected float minrotationspeed, maxrotationspeed;
        protected Vector2 acceleration;
        protected Color color = Color.White;

        /// <param name="howmanyeffects">how many bursts can be on screen at once</param>
        public ParticleSystem(Game1 ingame, int howmanyeffects, string intexturename, int inmaxnumparticles) : base(ingame)
        {
            game = ingame;
            texturename = intexturename;
            maxnumparticles = inmaxnumparticles;
            // the base constructor runs before a subclass sets its ranges, so the pool is sized
            // from the maximum passed here; the smoke system passes 20, so three bursts give a
            // pool of 60.
            particles = new Particle[howmanyeffects * maxnumparticles];
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new Particle();
            }
        }

        public static float RandomBetween(float min, float max)
        {
            // scales NextDouble's [0, 1) onto [min, max): min 20, max 200 and a draw of 0.5 give
            // 110.
            return min + (float)random.NextDouble() * (max - min);
        }

        protected override void LoadContent()
        {
            texture = game.Content.Load<Texture2D>(texturename);
            origin = new Vector2(texture.Width / 2, texture.Height / 2);
            base.LoadContent();
        }

        public void AddParticles(Vector2 where)
        {
            // Next leaves out its upper bound, hence the + 1: the smoke's 10 and 20 give 10 to 20
            // particles.
            int count = random.Next(minnumparticles, maxnumparticles + 1);
            // stops once the burst is placed or the pool runs out, so a nearly full pool gives a
            // smaller burst rather than overwriting live particles.
            for (int i = 0; i < particles.Length && count > 0; i++)
            {
                if (!particles[i].Active)
                {
                    float direction = RandomBetween(0, MathHelper.TwoPi);
                    // a uniform random angle made into a unit vector and scaled, so the burst
                    // spreads all round at random speeds.
                    Vector2 velocity = new Vector2((float)Math.Cos(direction), (float)Math.Sin(direction)) * RandomBetween(minspeed, maxspeed);
                    particles[i].Initialize(where, velocity, acceleration, RandomBetween(minlifetime, maxlifetime),
                        RandomBetween(minscale, maxscale), RandomBetween(minrotationspeed, maxrotationspeed));
                    count--;
                }
            }
        }

        /// <summary>
        /// moves every particle back by how far the view moved, so they stay where they were in the level.
        /// </summary>
        public void move(Vector2 by)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].position -= by;
            }
        }

        public override void Update(GameTime gameTime)
        {
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
            for (int i = 0; i < particles.Length; i++)
            {
                if (particles[i].Active)
                {
                    particles[i].Update(dt);
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // NonPremultiplied because the fade puts its alpha into the colour without scaling the
            // red, green and blue.
            game.SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
            for (int i = 0; i < particles.Length; i++)
            {
                if (particles[i].Active)
                {
                    // fraction of the lifetime used: 1 s into a 2 s life gives 0.5, drawn at alpha
                    // 127 (255 × 0.5, truncated) and at 1.5 times its scale.
                    float life = particles[i].timeSinceStart / particles[i].lifetime;
                    Color fade = new Color(color.R, color.G, color.B, (byte)(255 * (1 - life)));
                    game.SpriteBatch.Draw(texture, particles[i].position, null, fade, particles[i].rotation, origin,
                        particles[i].scale * (1 + life), SpriteEffects.None, 0);
                }
            }
            game.SpriteBatch.End();
            base.Draw(gameTime);
        }
    }

    /// <summary>
    /// the grey smoke left where something blows up.
    /// </summary>
    public class ExplosionSmokeParticleSystem : ParticleSystem
    {
        public ExplosionSmokeParticleSystem(Game1 game, int howmanyeffects, string texturename) : base(game, howmanyeffects, texturename, 20)
        {
            minnumparticles = 10;
            minspeed = 20;
            maxspeed = 200;
            minlifetime = 1;
            maxlifetime = 2.5f;
            minscale = 0.5f;
            maxscale = 1f;
            minrotationspeed = -MathHelper.PiOver4;
            maxrotationspeed = MathHelper.PiOver4;
            // handed to each particle; screen y grows downward, so a negative y points up the
            // screen.
            acceleration = new Vector2(0, -20);
            color = Color.Gray;
        }
    }
}
