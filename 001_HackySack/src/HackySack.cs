using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using MyFirstLibrary;

namespace Hacky_Sack
{
    /// <summary>
    /// Ball physics, foot collisions and trick or touch scoring.
    /// </summary>
    public class HackySack
    {
        /// <summary>
        /// Gravity is applied in 32 ms steps. Each step adds relativeGravity to the Y velocity.
        /// </summary>
        const float timerStep = 32;//ball gravity
        Texture2D ball;
        /// <summary>
        /// Pixels of the selected ball's texture, read by selectBall.
        /// </summary>
        Color[] ballTextureData;//for per pixel collisions
        public Rectangle boundingRect;
        float ballScale = 0.5f;
        Vector2 ballOrigin;
        float rotation = 0;
        float rotationSpeed = 0;
        Texture2D football, christmasPud;

        //gravity variables
        float timer = timerStep;
        Vector2 acceleration;
        /// <summary>
        /// Velocity caps in pixels per update.
        /// </summary>
        float yMax = 50;
        float xMax = 15;
        public bool settled = false;
        float collisionResponseY = 3;
        float collisionResponseX = 1;
        /// <summary>
        /// Example: slowing from -50 upward to 0 takes 25 steps of 32 ms, 800 ms in all.
        /// </summary>
        float relativeGravity = 2;

        //footIntersection so only one collision
        bool[] feetClear = new bool[2];
        /// <summary>
        /// True when the touching leg has no movement this frame, i.e. a held ball.
        /// </summary>
        bool footStatic = false;
        bool ballDescending = false;
        bool freeStyle;//true freestyle false trainer
        bool tricking = false;

        //tricks are tracked per foot
        bool[] tricksPerformed = new bool[48];
        /// <summary>
        /// 0 is the left foot and 1 the right, matching the "LEFT "/"RIGHT " prefixes.
        /// </summary>
        int foot = 0;
        /// <summary>
        /// 24 names: 0-7 delays, 8-15 kicks, 16-23 flying kicks. In each group of 8, the second
        /// four are the crossed-feet variants, each ordered sole, inside, top, outside.
        /// </summary>
        string[] trickStrings = { "SOLE DELAY", "INSIDE DELAY", "TOE DELAY", "OUTSIDE DELAY", "FLAPPER DELAY", "CLIPPER", "ZIPPER", "DRAGON", "SOLE KICK", "INSIDE KICK", "TOE KICK", "OUTSIDE KICK", "FLAPPER", "CLIPPER KICK", "ZIPPER KICK", "DRAGON KICK", "FLYING SOLE KICK", "FLYING INSIDE", "FLYING TOE KICK", "FLYING OUTSIDE", "FLYING FLAPPER", "JESTER", "FLYING ZIPPER", "FLYING DRAGON" };
        int trickIndex;
        int position;//foot index(0 = sole, 1 = inside, 2 = top, 3 = outside)
        Rectangle shadowRect;

        public HackySack(Texture2D Football, Texture2D ChristmasPud)
        {
            football = Football;
            christmasPud = ChristmasPud;

            // football must be set before this, since selectBall reads the chosen texture's size.
            selectBall(0);
        }

        /// <summary>
        /// Values other than 0 and 1 keep the current ball texture but still recompute the size.
        /// </summary>
        public void selectBall(int selection)
        {
            switch (selection)
            {
                case 0: ball = football; break;
                case 1: ball = christmasPud; break;
            }
            //get ball texture data for collisionns
            ballTextureData = new Color[ball.Width * ball.Height];
            ball.GetData<Color>(ballTextureData);
            ballOrigin = new Vector2(ball.Width/2, ball.Height/2);
            // The bounding rect is the texture scaled by 0.5, e.g. a 64x64 texture gives 32x32.
            boundingRect.Width = (int)(ball.Width * ballScale);
            boundingRect.Height = (int)(ball.Height * ballScale);
        }

        public void setUp(bool FreeStyle)
        {
            freeStyle = FreeStyle;
        }

