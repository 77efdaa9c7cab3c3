/*
 * Keeps a fixed pool of ten fireworks that are reused rather than allocated. update counts down a
 * random delay, launches at most one inactive firework, then advances all of them; updateNoNew
 * only advances them. deactivateAll hides every firework at once, and draw renders the pool, whose
 * inactive members skip themselves.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;

namespace Hacky_Sack
{
    public class FireWorkEngine
    {
        /// <summary>
        /// Starts at zero, so the first update launches a firework at once.
        /// </summary>
        private float timer;
        Firework[] fireWorks = new Firework[10];

        //to load the firework textures etc
        public FireWorkEngine(Texture2D FireWorkTexture, SoundEffect fire1, SoundEffect fire2, SoundEffect fire3)
        {
            for(int c = 0; c < fireWorks.Length; c ++)
            {
                fireWorks[c] = new Firework();
            }
            // Firework keeps its texture and sounds in static fields, so loading through one
            // instance serves the whole pool.
            fireWorks[0].load(FireWorkTexture, fire1, fire2, fire3);
        }


        //firework engine needs to generate new fireworks periodically but just update rest
        public void update(GameTime gameTime)
        {
            timer -= gameTime.ElapsedGameTime.Milliseconds;

            //create new
            if (timer <= 0)
            {
                timer = Game1.random.Next(0, 500);
                for(int c = 0; c < fireWorks.Length; c ++)
                {
                    //find inactive firework to be created
                    if(!fireWorks[c].active)
                    {
                        // The y range is the top 40% of the viewport: a height of 480 gives 0 to
                        // 191.
                        fireWorks[c].create(new Vector2(Game1.random.Next(0, Game1.graphics.GraphicsDevice.Viewport.Width), Game1.random.Next(0, (int)(Game1.graphics.GraphicsDevice.Viewport.Height * 0.4f))));
                        // Only one launch per countdown; if all ten are active, none starts, yet
                        // the timer still resets.
                        break;
                    }
                }
            }

            //update all
            for (int c = 0; c < fireWorks.Length; c++)
            {
                fireWorks[c].update(gameTime);
            }
        }

        public void updateNoNew(GameTime gameTime)
        {
            //update all
            for (int c = 0; c < fireWorks.Length; c++)
            {
                fireWorks[c].update(gameTime);
            }
        }

        public void deactivateAll()
        {
            for (int c = 0; c < fireWorks.Length; c++)
            {
                fireWorks[c].active = false;
            }
        }

        public void draw(SpriteBatch spriteBatch)
        {
            for (int c = 0; c < fireWorks.Length; c++)
            {
                fireWorks[c].draw(spriteBatch);
            }
        }
    }
}
