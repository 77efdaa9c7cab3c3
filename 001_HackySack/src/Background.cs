/*
 * Runs the decorative backdrop for a match: a full-size background image stretched over a
 * 2560x1440 world, plus a sprite that crosses the screen now and then. The constructor stores both
 * background textures and both sprites, then calls setUp(0). Game1 calls setUp again with 0 or 1
 * at each game start, which also publishes the camera bounds and the floor heights that other
 * classes read from Game1. Each update either counts down a random delay or moves the active
 * sprite until it leaves the viewport. For selection 1 it also feeds a ParticleEngine that emits
 * sparkles around the sprite.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Hacky_Sack
{
    public class Background
    {
        /// <summary>
        /// Texture for the selected setting, copied from backgroundTextureArray in setUp.
        /// </summary>
        Texture2D currentBackground;
        /// <summary>
        /// Index 0 holds the first constructor texture and index 1 the second; setUp indexes it
        /// directly, so a selection other than 0 or 1 throws.
        /// </summary>
        Texture2D[] backgroundTextureArray = new Texture2D[2];

        /// <summary>
        /// Crossing sprite: the boat for selection 0 and santa for any other selection.
        /// </summary>
        Texture2D activeBackground1;

        /// <summary>
        /// Top-left screen position of the crossing sprite, advanced by movement1 once per update
        /// while a crossing runs.
        /// </summary>
        Vector2 activeBackground1Vect;
        Vector2 movement1;

        /// <summary>
        /// Draw scale of the crossing sprite: 0.4 to 1.0 for the boat and always 1 for santa.
        /// </summary>
        float scale1 = 1;

        Color color = Color.White;
        /// <summary>
        /// True while a sprite is crossing; while false, timer counts down to the next crossing.
        /// </summary>
        bool animationActive = false;
        /// <summary>
        /// Chosen at random for each crossing; it also decides whether the sprite is mirrored and
        /// which way the particles drift.
        /// </summary>
        bool moveLeft;
        /// <summary>
        /// Milliseconds left until the next crossing begins.
        /// </summary>
        float timer;

        //background with single animation per level.
        Texture2D santa;
        Texture2D boat;

        /// <summary>
        /// Pixels cut from both the top and the bottom of the world to form the player area.
        /// </summary>
        int inset = 256;

        Rectangle backgroundRect;
        Rectangle playerBoundsRect;

        /// <summary>
        /// 0 or 1; picks the texture, the sprite and the branch that update takes.
        /// </summary>
        int backgroundSelection = 0;

        ParticleEngine particleEngine;

        public Rectangle getBackgroundRect
        {
            get { return backgroundRect; }
        }
        public Rectangle getBounds
        {
            get { return playerBoundsRect; }
        }

        /// <summary>
        /// Background1 and Background2 become selections 0 and 1. Because setUp(0) runs here and
        /// writes Game1.camera.setBounds, Game1.camera must already exist when this object is
        /// built.
        /// </summary>
        public Background(Texture2D Background1, Texture2D Background2, Texture2D Santa, Texture2D Boat, Texture2D particle)
        {
            backgroundTextureArray[0] = Background1;
            backgroundTextureArray[1] = Background2;
            
            santa = Santa;
            boat = Boat;
            // Preallocates a pool of 500 particles that all share the particle texture.
            particleEngine = new ParticleEngine(500, particle);
            setUp(0);
        }

        /// <summary>
        /// Resets everything tied to a setting: texture, sprite, offscreen start, a new random
        /// delay, world size, camera bounds, floor heights, and any running animation.
        /// </summary>
        public void setUp(int selection)
        {
            backgroundSelection = selection;
            currentBackground = backgroundTextureArray[selection];
            
            // The width and height taken from the texture are overwritten below, so only the zero
            // X and Y from this line are kept.
            backgroundRect = new Rectangle(0, 0, currentBackground.Width, currentBackground.Height);

            activeBackground1 = selection == 0? boat : santa;
            // Parks the sprite one width off the left edge; update moves it to the correct side
            // when a crossing actually starts.
            activeBackground1Vect.X = -activeBackground1.Width;
         
            // Random.Next excludes its upper bound, so the first crossing waits 30000 to 119999
            // ms.
            timer = Game1.random.Next(30000, 120000);

            // Whatever its real size, the texture is drawn stretched into this rectangle, and the
            // camera is limited to it.
            backgroundRect.Width = 2560;//real world res.
            backgroundRect.Height = 1440;
            Game1.camera.setBounds = backgroundRect;
           
            // With inset 256 this gives (0, 256, 2560, 928), so the player area runs from y 256 to
            // y 1184.
            playerBoundsRect = new Rectangle(0, inset, backgroundRect.Width, backgroundRect.Height - (inset * 2));
            // Worked: floor = 1184 and crowdFloor = 984, stored on Game1 for other classes to
            // read.
            Game1.floor = playerBoundsRect.Bottom;
            Game1.crowdFloor = Game1.floor - 200;
            
            animationActive = false;//used clear the background of animation in certain cases.
            // Clears any sparkles left over from an earlier santa crossing.
            particleEngine.deactivate();

        }

        /// <summary>
        /// Moves the sprite by a fixed step on each call, not scaled by elapsed time, so its speed
        /// on screen depends on how often update is called.
        /// </summary>
        public void update(GameTime gameTime)
        {
            if (animationActive)
            {
                switch (backgroundSelection)
                { 
                    case 0:
                        activeBackground1Vect += movement1;
                        break;
                    case 1:
                        activeBackground1Vect += movement1;
                        // Passes the sprite's current scaled rectangle so that new particles spawn
                        // around santa's present position.
                        particleEngine.updateSanta(gameTime, new Rectangle((int)activeBackground1Vect.X, (int)activeBackground1Vect.Y, (int)(activeBackground1.Width * scale1), (int)(activeBackground1.Height * scale1)), moveLeft);
                        break;
                }

                if (moveLeft)
                {
                    // When moving left, the crossing ends once the sprite's right edge, measured
                    // with the unscaled width, passes x = 0.
                    if (activeBackground1Vect.X + activeBackground1.Width < 0)
                    {
                        animationActive = false;
                    }
                
                }
                else 
                {
                    // When moving right, the crossing ends once the sprite's left edge reaches the
                    // right edge of the viewport.
                    if (activeBackground1Vect.X >= Game1.graphics.GraphicsDevice.Viewport.Bounds.Right)
                    {
                        animationActive = false;
                    }
                }


            }
            else { 
            // ElapsedGameTime.Milliseconds is the whole-millisecond part of the frame time.
            timer -= gameTime.ElapsedGameTime.Milliseconds;
                if (timer <= 0)
                {
                    animationActive = true;
                    timer = Game1.random.Next(30000, 120000);
                    // Next(0, 2) returns 0 or 1, so both directions are equally likely.
                    moveLeft = Game1.random.Next(0, 2) == 0;

                      // Starts just off the side the sprite moves away from: at the right edge
                      // when heading left, or one sprite width left of zero when heading right.
                      activeBackground1Vect.X = moveLeft? Game1.graphics.GraphicsDevice.Viewport.Bounds.Right : -activeBackground1.Width;
                      switch (backgroundSelection)
                      {
                          case 0:
                              activeBackground1Vect.Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Height * 0.3f;
                             // Next(4, 11) yields 4 to 10, giving scales 0.4 to 1.0.
                             scale1 = Game1.random.Next(4, 11) / 10f;                              
                              // Speed is half the scale, so a boat at scale 0.6 moves 0.3 pixels
                              // per update and smaller boats move more slowly.
                              float speed1 = scale1 / 2;
                              movement1.X = moveLeft ? -speed1 : speed1;
                              movement1.Y = 0;
                              break;
                          case 1:                         
                              // Santa is placed at 10% of the viewport height, higher than the
                              // boat's 30%.
                              activeBackground1Vect.Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Height * 0.1f;
                              // Santa always moves one pixel per update at full scale.
                              movement1.X = moveLeft ? -1 : 1;
                              movement1.Y = 0;
                              scale1 = 1;
                              break;
                      }
              }
            }
        }

        public void draw()
        {
            // Draws the whole current background stretched over the world rectangle.
            Game1.spriteBatch.Draw(currentBackground, backgroundRect, color);
        }

        public void drawBackgroundAnimation()
        {
            if (animationActive)
            {
                // Drawn in its own orientation when moving left and mirrored when moving right.
                // The top-left origin matches the rectangle given to the particle engine.
                Game1.spriteBatch.Draw(activeBackground1, activeBackground1Vect, null, color, 0, Vector2.Zero, scale1, moveLeft ? SpriteEffects.None : SpriteEffects.FlipHorizontally, 0);

                // Particles are only created for santa, so boat crossings show no sparkles.
                particleEngine.draw(Game1.spriteBatch);
            }
        }
    }

    /// <summary>
    /// One pooled sparkle; ParticleEngine reuses instances by switching active instead of
    /// allocating new ones.
    /// </summary>
    public class Particle
    {
        /// <summary>
        /// Static, so every Particle shares one texture, and setting it through any instance sets
        /// it for all.
        /// </summary>
        static Texture2D particle;

        Vector2 position;
        Vector2 movement;

        Color color;

        /// <summary>
        /// Remaining lifetime in milliseconds; create sets it to 1000.
        /// </summary>
        float life = 0;

        /// <summary>
        /// Public so that ParticleEngine can find free slots and clear the whole pool.
        /// </summary>
        public bool active = false;

        float scale = 1;

        public Particle() { }

        public void loadTextures(Texture2D Particle)
        {
            particle = Particle;
        }

        /// <summary>
        /// Picks white, blue or yellow with equal odds, and a scale of 0.5, 1.0 or 1.5 from Next(1,
        /// 4) / 2.
        /// </summary>
        public void create(Vector2 Position, Vector2 Movement)
        {
            position = Position;
            movement = Movement;
            int colorPick = Game1.random.Next(0, 3);
            color = colorPick == 0? Color.White : colorPick == 1? Color.Blue : Color.Yellow;
            life = 1000;
            active = true;

            //can vary scale.
            scale = Game1.random.Next(1, 4) / 2f;
        }

        /// <summary>
        /// Counts life down and moves by a fixed step on each call; on the call where life reaches
        /// zero the particle deactivates without moving.
        /// </summary>
        public void update(GameTime gameTime)
        {
            if (active)
            {
                life -= gameTime.ElapsedGameTime.Milliseconds;
                if (life <= 0)
                {
                    active = false;
                }
                else
                {
                    position += movement;
                }
            }
        }

        public void draw(SpriteBatch spriteBatch)
        {
            if (active)
            {
                spriteBatch.Draw(particle, position, null, color, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
            }
        }
    }

    /// <summary>
    /// Fixed-size pool of Particle objects; updateSanta updates every particle and revives inactive
    /// ones near a moving rectangle.
    /// </summary>
    public class ParticleEngine
    {
        Particle[] particles;
        /// <summary>
        /// Milliseconds left before spawning starts; it begins at 16.
        /// </summary>
        float timer = 16;
        float baseTimer = 16;

        public ParticleEngine(int numberParticles, Texture2D particle)
        {
            particles = new Particle[numberParticles];
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new Particle();               
            }
            // The texture is static on Particle, so loading it through element 0 covers the whole
            // pool; numberParticles must be at least 1 or this index is out of range.
            particles[0].loadTextures(particle);
        }

        public void update(GameTime gameTime)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].update(gameTime);
            }

            timer -= gameTime.ElapsedGameTime.Milliseconds;
        }

        /// <summary>
        /// Santa is the sprite's on-screen rectangle and left is its direction of travel.
        /// </summary>
        public void updateSanta(GameTime gameTime, Rectangle Santa, bool left)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].update(gameTime);
            }

            timer -= gameTime.ElapsedGameTime.Milliseconds;

            // The timer is reset to 0 rather than to a new delay, so after it first runs out,
            // every later call spawns particles.
            if (timer <= 0)
            {
                int counter = 0;
                
                timer = 0;
                for (int i = 0; i < particles.Length; i++)
                {
                    if (!particles[i].active)
                    {
                        // Worked: x is random in [Santa.X - 10, Santa.Right + 10) and y is 30 to
                        // 44 pixels below the rectangle's top. Horizontal speed is 0.1 to 0.5 when
                        // santa moves left and -0.5 to -0.1 when it moves right, so sparkles drift
                        // against santa's travel while falling 0.01 to 0.10 per update.
                        particles[i].create(new Vector2(Game1.random.Next(Santa.X - 10, Santa.Right + 10), Game1.random.Next(Santa.Y + 30, Santa.Y + 45)), new Vector2(left? (Game1.random.Next(1, 6) / 10f) : (Game1.random.Next(-5, 0) / 10f), Game1.random.Next(1, 11) / 100f));
                        counter++;
                        // Stops after the tenth revival, so at most ten particles spawn per call;
                        // if fewer slots are free, only that many spawn.
                        if (counter > 9)
                        {
                            break;
                        }
                    }
                }
            }
        
        }

        /// <summary>
        /// Called from setUp so that each game start begins with an empty pool.
        /// </summary>
        public void deactivate()
        {
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].active = false;
            }
        }

        /// <summary>
        /// Each particle skips drawing itself when inactive.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].draw(spriteBatch);
            }
        }
    }
}
