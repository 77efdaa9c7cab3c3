/*
 * Draws and navigates a scoreboard overlay: a table texture slides up from the bottom of the
 * screen, then shows one page of rank, gamertag and score rows from one of the boards held in
 * Game1.globalScoreBoards. The constructor lays every element out on a grid of fourteenths of the
 * table height. Each setUp method fills the shared page, position, names and scores arrays, then
 * setPageVects recomputes the row positions from them. enterScoreBoards and exitScoreBoards move
 * the slide one step per call and report arrival, and drawTransition draws only the bare table
 * while it moves. update handles paging, board switching and the friends filter until it reports
 * B.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using MyFirstLibrary;
using Hacky_Sack;
namespace Hacky_Sack
{
    public class HighScoresDisplay
    {
        SpriteFont font;
        Color color = Color.White;
        /// <summary>
        /// Scale for the page title, column headings and every row, used both when measuring text
        /// for layout and when drawing it, so the two stay in step.
        /// </summary>
        float fontScale = 0.25f;

        string mainTitle = "SCOREBOARDS";
        float mainTitleScale = 0.35f;
        /// <summary>
        /// Zero-based page within the current board; with n rows per page, page p shows ranks p*n+1
        /// to p*n+n.
        /// </summary>
        int pageIndex = 0;
        /// <summary>
        /// Selects the board; the title chain names 0 to 2 and gives every other value the last
        /// title.
        /// </summary>
        int scoreBoardIndex = 0;
        string pageTitle = "< KEEPY-UPPY: ENDURANCE >";
        string[] subTitles = { "RANK", "GAMERTAG", "SCORE" };

        /// <summary>
        /// Top-left positions of the three column headings, computed once in the constructor for
        /// the resting table.
        /// </summary>
        Vector2[] subTitleVects = new Vector2[3];
        string[] position, names, scores;
        /// <summary>
        /// Three columns of n entries: 0 to n-1 for ranks, n to 2n-1 for gamertags and 2n to 3n-1
        /// for scores; draw reads the same offsets.
        /// </summary>
        Vector2[] textPositions;

        Texture2D highScoreTable, hackySackIcon;
        Rectangle highScoreTableRect, hackySackIconRect;
        Vector2 mainTitleVect, titleVect;
        /// <summary>
        /// Filled in place by the score list container; null slots are shown as placeholders.
        /// setUpFilteredPage leaves it untouched when the player is off Live, so the last filled
        /// entries are shown again.
        /// </summary>
        TopScoreEntry[] page;

        /// <summary>
        /// itemsPerPage sets n for every per-row array; row i is centred at (i + 4.5)/14 of the
        /// table height, so the last row's centre stays inside the table only while n is at most 10
        /// (row 9 sits at 13.5/14).
        /// </summary>
        public HighScoresDisplay(SpriteFont Font, int itemsPerPage, Texture2D HighScoreTable,Texture2D HackySackIcon)
        {
            font = Font;
            page = new TopScoreEntry[itemsPerPage];
            position = new string[itemsPerPage];
            names = new string[itemsPerPage];
            scores = new string[itemsPerPage];
            textPositions = new Vector2[itemsPerPage * 3];
            highScoreTable = HighScoreTable;
            // The table rests with 20% margins and covers 60% of the viewport each way; on a 1280
            // by 720 viewport that is X 256, Y 144, 768 by 432.
            highScoreTableRect = new Rectangle((int)(Game1.graphics.GraphicsDevice.Viewport.Width * 0.2f),
                                                       (int)(Game1.graphics.GraphicsDevice.Viewport.Height * 0.2f),
                                                       (int)(Game1.graphics.GraphicsDevice.Viewport.Width *0.6f),
                                                       (int)(Game1.graphics.GraphicsDevice.Viewport.Height *0.6f));
            hackySackIcon = HackySackIcon;
            // The icon sits at the table's resting top-left corner at 35% of its texture size;
            // this rectangle does not follow the slide.
            hackySackIconRect = new Rectangle(highScoreTableRect.X,highScoreTableRect.Y,(int)(hackySackIcon.Width*0.35f),(int)(hackySackIcon.Height*0.35f));
            // Only the measured height is kept, to centre the title vertically on the line at 1/14
            // of the table height; X is then set to 20% of the table width.
            mainTitleVect = font.MeasureString(mainTitle)*mainTitleScale;
            mainTitleVect.X = highScoreTableRect.X + highScoreTableRect.Width * 0.2f;
            mainTitleVect.Y = highScoreTableRect.Y + ((highScoreTableRect.Height / 14f) * 1f) - mainTitleVect.Y/2f;
            subTitleVects[0] = font.MeasureString(subTitles[0])*fontScale;
            // The rank heading is left-aligned at 5% of the table width, the same edge as the rank
            // column in setPageVects; all three headings are centred on 3.5/14 of the table
            // height.
            subTitleVects[0] = new Vector2((highScoreTableRect.X + (highScoreTableRect.Width*0.05f)),
                                                  highScoreTableRect.Y + (3.5f*(highScoreTableRect.Height/14f))-subTitleVects[0].Y/2f);
            subTitleVects[1] = font.MeasureString(subTitles[1])*fontScale;
            // The gamertag heading is centred on the table's horizontal centre by subtracting half
            // its measured width.
            subTitleVects[1] = new Vector2((highScoreTableRect.Center.X-subTitleVects[1].X/2f),
                                                  highScoreTableRect.Y + (3.5f*(highScoreTableRect.Height/14f))-subTitleVects[1].Y/2f);
            subTitleVects[2] = font.MeasureString(subTitles[2])*fontScale;
            // The score heading is right-aligned, so its right edge lands at 92.5% of the table
            // width.
            subTitleVects[2] = new Vector2((highScoreTableRect.X + (highScoreTableRect.Width*0.925f))-subTitleVects[2].X,
                                                  highScoreTableRect.Y + (3.5f*(highScoreTableRect.Height/14f))-subTitleVects[2].Y/2f);
            // Placeholders before any board is loaded: ranks 1 to n, dotted names, zero scores.
            for (int i = 0; i < itemsPerPage; i++)
            {
                position[i] = (i + 1).ToString();
                names[i] = ".....";
                scores[i] = "0";
            }
            // Row positions are computed here while the table is still at its resting Y, so they
            // match where draw puts the table once it has slid in.
            setPageVects();
            // Moves the table below the screen after all layout is done; the main title, headings
            // and icon keep their resting positions, and only the row and page title positions are
            // rebuilt by the setUp methods.
            highScoreTableRect.Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Bottom;
        }
        public void setUpPage()
        {
            pageTitle = ((scoreBoardIndex == 0) ? "< KEEPY-UPPY: ENDURANCE >" : ((scoreBoardIndex == 1) ? "< KEEPY-UPPY: TIME TRIAL >" : ((scoreBoardIndex == 2) ? "< FREESTYLE: ENDURANCE >" : "< FREESTYLE: TIME TRIAL >")));
            titleVect = font.MeasureString(pageTitle) * fontScale;
            titleVect.X = highScoreTableRect.X + highScoreTableRect.Width * 0.2f;
            // Uses the table's current Y, so the page title lands in place only when this runs
            // with the table at rest.
            titleVect.Y = highScoreTableRect.Y + (2.5f * (highScoreTableRect.Height / 14f)) - titleVect.Y / 2f;
            // Fills page for the current board and page index; slots left null take the
            // placeholder branch below.
            Game1.globalScoreBoards.fillPageFromFullList(scoreBoardIndex, pageIndex, page);
            for (int i = 0; i < page.Length; i++)
            {
                if (page[i] != null)
                {
                    
                    position[i] = page[i].RankAtLastPageFill.ToString();
                    names[i] = page[i].Gamertag;
                    scores[i] = page[i].Score.ToString();
                }
                else
                {
                    // Placeholder ranks continue the page's numbering: with n = 10 on page 2, slot
                    // 3 shows rank 24.
                    position[i] = (pageIndex * position.Length + (i + 1)).ToString();
                    names[i] = ".....";
                    scores[i] = "0";
                }
            }
            setPageVects();
        }
        /// <summary>
        /// Chooses between the full list and the list filtered for the controlling player; update
        /// flips it on Y, and enterScoreBoards reads it to pick which page to build.
        /// </summary>
        bool friendsFilter = false;
        public void setUpFilteredPage()
        {
            pageTitle = ((scoreBoardIndex == 0) ? "< KEEPY-UPPY: ENDURANCE >" : ((scoreBoardIndex == 1) ? "< KEEPY-UPPY: TIME TRIAL >" : ((scoreBoardIndex == 2) ? "< FREESTYLE: ENDURANCE >" : "< FREESTYLE: TIME TRIAL >")));
            titleVect = font.MeasureString(pageTitle) * fontScale;
            titleVect.X = highScoreTableRect.X + highScoreTableRect.Width * 0.2f;
            titleVect.Y = highScoreTableRect.Y + (2.5f * (highScoreTableRect.Height / 14f)) - titleVect.Y / 2f;
            // The filtered list is fetched only for a player signed in to Live; otherwise page
            // keeps whatever the previous fill left in it.
            if (Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]].IsSignedInToLive)
            {
                Game1.globalScoreBoards.fillPageFromFilteredList(scoreBoardIndex, pageIndex, page,Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]]);
            }
            for (int i = 0; i < page.Length; i++)
            {
                if (page[i] != null)
                {

                    position[i] = page[i].RankAtLastPageFill.ToString();
                    names[i] = page[i].Gamertag;
                    scores[i] = page[i].Score.ToString();
                }
                else
                {
                    position[i] = (pageIndex * position.Length + (i + 1)).ToString();
                    names[i] = ".....";
                    scores[i] = "0";
                }
            }
            setPageVects();
        }
        /// <summary>
        /// Measures each row string and centres it vertically on the line at (i + 4.5)/14 of the
        /// table height. Ranks are left-aligned, gamertags centred and scores right-aligned, on the
        /// same column edges as the headings. It must run after position, names or scores change,
        /// since draw takes placement only from textPositions.
        /// </summary>
        private void setPageVects()
        {
            for (int i = 0; i < position.Length; i++)
            {
                textPositions[i] = font.MeasureString(position[i]) * fontScale;
                textPositions[i] = new Vector2((highScoreTableRect.X + (highScoreTableRect.Width * 0.05f)),
                                                      highScoreTableRect.Y + ((i + 4.5f) * (highScoreTableRect.Height / 14f)) - textPositions[i].Y / 2f);
                textPositions[i + position.Length] = font.MeasureString(names[i]) * fontScale;
                textPositions[i + position.Length] = new Vector2((highScoreTableRect.Center.X - textPositions[i + position.Length].X / 2f),
                                                      highScoreTableRect.Y + ((i + 4.5f) * (highScoreTableRect.Height / 14f)) - textPositions[i + position.Length].Y / 2f);

                textPositions[i + position.Length * 2] = font.MeasureString(scores[i]) * fontScale;
                textPositions[i + position.Length * 2] = new Vector2((highScoreTableRect.X + (highScoreTableRect.Width * 0.925f)) - textPositions[i + position.Length * 2].X,
                                                      highScoreTableRect.Y + ((i + 4.5f) * (highScoreTableRect.Height / 14f)) - textPositions[i + position.Length * 2].Y / 2f);
            }
        }
        /// <summary>
        /// Puts the table back below the screen, so the next enterScoreBoards call starts a full
        /// slide.
        /// </summary>
        public void resetScoreBoardPosition()
        {
            highScoreTableRect.Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Bottom;
        }
        public bool enterScoreBoards()
        {
            
            // Moves 30 pixels per call; on a 720 high viewport, getting from 720 to the resting
            // 144 takes 20 calls, the last one reaching 120 and being clamped.
            highScoreTableRect.Y -= 30;
            if (highScoreTableRect.Y <= Game1.graphics.GraphicsDevice.Viewport.Height * 0.2f)
            {
                highScoreTableRect.Y = (int)(Game1.graphics.GraphicsDevice.Viewport.Height * 0.2f);
                // The page is rebuilt only on arrival, which recomputes the row and page title
                // positions against the resting Y; each later call clamps and rebuilds again.
                if (friendsFilter)
                {
                    setUpFilteredPage();
                }
                else
                {
                    setUpPage();
                }
                return true;
            }
            return false;
        }
        public bool exitScoreBoards()
        {
            
            // Slides down 30 pixels per call and clamps at the viewport's bottom edge, returning
            // true once it gets there.
            highScoreTableRect.Y += 30;
            if (highScoreTableRect.Y >= Game1.graphics.GraphicsDevice.Viewport.Bounds.Bottom)
            {
                highScoreTableRect.Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Bottom;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Draws only the table texture at its current position, without the icon or any text,
        /// whose positions belong to the resting table.
        /// </summary>
        public void drawTransition(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(highScoreTable, highScoreTableRect, Color.White);
            spriteBatch.End();
        }
        /// <summary>
        /// Handles at most one input per call, checked in the order down, up, left, right, Y, B. It
        /// returns true only for B, after setting the Y button hint; every other branch returns
        /// false.
        /// </summary>
        public bool update(GameTime gameTime)
        {
            if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadDown) || Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown))
            {
                if (friendsFilter)
                {
                    // A next page is allowed only if it would hold at least one entry: page.Length
                    // and position.Length are both n, so (pageIndex + 1) * n must be below the
                    // list size. With n = 10 and 25 entries, page 1 moves to page 2 and page 2
                    // stays.
                    if (Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]].IsSignedInToLive &&
                        (pageIndex * page.Length + position.Length) < Game1.globalScoreBoards.getFilteredListSize(scoreBoardIndex, Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]]))
                    {

                        //don't do this until we really have something to display
                        Game1.beep.Play();
                        pageIndex++;
                        setUpFilteredPage();
                    }
                    else if (!Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]].IsSignedInToLive)
                    {
                        // Off Live the filter is turned off here without rebuilding, so the
                        // filtered page stays on screen until the next setup. On its last page
                        // the filter stays on.
                        friendsFilter = false;
                    }
                }
                else
                {
                    // Same next-page test, made against the full list size.
                    if ((pageIndex * page.Length + position.Length) < Game1.globalScoreBoards.getFullListSize(scoreBoardIndex))
                    {

                        //don't do this until we really have something to display
                        Game1.beep.Play();
                        pageIndex++;
                        setUpPage();
                    }
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadUp) || Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickUp))
            {
                // Up stops at page 0; the filtered page is rebuilt only when the filter is on and
                // the player is still on Live, otherwise the full list is used.
                if (pageIndex > 0)
                {
                    Game1.beep.Play();
                    pageIndex--;
                    if (friendsFilter && Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]].IsSignedInToLive)
                    {
                        setUpFilteredPage();
                    }
                    else
                    {
                        setUpPage();
                    }
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadLeft) || Game1.controllingPlayers.buttonPressed(0,Buttons.LeftThumbstickLeft))
            {
                Game1.beep.Play();
                // Changing board always returns to page 0.
                scoreBoardIndex--;
                pageIndex = 0;
                // Wraps from board 0 back to board 3.
                if (scoreBoardIndex < 0)
                    scoreBoardIndex = 3;
                if (friendsFilter && Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]].IsSignedInToLive)
                {
                    setUpFilteredPage();
                }
                else
                {
                    setUpPage();
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadRight) || Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickRight))
            {
                Game1.beep.Play();
                scoreBoardIndex++;
                pageIndex = 0;
                // Wraps to 0 on reaching Game1.numberScoreBoards, so right presses cycle through
                // boards 0 to numberScoreBoards - 1.
                if (scoreBoardIndex == Game1.numberScoreBoards)
                {
                    scoreBoardIndex = 0;
                }
                if (friendsFilter && Gamer.SignedInGamers[Game1.controllingPlayers.returnControllingPlayer[0]].IsSignedInToLive)
                {
                    setUpFilteredPage();
                }
                else
                {
                    setUpPage();
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.Y))
            {
                // Toggling keeps the current board and page index and rebuilds the page from the
                // newly chosen list.
                friendsFilter = !friendsFilter;
                Game1.beep.Play();
                if (friendsFilter)
                {
                    setUpFilteredPage();
                }
                else
                {
                    setUpPage();
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(0, Buttons.B))
            {
                // Sets the on-screen hint for the Y button at 15% across and 85% down the viewport
                // before reporting that the player is leaving.
                Game1.buttonKey.setButtonKey(Buttons.Y, "GLOBAL SCOREBOARDS", 0.25f, new Vector2(Game1.graphics.GraphicsDevice.Viewport.Width * 0.15f, Game1.graphics.GraphicsDevice.Viewport.Height * .85f), false);
                Game1.beep.Play();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Draws the resting layout in order: table, icon, main title, the page title in dark blue,
        /// then headings and rows in color.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            // Begin a sprite batch
            spriteBatch.Begin();
            spriteBatch.Draw(highScoreTable, highScoreTableRect, Color.White);
            spriteBatch.Draw(hackySackIcon, hackySackIconRect, Color.White);
            spriteBatch.DrawString(font, mainTitle, mainTitleVect, Color.White, 0, Vector2.Zero, mainTitleScale, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, pageTitle, titleVect, Color.DarkBlue, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
            for (int j = 0; j < subTitles.Length; j++)
            {
                spriteBatch.DrawString(font, subTitles[j], subTitleVects[j], color, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
            }
            for (int i = 0; i < position.Length; i++)
            {
                spriteBatch.DrawString(font, position[i], textPositions[i], color, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                // names.Length and scores.Length are both n, so these offsets match the column
                // layout in textPositions.
                spriteBatch.DrawString(font,names[i], textPositions[i + names.Length], color, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                spriteBatch.DrawString(font, scores[i], textPositions[i + scores.Length*2], color, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
            }
            spriteBatch.End();
        }
        /// <summary>
        /// Opens a given board at a given page, clamping the board to 0 to 3 and a negative page to
        /// 0 before checking the page against the full list size.
        /// </summary>
        public void setUpPage(int ScoreBoardIndex,int PageIndex)
        {
            scoreBoardIndex = ScoreBoardIndex;
            if (scoreBoardIndex < 0)
                scoreBoardIndex = 0;
            if (scoreBoardIndex > 3)
                scoreBoardIndex = 3;
            pageIndex = PageIndex;
            if (pageIndex < 0)
                pageIndex = 0;
            if (!((pageIndex * page.Length + position.Length) <= Game1.globalScoreBoards.getFullListSize(scoreBoardIndex)))
            {
                // When the requested page is not full, it becomes size / n: with 25 entries and
                // n = 10, page 2. A full page stays, so 10 entries open on page 0.
                pageIndex = Game1.globalScoreBoards.getFullListSize(scoreBoardIndex) / page.Length;
            }
            pageTitle = ((scoreBoardIndex == 0) ? "< KEEPY-UPPY: ENDURANCE >" : ((scoreBoardIndex == 1) ? "< KEEPY-UPPY: TIME TRIAL >" : ((scoreBoardIndex == 2) ? "< FREESTYLE: ENDURANCE >" : "< FREESTYLE: TIME TRIAL >")));
            titleVect = font.MeasureString(pageTitle) * fontScale;
            titleVect.X = highScoreTableRect.X + highScoreTableRect.Width * 0.2f;
            titleVect.Y = highScoreTableRect.Y + (2.5f * (highScoreTableRect.Height / 14f)) - titleVect.Y / 2f;
            Game1.globalScoreBoards.fillPageFromFullList(scoreBoardIndex, pageIndex, page);
            for (int i = 0; i < page.Length; i++)
            {
                if (page[i] != null)
                {

                    position[i] = page[i].RankAtLastPageFill.ToString();
                    names[i] = page[i].Gamertag;
                    scores[i] = page[i].Score.ToString();
                }
                else
                {
                    position[i] = (pageIndex * position.Length + (i + 1)).ToString();
                    names[i] = ".....";
                    scores[i] = "0";
                }
            }
            setPageVects();
        }
        public void setUpFilteredPage(int ScoreBoardIndex, int PageIndex, SignedInGamer gamer)
        {
            scoreBoardIndex = ScoreBoardIndex;
            if (scoreBoardIndex < 0)
                scoreBoardIndex = 0;
            if (scoreBoardIndex > 3)
                scoreBoardIndex = 3;
            pageIndex = PageIndex;
            if (pageIndex < 0)
                pageIndex = 0;
            // A page that would run past the filtered list is replaced by the integer quotient
            // size / n: with 5 entries and n = 10, a request for page 1 becomes page 0.
            if (!((pageIndex * page.Length + position.Length) <= Game1.globalScoreBoards.getFilteredListSize(scoreBoardIndex,gamer)))
            {
                pageIndex = Game1.globalScoreBoards.getFilteredListSize(scoreBoardIndex, gamer) / page.Length;
            }
            pageTitle = ((scoreBoardIndex == 0) ? "< KEEPY-UPPY: ENDURANCE >" : ((scoreBoardIndex == 1) ? "< KEEPY-UPPY: TIME TRIAL >" : ((scoreBoardIndex == 2) ? "< FREESTYLE: ENDURANCE >" : "< FREESTYLE: TIME TRIAL >")));
            titleVect = font.MeasureString(pageTitle) * fontScale;
            titleVect.X = highScoreTableRect.X + highScoreTableRect.Width * 0.2f;
            titleVect.Y = highScoreTableRect.Y + (2.5f * (highScoreTableRect.Height / 14f)) - titleVect.Y / 2f;
            Game1.globalScoreBoards.fillPageFromFilteredList(scoreBoardIndex, pageIndex, page,gamer);
            for (int i = 0; i < page.Length; i++)
            {
                if (page[i] != null)
                {

                    position[i] = page[i].RankAtLastPageFill.ToString();
                    names[i] = page[i].Gamertag;
                    scores[i] = page[i].Score.ToString();
                }
                else
                {
                    position[i] = (pageIndex * position.Length + (i + 1)).ToString();
                    names[i] = ".....";
                    scores[i] = "0";
                }
            }
            setPageVects();
        }
        /// <summary>
        /// Opens a board on the page that the container picks for the given gamertag, with the same
        /// board clamp as setUpPage.
        /// </summary>
        public void setUpPageWithGamertag(int ScoreBoardIndex,string gamertag)
        {
            scoreBoardIndex = ScoreBoardIndex;
            if (scoreBoardIndex < 0)
                scoreBoardIndex = 0;
            if (scoreBoardIndex > 3)
                scoreBoardIndex = 3;
            // pageIndex is set to 0 and the fill does not change it, so placeholder ranks below
            // count from 1 and later up or down presses page from 0.
            pageIndex = 0;
            pageTitle = ((scoreBoardIndex == 0) ? "< KEEPY-UPPY: ENDURANCE >" : ((scoreBoardIndex == 1) ? "< KEEPY-UPPY: TIME TRIAL >" : ((scoreBoardIndex == 2) ? "< FREESTYLE: ENDURANCE >" : "< FREESTYLE: TIME TRIAL >")));
            titleVect = font.MeasureString(pageTitle) * fontScale;
            titleVect.X = highScoreTableRect.X + highScoreTableRect.Width * 0.2f;
            titleVect.Y = highScoreTableRect.Y + (2.5f * (highScoreTableRect.Height / 14f)) - titleVect.Y / 2f;

            Game1.globalScoreBoards.fillPageThatContainsGamertagFromFullList(scoreBoardIndex, page, gamertag);
            for (int i = 0; i < page.Length; i++)
            {
                if (page[i] != null)
                {

                    position[i] = page[i].RankAtLastPageFill.ToString();
                    names[i] = page[i].Gamertag;
                    scores[i] = page[i].Score.ToString();
                }
                else
                {
                    position[i] = (pageIndex * position.Length + (i + 1)).ToString();
                    names[i] = ".....";
                    scores[i] = "0";
                }
            }
            setPageVects();
        }
        /// <summary>
        /// Returns the displayed gamertag for a row, "....." for an empty slot; the index must be
        /// in 0 to n-1 or the array access throws.
        /// </summary>
        public string getGamerTag(int position)
        {
            return names[position];
        }
        /// <summary>
        /// Returns the displayed score text for a row, "0" for an empty slot.
        /// </summary>
        public string getGamerScore(int position)
        {
            return scores[position];
        }
        /// <summary>
        /// Searches only the entries of the current page by exact, case-sensitive match; 0 comes
        /// back both when the gamertag is absent and when its score is 0.
        /// </summary>
        public int getGamerScore(string gamertag)
        {
            for (int i = 0; i < page.Length; i++)
            {
                if (page[i] != null)
                {
                    if (page[i].Gamertag == gamertag)
                    {
                        return page[i].Score;
                    }
                }
            }
            return 0;
        }
    }
}
