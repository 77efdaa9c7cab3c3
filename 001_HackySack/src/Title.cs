/*
 * Runs the game's front-end menus as a state machine. Each frame, update reads the controller for
 * the current State and draw paints the matching screen. The title, more-menu and high-score
 * objects handle their own input and drawing; this class switches between them, often through the
 * transition state, where transitionCode picks which animation to step and what comes after it. A
 * shared border texture slides 30 pixels per frame between screens, and static Game1 members
 * supply the sync manager, storage, button prompts and sounds. The setup path sorts out storage
 * and sign-in before the border first rises, and the play and mode selections together decide the
 * game type passed to Game1.startGame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using MyFirstLibrary;

namespace Hacky_Sack
{
    public class Title
    {
        /// <summary>
        /// Each of the eight values has its own case in both update and draw, so the value in state
        /// decides which input branch runs and which screen is painted.
        /// </summary>
        enum State { title, transition, setup, displayHighScores, play, selectMode, more, exit }
        /// <summary>
        /// Starts on title, so the first frames show the splash stage of StandardTitle.
        /// </summary>
        State state = State.title;

        StandardTitle title;
        /// <summary>
        /// more and highScoresUI are public fields, so code holding a Title can reach them
        /// directly.
        /// </summary>
        public StandardMoreMenu more;
        public HighScoresDisplay highScoresUI;

        /// <summary>
        /// Shown centred while the title is on its splash stage and the sync manager is stopping or
        /// enabled; pleaseWaitVect holds the top-left corner, worked out once in the constructor.
        /// </summary>
        string pleaseWait = "LOADING...";
        Vector2 pleaseWaitVect;
        float pleaseWaitScale = 0.75f;

        int setUpSelection = 0; // 0 = check for storage, 1 = select storage device, 2 = sign in gamer.

        /// <summary>
        /// Order matters: when the game starts, index 0 becomes the keep-up game type and any other
        /// index becomes freestyle.
        /// </summary>
        string[] playStrings = { "KEEPY-UPPY", "FREESTYLE" };
        Vector2[] playVects;
        int playSelection = 0;

        /// <summary>
        /// Index 0 passes false and index 1 passes true as the last argument to Game1.startGame; in
        /// trial mode, confirming index 0 calls Game1.setUpPush instead of starting.
        /// </summary>
        string[] modeStrings = { "ENDURANCE", "TIME TRIAL" };
        Vector2[] modeVects;
        int modeSelection = 0;
        /// <summary>
        /// Counts Y presses on the mode page; it is reset to zero each time that page is entered
        /// from play.
        /// </summary>
        int easterEggYCount = 0;

        /// <summary>
        /// One instance made from the navigation effect, played for each move, confirm and back on
        /// the play and mode pages.
        /// </summary>
        SoundEffectInstance navigation;

        SpriteFont font;
        float fontScale;

        /// <summary>
        /// Advanced once at the top of every update; the same instance is handed to the title and
        /// the more menu, so they all draw with its current state.
        /// </summary>
        WordStretcher wordStretcher;
        Texture2D titleBorder;
        float titleBorderScale = 0.4f;
        /// <summary>
        /// Y is the animated value: resetTitleBorder parks it at the viewport bottom, and
        /// enterTitleBorder and exitTitleBorder move it 30 pixels per call.
        /// </summary>
        Rectangle titleBorderRect;

        Texture2D titleBackground;
        Vector2 titleBackgroundVect = Vector2.Zero;
        
        /// <summary>
        /// Picks the step in updateTransition: 0 raises the border, 1 lowers it and then chains to
        /// 2, 2 brings in the scoreboards, 3 removes them and then chains to 0, 4 lowers the border
        /// and returns to title, and 5 lowers it and then starts the game.
        /// </summary>
        int transitionCode = 0;

        // Constructor ------------------------------------------------------------
        public Title(SpriteFont Font, float FontScale, Rectangle ScreenBounds, SoundEffect Navigation,
            Texture2D DinoraBoxArt, Texture2D UDWMBoxArt, int MusicVol, int SFXVol, Texture2D HighScoreTable, 
            Texture2D HackySackIcon, Texture2D TitleBorder, Texture2D TitleBackground )
        {
            // Set spriteFont
            font = Font;
            // The font and scale must be stored before setUpPlay, setUpMode and the loading-text
            // sizing read them.
            fontScale = FontScale;
            // Set up word stretcher
            wordStretcher = new WordStretcher();
            // Set up title screen
            title = new StandardTitle(Font, FontScale, ScreenBounds, Navigation, wordStretcher);
            // Set up 'more' menu
            more = new StandardMoreMenu(Font, FontScale, ScreenBounds, Navigation, DinoraBoxArt, UDWMBoxArt, MusicVol, SFXVol, wordStretcher);
            // The text is only passed to the more menu for its tell-friends option; nothing here
            // reads it again.
            more.setTellFriendsMessage("Hey, I'm playing an awesome indie game called Freestyle Football Trials. Download it from the Indie Game Marketplace and see if you can beat my scores.");
            // Set up sounds
            navigation = Navigation.CreateInstance();
            // Set up play page
            setUpPlay(ScreenBounds);
            // Set up mode page
            setUpMode(ScreenBounds);
            // Set up high score page
            highScoresUI = new HighScoresDisplay(Font, 10, HighScoreTable, HackySackIcon);
            // Set up title border art.
            titleBorder = TitleBorder;
            // resetTitleBorder reads the texture's size, so the texture must be assigned first;
            // the call parks the border at the viewport bottom, ready for transition 0.
            resetTitleBorder();
            // Set v title background
            titleBackground = TitleBackground;

            // Set up the props required to display 'PLEASE WAIT...'
            pleaseWaitVect = font.MeasureString(pleaseWait) * pleaseWaitScale;
            // MeasureString gives the unscaled size, so the size is scaled first and half of it is
            // taken from the centre: a 200×40 measure becomes 150×30, and on a 1280×720 screen the
            // text starts at (565, 345).
            pleaseWaitVect.X = ScreenBounds.Center.X - pleaseWaitVect.X / 2;
            pleaseWaitVect.Y = ScreenBounds.Center.Y - pleaseWaitVect.Y / 2;
        }

        // Title methods ----------------------------------------------------------
        public void returnToSplashScreen()
        {
            // Called with no callback and false, as when the high scores option is chosen; exit
            // instead passes a callback and true.
            Game1.onlineDataSyncManager.stop(null, false);
            title.returnToSplashScreen();
            state = State.title;
            // The border goes back below the viewport so the next transition 0 slides it up from
            // the bottom, and the Y prompt gets back the label the scoreboards page changed to
            // FRIENDS FILTER.
            resetTitleBorder();
            highScoresUI.resetScoreBoardPosition();
            Game1.buttonKey.setButtonKey(Buttons.Y, "GLOBAL SCOREBOARDS", 0.25f,
                new Vector2(Game1.graphics.GraphicsDevice.Viewport.Width * 0.15f, Game1.graphics.GraphicsDevice.Viewport.Height * 0.85f), false);
        }
        /// <summary>
        /// Unlike returnToSplashScreen, this does not reset the border, so transition 0 raises it
        /// from wherever it is; if it is already at its resting height, the first step clamps it
        /// and the title state returns at once.
        /// </summary>
        public void returnToMainMenu()
        {
            title.returnToMainMenu();

            startTransition(0); // Takes back from level select screen.
            Game1.buttonKey.setButtonKey(Buttons.Y, "GLOBAL SCOREBOARDS", 0.25f,
                new Vector2(Game1.graphics.GraphicsDevice.Viewport.Width * 0.15f, Game1.graphics.GraphicsDevice.Viewport.Height * 0.85f), false);
        }
        /// <summary>
        /// The word stretcher advances every frame in every state, then only the current state's
        /// work runs; a state change made here takes effect through the next frame's switch.
        /// </summary>
        public void update(GameTime gameTime, ControllingPlayers controllingPlayers, Game1 game)
        {
            // Update title wrod stretcher.
            wordStretcher.update(gameTime);
            // Interpret controller
            switch (state)
            {
                case State.title:
                    // The scoreboards open only once the title has moved past its splash stage
                    // (state not splashScreen), so Y does nothing on the splash screen.
                    if (controllingPlayers.buttonPressed(0, Buttons.Y) && title.getState != StandardTitle.State.splashScreen)
                    {
                        // Switch on score boards.
                        highScoresUI.setUpPage(0, 0);
                        Game1.buttonKey.setButtonKey(Buttons.B, "BACK", 0.25f, 
                            new Vector2(Game1.graphics.GraphicsDevice.Viewport.Width * 0.85f, Game1.graphics.GraphicsDevice.Viewport.Height * 0.85f), true);
                        Game1.buttonKey.setButtonKey(Buttons.Y, "FRIENDS FILTER", 0.25f,
                            new Vector2(Game1.graphics.GraphicsDevice.Viewport.Width * 0.15f, Game1.graphics.GraphicsDevice.Viewport.Height * 0.85f), false);
                        startTransition(1);
                        Game1.beep.Play();
                    }

                    // If the title screen has faded up, and the onlinedatasyncmanager is ready for action or enabled do nothing. Otherwise we need to wait for it to be ready or flipped on.
                    int buttonPressed = 0;
                    // On the splash stage the title is frozen while the sync manager is stopping
                    // or enabled, so buttonPressed stays 0; draw shows LOADING under the same
                    // condition. Past the splash stage, title.update runs every frame.
                    if (title.getState == StandardTitle.State.splashScreen)
                    {
                        if (Game1.onlineDataSyncManager.isStopping() || Game1.onlineDataSyncManager.Enabled) {; }
                        else
                        {
                            buttonPressed = title.update(gameTime, controllingPlayers);
                        }
                    }
                    else
                    {
                        buttonPressed = title.update(gameTime, controllingPlayers);
                    }
                    // title.update returns 0 when nothing was chosen and 1 to 5 for the options
                    // below; choosing play resets playSelection, so the play page opens on its
                    // first entry when entered from here.
                    switch (buttonPressed)
                    {
                        case 0:
                            break;
                        case 1: // Play
                            playSelection = 0;
                            state = State.play;
                            break;
                        case 2: // More
                            state = State.more;
                            break;
                        case 3: // Exit
                            state = State.exit;
                            break;
                        // enterSetUp restarts its step counter at 0, so storage is checked again
                        // every time setup is chosen.
                        case 4: // setup
                            enterSetUp();
                            break;
                        case 5: // highScores
                            // The sync manager is stopped before transition 4 lowers the border
                            // and hands back to the title state.
                            Game1.onlineDataSyncManager.stop(null, false);
                            startTransition(4);
                            break;
                    }
                    break;

                case State.transition:
                    updateTransition(gameTime);
                    break;

                case State.setup:
                    updateSetup(controllingPlayers);
                    break;

                // When highScoresUI.update returns true, transition 3 starts; it removes the
                // boards and then raises the border again through transition 0.
                case State.displayHighScores:
                    // Auto return to title in time.
                    if (highScoresUI.update(gameTime))
                    {
                        startTransition(3);
                    }
                    break;

                case State.play:
                    updatePlay(controllingPlayers);
                    break;
                
                case State.selectMode:
                    updateMode(gameTime, controllingPlayers);
                    break;

                // The more menu runs its own pages; when its update returns true the title comes
                // straight back, with no border transition.
                case State.more:
                    if (more.update(gameTime, controllingPlayers))
                    {
                        state = State.title;
                    }
                    break;

                case State.exit:
                    // Close the boards.
                    if (Game1.onlineDataSyncManager.isStopping() || Game1.onlineDataSyncManager.Enabled)
                    {
                        Game1.onlineDataSyncManager.stop(delegate { game.Exit(); }, true);
                    }
                    else
                    {
                        game.Exit();
                    }
                    break;
            }
        }
        /// <summary>
        /// Each helper calls its own SpriteBatch Begin and End, so the background, border and page
        /// are separate batches drawn in call order, with the background first.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            switch (state)
            {
                case State.title:
                    drawTitleBackground();
                    // If the title screen if not up, the border should not be drawn yet.
                    if (title.getState != StandardTitle.State.splashScreen)
                    {
                        drawTitleBorder();
                        title.draw(spriteBatch);
                        Game1.buttonKey.drawY(spriteBatch);
                    }
                    else
                    {
                        // If the score syncing is idle, title can be drawn.
                        // Otherwise, we need to wait for the score syncing to finish. 
                        if (Game1.onlineDataSyncManager.isStopping() || Game1.onlineDataSyncManager.Enabled)
                        {
                            spriteBatch.Begin();
                            spriteBatch.DrawString(font, pleaseWait, pleaseWaitVect, Color.White, 0, Vector2.Zero, pleaseWaitScale, SpriteEffects.None, 0);
                            spriteBatch.End();
                        }
                        else
                        {
                            title.draw(spriteBatch);
                        }
                    }
                    break;

                case State.setup:
                    drawTitleBackground();
                    break;

                // Both the border and highScoresUI.drawTransition are drawn for every transition
                // code, whichever of them is the one moving.
                case State.transition:
                    drawTitleBackground();
                    drawTransition();
                    break;

                case State.displayHighScores:
                    drawTitleBackground();
                    highScoresUI.draw(spriteBatch);
                    // Both prompts use the labels set by the Y handler on the title: BACK for B
                    // and FRIENDS FILTER for Y.
                    Game1.buttonKey.drawB(spriteBatch);
                    Game1.buttonKey.drawY(spriteBatch);
                    break;

                case State.play:
                    drawTitleBackground();
                    drawTitleBorder();
                    drawPlay(spriteBatch);
                    break;
                case State.selectMode:
                    drawTitleBackground();
                    drawTitleBorder();
                    drawMode(spriteBatch);
                    break;

                case State.more:
                    // The background and border are drawn only behind the more menu's browse page; its
                    // other pages draw over nothing from this class.
                    if (more.getState == StandardMoreMenu.State.browse)
                    {
                        drawTitleBackground();
                        drawTitleBorder();
                    }
                    more.draw(spriteBatch);
                    break;

                // Nothing is drawn while the exit is pending.
                case State.exit:
                    break;

            }
        }

        // Play methods -----------------------------------------------------------
        void setUpPlay(Rectangle screenBounds)
        {
            // Each option string's position is computed once from the screen bounds; drawPlay
            // indexes playVects alongside playStrings.
            playVects = StandardMenuScreen.setUpOptionStringVects(font, fontScale, screenBounds, playStrings);
        }
        void updatePlay(ControllingPlayers controllingPlayers)
        {
            // On a frame where standardMenuNavigation reports a move, only the sound plays; A and
            // B are checked only on frames without a move.
            if (StandardMenuScreen.standardMenuNavigation(controllingPlayers, playStrings.Length, ref playSelection))
            {
                navigation.Play();
            }
            else if (controllingPlayers.buttonPressed(0, Buttons.A))
            {
                easterEggYCount = 0;
                state = State.selectMode;
                navigation.Play();

                // If we are in trial mode, default to trial mode
                modeSelection = Guide.IsTrialMode ? 1 : 0;
            }
            else if (controllingPlayers.buttonPressed(0, Buttons.B))
            {
                // B goes straight back to the title state, with no border transition.
                state = State.title;
                navigation.Play();
            }
        }
        /// <summary>
        /// Only the selected entry goes through the word stretcher; the others are drawn grey at
        /// the same scale.
        /// </summary>
        void drawPlay(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            for (int c = 0; c < playStrings.Length;c++)
            {
                if (c == playSelection)
                {
                    wordStretcher.draw(spriteBatch, font, playStrings[c], playVects[c], fontScale);
                }
                else
                {
                    spriteBatch.DrawString(font, playStrings[c], playVects[c], Color.Gray, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                }
            }
            spriteBatch.End();
        }

        // Mode methods -----------------------------------------------------------
        void setUpMode(Rectangle screenBounds)
        {
            modeVects = StandardMenuScreen.setUpOptionStringVects(font, fontScale, screenBounds, playStrings);
        }
        void updateMode(GameTime gameTime, ControllingPlayers controllingPlayers)
        {
            if (StandardMenuScreen.standardMenuNavigation(controllingPlayers, playStrings.Length, ref modeSelection))
            {
                navigation.Play();
            }
            else if (controllingPlayers.buttonPressed(0, Buttons.A))
            {
                // In trial mode, mode 0 calls Game1.setUpPush instead of starting; otherwise both
                // modes start transition 5, which lowers the border and then calls
                // Game1.startGame. The navigation sound plays in every case.
                switch (modeSelection)
                {
                    case 0:
                        // Handle trial mode.
                        if (Guide.IsTrialMode)
                        {
                            Game1.setUpPush();
                        }
                        else
                        {
                            startTransition(5);
                        }
                        break;
                    case 1:
                        startTransition(5);
                        break;
                }
                navigation.Play();
            }
            else if (controllingPlayers.buttonPressed(0, Buttons.B))
            {
                // Backing out clears the easter egg flag, so it has to be earned again on the next
                // visit to this page.
                Game1.easterEgg = false;
                modeSelection = 0;
                state = State.play;
                navigation.Play();
            }
            // For cheaty rapid pressers
            else if (controllingPlayers.buttonPressed(0, Buttons.Y))
            {
                // The count is not reset past the threshold, so every Y press from the fifth on
                // repeats the effect. For example, presses 1 to 4 only count up, and press 5 makes
                // 5, which is over 4, so the flag is set and the crowd cheers, or setUpPush runs
                // in trial mode.
                easterEggYCount++;
                if (easterEggYCount > 4)
                {
                    if (!Guide.IsTrialMode)
                    {
                        Game1.easterEgg = true;
                        Game1.crowdCheer.Play();
                    }
                    else
                    {
                        Game1.setUpPush();
                    }
                }
            }
        }
        void drawMode(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            // Same pattern as drawPlay, using the modeVects positions.
            for (int c = 0; c < modeStrings.Length; c++)
            {
                if (c == modeSelection)
                {
                    wordStretcher.draw(spriteBatch, font, modeStrings[c], modeVects[c], fontScale);
                }
                else
                {
                    spriteBatch.DrawString(font, modeStrings[c], modeVects[c], Color.Gray, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                }
            }
            spriteBatch.End();
        }

        // Set up methods ---------------------------------------------------------
        void enterSetUp()
        {
            setUpSelection = 0;
            state = State.setup;
        }
        /// <summary>
        /// Runs one step per frame. Step 0 chooses step 1 or 2, step 1 waits for storage selection
        /// to finish, and step 2 starts online sync when allowed and then raises the border through
        /// transition 0. Only the background is drawn meanwhile.
        /// </summary>
        void updateSetup(ControllingPlayers controllingPlayers)
        {
            SignedInGamer gamer;
            switch (setUpSelection)
            {
                case 0: // Check for storage.
                    // A connected device skips device selection; both branches restore the Y
                    // prompt text.
                    if (Game1.storage.device != null && Game1.storage.device.IsConnected)
                    {
                        // Skip storage setup.
                        setUpSelection = 2;
                    }
                    else
                    {
                        setUpSelection++;
                    }
                    Game1.buttonKey.setButtonKey(Buttons.Y, "GLOBAL SCOREBOARDS", 0.25f,
                        new Vector2(Game1.graphics.GraphicsDevice.Viewport.Width * 0.15f, Game1.graphics.GraphicsDevice.Viewport.Height * 0.85f), false);
                    break;
                case 1: // Select storage device.
                    // This repeats every frame, with setUpSelection held at 1, until
                    // getStorageForAll returns true.
                    if (Game1.storage.getStorageForAll())
                    {
                        if (Game1.storage.device != null && Game1.storage.device.IsConnected)
                        {
                            // Track whether there have been reinitializations.
                            if (Game1.globalScoreBoards == null)
                            {
                                // Boards are loaded from the device only when no container exists
                                // yet, so re-entering setup keeps the boards already in memory.
                                Game1.storage.DoLoadGame();
                            }
                            setUpSelection++;
                        }
                        else
                        {
                            // Track whether there have been reinitializations.
                            if (Game1.globalScoreBoards == null)
                            {
                                // With no usable device, empty boards are made in memory so the
                                // rest of the game always has a container.
                                Game1.globalScoreBoards = new HSTopScoreListContainer(Game1.numberScoreBoards, Game1.scoresPerBoard);
                            }
                            setUpSelection++;
                        }
                    }
                    break;
                case 2: // Sign in gamer.
                    // The gamer is found through the first controlling player's index; trial mode,
                    // or a gamer who is missing, not on Live or without online privileges, simply
                    // skips starting sync.
                    gamer = Gamer.SignedInGamers[controllingPlayers.returnControllingPlayer[0]];
                    if (!Guide.IsTrialMode && gamer != null && gamer.IsSignedInToLive && gamer.Privileges.AllowOnlineSessions)
                    {
                        Game1.onlineDataSyncManager.start(gamer, Game1.globalScoreBoards);
                    }
                    // The border rises whether or not sync was started.
                    startTransition(0);
                    break;
            }
        }

        // Title border methods ---------------------------------------------------
        void resetTitleBorder()
        {
            // Width / 2 is integer division before scaling: a width of 801 gives 400, times 0.4 is
            // 160, so with centre X 640 the rectangle starts at 480 and is (int)(320.4) = 320
            // wide.
            titleBorderRect.X = (int)(Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - (titleBorder.Width / 2) * titleBorderScale);
            titleBorderRect.Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Bottom;
            titleBorderRect.Width = (int)(titleBorder.Width * titleBorderScale);
            titleBorderRect.Height = (int)(titleBorder.Height * titleBorderScale);
        }
        /// <summary>
        /// Moves the border up 30 per call and clamps it at the resting height, returning true on
        /// arrival. For example, with centre Y 360, texture height 900 and scale 0.4, the target is
        /// 360 − 200 × 0.4 = 280; starting from a bottom of 720 it takes 15 calls (720 − 450 = 270,
        /// clamped to 280).
        /// </summary>
        bool enterTitleBorder()
        {
            titleBorderRect.Y -= 30;
            if (titleBorderRect.Y <= Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.Y - (titleBorder.Height / 4.5f) * titleBorderScale)
            {
                titleBorderRect.Y = (int)(Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.Y - (titleBorder.Height / 4.5f) * titleBorderScale);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Moves the border down 30 per call and clamps it at the viewport bottom; from 280 with a
        /// bottom of 720 it takes 15 calls (280 + 450 = 730, clamped to 720).
        /// </summary>
        bool exitTitleBorder()
        {
            titleBorderRect.Y += 30;
            if (titleBorderRect.Y >= Game1.graphics.GraphicsDevice.Viewport.Bounds.Bottom)
            {
                titleBorderRect.Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Bottom;
                return true;
            }
            return false;
        }
        void drawTitleBorder()
        {
            // X and Width are recomputed at scale 0.5 on every draw, so only Y and Height keep the
            // values set by resetTitleBorder and the slide methods.
            titleBorderRect.X = (int)(Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - (titleBorder.Width / 2) * 0.5f);
            titleBorderRect.Width = (int)(titleBorder.Width * 0.5f);
            Game1.spriteBatch.Begin();
            Game1.spriteBatch.Draw(titleBorder, titleBorderRect, Color.White);
            Game1.spriteBatch.End();
        }

        // Transition methods -----------------------------------------------------
        void startTransition(int code)
        {
            // Codes 0 and 2 play swishEnter and every other code plays swishExit; setting state
            // here means updateTransition takes over from the next update.
            if (code == 0 || code == 2)
            {
                Game1.swishEnter.Play();
            }
            else
            {
                Game1.swishExit.Play();
            }
            transitionCode = code;
            state = State.transition;
        }
        void updateTransition(GameTime gameTime)
        {
            // Each case steps one animation per frame until it reports arrival; codes 1 and 3 then
            // chain into another transition, so Y on the title runs 1 and then 2, and leaving the
            // boards runs 3 and then 0.
            switch (transitionCode)
            {
                case 0: // Mail menu -> tournament menu (Also splash screen ->  mail menu). 
                    if (enterTitleBorder()) { state = State.title; }
                    break;
                case 1: // Tournament menu -> mail menu
                    if (exitTitleBorder()) { startTransition(2); }
                    break;
                case 2: // Mail menu -> high score tables.
                    if (highScoresUI.enterScoreBoards())
                    {
                        state = State.displayHighScores;
                    }
                    break;
                case 3: // High score tables -> mail menu.
                    if (highScoresUI.exitScoreBoards())
                    {
                        startTransition(0);
                    }
                    break;
                case 4:
                    // Used after the high scores option: the border leaves, and the title state
                    // resumes with the title object.
                    if (exitTitleBorder()) { state = State.title; }
                    break;
                case 5:
                    if (exitTitleBorder())
                    {
                        // Once the border has left, modeSelection picks the last argument and
                        // playSelection the game type; for example, play 1 with mode 0 gives
                        // freeStyle and false, and play 0 with mode 1 gives keepUp and true.
                        switch (modeSelection)
                        {
                            case 0: // Endurance
                                if (playSelection == 0)
                                {
                                    Game1.startGame(gameTime, Game1.GameType.keepUp, false);
                                }
                                else
                                {
                                    Game1.startGame(gameTime, Game1.GameType.freeStyle, false);
                                }
                                break;
                            case 1: // Time trial
                                if (playSelection == 0)
                                {
                                    Game1.startGame(gameTime, Game1.GameType.keepUp, true);
                                }
                                else
                                {
                                    Game1.startGame(gameTime, Game1.GameType.freeStyle, true);
                                }
                                break;
                        }               
                    }
                    break;
            }
        }
        void drawTransition()
        {
            drawTitleBorder();
            highScoresUI.drawTransition(Game1.spriteBatch);
        }

        // Background methods -----------------------------------------------------
        void drawTitleBackground()
        {
            Game1.spriteBatch.Begin();
            // Drawn at the origin at the texture's own size, with no scaling to the viewport;
            // titleBackgroundVect is never changed from zero.
            Game1.spriteBatch.Draw(titleBackground, titleBackgroundVect, Color.White);
            Game1.spriteBatch.End();
        }
    }
}
