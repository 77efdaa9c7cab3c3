using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;

namespace Hacky_Sack
{
    /// <summary>
    /// A burst of 100 particles that fly out from one point in rings and fade. It is reused through
    /// active rather than recreated.
    /// </summary>
    public class Firework
    {
        //static resources for all fireworks
        private static Texture2D texture;
        /// <summary>
        /// Static and shared by every firework, so at most three explosion sounds play at once. A
        /// SoundEffectInstance plays only one sound at a time.
        /// </summary>
        private static SoundEffectInstance explosion1;
        private static SoundEffectInstance explosion2;
        private static SoundEffectInstance explosion3;

        //all individual firework properties
        public bool active;//use to activate or deactivate from fireworkengine without removing from mem
        private float lifeTime;
        private Color color;
        
        //store the particle positions and movements
        Vector2[] particlePosition = new Vector2[100];
        Vector2[] particleMovement = new Vector2[100];

        float initialAngle = 0;
        float radius = 0.1f;

        public Firework()
        {

        }

        /// <summary>
        /// Sets static fields, so calling it on a single firework equips all of them. create throws
        /// NullReferenceException on any firework if this has not run first.
        /// </summary>
        public void load(Texture2D Particle, SoundEffect fireWork1, SoundEffect fireWork2, SoundEffect fireWork3)
        {
            texture = Particle;
            explosion1 = fireWork1.CreateInstance();
            explosion2 = fireWork2.CreateInstance();
            explosion3 = fireWork3.CreateInstance();
        }

        public void create(Vector2 position)
        {
            active = true;
            // Lifetime is in milliseconds: 2000 is two seconds, about 125 updates at 16 ms each.
            lifeTime = 2000;

            //select a random color
            int c = Game1.random.Next(0,5);
            // Next(0,5) returns 0 to 4 because the upper bound is exclusive, so 4 falls to default
            // and each colour is equally likely.
            switch(c)
            {
                case 0: color = Color.Yellow; break;
                case 1: color = Color.Red; break;
                case 2: color = Color.DodgerBlue; break;
                case 3: color = Color.LightGreen; break;
                default: color = Color.White; break;
            }

            //select a random size
            radius = Game1.random.Next(25, 100) / 100.0f;
            //angles for circle around a set point
            initialAngle = -3.57f;

            //set starting position to same for all particles but have distinct movement
            for (int c1 = 0; c1 < particlePosition.Length; c1++)
            {
                //give every particle the same starting position given
                particlePosition[c1] = position;

                //every particle will have an increasingly large angle for circle, however only do so many around the circle before randomly increasing radius and starting again
                initialAngle += Game1.random.Next(1, 10) / 10.0f;
                // Each particle turns a further 0.1 to 0.9 radians. ±3.57 is a little over ±π, so
                // a ring covers the full circle before wrapping. With an average step of 0.5,
                // about 14 particles fill each ring.
                if (initialAngle > 3.57)
                {
                    initialAngle = -3.57f;
                    // Each wrap widens the radius by 0.10 to 0.49, which stacks concentric rings.
                    radius += Game1.random.Next(10, 50) / 100.0f;
                }

                //particle movement in a circle
                particleMovement[c1].X = (float)(radius * Math.Sin(initialAngle));
                // Sin feeds X and Cos feeds Y, so angle 0 moves straight down the screen. The
                // radius is the speed in pixels per update.
                particleMovement[c1].Y = (float)(radius * Math.Cos(initialAngle));
            }

            //play the first available explosion with random pitch variation
            if (explosion1.State != SoundState.Playing)
            {
                // Next(-5,6) gives -5 to 5, so pitch is -0.5 to 0.5 and stays inside XNA's -1 to 1
                // range. If all three instances are playing, this burst stays silent.
                explosion1.Pitch = Game1.random.Next(-5, 6) / 10.0f;
                explosion1.Play();
            }
            else if (explosion2.State != SoundState.Playing)
            {
                explosion2.Pitch = Game1.random.Next(-5, 6) / 10.0f;
                explosion2.Play();
            }
            else if (explosion3.State != SoundState.Playing)
            {
                explosion3.Pitch = Game1.random.Next(-5, 6) / 10.0f;
                explosion3.Play();
            }
        }

        public void update(GameTime gameTime)
        {
            if(active)
            {
                //account for lifetime
                lifeTime -= gameTime.ElapsedGameTime.Milliseconds;
                // Lifetime counts down in real milliseconds, but fading and movement below step
                // once per update.
                if(lifeTime <= 0)
                {
                    active = false;
                }
                else
                {
                    //fade color
                    if (color.A > 0)
                    {
                        // The named colours start with alpha 255, a multiple of 5, so alpha
                        // reaches exactly 0 after 51 updates without wrapping.
                        color.A -= 5;
                    }
                    if (color.R > 0)
                    {
                        // Step by 4 until the channel is 4 or less, then by 1, so the byte never
                        // wraps below zero. For example, 255 goes down to 3, then 2, 1, 0.
                        if (color.R > 4)
                        {
                            color.R -= 4;
                        }
                        else
                        {
                            color.R -= 1;
                        }
                    }
                    if (color.B > 0)
                    {
                        if (color.B > 4)
                        {
                            color.B -= 4;
                        }
                        else
                        {
                            color.B -= 1;
                        }
                    }
                    if (color.G > 0)
                    {
                        if (color.G > 4)
                        {
                            color.G -= 4;
                        }
                        else
                        {
                            color.G -= 1;
                        }
                    }

                    //update pos for all particles with each particle movement
                    for (int c = 0; c < particlePosition.Length; c++)
                    {
                        // A fixed step per update with no gravity or time scaling, so burst speed
                        // follows the update rate.
                        particlePosition[c].X += particleMovement[c].X;
                        particlePosition[c].Y += particleMovement[c].Y;
                    }
                }
            }
        }

        public void draw(SpriteBatch spriteBatch)
        {
            if (active)
            {
                // Every particle is drawn at 4x scale.
                for (int c = 0; c < particlePosition.Length; c++)
                {
                    //resize the particle using a scale and a particle texture
                    spriteBatch.Draw(texture, particlePosition[c], null, color, 0, Vector2.Zero, 4.0f, SpriteEffects.None, 0);
                }
            }
        }
    }
}