        public void update(GameTime gameTime, Player player1)
        {
            // True only in the update where the ball lands.
            settled = false;

            // Collisions run before movement, so a kick's velocity takes effect this same update.
            ballCollision(gameTime, player1);

            //gravity
            boundingRect.Y += (int)acceleration.Y;
            // Velocity is truncated to whole pixels when applied.
            boundingRect.X += (int)acceleration.X;

            // Gravity acts only while the ball's centre is above the floor.
            if (boundingRect.Center.Y < Game1.floor)
            {
                timer -= gameTime.ElapsedGameTime.Milliseconds;
                if (timer <= 0)
                {
                    // Adding the step instead of resetting keeps leftover milliseconds, but at
                    // most one step applies per update.
                    timer += timerStep;
                    //gravity accelerated fall to fixed ball acceleration
                    if (acceleration.Y < yMax && !settled)
                    {
                        acceleration.Y += relativeGravity;

                        //ball on way down
                        if (acceleration.Y > 0)
                        {
                            // Once Y velocity turns positive the ball is falling, which arms the
                            // next touch in kickUp to score.
                            ballDescending = true;
                        }
                    }
                }
            }
            //ball on pitch
            else if (acceleration != Vector2.Zero)//prevent consistent reseting score and placing on floor
            {
                // Landing runs once, because it zeroes acceleration and the else-if then fails
                // until the ball moves again. It puts the centre on the floor, ends the combo and
                // thuds at pitch 0.
                boundingRect.Y = Game1.floor - boundingRect.Height / 2;
                settled = true;
                acceleration = Vector2.Zero;
                rotationSpeed = 0;
                ballDescending = true;
                tricking = false;
                Game1.gamePlay.resetCurrentScore();
                // setUpTricks sets tricking, so a ball resting on a foot cannot score until both
                // feet are clear.
                setUpTricks();
                Game1.ballHit.Pitch = 0f;
                Game1.ballHit.Play();
            }

            updateShadow();
            rotation += rotationSpeed;
        }

        //detect the player trainer collision as well
        private void ballCollision(GameTime gameTime, Player player)
        {
            //for layered collision
            if (player.trainerRect[0].Intersects(boundingRect))
            {
                // Overlap clears the flag at once. It only sets again when the centres are over
                // two foot widths apart, e.g. beyond 80 px for a 40 px foot, so one contact is not
                // counted twice.
                feetClear[0] = false;

                // The cheap rectangle test gates the per-pixel test.
                if (perPixelCollision(player, 0))
                {
                    perPixelCollisionDepth(player, 0);
                    kickUp(player, 0);
                }

            }
            else if ((new Vector2(player.trainerRect[0].Center.X - boundingRect.Center.X, player.trainerRect[0].Center.Y - boundingRect.Center.Y)).Length() > player.trainerRect[0].Width * 2)//ball no longer near foot
                feetClear[0] = true;

            if (player.trainerRect[1].Intersects(boundingRect))
            {
                feetClear[1] = false;

                if (perPixelCollision(player, 1))
                {
                    perPixelCollisionDepth(player, 1);
                    kickUp(player, 1);
                }

            }
            else if ((new Vector2(player.trainerRect[1].Center.X - boundingRect.Center.X, player.trainerRect[1].Center.Y - boundingRect.Center.Y)).Length() > player.trainerRect[1].Width * 2)//ball no longer near foot
                feetClear[1] = true;
            

            // Tricking ends only when the ball is away from both feet.
            if (feetClear[0] && feetClear[1])//no longer trickin if ball is attached to foot
            {
                tricking = false;
            }
        }

