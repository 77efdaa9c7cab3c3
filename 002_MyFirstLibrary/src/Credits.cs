/*
 * Scrolls groups of text lines vertically as a credits screen, and pulses the size of a single
 * highlighted word. setUpCredits lays out each group's lines centred, starting from mid-screen.
 * After that, update either moves the lines by held input or, after a 2000 ms idle pause, drifts
 * them upward in 1.5-pixel steps. The lines wrap back to the bottom of the screen once the last
 * one has passed the top. WordStretcher keeps one oscillating scale shared by all its draw
 * overloads, so one update per frame drives every word it draws.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MyFirstLibrary
{
    public class Credits
    {
        /// <summary>
        /// Holds one group as parallel arrays, where credits[k] is drawn at creditVects[k]. Because
        /// the fields are arrays, writing credits[i].creditVects[k] through the owning array
        /// changes the stored positions, not a copy.
        /// </summary>
        public struct CreditModule
        {
            public string[] credits;
            public Vector2[] creditVects;

            /// <summary>
            /// Copies the strings in order and zeroes every position; setUpCredits fills in the
            /// real positions afterwards.
            /// </summary>
            public CreditModule(List<string> Credits)
            {
                credits = new string[Credits.Count];
                creditVects = new Vector2[credits.Length];

                for (int i = 0; i < creditVects.Length; i++)
                {
                    credits[i] = Credits[i];
                    creditVects[i] = Vector2.Zero;
                }
            }
        }

        private const float pause = 2000f;
        private const float baseTimer = 16;

        private SpriteFont font;
        private float fontScale;
        /// <summary>
        /// Height of one line, taken from the last line of the last group measured; reset, culling
        /// and the scroll and wrap limits all space lines by it.
        /// </summary>
        private float standardHeight;

        private Rectangle screenBounds;

        private CreditModule[] credits;

        /// <summary>
        /// Counts down in milliseconds and starts at the pause, so a fresh screen waits before it
        /// scrolls.
        /// </summary>
        private float timer = pause;

        private float standardScrollSpeed = 1.5f;
        private float playerScrollSpeed = 10f;

        private int lastCreditModule;
        private int lastCreditModuleCredit;

        public Credits(SpriteFont Font, float FontScale, Rectangle ScreenBounds)
        {
            font = Font;
            fontScale = FontScale;
            screenBounds = ScreenBounds;
        }

        /// <summary>
        /// Centres each line horizontally, stacks each group's lines from half the screen height,
        /// and leaves four line heights between groups. Example: on a 720-high screen with 20-pixel
        /// lines, a three-line group sits at 360, 380 and 400, and the next group starts at 400 +
        /// 80 = 480. This must run before update or draw, which index these arrays.
        /// </summary>
        public void setUpCredits(List<string>[] Credits)
        {
            credits = new CreditModule[Credits.Length];

            float position = screenBounds.Height * .5f;

            // go through columns
            for (int i = 0; i < Credits.Length; i++)
            {
                credits[i] = new CreditModule(Credits[i]);

                // go through rows
                for (int k = 0; k < credits[i].creditVects.Length; k++)
                {
                    credits[i].creditVects[k] = font.MeasureString(credits[i].credits[k]) * fontScale;
                    credits[i].creditVects[k].X = screenBounds.Center.X - credits[i].creditVects[k].X / 2;
                    // The row step here is this line's own measured height, while reset uses
                    // standardHeight for every row.
                    credits[i].creditVects[k].Y = position + (credits[i].creditVects[k].Y * k);

                    // A group with no lines leaves both position and standardHeight unchanged.
                    if (k == credits[i].creditVects.Length - 1)
                    {
                        standardHeight = (font.MeasureString(credits[i].credits[k]) * fontScale).Y;
                        position = credits[i].creditVects[k].Y + standardHeight * 4;
                    }
                }
            }

            // An empty array makes lastCreditModule -1, and the index on the next line then
            // throws.
            lastCreditModule = credits.Length - 1;
            lastCreditModuleCredit = credits[lastCreditModule].creditVects.Length - 1;
        }

        /// <summary>
        /// Returns true only when the screen should close, after moving the lines back to their
        /// start. Held down or up input scrolls 10 pixels per call and restarts the idle pause.
        /// </summary>
        public bool update(GameTime gameTime, ControllingPlayers controllingPlayers)
        {
            if(controllingPlayers.buttonPressed(0, Buttons.A) || 
                controllingPlayers.buttonPressed(0, Buttons.B))
            {
                reset();
                return true;
            }

            if(controllingPlayers.buttonHeld(0, Buttons.DPadDown) ||
                controllingPlayers.buttonHeld(0, Buttons.LeftThumbstickDown))
            {
                scrollCredits(false, playerScrollSpeed);
                timer = pause;
            }
            else if (controllingPlayers.buttonHeld(0, Buttons.DPadUp) ||
                controllingPlayers.buttonHeld(0, Buttons.LeftThumbstickUp))
            {
                scrollCredits(true, playerScrollSpeed);
                timer = pause;
            }
            else
            {
                // TimeSpan.Milliseconds is the whole-millisecond part of the frame time, so a
                // 16.67 ms frame counts as 16.
                timer -= gameTime.ElapsedGameTime.Milliseconds;

                if (timer <= 0)
                {
                    // Adding keeps any overshoot, so a timer at -3 becomes 13. Only one step
                    // happens per call, however far below zero the timer fell.
                    timer += baseTimer;

                    scrollCredits(true, standardScrollSpeed);
                }
            }

            return false;
        }

        /// <summary>
        /// A line is drawn only while its bottom (Y plus standardHeight) is below the top edge and
        /// its top is above the bottom edge.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            for (int i = 0; i < credits.Length; i++)
                for (int k = 0; k < credits[i].creditVects.Length; k++)
                    if (credits[i].creditVects[k].Y + standardHeight > screenBounds.Y && 
                        credits[i].creditVects[k].Y < screenBounds.Bottom)
                        spriteBatch.DrawString(font, credits[i].credits[k], credits[i].creditVects[k], Color.White,
                            0, Vector2.Zero, fontScale, SpriteEffects.None, 0);

            spriteBatch.End();
        }
        public void draw(SpriteBatch spriteBatch, Color color)
        {
            spriteBatch.Begin();

            for (int i = 0; i < credits.Length; i++)
                for (int k = 0; k < credits[i].creditVects.Length; k++)
                    if (credits[i].creditVects[k].Y + standardHeight > screenBounds.Y &&
                        credits[i].creditVects[k].Y < screenBounds.Bottom)
                        spriteBatch.DrawString(font, credits[i].credits[k], credits[i].creditVects[k], color,
                            0, Vector2.Zero, fontScale, SpriteEffects.None, 0);

            spriteBatch.End();
        }

        /// <summary>
        /// Puts the first line one line height above where setUpCredits placed it, spaces every row
        /// by standardHeight, and restarts the idle pause. Example: on a 720-high screen with
        /// 20-pixel lines, the first line returns to 340.
        /// </summary>
        private void reset()
        {
            float position = screenBounds.Height * .5f - standardHeight;

            // go through columns
            for (int i = 0; i < credits.Length; i++)
            {
                // go through rows
                for (int k = 0; k < credits[i].creditVects.Length; k++)
                {
                    credits[i].creditVects[k].Y = position + (standardHeight * k);

                    if (k == credits[i].creditVects.Length - 1)
                        position = credits[i].creditVects[k].Y + standardHeight * 4;
                }
            }

            timer = pause;
        }
        /// <summary>
        /// Same layout with the first line at Position; scrollCredits passes the screen bottom here
        /// so the list re-enters from below.
        /// </summary>
        private void reset(float Position)
        {
            float position = Position;

            // go through columns
            for (int i = 0; i < credits.Length; i++)
            {
                // go through rows
                for (int k = 0; k < credits[i].creditVects.Length; k++)
                {
                    credits[i].creditVects[k].Y = position + (standardHeight * k);

                    if (k == credits[i].creditVects.Length - 1)
                        position = credits[i].creditVects[k].Y + standardHeight * 4;
                }
            }

            timer = pause;
        }

        /// <summary>
        /// Moves every line by speed pixels, where up means Y decreases. Downward moves stop once
        /// the first line is below its reset position, so right after setUpCredits down input is
        /// ignored until the list has risen more than one line height.
        /// </summary>
        private void scrollCredits(bool up, float speed)
        {
            // scroll
            if (!up && credits[0].creditVects[0].Y > screenBounds.Height * .5f - standardHeight) // first credit
                return; // prevent user from scrolling back past the first credit

            // After this wrap the shift below still applies in the same call, and the timer reset
            // gives another 2000 ms pause before automatic scrolling.
            if (up && credits[lastCreditModule].creditVects[lastCreditModuleCredit].Y + standardHeight * 2 < screenBounds.Y) // end credit
                reset(screenBounds.Bottom); // resets timer

            // go through columns, top...
            for (int i = 0; i < credits.Length; i++)
                // go through rows
                for (int k = 0; k < credits[i].creditVects.Length; k++)
                    credits[i].creditVects[k].Y += up ? -speed : speed;
        }
    }

    /// <summary>
    /// Draws a word at a pulsing scale around the centre it has at its base size. Its draw methods
    /// never call Begin or End, so the caller must already have begun the batch.
    /// </summary>
    public class WordStretcher
    {
        private float scaleCounter = 0;
        private float selectedTextScale = 1;
        private bool increaseScale = true;

        /// <summary>
        /// Scratch values, overwritten on every draw call.
        /// </summary>
        private Vector2 wordSize;
        private Vector2 transientWordSelection;

        /// <summary>
        /// Each time 32 ms of counted time runs out, the scale steps by 0.02 and flips direction
        /// once it leaves 0.95 to 1.05. Trace: 1.00, 1.02, 1.04, then 1.06 flips it, and it falls
        /// to 0.94, which flips it again. The counter is set rather than added to, so overshoot is
        /// dropped.
        /// </summary>
        public void update(GameTime gameTime)
        {
            scaleCounter -= gameTime.ElapsedGameTime.Milliseconds;

            if (scaleCounter <= 0)
            {
                scaleCounter = 32f;
                selectedTextScale += increaseScale ? .02f : -.02f;

                if (selectedTextScale < .95f || selectedTextScale > 1.05f)
                    increaseScale = !increaseScale;
            }
        }

        public void draw(SpriteBatch spriteBatch, SpriteFont font, string stretchedWord, Vector2 position)
        {
            // Example: a 100 by 20 word at (0, 0) with scale 1.04 keeps its centre at (50, 10) and
            // is drawn from (-2, -0.4).
            wordSize = font.MeasureString(stretchedWord);
            transientWordSelection = new Vector2(position.X + wordSize.X / 2, position.Y + wordSize.Y / 2);
            wordSize *= selectedTextScale;
            transientWordSelection.X -= wordSize.X / 2;
            transientWordSelection.Y -= wordSize.Y / 2;

            spriteBatch.DrawString(font, stretchedWord, transientWordSelection, Color.White,
                0, Vector2.Zero, selectedTextScale, SpriteEffects.None, 0);
        }
        public void draw(SpriteBatch spriteBatch, SpriteFont font, string stretchedWord, Vector2 position, Color color)
        {
            wordSize = font.MeasureString(stretchedWord);
            transientWordSelection = new Vector2(position.X + wordSize.X / 2, position.Y + wordSize.Y / 2);
            wordSize *= selectedTextScale;
            transientWordSelection.X -= wordSize.X / 2;
            transientWordSelection.Y -= wordSize.Y / 2;

            spriteBatch.DrawString(font, stretchedWord, transientWordSelection, color,
                0, Vector2.Zero, selectedTextScale, SpriteEffects.None, 0);
        }
        /// <summary>
        /// The centre comes from the word at scale, and the pulse is applied as the same absolute
        /// offset, so scale 0.5 with a pulse of 1.04 draws at 0.54.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, SpriteFont font, string stretchedWord, Vector2 position, float scale)
        {
            wordSize = font.MeasureString(stretchedWord) * scale;
            transientWordSelection = new Vector2(position.X + wordSize.X / 2, position.Y + wordSize.Y / 2);

            float pulsedScale = scale - (1 - selectedTextScale);
            wordSize = font.MeasureString(stretchedWord) * pulsedScale;

            transientWordSelection.X -= wordSize.X / 2;
            transientWordSelection.Y -= wordSize.Y / 2;

            spriteBatch.DrawString(font, stretchedWord, transientWordSelection, Color.White,
                0, Vector2.Zero, pulsedScale, SpriteEffects.None, 0);
        }
        public void draw(SpriteBatch spriteBatch, SpriteFont font, string stretchedWord, Vector2 position, float scale, Color color)
        {
            wordSize = font.MeasureString(stretchedWord) * scale;
            transientWordSelection = new Vector2(position.X + wordSize.X / 2, position.Y + wordSize.Y / 2);

            float pulsedScale = scale - (1 - selectedTextScale);
            wordSize = font.MeasureString(stretchedWord) * pulsedScale;

            transientWordSelection.X -= wordSize.X / 2;
            transientWordSelection.Y -= wordSize.Y / 2;

            spriteBatch.DrawString(font, stretchedWord, transientWordSelection, color,
                0, Vector2.Zero, pulsedScale, SpriteEffects.None, 0);
        }
    }
}
