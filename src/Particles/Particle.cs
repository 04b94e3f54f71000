using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace gravity_game.Particles
{
    /// <summary>
    /// A single 2D particle and its state.
    /// </summary>
    public class Particle
    {
        // Simulation state.
        public Vector2 position;
        public Vector2 velocity;
        public Vector2 acceleration;

        public float lifetime;  // Total amount of time this particle will be active.
        public float timeSinceStart; // How long has passed since this particle was fired.

        public float scale;     // Size of the particle quad (in pixels).
        public float rotation;  // Rotation of the particle (in radians).
        public float rotationSpeed; // How fast the particle spins (in radians per second).

        /// <summary>
        /// Gets whether or not this particle is active.
        /// </summary>
        public bool Active 
        {
            // A lifetime of zero or less makes the particle inactive straight after Initialize,
            // since timeSinceStart starts at 0.
            get { return timeSinceStart < lifetime; }
        }

        /// <summary>
        /// Activates this particle, setting up its starting state.
        /// </summary>
        public void Initialize(Vector2 position, Vector2 velocity, Vector2 acceleration, float lifetime, 
            float scale, float rotationSpeed)
        {
            this.position = position;
            this.velocity = velocity;
            this.acceleration = acceleration;
            this.lifetime = lifetime;
            this.scale = scale;
            this.rotationSpeed = rotationSpeed;

            timeSinceStart = 0.0f;
            // The starting angle is random for each particle; only the spin speed is passed in.
            rotation = ParticleSystem.RandomBetween(0, MathHelper.TwoPi);
        }

        /// <summary>
        /// Velocity is updated before position, so a step moves by the new velocity. With
        /// acceleration (0, 10), zero velocity and dt 0.5, velocity becomes (0, 5) and position
        /// moves (0, 2.5). Nothing here checks Active.
        /// </summary>
        public void Update(float dt)
        {
            // Apply acceleration to velocity.
            velocity += acceleration * dt;

            // Apply velocity to position.
            position += velocity * dt;

            // Apply rotation.
            rotation += rotationSpeed * dt;

            timeSinceStart += dt;
        }
    }
}
