/*
 * Hosts the game loop and the static shared objects that other classes reach through Game1, such
 * as the sprite batch, the random generator, the camera, the background, the players and the floor
 * heights. LoadContent builds them all. Update then runs a state machine from logo, to a timed
 * loading screen, to the title, and into play. Before any state runs, Update gives priority to the
 * system Guide: after the Guide closes it returns to the title if the signed-in profile changed,
 * and while a purchase prompt from setUpPush is open it polls that prompt instead. Draw renders
 * only the current state's screen.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using MyFirstLibrary;

namespace Hacky_Sack
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        //STORAGE
        public static Storage storage = new Storage();
        /// <summary>
        /// When false, startGame stops the music after choosing a track.
        /// </summary>
        public static bool musicAlwaysOn = true;

        public enum GameType
        { 
            keepUp,
            freeStyle
        }

        public enum State
        {
            logo,
            advert,
            title,
            playingGame
        }

        /// <summary>
        /// Update itself only moves the state from logo to advert to title; the other changes go
        /// through the static methods here and through other classes.
        /// </summary>
        public static State state = State.logo;
        public static GameType gameType = GameType.freeStyle;
        public static bool timeTrial = false;
        /// <summary>
        /// When set, startGame picks the winter background, the second ball and the second track;
        /// Update and returnToTitleMainMenu clear it and go back to loop1.
        /// </summary>
        public static bool easterEgg = false;

        //scoreboard info
        public const int numberScoreBoards = 4;
        public const int scoresPerBoard = 1000;

        /// <summary>
        /// Set while the Guide is open so that Update runs one profile check on the first frame
        /// after it closes.
        /// </summary>
        static bool guideCheck = false;
        /// <summary>
        /// True from the moment the purchase box opens until the player declines or the marketplace
        /// step runs; while it is true, normal state updates are skipped.
        /// </summary>
        static bool waitingResult = false;
        /// <summary>
        /// Set when BUY NOW is chosen, switching Update from polling the message box to waiting for
        /// the Guide to close.
        /// </summary>
        static bool showMarketPlace = false;

        //first game flag
        public static bool firstGame = true;


        public static GraphicsDeviceManager graphics;
        public static SpriteBatch spriteBatch;
        public static OnlineDataSyncManager onlineDataSyncManager;
        public static HSTopScoreListContainer globalScoreBoards;
        public static ControllingPlayers controllingPlayers;
        public static Camera camera;


        public static SpriteFont font1;
        public static ButtonKey buttonKey;
        public static SoundEffectInstance beep;
        public static SoundEffectInstance swishEnter;
        public static SoundEffectInstance swishExit;
        public static SoundEffectInstance ballHit;
        public static SoundEffectInstance ambient1;
        public static SoundEffectInstance crowdCheer;

        public static Song loop1;
        public static Song loop2;


        MyFirstLibrary.LogoScreen logoScreen;
        public static Title title;
        public static Background background;
        public static Gameplay gamePlay;

        public static Player player1;
        public static Player player2;
        public static HackySack hackySack;

        public static Texture2D shadow;
        /// <summary>
        /// White with alpha 25, giving a faint shadow tint.
        /// </summary>
        public static Color shadowColor = new Color(255, 255, 255, 25);
        public static Random random = new Random();
        /// <summary>
        /// Written by Background.setUp at each game start.
        /// </summary>
        public static int floor = 0;
        public static int crowdFloor = 0;

        public static bool balanceActive = false;

        /// <summary>
        /// Easter egg: hair 0, ball 1, background 1, and loop2 always starts. Otherwise: hair 1,
        /// ball 0, background 0, and loop1 starts only if nothing is playing, so a running track
        /// carries on.
        /// </summary>
        public static void startGame(GameTime gameTime, GameType type, bool TimeTrial)
        {
            
            if (easterEgg)
            {
                player1.changeHair(0);
                hackySack.selectBall(1);//selce santa pudding.
                background.setUp(1);
                MediaPlayer.Play(loop2);
            }
            else 
            { 
                player1.changeHair(1);
                hackySack.selectBall(0);//select football.
                background.setUp(0);
                if (MediaPlayer.State == MediaState.Stopped)
                {
                    MediaPlayer.Play(loop1);
                }
            }

            // Runs after the track choice, so turning music off overrides both branches.
            if (!musicAlwaysOn)
            {
                MediaPlayer.Stop();
            }
            
            // The mode and the time-trial flag are stored before gamePlay.setUp is called.
            gameType = type;
            
            timeTrial = TimeTrial;
            
            gamePlay.setUp(gameTime);            
            
            // Button hints are placed at fractions of the viewport; at 1280x720, A sits at (192,
            // 612), B at (1088, 612) and X at (192, 72).
            buttonKey.setButtonKey(Buttons.A, "RESET POSITION", 0.25f, new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.15f, graphics.GraphicsDevice.Viewport.Height * 0.85f), false);
            buttonKey.setButtonKey(Buttons.B, "END GAME", 0.25f, new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.85f, graphics.GraphicsDevice.Viewport.Height * 0.85f), true);
            buttonKey.setButtonKey(Buttons.X, "CHANGE HUD", 0.25f, new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.15f, graphics.GraphicsDevice.Viewport.Height * 0.1f), false);

            // The flag is static and starts true, so the controls screen appears only for the
            // first game after launch.
            if (firstGame)
            {
                firstGame = false;
                gamePlay.displayControls();
            }
           
        }

        /// <summary>
        /// Milliseconds that the advert/loading screen stays up; it is never reset, so that screen
        /// only runs once.
        /// </summary>
        private float adTime = 10000;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);         
            // The 1280x720 back buffer is half the 2560x1440 world size that Background sets.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";

            // The GamerServicesComponent is what lets the Guide, Gamer and marketplace calls in
            // this class work.
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
       
        }


        protected override void Initialize()
        {
            // Added as a component, and also updated directly at the start of Update.
            onlineDataSyncManager = new OnlineDataSyncManager(0, this);
            Components.Add(onlineDataSyncManager);
            
            
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font1 = Content.Load<SpriteFont>("SpriteFont1");
            beep = Content.Load<SoundEffect>("Sound/beep_1").CreateInstance();
            // Both swish sounds come from the same swishExit asset; pitches of +0.1 and -0.1 make
            // entering and exiting sound different.
            swishEnter = Content.Load<SoundEffect>("Sound/swishExit").CreateInstance();
            swishEnter.Pitch = 0.1f;
            swishExit = Content.Load<SoundEffect>("Sound/swishExit").CreateInstance();
            swishExit.Pitch = -0.1f;
            ballHit = Content.Load<SoundEffect>("Sound/ballHit").CreateInstance();
            ambient1 = Content.Load<SoundEffect>("Sound/ambient1").CreateInstance();
            // Looped ambient sound; it is stopped on a profile change in Update and in
            // returnToTitleMainMenu.
            ambient1.IsLooped = true;
            crowdCheer = Content.Load<SoundEffect>("Sound/crowdCheer").CreateInstance();
            loop1 = Content.Load<Song>("Sound/track1");
            // IsRepeating is set before the first Play, so loop1 repeats from the logo screen
            // onward.
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Play(loop1);
            loop2 = Content.Load<Song>("Sound/track2");

            logoScreen = new LogoScreen(Content.Load<Texture2D>("RenneLorTitleSmall"), new Vector2(graphics.GraphicsDevice.Viewport.Bounds.Center.X, graphics.GraphicsDevice.Viewport.Bounds.Center.Y));
            
           title = new Title(font1, 0.5f, GraphicsDevice.Viewport.Bounds, Content.Load<SoundEffect>("Sound/beep_1"),
               Content.Load<Texture2D>("DinoraBoxArt"), Content.Load<Texture2D>("UDWMTitleArt"), 20, 50
               , Content.Load<Texture2D>("HUD/highScoreTable"), Content.Load<Texture2D>("HUD/hackySackIcon"), Content.Load<Texture2D>("HUD/titleBorder"), Content.Load<Texture2D>("titleBackground4"));

            string[] creds = { "CREDITS", "GAME DESIGN, PROGRAMMING AND ART", "SAM TAYLOR" };
            string[] sound = { "SOUND EFFECTS AND TITLE MUSIC", "http://www.freesfx.co.uk" };
            string[] music = { "MUSIC TRACK: ADESTE FIDELES", "http://www.playonloop.com" };
            string[] testers = { "PLAY TESTERS", "CHRIS MORGAN", "PAT JORDAN" };
            string[] message = { "STILL READING? HERE'S A SECRET", "WHEN SELECTING ENDURANCE OR TIME TRIAL", "PRESS Y 5 TIMES FOR SOME FESTIVE FUN!", };


            // Each string array becomes one group of lines passed to the credits setup.
            title.more.credits.setUpCredits(new List<string>[] { new List<string> (creds), 
                                                                 new List<string> (sound), 
                                                                 new List<string> (music),
                                                                 new List<string> (testers),
                                                                 new List<string> (message)});

            controllingPlayers = new ControllingPlayers();
            // Created before Background, because Background's constructor calls setUp, which
            // writes camera.setBounds.
            camera = new Camera(GraphicsDevice.Viewport, true);

            gamePlay = new Gameplay( Content.Load<Texture2D>("HUD/preGameHUD3"),
                                    Content.Load<Texture2D>("HUD/recordSegment"), Content.Load<Texture2D>("HUD/hackySackIcon"),
                                    Content.Load<Texture2D>("HUD/inGameHud"), Content.Load<Texture2D>("HUD/timerHud2"), Content.Load<Texture2D>("HUD/hudComponent"),
                                    Content.Load<Texture2D>("HUD/pauseHUD"), Content.Load<Texture2D>("HUD/pauseIcon"), Content.Load<Texture2D>("HUD/con_top_persp2"),
                                    Content.Load<Texture2D>("HUD/arrow"),Content.Load<Texture2D>("whitePixel"), Content.Load<SoundEffect>("Sound/firework1"), 
                                    Content.Load<SoundEffect>("Sound/firework2"), Content.Load<SoundEffect>("Sound/firework3"));

            // Building it runs setUp(0), which also sets Game1.floor and Game1.crowdFloor.
            background = new Background(Content.Load<Texture2D>("grassBackground"), Content.Load<Texture2D>("grassBackgroundWinter"),
                                        Content.Load<Texture2D>("santa"), Content.Load<Texture2D>("boat"), Content.Load<Texture2D>("whitePixel"));

            shadow = Content.Load<Texture2D>("shadow");
            player1 = new Player(Content.Load<Texture2D>("beerBalance"), Content.Load<Texture2D>("Base Body Parts/head"), Content.Load<Texture2D>("Base Body Parts/faces"),
                                Content.Load<Texture2D>("Base Body Parts/hairSheet"),
                                Content.Load<Texture2D>("Base Body Parts/baseTorso"),
                                Content.Load<Texture2D>("Base Body Parts/baseUpperArm"), Content.Load<Texture2D>("Base Body Parts/baseForeArm"), Content.Load<Texture2D>("Base Body Parts/baseFist"),
                                Content.Load<Texture2D>("Base Body Parts/baseLowerLeg"), Content.Load<Texture2D>("Base Body Parts/baseUpperLeg"), Content.Load<Texture2D>("Base Body Parts/eye"));

            player1.loadClothes(Content.Load<Texture2D>("Clothes/torsoClothesSheet"),
                                Content.Load<Texture2D>("Clothes/upperArmClothesSheet"), Content.Load<Texture2D>("Clothes/foreArmClothesSheet"),
                                Content.Load<Texture2D>("Clothes/pelvisClothesSheet"),
                                Content.Load<Texture2D>("Clothes/upperLegClothes"), Content.Load<Texture2D>("Clothes/lowerLegClothes"),
                                Content.Load<Texture2D>("Clothes/trainerSheet"), Content.Load<Texture2D>("Clothes/trainerData2"));

            player1.initialise(1, new Vector2(360, 0));
        
            player2 = new Player();
            // Player 2 mirrors player 1's 360-pixel offset from the right of the player bounds:
            // 2560 - 360 = 2200. This needs background to be built first.
            player2.initialise(2, new Vector2(background.getBounds.Right - 360, 0));
           

            hackySack = new HackySack(Content.Load<Texture2D>("football"), Content.Load<Texture2D>("christmasPud"));

            buttonKey = new ButtonKey(Content.Load<Texture2D>("faceButtons2"), font1);
        }

        protected override void UnloadContent()
        {
            
        }

        /// <summary>
        /// Opens the purchase prompt only when no Guide screen is showing and no prompt is pending;
        /// result keeps the async handle for waitingForResult. If BeginShowMessageBox throws, the
        /// exception is ignored and waitingResult stays false, so a later call can try again.
        /// </summary>
        public static void setUpPush()
        {
            if (!Guide.IsVisible && !waitingResult)
            {
                try
                {
                    result = Guide.BeginShowMessageBox("TAKE THE CHALLENGE?",
                        "Have you got what it takes to become world champion? Purchase now to unlock all features including global scoreboards, endurance mode and a festive secret if you can find the clue to access it!", new[] { "BUY NOW", "CANCEL"}, 0, MessageBoxIcon.Alert, null, null);
                    waitingResult = true;
                }
                catch (Exception)
                {                
                }
            }
        }

        void waitingForResult()
        {
            // Polled on each Update while waitingResult is true; it does nothing until the box has
            // closed.
            if (result.IsCompleted)
            {
                int? chosenOption = Guide.EndShowMessageBox(result);
                // Option 0 is BUY NOW; a null result from a dismissed box is not equal to 0 and is
                // treated like CANCEL.
                if (chosenOption == 0 && chosenOption.HasValue)
                {
                    showMarketPlace = true;
                }
                else
                { 
                    waitingResult = false;
                }
            }
        }

        void waitToShowMarketPlace()
        {
            // Waits for the Guide to close before opening another Guide screen; both flags are
            // cleared first, so a failed call here cannot leave Update stuck in the purchase flow.
            if (!Guide.IsVisible)
            {
                waitingResult = false;
                showMarketPlace = false;
                //attempt to go to marketplace as soon as guide dissapears                          
                SignedInGamer p1Gamer = Gamer.SignedInGamers[controllingPlayers.returnControllingPlayer[0]];
                // Buying needs a signed-in profile that is allowed to purchase content; otherwise
                // a notice box is shown instead.
                if (p1Gamer != null && p1Gamer.Privileges.AllowPurchaseContent)                
                {
                    try
                    {
                        Guide.ShowMarketplace(controllingPlayers.returnControllingPlayer[0]);
                    }
                    catch (Exception) 
                    { 
                    }
                }
                else { 
                    //display msg profile account cannot purchase on this profile.
                        try
                        {
                            Guide.BeginShowMessageBox("XBOX LIVE PROFILE REQUIRED",
                            "You need to sign in with an appropriate Xbox Live profile in order to purchase.", new[] { "OK" }, 0, MessageBoxIcon.Alert, null, null);
                        }
                        catch (Exception) 
                        { 
                        }                
                }
            }
        }

        /// <summary>
        /// The branches are exclusive: Guide visible, Guide just closed, purchase prompt pending,
        /// or normal play. Only the last one updates controllingPlayers and the state machine,
        /// while onlineDataSyncManager is updated every frame regardless.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            onlineDataSyncManager.Update(gameTime);

            if (Guide.IsVisible)
            {
                guideCheck = true;
            }
            else if (guideCheck)
            {
                // Compares the gamer stored for the controlling player with the one now signed in
                // at that index; if they differ, the current screen is dropped and the game goes
                // to the title splash.
                if (controllingPlayers.returnGamer[0] != Gamer.SignedInGamers[controllingPlayers.returnControllingPlayer[0]])
                {
                    gamePlay.cancelMessage();
                    ambient1.Stop();

                    // Restarts loop1 if the music had stopped or the easter-egg track was playing.
                    if (MediaPlayer.State == MediaState.Stopped || easterEgg)
                    {
                        easterEgg = false;
                        MediaPlayer.Play(loop1);
                    }

                    title.returnToSplashScreen();
                    state = State.title;
                }
                //this is outside of the if condition to prevent checks that might change state after return new guide to title.
                guideCheck = false;//if signed in gamers different world scoreboard unlock could be weird.

            }
            else if (waitingResult) { if (showMarketPlace) { waitToShowMarketPlace(); } else { waitingForResult(); } }
            else
            {             
                controllingPlayers.update();

                switch (state)
                {
                    case State.logo:
                        // logoScreen.update returns true once the logo is done; the loading
                        // animation is then centred on the viewport.
                        if (logoScreen.update(gameTime)) 
                        { 
                            title.more.catalog.setupLoading(new Vector2(graphics.GraphicsDevice.Viewport.Bounds.Center.X, graphics.GraphicsDevice.Viewport.Bounds.Center.Y));
                            state = State.advert;
                        }
                     break;
                    case State.advert:
                        // Worked: with 16 ms frames, the 10000 ms run out after 625 updates.
                        adTime -= gameTime.ElapsedGameTime.Milliseconds;
                        if (adTime <= 0)
                        {
                            state = State.title;
                        }
                        else
                        {                        
                        title.more.catalog.updateLoading(gameTime);                        
                        }
                        break;
                    case State.title:

                       title.update(gameTime, controllingPlayers, this);
                       break;
                    case State.playingGame:
                        // Both game types run the same gamePlay.update.
                        switch(gameType)
                        {
                            case GameType.freeStyle:
                                gamePlay.update(gameTime);
                                break;
                            case GameType.keepUp:
                                gamePlay.update(gameTime);
                                break;
                        }

                        break;
                }
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            // Cleared to black each frame; the current state's draw supplies everything else.
            GraphicsDevice.Clear(Color.Black);


            switch (state)
            {
                case State.logo:
                    logoScreen.draw(spriteBatch);
                    break;
                case State.advert:
                    title.more.catalog.drawLoading(spriteBatch);
                    break;
                case State.title:
                    title.draw(spriteBatch);
                    break;
                case State.playingGame:
                    gamePlay.draw();
                    break;
            }

            base.Draw(gameTime);
        }

        /// <summary>
        /// Goes to the title splash without touching the music or the ambient sound, unlike
        /// returnToTitleMainMenu.
        /// </summary>
        public static void returnToSplashScreen()
        {
            title.returnToSplashScreen();
            state = State.title;
        }

        /// <summary>
        /// Besides switching to the main menu, this stops the ambient sound and, if the easter egg
        /// was on, clears it and switches back to loop1.
        /// </summary>
        public static void returnToTitleMainMenu()
        {
            title.returnToMainMenu();
            ambient1.Stop();
            if (easterEgg)
            {
                easterEgg = false;
                MediaPlayer.Play(loop1);            
            }
            state = State.title;
        }

        /// <summary>
        /// Handle returned by BeginShowMessageBox in setUpPush, polled by waitingForResult.
        /// </summary>
        public static IAsyncResult result;//for if the gamer guide is in use.

    }
}
