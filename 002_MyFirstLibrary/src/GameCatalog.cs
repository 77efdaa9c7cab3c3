using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MyFirstLibrary
{
    /// <summary>
    /// The author's other games: their box arts side by side, the selected one pulsing, left and
    /// right to move between them. The same box arts make the loading screen shown at start.
    /// </summary>
    public class GameCatalog
    {
        SpriteFont font;

        Rectangle screenBounds;

        SoundEffectInstance navigation;

        TextureStretcher textureStretcher = new TextureStretcher();

        Texture2D[] boxArts;

        //browse page: box art positions (top left of the unpulsed art) and their scale
        Vector2[] boxArtVects;
        float boxArtScale;

        string heading = "OTHER GAMES";
        Vector2 headingVect;
        float headingScale = 0.5f;

        int selection = 0;

        //loading screen: the text centred on the given point with a box art either side of it
        string loading = "LOADING...";
        Vector2 loadingVect;
        float loadingScale = 0.75f;

        Vector2[] loadingBoxArtVects;
        float loadingBoxArtScale;

        public GameCatalog(SpriteFont Font, Rectangle ScreenBounds, SoundEffect Navigation,
            Texture2D DinoraBoxArt, Texture2D UDWMBoxArt)
        {
            font = Font;
            screenBounds = ScreenBounds;
            navigation = Navigation.CreateInstance();

            boxArts = new Texture2D[] { DinoraBoxArt, UDWMBoxArt };

            setUp();
        }

        void setUp()
        {
            // Each box art fits a space 35% of the screen wide and 60% high, centred at 30% and
            // 70% across; both share the smaller scale so they are drawn the same size.
            boxArtScale = float.MaxValue;
            for (int i = 0; i < boxArts.Length; i++)
            {
                boxArtScale = MathHelper.Min(boxArtScale, fitScale(boxArts[i], screenBounds.Width * 0.35f, screenBounds.Height * 0.6f));
            }

            boxArtVects = new Vector2[boxArts.Length];
            for (int i = 0; i < boxArtVects.Length; i++)
            {
                float centreX = screenBounds.X + screenBounds.Width * (i == 0 ? 0.3f : 0.7f);

                boxArtVects[i].X = centreX - boxArts[i].Width * boxArtScale / 2;
                boxArtVects[i].Y = screenBounds.Center.Y - boxArts[i].Height * boxArtScale / 2;
            }

            headingVect = font.MeasureString(heading) * headingScale;
            headingVect.X = screenBounds.Center.X - headingVect.X / 2;
            headingVect.Y = screenBounds.Y + screenBounds.Height * 0.1f;
        }

        //largest scale at which the texture fits the given width and height
        float fitScale(Texture2D texture, float width, float height)
        {
            return MathHelper.Min(width / texture.Width, height / texture.Height);
        }

        //returns true when the catalog should be left for the more menu
        public bool update(GameTime gameTime, ControllingPlayers controllingPlayers)
        {
            textureStretcher.update(gameTime);

            if (controllingPlayers.buttonPressed(0, Buttons.B))
            {
                // The more menu plays the navigation sound as it takes back over. Leaving resets
                // the selection so the catalog reopens on the first game.
                selection = 0;
                return true;
            }
            else if (controllingPlayers.buttonPressed(0, Buttons.DPadRight) || controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickRight))
            {
                if (selection < boxArts.Length - 1)
                {
                    selection++;
                    navigation.Play();
                }
            }
            else if (controllingPlayers.buttonPressed(0, Buttons.DPadLeft) || controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickLeft))
            {
                if (selection > 0)
                {
                    selection--;
                    navigation.Play();
                }
            }

            return false;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            spriteBatch.DrawString(font, heading, headingVect, Color.White, 0, Vector2.Zero, headingScale, SpriteEffects.None, 0);

            for (int i = 0; i < boxArts.Length; i++)
            {
                if (i == selection)
                {
                    // Only the selected box art pulses; the other is gray, as unselected menu
                    // entries are.
                    textureStretcher.draw(spriteBatch, boxArts[i], boxArtVects[i], boxArtScale);
                }
                else
                {
                    spriteBatch.Draw(boxArts[i], boxArtVects[i], null, Color.Gray, 0, Vector2.Zero, boxArtScale, SpriteEffects.None, 0);
                }
            }

            spriteBatch.End();
        }

        /// <summary>
        /// Lays out the loading screen: the text centred on centre, a box art either side.
        /// </summary>
        public void setupLoading(Vector2 centre)
        {
            Vector2 loadingSize = font.MeasureString(loading) * loadingScale;
            loadingVect.X = centre.X - loadingSize.X / 2;
            loadingVect.Y = centre.Y - loadingSize.Y / 2;

            // Each box art fits between a screen edge and the text, with a gap of 5% of the
            // screen's width on both sides of it.
            float gap = screenBounds.Width * 0.05f;
            float leftSpace = loadingVect.X - gap - (screenBounds.X + gap);
            float rightSpace = screenBounds.Right - gap - (loadingVect.X + loadingSize.X + gap);

            loadingBoxArtScale = MathHelper.Min(fitScale(boxArts[0], leftSpace, screenBounds.Height * 0.6f),
                fitScale(boxArts[1], rightSpace, screenBounds.Height * 0.6f));

            loadingBoxArtVects = new Vector2[boxArts.Length];

            // The left art's right edge and the right art's left edge sit one gap from the text.
            loadingBoxArtVects[0].X = loadingVect.X - gap - boxArts[0].Width * loadingBoxArtScale;
            loadingBoxArtVects[1].X = loadingVect.X + loadingSize.X + gap;

            for (int i = 0; i < loadingBoxArtVects.Length; i++)
            {
                loadingBoxArtVects[i].Y = centre.Y - boxArts[i].Height * loadingBoxArtScale / 2;
            }
        }

        public void updateLoading(GameTime gameTime)
        {
            textureStretcher.update(gameTime);
        }

        public void drawLoading(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            // Both box arts pulse together while loading.
            for (int i = 0; i < boxArts.Length; i++)
            {
                textureStretcher.draw(spriteBatch, boxArts[i], loadingBoxArtVects[i], loadingBoxArtScale);
            }

            spriteBatch.DrawString(font, loading, loadingVect, Color.White, 0, Vector2.Zero, loadingScale, SpriteEffects.None, 0);

            spriteBatch.End();
        }
    }
}
