/*
 * Options menu with two rows, SFX volume and music volume, each a percentage from 0 to 100 that is
 * written to SoundEffect.MasterVolume or MediaPlayer.Volume whenever it changes. update reads
 * controller 0 and either moves the selection between the rows or steps the selected volume by 10.
 * It returns true when B is pressed so the caller can leave the screen. After each volume step
 * only the selected row's label and position are rebuilt. draw renders the selected row through
 * the WordStretcher and the other row in gray, inside its own SpriteBatch Begin/End pair.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace MyFirstLibrary
{
    public class StandardOptions
    {
        SpriteFont font;
        float fontScale;

        Rectangle screenBounds;

        WordStretcher wordStretcher;

        SoundEffectInstance navigation;

        string[] strings;
        Vector2[] vects;

        /// <summary>
        /// Index of the highlighted row. update keeps it between 0 and strings.Length - 1, and
        /// leaving the screen with B resets it to 0.
        /// </summary>
        int selection = 0;

        int musicVol;
        /// <summary>
        /// Amount added or removed by each right or left press. With a volume of 95, a right press
        /// gives 105, which updateMusicVolume or updateSFXVolume clamps back to 100.
        /// </summary>
        int standardVolumeChange = 10;

        int fxVol;

        public StandardOptions(SpriteFont Font, float FontScale, Rectangle ScreenBounds, SoundEffect Navigation,
           int MusicVol, int SFXVolume, WordStretcher stretcher)
        {
            //set the font, scale of the font, the screen's bounds, the navigation sound effect to these classes
            font = Font;
            fontScale = FontScale;
            screenBounds = ScreenBounds;
            navigation = Navigation.CreateInstance();

            //the variable values of music and fx volumes are set to MusicVol and SFXVolume
            musicVol = MusicVol;
            // Adding zero clamps the passed value into 0-100 and applies it. This runs before
            // standardSetUp so the labels are built from the clamped percentages.
            updateMusicVolume(0);

            fxVol = SFXVolume;
            updateSFXVolume(0);

            //determining the parameters of the title's strings to be written on the screen with Vector2s
            standardSetUp();

            //assign the word stretcher class 
            wordStretcher = stretcher;
        }

        void standardSetUp() //determine strings to draw to the screen and their properties
        {
            strings = new string[] { "SFX VOLUME: " + fxVol + "%", "MUSIC VOLUME: " + musicVol + "%" };

            vects = new Vector2[strings.Length];

            for (int i = 0; i < vects.Length; i++)
            {
                // Each entry first holds the scaled text size and is then turned into a top-left
                // position. X centres the text horizontally. Y centres row 0 on the screen centre
                // and puts each later row one line height lower: with a 40-pixel line and centre Y
                // 360, row 0 sits at 340 and row 1 at 380.
                vects[i] = font.MeasureString(strings[i]) * fontScale;

                vects[i].X = screenBounds.Center.X - vects[i].X / 2;
                vects[i].Y = screenBounds.Center.Y + vects[i].Y * i - vects[i].Y / 2;
            }
        }

        //returns true when the options screen should be left
        public bool update(GameTime gameTime, ControllingPlayers controllingPlayers)
        {
            //return to title screen
            if (controllingPlayers.buttonPressed(0, Buttons.B))
            {
                // The branches form an else-if chain, so only one input is handled per call, and B
                // is checked first so it takes priority over every other button. All branches read
                // controller index 0 only.
                navigation.Play();
                selection = 0;
                return true;
            }
            //select desired menu option
            else if (controllingPlayers.buttonPressed(0, Buttons.A))
            {
                navigation.Play();
                switch (selection)
                {
                    case 0:
                        break;
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                }
            }
            //selection moves down a respective amount of options
            else if (controllingPlayers.buttonPressed(0, Buttons.DPadDown) || controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown))
            {
                // The sound plays only when the selection actually moves, so pressing down on the
                // last row is silent.
                if (selection < strings.Length - 1)
                {
                    selection++;
                    navigation.Play();
                }
            }
            //selection moves up a respective amount of options
            else if (controllingPlayers.buttonPressed(0, Buttons.DPadUp) || controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickUp))
            {
                if (selection > 0)
                {
                    selection--;
                    navigation.Play();
                }
            }
            //selection uses slider
            else if (controllingPlayers.buttonPressed(0, Buttons.DPadRight) || controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickRight))
            {
                // Here the sound plays before the switch, so it is heard even when the volume is
                // already at its limit.
                navigation.Play();
                switch (selection)
                {
                    case 0:
                        updateSFXVolume(standardVolumeChange);
                        // This call must follow the volume change because it rebuilds the label
                        // from the new fxVol or musicVol value.
                        updateStringPosition();
                        break;
                    case 1:
                        updateMusicVolume(standardVolumeChange);
                        updateStringPosition();
                        break;
                }
            }
            //use slider
            else if (controllingPlayers.buttonPressed(0, Buttons.DPadLeft) || controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickLeft))
            {
                navigation.Play();
                switch (selection)
                {
                    case 0:
                        updateSFXVolume(-standardVolumeChange);
                        updateStringPosition();
                        break;
                    case 1:
                        updateMusicVolume(-standardVolumeChange);
                        updateStringPosition();
                        break;
                }
            }

            return false;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            // Begin and End are paired inside this method, so the caller must not have a pass
            // already open on the same SpriteBatch.
            spriteBatch.Begin();

            for (int i = 0; i < strings.Length; i++)
            {
                if (i == selection)
                {
                    wordStretcher.draw(spriteBatch, font, strings[i], vects[i], fontScale);
                }
                else
                {
                    spriteBatch.DrawString(font, strings[i], vects[i], Color.Gray, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                }
            }

            spriteBatch.End();
        }

        void updateStringPosition()
        {
            switch (selection)
            {
                case 0:
                    strings[0] = "SFX VOLUME: " + fxVol + "%";
                    break;
                case 1:
                    strings[1] = "MUSIC VOLUME: " + musicVol + "%";
                    break;
            }

            // Only the selected row is re-measured, because a change in digits changes its width.
            // The same formula as standardSetUp keeps the row centred and on its own line.
            vects[selection] = font.MeasureString(strings[selection]) * fontScale;

            vects[selection].X = screenBounds.Center.X - vects[selection].X / 2;
            vects[selection].Y = screenBounds.Center.Y + vects[selection].Y * selection - vects[selection].Y / 2;
        }

        void updateMusicVolume(int vol)
        {
            musicVol += vol;

            if (musicVol < 0)
                musicVol = 0;
            else if (musicVol > 100)
                musicVol = 100;

            // The float cast prevents integer division, so a volume of 50 becomes 0.5 rather than
            // 0.
            MediaPlayer.Volume = ((float)musicVol / 100);
        }

        void updateSFXVolume(int vol)
        {
            fxVol += vol;

            if (fxVol < 0)
                fxVol = 0;
            else if (fxVol > 100)
                fxVol = 100;

            SoundEffect.MasterVolume = ((float)fxVol / 100);
        }
    }
}
