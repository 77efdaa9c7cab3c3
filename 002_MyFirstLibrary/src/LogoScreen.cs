using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyFirstLibrary
{
    /// <summary>
    /// The studio logo shown at start: fades in, holds, fades out, then reports it is over.
    /// </summary>
    public class LogoScreen
    {
        //stage lengths in milliseconds
        const float fadeInTime = 1000f;
        const float holdTime = 2000f;
        const float fadeOutTime = 1000f;

        Texture2D logo;

        //the logo is drawn around its own centre, so it sits centred on this point
        Vector2 position;
        Vector2 origin;

        float timer = 0;

        public LogoScreen(Texture2D Logo, Vector2 Centre)
        {
            logo = Logo;
            position = Centre;
            origin = new Vector2(logo.Width / 2f, logo.Height / 2f);
        }

        //returns true once the logo has faded out
        public bool update(GameTime gameTime)
        {
            // TotalMilliseconds rather than Milliseconds, which is only the part under a second
            // and would be 0 for a step of exactly one second.
            timer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            return timer >= fadeInTime + holdTime + fadeOutTime;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            spriteBatch.Draw(logo, position, null, Color.White * alpha(), 0, origin, 1, SpriteEffects.None, 0);

            spriteBatch.End();
        }

        //0 to 1 over the fade in, 1 while held, 1 to 0 over the fade out
        float alpha()
        {
            if (timer < fadeInTime)
                return timer / fadeInTime;
            else if (timer < fadeInTime + holdTime)
                return 1;
            else
                return MathHelper.Clamp(1 - (timer - fadeInTime - holdTime) / fadeOutTime, 0, 1);
        }
    }
}
