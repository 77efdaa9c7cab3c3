using System;
using Hacky_Sack;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MyFirstLibrary;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Rules of MyFirstLibrary's WrapText and LogoScreen. They drive no screen of the game, but a
    /// SpriteFont and a Texture2D need a GraphicsDevice, which MonoGame only makes with a Game on
    /// its own GL thread; so they borrow the shared running game's: its font (Game1.font1) and its
    /// ContentManager, loading on the game's thread.
    /// </summary>
    public class LibraryTests
    {
        // The margin Gameplay passes for the pause pages.
        const int margin = 10;

        static SpriteFont font()
        {
            GameFixture.get();
            return Game1.font1;
        }

        static float width(SpriteFont font, string line, float scale)
        {
            return font.MeasureString(line).X * scale;
        }

        [Fact]
        public void wrapTextLeavesATextThatAlreadyFitsUnchanged()
        {
            SpriteFont spriteFont = font();
            string text = "TIME TRIAL: 2 minutes to obtain as high a score as possible.";
            float scale = 0.3f;

            // Just wide enough for the whole text on one line, besides the margin.
            Rectangle box = new Rectangle(100, 50, (int)Math.Ceiling(width(spriteFont, text, scale)) + margin + 1, 200);

            Assert.Equal(text, WrapText.wrapText(spriteFont, scale, text, box, margin));
        }

        [Fact]
        public void wrapTextBreaksALongerTextIntoLinesThatFitTheBoxKeepingEveryWord()
        {
            SpriteFont spriteFont = font();
            string text = "In Freestyle you receive points for each trick you perform. Each trick has a base score of 1 which is multiplied by your current Variety Bonus level. To increase your Variety Bonus level you must perform new tricks. However, once the ball hits the floor your score and Variety Combo are reset to 0.";
            float scale = 0.3f;

            // A third of the text's width: it needs at least three lines, and the box is still
            // wider than any one word.
            Rectangle box = new Rectangle(100, 50, (int)(width(spriteFont, text, scale) / 3) + margin, 200);
            foreach (string word in text.Split(' '))
                Assert.True(width(spriteFont, word, scale) <= box.Width - margin, "the box is narrower than the word " + word);

            string wrapped = WrapText.wrapText(spriteFont, scale, text, box, margin);
            string[] lines = wrapped.Split('\n');

            Assert.True(lines.Length >= 3, "only " + lines.Length + " lines");
            foreach (string line in lines)
            {
                Assert.True(width(spriteFont, line, scale) <= box.Width - margin, "line too wide: " + line);
                Assert.False(line.StartsWith(" ") || line.EndsWith(" "), "a space was left at a line break: '" + line + "'");
            }
            // Only spaces between words became line breaks: the words are all there, whole and in
            // order.
            Assert.Equal(text, wrapped.Replace('\n', ' '));
        }

        [Fact]
        public void logoScreenEndsAfterItsFadeInHoldAndFadeOut()
        {
            GameFixture fixture = GameFixture.get();
            Texture2D logo = null;
            fixture.onGame(() => { logo = GameFixture.game.Content.Load<Texture2D>("RenneLorTitleSmall"); });

            LogoScreen logoScreen = new LogoScreen(logo, new Vector2(640, 360));
            // Frames of 16 ms: 250 of them make the logo's 4 s (1 s in, 2 s held, 1 s out).
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

            for (int i = 1; i < 250; i++)
                Assert.False(logoScreen.update(frame), "over after " + i * 16 + " ms");

            Assert.True(logoScreen.update(frame));
            // It stays over, so Game1 moves on whichever later frame it checks.
            Assert.True(logoScreen.update(frame));
        }
    }
}