        //basic collision detection does not detect rotations effects
        private bool perPixelCollision(Player player, int rectIndex)
        {
            //Calculate the transforms to convert ball space into player space
            Matrix ballMatrix = Matrix.CreateTranslation(new Vector3(-ballOrigin, 0)) *
                Matrix.CreateScale(ballScale) *
                Matrix.CreateRotationZ(rotation) *
                Matrix.CreateTranslation(new Vector3(new Vector2(boundingRect.Center.X, boundingRect.Center.Y), 0));

            // The ball transform applies left to right: centre the texture on the origin, scale,
            // rotate, then place at the rect's centre, where draw puts it.
            if (RectangleExtensions.IntersectPixels(player.trainerTransforms[rectIndex],
                                            player.trainerRect[rectIndex].Width, player.trainerRect[rectIndex].Height,
                                            player.textureData,
                               ballMatrix,
                                ball.Width, ball.Height,
                                ballTextureData))
            {
                //for per pixel collision resolution do, do response
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pushes the ball out along the collision depth when the leg moves. When it is still, it
        /// stops spin and may register a delay.
        /// </summary>
        private void perPixelCollisionDepth(Player player, int rectIndex)
        {
            //Calculate the transforms to convert ball space into player space
            Matrix ballMatrix = Matrix.CreateTranslation(new Vector3(-ballOrigin, 0)) *
                Matrix.CreateScale(ballScale) *
                Matrix.CreateRotationZ(rotation) *
                Matrix.CreateTranslation(new Vector3(new Vector2(boundingRect.Center.X, boundingRect.Center.Y), 0));

            //has intersection compute depth and velocity vector to decrement for esimated collision response (bounce)
            Vector2 depth = RectangleExtensions.IntersectPixelsDepth(player.trainerTransforms[rectIndex],
                                            player.trainerRect[rectIndex].Width, player.trainerRect[rectIndex].Height,
                                            player.textureData,
                               ballMatrix,
                                ball.Width, ball.Height,
                                ballTextureData);

            // A zero leg path means a still foot. A moving foot bounces the ball, and a still one
            // holds it.
            footStatic = player.legPath[rectIndex] == Vector2.Zero;
            if (!footStatic)
            {
                // Normalised, so the push is at most collisionResponseY in Y and
                // collisionResponseX in X, whatever the overlap. For example, depth (0,1) takes 3
                // off Y velocity, i.e. upward.
                depth.Normalize();
                if (Math.Abs(depth.Y) > 0)
                {
                    float collisionVelocity = depth.Y;
                    collisionVelocity *= collisionResponseY;

                    acceleration.Y -= collisionVelocity;
                    //limits so ball does not go off screen
                    if (Math.Abs(acceleration.Y) > yMax)
                        acceleration.Y = acceleration.Y > 0 ? yMax : -yMax;
                }

                if (Math.Abs(depth.X) > 0)
                {
                    depth.X *= collisionResponseX;

                    acceleration.X -= depth.X;
                    //limits so ball does not go off screen
                    if (Math.Abs(acceleration.X) > xMax)
                        acceleration.X = acceleration.X > 0 ? xMax : -xMax;
                }
            }
            else
            {
                //footStatic
                rotationSpeed = 0;
                // Delays register only in freestyle and only once per contact.
                if (!tricking && freeStyle)
                    //trick registration per foot!
                    registerDelayTrick(player, rectIndex);
            }
        }

        public void draw()
        {
            // The shadow is drawn first so the ball covers it.
            drawShadow();

            // With an origin at the texture centre, Draw centres the sprite on the destination
            // position, so the rect is shifted by half for drawing. It is restored after, keeping
            // top-left for physics.
            boundingRect.X += boundingRect.Width / 2;
            boundingRect.Y += boundingRect.Height / 2;


            Game1.spriteBatch.Draw(ball, boundingRect, null, Color.White, rotation, ballOrigin, SpriteEffects.None, 0);


            boundingRect.X -= boundingRect.Width / 2;
            boundingRect.Y -= boundingRect.Height / 2;
        }

        /// <summary>
        /// Sets the ball's velocity from the foot's movement and scores the touch.
        /// </summary>
        public void kickUp(Player player, int index)
        {
            //primary collision, ball speed is directly effected by current vector of feet and ball descending is point of TOUCH 
            Vector2 legPath = player.legPath[index];
            // Only a non-negative leg path that would drive the ball upward faster than now. E.g.
            // path Y 20 with velocity -10 gives -20, while a ball already at -30 is left
            // unchanged.
            if (legPath.Y >= 0 && acceleration.Y > -legPath.Y)//upwards movement only and dont allow downward kicking
            {
                acceleration.Y = -legPath.Y;

                //limits so ball does not go off screen
                if (Math.Abs(acceleration.Y) > yMax)
                    acceleration.Y = acceleration.Y > 0 ? yMax : -yMax;

                if (legPath.X != 0)
                {
                    acceleration.X = -legPath.X;
                    if (Math.Abs(acceleration.X) > xMax)
                        acceleration.X = acceleration.X > 0 ? xMax : -xMax;
                }
                else
                {
                    // A foot with no sideways movement sends the ball straight up.
                    acceleration.X = 0;
                }

                //two parts permit scoring for tricks based on ball descent direction

                //trick registration, register hits, keep track of all possible tricks by foot
                if (ballDescending && !tricking)//leaving eachothers intersections
                {
                    //single sound effect in here to prevent per foot intersection
                    Game1.ballHit.Pitch = -Game1.random.Next(-100, 100) / 100.0f;
                    // The pitch is the negation of Next(-100,100)/100, so -0.99 to 1.00. The sound
                    // plays once per scoring touch, not per intersecting foot.
                    Game1.ballHit.Play();

                    //temporarily prevent ball double collision whilst in intersection
                    tricking = true;

                    //re enable before next
                    ballDescending = false;

                    //in free style register tricks, otherwise count the touch
                    if (freeStyle)
                    {
                        // Either foot on the ground makes a kick. Both feet off the ground make a
                        // flying kick.
                        if (player.leftFootDown || player.rightFootDown)
                            registerKickTrick(player, index);
                        else
                            registerFlyingKickTrick(player, index);
                    }
                    else
                    {
                        // In training every scoring touch counts 1.
                        Game1.gamePlay.updateCurrentScore(1);
                    }
                    //ball spin, vector of movement player
                    Vector2 movement = new Vector2(acceleration.X, acceleration.Y);
                    // Vector2.Normalize of zero gives NaN, which would poison rotationSpeed.
                    if (movement != Vector2.Zero)
                        movement.Normalize();
                    // Spin in radians per update follows the horizontal direction, at most ±0.5.
                    rotationSpeed = movement.X / 2.0f;
                }
            }
        }

        //called to reset ball to inital position on top of player regardless of trick state
        public void resetPosition()
        {
            // Zero velocity with the centre exactly on the floor means update neither applies
            // gravity nor runs the landing reset.
            acceleration = Vector2.Zero;

            boundingRect.X = Game1.background.getBackgroundRect.Center.X;
            boundingRect.Y = Game1.floor - boundingRect.Height/2;

            setUpTricks();

            setupShadow();
        }

        public void resetPosition(Vector2 position)
        {
            acceleration = Vector2.Zero;

            boundingRect.X =(int)position.X - boundingRect.Width / 2;
            // Puts the bottom of the rect at the given point and centres it horizontally.
            boundingRect.Y = (int)position.Y - boundingRect.Height;

            setUpTricks();

            setupShadow();
        }

        //for initial set of freestyle before it starts, done on first breakdown
        private void setUpTricks()
        {
            // Tricking is set so nothing scores until the ball has left both feet.
            Game1.gamePlay.resetFreeStyleHud();
            resetTricks();
            tricking = true;
        }

        //for when all tricks achieved
        private void resetTricks()
        {
            for(int c = 0; c < tricksPerformed.Length; c ++)
            {
                tricksPerformed[c] = false;
            }
        }

        //sets the foot and position index
        private void calculateFootPosition(Player player, int index)
        {
            // Rotation bands in radians, each a quarter turn (0.78 ≈ π/4, 2.35 ≈ 3π/4). Inside and
            // outside are mirrored between feet so each foot gets the same label.
            foot = index;
            if (player.trainerRotation[index] < -2.35 || player.trainerRotation[index] >= 2.35)
                position = 0;
            else if (player.trainerRotation[index] <= 2.35 && player.trainerRotation[index] >= 0.78f)
                position = (index == 0 ? 3 : 1);
            else if (player.trainerRotation[index] <= 0.78 && player.trainerRotation[index] >= -0.78)
                position = 2;
            else
                position = (index == 0 ? 1 : 3);
        }

        private void registerDelayTrick(Player player, int index)
        {
            tricking = true;
            calculateFootPosition(player, index);

            //based on foot rect x value and position
            //trickIndex + foot * 24 is trickKey

            //calculation based on trick strings
            if (player.trainerRect[0].Center.X > player.trainerRect[1].Center.X)
                trickIndex = (position == 0 ? 4 : (position == 1 ? 5 : (position == 2 ? 6 : 7)));
            else
                trickIndex = (position == 0 ? 0 : (position == 1 ? 1 : (position == 2 ? 2 : 3)));

            // The key is trickIndex + foot * 24: 24 flags for each foot fill the 48.
            if (!tricksPerformed[trickIndex + foot * 24])
            {
                bool allPerformed = true;

                // Only the first time a key is hit does the combo count grow and a message appear.
                Game1.gamePlay.updateComboCount(1);
                Game1.gamePlay.createTrickMessage((foot == 0 ? "LEFT " : "RIGHT ") + trickStrings[trickIndex]);
                //update score and current score

                tricksPerformed[trickIndex + foot * 24] = true;

                //check if all registered
                for (int c = 0; c < tricksPerformed.Length; c++)
                {
                    if (!tricksPerformed[c])
                    {
                        allPerformed = false;
                        break;
                    }
                }
                if (allPerformed)//set back to false if all performed allowing repeats
                {
                    resetTricks();
                }
            }
            // Every registered trick adds to the current score, repeated or not.
            Game1.gamePlay.updateCurrentScoreCombo(1);
            Game1.gamePlay.updateTrick((foot == 0 ? "LEFT " : "RIGHT ") + trickStrings[trickIndex]);
        }

        /// <summary>
        /// Kicks count as crossed only when the left foot's rect lies wholly right of the right
        /// foot's. Delays compare centres instead.
        /// </summary>
        private void registerKickTrick(Player player, int index)
        {
            tricking = true;
            calculateFootPosition(player, index);

            //based on foot rect x value and position
            //trickIndex + foot * 24 is trickKey
            //kick is behind y value

            if (player.trainerRect[0].X > player.trainerRect[1].Right)
                trickIndex = (position == 0 ? 12 : (position == 1 ? 13 : (position == 2 ? 14 : 15)));
            else
                trickIndex = (position == 0 ? 8 : (position == 1 ? 9 : (position == 2 ? 10 : 11)));

            if (!tricksPerformed[trickIndex + foot * 24])
            {
                bool allPerformed = true;

                Game1.gamePlay.updateComboCount(1);
                Game1.gamePlay.createTrickMessage((foot == 0 ? "LEFT " : "RIGHT ") + trickStrings[trickIndex]);
                //update score and current score

                tricksPerformed[trickIndex + foot * 24] = true;

                //check if all registered
                for (int c = 0; c < tricksPerformed.Length; c++)
                {
                    if (!tricksPerformed[c])
                    {
                        allPerformed = false;
                        break;
                    }
                }
                if (allPerformed)//set back to false if all performed allowing repeats
                {
                    resetTricks();
                }
            }
            Game1.gamePlay.updateCurrentScoreCombo(1);
            Game1.gamePlay.updateTrick((foot == 0 ? "LEFT " : "RIGHT ") + trickStrings[trickIndex]);
        }

        /// <summary>
        /// Flying kicks use the same crossed-feet test as ground kicks.
        /// </summary>
        private void registerFlyingKickTrick(Player player, int index)
        {
            tricking = true;
            calculateFootPosition(player, index);

            //based on foot rect x value and position
            //trickIndex + foot * 24 is trickKey
            //kick is behind x and y value

            if (player.trainerRect[0].X > player.trainerRect[1].Right)
                trickIndex = (position == 0 ? 20 : (position == 1 ? 21 : (position == 2 ? 22 : 23)));
            else
                trickIndex = (position == 0 ? 16 : (position == 1 ? 17 : (position == 2 ? 18 : 19)));

            if (!tricksPerformed[trickIndex + foot * 24])
            {
                bool allPerformed = true;

                Game1.gamePlay.updateComboCount(1);
                Game1.gamePlay.createTrickMessage((foot == 0 ? "LEFT " : "RIGHT ") + trickStrings[trickIndex]);
                //update score and current score

                tricksPerformed[trickIndex + foot * 24] = true;

                //check if all registered
                for (int c = 0; c < tricksPerformed.Length; c++)
                {
                    if (!tricksPerformed[c])
                    {
                        allPerformed = false;
                        break;
                    }
                }
                if(allPerformed)//set back to false if all performed allowing repeats
                {
                    resetTricks();
                }
            }
            Game1.gamePlay.updateCurrentScoreCombo(1);
            Game1.gamePlay.updateTrick((foot==0 ? "LEFT " : "RIGHT ") + trickStrings[trickIndex]);
        }

        private void setupShadow()
        {
            shadowRect.X = boundingRect.X;
            shadowRect.Width = boundingRect.Width;//triangle ends of shaodw rect, texture2D draw
            // The shadow starts a quarter of the ball's height tall, resting on the floor. Its
            // width is set only here.
            shadowRect.Y = Game1.floor - boundingRect.Height/4;
            shadowRect.Height = boundingRect.Height / 4;
        }

        private void updateShadow()
        { 
            shadowRect.X = boundingRect.X;
            shadowRect.Height = boundingRect.Height / 4;
            // Each update moves the shadow under the ball's X but leaves its width alone.
            shadowRect.Y = Game1.floor + boundingRect.Height / 4;
        }

        private void drawShadow()
        {
            Game1.spriteBatch.Draw(Game1.shadow, shadowRect, Game1.shadowColor);
        }
    }
}
