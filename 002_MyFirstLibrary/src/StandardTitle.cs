/*
 * Title screen with two states: a splash screen that waits until
 * controllingPlayers.initialiseControllingPlayer reports success, then a main menu of three
 * stacked options. update advances the state and turns controller 0's input into an integer code
 * for the caller. draw shows either the PRESS START prompt or the menu, with the selected entry
 * drawn through the WordStretcher and the rest in gray. returnToSplashScreen and returnToMainMenu
 * let outside code set the state, and both put the selection back on the first option.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace MyFirstLibrary
{
    public class StandardTitle
    {
        public enum State { splashScreen, main }

        State state = State.splashScreen;

        /// <summary>
        /// Gives read-only access. The state changes only through update and the two return
        /// methods.
        /// </summary>
        public State getState
        {
            get
            {
                return state;
            }
        }

        string pressStart = "PRESS START";
        SpriteFont font;

        Vector2 pressStartVect;

        Rectangle screenBounds;

        WordStretcher wordStretcher;

        SoundEffectInstance navigation;

        float fontScale;

        string[] strings;
        Vector2[] vects;

        /// <summary>
        /// Stays within 0-2 because update bounds it by strings.Length and every reset sets it to
        /// 0, so the A-button switch in update always returns a code.
        /// </summary>
        int selection = 0;

        public StandardTitle(SpriteFont Font, float FontScale, Rectangle ScreenBounds, SoundEffect Navigation, 
            WordStretcher Stretcher)
        {
            //set the font, scale of the font, the screen's bounds, the navigation sound effect to these classes
            font = Font;
            fontScale = FontScale;
            screenBounds = ScreenBounds;
            navigation = Navigation.CreateInstance();

            //determining the parameters of the title's strings to be written on the screen with Vector2s
            setUp();

            //assign the word stretcher class 
            wordStretcher = Stretcher;
        }

        void setUp() //determine strings to draw to the screen and their properties
        {
            strings = new string[] { "PLAY", "MORE", "EXIT" };

            vects = new Vector2[strings.Length];

            for (int i = 0; i < vects.Length; i++)
            {
                vects[i] = font.MeasureString(strings[i]) * fontScale;

                vects[i].X = screenBounds.Center.X - vects[i].X / 2;
                vects[i].Y = screenBounds.Center.Y + vects[i].Y * i - vects[i].Y / 2;
            }

            // Unlike the menu entries, the prompt is measured without fontScale, matching its draw
            // call, which passes no scale. It is centred horizontally and placed a quarter of the
            // screen height below the centre.
            pressStartVect = font.MeasureString(pressStart);
            pressStartVect.X = screenBounds.Center.X - pressStartVect.X / 2;
            pressStartVect.Y = screenBounds.Center.Y + screenBounds.Height * 0.25f - pressStartVect.Y / 2;
        }

        //method returns an integer, which determines the game's state outside of this assembly
        /*
         * 0: Nothing
         * 1: Play
         * 2: Options
         * 3: Exit
         * 4: Begin From Splash Screen
         * 5: Return to Splash Screen
         */
        public int update(GameTime gameTime, ControllingPlayers controllingPlayers)
        {
            switch (state)
            {
                case State.splashScreen:
                    // The splash state ignores all menu buttons. Only a successful
                    // initialiseControllingPlayer moves to the main menu, and 4 is returned on
                    // that single update.
                    if (controllingPlayers.initialiseControllingPlayer())
                    {
                        state = State.main;
                        navigation.Play();
                        return 4;
                    }
                    break;
                case State.main:
                    if (controllingPlayers.buttonPressed(0, Buttons.B)) //return to title screen
                    {
                        // State and selection are reset before 5 is returned, so the next update
                        // runs in the splash state.
                        returnToSplashScreen();
                        navigation.Play();
                        return 5;
                    }

                    //select desired menu option
                    else if (controllingPlayers.buttonPressed(0, Buttons.A))
                    {
                        navigation.Play();
                            switch (selection)
                            {
                                case 0:
                                    return 1;
                                case 1:
                                    return 2;
                                case 2:
                                    return 3;
                            }
                    }
                    //selection moves down a respective amount of options
                    else if (controllingPlayers.buttonPressed(0, Buttons.DPadDown) || controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown))
                    {
                        // The selection moves only within 0 to strings.Length - 1, and the sound
                        // plays only when it actually changes.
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
                    break;
            }
            // Reached when nothing changed, including presses of up or down at either end of the
            // list.
            return 0;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            switch (state)
            {
                case State.splashScreen:

                    wordStretcher.draw(spriteBatch, font, pressStart, pressStartVect);

                    break;

                case State.main:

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

                    break;
            }
            spriteBatch.End();
        }

        public void returnToSplashScreen()
        {
            state = State.splashScreen;
            selection = 0;
        }

        /// <summary>
        /// Enters the main state directly, without waiting for initialiseControllingPlayer, with
        /// the first option selected.
        /// </summary>
        public void returnToMainMenu()
        {
            state = State.main;
            selection = 0;
        }
    }
}
