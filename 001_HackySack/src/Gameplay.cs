/*
 * Runs one play session of the football game as a three-phase state machine of intro, play and
 * results, driven by update and draw once per frame. setUp starts a session. It works out the
 * event code from the game type and time-trial flag, loads the record and personal-best figures,
 * and slides an intro panel in and out before the score panels enter. During play it runs the
 * two-minute clock, takes score, combo and trick reports through its public methods, and opens a
 * sliding pause menu with help pages and a scrolling trick list. The results phase reuses the
 * intro panel, adds a new record to the global score boards, and offers brag and replay prompts
 * that either restart the session or return to the title menu. Most HUD pieces move a fixed number
 * of pixels per frame, and the text positions that hang off them are recomputed after each move.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using MyFirstLibrary;

namespace Hacky_Sack
{
    /// <summary>
    /// Holds every HUD texture, position, score and stage counter for one session, all as instance
    /// fields. The public update and draw must be called once per frame, and setUp must have run
    /// before the first update so that eventCode, the panels and the freestyle rectangles are laid
    /// out. Most draw helpers draw inside a sprite batch that their caller has already begun.
    /// </summary>
    public class Gameplay
    {
        #region Common

        #region Enumerations and General
        /// <summary>
        /// Phase of the session. setUp enters preGame, updatePreGameHUD returning true moves to
        /// playingGame, and setUpPostGame moves to postGame. Stage 10 of updatePostGame calls setUp
        /// again, which starts the cycle over. Both update and draw switch on this value.
        /// </summary>
        private enum State
        {
            /// <summary>
            /// Intro panel phase: the ball and player animate without input while the record panel
            /// slides through.
            /// </summary>
            preGame,
            /// <summary>
            /// Live play: player input, the time-trial countdown, the HUD toggle and the pause menu
            /// are active here.
            /// </summary>
            playingGame,
            /// <summary>
            /// Results phase: the score panels leave, the result panel enters, then the brag and
            /// replay prompts run.
            /// </summary>
            postGame
        }
        /// <summary>
        /// Controls the stage within the current menu state.
        /// </summary>
        private int stage = 0;
        /// <summary>
        /// Used to time transitions;
        /// </summary>
        private float transitionTimer;
        /// <summary>
        /// The current state.
        /// </summary>
        private State state = State.preGame;
        #endregion

        #endregion
        #region Firework

        /// <summary>
        /// The endgame firework engine.
        /// </summary>
        private FireWorkEngine fireWorks;

        #endregion
        #region Timer

        /// <summary>
        /// How much time is left.
        /// </summary>
        private int secondsLeft;
        /// <summary>
        /// Used to track the decrementation of time.
        /// </summary>
        private float timer;
        /// <summary>
        /// The scale of the timer.
        /// </summary>
        private float timerScale = 0.4f;
        /// <summary>
        /// The string displaying the time remaining in the game.
        /// </summary>
        private string timerString;
        /// <summary>
        /// The colour in which the timer is drawn.
        /// </summary>
        private Color timerColor = Color.White;
        /// <summary>
        /// The centre of the timer effect.
        /// </summary>
        private Vector2 timerCentre;
        /// <summary>
        /// The vector of the timer text string.
        /// </summary>
        private Vector2 timerStringVect;

        #endregion
        #region Freestyle UI Elements

        /// <summary>
        /// The rectangles holding the freestyle hud components.
        /// </summary>
        private Rectangle[] freeStyleHudComponentRects = new Rectangle[2];
        /// <summary>
        /// The scale of the strings loaded within the freestyle hud elements.
        /// </summary>
        private float freestyleStringScale = 0.2f;
        /// <summary>
        /// Total count of tricks performed without ball touching the floor.
        /// </summary>
        private int comboCount = 0;
        /// <summary>
        /// The variety multiplier string.
        /// </summary>
        private string comboCountString = "VARIETY BONUS X0";
        /// <summary>
        /// The position of the variety multiplier string.
        /// </summary>
        private Vector2 comboCountVect;
        /// <summary>
        /// The trick being performed in this instance.
        /// </summary>
        private string trickString = "";
        /// <summary>
        /// The position of the trick string.
        /// </summary>
        private Vector2 trickStringVect;

        #endregion
        #region Scoring

        #region Variables holding and displaying the current score

        /// <summary>
        /// Current score value. Resets to 0 when ball hits floor,
        /// adds to currentBestScore when currentScore is larger
        /// during that period.
        /// </summary>
        private int currentScore = 0;
        /// <summary>
        /// Same rules as currentScore but does not reset to 0
        /// if equal to PB, until PB rises above it.
        /// </summary>
        private int currentBestScore = 0;
        /// <summary>
        /// Players personal best score.
        /// </summary>
        private int personalBest = 0;
        /// <summary>
        /// Used to flag in case the player achieves a new PB during an attempt.
        /// </summary>
        private bool newHighScore = false;
        /// <summary>
        /// String used to identify PB text inside the HUD.
        /// </summary>
        private string PB = "PB";
        /// <summary>
        /// Vector position of the PB string.
        /// </summary>
        private Vector2 PBVect;
        /// <summary>
        /// String used to identify currentScore text inside the HUD.
        /// </summary>
        private string CS = "CS";
        /// <summary>
        /// Vector position of the CS string.
        /// </summary>
        private Vector2 CSVect;
        /// <summary>
        /// String displaying personalBest value.
        /// </summary>
        private string personalBestScoreString = "0";
        /// <summary>
        /// String displaying the value of currentBestScore.
        /// </summary>
        private string currentScoreString = "0";
        /// <summary>
        /// Rectangle encapsulating pause text.
        /// </summary>
        private Rectangle pauseHUDStringBox;
        /// <summary>
        /// X value centreing currentScoreVect within;
        /// </summary>
        private Vector2 currentScoreVect;
        /// <summary>
        /// Vector position of personalBestScoreString.
        /// </summary>
        private Vector2 personalBestScoreVect;

        #endregion
        #region Limits on Changing these variables

        /// <summary>
        /// Primary GamePlay HUD.
        /// </summary>
        private Texture2D gameHUD;
        /// <summary>
        /// Used to refer to the first position of 
        /// gameHUD,necessary when the HUD sits side by side;
        /// </summary>
        private Vector2 gameHudVect1;
        /// <summary>
        /// Used to refer to the second position of 
        /// gameHud, necessary when the HUD sits side by side;
        /// </summary>
        private Vector2 gameHudVect2;
        /// <summary>
        /// Timer option HUD holding timerString.
        /// </summary>
        private Texture2D gameTimerHud;
        /// <summary>
        /// Vector position of timer HUD.
        /// </summary>
        private Vector2 gameTimerHudVect;
        /// <summary>
        /// State used to track the HUD state, 0 - full HUD, 1 - transparent HUD, 2 - hidden HUD.
        /// </summary>
        private int hudState = 0;
        /// <summary>
        /// Used to flag when HUD1 is transitioning between displaying normal to small/transparent HUD.
        /// </summary>
        private bool alteringHud = false;
        /// <summary>
        /// Color which the primary gameHUD and timer is draw. Controls transparency.
        /// </summary>
        private Color gamePlayHudColor = Color.White;
        /// <summary>
        /// Colour in which the title strings are displayed.
        /// </summary>
        private Color HUDTitleStringColor = Color.DarkBlue;
        /// <summary>
        /// Colour in which the white text strings are displayed.
        /// </summary>
        private Color HUDtextStringColor = Color.White;
        #endregion

        #endregion
        #region PreGameHUD

        /// <summary>
        /// Pre Game hud, appears pre game and post game.
        /// </summary>
        private Texture2D preGameHUD;
        /// <summary>
        /// The scale at which the PreGameHUD texture is displayed.
        /// </summary>
        private float preGameHudScale = 0.5f;
        /// <summary>
        /// The position of the top left corner of the PreGameHUD.
        /// </summary>
        private Vector2 preGameHudVect;
        /// <summary>
        /// The colour in which the pre game interface (Record segment,
        /// Hacky Sack icon) is drawn.
        /// </summary>
        private Color preGameHudGraphicColor = Color.White;
        /// <summary>
        /// Separate graphic which may appear on PreGameHUD. --- HackySackIcon.
        /// </summary>
        private Texture2D hackySackIcon;
        /// <summary>
        /// The position of the top left corner of the hackySackIcon.
        /// </summary>
        private Vector2 hackySackIconVect;
        /// <summary>
        /// Separate graphic displayed in PreGame HUD.
        /// </summary>
        private Texture2D recordSegment;
        /// <summary>
        /// The position of the top left corner of the recordSegmentHUD.
        /// </summary>
        private Vector2 recordSegmentVect;
        /// <summary>
        /// String displaying what mode of play the player is about to undertake.
        /// </summary>
        private string eventType = "FREESTYLE FOOTBALL";
        /// <summary>
        /// The scale of the event type string.
        /// </summary>
        private float eventTypeScale = 0.7f;
        /// <summary>
        /// The position in which the event type will be displayed.
        /// </summary>
        private Vector2 eventTypeVect;
        /// <summary>
        /// The colour in which the event type string will be drawn.
        /// </summary>
        private Color eventTypeColor = Color.White;
        /// <summary>
        /// String displaying a specification of play mode.
        /// </summary>
        private string eventSubType = "FREESTYLE: TIME TRIAL";
        /// <summary>
        /// The Scale of the event sub type string.
        /// </summary>
        private float eventSubTypeScale = 0.4f;
        /// <summary>
        /// The position in which the event sub type will be displayed.
        /// </summary>
        private Vector2 eventSubTypeVect;
        /// <summary>
        /// The colour in which the event sub type string will be drawn.
        /// </summary>
        private Color eventSubTypeColor = Color.DarkBlue;
        /// <summary>
        /// String displaying the name of the local world record holder.
        /// </summary>
        private string worldRecordName = "MARLO QUENT";
        /// <summary>
        /// The scale of the world record name string.
        /// </summary>
        private float worldRecordNameScale = 0.4f;
        /// <summary>
        /// The position in which the world record name will be displayed.
        /// </summary>
        private Vector2 worldRecordNameVect;
        /// <summary>
        /// String displaying the score of the local world record holder.
        /// </summary>
        private string worldRecordScore = "0";
        /// <summary>
        /// The scale of the world record score string.
        /// </summary>
        private float worldRecordScoreScale = 0.4f;
        /// <summary>
        /// The position in which the world record score will be displayed.
        /// </summary>
        private Vector2 worldRecordScoreVect;
        /// <summary>
        /// The colour in which the world record name string will be drawn.
        /// </summary>
        private Color worldRecordNameColor = Color.White;
        /// <summary>
        /// The colour in which the world record score string will be drawn.
        /// </summary>
        private Color worldRecordScoreColor = Color.White;
        /// <summary>
        /// The string displaying WR.
        /// </summary>
        private string WR = "WR";
        /// <summary>
        /// The scale of the Wr string.
        /// </summary>
        private float WRScale = 0.3f;
        /// <summary>
        /// The position at which the WR string will be drawn.
        /// </summary>
        private Vector2 WRVect;
        /// <summary>
        /// The colour in which the WR string will be drawn.
        /// </summary>
        private Color WRColor = Color.DarkBlue;
        /// <summary>
        /// String displaying the name of the friend world record holder.
        /// </summary>
        private string friendRecordName = "MARLO QUENT";
        /// <summary>
        /// The scale of the friend record name string.
        /// </summary>
        private float friendRecordNameScale = 0.4f;
        /// <summary>
        /// The position in which the friend record name will be displayed.
        /// </summary>
        private Vector2 friendRecordNameVect;
        /// <summary>
        /// String displaying the score of the local world record holder.
        /// </summary>
        private string friendRecordScore = "0";
        /// <summary>
        /// The scale of the friend record score string.
        /// </summary>
        private float friendRecordScoreScale = 0.4f;
        /// <summary>
        /// The position in which the friend record score will be displayed.
        /// </summary>
        private Vector2 friendRecordScoreVect;
        /// <summary>
        /// The colour in which the friend record name string will be drawn.
        /// </summary>
        private Color friendRecordNameColor = Color.White;
        /// <summary>
        /// The colour in which the friend record score string will be drawn.
        /// </summary>
        private Color friendRecordScoreColor = Color.White;
        /// <summary>
        /// The string displaying FR.
        /// </summary>
        private string FR = "FR";
        /// <summary>
        /// The scale of the FR string.
        /// </summary>
        private float FRScale = 0.3f;
        /// <summary>
        /// The position at which the FR string will be drawn.
        /// </summary>
        private Vector2 FRVect;
        /// <summary>
        /// The colour in which the FR string will be drawn.
        /// </summary>
        private Color FRColor = Color.DarkBlue;

        #endregion
        #region ReplayHUD

        /// <summary>
        /// Keep count of event for referral purposes.
        /// </summary>
        private int eventCode = 0;
        /// <summary>
        /// The replay HUD structure in which the player
        /// will make a choice to proceed or exit the game.
        /// </summary>
        private Texture2D hudComponent;

        /// <summary>
        /// Whether the replay option is selected.
        /// </summary>
        private bool replay = true;
        /// <summary>
        /// The replay UI string.
        /// </summary>
        private string[] replayStrings = { "REPLAY?", "YES", "NO" };
        /// <summary>
        /// The string vectors for the replay replay ui.
        /// </summary>
        private Vector2[] replayStringVects = new Vector2[3];
        /// <summary>
        /// The scale of the replay strings.
        /// </summary>
        private float replayStringScale = 0.4f;
        /// <summary>
        /// The vectors of the replay replay user interface.
        /// </summary>
        private Vector2[] replayComponentVects = new Vector2[3];
        /// <summary>
        /// The scale of the replay components.
        /// </summary>
        private float replayHudScale = 0.5f;

        #endregion
        #region Brag HUD

        /// <summary>
        /// Whether the brag option is selected.
        /// </summary>
        private bool brag = true;
        /// <summary>
        /// The brag UI string.
        /// </summary>
        private string[] bragStrings = { "BRAG?", "YES", "NO" };
        /// <summary>
        /// The string vectors for the brag ui.
        /// </summary>
        private Vector2[] bragStringVects = new Vector2[3];
        /// <summary>
        /// Updates the brag vectors.
        /// </summary>
        private void coordinateBrag()
        {
            // Only row 0 is animated by the post-game stages, so rows 1 and 2 are snapped to its X
            // here each frame. This keeps the three stacked panels moving as one block while they
            // slide in or out.
            replayComponentVects[1].X = replayComponentVects[0].X;
            replayComponentVects[2].X = replayComponentVects[0].X;

            // Each label is centred in its panel. The text is measured at replayStringScale, then
            // X is the panel left plus half the scaled panel width minus half the text width.
            // Example: a 300 px texture at scale 0.5 gives a 150 px panel; a 100 px measurement
            // times 0.4 is 40 px, so X = left + 75 − 20 = left + 55.
            bragStringVects[0] = Game1.font1.MeasureString(bragStrings[0]) * replayStringScale;
            bragStringVects[0].X = replayComponentVects[0].X + (hudComponent.Width * replayHudScale) / 2 - bragStringVects[0].X / 2;
            bragStringVects[0].Y = replayComponentVects[0].Y + (hudComponent.Height * replayHudScale) / 2 - bragStringVects[0].Y / 2;
            bragStringVects[1] = Game1.font1.MeasureString(bragStrings[1]) * replayStringScale;
            bragStringVects[1].X = replayComponentVects[1].X + (hudComponent.Width * replayHudScale) / 2 - bragStringVects[1].X / 2;
            bragStringVects[1].Y = replayComponentVects[1].Y + (hudComponent.Height * replayHudScale) / 2 - bragStringVects[1].Y / 2;
            bragStringVects[2] = Game1.font1.MeasureString(bragStrings[2]) * replayStringScale;
            bragStringVects[2].X = replayComponentVects[2].X + (hudComponent.Width * replayHudScale) / 2 - bragStringVects[2].X / 2;
            bragStringVects[2].Y = replayComponentVects[2].Y + (hudComponent.Height * replayHudScale) / 2 - bragStringVects[2].Y / 2;
        }
        /// <summary>
        /// Sets up the brag hud.
        /// </summary>
        private void setUpBrag()
        {
            // Every brag prompt opens with YES selected. The three panels are stacked from 20% of
            // the viewport height, each one scaled panel height below the last, and they start
            // with their right edge on the viewport's left edge. Example: 300 px texture at scale
            // 0.5 gives X = Viewport.X − 150.
            brag = true;
            replayComponentVects[0].X = Game1.graphics.GraphicsDevice.Viewport.X - (hudComponent.Width * replayHudScale);
            replayComponentVects[1].X = replayComponentVects[0].X;
            replayComponentVects[2].X = replayComponentVects[0].X;
            // Example: on a 720 px tall viewport row 0 sits at Y 144, and rows 1 and 2 follow at
            // 144 + h and 144 + 2h, where h is the scaled panel height.
            replayComponentVects[0].Y = Game1.graphics.GraphicsDevice.Viewport.Height * 0.2f;
            replayComponentVects[1].Y = replayComponentVects[0].Y + (hudComponent.Height * replayHudScale);
            replayComponentVects[2].Y = replayComponentVects[1].Y + (hudComponent.Height * replayHudScale);
            // Same centring as coordinateBrag, run here so the labels are already placed on the
            // first frame before any slide step has run.
            bragStringVects[0] = Game1.font1.MeasureString(bragStrings[0]) * replayStringScale;
            bragStringVects[0].X = replayComponentVects[0].X + (hudComponent.Width * replayHudScale) / 2 - bragStringVects[0].X / 2;
            bragStringVects[0].Y = replayComponentVects[0].Y + (hudComponent.Height * replayHudScale) / 2 - bragStringVects[0].Y / 2;
            bragStringVects[1] = Game1.font1.MeasureString(bragStrings[1]) * replayStringScale;
            bragStringVects[1].X = replayComponentVects[1].X + (hudComponent.Width * replayHudScale) / 2 - bragStringVects[1].X / 2;
            bragStringVects[1].Y = replayComponentVects[1].Y + (hudComponent.Height * replayHudScale) / 2 - bragStringVects[1].Y / 2;
            bragStringVects[2] = Game1.font1.MeasureString(bragStrings[2]) * replayStringScale;
            bragStringVects[2].X = replayComponentVects[2].X + (hudComponent.Width * replayHudScale) / 2 - bragStringVects[2].X / 2;
            bragStringVects[2].Y = replayComponentVects[2].Y + (hudComponent.Height * replayHudScale) / 2 - bragStringVects[2].Y / 2;
        }
        /// <summary>
        /// Update the brag ui.
        /// </summary>
        private void updateBrag()
        {
            // Only one input is acted on per frame, with A checked first. Down sets NO and up sets
            // YES, so repeated presses in one direction change nothing. A confirms the highlighted
            // choice and moves the post-game stage on.
            if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
            {
                Game1.beep.Play();
                if (brag == true)
                {
                    #region Setup Notifications
                    {
                        // Fixed text passed to the compose screen as the default message body.
                        string defaultMessage = "I just got a new high score on XBLIG Freestyle Football Trials. I challenge you to beat it.";

                        // Only notify if the guide is not already visible.
                        if (!Guide.IsVisible)
                        {
                            // Anything thrown in this block, including a failed profile lookup, is
                            // caught by the empty catch further down. The sound and the stage
                            // change after the block therefore still run whether or not a message
                            // was shown.
                            try
                            {

                                // The profile is looked up by the pad index that
                                // returnControllingPlayer[0] holds for the controlling player.
                                SignedInGamer gamer = Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]];

                                // Each refusal path opens a message box through
                                // BeginShowMessageBox with no callback and no state. The result is
                                // never read, and this frame carries on at once to the stage
                                // change below.
                                if (gamer == null)
                                {
                                    // No profile?
                                    Guide.BeginShowMessageBox("Profile Required",
                                                              "You must be signed in with a profile to brag to your friends.",
                                                              new[] { "OK" },
                                                              0,
                                                              MessageBoxIcon.Error,
                                                              null,
                                                              null);
                                }
                                else if (gamer.Privileges.AllowCommunication == GamerPrivilegeSetting.Blocked)
                                {
                                    // Blocked privilege?
                                    Guide.BeginShowMessageBox("Blocked",
                                                              "Message privileges are blocked for the selected profile.",
                                                              new[] { "OK" },
                                                              0,
                                                              MessageBoxIcon.Error,
                                                              null,
                                                              null);
                                }
                                else
                                {
                                    // Errors from GetFriends or ShowComposeMessage are handled in
                                    // this inner try. They show an "Unable to send message" box
                                    // instead of falling through silently to the outer catch.
                                    try
                                    {
                                        // Send message to all friends
                                        FriendCollection friends = gamer.GetFriends();

                                        // Blindy send the message, assuming it will succeed.
                                        Guide.ShowComposeMessage(Game1.controllingPlayers.returnControllingPlayer[0], defaultMessage, friends);
                                    }
                                    catch (Exception)
                                    {
                                        Guide.BeginShowMessageBox("Error", "Unable to send message.",
                                            new[] { "OK" },
                                            0,
                                            MessageBoxIcon.Error,
                                            null,
                                            null);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    #endregion
                    // Choosing YES ends at stage 5, the slide-out, just as NO does. The only
                    // difference is that this path first tries to open the compose screen.
                    Game1.swishExit.Play();
                    stage++;
                }
                else
                {
                    Game1.swishExit.Play();
                    // Choosing NO jumps straight to stage 5, skipping the message attempt.
                    stage = 5;
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadDown) || Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown))
            {
                Game1.beep.Play();
                // Down on either the pad or the left stick selects NO; the choice is drawn by the
                // colours in drawBrag.
                brag = false;
            }
            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadUp) || Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickUp))
            {
                Game1.beep.Play();
                brag = true;
            }
        }
        /// <summary>
        /// Draw the brag ui.
        /// </summary>
        private void drawBrag()
        {
            // Must run inside an open batch; drawPostGame opens it. The three panels are drawn
            // first so the labels land on top of them.
            for (int i = 0; i < replayComponentVects.Length; i++)
            {
                Game1.spriteBatch.Draw(hudComponent, replayComponentVects[i], null, Color.White, 0.0f, new Vector2(), replayHudScale, SpriteEffects.None, 0.0f);
            }

            Game1.spriteBatch.DrawString(Game1.font1, bragStrings[0], bragStringVects[0], Color.White, 0.0f, new Vector2(), replayStringScale, SpriteEffects.None, 0.0f);
            // The chosen option is drawn white and the other gray. With brag true, YES is white
            // and NO is gray.
            Game1.spriteBatch.DrawString(Game1.font1, bragStrings[1], bragStringVects[1], brag ? Color.White : Color.Gray, 0.0f, new Vector2(), replayStringScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, bragStrings[2], bragStringVects[2], brag ? Color.Gray : Color.White, 0.0f, new Vector2(), replayStringScale, SpriteEffects.None, 0.0f);
        }

        #endregion
        #region PauseHUD

        /// <summary>
        /// Displayed subtitle of pause hud.
        /// </summary>
        private string pauseHUDSubtitle = "MAIN";
        /// <summary>
        /// The scale of the stubtitle.
        /// </summary>
        private float pauseHUDSubtitleScale = 0.4f;
        /// <summary>
        /// String displayed as title of pause hud.
        /// </summary>
        private string pauseHUDTitle = "PAUSE MENU";
        /// <summary>
        /// Scale of string displyed as tile of pause hud.
        /// </summary>
        private float pauseHUDtitleScale = 0.5f;
        /// <summary>
        /// String itentifying the name of the top subtitle i.e. keepup, freestyle?
        /// </summary>
        private string topSubtitle = "MAIN";
        /// <summary>
        /// pause hud texture.
        /// </summary>
        private Texture2D pauseHUD;
        /// <summary>
        /// The rectangle in which the player hud will be displayed.
        /// </summary>
        private Rectangle pauseHUDRect;
        /// <summary>
        /// Location to position the subtitles.
        /// </summary>
        private Vector2 pauseHUDSubtitleVect;
        /// <summary>
        /// Location to position headline text.
        /// </summary>
        private Vector2 pauseHUDTitleVect;
        /// <summary>
        /// Texture acting at hme pause icon.
        /// </summary>
        private Texture2D pauseIcon;
        /// <summary>
        /// the rectangle which wil contain the pause icon.
        /// </summary>
        private Rectangle pauseIconRect;
        /// <summary>
        /// Keeps track of whether game is paused.
        /// </summary>
        private bool paused = false;
        /// <summary>
        /// Track what display window the pause menu is on.
        /// </summary>
        private int pauseState = 0;
        /// <summary>
        /// Track what display window the pause menu is on.
        /// </summary>
        private int pauseDisplayState = 0;
        /// <summary>
        ///  Pause HUD strings structured to correspond to PauseHUD Strings Enumerations.
        /// </summary>
        private string[] pause1String = { "RESUME", "CONTROLS", "HOW TO PLAY: KEEPY-UPPY", "HOW TO PLAY: FREESTYLE", "TRICKS: BASICS", "TRICKS: LIST" };
        /// <summary>
        /// Storage of string vectors.
        /// </summary>
        private Vector2[] pause1StringVects;
        /// <summary>
        /// The global scale of pause1 menu.
        /// </summary>
        private float pause1Scale = 0.4f;
        /// <summary>
        /// Keeps track of what option has been selected in the pause menu;
        /// </summary>
        private int pauseOptionSelection = 0;
        /// <summary>
        /// the strings necessary to visualise the player mapping.
        /// </summary>
        private string[] controllerMapStrings = { "HOLD LEFT LEG", "MOVE LEFT LEG", "HOLD RIGHT LEG", "MOVE RIGHT LEG", "SUPER GLIDE", "Hold both sticks to the", "left or right" };
        /// <summary>
        /// Global controller map string scale.
        /// </summary>
        private float controllerMapScale = 0.4f;
        /// <summary>
        /// Global controller map small string scale.
        /// </summary>
        private float smallControllerMapScale = 0.25f;
        /// <summary>
        /// Controller map texture.
        /// </summary>
        private Texture2D controllerMap;
        /// <summary>
        /// Controller map rectangle.
        /// </summary>
        private Rectangle controllerMapRect;
        /// <summary>
        /// Vectors holding controllerMap indicator strings.
        /// </summary>
        private Vector2[] controllerMapStringVects;
        /// <summary>
        /// Arrow texture.
        /// </summary>
        private Texture2D arrow;
        /// <summary>
        /// Origin of arrow - if centre is desired instead of left-top.
        /// </summary>
        private Vector2 arrowOrigin;
        /// <summary> Vector2[]
        /// Vectors holding arrow connections.
        /// </summary>
        private Vector2[] arrowVects;
        /// <summary>
        /// Rotations of the arrows.
        /// </summary>
        private float[] arrowRotations;
        /// <summary>
        /// Scrolling headline strings.
        /// </summary>
        private string keepUpBasics1 = "The rules of Keepy-uppy are simple: kick the ball into the air as many times as possible without the ball touching the floor. You recieve 1 point for each kick and your score is reset when the ball hits the floor.";
        /// <summary>
        /// Scrolling headline strings.
        /// </summary>
        private string keepUpBasics2 = "ENDURANCE: Play ends when you press the B button to finish the session. Your score is the highest gained during that session without the ball touching the floor.";
        /// <summary>
        /// Scrolling headline strings.
        /// </summary>
        private string keepUpBasics3 = "TIME TRIAL: 2 minutes to obtain as high a score as possible without the ball touching the floor.";
        /// <summary>
        /// Scrolling headline strings.
        /// </summary>
        private string freestyleBasics1 = "In Freestyle you receive points for each trick you perform. Each trick has a base score of 1 which is multiplied by your current Variety Bonus level. To increase your Variety Bonus level you must perform new tricks. However, once the ball hits the floor your score and Variety Combo are reset to 0.";
        /// <summary>
        /// Scrolling headline strings.
        /// </summary>
        private string freestyleBasics2 = "ENDURANCE: Play ends when you press the B button to finish the session. Your score is the highest gained during that session without the ball touching the floor.";
        /// <summary>
        /// Scrolling headline strings.
        /// </summary>
        private string freestyleBasics3 = "TIME TRIAL: 2 minutes to obtain as high a score as possible without the ball touching the floor.";
        /// <summary>
        /// Scrolling headline strings.
        /// </summary>
        private string tricksBasics1 = "Unique Tricks are made up from 4 components: the foot being used, the contact point between foot and ball, foot position and move type.";
        /// <summary>
        /// Scrolling headline strings.
        /// </summary>
        private string trickBasics2 = "CONTACT POINT: The ball can make contact with the foot on either the TOE, INSIDE, SOLE or OUTSIDE.";
        /// <summary>
        /// Scrolling headline strings.
        /// </summary>
        private string trickBasics3 = "FOOT POSITION: The foot can be positioned NORMAL or X-BODY e.g. a LEFT X-BODY KICK would involve using the left foot to kick the ball when it is positioned to the right of the right foot.";
        /// <summary>
        /// Scrolling headline strings.
        /// </summary>
        private string trickBasics4 = "MOVE TYPE: DELAYS involve holding the ball still on one of your feet (USING TRIGGERS). KICKS involve kicking the ball with 1 foot on the floor. FLYING KICKS require that both feet are off the floor when you kick the ball.";
        /// <summary>
        /// Global basic text strings.
        /// </summary>
        private float basicsScale = 0.3f;
        /// <summary>
        /// Vector positions of the headline strings.
        /// </summary>
        private Vector2 textVect1;
        /// <summary>
        /// Vector positions of the headline strings.
        /// </summary>
        private Vector2 textVect2;
        /// <summary>
        /// Vector positions of the headline strings.
        /// </summary>
        private Vector2 textVect3;
        /// <summary>
        /// Vector positions of the headline strings.
        /// </summary>
        private Vector2 textVect4;
        /// <summary>
        /// Each trick takes three entries: its display name, its bracketed components and a blank
        /// separator. The first three entries form a header row, so 24 tricks plus the header give
        /// 75 entries.
        /// </summary>
        private string[] trickListCompete = {   "[CONTACT POINT][FOOT POSITION][MOVE TYPE]", "",
                                                "SOLE DELAY", "[SOLE][NORMAL][DELAY]", "",
                                                "INSIDE DELAY", "[INSIDE][NORMAL][DELAY]", "",
                                                "TOE DELAY", "[TOE][NORMAL][DELAY]", "",
                                                "OUTSIDE DELAY", "[OUTSIDE][NORMAL][DELAY]", "",
                                                "FLAPPER DELAY", "[SOLE][X-BODY][DELAY]", "",
                                                "CLIPPER", "[INSIDE][X-BODY][DELAY]", "",
                                                "ZIPPER", "[TOE][X-BODY][DELAY]", "",
                                                "DRAGON", "[OUTSIDE][X-BODY][DELAY]", "",
                                                "SOLE KICK", "[SOLE][NORMAL][KICK]", "",
                                                "INSIDE KICK", "[INSIDE][NORMAL][KICK]", "",
                                                "TOE KICK", "[TOE][NORMAL][KICK]", "",
                                                "OUTSIDE KICK", "[OUTSIDE][NORMAL][KICK]", "",
                                                "FLAPPER", "[SOLE][X-BODY][KICK]", "",
                                                "CLIPPER KICK", "[INSIDE][X-BODY][KICK]", "",
                                                "ZIPPER KICK", "[TOE][X-BODY][KICK]", "",
                                                "DRAGON KICK", "[OUTSIDE][X-BODY][KICK]", "",
                                                "FLYING SOLE KICK", "[SOLE][NORMAL][FLYING KICK]", "",
                                                "FLYING INSIDE", "[INSIDE][NORMAL][FLYING KICK]", "",
                                                "FLYING TOE KICK", "[TOE][NORMAL][FLYING KICK]", "",
                                                "FLYING OUTSIDE", "[OUTSIDE][NORMAL][FLYING KICK]", "",
                                                "FLYING FLAPPER", "[SOLE][X-BODY][FLYING KICK]", "",
                                                "JESTER", "[INSIDE][X-BODY][FLYING KICK]", "",
                                                "FLYING ZIPPER", "[SOLE][X-BODY][FLYING KICK]", "",
                                                "FLYING DRAGON", "[OUTSIDE][X-BODY][FLYING KICK]", "" };
        /// <summary>
        /// The trick list information.
        /// </summary>
        private string[] trickListTitles = {    "TRICK NAME", "", "",
                                                "SOLE DELAY", "", "" ,
                                                "INSIDE DELAY", "", "" ,
                                                "TOE DELAY", "", "" ,
                                                "OUTSIDE DELAY", "", "" ,
                                                "FLAPPER DELAY", "", "" ,
                                                "CLIPPER", "", "" ,
                                                "ZIPPER", "", "" ,
                                                "DRAGON", "", "" ,
                                                "SOLE KICK", "", "" ,
                                                "INSIDE KICK", "", "" ,
                                                "TOE KICK", "", "" ,
                                                "OUTSIDE KICK", "", "" ,
                                                "FLAPPER", "", "" ,
                                                "CLIPPER KICK", "", "" ,
                                                "ZIPPER KICK", "", "" ,
                                                "DRAGON KICK", "", "" ,
                                                "FLYING SOLE KICK", "", "" ,
                                                "FLYING INSIDE", "", "" ,
                                                "FLYING TOE KICK", "", "" ,
                                                "FLYING OUTSIDE", "", "" ,
                                                "FLYING FLAPPER", "", "" ,
                                                "JESTER", "", "" ,
                                                "FLYING ZIPPER", "", "" ,
                                                "FLYING DRAGON", "", "" };
        /// <summary>
        /// Runs parallel to trickListTitles, index for index. A trick's name sits at index 3k and
        /// its contact point at 3k + 1, so the component is drawn one row below the name. Example:
        /// "SOLE DELAY" is title index 3 and "[SOLE]" is index 4 here. Index 1 is the column
        /// header.
        /// </summary>
        private string[] trickListContactPoint = {  "", "[CONTACT POINT]", "",
                                                    "", "[SOLE]", "" ,
                                                    "", "[INSIDE]", "" ,
                                                    "", "[TOE]", "" ,
                                                    "", "[OUTSIDE]", "" ,
                                                    "", "[SOLE]", "" ,
                                                    "", "[INSIDE]", "" ,
                                                    "", "[TOE]", "" ,
                                                    "", "[OUTSIDE]", "" ,
                                                    "", "[SOLE]", "" ,
                                                    "", "[INSIDE]", "" ,
                                                    "", "[TOE]", "" ,
                                                    "", "[OUTSIDE]", "" ,
                                                    "", "[SOLE]", "" ,
                                                    "", "[INSIDE]", "" ,
                                                    "", "[TOE]", "" ,
                                                    "", "[OUTSIDE]", "" ,
                                                    "", "[SOLE]", "" ,
                                                    "", "[INSIDE]", "" ,
                                                    "", "[TOE]", "" ,
                                                    "", "[OUTSIDE]", "" ,
                                                    "", "[SOLE]", "" ,
                                                    "", "[INSIDE]", "" ,
                                                    "", "[TOE]", "" ,
                                                    "", "[OUTSIDE]", "" };
        /// <summary>
        /// Same 75-entry layout. Within each move type, four NORMAL entries are followed by four
        /// X-BODY entries, and that pattern repeats for the three move types.
        /// </summary>
        private string[] trickListPosition = {  "", "[FOOT POSITION]", "",
                                                "", "[NORMAL]", "" ,
                                                "", "[NORMAL]", "" ,
                                                "", "[NORMAL]", "" ,
                                                "", "[NORMAL]", "" ,
                                                "", "[X-BODY]", "" ,
                                                "", "[X-BODY]", "" ,
                                                "", "[X-BODY]", "" ,
                                                "", "[X-BODY]", "" ,
                                                "", "[NORMAL]", "" ,
                                                "", "[NORMAL]", "" ,
                                                "", "[NORMAL]", "" ,
                                                "", "[NORMAL]", "" ,
                                                "", "[X-BODY]", "" ,
                                                "", "[X-BODY]", "" ,
                                                "", "[X-BODY]", "" ,
                                                "", "[X-BODY]", "" ,
                                                "", "[NORMAL]", "" ,
                                                "", "[NORMAL]", "" ,
                                                "", "[NORMAL]", "" ,
                                                "", "[NORMAL]", "" ,
                                                "", "[X-BODY]", "" ,
                                                "", "[X-BODY]", "" ,
                                                "", "[X-BODY]", "" ,
                                                "", "[X-BODY]", "" };
        /// <summary>
        /// Same layout: the first eight tricks are DELAY, the next eight KICK and the last eight
        /// FLYING KICK, with the column header at index 1.
        /// </summary>
        private string[] trickListMoveType = {  "", "[MOVE TYPE]", "",
                                                "", "[DELAY]", "" ,
                                                "", "[DELAY]", "" ,
                                                "", "[DELAY]", "" ,
                                                "", "[DELAY]", "" ,
                                                "", "[DELAY]", "" ,
                                                "", "[DELAY]", "" ,
                                                "", "[DELAY]", "" ,
                                                "", "[DELAY]", "" ,
                                                "", "[KICK]", "" ,
                                                "", "[KICK]", "" ,
                                                "", "[KICK]", "" ,
                                                "", "[KICK]", "" ,
                                                "", "[KICK]", "" ,
                                                "", "[KICK]", "" ,
                                                "", "[KICK]", "" ,
                                                "", "[KICK]", "" ,
                                                "", "[FLYING KICK]", "" ,
                                                "", "[FLYING KICK]", "" ,
                                                "", "[FLYING KICK]", "" ,
                                                "", "[FLYING KICK]", "" ,
                                                "", "[FLYING KICK]", "" ,
                                                "", "[FLYING KICK]", "" ,
                                                "", "[FLYING KICK]", "" ,
                                                "", "[FLYING KICK]", "" };
        /// <summary>
        /// The standard trick list string scale used for pre compete trick info.
        /// </summary>
        private float trickListTitleScale = 0.3f;
        /// <summary>
        /// The vectors of the trick list strings.
        /// </summary>
        private Vector2[] trickListTitleVects;
        /// <summary>
        /// The standard trick list string scale used in competition screen.
        /// </summary>
        private float trickListScale = 0.2f;
        /// <summary>
        /// The vectors of the trick list strings.
        /// </summary>
        private Vector2[] trickListContactPointVects;
        /// <summary>
        /// The X center of the contact points.
        /// </summary>
        private float contactPointCentreX;
        /// <summary>
        /// The vectors of the trick list strings.
        /// </summary>
        private Vector2[] trickListFootPositionVects;
        /// <summary>
        /// The X center of the foot positions.
        /// </summary>
        private float footPositionCentreX;
        /// <summary>
        /// The vectors of the trick list strings.
        /// </summary>
        private Vector2[] trickListMoveTypeVects;
        /// <summary>
        /// The X center of the move types.
        /// </summary>
        private float moveTypeCentreX;
        /// <summary>
        /// The size of the basic trick list strings.
        /// </summary>
        private Vector2 wordSize;
        /// <summary>
        /// The relative y spacing of the strings wfithin the trick list.
        /// </summary>
        private float tricksListSpacing;

        #endregion
        #region Messages

        /// <summary>
        /// Message to be displayed i.e. NEW HIGH SCORE.
        /// </summary>
        private string message = "NEW RECORD";
        /// <summary>
        /// Second Message (optional).
        /// </summary>
        private string message2 = "";
        /// <summary>
        /// Scale of message string.
        /// </summary>
        private float messageScale = 0.9f;
        /// <summary>
        /// The global scale base messages.
        /// </summary>
        private float baseMessageScale = 0.9f;
        /// <summary>
        /// Color of the message.
        /// </summary>
        private Color messageColor = Color.Gold;
        /// <summary>
        /// Color of the message shadow.
        /// </summary>
        private Color messageShadowColor = Color.DarkBlue;
        /// <summary>
        /// Vector used to locate messageString.
        /// </summary>
        private Vector2 messageVect;
        /// <summary>
        /// Vector used to locate messageString - right hand message;
        /// </summary>
        private Vector2 messageVect2;
        /// <summary>
        /// Vector used to locate shadow.
        /// </summary>
        private Vector2 messageShadowVect;
        /// <summary>
        /// Vector used to locate shadow - right hand message;
        /// </summary>
        private Vector2 message2ShadowVect;
        /// <summary>
        /// Determines whether a documented timer should influence the state of the display.
        /// </summary>
        private bool timed = false;
        /// <summary>
        /// Determines whether a message will be drawn or not.
        /// </summary>
        private bool displayMessage;
        /// <summary>
        /// The timer in milliseconds the message should be displayed.
        /// </summary>
        private float messageTimer;
        /// <summary>
        /// Determines whether a message will flash or not.
        /// </summary>
        private bool isFlashing;
        /// <summary>
        /// Determines whether flashing message is on or not.
        /// </summary>
        private bool flashOn;
        /// <summary>
        /// Timer controlling flash speed.
        /// </summary>
        private float flashTimer;
        /// <summary>
        /// Draw Message method.
        /// </summary>
        private void drawMessage()
        {
            // Begins and ends its own batch, and only when a message is showing, so frames without
            // a message skip the batch entirely.
            if (displayMessage == true)
            {
                Game1.spriteBatch.Begin();
                // A flashing message is drawn only while flashOn is true. updateMessage toggles
                // flashOn every 500 ms, so the text blinks at that rate.
                if (isFlashing == true)
                {
                    if (flashOn == true)
                    {
                        #region
                        // The shadow is drawn before the text so the text covers it. createMessage
                        // puts the shadow 5 px above the text, while createTrickMessage puts it at
                        // the same spot.
                        Game1.spriteBatch.DrawString(Game1.font1, message, messageShadowVect, messageShadowColor, 0.0f, new Vector2(), messageScale, SpriteEffects.None, 0.0f);
                        Game1.spriteBatch.DrawString(Game1.font1, message, messageVect, messageColor, 0.0f, new Vector2(), messageScale, SpriteEffects.None, 0.0f);
                        // The second line is drawn even when empty. createMessage sets message2 to
                        // "", so nothing appears for those messages.
                        Game1.spriteBatch.DrawString(Game1.font1, message2, message2ShadowVect, messageShadowColor, 0.0f, new Vector2(), messageScale, SpriteEffects.None, 0.0f);
                        Game1.spriteBatch.DrawString(Game1.font1, message2, messageVect2, messageColor, 0.0f, new Vector2(), messageScale, SpriteEffects.None, 0.0f);
                        #endregion
                    }
                }
                else
                {
                    #region
                    // A steady message is drawn every frame until updateMessage or cancelMessage
                    // clears displayMessage.
                    Game1.spriteBatch.DrawString(Game1.font1, message, messageShadowVect, messageShadowColor, 0.0f, new Vector2(), messageScale, SpriteEffects.None, 0.0f);
                    Game1.spriteBatch.DrawString(Game1.font1, message, messageVect, messageColor, 0.0f, new Vector2(), messageScale, SpriteEffects.None, 0.0f);
                    Game1.spriteBatch.DrawString(Game1.font1, message2, message2ShadowVect, messageShadowColor, 0.0f, new Vector2(), messageScale, SpriteEffects.None, 0.0f);
                    Game1.spriteBatch.DrawString(Game1.font1, message2, messageVect2, messageColor, 0.0f, new Vector2(), messageScale, SpriteEffects.None, 0.0f);
                    #endregion
                }

                Game1.spriteBatch.End();
            }
        }

        #endregion
        
        #region Constructor

        /// <summary>
        /// Constructor for all the gameplay functions.
        /// </summary>
        /// <param name="PreGameHUD"></param>
        /// <param name="RecordSegment"></param>
        /// <param name="HackySackIcon"></param>
        /// <param name="GameHud"></param>
        /// <param name="TimerHud"></param>
        /// <param name="HudComponent"></param>
        /// <param name="PauseHUD"></param>
        /// <param name="PauseIcon"></param>
        /// <param name="ControllerMap"></param>
        /// <param name="Arrow"></param>
        public Gameplay(Texture2D PreGameHUD, Texture2D RecordSegment, Texture2D HackySackIcon, Texture2D GameHud, Texture2D TimerHud, Texture2D HudComponent,
                Texture2D PauseHUD, Texture2D PauseIcon, Texture2D ControllerMap, Texture2D Arrow, Texture2D FireWork, SoundEffect fire1, SoundEffect fire2, SoundEffect fire3)
        {
            // The load calls read Game1.graphics' viewport and measure text with Game1.font1, so
            // both must exist before this object is built. loadReplay stores hudComponent, which
            // setUp later needs for the freestyle and prompt panels.
            loadPreGameHUD(PreGameHUD, RecordSegment, HackySackIcon);
            loadGameHUD(GameHud, TimerHud);
            loadReplay(HudComponent);
            loadPauseHUD(PauseHUD, PauseIcon, ControllerMap, Arrow);
            // The firework engine gets the firework texture and the three sounds, and is driven
            // from the post-game stages.
            fireWorks = new FireWorkEngine(FireWork, fire1, fire2, fire3);
        }

        #endregion
        #region Methods

        #region Setup
        /// <summary>
        /// Load timer method.
        /// </summary>
        /// <param name="TimerCentre"></param>
        private void initialiseTimer(Vector2 TimerCentre)
        {
            // setUpTimer centres the first timer string on this point before the gameplay HUD
            // repositions it.
            timerCentre = TimerCentre;
        }

        /// <summary>
        /// Start up.
        /// </summary>
        public void setUp(GameTime gameTime)
        {
            // Game1.state is the game-wide state, separate from this class's own state field,
            // which is set to preGame further down.
            Game1.state = Game1.State.playingGame;
            Game1.player1.gameReset(gameTime);
            // 120 seconds is formatted as "2 : 00". The centring done inside setUpTimer is later
            // replaced by updateGameHUDVects, which setUpGamePlayHUD calls below.
            setUpTimer(120);
            // This must come before setUpGamePlayHUD and hackySack.setUp. It computes eventCode,
            // which the former uses to pick the score page and the latter receives as the
            // freestyle flag (eventCode > 1).
            setUpPreGameHUD();
            setUpGamePlayHUD();
            Game1.hackySack.setUp(eventCode > 1);
            // setUpGamePlayHUD has already positioned the combo and trick text against
            // freeStyleHudComponentRects. On the first session those rectangles are still empty,
            // so this call builds them and re-places the text.
            setUpFreeStyleHud();
            // Local phase starts at the intro; setUpPreGameHUD has already reset stage to 0 for
            // it.
            state = State.preGame;
            Game1.swishEnter.Play();
            Game1.ambient1.Play();
        }

        #endregion
        #region Update

        /// <summary>
        /// Main update.
        /// </summary>
        /// <param name="gameTime"></param>
        public void update(GameTime gameTime)
        {
            // The message timer and background animate every frame in every phase, even while the
            // pause menu is open.
            updateMessage(gameTime);
            Game1.background.update(gameTime);
            switch (state)
            {
                // During the intro the ball and player move but take no input, and the camera
                // follows the player's body axis.
                case State.preGame:
                    Game1.hackySack.update(gameTime, Game1.player1);
                    Game1.player1.updateWithoutControl(gameTime);
                    Game1.camera.update(Game1.player1.bodyAxis);
                    // The zoom is set after camera.update on every frame that updates the camera,
                    // in each of the three phases.
                    Game1.camera.getZoom = 0.01f;
                    // updatePreGameHUD returns true only once stage 3 has brought every score
                    // panel fully into view.
                    if (updatePreGameHUD(gameTime) == true)
                    {
                        state = State.playingGame;
                    }
                    break;
                case State.playingGame:
                    // While paused only the pause menu updates, so ball, player, camera and clock
                    // are frozen. Play resumes after updatePauseHUD's slide-out clears paused.
                    if (paused == true)
                    {
                        updatePauseHUD();

                    }
                    else if (Game1.controllingPlayers.buttonPressed(0, Buttons.Start) || Game1.controllingPlayers.current[0].IsConnected == false)
                    {
                        // Start or a disconnected first controller opens the pause menu. This is
                        // checked before any gameplay update, so the world does not advance on
                        // that frame.
                        pauseGame();
                    }
                    else
                    {
                        Game1.hackySack.update(gameTime, Game1.player1);
                        Game1.player1.update(gameTime);
                        Game1.camera.update(Game1.player1.bodyAxis);
                        Game1.camera.getZoom = 0.01f;

                        // In time trial this can end the session and switch to postGame on this
                        // very frame.
                        updateTimer(gameTime);
                        if (Game1.controllingPlayers.buttonPressed(0, Buttons.B))
                        {
                            // B ends the session. resetCurrentScore runs first so the run in
                            // progress is counted toward currentBestScore and the personal best
                            // before the results read them.
                            resetCurrentScore();
                            setUpPostGame();
                        }
                        else if (Game1.controllingPlayers.buttonPressed(0, Buttons.X))
                        {
                            // X presses are ignored while a HUD transition is running. Each
                            // accepted press advances hudState 0 → 1 → 2 and then wraps. Example:
                            // from 2 the press makes 3, which becomes 0, plays the enter sound and
                            // slides the panels back in.
                            if (alteringHud == false)
                            {
                                alteringHud = true;
                                hudState++;
                                if (hudState > 2)
                                {
                                    hudState = 0;
                                }
                                if (hudState == 0)
                                {
                                    // The enter sound plays when returning to the full HUD and the
                                    // exit sound when hiding it; the transparent step is silent.
                                    Game1.swishEnter.Play();
                                }
                                else if (hudState == 2)
                                {
                                    Game1.swishExit.Play();
                                }
                            }
                        }

                        // alterHud runs every frame until the chosen transition reports completion
                        // and clears alteringHud.
                        if (alteringHud == true)
                        {
                            alterHud();
                        }
                    }
                    break;
                case State.postGame:
                    // After the session the world keeps moving without input while updatePostGame
                    // drives the results sequence.
                    Game1.hackySack.update(gameTime, Game1.player1);
                    Game1.player1.updateWithoutControl(gameTime);
                    Game1.camera.update(Game1.player1.bodyAxis);
                    Game1.camera.getZoom = 0.01f;
                    updatePostGame(gameTime);
                    break;
            }
        }

        #endregion
        #region Draw

        /// <summary>
        /// Main draw.
        /// </summary>
        public void draw()
        {
            // The world is drawn in layers, each batch painting over the last: the background with
            // the camera transform, its animation in screen space, then player and ball with the
            // camera transform again. The message and HUD come last so they sit above the world.
            Game1.spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.camera.getTransform);
            Game1.background.draw();
            Game1.spriteBatch.End();
            // A plain Begin draws the background animation in screen space, unaffected by the
            // camera.
            Game1.spriteBatch.Begin();
            Game1.background.drawBackgroundAnimation();
            Game1.spriteBatch.End();
            Game1.spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.camera.getTransform);
            Game1.player1.draw();
            Game1.hackySack.draw();
            Game1.spriteBatch.End();
            // The message is drawn before the HUD, so HUD panels cover it where they overlap.
            drawMessage();
            switch (state)
            {
                // Both HUDs are drawn in the intro. The score panels stay off screen until stage 3
                // slides them in. WR, FR and the two record scores share their position fields
                // with the intro panel, so during stages 0–2 both methods draw them at the same
                // spot.
                case State.preGame:
                    drawPreGameHUD();
                    drawGamePlayHUD();
                    break;
                case State.playingGame:
                    drawGamePlayHUD();
                    // The A, B and X button prompts are shown only during live play.
                    Game1.buttonKey.drawA(Game1.spriteBatch);
                    Game1.buttonKey.drawB(Game1.spriteBatch);
                    Game1.buttonKey.drawX(Game1.spriteBatch);
                    // The pause menu is drawn last so it covers the play HUD and prompts.
                    if (paused == true)
                    {
                        drawPauseHUD();
                    }
                    break;
                case State.postGame:
                    // The play HUD is drawn first because post-game stage 0 is still sliding it
                    // out; the results then draw over it.
                    drawGamePlayHUD();
                    drawPostGame();
                    break;
            }
        }

        #endregion

        #region Timer (Common)
        #region Timer

        /// <summary>
        /// Set up timer variables.
        /// </summary>
        /// <param name="Time"></param>
        private void setUpTimer(int Time)
        {
            // timer counts the milliseconds left in the current second. The label shows minutes,
            // then seconds padded to two digits. Example: 65 gives "1 : 05" and 120 gives "2 :
            // 00".
            timer = 1000;
            secondsLeft = Time;
            int minutes = secondsLeft / 60;
            int seconds = secondsLeft % 60;
            timerString = minutes.ToString() + " : " + (seconds < 10 ? "0" + seconds.ToString() : seconds.ToString());
            // Centred on timerCentre: half the scaled text size is taken off each coordinate.
            timerStringVect = Game1.font1.MeasureString(timerString) * timerScale;
            timerStringVect.X = timerCentre.X - (timerStringVect.X / 2);
            timerStringVect.Y = timerCentre.Y - (timerStringVect.Y / 2);
        }

        /// <summary>
        /// Update timer.
        /// </summary>
        /// <param name="gameTime"></param>
        private void updateTimer(GameTime gameTime)
        {
            // Only time trial counts down; in endurance the clock keeps its start value, and
            // drawGamePlayHUD does not draw it.
            if (Game1.timeTrial == true)
            {
                // The second is renewed by adding 1000 rather than resetting, so overshoot carries
                // over. Example: 10 ms left and a 16 ms frame gives −6, then 994. At most one
                // second is taken off per call.
                timer -= gameTime.ElapsedGameTime.Milliseconds;
                if (timer <= 0)
                {
                    timer += 1000;
                    secondsLeft--;
                    int minutes = secondsLeft / 60;
                    int seconds = secondsLeft % 60;
                    timerString = minutes.ToString() + " : " + (seconds < 10 ? "0" + seconds.ToString() : seconds.ToString());
                    updateTimerStringVect();
                    // When the clock reaches zero the session ends exactly as if B had been
                    // pressed.
                    if (secondsLeft <= 0)
                    {
                        resetCurrentScore();
                        setUpPostGame();

                    }
                }
            }
        }

        /// <summary>
        /// Update the timer.
        /// </summary>
        private void updateTimerStringVect()
        {
            // The label is right-aligned at 90% of the scaled timer panel width and centred
            // vertically in it, the same rule updateHUDTimerVects uses.
            timerStringVect = Game1.font1.MeasureString(timerString) * timerScale;
            timerStringVect.X = gameTimerHudVect.X + gameTimerHud.Width * preGameHudScale * 0.9f - timerStringVect.X;
            timerStringVect.Y = gameTimerHudVect.Y + gameTimerHud.Height * preGameHudScale * 0.5f - (timerStringVect.Y / 2);
        }

        /// <summary>
        /// DrawTimer.
        /// </summary>
        private void drawTimer()
        {
            // Drawn inside drawGamePlayHUD's batch. The panel is tinted with gamePlayHudColor and
            // the text with HUDtextStringColor, so it follows the HUD transparency.
            Game1.spriteBatch.Draw(gameTimerHud, gameTimerHudVect, null, gamePlayHudColor, 0.0f, new Vector2(), preGameHudScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, timerString, timerStringVect, HUDtextStringColor, 0.0f, new Vector2(), timerScale, SpriteEffects.None, 0.0f);
        }

        #endregion
        #endregion
        #region Freestyle UI Elements

        #region Setup

        /// <summary>
        /// Set up method for the freestyle element.
        /// </summary>
        private void setUpFreeStyleHud()
        {
            // The upper panel starts just off the left edge. Its Y is 80% of the height minus two
            // scaled panel heights (preGameHudScale and replayHudScale are both 0.5), so the lower
            // panel ends at 80% of the height, level with the timer panel's bottom.
            freeStyleHudComponentRects[0] = new Rectangle((int)(Game1.graphics.GraphicsDevice.Viewport.X - (hudComponent.Width * replayHudScale)),
                (int)(Game1.graphics.GraphicsDevice.Viewport.Height * 0.8f - (hudComponent.Height * preGameHudScale * 2)),
                (int)(hudComponent.Width * replayHudScale), (int)(hudComponent.Height * replayHudScale));
            // The second panel sits directly under the first and shares its X in every later move.
            freeStyleHudComponentRects[1] = new Rectangle(freeStyleHudComponentRects[0].X, freeStyleHudComponentRects[0].Bottom,
                (int)(hudComponent.Width * replayHudScale), (int)(hudComponent.Height * replayHudScale));
            updateFreestyleHUDVects();
        }
        /// <summary>
        /// Reset method for the freestyle component.
        /// </summary>
        private void resetFreestyleHud()
        {
            // Not the same method as the public resetFreeStyleHud, whose name differs only in a
            // capital S. This one moves the rectangles back off the left edge and re-places their
            // text.
            freeStyleHudComponentRects[0].X = (Game1.graphics.GraphicsDevice.Viewport.X - freeStyleHudComponentRects[0].Width);
            freeStyleHudComponentRects[1].X = freeStyleHudComponentRects[0].X;
            updateFreestyleHUDVects();
        }

        #endregion
        #region HUD Navigation

        /// <summary>
        /// Exit animation coordinates.
        /// </summary>
        /// <returns></returns>
        private bool exitFreeStyleHUD()
        {
            // Slides left 20 px per call. Once the right edge is past the viewport's left edge,
            // both rectangles snap to sit just off screen and true is returned.
            freeStyleHudComponentRects[0].X -= 20;
            freeStyleHudComponentRects[1].X = freeStyleHudComponentRects[0].X;
            if (freeStyleHudComponentRects[0].Right < Game1.graphics.GraphicsDevice.Viewport.X)
            {
                freeStyleHudComponentRects[0].X = (Game1.graphics.GraphicsDevice.Viewport.X - freeStyleHudComponentRects[0].Width);
                freeStyleHudComponentRects[1].X = freeStyleHudComponentRects[0].X;
                updateFreestyleHUDVects();
                return true;
            }
            else
            {
                updateFreestyleHUDVects();
                return false;
            }
        }
        /// <summary>
        /// Enter animation coordinates.
        /// </summary>
        private bool enterFreeStyleHUD()
        {
            // Slides right 20 px per call until X reaches 10% of the width, then clamps. Example:
            // 1280 wide, 150 px panel starting at −150: after 14 calls X is 130, clamped to 128.
            freeStyleHudComponentRects[0].X += 20;
            freeStyleHudComponentRects[1].X = freeStyleHudComponentRects[0].X;
            if (freeStyleHudComponentRects[0].X >= Game1.graphics.GraphicsDevice.Viewport.Width * 0.1f)
            {
                freeStyleHudComponentRects[0].X = (int)(Game1.graphics.GraphicsDevice.Viewport.Width * 0.1f);
                freeStyleHudComponentRects[1].X = freeStyleHudComponentRects[0].X;
                updateFreestyleHUDVects();
                return true;
            }
            else
            {
                updateFreestyleHUDVects();
                return false;
            }
        }

        #endregion
        #region Updates

        /// <summary>
        /// Reset freestyle hud attributes.
        /// </summary>
        public void resetFreeStyleHud()
        {
            // Zeroes the combo and clears the trick name. updateComboCount(0) just rebuilds the
            // "VARIETY BONUS X0" text and its centring.
            comboCount = 0;
            updateComboCount(0);
            updateTrick("");
        }

        /// <summary>
        /// Update combo count.
        /// </summary>
        /// <param name="amount"></param>
        public void updateComboCount(int amount)
        {
            // The amount is added, then the label is rebuilt and centred in the upper panel.
            // Example: comboCount 2 with amount 1 shows "VARIETY BONUS X3". A negative amount
            // lowers the count.
            comboCount += amount;
            comboCountString = "VARIETY BONUS X" + comboCount;
            comboCountVect = Game1.font1.MeasureString(comboCountString) * freestyleStringScale;
            comboCountVect.X = freeStyleHudComponentRects[0].Center.X - comboCountVect.X / 2;
            comboCountVect.Y = freeStyleHudComponentRects[0].Center.Y - comboCountVect.Y / 2;
        }
        /// <summary>
        /// Update the trick string.
        /// </summary>
        /// <param name="Trick"></param>
        public void updateTrick(string Trick)
        {
            // The trick name is centred in the lower panel; an empty string clears it.
            trickString = Trick;
            trickStringVect = Game1.font1.MeasureString(trickString) * freestyleStringScale;
            trickStringVect.X = freeStyleHudComponentRects[1].Center.X - trickStringVect.X / 2;
            trickStringVect.Y = freeStyleHudComponentRects[1].Center.Y - trickStringVect.Y / 2;
        }
        /// <summary>
        /// Update Methods for the freestyle strings.
        /// </summary>
        private void updateFreestyleHUDVects()
        {
            // Recentres both freestyle strings on their panels. The enter and exit slides call it
            // every frame so the text moves with the panels.
            comboCountVect = Game1.font1.MeasureString(comboCountString) * freestyleStringScale;
            comboCountVect.X = freeStyleHudComponentRects[0].Center.X - comboCountVect.X / 2;
            comboCountVect.Y = freeStyleHudComponentRects[0].Center.Y - comboCountVect.Y / 2;
            trickStringVect = Game1.font1.MeasureString(trickString) * freestyleStringScale;
            trickStringVect.X = freeStyleHudComponentRects[1].Center.X - trickStringVect.X / 2;
            trickStringVect.Y = freeStyleHudComponentRects[1].Center.Y - trickStringVect.Y / 2;
        }

        #endregion
        #region Draw

        /// <summary>
        /// Draw the freestyle element.
        /// </summary>
        private void drawFreeStyleComponent()
        {
            // Drawn inside drawGamePlayHUD's batch. The rectangle form of Draw stretches the
            // texture to each rectangle, and gamePlayHudColor applies the current transparency.
            for (int i = 0; i < freeStyleHudComponentRects.Length; i++)
            {
                Game1.spriteBatch.Draw(hudComponent, freeStyleHudComponentRects[i], null, gamePlayHudColor, 0.0f, new Vector2(), SpriteEffects.None, 0.0f);
            }
            Game1.spriteBatch.DrawString(Game1.font1, comboCountString, comboCountVect, HUDtextStringColor, 0.0f, new Vector2(), freestyleStringScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, trickString, trickStringVect, HUDtextStringColor, 0.0f, new Vector2(), freestyleStringScale, SpriteEffects.None, 0.0f);

        }
        #endregion

        #endregion
        #region HUD Transition

        /// <summary>
        /// Alter the state of the HUD.
        /// </summary>
        private void alterHud()
        {
            // Case 0 slides everything in and case 2 slides it out; both finish only when their
            // slide reports completion. Case 1 sets transparency at once and finishes on the same
            // frame.
            switch (hudState)
            {
                case 0:
                    if (enterFullHUD())
                    {
                        alteringHud = false;
                    }
                    break;
                case 1:
                    alteringHud = false;
                    makeHUDTransparent();
                    break;
                case 2:
                    if (exitFullHUD())
                    {
                        alteringHud = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Used to reset the HUD.
        /// </summary>
        private void resetHUD()
        {
            // Used at session setup: any transition is cancelled and the HUD returns to full,
            // opaque mode.
            alteringHud = false;
            hudState = 0;
            makeHUDOpaque();
        }

        /// <summary>
        /// Used to update the Hud transparency.
        /// </summary>
        /// <param name="increaseTransparency"></param>
        private void updateHudTransparency(bool increaseTransparency)
        {
            // Moves the panel alpha one step per call. The guards keep the byte from wrapping,
            // since 0 − 1 would become 255.
            if (increaseTransparency == true)
            {
                if(gamePlayHudColor.A > 0) { gamePlayHudColor.A -= 1; }
            }
            else
            {
                if(gamePlayHudColor.A < 255) { gamePlayHudColor.A += 1; }
            }
        }

        /// <summary>
        /// Used to transition the HUD transparent.
        /// </summary>
        private bool transitionHUDTransparent()
        {
            // Lowers the panel alpha one step per call, from 255 down to 175 (80 calls), with both
            // text colours following it. Returns true once alpha is at or below 175.
            if (gamePlayHudColor.A > 175)
            {
                gamePlayHudColor.A -= 1;
                HUDTitleStringColor.A = gamePlayHudColor.A;
                HUDtextStringColor.A = gamePlayHudColor.A;
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Used to make the HUD transparent.
        /// </summary>
        private void makeHUDTransparent()
        {
            // Sets alpha 175 on the panel colour and both text colours in one step; the RGB
            // channels are left unchanged.
            gamePlayHudColor.A = 175;
            HUDTitleStringColor.A = 175;
            HUDtextStringColor.A = 175;
        }
        /// <summary>
        /// Used to make the HUD opaque.
        /// </summary>
        private void makeHUDOpaque()
        {
            // Restores full alpha on the panel colour and both text colours.
            gamePlayHudColor.A = 255;
            HUDTitleStringColor.A = 255;
            HUDtextStringColor.A = 255;
        }

        #endregion
        #region Gameplay HUD Elements

        #region General management
        /// <summary>
        /// Load method responsible for the groups of elements in the gameplay HUD.
        /// </summary>
        /// <param name="GameHUD"></param>
        /// <param name="TimerHud"></param>
        private void loadGameHUD(Texture2D GameHUD, Texture2D TimerHud)
        {
            // The left panel starts one scaled width off the left edge. The right panel and the
            // timer panel start at the viewport's right edge. Both score panels have their top at
            // 20% of the height, and the timer panel's bottom is at 80%.
            gameHUD = GameHUD;
            gameHudVect1.Y = Game1.graphics.GraphicsDevice.Viewport.Height * 0.2f;
            gameHudVect1.X = -gameHUD.Width * preGameHudScale;
            gameHudVect2.Y = Game1.graphics.GraphicsDevice.Viewport.Height * 0.2f;
            gameHudVect2.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Right;
            gameTimerHud = TimerHud;
            gameTimerHudVect.Y = Game1.graphics.GraphicsDevice.Viewport.Height * 0.8f - gameTimerHud.Height * preGameHudScale;
            gameTimerHudVect.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Right;
        }
        /// <summary>
        /// Used to prepare the pregameHUD variables, updated once per gameplay session.
        /// </summary>
        private void setUpGamePlayHUD()
        {
            // Resets the session scores. This depends on eventCode, which setUpPreGameHUD has
            // already set in setUp.
            newHighScore = false;
            currentScore = 0;
            currentScoreString = currentScore.ToString();
            currentBestScore = 0;
            // Opens the score page for this event filtered to the player's gamertag, and reads the
            // personal best from it.
            Game1.title.highScoresUI.setUpPageWithGamertag(eventCode, Game1.controllingPlayers.returnGamer[0].Gamertag);
            personalBest = Game1.title.highScoresUI.getGamerScore(Game1.controllingPlayers.returnGamer[0].Gamertag);
            personalBestScoreString = personalBest.ToString();
            // The panels are returned off screen and every string is recomputed against those
            // positions, so the text travels with them when they enter.
            gameHudVect1.X = -gameHUD.Width * preGameHudScale;
            gameHudVect2.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Right;
            gameTimerHudVect.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Right;
            updateGameHUDVects();
            resetFreeStyleHud();
            resetHUD();
        }
        #endregion
        #region Navigation

        /// <summary>
        /// Used to enter the full hud.
        /// </summary>
        private bool enterFullHUD()
        {
            // All four steps run before the test, because each result is stored first. Every
            // element therefore moves every frame, and none waits for another to arrive; the
            // method is true only when all four are in place.
            bool hud1 = false;
            bool hud2 = false;
            bool hudTime = false;
            bool freeStyleHud = false;

            hud1 = enterHUD1();
            hud2 = enterHUD2();
            hudTime = enterHUDTimer();
            freeStyleHud = enterFreeStyleHUD();

            if (hud1 == true && hud2 == true && hudTime == true && freeStyleHud == true) { return true; }
            else return false;
        }
        /// <summary>
        /// Used to enter hud 1.
        /// </summary>
        private bool enterHUD1()
        {
            // +20 px per call until X reaches 10% of the width. Example: 1280 wide gives a stop at
            // 128.
            gameHudVect1.X += 20;
            if (gameHudVect1.X >= Game1.graphics.GraphicsDevice.Viewport.Width * 0.1f)
            {
                gameHudVect1.X = Game1.graphics.GraphicsDevice.Viewport.Width * 0.1f;
                updateHUD1Vects();
                return true;
            }
            else
            {
                updateHUD1Vects();
                return false;
            }
        }
        /// <summary>
        /// used to enter hud 2.
        /// </summary>
        private bool enterHUD2()
        {
            // −20 px per call until the right edge reaches 90% of the width. Example: 1280 wide
            // with a 200 px scaled panel stops at 1152 − 200 = 952.
            gameHudVect2.X -= 20;
            if (gameHudVect2.X <= Game1.graphics.GraphicsDevice.Viewport.Width * 0.9f - gameHUD.Width * preGameHudScale)
            {
                gameHudVect2.X = Game1.graphics.GraphicsDevice.Viewport.Width * 0.9f - gameHUD.Width * preGameHudScale;
                updateHUD2Vects();
                return true;
            }
            else
            {
                updateHUD2Vects();
                return false;
            }
        }
        /// <summary>
        /// Used to update hud 3.
        /// </summary>
        private bool enterHUDTimer()
        {
            // The timer panel follows the same rule as the right panel, using its own texture
            // width.
            gameTimerHudVect.X -= 20;
            if (gameTimerHudVect.X <= Game1.graphics.GraphicsDevice.Viewport.Width * 0.9f - gameTimerHud.Width * preGameHudScale)
            {
                gameTimerHudVect.X = Game1.graphics.GraphicsDevice.Viewport.Width * 0.9f - gameTimerHud.Width * preGameHudScale;
                updateHUDTimerVects();
                return true;
            }
            else
            {
                updateHUDTimerVects();
                return false;
            }
        }

        /// <summary>
        /// Used to exit the full hud.
        /// </summary>
        private bool exitFullHUD()
        {
            // Mirror of enterFullHUD. Once everything is off screen opacity is restored, so a
            // later re-entry after hiding shows the HUD fully opaque.
            bool hud1 = false;
            bool hud2 = false;
            bool hudTime = false;
            bool freeStyleHud = false;

            hud1 = exitHUD1();
            hud2 = exitHUD2();
            hudTime = exitHUDTimer();
            freeStyleHud = exitFreeStyleHUD();

            if (hud1 == true && hud2 == true && hudTime == true && freeStyleHud == true)
            {
                makeHUDOpaque();
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Used to exit hud 1.
        /// </summary>
        private bool exitHUD1()
        {
            // −20 px per call until the right edge is at or left of 0, then snaps to one scaled
            // width off screen.
            gameHudVect1.X -= 20;
            if (gameHudVect1.X + gameHUD.Width * preGameHudScale <= 0)
            {
                gameHudVect1.X = -gameHUD.Width * preGameHudScale;
                updateHUD1Vects();
                return true;
            }
            else
            {
                updateHUD1Vects();
                return false;
            }
        }
        /// <summary>
        /// Used to exit hud 2.
        /// </summary>
        private bool exitHUD2()
        {
            // +20 px per call until X reaches the viewport width, then snaps to the right edge of
            // the bounds.
            gameHudVect2.X += 20;
            if (gameHudVect2.X >= Game1.graphics.GraphicsDevice.Viewport.Width)
            {
                gameHudVect2.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Right;
                updateHUD2Vects();
                return true;
            }
            else
            {
                updateHUD2Vects();
                return false;
            }
        }
        /// <summary>
        /// Used to exit huds 3.
        /// </summary>
        private bool exitHUDTimer()
        {
            // The timer panel leaves the same way as the right panel.
            gameTimerHudVect.X += 20;
            if (gameTimerHudVect.X >= Game1.graphics.GraphicsDevice.Viewport.Width)
            {
                gameTimerHudVect.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Right;
                updateHUDTimerVects();
                return true;
            }
            else
            {
                updateHUDTimerVects();
                return false;
            }
        }
        #endregion
        #region Updates

        /// <summary>
        /// Vect updates.
        /// </summary>
        private void updateGameHUDVects()
        {
            // Recomputes every string in both panels and the timer. The left panel holds WR and FR
            // rows, the right panel PB and CS. Labels are centred at 20% of the scaled width and
            // values right-aligned at 90%. Example: a 200 px panel at X 128 centres labels at 168
            // and ends values at 308.
            WRVect = Game1.font1.MeasureString(WR) * WRScale;
            WRVect.X = gameHudVect1.X + gameHUD.Width * preGameHudScale * 0.2f - WRVect.X / 2;
            // The upper and lower rows sit at fixed fractions of the scaled panel height, and each
            // string is centred vertically on its row.
            WRVect.Y = gameHudVect1.Y + gameHUD.Height * preGameHudScale * 0.2631f - WRVect.Y / 2;
            worldRecordScoreVect = Game1.font1.MeasureString(worldRecordScore) * worldRecordScoreScale;
            worldRecordScoreVect.X = gameHudVect1.X + gameHUD.Width * preGameHudScale * 0.9f - worldRecordScoreVect.X;
            worldRecordScoreVect.Y = gameHudVect1.Y + gameHUD.Height * preGameHudScale * 0.2631f - worldRecordScoreVect.Y / 2;

            FRVect = Game1.font1.MeasureString(FR) * FRScale;
            FRVect.X = gameHudVect1.X + gameHUD.Width * preGameHudScale * 0.2f - FRVect.X / 2;
            FRVect.Y = gameHudVect1.Y + gameHUD.Height * preGameHudScale * 0.7368f - FRVect.Y / 2;
            friendRecordScoreVect = Game1.font1.MeasureString(friendRecordScore) * friendRecordScoreScale;
            friendRecordScoreVect.X = gameHudVect1.X + gameHUD.Width * preGameHudScale * 0.9f - friendRecordScoreVect.X;
            friendRecordScoreVect.Y = gameHudVect1.Y + gameHUD.Height * preGameHudScale * 0.7368f - friendRecordScoreVect.Y / 2;

            // PB uses WRScale and CS uses FRScale so the right panel's labels match the left
            // panel's sizes.
            PBVect = Game1.font1.MeasureString(PB) * WRScale;
            PBVect.X = gameHudVect2.X + gameHUD.Width * preGameHudScale * 0.2f - PBVect.X / 2;
            PBVect.Y = gameHudVect2.Y + gameHUD.Height * preGameHudScale * 0.2631f - PBVect.Y / 2;
            personalBestScoreVect = Game1.font1.MeasureString(personalBestScoreString) * worldRecordScoreScale;
            personalBestScoreVect.X = gameHudVect2.X + gameHUD.Width * preGameHudScale * 0.9f - personalBestScoreVect.X;
            personalBestScoreVect.Y = gameHudVect2.Y + gameHUD.Height * preGameHudScale * 0.2631f - personalBestScoreVect.Y / 2;

            CSVect = Game1.font1.MeasureString(CS) * FRScale;
            CSVect.X = gameHudVect2.X + gameHUD.Width * preGameHudScale * 0.2f - CSVect.X / 2;
            CSVect.Y = gameHudVect2.Y + gameHUD.Height * preGameHudScale * 0.7368f - CSVect.Y / 2;
            currentScoreVect = Game1.font1.MeasureString(currentScoreString) * friendRecordScoreScale;
            currentScoreVect.X = gameHudVect2.X + gameHUD.Width * preGameHudScale * 0.9f - currentScoreVect.X;
            currentScoreVect.Y = gameHudVect2.Y + gameHUD.Height * preGameHudScale * 0.7368f - currentScoreVect.Y / 2;

            timerStringVect = Game1.font1.MeasureString(timerString) * timerScale;
            timerStringVect.X = gameTimerHudVect.X + gameTimerHud.Width * preGameHudScale * 0.9f - timerStringVect.X;
            timerStringVect.Y = gameTimerHudVect.Y + gameTimerHud.Height * preGameHudScale * 0.5f - (timerStringVect.Y / 2);
        }
        /// <summary>
        /// Update hud 1 only.
        /// </summary>
        private void updateHUD1Vects()
        {
            // Repositions the left panel's strings only, called on each frame of its slide.
            // Because WR, FR and the record scores share fields with the intro panel, this also
            // pulls them off that panel.
            WRVect = Game1.font1.MeasureString(WR) * WRScale;
            WRVect.X = gameHudVect1.X + gameHUD.Width * preGameHudScale * 0.2f - WRVect.X / 2;
            WRVect.Y = gameHudVect1.Y + gameHUD.Height * preGameHudScale * 0.2631f - WRVect.Y / 2;
            worldRecordScoreVect = Game1.font1.MeasureString(worldRecordScore) * worldRecordScoreScale;
            worldRecordScoreVect.X = gameHudVect1.X + gameHUD.Width * preGameHudScale * 0.9f - worldRecordScoreVect.X;
            worldRecordScoreVect.Y = gameHudVect1.Y + gameHUD.Height * preGameHudScale * 0.2631f - worldRecordScoreVect.Y / 2;
            FRVect = Game1.font1.MeasureString(FR) * FRScale;
            FRVect.X = gameHudVect1.X + gameHUD.Width * preGameHudScale * 0.2f - FRVect.X / 2;
            FRVect.Y = gameHudVect1.Y + gameHUD.Height * preGameHudScale * 0.7368f - FRVect.Y / 2;
            friendRecordScoreVect = Game1.font1.MeasureString(friendRecordScore) * friendRecordScoreScale;
            friendRecordScoreVect.X = gameHudVect1.X + gameHUD.Width * preGameHudScale * 0.9f - friendRecordScoreVect.X;
            friendRecordScoreVect.Y = gameHudVect1.Y + gameHUD.Height * preGameHudScale * 0.7368f - friendRecordScoreVect.Y / 2;
        }
        /// <summary>
        /// Update hud 2 only.
        /// </summary>
        private void updateHUD2Vects()
        {
            // Repositions the right panel's PB and CS rows only, called on each frame of its
            // slide.
            PBVect = Game1.font1.MeasureString(PB) * WRScale;
            PBVect.X = gameHudVect2.X + gameHUD.Width * preGameHudScale * 0.2f - PBVect.X / 2;
            PBVect.Y = gameHudVect2.Y + gameHUD.Height * preGameHudScale * 0.2631f - PBVect.Y / 2;
            personalBestScoreVect = Game1.font1.MeasureString(personalBestScoreString) * worldRecordScoreScale;
            personalBestScoreVect.X = gameHudVect2.X + gameHUD.Width * preGameHudScale * 0.9f - personalBestScoreVect.X;
            personalBestScoreVect.Y = gameHudVect2.Y + gameHUD.Height * preGameHudScale * 0.2631f - personalBestScoreVect.Y / 2;
            CSVect = Game1.font1.MeasureString(CS) * FRScale;
            CSVect.X = gameHudVect2.X + gameHUD.Width * preGameHudScale * 0.2f - CSVect.X / 2;
            CSVect.Y = gameHudVect2.Y + gameHUD.Height * preGameHudScale * 0.7368f - CSVect.Y / 2;
            currentScoreVect = Game1.font1.MeasureString(currentScoreString) * friendRecordScoreScale;
            currentScoreVect.X = gameHudVect2.X + gameHUD.Width * preGameHudScale * 0.9f - currentScoreVect.X;
            currentScoreVect.Y = gameHudVect2.Y + gameHUD.Height * preGameHudScale * 0.7368f - currentScoreVect.Y / 2;
        }
        /// <summary>
        /// Update the timerht string.
        /// </summary>
        private void updateHUDTimerVects()
        {
            // Repositions the timer label only, called on each frame of the timer panel's slide.
            timerStringVect = Game1.font1.MeasureString(timerString) * timerScale;
            timerStringVect.X = gameTimerHudVect.X + gameTimerHud.Width * preGameHudScale * 0.9f - timerStringVect.X;
            timerStringVect.Y = gameTimerHudVect.Y + gameTimerHud.Height * preGameHudScale * 0.5f - (timerStringVect.Y / 2);
        }
        #endregion
        #region Draw

        /// <summary>
        /// used to draw the gameplay screen.
        /// </summary>
        private void drawGamePlayHUD()
        {
            // Opens its own batch. The timer and freestyle helpers draw inside it before End, so
            // they must not begin a batch themselves.
            Game1.spriteBatch.Begin();
            Game1.spriteBatch.Draw(gameHUD, gameHudVect1, null, gamePlayHudColor, 0.0f, new Vector2(), preGameHudScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.Draw(gameHUD, gameHudVect2, null, gamePlayHudColor, 0.0f, new Vector2(), preGameHudScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, WR, WRVect, HUDTitleStringColor, 0.0f, new Vector2(), WRScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, worldRecordScore, worldRecordScoreVect, HUDtextStringColor, 0.0f, new Vector2(), worldRecordScoreScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, FR, FRVect, HUDTitleStringColor, 0.0f, new Vector2(), FRScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, friendRecordScore, friendRecordScoreVect, HUDtextStringColor, 0.0f, new Vector2(), friendRecordScoreScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, PB, PBVect, HUDTitleStringColor, 0.0f, new Vector2(), WRScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, personalBestScoreString, personalBestScoreVect, HUDtextStringColor, 0.0f, new Vector2(), worldRecordScoreScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, CS, CSVect, HUDTitleStringColor, 0.0f, new Vector2(), FRScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, currentScoreString, currentScoreVect, HUDtextStringColor, 0.0f, new Vector2(), friendRecordScoreScale, SpriteEffects.None, 0.0f);
            #region Timer
            {
                // The timer panel is drawn only in time trial.
                if (Game1.timeTrial == true)
                {
                    drawTimer();
                }
            }
            #endregion
            #region Freestyle HUD Elements
            {
                // The freestyle panels are drawn only for freestyle events (eventCode 2 or 3).
                if (eventCode > 1) { drawFreeStyleComponent(); }
            }
            #endregion
            Game1.spriteBatch.End();
        }
        #endregion

        #endregion
        #region Update Scores
        #region Updates

        /// <summary>
        /// Used to reset the currentScore variables for a new event.
        /// </summary>
        public void resetCurrentScore()
        {
            // Called when a run ends. The session best rises only if this run beats it, and the
            // personal best only if it also beats that. Example: PB 10, runs of 8 then 12: the
            // first sets best 8, the second sets best 12, raises PB to 12 and flags newHighScore.
            if (currentScore > currentBestScore)
            {
                currentBestScore = currentScore;
                if (currentScore > personalBest)
                {
                    newHighScore = true;
                    personalBest = currentScore;
                    updatePersonalBestVect();
                }
            }
            // The running score goes back to zero and its text is re-aligned, whether or not a
            // best was set.
            currentScore = 0;
            updateCurrentScoreVect();
        }
        /// <summary>
        /// Used to add to the currentScore.
        /// </summary>
        /// <param name="score"></param>
        public void updateCurrentScore(int score)
        {
            // Adds raw points, with no combo multiplier.
            currentScore += score;
            updateCurrentScoreVect();
        }
        /// <summary>
        /// Update current score and scales with freestyle combo.
        /// </summary>
        /// <param name="score"></param>
        public void updateCurrentScoreCombo(int score)
        {
            // Points are multiplied by the current combo. Example: 1 point at comboCount 3 adds 3;
            // at comboCount 0 nothing is added.
            currentScore += score * comboCount;
            updateCurrentScoreVect();
        }
        /// <summary>
        /// Update Vect.
        /// </summary>
        private void updateCurrentScoreVect()
        {
            // Rebuilds the score text and right-aligns it at 90% of the right panel, on the lower
            // row.
            currentScoreString = currentScore.ToString();
            currentScoreVect = Game1.font1.MeasureString(currentScoreString) * friendRecordScoreScale;
            currentScoreVect.X = gameHudVect2.X + gameHUD.Width * preGameHudScale * 0.9f - currentScoreVect.X;
            currentScoreVect.Y = gameHudVect2.Y + gameHUD.Height * preGameHudScale * 0.7368f - (currentScoreVect.Y / 2);
        }
        /// <summary>
        /// Update Vect.
        /// </summary>
        private void updatePersonalBestVect()
        {
            // Rebuilds the personal-best text on the right panel's upper row, using the same
            // alignment rule.
            personalBestScoreString = personalBest.ToString();
            personalBestScoreVect = Game1.font1.MeasureString(personalBestScoreString) * worldRecordScoreScale;
            personalBestScoreVect.X = gameHudVect2.X + gameHUD.Width * preGameHudScale * 0.9f - personalBestScoreVect.X;
            personalBestScoreVect.Y = gameHudVect2.Y + gameHUD.Height * preGameHudScale * 0.2631f - (personalBestScoreVect.Y / 2);
        }

        #endregion
        #endregion
        #region PreGame HUD Elements

        #region Setup

        /// <summary>
        /// Load the preGameHUD with textures.
        /// </summary>
        /// <param name="PreGameHud"></param>
        /// <param name="RecordSegment"></param>
        /// <param name="HackySackIcon"></param>
        private void loadPreGameHUD(Texture2D PreGameHud, Texture2D RecordSegment, Texture2D HackySackIcon)
        {
            // The panel is centred horizontally with its bottom at 90% of the height. Width / 2 is
            // integer division before scaling; example: width 801 gives 400 × 0.5 = 200.
            preGameHUD = PreGameHud;
            preGameHudVect.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - preGameHUD.Width / 2 * preGameHudScale;
            preGameHudVect.Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Height * 0.9f - preGameHUD.Height * preGameHudScale;

            recordSegment = RecordSegment;
            // The record segment sits just below 60% of the panel height; its X is set each
            // session in setUpPreGameHUD.
            recordSegmentVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.6f + 1;

            // The icon is drawn at the panel's top-left corner.
            hackySackIcon = HackySackIcon;
            hackySackIconVect.X = preGameHudVect.X;
            hackySackIconVect.Y = preGameHudVect.Y;
            // The event title starts at 20% of the panel width and is centred on 20% of its
            // height.
            eventTypeVect = Game1.font1.MeasureString(eventType) * eventTypeScale;
            eventTypeVect.X = preGameHudVect.X + preGameHUD.Width * preGameHudScale * 0.2f;
            eventTypeVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.2f - eventTypeVect.Y / 2;
        }
        /// <summary>
        /// Used to prepare the pregameHUD variables, updated once per gameplay session.
        /// </summary>
        private void setUpPreGameHUD()
        {
            // Keepy-uppy endurance 0, keepy-uppy time trial 1, freestyle endurance 2, freestyle
            // time trial 3. Other code treats eventCode > 1 as freestyle.
            eventCode = (Game1.gameType == Game1.GameType.keepUp) ? ((Game1.timeTrial == true) ? 1 : 0) : ((Game1.timeTrial == true) ? 3 : 2);
            // stage is reset for the intro machine, and the panel is moved to the right edge so
            // stage 0 can slide it in.
            stage = 0;
            preGameHudVect.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Right;
            // The subtitle follows eventCode. Example: 3 gives "MEN'S FREESTYLE: TIME TRIAL".
            eventSubType = "MEN'S " + ((eventCode == 0) ? "KEEPY-UPPY: ENDURANCE" : (eventCode == 1) ? "KEEPY-UPPY: TIME TRIAL" : (eventCode == 2) ? "FREESTYLE: ENDURANCE" : "FREESTYLE: TIME TRIAL");
            eventSubTypeVect = Game1.font1.MeasureString(eventSubType) * eventSubTypeScale;
            eventSubTypeVect.X = preGameHudVect.X + preGameHUD.Width * preGameHudScale * 0.2f;
            eventSubTypeVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.5f - eventSubTypeVect.Y / 2;
            // The world record row takes entry 0 of the unfiltered score page for this event.
            Game1.title.highScoresUI.setUpPage(eventCode, 0);
            worldRecordName = Game1.title.highScoresUI.getGamerTag(0);
            worldRecordNameVect = Game1.font1.MeasureString(worldRecordName) * worldRecordNameScale;
            worldRecordNameVect.X = preGameHudVect.X + preGameHUD.Width * preGameHudScale * 0.175f;
            worldRecordNameVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.7f - worldRecordNameVect.Y / 2;
            worldRecordScore = Game1.title.highScoresUI.getGamerScore(0).ToString();
            worldRecordScoreVect = Game1.font1.MeasureString(worldRecordScore) * worldRecordScoreScale;
            worldRecordScoreVect.X = preGameHudVect.X + preGameHUD.Width * preGameHudScale * 0.9f - worldRecordScoreVect.X;
            worldRecordScoreVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.7f - worldRecordScoreVect.Y / 2;
            // When the player is signed in to Live the page is refiltered with that profile before
            // entry 0 is read again. Otherwise the page is unchanged and the friend row repeats
            // the world record.
            if (Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]].IsSignedInToLive == true)
            {
                Game1.title.highScoresUI.setUpFilteredPage(eventCode, 0, Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]]);
            }
            friendRecordName = Game1.title.highScoresUI.getGamerTag(0);
            friendRecordNameVect = Game1.font1.MeasureString(friendRecordName) * friendRecordNameScale;
            friendRecordNameVect.X = preGameHudVect.X + preGameHUD.Width * preGameHudScale * 0.175f;
            friendRecordNameVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.9f - friendRecordNameVect.Y / 2;
            friendRecordScore = Game1.title.highScoresUI.getGamerScore(0).ToString();
            friendRecordScoreVect = Game1.font1.MeasureString(friendRecordScore) * friendRecordScoreScale;
            friendRecordScoreVect.X = preGameHudVect.X + preGameHUD.Width * preGameHudScale * 0.9f - friendRecordScoreVect.X;
            friendRecordScoreVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.9f - friendRecordScoreVect.Y / 2;
            // The segment sits just left of whichever score string starts further left, that is
            // the wider one. Example: world score at X 500 and friend score at 520 put the segment
            // at 500 minus its scaled width.
            recordSegmentVect.X = (friendRecordScoreVect.X < worldRecordScoreVect.X) ? friendRecordScoreVect.X : worldRecordScoreVect.X;
            recordSegmentVect.X -= recordSegment.Width * preGameHudScale;
            // WR and FR are restored here because setUpPostGameHUD replaces them with other
            // labels.
            WR = "WR";
            WRVect = Game1.font1.MeasureString(WR) * WRScale;
            WRVect.X = recordSegmentVect.X + recordSegment.Width * preGameHudScale / 2 - WRVect.X / 2;
            WRVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.7f - WRVect.Y / 2;
            FR = "FR";
            FRVect = Game1.font1.MeasureString(FR) * FRScale;
            FRVect.X = recordSegmentVect.X + recordSegment.Width * preGameHudScale / 2 - FRVect.X / 2;
            FRVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.9f - FRVect.Y / 2;
        }
        /// <summary>
        /// Used to update the pre game hud zone text vects.
        /// </summary>
        private void updatePreGameHUDVects()
        {
            // Recomputes every intro-panel string from preGameHudVect. It is called each frame the
            // panel moves, in both the intro and the results phase.
            hackySackIconVect.X = preGameHudVect.X;
            hackySackIconVect.Y = preGameHudVect.Y;
            eventTypeVect = Game1.font1.MeasureString(eventType) * eventTypeScale;
            eventTypeVect.X = preGameHudVect.X + preGameHUD.Width * preGameHudScale * 0.2f;
            eventTypeVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.2f - eventTypeVect.Y / 2;
            eventSubTypeVect = Game1.font1.MeasureString(eventSubType) * eventSubTypeScale;
            eventSubTypeVect.X = preGameHudVect.X + preGameHUD.Width * preGameHudScale * 0.2f;
            eventSubTypeVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.5f - eventSubTypeVect.Y / 2;
            worldRecordNameVect = Game1.font1.MeasureString(worldRecordName) * worldRecordNameScale;
            worldRecordNameVect.X = preGameHudVect.X + preGameHUD.Width * preGameHudScale * 0.175f;
            worldRecordNameVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.7f - worldRecordNameVect.Y / 2;
            worldRecordScoreVect = Game1.font1.MeasureString(worldRecordScore) * worldRecordScoreScale;
            worldRecordScoreVect.X = preGameHudVect.X + preGameHUD.Width * preGameHudScale * 0.9f - worldRecordScoreVect.X;
            worldRecordScoreVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.7f - worldRecordScoreVect.Y / 2;
            friendRecordNameVect = Game1.font1.MeasureString(friendRecordName) * friendRecordNameScale;
            friendRecordNameVect.X = preGameHudVect.X + preGameHUD.Width * preGameHudScale * 0.175f;
            friendRecordNameVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.9f - friendRecordNameVect.Y / 2;
            friendRecordScoreVect = Game1.font1.MeasureString(friendRecordScore) * friendRecordScoreScale;
            friendRecordScoreVect.X = preGameHudVect.X + preGameHUD.Width * preGameHudScale * 0.9f - friendRecordScoreVect.X;
            friendRecordScoreVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.9f - friendRecordScoreVect.Y / 2;
            recordSegmentVect.X = (friendRecordScoreVect.X < worldRecordScoreVect.X) ? friendRecordScoreVect.X : worldRecordScoreVect.X;
            recordSegmentVect.X -= recordSegment.Width * preGameHudScale;
            WRVect = Game1.font1.MeasureString(WR) * WRScale;
            WRVect.X = recordSegmentVect.X + recordSegment.Width * preGameHudScale / 2 - WRVect.X / 2;
            WRVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.7f - WRVect.Y / 2;
            FRVect = Game1.font1.MeasureString(FR) * FRScale;
            FRVect.X = recordSegmentVect.X + recordSegment.Width * preGameHudScale / 2 - FRVect.X / 2;
            FRVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.9f - FRVect.Y / 2;
        }

        #endregion
        #region Method   -  updatePreGameHUD

        /// <summary>
        /// Update the hud before the game.
        /// </summary>
        private bool updatePreGameHUD(GameTime gameTime)
        {
            // Intro machine: slide in, hold, slide out, then bring in the score panels. It returns
            // true only once stage 3 finishes.
            switch (stage)
            {
                #region Transition into view
                case 0://Transition into view
                    // 40 px per frame leftward. When the panel's centre reaches the viewport
                    // centre it is snapped exactly there.
                    preGameHudVect.X -= 40;
                    if (preGameHudVect.X + preGameHUD.Width * preGameHudScale / 2 <= Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X)
                    {
                        preGameHudVect.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - preGameHUD.Width * preGameHudScale / 2;
                        stage++;
                        // The panel stays readable for 5000 ms unless skipped.
                        transitionTimer = 5000;
                    }
                    updatePreGameHUDVects();
                    break;
                #endregion
                #region Allow viewing
                case 1://Allow viewing
                    // The hold ends when the time runs out or when A is pressed.
                    transitionTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if (Game1.controllingPlayers.buttonPressed(0, Buttons.A) || transitionTimer <= 0)
                    {
                        Game1.swishExit.Play();
                        stage++;
                    }
                    break;
                #endregion
                #region Transition out of view
                case 2://Transition out of view
                    // Keeps sliding left until the whole panel is past the viewport's left edge.
                    preGameHudVect.X -= 40;
                    if (preGameHudVect.X + preGameHUD.Width * preGameHudScale < Game1.graphics.GraphicsDevice.Viewport.Bounds.X)
                    {
                        stage++;
                        Game1.swishEnter.Play();
                    }
                    updatePreGameHUDVects();
                    break;
                #endregion
                #region Transition all elements into view
                case 3://Transition all elements into view
                    // enterFullHUD is called every frame until all panels arrive. As they move
                    // they take over the shared record positions from the intro panel.
                    if (enterFullHUD())
                    {
                        return true;
                    }
                    break;
                    #endregion
            }
            // false for every frame before the score panels have fully entered.
            return false;
        }

        #endregion
        #region Method   -  drawPreGameHUD

        /// <summary>
        /// Draw the pre game hud.
        /// </summary>
        private void drawPreGameHUD()
        {
            // Opens its own batch and draws the panel, icon and segment before the strings, so the
            // text lands on top.
            Game1.spriteBatch.Begin();
            Game1.spriteBatch.Draw(preGameHUD, preGameHudVect, null, preGameHudGraphicColor, 0.0f, new Vector2(), preGameHudScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.Draw(hackySackIcon, hackySackIconVect, null, preGameHudGraphicColor, 0.0f, new Vector2(), preGameHudScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.Draw(recordSegment, recordSegmentVect, null, preGameHudGraphicColor, 0.0f, new Vector2(), preGameHudScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, eventType, eventTypeVect, eventTypeColor, 0.0f, new Vector2(), eventTypeScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, eventSubType, eventSubTypeVect, eventSubTypeColor, 0.0f, new Vector2(), eventSubTypeScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, worldRecordName, worldRecordNameVect, worldRecordNameColor, 0.0f, new Vector2(), worldRecordNameScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, WR, WRVect, WRColor, 0.0f, new Vector2(), WRScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, worldRecordScore, worldRecordScoreVect, worldRecordScoreColor, 0.0f, new Vector2(), worldRecordScoreScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, friendRecordName, friendRecordNameVect, friendRecordNameColor, 0.0f, new Vector2(), friendRecordNameScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, FR, FRVect, FRColor, 0.0f, new Vector2(), FRScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, friendRecordScore, friendRecordScoreVect, friendRecordScoreColor, 0.0f, new Vector2(), friendRecordScoreScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.End();
        }

        #endregion

        #endregion
        #region PostGame

        /// <summary>
        /// Set up the object for post game.
        /// </summary>
        private void setUpPostGame()
        {
            // Starts the results machine at stage 0. The callers run resetCurrentScore before
            // this, so the final run is already counted.
            stage = 0;
            state = State.postGame;
            Game1.swishExit.Play();
        }

        /// <summary>
        /// Set up post game hud.
        /// </summary>
        private void setUpPostGameHUD()
        {
            // The intro panel is reused for results, starting off the right edge. The subtitle is
            // kept from setUpPreGameHUD and re-placed.
            preGameHudVect.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Right;
            eventSubTypeVect = Game1.font1.MeasureString(eventSubType) * eventSubTypeScale;
            eventSubTypeVect.X = preGameHudVect.X + preGameHUD.Width * preGameHudScale * 0.2f;
            eventSubTypeVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.5f - eventSubTypeVect.Y / 2;
            Game1.title.highScoresUI.setUpPage(eventCode, 0);
            // The top row's label announces a new record or a final score.
            worldRecordName = (newHighScore == true) ? "***NEW RECORD***" : "FINAL SCORE";
            worldRecordNameVect = Game1.font1.MeasureString(worldRecordName) * worldRecordNameScale;
            worldRecordNameVect.X = preGameHudVect.X + preGameHUD.Width * preGameHudScale * 0.175f;
            worldRecordNameVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.7f - worldRecordNameVect.Y / 2;
            // The top score and WR label are emptied, so that row shows only its label.
            worldRecordScore = "";
            worldRecordScoreVect = Game1.font1.MeasureString(worldRecordScore) * worldRecordScoreScale;
            worldRecordScoreVect.X = preGameHudVect.X + preGameHUD.Width * preGameHudScale * 0.9f - worldRecordScoreVect.X;
            worldRecordScoreVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.7f - worldRecordScoreVect.Y / 2;
            // The bottom row shows the player's gamertag with the session best.
            friendRecordName = Game1.controllingPlayers.returnGamer[0].Gamertag;
            friendRecordNameVect = Game1.font1.MeasureString(friendRecordName) * friendRecordNameScale;
            friendRecordNameVect.X = preGameHudVect.X + preGameHUD.Width * preGameHudScale * 0.175f;
            friendRecordNameVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.9f - friendRecordNameVect.Y / 2;
            friendRecordScore = currentBestScore.ToString();
            friendRecordScoreVect = Game1.font1.MeasureString(friendRecordScore) * friendRecordScoreScale;
            friendRecordScoreVect.X = preGameHudVect.X + preGameHUD.Width * preGameHudScale * 0.9f - friendRecordScoreVect.X;
            friendRecordScoreVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.9f - friendRecordScoreVect.Y / 2;

            recordSegmentVect.X = (friendRecordScoreVect.X < worldRecordScoreVect.X) ? friendRecordScoreVect.X : worldRecordScoreVect.X;
            recordSegmentVect.X -= recordSegment.Width * preGameHudScale;
            WR = "";
            WRVect = Game1.font1.MeasureString(WR) * WRScale;
            WRVect.X = recordSegmentVect.X + recordSegment.Width * preGameHudScale / 2 - WRVect.X / 2;
            WRVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.7f - WRVect.Y / 2;
            // The segment's lower label becomes NR for a new record and FS otherwise.
            FR = (newHighScore == true) ? "NR" : "FS";
            FRVect = Game1.font1.MeasureString(FR) * FRScale;
            FRVect.X = recordSegmentVect.X + recordSegment.Width * preGameHudScale / 2 - FRVect.X / 2;
            FRVect.Y = preGameHudVect.Y + preGameHUD.Height * preGameHudScale * 0.9f - FRVect.Y / 2;
            Game1.swishEnter.Play();
        }

        /// <summary>
        /// Update will be pre game hud update with stimulus based on postGameStates.
        /// </summary>
        private void updatePostGame(GameTime gameTime)
        {
            // Results machine. Stages 2–5 run only after a new record; otherwise stage 1 jumps to
            // 6. Stage 10 restarts the session and stage 11 leaves to the title.
            switch (stage)
            {
                case 0:
                    // Transition out to reveal intro stats;
                    if (exitFullHUD() == true)
                    {
                        // Once every score panel is off screen, the result panel is filled in.
                        setUpPostGameHUD();
                        if (newHighScore == true)
                        {
                            #region Update Online Score
                            {
                                // A new record is added to the global score boards for this event
                                // and the save is written, once per session at this step.
                                Game1.globalScoreBoards.addEntry(eventCode, new TopScoreEntry(Game1.controllingPlayers.returnGamer[0].Gamertag, currentBestScore), Game1.onlineDataSyncManager);
                                Game1.storage.DoSaveGame();
                            }
                            #endregion
                        }
                        // Moves on to slide the result panel in.
                        stage++;
                    }
                    break;
                case 1:
                    // Transition in to prompt trial/full presentation.
                    preGameHudVect.X -= 40;
                    // Same slide-and-snap as intro stage 0.
                    if (preGameHudVect.X + preGameHUD.Width * preGameHudScale / 2 <= Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X)
                    {
                        preGameHudVect.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - preGameHUD.Width * preGameHudScale / 2;
                        if (newHighScore == true)
                        {
                            #region Record Presentation
                            {
                                // For a new record: cheer, a 5000 ms firework stage, and an
                                // untimed flashing banner that stays until stage 3 cancels it.
                                Game1.crowdCheer.Play();
                                transitionTimer = 5000;
                                createMessage("NEW HIGH SCORE", true);
                                stage++;
                            }
                            #endregion
                        }
                        else
                        {
                            #region Standard Presentation
                            {
                                // Without a record the brag stages are skipped, with a 1000 ms
                                // hold at stage 6 before the replay prompt.
                                transitionTimer = 1000;
                                stage = 6;
                            }
                            #endregion
                        }

                    }
                    // Keeps the panel's strings with the panel on each frame of the slide.
                    updatePreGameHUDVects();
                    break;
                case 2:
                    // Present brag;
                    fireWorks.update(gameTime);
                    // Fireworks play; after 5000 ms or on A the brag prompt is laid out off screen
                    // and begins to enter.
                    transitionTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if (transitionTimer <= 0 || Game1.controllingPlayers.buttonPressed(0, Buttons.A))
                    {
                        setUpBrag();
                        stage++;
                        Game1.swishEnter.Play();
                    }
                    break;
                case 3:
                    // Transition in brag ui;
                    fireWorks.update(gameTime);
                    // Row 0 slides in at 20 px per frame, and coordinateBrag brings the other rows
                    // and labels along.
                    replayComponentVects[0].X += 20;
                    if (replayComponentVects[0].X >= Game1.graphics.GraphicsDevice.Viewport.Width * 0.1f)
                    {
                        // The record banner is removed once the brag panels have arrived.
                        cancelMessage();
                        replayComponentVects[0].X = Game1.graphics.GraphicsDevice.Viewport.Width * 0.1f;
                        stage++;
                    }
                    coordinateBrag();
                    break;
                case 4:
                    #region Accept input regarding brag.
                    {
                        fireWorks.update(gameTime);
                        // updateBrag moves on to stage 5 when A is pressed.
                        updateBrag();
                    }
                    #endregion
                    break;
                case 5:
                    // Transition out brag ui.
                    #region Seque to replay?
                    {
                        // updateNoNew keeps the existing fireworks moving during the slide-out,
                        // and deactivateAll clears them once the panels are gone.
                        fireWorks.updateNoNew(gameTime);
                        replayComponentVects[0].X -= 20;
                        coordinateBrag();
                        if (replayComponentVects[0].X + hudComponent.Width * replayHudScale <= Game1.graphics.GraphicsDevice.Viewport.Bounds.X)
                        {
                            fireWorks.deactivateAll();
                            // A zero timer lets stage 6 pass on the next frame, so the replay
                            // prompt follows the brag prompt with no hold.
                            transitionTimer = 0;
                            stage++;
                        }
                    }
                    #endregion
                    break;
                case 6:
                    #region Pause for ready state
                    {
                        // Holds until the timer runs out or A is pressed, then lays out the replay
                        // prompt off screen.
                        transitionTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        if (transitionTimer <= 0 || Game1.controllingPlayers.buttonPressed(0, Buttons.A))
                        {
                            stage++;
                            setUpReplay();
                            Game1.swishEnter.Play();
                        }
                    }
                    #endregion
                    break;
                case 7:
                    #region Transition In Replay
                    {
                        // Same slide-in as the brag prompt, using the replay strings.
                        replayComponentVects[0].X += 20;
                        if (replayComponentVects[0].X >= Game1.graphics.GraphicsDevice.Viewport.Width * 0.1f)
                        {
                            replayComponentVects[0].X = Game1.graphics.GraphicsDevice.Viewport.Width * 0.1f;
                            stage++;
                        }
                        coordinateReplay();
                    }
                    #endregion
                    break;
                case 8:
                    #region Accept input regarding replay
                    {
                        // updateReplay sets stage 9 for YES or 11 for NO.
                        updateReplay();
                    }
                    #endregion
                    break;
                case 9:
                    #region Transition Out Replay / Hud and reset game.
                    {
                        // The replay panels slide out at 20 px and the result panel at 40 px per
                        // frame; both must be fully off before the restart.
                        replayComponentVects[0].X -= 20;
                        coordinateReplay();
                        preGameHudVect.X -= 40;
                        updatePreGameHUDVects();
                        if (preGameHudVect.X + preGameHUD.Width * preGameHudScale < Game1.graphics.GraphicsDevice.Viewport.Bounds.X
                            && replayComponentVects[0].X + hudComponent.Width * replayHudScale <= Game1.graphics.GraphicsDevice.Viewport.Bounds.X)
                        {
                            stage++;
                        }
                    }
                    #endregion
                    break;
                case 10:
                    // Restarts the session: setUp sets state back to preGame and stage back to 0.
                    setUp(gameTime);
                    break;
                case 11:
                    #region Transition Out Replay / Hud and exit game.
                    {
                        // Same slide-out as stage 9. Once both are off screen, control returns to
                        // the title main menu.
                        replayComponentVects[0].X -= 20;
                        coordinateReplay();
                        preGameHudVect.X -= 40;
                        updatePreGameHUDVects();
                        if (preGameHudVect.X + preGameHUD.Width * preGameHudScale < Game1.graphics.GraphicsDevice.Viewport.Bounds.X
                            && replayComponentVects[0].X + hudComponent.Width * replayHudScale <= Game1.graphics.GraphicsDevice.Viewport.Bounds.X)
                        {
                            Game1.returnToTitleMainMenu();
                        }
                    }
                    #endregion
                    break;
            }
        }

        /// <summary>
        /// Draw method for the post game hud
        /// </summary>
        private void drawPostGame()
        {
            // A single batch for the results. Fireworks are drawn first, so the panels and text
            // appear in front of them.
            Game1.spriteBatch.Begin();
            #region Firework effect
            fireWorks.draw(Game1.spriteBatch);
            #endregion
            #region World record graphic
            Game1.spriteBatch.Draw(preGameHUD, preGameHudVect, null, preGameHudGraphicColor, 0.0f, new Vector2(), preGameHudScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.Draw(hackySackIcon, hackySackIconVect, null, preGameHudGraphicColor, 0.0f, new Vector2(), preGameHudScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.Draw(recordSegment, recordSegmentVect, null, preGameHudGraphicColor, 0.0f, new Vector2(), preGameHudScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, eventType, eventTypeVect, eventTypeColor, 0.0f, new Vector2(), eventTypeScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, eventSubType, eventSubTypeVect, eventSubTypeColor, 0.0f, new Vector2(), eventSubTypeScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, worldRecordName, worldRecordNameVect, worldRecordNameColor, 0.0f, new Vector2(), worldRecordNameScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, WR, WRVect, WRColor, 0.0f, new Vector2(), WRScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, worldRecordScore, worldRecordScoreVect, worldRecordScoreColor, 0.0f, new Vector2(), worldRecordScoreScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, friendRecordName, friendRecordNameVect, friendRecordNameColor, 0.0f, new Vector2(), friendRecordNameScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, FR, FRVect, FRColor, 0.0f, new Vector2(), FRScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, friendRecordScore, friendRecordScoreVect, friendRecordScoreColor, 0.0f, new Vector2(), friendRecordScoreScale, SpriteEffects.None, 0.0f);
            #endregion
            #region Brag drawing
            // The brag prompt is drawn during stages 3–5 and the replay prompt during 7–9; stage 6
            // shows neither.
            if (stage >= 3 && stage <= 5)
            {
                drawBrag();
            }
            #endregion
            #region Replay drawing
            else if (stage >= 7 && stage <= 9)
            {
                drawReplay();
            }
            #endregion
            Game1.spriteBatch.End();
        }

        #endregion
        #region Replay HUD Elements

        /// <summary>
        /// Load replay hud textures.
        /// </summary>
        /// <param name="HudComponent"></param>
        private void loadReplay(Texture2D HudComponent)
        {
            // hudComponent is shared by the brag, replay and freestyle panels.
            hudComponent = HudComponent;
        }

        /// <summary>
        /// Sets up the replay hud.
        /// </summary>
        private void setUpReplay()
        {
            // Each replay prompt opens with YES selected. It uses the same layout as setUpBrag,
            // and because both share replayComponentVects it overwrites the brag positions.
            replay = true;
            replayComponentVects[0].X = Game1.graphics.GraphicsDevice.Viewport.X - (hudComponent.Width * replayHudScale);
            replayComponentVects[1].X = replayComponentVects[0].X;
            replayComponentVects[2].X = replayComponentVects[0].X;
            replayComponentVects[0].Y = Game1.graphics.GraphicsDevice.Viewport.Height * 0.2f;
            replayComponentVects[1].Y = replayComponentVects[0].Y + (hudComponent.Height * replayHudScale);
            replayComponentVects[2].Y = replayComponentVects[1].Y + (hudComponent.Height * replayHudScale);

            replayStringVects[0] = Game1.font1.MeasureString(replayStrings[0]) * replayStringScale;
            replayStringVects[0].X = replayComponentVects[0].X + (hudComponent.Width * replayHudScale) / 2 - replayStringVects[0].X / 2;
            replayStringVects[0].Y = replayComponentVects[0].Y + (hudComponent.Height * replayHudScale) / 2 - replayStringVects[0].Y / 2;
            replayStringVects[1] = Game1.font1.MeasureString(replayStrings[1]) * replayStringScale;
            replayStringVects[1].X = replayComponentVects[1].X + (hudComponent.Width * replayHudScale) / 2 - replayStringVects[1].X / 2;
            replayStringVects[1].Y = replayComponentVects[1].Y + (hudComponent.Height * replayHudScale) / 2 - replayStringVects[1].Y / 2;
            replayStringVects[2] = Game1.font1.MeasureString(replayStrings[2]) * replayStringScale;
            replayStringVects[2].X = replayComponentVects[2].X + (hudComponent.Width * replayHudScale) / 2 - replayStringVects[2].X / 2;
            replayStringVects[2].Y = replayComponentVects[2].Y + (hudComponent.Height * replayHudScale) / 2 - replayStringVects[2].Y / 2;

        }
        /// <summary>
        /// Updates the replay vectors.
        /// </summary>
        private void coordinateReplay()
        {
            // Keeps rows 1 and 2 aligned with the animated row 0 and recentres the replay labels.
            replayComponentVects[1].X = replayComponentVects[0].X;
            replayComponentVects[2].X = replayComponentVects[0].X;

            replayStringVects[0] = Game1.font1.MeasureString(replayStrings[0]) * replayStringScale;
            replayStringVects[0].X = replayComponentVects[0].X + (hudComponent.Width * replayHudScale) / 2 - replayStringVects[0].X / 2;
            replayStringVects[0].Y = replayComponentVects[0].Y + (hudComponent.Height * replayHudScale) / 2 - replayStringVects[0].Y / 2;
            replayStringVects[1] = Game1.font1.MeasureString(replayStrings[1]) * replayStringScale;
            replayStringVects[1].X = replayComponentVects[1].X + (hudComponent.Width * replayHudScale) / 2 - replayStringVects[1].X / 2;
            replayStringVects[1].Y = replayComponentVects[1].Y + (hudComponent.Height * replayHudScale) / 2 - replayStringVects[1].Y / 2;
            replayStringVects[2] = Game1.font1.MeasureString(replayStrings[2]) * replayStringScale;
            replayStringVects[2].X = replayComponentVects[2].X + (hudComponent.Width * replayHudScale) / 2 - replayStringVects[2].X / 2;
            replayStringVects[2].Y = replayComponentVects[2].Y + (hudComponent.Height * replayHudScale) / 2 - replayStringVects[2].Y / 2;
        }
        /// <summary>
        /// Update the replay hud.
        /// </summary>
        private void updateReplay()
        {
            // In trial mode, A first calls Game1.setUpPush and then acts on the chosen option.
            if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
            {
                Game1.beep.Play();
                if (Guide.IsTrialMode == true)
                {
                    Game1.setUpPush();
                }
                // YES goes to stage 9, the slide-out before restart; NO goes to stage 11, the
                // slide-out before leaving.
                if (replay == true)
                {
                    stage++;
                    Game1.swishExit.Play();
                }
                else
                {
                    Game1.swishExit.Play();
                    stage = 11;
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadDown) || Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown))
            {
                Game1.beep.Play();
                replay = false;
            }
            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadUp) || Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickUp))
            {
                Game1.beep.Play();
                replay = true;
            }
        }
        /// <summary>
        /// Draw the replay hud.
        /// </summary>
        private void drawReplay()
        {
            // Must run inside drawPostGame's batch. The highlighting works as in drawBrag, driven
            // by replay.
            for (int i = 0; i < replayComponentVects.Length; i++)
            {
                Game1.spriteBatch.Draw(hudComponent, replayComponentVects[i], null, Color.White, 0.0f, new Vector2(), replayHudScale, SpriteEffects.None, 0.0f);
            }

            Game1.spriteBatch.DrawString(Game1.font1, replayStrings[0], replayStringVects[0], Color.White, 0.0f, new Vector2(), replayStringScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, replayStrings[1], replayStringVects[1], replay ? Color.White : Color.Gray, 0.0f, new Vector2(), replayStringScale, SpriteEffects.None, 0.0f);
            Game1.spriteBatch.DrawString(Game1.font1, replayStrings[2], replayStringVects[2], replay ? Color.Gray : Color.White, 0.0f, new Vector2(), replayStringScale, SpriteEffects.None, 0.0f);
        }

        #endregion
        #region Method  -   updatePauseHUD, loadPauseHUD, setUpPauseHUD

        /// <summary>
        /// Changesthe text contained in pauseHUDSubtitle.
        /// </summary>
        private void changeSubtitle(string Subtitle)
        {
            // The subtitle starts at 20% of the pause panel width and is centred on 2.5/14 of its
            // height.
            pauseHUDSubtitle = Subtitle;
            pauseHUDSubtitleVect = Game1.font1.MeasureString(pauseHUDSubtitle) * pauseHUDSubtitleScale;
            pauseHUDSubtitleVect.X = pauseHUDRect.X + pauseHUDRect.Width * 0.2f;
            pauseHUDSubtitleVect.Y = pauseHUDRect.Y + pauseHUDRect.Height / 14f * 2.5f - pauseHUDSubtitleVect.Y / 2;
        }
        #region Setup
        /// <summary>
        /// Load method to set up pau / help / player map.
        /// </summary>
        private void loadPauseHUD(Texture2D PauseHUD, Texture2D PauseIcon, Texture2D ControllerMap, Texture2D Arrow)
        {

            // The pause panel covers the middle 80% of the viewport. Example: 1280×720 gives the
            // rectangle (128, 72, 1024, 576).
            pauseHUD = PauseHUD;
            pauseHUDRect = new Rectangle((int)(Game1.graphics.GraphicsDevice.Viewport.Width * 0.1f), (int)(Game1.graphics.GraphicsDevice.Viewport.Height * 0.1f),
                (int)(Game1.graphics.GraphicsDevice.Viewport.Width * 0.8f), (int)(Game1.graphics.GraphicsDevice.Viewport.Height * 0.8f));

            pauseIcon = PauseIcon;
            // The icon is shown at half its texture size at the panel's top-left corner.
            pauseIconRect = new Rectangle(pauseHUDRect.X, pauseHUDRect.Y, (int)(pauseIcon.Width * 0.5f), (int)(pauseIcon.Height * 0.5f));

            pauseHUDTitleVect = Game1.font1.MeasureString(pauseHUDTitle) * pauseHUDtitleScale;
            pauseHUDTitleVect.X = pauseHUDRect.X + pauseHUDRect.Width * 0.2f;
            // The title is centred on 1/14 of the panel height, at 20% of its width.
            pauseHUDTitleVect.Y = pauseHUDRect.Y + pauseHUDRect.Height / 14f * 1 - pauseHUDTitleVect.Y / 2;

            // Content box example for 1280×720: X 128 + 35.84 → 163, Y 72 + 135.36 → 207, W 921, H
            // 426, with the int casts dropping fractions.
            pauseHUDStringBox = new Rectangle((int)(pauseHUDRect.X + pauseHUDRect.Width * 0.035f), (int)(pauseHUDRect.Y + pauseHUDRect.Height * 0.235f),
                (int)(pauseHUDRect.Width * 0.9f), (int)(pauseHUDRect.Height * 0.74f));

            // The option positions are computed once from the content box at load time and never
            // moved afterwards.
            pause1StringVects = StandardMenuScreen.setUpOptionStringVects(Game1.font1, pause1Scale, new Vector2(pauseHUDStringBox.Center.X, pauseHUDStringBox.Y), 0, pause1String);

            controllerMap = ControllerMap;
            // The controller map is centred in the content box at its natural size.
            controllerMapRect = new Rectangle(pauseHUDStringBox.Center.X - controllerMap.Width / 2, pauseHUDStringBox.Center.Y - controllerMap.Height / 2,
                controllerMap.Width, controllerMap.Height);

            // Strings 0–3 sit in the content box's four corners: top-left, bottom-left, top-right
            // and bottom-right.
            controllerMapStringVects = new Vector2[controllerMapStrings.Length];
            controllerMapStringVects[0] = Game1.font1.MeasureString(controllerMapStrings[0]) * controllerMapScale;
            controllerMapStringVects[0].X = pauseHUDStringBox.X;
            controllerMapStringVects[0].Y = pauseHUDStringBox.Y;

            controllerMapStringVects[1] = Game1.font1.MeasureString(controllerMapStrings[1]) * controllerMapScale;
            controllerMapStringVects[1].X = pauseHUDStringBox.X;
            controllerMapStringVects[1].Y = pauseHUDStringBox.Bottom - controllerMapStringVects[1].Y;

            controllerMapStringVects[2] = Game1.font1.MeasureString(controllerMapStrings[2]) * controllerMapScale;
            controllerMapStringVects[2].X = pauseHUDStringBox.Right - controllerMapStringVects[2].X;
            controllerMapStringVects[2].Y = pauseHUDStringBox.Y;

            controllerMapStringVects[3] = Game1.font1.MeasureString(controllerMapStrings[3]) * controllerMapScale;
            controllerMapStringVects[3].X = pauseHUDStringBox.Right - controllerMapStringVects[3].X;
            controllerMapStringVects[3].Y = pauseHUDStringBox.Bottom - controllerMapStringVects[3].Y;

            controllerMapStringVects[4] = Game1.font1.MeasureString(controllerMapStrings[4]) * controllerMapScale;
            // String 4 is centred just below the box's top edge.
            controllerMapStringVects[4].X = pauseHUDStringBox.Center.X - controllerMapStringVects[4].X / 2;
            controllerMapStringVects[4].Y = pauseHUDStringBox.Y + controllerMapStringVects[4].Y * 0.25f;

            // The two small lines are centred, and placed down from the top by 1.5 and 2.25 times
            // their own scaled heights.
            controllerMapStringVects[5] = Game1.font1.MeasureString(controllerMapStrings[5]) * smallControllerMapScale;
            controllerMapStringVects[5].X = pauseHUDStringBox.Center.X - controllerMapStringVects[5].X / 2;
            controllerMapStringVects[5].Y = pauseHUDStringBox.Y + controllerMapStringVects[5].Y * 1.5f;

            controllerMapStringVects[6] = Game1.font1.MeasureString(controllerMapStrings[6]) * smallControllerMapScale;
            controllerMapStringVects[6].X = pauseHUDStringBox.Center.X - controllerMapStringVects[6].X / 2;
            controllerMapStringVects[6].Y = pauseHUDStringBox.Y + controllerMapStringVects[6].Y * 2.25f;

            arrow = Arrow;
            // A centre origin lets each arrow rotate about its middle when drawn.
            arrowOrigin = new Vector2(arrow.Width / 2, arrow.Height / 2);
            arrowVects = new Vector2[4];
            // Each arrow is placed against a corner of the controller map: 0 top-left, 1
            // top-right, 2 bottom-left, 3 bottom-right.
            arrowVects[0].X = controllerMapRect.X + arrow.Width * 0.1f;
            arrowVects[0].Y = controllerMapRect.Y + arrow.Height * 0.75f;
            arrowVects[1].X = controllerMapRect.Right - arrow.Width * 1.1f;
            arrowVects[1].Y = controllerMapRect.Y + arrow.Height * 0.75f;
            arrowVects[2].X = controllerMapRect.X;
            arrowVects[2].Y = controllerMapRect.Bottom - arrow.Height * 1.85f;
            arrowVects[3].X = controllerMapRect.Right - arrow.Width * 2f;
            arrowVects[3].Y = controllerMapRect.Bottom - arrow.Height * 1.45f;
            arrowRotations = new float[4];
            // Rotations are in radians; 0 and 1 are mirror values, as are 2 and 3.
            arrowRotations[0] = 2.3235f;
            arrowRotations[1] = -2.3235f;
            arrowRotations[2] = 0.7535f;
            arrowRotations[3] = -0.7535f;

            // Each help paragraph is replaced by WrapText.wrapText's result for the content box at
            // basicsScale, once at load.
            keepUpBasics1 = WrapText.wrapText(Game1.font1, basicsScale, keepUpBasics1, pauseHUDStringBox, 10);
            keepUpBasics2 = WrapText.wrapText(Game1.font1, basicsScale, keepUpBasics2, pauseHUDStringBox, 10);
            keepUpBasics3 = WrapText.wrapText(Game1.font1, basicsScale, keepUpBasics3, pauseHUDStringBox, 10);

            freestyleBasics1 = WrapText.wrapText(Game1.font1, basicsScale, freestyleBasics1, pauseHUDStringBox, 10);
            freestyleBasics2 = WrapText.wrapText(Game1.font1, basicsScale, freestyleBasics2, pauseHUDStringBox, 10);
            freestyleBasics3 = WrapText.wrapText(Game1.font1, basicsScale, freestyleBasics3, pauseHUDStringBox, 10);

            tricksBasics1 = WrapText.wrapText(Game1.font1, basicsScale, tricksBasics1, pauseHUDStringBox, 10);
            trickBasics2 = WrapText.wrapText(Game1.font1, basicsScale, trickBasics2, pauseHUDStringBox, 10);
            trickBasics3 = WrapText.wrapText(Game1.font1, basicsScale, trickBasics3, pauseHUDStringBox, 10);
            trickBasics4 = WrapText.wrapText(Game1.font1, basicsScale, trickBasics4, pauseHUDStringBox, 10);

            // The four text anchors divide the box into quarters. Example: height 426 gives
            // offsets 0, 106.5, 213 and 319.5.
            textVect1.X = pauseHUDStringBox.X;
            textVect1.Y = pauseHUDStringBox.Y;

            textVect2.X = pauseHUDStringBox.X;
            textVect2.Y = pauseHUDStringBox.Y + pauseHUDStringBox.Height * 0.25f;

            textVect3.X = pauseHUDStringBox.X;
            textVect3.Y = pauseHUDStringBox.Y + pauseHUDStringBox.Height * 0.5f;

            textVect4.X = pauseHUDStringBox.X;
            textVect4.Y = pauseHUDStringBox.Y + pauseHUDStringBox.Height * 0.75f;

            // Position arrays are sized to match their string tables (75 entries each).
            trickListTitleVects = new Vector2[trickListTitles.Length];
            trickListContactPointVects = new Vector2[trickListContactPoint.Length];
            trickListFootPositionVects = new Vector2[trickListPosition.Length];
            trickListMoveTypeVects = new Vector2[trickListMoveType.Length];
            // Row spacing is the height of "TEST" at 0.25, the mean of the two list scales.
            // Example: a 60 px line gives 15 px rows.
            tricksListSpacing = Game1.font1.MeasureString("TEST").Y * ((trickListScale + trickListTitleScale) / 2);
        }

        #endregion
        #region Transition
        /// <summary>
        /// Creates multiple the pauseHUD.
        /// </summary>
        private void pauseGame()
        {
            // The panel starts above the screen, with its bottom at Y 0, and the menu opens on the
            // option list with RESUME selected.
            pauseHUDRect.Y = -pauseHUDRect.Height;
            updatePauseHUDVects();
            pauseState = 0;
            pauseDisplayState = 0;
            pauseOptionSelection = 0;
            paused = true;
            Game1.beep.Play();
        }

        /// <summary>
        /// Puase and display controlls.
        /// </summary>
        public void displayControls()
        {
            // Same as pauseGame, but the menu opens straight on the controls page with CONTROLS
            // selected.
            pauseHUDRect.Y = -pauseHUDRect.Height;
            updatePauseHUDVects();
            pauseState = 0;
            pauseDisplayState = 1;
            pauseOptionSelection = 1;
            paused = true;
            Game1.beep.Play();
        }

        /// <summary>
        /// Enter animation coords.
        /// </summary>
        /// <returns></returns>
        private bool enterPauseHUD()
        {
            // Drops 40 px per call until it reaches 10% of the height. Example: 720 tall, from
            // −576: after 17 calls Y is 104, clamped to 72. The subtitle is set on arrival.
            pauseHUDRect.Y += 40;

            if (pauseHUDRect.Y >= Game1.graphics.GraphicsDevice.Viewport.Height * 0.1f)

            {
                pauseHUDRect.Y = (int)(Game1.graphics.GraphicsDevice.Viewport.Height * 0.1f);
                updatePauseHUDVects();
                changeSubtitle(topSubtitle);
                return true;
            }
            else
            {
                updatePauseHUDVects();
                return false;
            }
        }
        /// <summary>
        /// Exit animation coords.
        /// </summary>
        /// <returns></returns>
        private bool exitPauseHUD()
        {
            pauseHUDRect.Y -= 40;
            // Rises 40 px per call until the bottom is at or above 0, then parks exactly one
            // height above the screen.
            if (pauseHUDRect.Bottom <= 0)
            {
                pauseHUDRect.Y = -pauseHUDRect.Height;
                updatePauseHUDVects();
                return true;
            }
            else
            {
                updatePauseHUDVects();
                return false;
            }
        }
        #endregion
        #region Updates
        /// <summary>
        /// Update respective Vects when HUD changes.
        /// </summary>
        private void updatePauseHUDVects()
        {
            // Only the icon, title and content-box Y follow the sliding panel. The option, map and
            // help positions stay at their load-time values.
            pauseIconRect.Y = pauseHUDRect.Y;
            pauseHUDTitleVect = Game1.font1.MeasureString(pauseHUDTitle) * pauseHUDtitleScale;
            pauseHUDTitleVect.X = pauseHUDRect.X + pauseHUDRect.Width * 0.2f;
            pauseHUDTitleVect.Y = pauseHUDRect.Y + pauseHUDRect.Height / 14f * 1 - pauseHUDTitleVect.Y / 2;

            pauseHUDStringBox.Y = (int)(pauseHUDRect.Y + pauseHUDRect.Height * 0.235f);
        }

        /// <summary>
        /// Update menu selctions methods.
        /// </summary>
        private void updatePauseHUDNavigation()
        {
            // Pages 1–4 share the close behaviour. The trick list also scrolls before its close
            // check.
            switch (pauseDisplayState)
            {
                case 0:
                    updatePauseFront();
                    break;
                case 1:
                    updateInfoPage();
                    break;
                case 2:
                    updateInfoPage();
                    break;
                case 3:
                    updateInfoPage();
                    break;
                case 4:
                    updateInfoPage();
                    break;
                case 5:
                    // Scrolling runs before the close check, so a scroll and a close can happen on
                    // the same frame.
                    updateTrickList();
                    updateInfoPage();
                    break;
            }
        }
        /// <summary>
        /// Update method for pausehud front.
        /// </summary>
        private void updatePauseFront()
        {
            // A opens the selected page, B resumes, and otherwise the shared menu navigation moves
            // the selection.
            if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
            {
                switch (pauseOptionSelection)
                {
                    case 0:
                        // RESUME moves pauseState to 2, which slides the menu out.
                        pauseState++;
                        break;
                    case 1:
                        pauseDisplayState = 1;
                        changeSubtitle("CONTROLS");
                        break;
                    case 2:
                        pauseDisplayState = 2;
                        changeSubtitle("HOW TO PLAY: KEEPY-UPPY");
                        break;
                    case 3:
                        pauseDisplayState = 3;
                        changeSubtitle("HOW TO PLAY: FREESTYLE");
                        break;
                    case 4:
                        pauseDisplayState = 4;
                        changeSubtitle("TRICKS: BASICS");
                        break;
                    case 5:
                        pauseDisplayState = 5;
                        // The list's positions are reset so it opens scrolled to the top.
                        resetTrickList();
                        changeSubtitle("TRICKS: LIST");
                        break;
                }
                Game1.beep.Play();
            }
            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.B))
            {
                // B on the option list resumes play, like RESUME.
                pauseState++;
                Game1.beep.Play();
            }
            else if (StandardMenuScreen.standardMenuNavigation(Game1.controllingPlayers, pause1String.Length, ref pauseOptionSelection))
            {
                // The beep plays when standardMenuNavigation returns true.
                Game1.beep.Play();
            }
        }
        /// <summary>
        /// Update info page method.
        /// </summary>
        private void updateInfoPage()
        {
            // A or B returns to the option list and restores the main subtitle.
            if (Game1.controllingPlayers.buttonPressed(0, Buttons.A) || Game1.controllingPlayers.buttonPressed(0, Buttons.B))
            {
                pauseDisplayState = 0;
                changeSubtitle(topSubtitle);
                Game1.beep.Play();
            }
        }

        /// <summary>
        /// Reset the trick list vects.
        /// </summary>
        private void resetTrickList()
        {
            // Lays every entry out from the box top, one row per index. Row i sits at box.Y + i ×
            // tricksListSpacing, which puts a trick's name at row 3k and its components on the row
            // below.
            for (int i = 0; i < trickListTitleVects.Length; i++)
            {
                trickListTitleVects[i] = Game1.font1.MeasureString(trickListTitles[i]) * trickListTitleScale;
                trickListTitleVects[i].X = pauseHUDStringBox.Center.X - trickListTitleVects[i].X / 2;
                trickListTitleVects[i].Y = pauseHUDStringBox.Y + i * tricksListSpacing;
            }
            // wordSize, the scaled size of "[FOOT POSITION]", is used later for the scroll limit
            // and the visibility cut-off.
            wordSize = Game1.font1.MeasureString(trickListPosition[1]) * trickListScale;
            footPositionCentreX = pauseHUDStringBox.Center.X;
            trickListFootPositionVects[1].X = footPositionCentreX - wordSize.X / 2;
            trickListFootPositionVects[1].Y = pauseHUDStringBox.Y + tricksListSpacing;
            trickListContactPointVects[1] = Game1.font1.MeasureString(trickListContactPoint[1]) * trickListScale;
            // The three component columns are centred at 20%, 50% and 80% of the box width.
            contactPointCentreX = pauseHUDStringBox.X + pauseHUDStringBox.Width * 0.2f;
            trickListContactPointVects[1].X = contactPointCentreX - trickListContactPointVects[1].X / 2;
            trickListContactPointVects[1].Y = pauseHUDStringBox.Y + tricksListSpacing;
            trickListMoveTypeVects[1] = Game1.font1.MeasureString(trickListMoveType[1]) * trickListScale;
            moveTypeCentreX = pauseHUDStringBox.X + pauseHUDStringBox.Width * 0.8f;
            trickListMoveTypeVects[1].X = moveTypeCentreX - trickListMoveTypeVects[1].X / 2;
            trickListMoveTypeVects[1].Y = pauseHUDStringBox.Y + tricksListSpacing;
            // These loops set every entry, index 1 included, so the header values computed above
            // are recomputed the same way.
            for (int i = 0; i < trickListContactPointVects.Length; i++)
            {
                trickListContactPointVects[i] = Game1.font1.MeasureString(trickListContactPoint[i]) * trickListScale;
                trickListContactPointVects[i].X = contactPointCentreX - trickListContactPointVects[i].X / 2;
                trickListContactPointVects[i].Y = pauseHUDStringBox.Y + i * tricksListSpacing;
            }
            for (int i = 0; i < trickListFootPositionVects.Length; i++)
            {
                trickListFootPositionVects[i] = Game1.font1.MeasureString(trickListPosition[i]) * trickListScale;
                trickListFootPositionVects[i].X = footPositionCentreX - trickListFootPositionVects[i].X / 2;
                trickListFootPositionVects[i].Y = pauseHUDStringBox.Y + i * tricksListSpacing;
            }
            for (int i = 0; i < trickListMoveTypeVects.Length; i++)
            {
                trickListMoveTypeVects[i] = Game1.font1.MeasureString(trickListMoveType[i]) * trickListScale;
                trickListMoveTypeVects[i].X = moveTypeCentreX - trickListMoveTypeVects[i].X / 2;
                trickListMoveTypeVects[i].Y = pauseHUDStringBox.Y + i * tricksListSpacing;
            }
        }
        /// <summary>
        /// Coordinate the vectors of the list.
        /// </summary>
        private void coordinateTrickListVects(int indexReference)
        {
            // Rebuilds entries 2 and up as evenly spaced rows measured from one anchor entry; rows
            // 0 and 1 are left alone. Anchor 0 restores the top layout, and the last index lays
            // the list out ending at that entry's current Y.
            for (int i = 2; i < trickListTitleVects.Length; i++)
            {
                trickListTitleVects[i].Y = trickListTitleVects[indexReference].Y + (i - indexReference) * tricksListSpacing;
            }
            for (int i = 2; i < trickListContactPointVects.Length; i++)
            {
                trickListContactPointVects[i].Y = trickListContactPointVects[indexReference].Y + (i - indexReference) * tricksListSpacing;
            }
            for (int i = 2; i < trickListFootPositionVects.Length; i++)
            {
                trickListFootPositionVects[i].Y = trickListFootPositionVects[indexReference].Y + (i - indexReference) * tricksListSpacing;
            }
            for (int i = 2; i < trickListMoveTypeVects.Length; i++)
            {
                trickListMoveTypeVects[i].Y = trickListMoveTypeVects[indexReference].Y + (i - indexReference) * tricksListSpacing;
            }
        }
        /// <summary>
        /// Update the scroll vects.
        /// </summary>
        private void updateTrickList()
        {
            // Held up moves entries down 5 px per frame while the first trick row is above box.Y +
            // 2 × wordSize.Y. Past that line the list is re-laid in its top layout, so at the
            // start pressing up changes nothing.
            if (Game1.controllingPlayers.buttonHeld(0, Buttons.LeftThumbstickUp) || Game1.controllingPlayers.buttonHeld(0, Buttons.DPadUp))
            {
                if (trickListTitleVects[2].Y < pauseHUDStringBox.Y + wordSize.Y * 2)
                {
                    moveTrickList(true);
                }
                else
                {
                    trickListTitleVects[0].Y = pauseHUDStringBox.Y;
                    coordinateTrickListVects(0);
                }
            }
            else if (Game1.controllingPlayers.buttonHeld(0, Buttons.LeftThumbstickDown) || Game1.controllingPlayers.buttonHeld(0, Buttons.DPadDown))
            {
                // Held down moves entries up while the last entry is below the box's vertical
                // centre. Once it reaches the centre, the list is pinned there.
                if (trickListTitleVects[trickListTitleVects.Length - 1].Y > pauseHUDStringBox.Center.Y)
                {
                    moveTrickList(false);
                }
                else
                {
                    trickListTitleVects[trickListTitleVects.Length - 1].Y = pauseHUDStringBox.Center.Y;
                    coordinateTrickListVects(trickListTitleVects.Length - 1);
                }
            }
        }

        /// <summary>
        /// Move the trick list in selected direction.
        /// </summary>
        /// <param name="up"></param>
        private void moveTrickList(bool up)
        {
            // Moves every entry from index 2 on by 5 px per frame; rows 0 and 1 stay fixed as
            // headers.
            for (int i = 2; i < trickListTitleVects.Length; i++)
            {
                trickListTitleVects[i].Y += (up) ? 5 : -5;
                trickListContactPointVects[i].Y += (up) ? 5 : -5;
                trickListFootPositionVects[i].Y += (up) ? 5 : -5;
                trickListMoveTypeVects[i].Y += (up) ? 5 : -5;
            }
        }

        /// <summary>
        /// Draw trick list.
        /// </summary>
        private void drawTrickList()
        {
            // The "TRICK NAME" title is drawn first, outside the visibility test.
            Game1.spriteBatch.DrawString(Game1.font1, trickListTitles[0], trickListTitleVects[0], Color.DarkBlue, 0.0f, new Vector2(), trickListTitleScale, SpriteEffects.None, 0.0f);
            for (int i = 1; i < trickListTitleVects.Length; i++)
            {
                // Rows are drawn only between half a word below the header row and half a row
                // above the box bottom. Scrolled rows vanish there instead of overlapping the
                // headers or spilling out of the panel.
                if (trickListTitleVects[i].Y >= trickListContactPointVects[1].Y + wordSize.Y / 2 && trickListTitleVects[i].Y <= pauseHUDStringBox.Bottom - tricksListSpacing / 2)
                {
                    Game1.spriteBatch.DrawString(Game1.font1, trickListTitles[i], trickListTitleVects[i], Color.DarkBlue, 0.0f, new Vector2(), trickListTitleScale, SpriteEffects.None, 0.0f);
                }
            }
            // Column headers are drawn outside the visibility test; each column has its own
            // colour.
            Game1.spriteBatch.DrawString(Game1.font1, trickListContactPoint[1], trickListContactPointVects[1], Color.DarkRed, 0.0f, new Vector2(), trickListScale, SpriteEffects.None, 0.0f);
            for (int i = 2; i < trickListContactPointVects.Length; i++)
            {
                if (trickListContactPointVects[i].Y >= trickListContactPointVects[1].Y + wordSize.Y / 2 && trickListContactPointVects[i].Y <= pauseHUDStringBox.Bottom - tricksListSpacing / 2)
                {
                    Game1.spriteBatch.DrawString(Game1.font1, trickListContactPoint[i], trickListContactPointVects[i], Color.DarkRed, 0.0f, new Vector2(), trickListScale, SpriteEffects.None, 0.0f);
                }
            }
            Game1.spriteBatch.DrawString(Game1.font1, trickListPosition[1], trickListFootPositionVects[1], Color.DarkGreen, 0.0f, new Vector2(), trickListScale, SpriteEffects.None, 0.0f);
            for (int i = 2; i < trickListFootPositionVects.Length; i++)
            {
                if (trickListFootPositionVects[i].Y >= trickListContactPointVects[1].Y + wordSize.Y / 2 && trickListFootPositionVects[i].Y <= pauseHUDStringBox.Bottom - tricksListSpacing / 2)
                {
                    Game1.spriteBatch.DrawString(Game1.font1, trickListPosition[i], trickListFootPositionVects[i], Color.DarkGreen, 0.0f, new Vector2(), trickListScale, SpriteEffects.None, 0.0f);
                }
            }
            Game1.spriteBatch.DrawString(Game1.font1, trickListMoveType[1], trickListMoveTypeVects[1], Color.Yellow, 0.0f, new Vector2(), trickListScale, SpriteEffects.None, 0.0f);
            for (int i = 2; i < trickListMoveTypeVects.Length; i++)
            {
                if (trickListMoveTypeVects[i].Y >= trickListContactPointVects[1].Y + wordSize.Y / 2 && trickListMoveTypeVects[i].Y <= pauseHUDStringBox.Bottom - tricksListSpacing / 2)
                {
                    Game1.spriteBatch.DrawString(Game1.font1, trickListMoveType[i], trickListMoveTypeVects[i], Color.Yellow, 0.0f, new Vector2(), trickListScale, SpriteEffects.None, 0.0f);
                }
            }
        }

        /// <summary>
        /// Main update four pause HUD.
        /// </summary>
        private void updatePauseHUD()
        {
            // Three steps: slide in, take input, slide out. paused is cleared only after the
            // slide-out finishes, so gameplay stays frozen until the panel is gone.
            switch (pauseState)
            {
                #region Transition In
                // Transition in;
                case 0:
                    if (enterPauseHUD())
                    {
                        pauseState++;
                    }
                    break;
                #endregion
                #region Accept Navigation
                // Navigate options;
                case 1:
                    updatePauseHUDNavigation();
                    break;
                #endregion
                #region Transition Out
                //Transition Out;
                case 2:
                    if (exitPauseHUD())
                    {
                        // Play resumes on the next update once the panel is fully off screen.
                        paused = false;
                    }
                    break;
                #endregion
            }
        }
        #endregion
        #region Draw
        /// <summary>
        /// DrawPauseHUD method.
        /// </summary>
        private void drawPauseHUD()
        {
            // The subtitle and page content are drawn only in pauseState 1. The panel is then back
            // at the load-time position that their fixed coordinates were computed for.
            Game1.spriteBatch.Begin();
            Game1.spriteBatch.Draw(pauseHUD, pauseHUDRect, Color.White);
            Game1.spriteBatch.Draw(pauseIcon, pauseIconRect, Color.White);
            Game1.spriteBatch.DrawString(Game1.font1, pauseHUDTitle, pauseHUDTitleVect, Color.White, 0.0f, new Vector2(), pauseHUDtitleScale, SpriteEffects.None, 0.0f);
            if (pauseState == 1)
            {
                Game1.spriteBatch.DrawString(Game1.font1, pauseHUDSubtitle, pauseHUDSubtitleVect, Color.DarkBlue, 0.0f, new Vector2(), pauseHUDSubtitleScale, SpriteEffects.None, 0.0f);
                switch (pauseDisplayState)
                {
                    case 0:
                        // The selected option is drawn white and the rest gray.
                        for (int i = 0; i < pause1String.Length; i++)
                        {
                            if (i == pauseOptionSelection)
                            {
                                Game1.spriteBatch.DrawString(Game1.font1, pause1String[i], pause1StringVects[i], Color.White, 0.0f, new Vector2(), pause1Scale, SpriteEffects.None, 0.0f);
                            }
                            else
                            {
                                Game1.spriteBatch.DrawString(Game1.font1, pause1String[i], pause1StringVects[i], Color.Gray, 0.0f, new Vector2(), pause1Scale, SpriteEffects.None, 0.0f);
                            }
                        }
                        break;
                    case 1:
                        Game1.spriteBatch.Draw(controllerMap, controllerMapRect, Color.White);
                        for (int i = 0; i < arrowVects.Length; i++)
                        {
                            // Each position is shifted by half the arrow size so that, with the
                            // centre origin, the arrow covers the area whose top-left was stored.
                            // The shift is undone after drawing so the stored values do not drift
                            // across frames.
                            arrowVects[i].X += arrow.Width / 2;
                            arrowVects[i].Y += arrow.Height / 2;
                            Game1.spriteBatch.Draw(arrow, arrowVects[i], null, Color.White, arrowRotations[i], arrowOrigin, 1.0f, SpriteEffects.None, 0.0f);
                            arrowVects[i].X -= arrow.Width / 2;
                            arrowVects[i].Y -= arrow.Height / 2;
                        }
                        for (int i = 0; i < controllerMapStrings.Length; i++)
                        {
                            // Corner strings are drawn white at the normal scale, string 4 gold,
                            // and strings 5–6 at the small scale.
                            if (i < 4)
                            {
                                Game1.spriteBatch.DrawString(Game1.font1, controllerMapStrings[i], controllerMapStringVects[i], Color.White, 0.0f, new Vector2(), controllerMapScale, SpriteEffects.None, 0.0f);
                            }
                            else if (i == 4)
                            {
                                Game1.spriteBatch.DrawString(Game1.font1, controllerMapStrings[i], controllerMapStringVects[i], Color.Gold, 0.0f, new Vector2(), controllerMapScale, SpriteEffects.None, 0.0f);
                            }
                            else
                            {
                                Game1.spriteBatch.DrawString(Game1.font1, controllerMapStrings[i], controllerMapStringVects[i], Color.White, 0.0f, new Vector2(), smallControllerMapScale, SpriteEffects.None, 0.0f);
                            }

                        }
                        break;
                    case 2:
                        // The two game-mode pages use anchors 1, 3 and 4, which leaves the second
                        // quarter for the longer first paragraph.
                        Game1.spriteBatch.DrawString(Game1.font1, keepUpBasics1, textVect1, Color.White, 0.0f, new Vector2(), basicsScale, SpriteEffects.None, 0.0f);
                        Game1.spriteBatch.DrawString(Game1.font1, keepUpBasics2, textVect3, Color.White, 0.0f, new Vector2(), basicsScale, SpriteEffects.None, 0.0f);
                        Game1.spriteBatch.DrawString(Game1.font1, keepUpBasics3, textVect4, Color.White, 0.0f, new Vector2(), basicsScale, SpriteEffects.None, 0.0f);
                        break;
                    case 3:
                        Game1.spriteBatch.DrawString(Game1.font1, freestyleBasics1, textVect1, Color.White, 0.0f, new Vector2(), basicsScale, SpriteEffects.None, 0.0f);
                        Game1.spriteBatch.DrawString(Game1.font1, freestyleBasics2, textVect3, Color.White, 0.0f, new Vector2(), basicsScale, SpriteEffects.None, 0.0f);
                        Game1.spriteBatch.DrawString(Game1.font1, freestyleBasics3, textVect4, Color.White, 0.0f, new Vector2(), basicsScale, SpriteEffects.None, 0.0f);
                        break;
                    case 4:
                        // The trick basics page fills all four quarters, one paragraph each.
                        Game1.spriteBatch.DrawString(Game1.font1, tricksBasics1, textVect1, Color.White, 0.0f, new Vector2(), basicsScale, SpriteEffects.None, 0.0f);
                        Game1.spriteBatch.DrawString(Game1.font1, trickBasics2, textVect2, Color.White, 0.0f, new Vector2(), basicsScale, SpriteEffects.None, 0.0f);
                        Game1.spriteBatch.DrawString(Game1.font1, trickBasics3, textVect3, Color.White, 0.0f, new Vector2(), basicsScale, SpriteEffects.None, 0.0f);
                        Game1.spriteBatch.DrawString(Game1.font1, trickBasics4, textVect4, Color.White, 0.0f, new Vector2(), basicsScale, SpriteEffects.None, 0.0f);
                        break;
                    case 5:
                        drawTrickList();
                        break;
                }
            }
            Game1.spriteBatch.End();
        }
        #endregion

        #endregion
        #endregion
        #region Messages
        #region setup
        /// <summary>
        /// Used to state a steric message # Direct.
        /// </summary>
        /// <param name="Message"></param>
        public void createTrickMessage(string Message)
        {
            // A small trick banner centred at 30% of the height. Its shadow sits at the text
            // position, so only one faint layer shows.
            message = Message;
            messageScale = 0.4f;
            messageVect = Game1.font1.MeasureString(message) * messageScale;
            messageVect.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - messageVect.X / 2;
            messageVect.Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Height * 0.3f;
            messageShadowVect.X = messageVect.X;
            messageShadowVect.Y = messageVect.Y;
            // The second line shows the current combo, one text height below the first.
            message2 = "BONUS X" + comboCount;
            messageVect2 = Game1.font1.MeasureString(message2) * messageScale;
            messageVect2.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - messageVect2.X / 2;
            messageVect2.Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Height * 0.3f + messageVect2.Y;
            message2ShadowVect.X = messageVect2.X;
            message2ShadowVect.Y = messageVect2.Y;
            // Shown for 1000 ms without flashing; a new call replaces whatever message is showing.
            timed = true;
            messageTimer = 1000;
            isFlashing = false;
            displayMessage = true;
            // Both colours are black with alpha 50, so the banner is faint. createMessage sets
            // gold and dark blue again.
            messageColor = Color.Black;
            messageColor.A = 50;
            messageShadowColor = Color.Black;
            messageShadowColor.A = 50;
        }

        /// <summary>
        /// Used to state a steric message # Throug.
        /// </summary>
        /// <param name="Message"></param>
        private void createMessage(string Message, float time, bool Flash)
        {
            // Large gold banner at 20% of the height for the given milliseconds, with a dark blue
            // shadow 5 px above. It may flash at 500 ms intervals and clears any second line.
            message = Message;
            messageColor = Color.Gold;
            messageShadowColor = Color.DarkBlue;
            messageScale = baseMessageScale;
            messageVect = Game1.font1.MeasureString(message) * messageScale;
            messageVect.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - messageVect.X / 2;
            messageVect.Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Height * 0.2f;
            messageShadowVect.X = messageVect.X;
            // The shadow is offset 5 px upward from the text.
            messageShadowVect.Y = messageVect.Y - 5;
            message2 = "";
            timed = true;
            messageTimer = time;
            isFlashing = Flash;
            flashTimer = 500;
            displayMessage = true;
        }

        /// <summary>
        /// Used to state a steric message no timer.
        /// </summary>
        /// <param name="Message"></param>
        private void createMessage(string Message, bool Flash)
        {
            // Same banner as the timed overload, but it stays up until cancelMessage or another
            // message replaces it.
            message = Message;
            messageColor = Color.Gold;
            messageShadowColor = Color.DarkBlue;
            messageScale = baseMessageScale;
            messageVect = Game1.font1.MeasureString(message) * messageScale;
            messageVect.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - messageVect.X / 2;
            messageVect.Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Height * 0.2f;
            messageShadowVect.X = messageVect.X;
            messageShadowVect.Y = messageVect.Y - 5;
            message2 = "";
            timed = false;
            isFlashing = Flash;
            flashTimer = 500;
            displayMessage = true;
        }
        /// <summary>
        /// Used to remove a message from the screen.
        /// </summary>
        public void cancelMessage()
        {
            // Hides the current message immediately; updateMessage and drawMessage do nothing more
            // until a new message is created.
            displayMessage = false;
        }
        #endregion
        #region update
        /// <summary>
        ///  Update Message method.
        /// </summary>
        private void updateMessage(GameTime gameTime)
        {
            // Runs every frame from update, in every phase, but only while a message is showing.
            if (displayMessage == true)
            {
                if (isFlashing == true)
                {
                    // Toggles the flash phase whenever 500 ms have run down, then starts the next
                    // 500 ms.
                    flashTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if (flashTimer <= 0)
                    {
                        flashOn = !flashOn;
                        flashTimer = 500;
                    }
                }
                if (timed == true)
                {
                    // A timed message hides itself once its milliseconds run out; untimed ones
                    // skip this countdown.
                    messageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if (messageTimer <= 0)
                    {
                        displayMessage = false;
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
