using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyFirstLibrary
{
    public class TextureStretcher
    {
        //stretch size
        Vector2 textureSize;

        //set position to draw scaled texture at
        Vector2 transientTextureSelection;

        //selected texture scaling
        float scaleCounter = 0;
        float selectedPictureScale = 1;

        //selected texture initially scaled up
        bool increaseScale = true;

        /// <summary>
        /// Steps the shared pulse scale by 0.01 every 32 ms or more, reversing once it passes 0.95
        /// or 1.05.
        /// </summary>
        public void update(GameTime gameTime)
        {
            //timer for texture scaling
            scaleCounter -= gameTime.ElapsedGameTime.Milliseconds;
            if (scaleCounter <= 0)
            {
                // Reset to a fixed 32 rather than carrying over, so a long frame still yields a
                // single step.
                scaleCounter = 32;

                //add or subtract 0.01 from the selected picture scale
                selectedPictureScale += increaseScale ? 0.01f : -0.01f;

                //if the texture is either at 95% or 105% scale, the texture will either be scaled down if
                //it reaches 105%, back to normal size and then down to 95%
                if (selectedPictureScale < 0.95 || selectedPictureScale > 1.05)
                {
                    increaseScale = increaseScale ? false : true;
                }
            }
        }

        public void draw(SpriteBatch spriteBatch, Texture2D texture, Vector2 position, float scale)
        {
            //set texture size to the dimensions of the original texture multiplied by the texture's scale
            textureSize.X = texture.Width * scale;
            textureSize.Y = texture.Height * scale;

            transientTextureSelection = new Vector2(position.X + textureSize.X / 2,
                position.Y + textureSize.Y / 2);

            // The pulse is added as an offset, not a factor: scale 2 with pulse 1.03 gives 2.03,
            // so the relative swing shrinks as scale grows.
            float pulsedScale = scale - (1 - selectedPictureScale);

            textureSize.X = texture.Width * pulsedScale;
            textureSize.Y = texture.Height * pulsedScale;

            // Subtracting half the pulsed size from the centre of the unpulsed image keeps the
            // pulse centred on the same point.
            transientTextureSelection.X -= textureSize.X / 2;
            transientTextureSelection.Y -= textureSize.Y / 2;

            //draw texture scaled and positioned at the relevant position, which will alter in subsequent
            //draw commands depending on the scale
            spriteBatch.Draw(texture, transientTextureSelection, null, Color.White, 0, Vector2.Zero, pulsedScale
                , SpriteEffects.None, 0);
        }

        public void draw(SpriteBatch spriteBatch, Texture2D texture, Vector2 position, float scale, Color color)
        {
            //set texture size to the dimensions of the original texture multiplied by the texture's scale
            textureSize.X = texture.Width * scale;
            textureSize.Y = texture.Height * scale;

            transientTextureSelection = new Vector2(position.X + textureSize.X / 2,
                position.Y + textureSize.Y / 2);

            float pulsedScale = scale - (1 - selectedPictureScale);

            textureSize.X = texture.Width * pulsedScale;
            textureSize.Y = texture.Height * pulsedScale;

            transientTextureSelection.X -= textureSize.X / 2;
            transientTextureSelection.Y -= textureSize.Y / 2;

            //draw texture scaled and positioned at the relevant position, which will alter in subsequent
            //draw commands depending on the scale
            spriteBatch.Draw(texture, transientTextureSelection, null, color, 0, Vector2.Zero, pulsedScale
                , SpriteEffects.None, 0);
        }
    }
}
