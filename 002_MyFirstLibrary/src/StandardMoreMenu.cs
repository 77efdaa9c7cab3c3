/*
 * Runs a four-entry menu that hands control to a credits, options or game catalog screen. update
 * and draw both switch on state. In browse, the menu reads input itself. In the other states the
 * sub-screen's update runs until it returns true, which sends the menu back to browse with a
 * navigation sound. The menu's own update returns true only on B in browse.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace MyFirstLibrary
{
    public class StandardMoreMenu
    {
        public enum State { browse, credits, options, catalog }

        private SpriteFont font;
        private float fontScale = .5f;
        private Rectangle screenBounds;
        private SoundEffectInstance navigation;
        private WordStretcher wordStretcher;

        public Credits credits;
        public GameCatalog catalog;
        private StandardOptions options;

        private State state = State.browse;

        private int selection = 0;

        private string[] strings;
        private Vector2[] vects;

        private string tellFriendsMessage = "...";

        public State getState { get { return state; } }

        /// <summary>
        /// font and screenBounds are stored before the sub-screens and setUp use them. No credit
        /// lines are given here, so setUpCredits must be called on the public credits field before
        /// the credits entry is chosen, because Credits.update and draw index its arrays.
        /// </summary>
        public StandardMoreMenu(SpriteFont Font, float FontScale, Rectangle ScreenBounds,
            SoundEffect Navigation, Texture2D DinoraBoxArt, Texture2D UDWMBoxArt, 
            int MusicVol, int SFXVol, WordStretcher stretcher)
        {
            font = Font;
            fontScale = FontScale;
            screenBounds = ScreenBounds;
            // One instance is reused for every menu sound, while the sub-screens receive the
            // SoundEffect itself.
            navigation = Navigation.CreateInstance();
            wordStretcher = stretcher;

            credits = new Credits(font, fontScale, screenBounds);
            catalog = new GameCatalog(font, screenBounds, Navigation, DinoraBoxArt, UDWMBoxArt);
            options = new StandardOptions(font, fontScale, screenBounds, Navigation, MusicVol, SFXVol, wordStretcher);

            setUp();
        }

        private void setUp()
        {
            // The entry order matches the selection cases in update: 0 credits, 1 options, 2
            // catalog, 3 tell friends.
            strings = new string[] { "CREDITS", "OPTIONS", "OTHER GAMES", "TELL FRIENDS" };
            vects = new Vector2[strings.Length]; // positions

            for (int i = 0; i < vects.Length; i++)
            {
                // Centres each entry horizontally and stacks the entries downward from half an
                // entry above the screen centre. Example: with centre Y 360 and 20-pixel entries,
                // they sit at 350, 370, 390 and 410.
                vects[i] = font.MeasureString(strings[i]) * fontScale;
                vects[i].X = screenBounds.Center.X - vects[i].X / 2f;
                vects[i].Y = screenBounds.Center.Y + (vects[i].Y * i) - vects[i].Y / 2f;
            }
        }

        public bool update(GameTime gameTime, ControllingPlayers controllingPlayers)
        {
            switch(state)
            {
                case State.browse:
                    if(controllingPlayers.buttonPressed(0, Buttons.B))
                    {
                        navigation.Play();
                        return true;
                    }

                    // A is tested before the directional inputs, so a frame that has both only
                    // selects.
                    if (controllingPlayers.buttonPressed(0, Buttons.A))
                    {
                        navigation.Play();
                        switch (selection)
                        {
                            case 0:
                                state = State.credits;
                                break;
                            case 1:
                                state = State.options;
                                break;
                            case 2:
                                state = State.catalog;
                                break;
                            case 3:
                                // This entry opens no sub-screen, so the state stays browse.
                                tellFriends(controllingPlayers);
                                break;
                        }
                    }
                    else if (controllingPlayers.buttonPressed(0, Buttons.DPadDown) ||
                        controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown))
                    {
                        // Selection stops at the ends without wrapping, and the sound plays only
                        // when the selection moves.
                        if (selection < strings.Length - 1)
                        {
                            selection++;
                            navigation.Play();
                        }
                    }
                    else if (controllingPlayers.buttonPressed(0, Buttons.DPadUp) ||
                        controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickUp))
                    {
                        if (selection > 0)
                        {
                            selection--;
                            navigation.Play();
                        }
                    }
                    break;

                case State.credits:
                    if(credits.update(gameTime, controllingPlayers))
                    {
                        state = State.browse;
                        navigation.Play();
                    }
                    break;

                case State.catalog:
                    if(catalog.update(gameTime, controllingPlayers))
                    {
                        state = State.browse;
                        navigation.Play();
                    }
                    break;

                case State.options:
                    if(options.update(gameTime, controllingPlayers))
                    {
                        state = State.browse;
                        navigation.Play();
                    }
                    break;
            }

            return false;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            switch (state)
            {
                case State.browse:
                    spriteBatch.Begin();
                    for (int i = 0; i < strings.Length; i++)
                    {
                        // The selected entry pulses through the WordStretcher inside this
                        // Begin/End pair; the other entries are drawn grey.
                        if (i == selection)
                            wordStretcher.draw(spriteBatch, font, strings[i], vects[i], fontScale);
                        else
                            spriteBatch.DrawString(font, strings[i], vects[i], Color.Gray, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                    }
                                    spriteBatch.End();
                    break;

                case State.credits:
                    // Credits.draw opens and closes its own batch.
                    credits.draw(spriteBatch);
                    break;

                case State.catalog:
                    catalog.draw(spriteBatch);
                    break;

                case State.options:
                    options.draw(spriteBatch);
                    break;
            }
        }

        /// <summary>
        /// Sets the text prefilled into the compose message that tellFriends opens.
        /// </summary>
        public void setTellFriendsMessage(string message) { tellFriendsMessage = message; }

        /// <summary>
        /// Does nothing while the Guide is visible. Otherwise it opens a compose message to the
        /// controlling player's friends, or shows a message box when no gamer is signed in at that
        /// index or communication is blocked.
        /// </summary>
        private void tellFriends(ControllingPlayers controllingPlayers)
        {
            if (!Guide.IsVisible)
            {
                // Any exception raised in this block outside the inner try, including one from the
                // message boxes, is caught and ignored, so the menu stays in browse.
                try
                {
                    var me = Gamer.SignedInGamers[controllingPlayers.returnControllingPlayer[0]];
                    if (me != null)
                    {
                        if (me.Privileges.AllowCommunication != GamerPrivilegeSetting.Blocked)
                        {
                            // A failure to fetch friends or to open the compose screen shows an
                            // error box instead.
                            try
                            {
                                var friends = me.GetFriends();
                                Guide.ShowComposeMessage(controllingPlayers.returnControllingPlayer[0], tellFriendsMessage, friends);
                            }
                            catch (Exception e) { Guide.BeginShowMessageBox("Error", "Unable to send message.", new string[] { "OK" }, 0, MessageBoxIcon.Error, null, null); }
                        }
                        else
                            Guide.BeginShowMessageBox("Blocked", "Message privileges are blocked for the selected profile.", new string[] { "OK" },
                                0, MessageBoxIcon.Error, null, null);
                    }
                    else
                        Guide.BeginShowMessageBox("Profile Required", "You must be signed in with a profile to tell your friends.",
                            new string[] { "OK" }, 0, MessageBoxIcon.Error, null, null);
                }
                catch (Exception e) { }
            }
        }

    }
}
