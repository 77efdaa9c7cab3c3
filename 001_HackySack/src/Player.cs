/*
 * Simulates and draws one jointed figure in the hacky-sack game, used both for pad-controlled
 * players and for scaled-down crowd members. Each joint (head, shoulders, elbows, wrists, hands,
 * hips, knees, ankles) is a screen position hung off bodyAxis. Each of update,
 * updateWithoutControl and updateCrowd dispatches on State (ready, knockdown, getUp, jump): it
 * moves ankles or wrists, drags neighbouring joints back to jointSpacing apart, and lets the torso
 * follow a planted foot. Each then runs updateBalance, updateAnimation, which turns joints into
 * sprite rectangles and rotations, and calculateCentreOfGravity, whose result the next call's
 * balance check reads. Textures and frame sizes are static and shared by all instances, so the
 * textured constructor and loadClothes must run before the other constructors or any outfit roll.
 * Looks are rolled through Game1.random and kept as sheet indices plus tints, which draw and
 * drawCrowd layer into skin, clothing and trainers.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using MyFirstLibrary;

namespace Hacky_Sack
{
    public class Player
    {
        #region Animation
        /// <summary>
        /// Column and row counts of each sprite sheet. The constructors and loadClothes divide each
        /// texture's width and height by these to get one frame, and source rectangles step along a
        /// single row by index × frame width. A 200-pixel-wide hair sheet with 2 columns gives
        /// 100-pixel frames, so hair index 1 starts at X 100.
        /// </summary>
        private static int headFramesWide = 1;
        private static int headFramesHigh = 1;

        private static int hairFramesWide = 2;
        private static int hairFramesHigh = 1;

        /// <summary>
        /// Ten face columns: randomiseCharacter picks a resting face from columns 0 to 3, and
        /// selectFaceKnockDown uses column 7. A face sheet with fewer columns would show clipped or
        /// empty frames.
        /// </summary>
        private static int faceFramesWide = 10;
        private static int faceFramesHigh = 1;

        private static int torsoClothesFramesWide = 7;
        private static int torsoClothesFramesHigh = 1;

        /// <summary>
        /// Upper-arm and forearm clothing sheets have 20 columns. selectUpperArmSleeve uses
        /// upper-arm columns 1 to 6, and a bare arm is column 0. selectForeArmClothing picks
        /// forearm column 0 or 19, or columns 1 to 8 when the sleeve index is 7 or more.
        /// </summary>
        private static int upperArmClothesFramesWide = 20;
        private static int upperArmClothesFramesHigh = 1;

        private static int foreArmClothesFramesWide = 20;
        private static int foreArmClothesFramesHigh = 1;

        private static int pelvisClothesFramesWide = 7;
        private static int pelvisClothesFramesHigh = 1;

        /// <summary>
        /// setUpperLegClothing uses upper-leg columns 1 to 8, and selectLowerLegAccessory uses
        /// lower-leg columns 0 to 3 or 8 to 19.
        /// </summary>
        private static int upperLegClothesFramesWide = 20;
        private static int upperLegClothesFramesHigh = 1;

        private static int lowerLegClothesFramesWide = 20;
        private static int lowerLegClothesFramesHigh = 1;

        /// <summary>
        /// The trainers sheet holds layers side by side. Column 0 is drawn untinted as the base,
        /// column 1 is tinted with the base colour, and one of columns 1 to 3 (trainersIndex) is
        /// tinted with the pattern colour.
        /// </summary>
        private static int trainersFramesWide = 4;
        private static int trainersFramesHigh = 1;
        #endregion
        #region Statistics
        /// <summary>
        /// Health restarts at 500 in newCharacter, roundReset and loadTournamentCharacter. Each
        /// balance fall in updateBalance costs balanceLossDamage (100), so five falls bring a fresh
        /// character to 0, where health is clamped. At 0, updateWithoutControl and updateCrowd stop
        /// advancing the getUp sequence.
        /// </summary>
        private const int maxHealth = 500;
        public int health = maxHealth;
        #endregion
        #region Input
        /// <summary>
        /// One-based. update reads controller slot playerNumber − 1, so initialise must set this
        /// first. Player 1 is placed 360 pixels in from the background's left edge and any other
        /// number 360 pixels in from its right.
        /// </summary>
        public byte playerNumber;
        /// <summary>
        /// Pad snapshots. update moves the previous current into old before reading the new state,
        /// and the leg, arm and knock-back code read current. updateWithoutControl and updateCrowd
        /// do not refresh current, so updateKnockBack there sees whatever update last stored.
        /// </summary>
        private GamePadState current;
        private GamePadState old;
        #endregion
        #region Body Structure  
        /// <summary>
        /// Length of each limb segment and the vertical step from the body axis to shoulders and
        /// hips: 100 pixels for players, 100 × crowdScale for crowd members. Hips sit one step
        /// below the axis, knees two and ankles three, and the head sits two above. That is why
        /// bodyAxis.Y = floor − 3 × jointSpacing stands a straight figure on the floor.
        /// </summary>
        private float jointSpacing = 100;
        /// <summary>
        /// Horizontal offsets of the shoulders (±100) and hips (±50) from bodyAxis, scaled for
        /// crowd members. moveLeg, moveArm and coordinateBody add or subtract them to turn a hip or
        /// shoulder position back into the axis position.
        /// </summary>
        private int halfShoulderWidth = 100;
        private int halfHipWidth = 50;

        /// <summary>
        /// Torso centre from which every other joint is laid out. Leg and arm moves can pull it
        /// through a planted foot, gravity and sway shift it, and coordinateBody rebuilds
        /// shoulders, hips and head from it.
        /// </summary>
        public Vector2 bodyAxis;
        /// <summary>
        /// Velocity added to bodyAxis on each knockdown frame. knockDownPlayer sets it and
        /// updateKnockDown halves it on each floor contact. knockBack reuses its X sign as the
        /// slide direction.
        /// </summary>
        private Vector2 impactVect = new Vector2();
        /// <summary>
        /// Torso tilt in radians, applied to the torso, head and hair sprites and to the rotated
        /// joint offsets during knockdown and getUp. updateKnockDown turns it by
        /// bodyAxisRotationSpeed per frame until its size reaches 1.57, about a quarter turn.
        /// updateGetUp brings it back in steps of 0.06.
        /// </summary>
        private float bodyAxisRotation = 0;
        private float baseBodyAxisRotationSpeed = 0.02f;
        /// <summary>
        /// Radians added to bodyAxisRotation per knockdown frame. updateBalance's fall passes 0.1,
        /// which reaches the 1.57 limit on the 16th frame (1.5 is still under the limit, so one
        /// more step gives 1.6).
        /// </summary>
        private float bodyAxisRotationSpeed = 0.02f;
        /// <summary>
        /// Set from the sign of the impact's X when a fall starts. When true the torso rotation
        /// grows positive, which SpriteBatch draws as clockwise on screen; otherwise it grows
        /// negative.
        /// </summary>
        private bool fallingRight;

        #region Head
        private Vector2 headVect = new Vector2();
        /// <summary>
        /// Head offset from the axis at rest, (0, −2 × jointSpacing). coordinateBody adds it
        /// directly, and coordinateBodyDuringKnockDown rotates it by bodyAxisRotation first.
        /// </summary>
        private Vector2 relativeHeadVect = new Vector2();
        /// <summary>
        /// Mirrors the head and hair sprites. Only updateCrowd changes it, choosing from which side
        /// of the head the camera centre lies.
        /// </summary>
        private SpriteEffects headFlip = SpriteEffects.None;
        #endregion
        #region Legs
        /// <summary>
        /// Set while a thumbstick is steering that leg. In update a stick can take its leg only
        /// when the other leg is not active, and the left flag is set first within a frame, so the
        /// left leg wins when both sticks push from rest. floorCollisionDetection also leaves a
        /// foot unplanted while its ankle is active.
        /// </summary>
        private bool leftAnkleActive = false;
        private bool rightAnkleActive = false;
        /// <summary>
        /// Leg joint arrays use index 0 for the side at axis minus the offset and 1 for the side at
        /// axis plus it. All positions are absolute screen coordinates, with Y growing downward.
        /// </summary>
        private Vector2[] hipJoints = new Vector2[2];
        /// <summary>
        /// Rest offsets of the hips from the axis, (∓halfHipWidth, jointSpacing).
        /// coordinateBodyDuringKnockDown rotates them by bodyAxisRotation to place the hips while
        /// the torso tilts.
        /// </summary>
        private Vector2[] relativeHipVect = new Vector2[2];
        private Vector2[] kneeJoints = new Vector2[2];
        private Vector2[] ankleJoints = new Vector2[2];

        /// <summary>
        /// Scratch vectors shared by the leg, arm and animation methods. Each method overwrites
        /// them before use, so no value carries meaning between calls. The Length fields only
        /// record the last measured length.
        /// </summary>
        private Vector2 hipToKnee;
        private int hipToKneeLength;
        private Vector2 kneeToAnkle;
        private int kneeToAnkleLength;

        /// <summary>
        /// Last displacement applied to each ankle, in pixels per frame: a stick deflection times
        /// legAccelerationMax, or the vector passed to the three-argument moveLeg. Its Y is
        /// subtracted from the ankle's Y because stick-up is positive while screen Y grows
        /// downward.
        /// </summary>
        private Vector2[] legMovement = new Vector2[2];
        private Vector2[] oldLegMovement = new Vector2[2];
        /// <summary>
        /// A full stick deflection moves an ankle 30 pixels per frame, and dropLeg lowers a
        /// released leg by the same 30.
        /// </summary>
        private float legAccelerationMax = 30;

        /// <summary>
        /// Horizontal distance in pixels that the centre of gravity may sit from the anchor before
        /// updateBalance starts tipping the balance meter.
        /// </summary>
        private int balance = 50;

        /// <summary>
        /// Public per-ankle displacement for this update. The ready branch stores the ankle
        /// position at its start, then subtracts the end position. An ankle moved from (100, 500)
        /// to (130, 470) leaves (−30, 30), the reverse of the move. It is refreshed only in
        /// update's ready branch when A is not pressed.
        /// </summary>
        public Vector2[] legPath = new Vector2[2];
        #endregion
        #region Arms
        /// <summary>
        /// Arm joints, indexed like the legs. The hands lie half a segment beyond the wrists along
        /// the forearm and are computed in normailiseArmJoint.
        /// </summary>
        private Vector2[] shoulderJoints = new Vector2[2];
        /// <summary>
        /// Rest offsets of the shoulders from the axis. They are rotated during knockdown in the
        /// same way as the hip offsets.
        /// </summary>
        private Vector2[] relativeShoulderVect = new Vector2[2];
        private Vector2[] elbowJoints = new Vector2[2];
        private Vector2[] wristJoints = new Vector2[2];
        private Vector2[] hands = new Vector2[2];
        /// <summary>
        /// Shoulder-minus-joint offsets captured for arms that were not steered this frame.
        /// coordinateBody subtracts them from the rebuilt shoulders, so an idle arm keeps its shape
        /// and travels with the torso.
        /// </summary>
        private Vector2[] relativeElbowJoints = new Vector2[2];
        private Vector2[] relativeWristJoints = new Vector2[2];

        private Vector2 shoulderToElbow;
        private int shoulderToElbowLength;
        private Vector2 elbowToWrist;
        private int elbowToWristLength;

        /// <summary>
        /// Last displacement per wrist: stick times armAccelerationMax, or the vector passed to the
        /// three-argument moveArm.
        /// </summary>
        private Vector2[] armMovement = new Vector2[2];
        private Vector2[] oldArmMovement = new Vector2[2];
        /// <summary>
        /// True for an arm that moveArm displaced. coordinateBody then leaves that arm's elbow and
        /// wrist where moveArm put them instead of re-hanging them. A true flag also lets
        /// coordinateBody hold the hips over two planted feet. update clears both flags on each
        /// ready frame.
        /// </summary>
        private bool[] armMoved = new bool[2];
        /// <summary>
        /// A full stick deflection moves a wrist 30 pixels per frame. updateGetUp also uses this
        /// value as a fixed push.
        /// </summary>
        private float armAccelerationMax = 30;
        #endregion
        #endregion
        #region Visuals
        /// <summary>
        /// Sheet column indices and tint colours for the character's looks. setClothesSourceRects
        /// and updateCharacterFeatures turn the indices into source rectangles, and the colours are
        /// passed as the SpriteBatch tint.
        /// </summary>
        private int headIndex = 0;
        private Color hairColor = Color.Brown;
        private int hairIndex = 0;
        private int faceIndex = 0;

        /// <summary>
        /// Top-left corners of the eye sprites, set at fixed offsets inside the head rectangle by
        /// updateAnimation. draw shifts them by half the eye size so the eyes rotate about
        /// eyeOrigin.
        /// </summary>
        private Vector2[] eyeVects = new Vector2[2];
        /// <summary>
        /// Angle that turns each eye sprite toward the hacky sack, computed by
        /// calculateEyeRotation.
        /// </summary>
        private float[] eyeRotation = new float[2];

        private int torsoClothesIndex = 0;
        private Color torsoClothColor = Color.Yellow;
        private int upperArmClothesIndex = 0;
        private Color upperArmClothColor = Color.Yellow;
        private int foreArmClothesIndex = 0;
        private Color foreArmClothColor = Color.Yellow;
        private int pelvisClothesIndex = 0;
        private Color pelvisClothColor = Color.Yellow;
        private int upperLegClothesIndex = 0;
        private Color upperLegClothColor = Color.Yellow;
        private int lowerLegClothesIndex = 0;
        private Color lowerLegClothColor = Color.Yellow;

        /// <summary>
        /// Destination rectangles of the shoes. selectTrainers sizes them from one frame times
        /// crowdScale, and updateAnimation centres them on the ankles. Public, as are
        /// trainerRotation and trainerTransforms.
        /// </summary>
        public Rectangle[] trainerRect = new Rectangle[2];
        public float[] trainerRotation = new float[2];
        private int trainersIndex = 0;
        private Color trainersBaseColor = Color.White;
        private Color trainersPatternColor = Color.White;
        /// <summary>
        /// One matrix per shoe, rebuilt in updateAnimation, mapping trainer texture pixels to
        /// screen positions.
        /// </summary>
        public Matrix[] trainerTransforms = new Matrix[2];

        /// <summary>
        /// Destination rectangles and rotations of each limb sprite, recomputed in updateAnimation
        /// from the joints. The rectangles hold top-left corners; the draw methods shift them to
        /// the rotation pivot only for the duration of each Draw call.
        /// </summary>
        private Rectangle[] lowerLegRect = new Rectangle[2];
        private float[] lowerLegRotation = new float[2];

        private Rectangle[] upperLegRect = new Rectangle[2];
        private float[] upperLegRotation = new float[2];

        private Rectangle[] lowerArmRect = new Rectangle[2];
        private float[] lowerArmRotation = new float[2];

        private Rectangle[] upperArmRect = new Rectangle[2];
        private float[] upperArmRotation = new float[2];

        private Rectangle[] handRect = new Rectangle[2];

        private Color skinColor = Color.White;
        #endregion
        #region Extremities
        /// <summary>
        /// Ground line used by gravity and floor collision, copied from Game1.floor when the object
        /// is built. resetCrowd replaces it with a crowd member's own row. initialise and the reset
        /// methods place the axis from Game1.floor directly.
        /// </summary>
        private int floor = Game1.floor;
        #endregion
        #region Gravity
        /// <summary>
        /// Current fall speed in whole pixels per frame. applyGravity and updateKnockDown add 1
        /// each time timer runs out (every baseTime, 80 ms), up to maxGravity of 20. An airborne
        /// body therefore reaches full speed after about 1.6 seconds. Touching the floor resets it
        /// to 0.
        /// </summary>
        private int gravity = 0;
        private int maxGravity = 20;
        /// <summary>
        /// Shared countdown in milliseconds. The gravity code uses 80-ms ticks and updateGetUp uses
        /// 2000-ms stage limits, so each state reloads it on entry.
        /// </summary>
        private float timer = 0;
        private float baseTime = 80;
        #endregion
        #region Floor Status
        /// <summary>
        /// Public foot-planted flags. floorCollisionDetection sets one when its ankle reaches the
        /// floor and is not being steered; lifting a leg with a stick, knockdown and knock-back
        /// clear them. They choose the balance anchor, the body-following rules and the sway speed.
        /// </summary>
        public bool leftFootDown = false;
        public bool rightFootDown = false;
        #endregion
        #region Balance
        private float balanceTimer = 500;
        private float baseBalanceTimer = 500;
        /// <summary>
        /// Gap in pixels between the hair position and the base of the balance meter.
        /// </summary>
        private int balanceSpace = 10;
        private int balanceLossDamage = 100;
        #endregion
        #region State
        /// <summary>
        /// Current mode, switched on by each update method. ready covers standing and control,
        /// knockdown is the fall after losing balance, getUp is the three-stage recovery, and jump
        /// is the sideways slide started by knockBack.
        /// </summary>
        public State state = State.ready;
        /// <summary>
        /// Arm animation a crowd member plays in updateCrowd's ready branch.
        /// </summary>
        private enum CheerState
        {
            twoArmWave, oneArmWaveLeft, oneArmWaveRight, nothing
        }
        public enum State
        {
            ready, knockdown, getUp, jump
        }
        #endregion
        #region Wobble
        /// <summary>
        /// When true, coordinateBody and coordinateBodyDuringKnockDown add idle sway.
        /// floorCollisionDetection sets it at the start of each call and clears it when a hip
        /// reaches the floor. update clears it just before coordinateBody, so a pad-controlled
        /// player does not sway, while updateWithoutControl and updateCrowd leave it on.
        /// </summary>
        private bool wobble = true;
        /// <summary>
        /// Sway velocities added to bodyAxis whenever their counters run out. They climb and fall
        /// in 0.5 steps and turn around once past ±maxWobbleSpeed. With 2.5 the value runs 0, 0.5 …
        /// 3.0, then back down to −3.0, so the axis drifts one way and back.
        /// </summary>
        private float horizontalWobble = 0;
        private float verticalWobble = 0;

        /// <summary>
        /// Sway turning point. Crowd members roll their own value between 1.0 and 2.9 in the crowd
        /// constructor.
        /// </summary>
        private float maxWobbleSpeed = 2.5f;
        /// <summary>
        /// Rate factor from 0 to 5. Step intervals are (5 − wobbleSpeed) × 16 ms horizontally and ×
        /// 8 ms vertically, so a value of 1 (both feet down) gives 64 and 32 ms, and higher values
        /// sway faster.
        /// </summary>
        private float wobbleSpeed = 0;
        /// <summary>
        /// Millisecond countdowns for the speed ramp and for the two sway steps.
        /// </summary>
        private float wobbleSpeedChangeCount = 1000;
        private float wobbleHorizontalMovementCount = 1000;
        private float wobbleVerticalMovementCount = 1000;

        /// <summary>
        /// Sway directions: left means horizontalWobble is shrinking, and up means verticalWobble
        /// is shrinking.
        /// </summary>
        private bool left = false;
        private bool up = false;
        #endregion
        #region KnockBack
        /// <summary>
        /// Pixels per frame that the body and both ankles slide while in the jump state.
        /// </summary>
        private int knockBackStrength = 20;
        #endregion
        #region GetUp
        /// <summary>
        /// Current step of updateGetUp: 0 tilts back upright, 1 brings the hands to the floor, 2
        /// pushes up. bodyAxisSpeed is the stage-2 rising speed; it grows by 0.5 per call and
        /// returns to 0.5 when the player is back in ready.
        /// </summary>
        private int stage = 0;
        private float bodyAxisSpeed = 0.5f;
        #endregion
        #region Shadow
        private Vector2 shadowHeadVect = new Vector2();
        private Vector2 shadowBodyAxis = new Vector2();
        private Vector2[] shadowHipJoints = new Vector2[2];
        private Vector2[] shadowKneeJoints = new Vector2[2];

        private Vector2[] shadowShoulderJoints = new Vector2[2];
        private Vector2[] shadowElbowJoints = new Vector2[2];
        private Vector2[] shadowWristJoints = new Vector2[2];
        private Vector2[] shadowHands = new Vector2[2];

        private Rectangle[] shadowTrainerRects = new Rectangle[2];
        private Rectangle[] shadowLowerLegRects = new Rectangle[2];
        private Rectangle[] shadowUpperLegRects = new Rectangle[2];
        private Rectangle[] shadowHandRects = new Rectangle[2];
        private Rectangle[] shadowForeArmRects = new Rectangle[2];
        private Rectangle[] shadowUpperArmRects = new Rectangle[2];

        /// <summary>
        /// Floor shadow rectangle, drawn before the body in draw. setUpShadow sizes it from hand to
        /// hand at floor level, and updateShadow afterwards moves only its X with the left hand.
        /// </summary>
        public Rectangle shadowRect;
        private float shadowSize = 0.5f;

        private Rectangle shadowHeadRect;
        private Rectangle shadowHairRect;
        private Rectangle shadowTorsoRect;
        #endregion
        #region Textures
        /// <summary>
        /// Textures and frame sizes are static, so every Player, crowd members included, draws with
        /// the textures passed to the latest textured constructor and loadClothes call. Instance
        /// fields hold only positions, indices and source rectangles.
        /// </summary>
        private static Texture2D head;
        private Rectangle headRect;
        private Rectangle headSourceRect;
        private static int headFrameWidth;
        private static int headFrameHeight;

        /// <summary>
        /// Top-left positions, scale and mirroring for the head drawn by drawHudHead, set by
        /// setHudHead.
        /// </summary>
        private Vector2 hudHeadVect = new Vector2();
        private Vector2 hudHairVect = new Vector2();
        private float hudHeadScale = 1;
        private SpriteEffects hudHeadFlip;

        private static Texture2D hair;
        private Vector2 hairVect;
        /// <summary>
        /// Centre of one hair frame, used as the pivot when the hair is drawn rotated.
        /// </summary>
        private Vector2 hairOrigin;
        private Rectangle hairSourceRect;
        private static int hairFrameWidth;
        private static int hairFrameHeight;

        private static Texture2D face;
        private Rectangle faceSourceRect;
        private static int faceFrameWidth;
        private static int faceFrameHeight;

        private static Texture2D eye;
        private static Vector2 eyeOrigin;

        private static Texture2D torsoClothes;
        private static int torsoClothesFrameWidth;
        private static int torsoClothesFrameHeight;
        private Rectangle torsoClothesSourceRect;

        private static Texture2D upperArmClothes;
        private static int upperArmClothesFrameWidth;
        private static int upperArmClothesFrameHeight;
        private Rectangle upperArmClothesSourceRect;

        private static Texture2D foreArmClothes;
        private static int foreArmClothesFrameWidth;
        private static int foreArmClothesFrameHeight;
        private Rectangle foreArmClothesSourceRect;

        private static Texture2D pelvisClothes;
        private static int pelvisClothesFrameWidth;
        private static int pelvisClothesFrameHeight;
        private Rectangle pelvisClothesSourceRect;

        private static Texture2D upperLegClothes;
        private static int upperLegClothesFrameWidth;
        private static int upperLegClothesFrameHeight;
        private Rectangle upperLegClothesSourceRect;

        private static Texture2D lowerLegClothes;
        private static int lowerLegClothesFrameWidth;
        private static int lowerLegClothesFrameHeight;
        private Rectangle lowerLegClothesSourceRect;

        private static Texture2D trainers;
        private static int trainersFrameWidth;
        private static int trainersFrameHeight;
        /// <summary>
        /// Centre of one trainer frame. It is the pivot in the trainer matrix and in drawCrowd.
        /// </summary>
        private static Vector2 trainersOrigin;
        private Rectangle trainersBaseSourceRect;
        private Rectangle trainersPatternSourceRect;
        private Rectangle trainersPattern2SourceRect;
        /// <summary>
        /// Texture whose pixels initialise copies into textureData: width × height Colors, row by
        /// row, as Texture2D.GetData fills them.
        /// </summary>
        private static Texture2D trainerTextureForData;
        public Color[] textureData;

        /// <summary>
        /// Same placement fields as the HUD head, kept separately and set by
        /// setTournamentHeadPosition.
        /// </summary>
        private Vector2 tournamentHeadVect = new Vector2();
        private Vector2 tournamentHairVect = new Vector2();
        private float tournamentHeadScale = 1;
        private SpriteEffects tournamentHeadFlip;

        private static Texture2D torso;
        /// <summary>
        /// Torso destination rectangle, sized from the texture in the constructors and centred on
        /// bodyAxis in updateAnimation.
        /// </summary>
        private Rectangle torsoRect;

        private static Texture2D lowerLeg;
        /// <summary>
        /// Limb pivots lie at half the width and a quarter of the height; the hand pivot is its
        /// centre. updateAnimation offsets the limb rectangles by the same quarter height, so each
        /// pivot lands on its joint.
        /// </summary>
        private static Vector2 lowerLegOrigin;

        private static Texture2D upperLeg;
        private static Vector2 upperLegOrigin;

        private static Texture2D lowerArm;
        private static Vector2 lowerArmOrigin;

        private static Texture2D upperArm;
        private static Vector2 upperArmOrigin;

        private static Texture2D hand;
        private static Vector2 handOrigin;

        /// <summary>
        /// anchor is the point the body balances over: between two planted feet, on the one planted
        /// foot, or the axis when airborne. centreOfGravity is the weighted X of limbs and torso.
        /// Both take bodyAxis.Y, so their horizontal gap drives the balance meter.
        /// </summary>
        private Vector2 centreOfGravity;
        private Vector2 anchor;

        /// <summary>
        /// Balance meter texture, drawn above the head and rotated by balanceRotation about
        /// balanceOrigin (the bottom centre), so it tips like a needle.
        /// </summary>
        private static Texture2D balanceTexture;
        private Vector2 balanceDisplayVect = new Vector2();
        private Vector2 balanceOrigin;
        private float balanceRotation;
        #endregion
        #region MathHelpers
        /// <summary>
        /// Aims each eye at the hacky sack's centre. With d = eye − sack, Atan2(−d.X, d.Y) is 0
        /// when the sack is straight above the eye and π/2 when it is directly to the right (d =
        /// (−k, 0)). Under SpriteBatch's clockwise rotation, the top of the eye sprite therefore
        /// turns toward the sack. It reads eyeVects as updateAnimation leaves them, as sprite
        /// top-left corners.
        /// </summary>
        private void calculateEyeRotation()
        {
            Vector2 difference = eyeVects[0] - new Vector2(Game1.hackySack.boundingRect.Center.X, Game1.hackySack.boundingRect.Center.Y);
            eyeRotation[0] = (float)(Math.Atan2(-difference.X, difference.Y));
            difference = eyeVects[1] - new Vector2(Game1.hackySack.boundingRect.Center.X, Game1.hackySack.boundingRect.Center.Y);
            eyeRotation[1] = (float)(Math.Atan2(-difference.X, difference.Y));
        }
        #endregion
        #region Setup
        /// <summary>
        /// Stores the shared textures, derives frame sizes and pivots, then lays out a straight
        /// standing pose around (640, 0). The head sits 200 above the axis; shoulders are at ±100
        /// and Y −100, with elbow and wrist hanging 100 and 200 below. Hips are at ±50 and Y 100,
        /// with knees at 200 and ankles at 300. Because the textures are static, this constructor
        /// must run before the parameterless or crowd constructors, which read their sizes.
        /// </summary>
        public Player(Texture2D BalanceOmeter,Texture2D Head,Texture2D Face,Texture2D Hair,Texture2D Torso, Texture2D UpperArm, Texture2D ForeArm, Texture2D Hand, Texture2D LowerLeg, Texture2D UpperLeg, Texture2D Eye)
        {
            balanceTexture = BalanceOmeter;
            // Meter pivot at the bottom centre of the texture.
            balanceOrigin = new Vector2(balanceTexture.Width / 2, balanceTexture.Height);

            head = Head;
            headFrameWidth = head.Width / headFramesWide;
            headFrameHeight = head.Height / headFramesHigh;
            headSourceRect = new Rectangle(0, 0, headFrameWidth, headFrameHeight);

            headRect = new Rectangle(0, 0, headFrameWidth, headFrameHeight);

            face = Face;
            faceFrameWidth = face.Width / faceFramesWide;
            faceFrameHeight = face.Height / faceFramesHigh;
            faceSourceRect = new Rectangle(0, 0, faceFrameWidth, faceFrameHeight);

            hair = Hair;
            hairFrameWidth = hair.Width / hairFramesWide;
            hairFrameHeight = hair.Height / hairFramesHigh;
            hairSourceRect = new Rectangle(0, 0, hairFrameWidth, hairFrameHeight);
            // Hair pivot at the centre of one frame.
            hairOrigin = new Vector2(hairFrameWidth / 2, hairFrameHeight / 2);

            torso = Torso;
            torsoRect = new Rectangle(0, 0, torso.Width, torso.Height);

            lowerLeg = LowerLeg;
            lowerLegOrigin = new Vector2(lowerLeg.Width / 2, lowerLeg.Height / 4);
            upperLeg = UpperLeg;
            upperLegOrigin = new Vector2(upperLeg.Width / 2, upperLeg.Height / 4);
            lowerArm = ForeArm;
            lowerArmOrigin = new Vector2(lowerArm.Width / 2, lowerArm.Height / 4);
            upperArm = UpperArm;
            upperArmOrigin = new Vector2(upperArm.Width / 2, upperArm.Height / 4);
            hand = Hand;
            handOrigin = new Vector2(hand.Width / 2, hand.Height / 2);

            lowerLegRect[0] = new Rectangle(0, 0, lowerLeg.Width, lowerLeg.Height);
            lowerLegRect[1] = new Rectangle(0, 0, lowerLeg.Width, lowerLeg.Height);
            upperLegRect[0] = new Rectangle(0, 0, upperLeg.Width, upperLeg.Height);
            upperLegRect[1] = new Rectangle(0, 0, upperLeg.Width, upperLeg.Height);
            handRect[0] = new Rectangle(0, 0, hand.Width, hand.Height);
            handRect[1] = new Rectangle(0, 0, hand.Width, hand.Height);
            lowerArmRect[0] = new Rectangle(0, 0, lowerArm.Width, lowerArm.Height);
            lowerArmRect[1] = new Rectangle(0, 0, lowerArm.Width, lowerArm.Height);
            upperArmRect[0] = new Rectangle(0, 0, upperArm.Width, upperArm.Height);
            upperArmRect[1] = new Rectangle(0, 0, upperArm.Width, upperArm.Height);

            // Rest pose around X 640. initialise and the reset methods later move the axis onto
            // the floor.
            bodyAxis = new Vector2(640, 0);
            headVect = new Vector2(bodyAxis.X, bodyAxis.Y - jointSpacing * 2);
            relativeHeadVect = new Vector2(0, -(jointSpacing * 2));

            shoulderJoints[0] = new Vector2(bodyAxis.X - halfShoulderWidth, bodyAxis.Y - jointSpacing);
            relativeShoulderVect[0] = new Vector2(-halfShoulderWidth, -jointSpacing);
            shoulderJoints[1] = new Vector2(bodyAxis.X + halfShoulderWidth, bodyAxis.Y - jointSpacing);
            relativeShoulderVect[1] = new Vector2(halfShoulderWidth, -jointSpacing);
            elbowJoints[0] = new Vector2(shoulderJoints[0].X, shoulderJoints[0].Y + jointSpacing);
            elbowJoints[1] = new Vector2(shoulderJoints[1].X, shoulderJoints[1].Y + jointSpacing);
            wristJoints[0] = new Vector2(elbowJoints[0].X, elbowJoints[0].Y + jointSpacing);
            wristJoints[1] = new Vector2(elbowJoints[1].X, elbowJoints[1].Y + jointSpacing);

            hipJoints[0] = new Vector2(bodyAxis.X - halfHipWidth, bodyAxis.Y + jointSpacing);
            relativeHipVect[0] = new Vector2(-halfHipWidth, jointSpacing);
            hipJoints[1] = new Vector2(bodyAxis.X + halfHipWidth, bodyAxis.Y + jointSpacing);
            relativeHipVect[1] = new Vector2(halfHipWidth, jointSpacing);
            kneeJoints[0] = new Vector2(hipJoints[0].X, hipJoints[0].Y + jointSpacing);
            kneeJoints[1] = new Vector2(hipJoints[1].X, hipJoints[1].Y + jointSpacing);
            ankleJoints[0] = new Vector2(kneeJoints[0].X, kneeJoints[0].Y + jointSpacing);
            ankleJoints[1] = new Vector2(kneeJoints[1].X, kneeJoints[1].Y + jointSpacing);

            // The shadow rectangles read the limb textures stored just above; the eye texture is
            // not among them, so it can be set afterwards.
            initialiseShadowRects();

            eye = Eye;
            eyeOrigin = new Vector2(eye.Width / 2, eye.Height / 2);            
        }

        /// <summary>
        /// Builds another figure from the static textures already stored by the textured
        /// constructor, repeating its rest-pose layout. Called before any textured constructor,
        /// balanceTexture and the other statics are still null, so the first line throws a
        /// NullReferenceException.
        /// </summary>
        public Player()
        {
            balanceOrigin = new Vector2(balanceTexture.Width / 2, balanceTexture.Height);

            headSourceRect = new Rectangle(0, 0, headFrameWidth, headFrameHeight);

            headRect = new Rectangle(0, 0, headFrameWidth, headFrameHeight);

            faceSourceRect = new Rectangle(0, 0, faceFrameWidth, faceFrameHeight);

            hairSourceRect = new Rectangle(0, 0, hairFrameWidth, hairFrameHeight);
            hairOrigin = new Vector2(hairFrameWidth / 2, hairFrameHeight / 2);

            torsoRect = new Rectangle(0, 0, torso.Width, torso.Height);

            lowerLegRect[0] = new Rectangle(0, 0, lowerLeg.Width, lowerLeg.Height);
            lowerLegRect[1] = new Rectangle(0, 0, lowerLeg.Width, lowerLeg.Height);
            upperLegRect[0] = new Rectangle(0, 0, upperLeg.Width, upperLeg.Height);
            upperLegRect[1] = new Rectangle(0, 0, upperLeg.Width, upperLeg.Height);
            handRect[0] = new Rectangle(0, 0, hand.Width, hand.Height);
            handRect[1] = new Rectangle(0, 0, hand.Width, hand.Height);
            lowerArmRect[0] = new Rectangle(0, 0, lowerArm.Width, lowerArm.Height);
            lowerArmRect[1] = new Rectangle(0, 0, lowerArm.Width, lowerArm.Height);
            upperArmRect[0] = new Rectangle(0, 0, upperArm.Width, upperArm.Height);
            upperArmRect[1] = new Rectangle(0, 0, upperArm.Width, upperArm.Height);

            bodyAxis = new Vector2(640, 0);
            headVect = new Vector2(bodyAxis.X, bodyAxis.Y - jointSpacing * 2);
            relativeHeadVect = new Vector2(0, -(jointSpacing * 2));

            shoulderJoints[0] = new Vector2(bodyAxis.X - halfShoulderWidth, bodyAxis.Y - jointSpacing);
            relativeShoulderVect[0] = new Vector2(-halfShoulderWidth, -jointSpacing);
            shoulderJoints[1] = new Vector2(bodyAxis.X + halfShoulderWidth, bodyAxis.Y - jointSpacing);
            relativeShoulderVect[1] = new Vector2(halfShoulderWidth, -jointSpacing);
            elbowJoints[0] = new Vector2(shoulderJoints[0].X, shoulderJoints[0].Y + jointSpacing);
            elbowJoints[1] = new Vector2(shoulderJoints[1].X, shoulderJoints[1].Y + jointSpacing);
            wristJoints[0] = new Vector2(elbowJoints[0].X, elbowJoints[0].Y + jointSpacing);
            wristJoints[1] = new Vector2(elbowJoints[1].X, elbowJoints[1].Y + jointSpacing);

            hipJoints[0] = new Vector2(bodyAxis.X - halfHipWidth, bodyAxis.Y + jointSpacing);
            relativeHipVect[0] = new Vector2(-halfHipWidth, jointSpacing);
            hipJoints[1] = new Vector2(bodyAxis.X + halfHipWidth, bodyAxis.Y + jointSpacing);
            relativeHipVect[1] = new Vector2(halfHipWidth, jointSpacing);
            kneeJoints[0] = new Vector2(hipJoints[0].X, hipJoints[0].Y + jointSpacing);
            kneeJoints[1] = new Vector2(hipJoints[1].X, hipJoints[1].Y + jointSpacing);
            ankleJoints[0] = new Vector2(kneeJoints[0].X, kneeJoints[0].Y + jointSpacing);
            ankleJoints[1] = new Vector2(kneeJoints[1].X, kneeJoints[1].Y + jointSpacing);

            initialiseShadowRects();
        }

        /// <summary>
        /// Stores the clothing and trainer sheets in static fields and divides each by its column
        /// and row counts. It must run before selectRandomOutfit, selectTrainers or initialise,
        /// which read these frame sizes and trainerTextureForData. With sizes still 0, the clothing
        /// source rectangles come out empty.
        /// </summary>
        public void loadClothes(Texture2D TorsoClothes, Texture2D UpperArmClothes, Texture2D ForeArmClothes, Texture2D PelvisClothes, Texture2D UpperLegClothes, Texture2D LowerLegClothes, Texture2D Trainers, Texture2D TrainerData)
        {
            torsoClothes = TorsoClothes;
            torsoClothesFrameWidth = torsoClothes.Width / torsoClothesFramesWide;
            torsoClothesFrameHeight = torsoClothes.Height / torsoClothesFramesHigh;

            upperArmClothes = UpperArmClothes;
            upperArmClothesFrameWidth = upperArmClothes.Width / upperArmClothesFramesWide;
            upperArmClothesFrameHeight = upperArmClothes.Height / upperArmClothesFramesHigh;

            foreArmClothes = ForeArmClothes;
            foreArmClothesFrameWidth = foreArmClothes.Width / foreArmClothesFramesWide;
            foreArmClothesFrameHeight = foreArmClothes.Height / foreArmClothesFramesHigh;

            pelvisClothes = PelvisClothes;
            pelvisClothesFrameWidth = pelvisClothes.Width / pelvisClothesFramesWide;
            pelvisClothesFrameHeight = pelvisClothes.Height / pelvisClothesFramesHigh;

            upperLegClothes = UpperLegClothes;
            upperLegClothesFrameWidth = upperLegClothes.Width / upperLegClothesFramesWide;
            upperLegClothesFrameHeight = upperLegClothes.Height / upperLegClothesFramesHigh;

            lowerLegClothes = LowerLegClothes;
            lowerLegClothesFrameWidth = lowerLegClothes.Width / lowerLegClothesFramesWide;
            lowerLegClothesFrameHeight = lowerLegClothes.Height / lowerLegClothesFramesHigh;

            trainers = Trainers;
            trainersFrameWidth = trainers.Width / trainersFramesWide;
            trainersFrameHeight = trainers.Height / trainersFramesHigh;
            // Trainer pivot at the centre of one frame.
            trainersOrigin = new Vector2(trainersFrameWidth / 2, trainersFrameHeight / 2);

            trainerTextureForData = TrainerData;
        }
        #region Real Player
        /// <summary>
        /// Sets the controller number and stands the figure on the floor with axis Y = floor − 3 ×
        /// jointSpacing. It then rolls a stance, looks and outfit, and copies the trainer pixel
        /// data. selectRandomStartingStance sets X to the background's centre.
        /// </summary>
        public void initialise(byte PlayerNumber, Vector2 BodyAxis)
        {
            playerNumber = PlayerNumber;

            bodyAxis = BodyAxis;
            bodyAxis.Y = Game1.floor - jointSpacing * 3;

            selectRandomStartingStance();
            randomiseCharacter();
            selectRandomOutfit();

            // Pixel buffer sized width × height; a 64 × 32 texture gives 2048 entries, filled by
            // GetData in row order.
            textureData = new Color[trainerTextureForData.Width * trainerTextureForData.Height];
            trainerTextureForData.GetData(textureData);
        }
        #endregion
        #region Tournament Setup
        /// <summary>
        /// Rolls face, head, hair, skin and outfit without touching position, health or state.
        /// loadTournamentCharacter can copy the rolled looks onto another Player.
        /// </summary>
        public void createTournamentCharacter()
        {
            randomiseCharacter();
            selectRandomOutfit();
        }

        /// <summary>
        /// Resets this player for a match and copies another Player's looks and outfit. The index
        /// and colour fields are private, but C# lets a class read them on any instance of itself.
        /// The copied indices take effect only once updateCharacterFeatures and
        /// setClothesSourceRects rebuild the source rectangles that draw reads.
        /// </summary>
        public void loadTournamentCharacter(Player player)
        {
            health = maxHealth;
            // Player 1 starts 360 pixels in from the background's left edge, anyone else 360 in
            // from the right. selectRandomStartingStance below then sets X to the background
            // centre.
            bodyAxis.X = playerNumber == 1 ? 360 : Game1.background.getBounds.Right - 360;
            bodyAxis.Y = Game1.floor - jointSpacing * 3;
            bodyAxisRotation = 0;
            state = State.ready;
            selectRandomStartingStance();

            headIndex = player.headIndex;
            faceIndex = player.faceIndex;
            hairIndex = player.hairIndex;
            hairColor = player.hairColor;
            skinColor = player.skinColor;
            updateCharacterFeatures();

            torsoClothesIndex = player.torsoClothesIndex;
            torsoClothColor = player.torsoClothColor;
            upperArmClothesIndex = player.upperArmClothesIndex;
            upperArmClothColor = player.upperArmClothColor;
            foreArmClothesIndex = player.foreArmClothesIndex;
            foreArmClothColor = player.foreArmClothColor;
            pelvisClothesIndex = player.pelvisClothesIndex;
            pelvisClothColor = player.pelvisClothColor;
            upperLegClothesIndex = player.upperLegClothesIndex;
            upperLegClothColor = player.upperLegClothColor;
            lowerLegClothesIndex = player.lowerLegClothesIndex;
            lowerLegClothColor = player.lowerLegClothColor;
            trainersIndex = player.trainersIndex;
            trainersBaseColor = player.trainersBaseColor;
            trainersPatternColor = player.trainersPatternColor;
            setClothesSourceRects();
        }
        #endregion
        /// <summary>
        /// Same reset as loadTournamentCharacter, but with freshly rolled looks and outfit instead
        /// of copied ones.
        /// </summary>
        public void newCharacter()
        {
            health = maxHealth;
            bodyAxis.X = playerNumber == 1 ? 360 : Game1.background.getBounds.Right - 360;
            bodyAxis.Y = Game1.floor - jointSpacing * 3;
            bodyAxisRotation = 0;
            state = State.ready;
            selectRandomStartingStance();
            randomiseCharacter();
            selectRandomOutfit();
        }

        /// <summary>
        /// Puts the player in a fresh stance and straightens the limbs to segment length. It then
        /// places the hacky sack at the right ankle (index 1) and resizes the floor shadow.
        /// setUpShadow runs updateAnimation, so the shadow matches the new pose.
        /// </summary>
        public void gameReset(GameTime gameTime)
        {
            selectRandomStartingStance();
            normailiseArmJoint();
            normaliseLegJointSimple();
            Game1.hackySack.resetPosition(ankleJoints[1]);
            setUpShadow();
        }

        /// <summary>
        /// Restores health, uprights the torso, and returns to ready with the resting face and a
        /// new stance. Looks and outfit are kept.
        /// </summary>
        public void roundReset()
        {
            health = maxHealth;
            bodyAxisRotation = 0;
            state = State.ready;
            returnToNormalFace();
            bodyAxis.X = playerNumber == 1 ? 360 : Game1.background.getBounds.Right - 360;
            bodyAxis.Y = Game1.floor - jointSpacing * 3;
            selectRandomStartingStance();
        }
        /// <summary>
        /// Lays out a standing pose centred on the background. Each limb is built outward from its
        /// shoulder or hip by fixed direction vectors scaled by jointSpacing. Segments longer than
        /// jointSpacing are pulled back to length by the normalise methods on the next pass.
        /// </summary>
        private void selectRandomStartingStance()
        {
            bodyAxis.X = Game1.background.getBackgroundRect.Center.X;
            bool left = bodyAxis.X < 640;

            switch (Game1.random.Next(0, 1))
            {
                #region head on
                // Head-on stance with the axis 300 above the floor. Shoulder-to-elbow (∓0.75, 1) ×
                // 100 is 125 long, so normailiseArmJoint later shortens each arm segment to 100
                // along the same direction. Legs splay by (∓25, 100) per segment, and their Y
                // steps sum so the ankles land on the floor: hip at floor − 200, knee at floor −
                // 100, ankle at floor.
                case 0:
                    bodyAxis.Y = Game1.floor - jointSpacing * 3;
                    shoulderJoints[0] = new Vector2(bodyAxis.X - halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderJoints[1] = new Vector2(bodyAxis.X + halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderToElbow = new Vector2(-0.75f, 1);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[0] = shoulderJoints[0] + shoulderToElbow;
                    shoulderToElbow = new Vector2(0.75f, 1);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[1] = shoulderJoints[1] + shoulderToElbow;
                    elbowToWrist = new Vector2(-0.75f, 1);
                    elbowToWrist *= jointSpacing;
                    wristJoints[0] = elbowJoints[0] + elbowToWrist;
                    elbowToWrist = new Vector2(0.75f, 1);
                    elbowToWrist *= jointSpacing;
                    wristJoints[1] = elbowJoints[1] + elbowToWrist;

                    hipJoints[0] = new Vector2(bodyAxis.X - halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipJoints[1] = new Vector2(bodyAxis.X + halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipToKnee = new Vector2(-0.25f, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[0] = hipJoints[0] + hipToKnee;
                    hipToKnee = new Vector2(0.25f, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[1] = hipJoints[1] + hipToKnee;
                    kneeToAnkle = new Vector2(-0.25f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[0] = kneeJoints[0] + kneeToAnkle;
                    kneeToAnkle = new Vector2(0.25f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[1] = kneeJoints[1] + kneeToAnkle;
                    break;
                #endregion
                #region left leg raised
                case 1:
                    bodyAxis.Y = Game1.floor - jointSpacing * 2.5f;
                    shoulderJoints[0] = new Vector2(bodyAxis.X - halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderJoints[1] = new Vector2(bodyAxis.X + halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderToElbow = new Vector2(-1, 0);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[0] = shoulderJoints[0] + shoulderToElbow;
                    shoulderToElbow = new Vector2(1, 0);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[1] = shoulderJoints[1] + shoulderToElbow;
                    elbowToWrist = new Vector2(left ? 1 : -1, 0);
                    elbowToWrist *= jointSpacing;
                    wristJoints[0] = elbowJoints[0] + elbowToWrist;
                    elbowToWrist = new Vector2(left ? 1 : -1, 0);
                    elbowToWrist *= jointSpacing;
                    wristJoints[1] = elbowJoints[1] + elbowToWrist;

                    hipJoints[0] = new Vector2(bodyAxis.X - halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipJoints[1] = new Vector2(bodyAxis.X + halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipToKnee = new Vector2(left ? -0.5f : -1, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[0] = hipJoints[0] + hipToKnee;
                    hipToKnee = new Vector2(left ? 1 : 0.5f, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[1] = hipJoints[1] + hipToKnee;
                    kneeToAnkle = new Vector2(left ? -0.25f : -0.5f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[0] = kneeJoints[0] + kneeToAnkle;
                    kneeToAnkle = new Vector2(left ? 0.5f : 0.25f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[1] = kneeJoints[1] + kneeToAnkle;
                    break;
                #endregion
                #region left hand up
                case 2:
                    bodyAxis.Y = Game1.floor - jointSpacing * 2.5f;
                    shoulderJoints[0] = new Vector2(bodyAxis.X - halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderJoints[1] = new Vector2(bodyAxis.X + halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderToElbow = new Vector2(0, 1);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[0] = shoulderJoints[0] + shoulderToElbow;
                    shoulderToElbow = new Vector2(0, 1);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[1] = shoulderJoints[1] + shoulderToElbow;
                    elbowToWrist = new Vector2(1, left ? -1 : 1);
                    elbowToWrist *= jointSpacing;
                    wristJoints[0] = elbowJoints[0] + elbowToWrist;
                    elbowToWrist = new Vector2(-1, left ? 1 : -1);
                    elbowToWrist *= jointSpacing;
                    wristJoints[1] = elbowJoints[1] + elbowToWrist;

                    hipJoints[0] = new Vector2(bodyAxis.X - halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipJoints[1] = new Vector2(bodyAxis.X + halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipToKnee = new Vector2(left ? -0.5f : -1, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[0] = hipJoints[0] + hipToKnee;
                    hipToKnee = new Vector2(left ? 1 : 0.5f, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[1] = hipJoints[1] + hipToKnee;
                    kneeToAnkle = new Vector2(left ? -0.25f : -0.5f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[0] = kneeJoints[0] + kneeToAnkle;
                    kneeToAnkle = new Vector2(left ? 0.5f : 0.25f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[1] = kneeJoints[1] + kneeToAnkle;
                    break;
                #endregion
                #region left hand down
                case 3:
                    bodyAxis.Y = Game1.floor - jointSpacing * 2.5f;
                    shoulderJoints[0] = new Vector2(bodyAxis.X - halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderJoints[1] = new Vector2(bodyAxis.X + halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderToElbow = new Vector2(-1, 1);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[0] = shoulderJoints[0] + shoulderToElbow;
                    shoulderToElbow = new Vector2(1, 1);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[1] = shoulderJoints[1] + shoulderToElbow;
                    elbowToWrist = new Vector2(left ? 1 : -1, -1);
                    elbowToWrist *= jointSpacing;
                    wristJoints[0] = elbowJoints[0] + elbowToWrist;
                    elbowToWrist = new Vector2(left ? 1 : -1, -1);
                    elbowToWrist *= jointSpacing;
                    wristJoints[1] = elbowJoints[1] + elbowToWrist;

                    hipJoints[0] = new Vector2(bodyAxis.X - halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipJoints[1] = new Vector2(bodyAxis.X + halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipToKnee = new Vector2(left ? -0.5f : -1, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[0] = hipJoints[0] + hipToKnee;
                    hipToKnee = new Vector2(left ? 1 : 0.5f, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[1] = hipJoints[1] + hipToKnee;
                    kneeToAnkle = new Vector2(left ? -0.25f : -0.5f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[0] = kneeJoints[0] + kneeToAnkle;
                    kneeToAnkle = new Vector2(left ? 0.5f : 0.25f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[1] = kneeJoints[1] + kneeToAnkle;
                    break;
                #endregion
                #region hands up
                case 4:
                    bodyAxis.Y = Game1.floor - jointSpacing * 3;
                    shoulderJoints[0] = new Vector2(bodyAxis.X - halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderJoints[1] = new Vector2(bodyAxis.X + halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderToElbow = new Vector2(left ? 0 : -1, 1);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[0] = shoulderJoints[0] + shoulderToElbow;
                    shoulderToElbow = new Vector2(left ? 1 : 0, 1);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[1] = shoulderJoints[1] + shoulderToElbow;
                    elbowToWrist = new Vector2(left ? 1 : 0.25f, -1);
                    elbowToWrist *= jointSpacing;
                    wristJoints[0] = elbowJoints[0] + elbowToWrist;
                    elbowToWrist = new Vector2(left ? -0.25f : -1, -1);
                    elbowToWrist *= jointSpacing;
                    wristJoints[1] = elbowJoints[1] + elbowToWrist;

                    hipJoints[0] = new Vector2(bodyAxis.X - halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipJoints[1] = new Vector2(bodyAxis.X + halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipToKnee = new Vector2(-0.5f, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[0] = hipJoints[0] + hipToKnee;
                    hipToKnee = new Vector2(0.5f, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[1] = hipJoints[1] + hipToKnee;
                    kneeToAnkle = new Vector2(-0.25f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[0] = kneeJoints[0] + kneeToAnkle;
                    kneeToAnkle = new Vector2(0.25f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[1] = kneeJoints[1] + kneeToAnkle;
                    break;
                #endregion
            }
        }

        /// <summary>
        /// Rolls the trainers, then a top and bottoms, then rebuilds the clothing source
        /// rectangles. setClothesSourceRects must come last so it picks up every index chosen
        /// before it.
        /// </summary>
        private void selectRandomOutfit()
        {
            //For other types of clothing
            selectTrainers();

            //Full body kit. e.g. strip
            bool fullBody = false;
            //Every other clothes combination
            if (fullBody)
            {
                int combinationType = Game1.random.Next(0, 2);
                switch (combinationType)
                {
                    case 0:
                        torsoClothesIndex = 0;
                        upperArmClothesIndex = 0;
                        selectForeArmClothing();
                        pelvisClothesIndex = 4;
                        upperLegClothesIndex = 1;
                        pelvisClothColor = selectBrightColor();
                        upperLegClothColor = pelvisClothColor;
                        selectLowerLegAccessory();
                        break;
                    case 1:
                        torsoClothesIndex = 0;
                        upperArmClothesIndex = 0;
                        selectForeArmClothing();
                        pelvisClothesIndex = 5;
                        upperLegClothesIndex = 0;
                        pelvisClothColor = selectBrightColor();
                        upperLegClothColor = pelvisClothColor;
                        selectLowerLegAccessory();
                        break;
                }
            }
            else
            {
                selectTop();
                selectBottoms();
            }
            setClothesSourceRects();
        }

        /// <summary>
        /// Turns each clothing index into a one-frame source rectangle on its sheet's single row. X
        /// is index × frame width, so index 3 on a sheet of 64-pixel frames starts at X 192.
        /// Trainer source rectangles are set separately in selectTrainers.
        /// </summary>
        private void setClothesSourceRects()
        {
            torsoClothesSourceRect = new Rectangle(torsoClothesIndex * torsoClothesFrameWidth, 0, torsoClothesFrameWidth, torsoClothesFrameHeight);
            upperArmClothesSourceRect = new Rectangle(upperArmClothesIndex * upperArmClothesFrameWidth, 0, upperArmClothesFrameWidth, upperArmClothesFrameHeight);
            foreArmClothesSourceRect = new Rectangle(foreArmClothesIndex * foreArmClothesFrameWidth, 0, foreArmClothesFrameWidth, foreArmClothesFrameHeight);
            pelvisClothesSourceRect = new Rectangle(pelvisClothesIndex * pelvisClothesFrameWidth, 0, pelvisClothesFrameWidth, pelvisClothesFrameHeight);
            upperLegClothesSourceRect = new Rectangle(upperLegClothesIndex * upperLegClothesFrameWidth, 0, upperLegClothesFrameWidth, upperLegClothesFrameHeight);
            lowerLegClothesSourceRect = new Rectangle(lowerLegClothesIndex * lowerLegClothesFrameWidth, 0, lowerLegClothesFrameWidth, lowerLegClothesFrameHeight);
        }

        /// <summary>
        /// Rolls a top. Next(0, 4) returns 0 to 3 because its upper bound is exclusive. Results 0
        /// and 2 use a bright torso colour, 1 and 3 a pale one. Results 0 and 1 keep bare upper
        /// arms (sleeve frame 0), while 2 and 3 roll a sleeve from 1 to 6. The sleeve takes the
        /// torso colour in every case.
        /// </summary>
        private void selectTop()
        {
            int combinationType = Game1.random.Next(0, 4);
            switch (combinationType)
            {
                case 0:
                    torsoClothesIndex = 0;
                    torsoClothColor = selectBrightColor();
                    upperArmClothesIndex = 0;
                    upperArmClothColor = torsoClothColor;
                    break;
                case 1:
                    torsoClothesIndex = 1;
                    torsoClothColor = selectPaleColor();
                    upperArmClothesIndex = 0;
                    upperArmClothColor = torsoClothColor;
                    break;
                case 2:
                    torsoClothesIndex = 2;
                    torsoClothColor = selectBrightColor();
                    selectUpperArmSleeve();
                    upperArmClothColor = torsoClothColor;
                    break;
                case 3:
                    torsoClothesIndex = 3;
                    torsoClothColor = selectPaleColor();
                    selectUpperArmSleeve();
                    upperArmClothColor = torsoClothColor;
                    break;
                case 4:
                    torsoClothesIndex = 4;
                    torsoClothColor = selectPaleColor();
                    selectUpperArmSleeve();
                    upperArmClothColor = torsoClothColor;
                    selectForeArmClothing();
                    break;
                case 5:
                    torsoClothesIndex = 5;
                    torsoClothColor = selectPaleColor();
                    selectUpperArmSleeve();
                    upperArmClothColor = torsoClothColor;
                    break;
                case 6:
                    torsoClothesIndex = 6;
                    torsoClothColor = selectPaleColor();
                    selectUpperArmSleeve();
                    upperArmClothColor = torsoClothColor;
                    selectForeArmClothing();
                    break;
            }
            // Chosen after the sleeve, because selectForeArmClothing branches on
            // upperArmClothesIndex and may copy upperArmClothColor.
            selectForeArmClothing();
        }

        /// <summary>
        /// Rolls trousers: pelvis frame 1, 2 or 3 in a pale colour, then matching upper-leg frames
        /// and a lower-leg accessory. selectLowerLegAccessory must follow setUpperLegClothing,
        /// because it branches on the upper-leg index.
        /// </summary>
        private void selectBottoms()
        {
            //Trousers
            int combinationType = Game1.random.Next(0, 3);
            switch (combinationType)
            {
                case 0:
                    pelvisClothesIndex = 1;
                    pelvisClothColor = selectPaleColor();
                    setUpperLegClothing();
                    selectLowerLegAccessory();

                    break;
                case 1:
                    pelvisClothesIndex = 2;
                    pelvisClothColor = selectPaleColor();
                    setUpperLegClothing();
                    selectLowerLegAccessory();
                    break;
                case 2:
                    pelvisClothesIndex = 3;
                    pelvisClothColor = selectPaleColor();
                    setUpperLegClothing();
                    selectLowerLegAccessory();
                    break;
            }
        }

        /// <summary>
        /// Next's upper bound is exclusive, so sleeves use frames 1 to 6.
        /// </summary>
        private void selectUpperArmSleeve()
        {
            upperArmClothesIndex = Game1.random.Next(1, 7);
        }

        /// <summary>
        /// A sleeve frame of 7 or more gets a forearm frame from 1 to 8 in the sleeve's colour.
        /// Otherwise Next(18, 20) gives 18 or 19, and 18 is mapped to 0. The forearm is then bare
        /// (frame 0) or frame 19 with even odds, tinted with a bright colour.
        /// </summary>
        private void selectForeArmClothing()
        {
            if (upperArmClothesIndex >= 7)
            {
                foreArmClothesIndex = Game1.random.Next(1, 9);
                foreArmClothColor = upperArmClothColor;
            }
            else
            {
                foreArmClothesIndex = Game1.random.Next(18, 20);

                if (foreArmClothesIndex == 18) foreArmClothesIndex = 0;

                foreArmClothColor = selectBrightColor();
            }
        }

        /// <summary>
        /// Upper-leg frames 1 to 8, tinted with the pelvis colour so both pieces share one colour.
        /// </summary>
        private void setUpperLegClothing()
        {
            upperLegClothesIndex = Game1.random.Next(1, 9);
            upperLegClothColor = pelvisClothColor;
        }

        /// <summary>
        /// Upper-leg frames up to 8 get a lower-leg frame from 0 to 3 in a pale colour. Higher
        /// upper-leg frames get lower-leg frames 8 to 19 in the upper-leg colour.
        /// </summary>
        private void selectLowerLegAccessory()
        {
            if (upperLegClothesIndex <= 8)
            {
                lowerLegClothesIndex = Game1.random.Next(0, 4);
                lowerLegClothColor = selectPaleColor();
            }
            else
            {
                lowerLegClothesIndex = Game1.random.Next(8, 20);
                lowerLegClothColor = upperLegClothColor;
            }
        }

        /// <summary>
        /// Sizes both shoe rectangles from one trainer frame times crowdScale (1 for players), then
        /// rolls a pattern frame from 1 to 3 and two bright colours. draw stacks three layers from
        /// these source rectangles: frame 0 untinted, frame 1 in the base colour, and frame
        /// trainersIndex in the pattern colour. When trainersIndex is 1, the last two layers use
        /// the same frame.
        /// </summary>
        private void selectTrainers()
        {
            trainerRect[0] = new Rectangle(0, 0, (int)(trainersFrameWidth * crowdScale), (int)(trainersFrameHeight * crowdScale));
            trainerRect[1] = new Rectangle(0, 0, (int)(trainersFrameWidth * crowdScale), (int)(trainersFrameHeight * crowdScale));
            trainersIndex = Game1.random.Next(1, 4);
            trainersBaseColor = selectBrightColor();
            trainersPatternColor = selectBrightColor();
            trainersBaseSourceRect = new Rectangle(0, 0, trainersFrameWidth, trainersFrameHeight);
            trainersPatternSourceRect = new Rectangle(trainersFrameWidth, 0, trainersFrameWidth, trainersFrameHeight);
            trainersPattern2SourceRect = new Rectangle(trainersFrameWidth * trainersIndex, 0, trainersFrameWidth, trainersFrameHeight);
        }

        /// <summary>
        /// Seven equally likely colours: Next(0, 7) returns 0 to 6, and 6 falls through to the
        /// default.
        /// </summary>
        private Color selectBrightColor()
        {
            switch (Game1.random.Next(0, 7))
            {
                case 0: return Color.Yellow;
                case 1: return Color.Red;
                case 2: return Color.LimeGreen;
                case 3: return Color.Blue;
                case 4: return Color.Orange;
                case 5: return Color.HotPink;
                default: return Color.Purple;
            }
        }

        /// <summary>
        /// Eight equally likely colours for results 0 to 7; the White initial value is replaced in
        /// every case.
        /// </summary>
        private Color selectPaleColor()
        {
            var selection = Game1.random.Next(0, 8);
            Color color = Color.White;
            switch (selection)
            {
                case 0:
                    color = new Color(22, 99, 222);
                    break;
                case 1:
                    color = new Color(240, 230, 140);
                    break;
                case 2:
                    color = new Color(189, 183, 107);
                    break;
                case 3:
                    color = Color.Salmon;
                    break;
                case 4:
                    color = Color.White;
                    break;
                case 5:
                    color = Color.LightYellow;
                    break;
                case 6:
                    color = Color.Orchid;
                    break;
                case 7:
                    color = Color.Thistle;
                    break;
            }
            return color;
        }

        /// <summary>
        /// Puts the face frame back to the rolled resting face, one of columns 0 to 3.
        /// </summary>
        private void returnToNormalFace()
        {
            faceSourceRect.X = faceFrameWidth * faceIndex;
        }

        private void selectFaceImpact()
        {
            faceSourceRect.X = faceFrameWidth * Game1.random.Next(4, 7);
        }

        /// <summary>
        /// Face column 7, shown while knocked down. updateKnockDown restores the resting face when
        /// the player starts getting up with health left.
        /// </summary>
        private void selectFaceKnockDown()
        {
            faceSourceRect.X = faceFrameWidth * 7;
        }

        /// <summary>
        /// Rolls the face column (0 to 3) and a head frame; the head sheet is 1 × 1, so Next(0, 1)
        /// gives 0. It sets hair to column 1 and rolls the hair and skin tints. Each source
        /// rectangle's X is updated alongside its index.
        /// </summary>
        private void randomiseCharacter()
        {
            faceIndex = Game1.random.Next(0, 4);
            faceSourceRect.X = faceFrameWidth * faceIndex;

            headIndex = Game1.random.Next(0, headFramesWide * headFramesHigh);
            headSourceRect.X = headIndex * headFrameWidth;

            hairIndex = 1;
            hairSourceRect.X = hairIndex * hairFrameWidth;

            setRandomHairColor();
            setRandomSkinColor();
        }

        /// <summary>
        /// Public hair choice. selection is a column on the two-column hair sheet, so 0 and 1 are
        /// the frames that exist.
        /// </summary>
        public void changeHair(int selection)
        {
            hairIndex = selection;
            hairSourceRect.X = hairIndex * hairFrameWidth;
        }

        /// <summary>
        /// Rebuilds the face, head and hair source rectangles from their indices, as needed after
        /// loadTournamentCharacter copies them.
        /// </summary>
        private void updateCharacterFeatures()
        {
            faceSourceRect.X = faceFrameWidth * faceIndex;

            headSourceRect.X = headIndex * headFrameWidth;

            hairSourceRect.X = hairIndex * hairFrameWidth;
        }

        /// <summary>
        /// One of 24 fixed hair tints, one per Next(0, 24) result.
        /// </summary>
        private void setRandomHairColor()
        {
            switch (Game1.random.Next(0, 24))
            {
                case 0: hairColor = new Color(9, 8, 6); break;
                case 1: hairColor = new Color(44, 34, 43); break;
                case 2: hairColor = new Color(59, 48, 36); break;
                case 3: hairColor = new Color(78, 67, 63); break;
                case 4: hairColor = new Color(80, 68, 68); break;
                case 5: hairColor = new Color(106, 78, 66); break;
                case 6: hairColor = new Color(85, 72, 56); break;
                case 7: hairColor = new Color(167, 133, 106); break;
                case 8: hairColor = new Color(184, 151, 120); break;
                case 9: hairColor = new Color(220, 208, 186); break;
                case 10: hairColor = new Color(222, 188, 153); break;
                case 11: hairColor = new Color(151, 121, 97); break;
                case 12: hairColor = new Color(230, 206, 168); break;
                case 13: hairColor = new Color(229, 200, 168); break;
                case 14: hairColor = new Color(165, 107, 70); break;
                case 15: hairColor = new Color(145, 85, 61); break;
                case 16: hairColor = new Color(83, 61, 50); break;
                case 17: hairColor = new Color(113, 99, 90); break;
                case 18: hairColor = new Color(183, 166, 158); break;
                case 19: hairColor = new Color(214, 196, 194); break;
                case 20: hairColor = new Color(255, 240, 225); break;
                case 21: hairColor = new Color(202, 191, 177); break;
                case 22: hairColor = new Color(141, 74, 67); break;
                case 23: hairColor = new Color(181, 82, 57); break;
            }
        }

        /// <summary>
        /// One of 29 fixed skin tints, one per Next(0, 29) result. skinColor tints the torso, head
        /// and limb sprites.
        /// </summary>
        private void setRandomSkinColor()
        {
            switch (Game1.random.Next(0, 29))
            {
                case 0: skinColor = new Color(255, 223, 196); break;
                case 1: skinColor = new Color(240, 213, 190); break;
                case 2: skinColor = new Color(238, 206, 179); break;
                case 3: skinColor = new Color(225, 184, 153); break;
                case 4: skinColor = new Color(229, 194, 152); break;
                case 5: skinColor = new Color(255, 220, 178); break;
                case 6: skinColor = new Color(229, 184, 143); break;
                case 7: skinColor = new Color(229, 160, 115); break;
                case 8: skinColor = new Color(231, 158, 109); break;
                case 9: skinColor = new Color(219, 144, 101); break;
                case 10: skinColor = new Color(206, 150, 124); break;
                case 11: skinColor = new Color(198, 120, 86); break;
                case 12: skinColor = new Color(186, 108, 73); break;
                case 13: skinColor = new Color(165, 114, 87); break;
                case 14: skinColor = new Color(240, 200, 201); break;
                case 15: skinColor = new Color(221, 168, 160); break;
                case 16: skinColor = new Color(185, 124, 109); break;
                case 17: skinColor = new Color(168, 117, 108); break;
                case 18: skinColor = new Color(173, 100, 82); break;
                case 19: skinColor = new Color(92, 56, 54); break;
                case 20: skinColor = new Color(203, 132, 66); break;
                case 21: skinColor = new Color(189, 114, 60); break;
                case 22: skinColor = new Color(112, 65, 57); break;
                case 23: skinColor = new Color(163, 134, 106); break;
                case 24: skinColor = new Color(135, 4, 0); break;
                case 25: skinColor = new Color(113, 1, 1); break;
                case 26: skinColor = new Color(67, 0, 0); break;
                case 27: skinColor = new Color(91, 0, 1); break;
                case 28: skinColor = new Color(48, 46, 46); break;
            }
        }

        /// <summary>
        /// Finds the balance anchor, then a weighted centre: the anchor minus a quarter of the
        /// summed offsets (anchor − x) of both ankles, both wrists and the body axis counted twice.
        /// Example: anchor 500, ankles 450 and 550, wrists 400 and 700, axis 520. The offsets are
        /// 50 − 50 + 100 − 200 − 40 = −140, a quarter of that is −35, so the centre is at 535,
        /// pulled right by the far wrist.
        /// </summary>
        private void calculateCentreOfGravity()
        {
            if (leftFootDown && rightFootDown)
            {
                float distance = ankleJoints[1].X - ankleJoints[0].X;
                // Midpoint of the two planted ankles.
                anchor.X = ankleJoints[0].X + distance / 2;
            }
            else if (leftFootDown)
            {
                anchor.X = ankleJoints[0].X;
            }
            else if (rightFootDown)
            {
                anchor.X = ankleJoints[1].X;
            }
            else
            {
                // Airborne, so the anchor takes both X and Y from the axis.
                anchor = bodyAxis;
            }
            centreOfGravity.X = anchor.X - ((anchor.X - ankleJoints[0].X + (anchor.X - ankleJoints[1].X) + (anchor.X - wristJoints[0].X) + (anchor.X - wristJoints[1].X) + (anchor.X - bodyAxis.X) * 2) * 0.25f);
            // Only X is weighed. Both points take the axis height, so later comparisons measure a
            // horizontal gap.
            centreOfGravity.Y = bodyAxis.Y;

            anchor.Y = bodyAxis.Y;
        }

        private void checkIfOffBalance(GameTime gametime)
        {
            float currentBalance = Math.Abs(anchor.X - centreOfGravity.X);

            if (currentBalance > balance)
            {
                balanceTimer -= gametime.ElapsedGameTime.Milliseconds;
                if (balanceTimer <= 0)
                {
                    float impact = (centreOfGravity.X - anchor.X) / (balance / 2);
                    knockDownPlayer(new Vector2(impact, 5), 0.1f);
                    balanceTimer += baseBalanceTimer;
                }
            }
            else
            {
                balanceTimer = baseBalanceTimer;
            }
        }

        /// <summary>
        /// Acts only while Game1.balanceActive. It runs before calculateCentreOfGravity in each
        /// update, so it reads the centre and anchor from the previous call. In ready, an offset
        /// beyond balance tips the meter by 0.005 × offset / balance per call. An offset of 100
        /// turns it 0.01 rad per call and reaches the 1.57 limit after 157 calls. Past the limit
        /// the player falls and loses balanceLossDamage health; otherwise the meter eases back by
        /// 0.01 per call.
        /// </summary>
        private void updateBalance()
        {
            if (Game1.balanceActive)
            {
                // The meter sits over the head, balanceSpace pixels above hairVect, the hair's
                // top-left from the last updateAnimation.
                balanceDisplayVect.X = headVect.X;
                balanceDisplayVect.Y = hairVect.Y - balanceSpace;

                float currentBalance = anchor.X - centreOfGravity.X;
                if (state == State.ready && Math.Abs(currentBalance) > balance)
                {
                    balanceRotation -= 0.005f * (currentBalance / balance);
                    if (Math.Abs(balanceRotation) > 1.57f)
                    {
                        // The offset is anchor − centre, so a centre right of the anchor gives a
                        // negative offset and a positive impact: the player falls toward the heavy
                        // side. balance / 2 is the integer 25, so an offset of −75 gives an impact
                        // of 3, with 5 pixels per frame downward.
                        float impact = -currentBalance / (balance / 2);
                        knockDownPlayer(new Vector2(impact, 5), 0.1f);
                        // Each fall costs balanceLossDamage, and health is clamped at 0.
                        health -= balanceLossDamage;
                        if (health <= 0)
                        {
                            health = 0;
                        }
                    }
                }
                else
                {
                    // Eases back toward upright. At exactly 0 it steps to −0.01 and then back, so
                    // at rest the meter stays within 0.01 of upright.
                    balanceRotation += balanceRotation < 0 ? 0.01f : -0.01f;
                }
            }           
        }

        /// <summary>
        /// Draws the meter at the position and tilt left by updateBalance. draw calls it only while
        /// balanceActive.
        /// </summary>
        private void drawBalance()
        {
            Game1.spriteBatch.Draw(balanceTexture, balanceDisplayVect, null, Color.White, balanceRotation, balanceOrigin, 1, SpriteEffects.None, 0);
        }
        #endregion
        #region Update Input
        /// <summary>
        /// Per-frame update for a pad-controlled player. It reads this player's pad into current,
        /// clamps the figure to the background, runs the branch for the current State, and then
        /// updates the meter, the sprite layout and the centre of gravity. updateAnimation must
        /// come after the branch because it reads the joints the branch just moved.
        /// </summary>
        public void update(GameTime gametime)
        {
            old = current;
            current = Game1.controllingPlayers.current[playerNumber - 1];

            updateBoundaries();

            switch (state)
            {
                #region State Ready
                case State.ready:

                    // This checks controller 0 for A, whatever this player's number is.
                    if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
                    {
                        // A restarts the rally: a new stance, the sack placed on the right ankle,
                        // the score cleared and the limbs straightened. The rest of this ready
                        // frame, including gravity and stick input, is skipped.
                        selectRandomStartingStance();
                        Game1.hackySack.resetPosition(ankleJoints[1]);
                        Game1.gamePlay.resetCurrentScore();
                        wobble = false;
                        normailiseArmJoint();
                        normaliseLegJointSimple();
                    }
                    else
                    {
                        // Remember the ankles before this frame's moves; legPath becomes start
                        // minus end at the bottom of the branch.
                        legPath[0] = ankleJoints[0];
                        legPath[1] = ankleJoints[1];

                        // Gravity and floor clamping run before the sticks, so feet that reached
                        // the floor are already planted when moveLeg decides whether X may change.
                        applyGravity(gametime);
                        floorCollisionDetection();

                        bool leftControlled = false;
                        bool rightControlled = false;

                        armMoved[0] = false;
                        armMoved[1] = false;

                        // A pushed left stick lifts and steers the left leg only if the right leg
                        // is not active; when it is, the stick is freed to move the left arm
                        // below. A centred stick with its trigger under 0.25 lets the leg fall, so
                        // holding the trigger keeps a raised leg up.
                        if (current.ThumbSticks.Left != Vector2.Zero)
                        {
                            if (!rightAnkleActive)
                            {
                                leftControlled = true;
                                moveLeg(0, gametime);
                                leftFootDown = false;
                                leftAnkleActive = true;
                                wobble = false;
                            }
                            else
                            {
                                leftAnkleActive = false;
                            }
                        }
                        else if (current.Triggers.Left < 0.25f)
                        {
                            dropLeg(0);
                        }

                        // The right side mirrors the left. Because leftAnkleActive may have been
                        // set a few lines up, the left leg wins when both sticks push from rest in
                        // the same frame.
                        if (current.ThumbSticks.Right != Vector2.Zero)
                        {
                            if (!leftAnkleActive)
                            {
                                rightControlled = true;
                                moveLeg(1, gametime);
                                rightFootDown = false;
                                rightAnkleActive = true;
                                wobble = false;
                            }
                            else
                            {
                                rightAnkleActive = false;
                            }
                        }
                        else if (current.Triggers.Right < 0.25f)
                        {
                            dropLeg(1);
                        }

                        if (!leftControlled)
                        {
                            // A stick that did not take its leg drops the active flag, so on the
                            // next frame the other stick may take its own leg.
                            leftAnkleActive = false;

                            // leftControlled is set only when this stick steered its leg, so a
                            // stick off zero whose leg is held back moves the arm.
                            if (current.ThumbSticks.Left != Vector2.Zero)
                            {
                                moveArm(0, gametime);
                            }
                        }

                        if (!rightControlled)
                        {
                            // Same hand-over for the right side.
                            rightAnkleActive = false;

                            if (current.ThumbSticks.Right != Vector2.Zero)
                            {
                                moveArm(1, gametime);
                            }
                        }

                        // Arms not steered this frame store their shape relative to the shoulder
                        // now, before coordinateBody moves the shoulders, so they are carried with
                        // the torso rather than left behind.
                        for (int i = 0; i < 2; i++)
                        {
                            if (!armMoved[i])
                            {
                                relativeWristJoints[i] = shoulderJoints[i] - wristJoints[i];
                                relativeElbowJoints[i] = shoulderJoints[i] - elbowJoints[i];
                            }
                        }

                        wobble = false;
                        // The torso first follows the planted feet and moved limbs, then the
                        // normalise passes pull each segment back to jointSpacing from the new
                        // shoulders and hips. Reversing the order would straighten limbs against
                        // the old torso position.
                        coordinateBody(gametime);
                        normailiseArmJoint();
                        normaliseLegJointSimple();

                        legPath[0] -= ankleJoints[0];
                        legPath[1] -= ankleJoints[1];

                        // Both sticks held past 0.5 to the same side start a sideways slide
                        // (State.jump) in that direction. updateKnockBack ends it when either
                        // stick relaxes.
                        if (current.ThumbSticks.Left.X > 0.5f && current.ThumbSticks.Right.X > 0.5f)
                        {
                            knockBack(new Vector2(1, 0));
                        }
                        else if (current.ThumbSticks.Left.X < -0.5f && current.ThumbSticks.Right.X < -0.5f)
                        {
                            knockBack(new Vector2(-1, 0));
                        }
                    }
                    break;
                #endregion
                #region State Knockdown
                // Feet are unplanted so nothing anchors the torso while updateKnockDown moves it.
                // The rotated layout then places shoulders, hips and head, and the limbs are
                // straightened.
                case State.knockdown:
                    rightFootDown = false;
                    leftFootDown = false;
                    updateKnockDown(gametime);
                    coordinateBodyDuringKnockDown(gametime);
                    normailiseArmJoint();
                    normaliseLegJointSimple();
                    break;
                #endregion
                #region State Getup
                case State.getUp:
                    // Here recovery runs whatever the health. updateWithoutControl and updateCrowd
                    // advance it only while health is above 0.
                    updateGetUp(gametime);
                    coordinateBodyDuringKnockDown(gametime);
                    normailiseArmJoint();
                    normaliseLegJointSimple();
                    break;
                #endregion
                #region State Knock back
                case State.jump:
                    // updateKnockBack does its own coordinateBody and normalise passes.
                    updateKnockBack(gametime);
                    break;
                #endregion
            }
            updateBalance();
            updateAnimation();
            calculateCentreOfGravity();
        }

        /// <summary>
        /// Same frame order as update, for a figure without pad input: no legPath, no A restart and
        /// no stick moves. In ready, both arms recapture their shoulder offsets each frame, and
        /// sway stays on because floorCollisionDetection sets wobble. A figure at 0 health stays
        /// down, since the getUp step runs only while health is positive.
        /// </summary>
        public void updateWithoutControl(GameTime gametime)
        {
            updateBoundaries();

            switch (state)
            {
                #region State Ready
                case State.ready:
                    applyGravity(gametime);
                    floorCollisionDetection();

                    for (int i = 0; i < 2; i++)
                    {
                        relativeWristJoints[i] = shoulderJoints[i] - wristJoints[i];
                        relativeElbowJoints[i] = shoulderJoints[i] - elbowJoints[i];
                    }

                    coordinateBody(gametime);
                    normailiseArmJoint();
                    normaliseLegJointSimple();
                    break;
                #endregion
                #region State Knockdown
                case State.knockdown:
                    rightFootDown = false;
                    leftFootDown = false;
                    updateKnockDown(gametime);
                    coordinateBodyDuringKnockDown(gametime);
                    normailiseArmJoint();
                    normaliseLegJointSimple();
                    break;
                #endregion
                #region State Getup
                case State.getUp:
                    if (health > 0)
                    {
                        updateGetUp(gametime);
                    }
                    coordinateBodyDuringKnockDown(gametime);
                    normailiseArmJoint();
                    normaliseLegJointSimple();
                    break;
                #endregion
                #region State Knock back
                case State.jump:
                    updateKnockBack(gametime);
                    break;
                    #endregion
            }
            updateBalance();
            updateAnimation();
            calculateCentreOfGravity();
        }

        /// <summary>
        /// Clamps the axis X to the background's horizontal bounds, and in ready also each ankle's
        /// X, before the state branch runs.
        /// </summary>
        private void updateBoundaries()
        {
            //Visual only
            if (bodyAxis.X < Game1.background.getBounds.X)
            {
                bodyAxis.X = Game1.background.getBounds.X;
            }
            else if (bodyAxis.X > Game1.background.getBounds.Right)
            {
                bodyAxis.X = Game1.background.getBounds.Right;
            }
            if (state == State.ready)
            {
                for (int i = 0; i < 2; i++)
                {
                    if (ankleJoints[i].X < Game1.background.getBounds.X)
                    {
                        ankleJoints[i].X = Game1.background.getBounds.X;
                    }
                    else if (ankleJoints[i].X > Game1.background.getBounds.Right)
                    {
                        ankleJoints[i].X = Game1.background.getBounds.Right;
                    }
                }
            }
        }
        #endregion
        #region Gravity
        /// <summary>
        /// Pulls the body down only while all six leg joints are above the floor; screen Y grows
        /// downward, so above means Y &lt; floor. Only bodyAxis moves; coordinateBody brings
        /// shoulders and hips along and the normalise passes drag the rest. Any leg joint at or
        /// below the floor resets speed and timer to 0, so the next fall starts slowly.
        /// </summary>
        private void applyGravity(GameTime gametime)
        {
            if (ankleJoints[0].Y < floor && ankleJoints[1].Y < floor && kneeJoints[0].Y < floor && kneeJoints[1].Y < floor && hipJoints[0].Y < floor && hipJoints[1].Y < floor)
            {
                // The shorter this is the more "physical" the body seems
                timer -= gametime.ElapsedGameTime.Milliseconds;

                // Each time the 80-ms timer runs out, speed rises by one pixel per frame, up to
                // maxGravity. Because timer is 0 after a reset, the first airborne frame already
                // adds 1.
                if (timer <= 0)
                {
                    timer = baseTime;
                    if (gravity < maxGravity)
                    {
                        gravity++;
                    }
                }
                // Applied every airborne frame, not just on ticks, so after three ticks the axis
                // drops 3 pixels per frame.
                bodyAxis.Y += gravity;
            }
            else
            {
                gravity = 0;
                timer = 0;
            }
        }
        #endregion
        #region Floor Collision
        /// <summary>
        /// Clamps every joint to the floor line. A hip on the floor also sets the axis one segment
        /// above it and turns sway off. An ankle on the floor plants its foot unless that leg is
        /// being steered, so a leg under stick control stays unplanted. wobble is set true first,
        /// so it ends true unless a hip touched.
        /// </summary>
        private void floorCollisionDetection()
        {
            wobble = true;

            if (shoulderJoints[0].Y > floor)
            {
                shoulderJoints[0].Y = floor;
            }
            if (shoulderJoints[1].Y > floor)
            {
                shoulderJoints[1].Y = floor;
            }

            if (elbowJoints[0].Y > floor)
            {
                elbowJoints[0].Y = floor;
            }
            if (elbowJoints[1].Y > floor)
            {
                elbowJoints[1].Y = floor;
            }

            if (wristJoints[0].Y > floor)
            {
                wristJoints[0].Y = floor;
            }
            if (wristJoints[1].Y > floor)
            {
                wristJoints[1].Y = floor;
            }

            if (hipJoints[0].Y > floor)
            {
                hipJoints[0].Y = floor;
                // The axis follows the hip so coordinateBody, which rebuilds hips from the axis,
                // does not push the hip back below the floor.
                bodyAxis.Y = hipJoints[0].Y - jointSpacing;
                wobble = false;
            }
            if (hipJoints[1].Y > floor)
            {
                hipJoints[1].Y = floor;
                bodyAxis.Y = hipJoints[1].Y - jointSpacing;
                wobble = false;
            }

            if (kneeJoints[0].Y > floor)
            {
                kneeJoints[0].Y = floor;
            }
            if (kneeJoints[1].Y > floor)
            {
                kneeJoints[1].Y = floor;
            }

            if (ankleJoints[0].Y > floor)
            {
                ankleJoints[0].Y = floor;
                if(!leftAnkleActive) leftFootDown = true;
            }
            if (ankleJoints[1].Y > floor)
            {
                ankleJoints[1].Y = floor;
                if(!rightAnkleActive) rightFootDown = true;
            }            
        }
        #endregion
        #region Leg & Arms
        /// <summary>
        /// Moves one ankle by the stick times 30 and drags the leg after it. X is applied only when
        /// that foot is not planted, so a planted foot cannot slide sideways but can still be
        /// lifted. The knee is then placed jointSpacing back from the ankle along their line, and
        /// the hip jointSpacing back from the knee. Example: knee (100, 500), ankle moved to (130,
        /// 570): the 76-pixel vector (30, 70) scaled to 100 is (39.4, 91.9), so the knee goes to
        /// (90.6, 478.1).
        /// </summary>
        private void moveLeg(int i, GameTime gameTime)
        {
            oldLegMovement[i] = legMovement[i];

            legMovement[i] = (i == 0 ? current.ThumbSticks.Left : current.ThumbSticks.Right) * legAccelerationMax;
            if ((i == 0 && !leftFootDown) || (i == 1 && !rightFootDown))
            {
                ankleJoints[i].X += legMovement[i].X;
            }
            ankleJoints[i].Y -= legMovement[i].Y;

            kneeToAnkle = ankleJoints[i] - kneeJoints[i];
            kneeToAnkleLength = (int)kneeToAnkle.Length();
            // The length is truncated to an int before comparing, so lengths from 100.0 to just
            // under 101 count as correct and are left alone. A zero vector is skipped because
            // Normalize would divide by zero.
            if ((int)kneeToAnkle.Length() != jointSpacing && kneeToAnkle != Vector2.Zero)
            {
                kneeToAnkle.Normalize();
                kneeToAnkle *= jointSpacing;
                kneeJoints[i].X = ankleJoints[i].X - kneeToAnkle.X;
                kneeJoints[i].Y = ankleJoints[i].Y - kneeToAnkle.Y;
            }

            hipToKnee = kneeJoints[i] - hipJoints[i];
            hipToKneeLength = (int)hipToKnee.Length();
            if ((int)hipToKnee.Length() != jointSpacing && hipToKnee != Vector2.Zero)
            {
                hipToKnee.Normalize();
                hipToKnee *= jointSpacing;
                hipJoints[i].X = kneeJoints[i].X - hipToKnee.X;
                hipJoints[i].Y = kneeJoints[i].Y - hipToKnee.Y;
            }

            // With a foot on the floor, the axis follows the moved hip (hip 0 plus halfHipWidth,
            // hip 1 minus it), so swinging a leg pulls the torso along. When airborne,
            // coordinateBody rebuilds the hips from the axis, which discards the hip move.
            if (rightFootDown || leftFootDown)
            {
                bodyAxis.X = hipJoints[i].X + (i == 0 ? halfHipWidth : -halfHipWidth);
                bodyAxis.Y = hipJoints[i].Y - jointSpacing;
            }
        }

        /// <summary>
        /// Same as the stick version, but with a movement vector given in pixels. Its Y is also
        /// subtracted, so positive Y lifts. Knockdown and getUp use it to push the legs directly.
        /// </summary>
        private void moveLeg(int i, GameTime gameTime, Vector2 movement)
        {
            oldLegMovement[i] = legMovement[i];

            legMovement[i] = movement;
            if ((i == 0 && !leftFootDown) || (i == 1 && !rightFootDown))
            {
                ankleJoints[i].X += legMovement[i].X;
            }
            ankleJoints[i].Y -= legMovement[i].Y;

            kneeToAnkle = ankleJoints[i] - kneeJoints[i];
            kneeToAnkleLength = (int)kneeToAnkle.Length();
            if ((int)kneeToAnkle.Length() != jointSpacing && kneeToAnkle != Vector2.Zero)
            {
                kneeToAnkle.Normalize();
                kneeToAnkle *= jointSpacing;
                kneeJoints[i].X = ankleJoints[i].X - kneeToAnkle.X;
                kneeJoints[i].Y = ankleJoints[i].Y - kneeToAnkle.Y;
            }

            hipToKnee = kneeJoints[i] - hipJoints[i];
            hipToKneeLength = (int)hipToKnee.Length();
            if ((int)hipToKnee.Length() != jointSpacing && hipToKnee != Vector2.Zero)
            {
                hipToKnee.Normalize();
                hipToKnee *= jointSpacing;
                hipJoints[i].X = kneeJoints[i].X - hipToKnee.X;
                hipJoints[i].Y = kneeJoints[i].Y - hipToKnee.Y;
            }

            if (rightFootDown || leftFootDown)
            {
                bodyAxis.X = hipJoints[i].X + (i == 0 ? halfHipWidth : -halfHipWidth);
                bodyAxis.Y = hipJoints[i].Y - jointSpacing;
            }
        }

        /// <summary>
        /// Lowers a released leg 30 pixels per frame while its ankle is above the floor, dragging
        /// knee and hip with the same chain as moveLeg. The ankle is not clamped here;
        /// floorCollisionDetection returns it to the floor line.
        /// </summary>
        private void dropLeg(int i)
        {
            if (ankleJoints[i].Y < floor)
            {
                legMovement[i].X = 0;
                legMovement[i].Y = -legAccelerationMax;
                ankleJoints[i].Y -= legMovement[i].Y;

                kneeToAnkle = ankleJoints[i] - kneeJoints[i];
                kneeToAnkleLength = (int)kneeToAnkle.Length();
                if ((int)kneeToAnkle.Length() != jointSpacing && kneeToAnkle != Vector2.Zero)
                {
                    kneeToAnkle.Normalize();
                    kneeToAnkle *= jointSpacing;
                    kneeJoints[i].X = ankleJoints[i].X - kneeToAnkle.X;
                    kneeJoints[i].Y = ankleJoints[i].Y - kneeToAnkle.Y;
                }

                hipToKnee = kneeJoints[i] - hipJoints[i];
                hipToKneeLength = (int)hipToKnee.Length();
                if ((int)hipToKnee.Length() != jointSpacing && hipToKnee != Vector2.Zero)
                {
                    hipToKnee.Normalize();
                    hipToKnee *= jointSpacing;
                    hipJoints[i].X = kneeJoints[i].X - hipToKnee.X;
                    hipJoints[i].Y = kneeJoints[i].Y - hipToKnee.Y;
                }
            }
        }

        /// <summary>
        /// Rebuilds shoulders and hips from bodyAxis, stops a planted leg from stretching past two
        /// segments, keeps the axis above the floor and adds sway. It then rebuilds again from the
        /// final axis and re-hangs idle arms and the head. Example of the one-foot rule: ankle
        /// (500, 700) with hip 0 at (500, 450) is 250 away, so the hip moves to (500, 500) and the
        /// axis to (550, 400).
        /// </summary>
        private void coordinateBody(GameTime gameTime)
        {
            shoulderJoints[0] = new Vector2(bodyAxis.X - halfShoulderWidth, bodyAxis.Y - jointSpacing);
            shoulderJoints[1] = new Vector2(bodyAxis.X + halfShoulderWidth, bodyAxis.Y - jointSpacing);
            hipJoints[0] = new Vector2(bodyAxis.X - halfHipWidth, bodyAxis.Y + jointSpacing);
            hipJoints[1] = new Vector2(bodyAxis.X + halfHipWidth, bodyAxis.Y + jointSpacing);
            Vector2 differenceVector;

            if (leftFootDown && !rightFootDown)
            {
                differenceVector = hipJoints[0] - ankleJoints[0];
                if (differenceVector.Length() > jointSpacing * 2)
                {
                    differenceVector.Normalize();
                    differenceVector *= jointSpacing * 2;
                    hipJoints[0] = ankleJoints[0] + differenceVector;
                    bodyAxis.X = hipJoints[0].X + halfHipWidth;
                    bodyAxis.Y = hipJoints[0].Y - jointSpacing;
                }
            }
            else if (!leftFootDown && rightFootDown)
            {
                differenceVector = hipJoints[1] - ankleJoints[1];
                if (differenceVector.Length() > jointSpacing * 2)
                {
                    differenceVector.Normalize();
                    differenceVector *= jointSpacing * 2;
                    hipJoints[1] = ankleJoints[1] + differenceVector;
                    bodyAxis.X = hipJoints[1].X - halfHipWidth;
                    bodyAxis.Y = hipJoints[1].Y - jointSpacing;
                }
            }
            else if (leftFootDown && rightFootDown && (armMoved[0] || armMoved[1]))
            {
                // With both feet planted, the leg limit applies only while an arm is steered. If
                // both hips are more than two segments from their ankles, both are pulled in and
                // the axis is centred between them. Otherwise a single hip past 2.1 segments (210
                // pixels) is pulled in alone, leaving a 10-pixel margin.
                differenceVector = hipJoints[0] - ankleJoints[0];
                Vector2 differenceVector2 = hipJoints[1] - ankleJoints[1];
                if (differenceVector.Length() > jointSpacing * 2 && differenceVector2.Length() > jointSpacing * 2)
                {
                    differenceVector.Normalize();
                    differenceVector *= jointSpacing * 2;
                    hipJoints[0] = ankleJoints[0] + differenceVector;
                    differenceVector2.Normalize();
                    differenceVector2 *= jointSpacing * 2;
                    hipJoints[1] = ankleJoints[1] + differenceVector2;
                    float distance = hipJoints[1].X - hipJoints[0].X;
                    float height = hipJoints[1].Y - hipJoints[0].Y;
                    bodyAxis.X = hipJoints[0].X + distance / 2;
                    bodyAxis.Y = hipJoints[0].Y + height / 2 - jointSpacing;
                    // The axis ends one segment above the lower hip, the one with the larger Y.
                    // height < 0 means hip 1 is higher, so hip 0 is used.
                    bodyAxis.Y = hipJoints[height < 0 ? 0 : 1].Y - jointSpacing;
                }
                else if (differenceVector.Length() > jointSpacing * 2.1f)
                {
                    differenceVector.Normalize();
                    differenceVector *= jointSpacing * 2;
                    hipJoints[0] = ankleJoints[0] + differenceVector;
                    bodyAxis.X = hipJoints[0].X + halfHipWidth;
                    bodyAxis.Y = hipJoints[0].Y - jointSpacing;
                }
                else if (differenceVector2.Length() > jointSpacing * 2.1f)
                {
                    differenceVector2.Normalize();
                    differenceVector2 *= jointSpacing * 2;
                    hipJoints[1] = ankleJoints[1] + differenceVector2;
                    bodyAxis.X = hipJoints[1].X - halfHipWidth;
                    bodyAxis.Y = hipJoints[1].Y - jointSpacing;
                }
            }
            // Keeps the hips from going below the floor: the axis stays at least one segment above
            // it.
            if (bodyAxis.Y > floor - jointSpacing)
            {
                bodyAxis.Y = floor - jointSpacing;
            }

            if (wobble)
            {
                addBodyWobble(gameTime);
            }

            // Rebuilt after the leg limits and sway, so shoulders and hips match the final axis.
            shoulderJoints[0] = new Vector2(bodyAxis.X - halfShoulderWidth, bodyAxis.Y - jointSpacing);
            shoulderJoints[1] = new Vector2(bodyAxis.X + halfShoulderWidth, bodyAxis.Y - jointSpacing);
            hipJoints[0] = new Vector2(bodyAxis.X - halfHipWidth, bodyAxis.Y + jointSpacing);
            hipJoints[1] = new Vector2(bodyAxis.X + halfHipWidth, bodyAxis.Y + jointSpacing);
            // Arms not steered this frame are re-hung from the new shoulders using the offsets
            // captured before the move.
            for (int i = 0; i < 2; i++)
            {
                if (!armMoved[i])
                {
                    wristJoints[i] = shoulderJoints[i] - relativeWristJoints[i];
                    elbowJoints[i] = shoulderJoints[i] - relativeElbowJoints[i];
                }
            }
            headVect = bodyAxis + relativeHeadVect;
        }

        /// <summary>
        /// Same sequence as coordinateBody, but shoulders, hips and head are placed by rotating
        /// their rest offsets by bodyAxisRotation around the axis. Example: hip 1's offset (50,
        /// 100) has angle 2.68 rad. Adding 1.57 and converting back gives (−100, 50) at the same
        /// 111.8 length, the offset turned a quarter clockwise on screen.
        /// </summary>
        private void coordinateBodyDuringKnockDown(GameTime gameTime)
        {
            #region Rotation
            float angle = VectorToAngle(relativeShoulderVect[0]);
            angle += bodyAxisRotation;
            shoulderJoints[0] = AngleToVector(angle);
            shoulderJoints[0] *= relativeShoulderVect[0].Length();
            shoulderJoints[0] = bodyAxis + shoulderJoints[0];

            angle = VectorToAngle(relativeShoulderVect[1]);
            angle += bodyAxisRotation;
            shoulderJoints[1] = AngleToVector(angle);
            shoulderJoints[1] *= relativeShoulderVect[1].Length();
            shoulderJoints[1] = bodyAxis + shoulderJoints[1];

            angle = VectorToAngle(relativeHipVect[0]);
            angle += bodyAxisRotation;
            hipJoints[0] = AngleToVector(angle);
            hipJoints[0] *= relativeHipVect[0].Length();
            hipJoints[0] = bodyAxis + hipJoints[0];

            angle = VectorToAngle(relativeHipVect[1]);
            angle += bodyAxisRotation;
            hipJoints[1] = AngleToVector(angle);
            hipJoints[1] *= relativeHipVect[1].Length();
            hipJoints[1] = bodyAxis + hipJoints[1];
            #endregion
            Vector2 differenceVector;

            if (leftFootDown && !rightFootDown)
            {
                differenceVector = hipJoints[0] - ankleJoints[0];
                if (differenceVector.Length() > jointSpacing * 2)
                {
                    differenceVector.Normalize();
                    differenceVector *= jointSpacing * 2;
                    hipJoints[0] = ankleJoints[0] + differenceVector;
                    bodyAxis.X = hipJoints[0].X + halfHipWidth;
                    bodyAxis.Y = hipJoints[0].Y - jointSpacing;
                }
            }
            else if (!leftFootDown && rightFootDown)
            {
                differenceVector = hipJoints[1] - ankleJoints[1];
                if (differenceVector.Length() > jointSpacing * 2)
                {
                    differenceVector.Normalize();
                    differenceVector *= jointSpacing * 2;
                    hipJoints[1] = ankleJoints[1] + differenceVector;
                    bodyAxis.X = hipJoints[1].X - halfHipWidth;
                    bodyAxis.Y = hipJoints[1].Y - jointSpacing;
                }
            }
            else if (leftFootDown && rightFootDown && (armMoved[0] || armMoved[1]))
            {
                differenceVector = hipJoints[0] - ankleJoints[0];
                Vector2 differenceVector2 = hipJoints[1] - ankleJoints[1];
                if (differenceVector.Length() > jointSpacing * 2 && differenceVector2.Length() > jointSpacing * 2)
                {
                    differenceVector.Normalize();
                    differenceVector *= jointSpacing * 2;
                    hipJoints[0] = ankleJoints[0] + differenceVector;
                    differenceVector2.Normalize();
                    differenceVector2 *= jointSpacing * 2;
                    hipJoints[1] = ankleJoints[1] + differenceVector2;
                    float distance = hipJoints[1].X - hipJoints[0].X;
                    float height = hipJoints[1].Y - hipJoints[0].Y;
                    bodyAxis.X = hipJoints[0].X + distance / 2;
                    bodyAxis.Y = hipJoints[0].Y + height / 2 - jointSpacing;
                    bodyAxis.Y = hipJoints[height < 0 ? 0 : 1].Y - jointSpacing;
                }
                else if (differenceVector.Length() > jointSpacing * 2.1f)
                {
                    differenceVector.Normalize();
                    differenceVector *= jointSpacing * 2;
                    hipJoints[0] = ankleJoints[0] + differenceVector;
                    bodyAxis.X = hipJoints[0].X + halfHipWidth;
                    bodyAxis.Y = hipJoints[0].Y - jointSpacing;
                }
                else if (differenceVector2.Length() > jointSpacing * 2.1f)
                {
                    differenceVector2.Normalize();
                    differenceVector2 *= jointSpacing * 2;
                    hipJoints[1] = ankleJoints[1] + differenceVector2;
                    bodyAxis.X = hipJoints[1].X - halfHipWidth;
                    bodyAxis.Y = hipJoints[1].Y - jointSpacing;
                }
            }
            if (bodyAxis.Y > floor - jointSpacing)
            {
                bodyAxis.Y = floor - jointSpacing;
            }

            if (wobble)
            {
                addBodyWobble(gameTime);
            }

            // The rotated placement is repeated after the leg limits and sway so it uses the final
            // axis.
            angle = VectorToAngle(relativeShoulderVect[0]);
            angle += bodyAxisRotation;
            shoulderJoints[0] = AngleToVector(angle);
            shoulderJoints[0] *= relativeShoulderVect[0].Length();
            shoulderJoints[0] = bodyAxis + shoulderJoints[0];

            angle = VectorToAngle(relativeShoulderVect[1]);
            angle += bodyAxisRotation;
            shoulderJoints[1] = AngleToVector(angle);
            shoulderJoints[1] *= relativeShoulderVect[1].Length();
            shoulderJoints[1] = bodyAxis + shoulderJoints[1];

            angle = VectorToAngle(relativeHipVect[0]);
            angle += bodyAxisRotation;
            hipJoints[0] = AngleToVector(angle);
            hipJoints[0] *= relativeHipVect[0].Length();
            hipJoints[0] = bodyAxis + hipJoints[0];

            angle = VectorToAngle(relativeHipVect[1]);
            angle += bodyAxisRotation;
            hipJoints[1] = AngleToVector(angle);
            hipJoints[1] *= relativeHipVect[1].Length();
            hipJoints[1] = bodyAxis + hipJoints[1];

            // Same arm re-hanging as coordinateBody.
            for (int i = 0; i < 2; i++)
            {
                if (!armMoved[i])
                {
                    wristJoints[i] = shoulderJoints[i] - relativeWristJoints[i];
                    elbowJoints[i] = shoulderJoints[i] - relativeElbowJoints[i];
                }
            }

            // The head offset is rotated like the joints, so the head stays in line with the
            // tilted torso.
            angle = VectorToAngle(relativeHeadVect);
            angle += bodyAxisRotation;
            headVect = AngleToVector(angle);
            headVect *= relativeHeadVect.Length();
            headVect = bodyAxis + headVect;
        }

        /// <summary>
        /// Unit vector for a screen angle measured clockwise from straight up: 0 gives (0, −1) and
        /// π/2 gives (1, 0). VectorToAngle is its inverse.
        /// </summary>
        private Vector2 AngleToVector(float angle)
        {
            return new Vector2((float)Math.Sin(angle), -(float)Math.Cos(angle));
        }

        /// <summary>
        /// Angle of a vector in the same convention, via Atan2(x, −y): (0, −5) gives 0 and (3, 0)
        /// gives π/2.
        /// </summary>
        private float VectorToAngle(Vector2 vector)
        {
            return (float)Math.Atan2(vector.X, -vector.Y);
        }

        /// <summary>
        /// Sways the axis. Standing on one foot ramps wobbleSpeed by 0.01 every 100 ms up to 5; two
        /// feet set it to 1, and none to 0. Each horizontal step waits (5 − wobbleSpeed) × 16 ms
        /// and each vertical step half that. At 1 the waits are 64 and 32 ms; at 5 they are 0, so a
        /// step happens every call.
        /// </summary>
        private void addBodyWobble(GameTime gameTime)
        {
            if ((!leftFootDown && rightFootDown) || (leftFootDown && !rightFootDown))
            {
                wobbleSpeedChangeCount -= gameTime.ElapsedGameTime.Milliseconds;
                if (wobbleSpeedChangeCount <= 0)
                {
                    wobbleSpeedChangeCount = 100;
                        if(wobbleSpeed < 5) wobbleSpeed += 0.01f;
                }
            }
            else if (leftFootDown && rightFootDown)
            {
                wobbleSpeed = 1;
            }
            else
            {
                wobbleSpeed = 0;
            }

            wobbleHorizontalMovementCount -= gameTime.ElapsedGameTime.Milliseconds;
            if (wobbleHorizontalMovementCount <= 0)
            {
                wobbleHorizontalMovementCount = (5 - wobbleSpeed) * 16;

                // horizontalWobble acts as a velocity. It is added to the axis before it changes,
                // and its rise and fall in 0.5 steps make the axis drift one way and then back.
                bodyAxis.X += horizontalWobble;

                if (left)
                {
                    horizontalWobble -= 0.5f;
                    if (horizontalWobble < -maxWobbleSpeed)
                    {
                        left = false;
                    }
                }
                else
                {
                    horizontalWobble += 0.5f;
                    if (horizontalWobble > maxWobbleSpeed)
                    {
                        left = true;
                    }
                }
            }

            wobbleVerticalMovementCount -= gameTime.ElapsedGameTime.Milliseconds;
            if (wobbleVerticalMovementCount <= 0)
            {
                wobbleVerticalMovementCount = (5 - wobbleSpeed) * 8;

                // Vertical sway works the same way at twice the rate.
                bodyAxis.Y += verticalWobble;

                if (up)
                {
                    verticalWobble -= 0.5f;
                    if (verticalWobble < -maxWobbleSpeed)
                    {
                        up = false;
                    }
                }
                else
                {
                    verticalWobble += 0.5f;
                    if (verticalWobble > maxWobbleSpeed)
                    {
                        up = true;
                    }
                }
            }
        }

        /// <summary>
        /// Moves one wrist by the stick times 30 and drags elbow and shoulder after it, each placed
        /// jointSpacing back along its segment, then flags the arm as steered. With exactly one
        /// foot planted, the torso follows the moved shoulder: shoulder 0 plus halfShoulderWidth,
        /// one segment lower. With both or neither foot planted, coordinateBody rebuilds the
        /// shoulder from the axis and the shoulder shift is dropped.
        /// </summary>
        private void moveArm(int i, GameTime gameTime)
        {
            armMoved[i] = true;

            oldArmMovement[i] = armMovement[i];

            armMovement[i] = (i == 0 ? current.ThumbSticks.Left : current.ThumbSticks.Right) * armAccelerationMax;
            wristJoints[i].X += armMovement[i].X;
            wristJoints[i].Y -= armMovement[i].Y;

            elbowToWrist = wristJoints[i] - elbowJoints[i];
            elbowToWristLength = (int)elbowToWrist.Length();
            if ((int)elbowToWrist.Length() != jointSpacing && elbowToWrist != Vector2.Zero)
            {
                elbowToWrist.Normalize();
                elbowToWrist *= jointSpacing;
                elbowJoints[i].X = wristJoints[i].X - elbowToWrist.X;
                elbowJoints[i].Y = wristJoints[i].Y - elbowToWrist.Y;
            }

            shoulderToElbow = elbowJoints[i] - shoulderJoints[i];
            shoulderToElbowLength = (int)shoulderToElbow.Length();
            if ((int)shoulderToElbow.Length() != jointSpacing && shoulderToElbow != Vector2.Zero)
            {
                shoulderToElbow.Normalize();
                shoulderToElbow *= jointSpacing;
                shoulderJoints[i].X = elbowJoints[i].X - shoulderToElbow.X;
                shoulderJoints[i].Y = elbowJoints[i].Y - shoulderToElbow.Y;
            }

            if (rightFootDown || leftFootDown) // Important
            {
                if ((rightFootDown && !leftFootDown) || (leftFootDown && !rightFootDown))
                {
                    bodyAxis.X = shoulderJoints[i].X + (i == 0 ? halfShoulderWidth : -halfShoulderWidth);
                    bodyAxis.Y = shoulderJoints[i].Y + jointSpacing;

                    // An axis within one segment of the floor is set to the floor line; the later
                    // coordinateBody pass lifts it back to one segment above.
                    if (bodyAxis.Y + jointSpacing > floor)
                        bodyAxis.Y = floor;
                }
            }
        }

        /// <summary>
        /// Same with a movement vector given in pixels; Y is subtracted, so positive values lift.
        /// Knockdown, getUp and the crowd cheers use it.
        /// </summary>
        private void moveArm(int i, GameTime gameTime, Vector2 movement)
        {
            armMoved[i] = true;

            oldArmMovement[i] = armMovement[i];

            armMovement[i] = movement;
            wristJoints[i].X += armMovement[i].X;
            wristJoints[i].Y -= armMovement[i].Y;

            elbowToWrist = wristJoints[i] - elbowJoints[i];
            elbowToWristLength = (int)elbowToWrist.Length();
            if ((int)elbowToWrist.Length() != jointSpacing && elbowToWrist != Vector2.Zero)
            {
                elbowToWrist.Normalize();
                elbowToWrist *= jointSpacing;
                elbowJoints[i].X = wristJoints[i].X - elbowToWrist.X;
                elbowJoints[i].Y = wristJoints[i].Y - elbowToWrist.Y;
            }

            shoulderToElbow = elbowJoints[i] - shoulderJoints[i];
            shoulderToElbowLength = (int)shoulderToElbow.Length();
            if ((int)shoulderToElbow.Length() != jointSpacing && shoulderToElbow != Vector2.Zero)
            {
                shoulderToElbow.Normalize();
                shoulderToElbow *= jointSpacing;
                shoulderJoints[i].X = elbowJoints[i].X - shoulderToElbow.X;
                shoulderJoints[i].Y = elbowJoints[i].Y - shoulderToElbow.Y;
            }

            if (rightFootDown || leftFootDown) // Important
            {
                if ((rightFootDown && !leftFootDown) || (leftFootDown && !rightFootDown))
                {

                    bodyAxis.X = shoulderJoints[i].X + (i == 0 ? halfShoulderWidth : -halfShoulderWidth);
                    bodyAxis.Y = shoulderJoints[i].Y + jointSpacing;

                    if (bodyAxis.Y + jointSpacing > floor)
                        bodyAxis.Y = floor;
                }
            }
        }

        /// <summary>
        /// Restores leg segments to jointSpacing from the hips down. The knee is first put
        /// jointSpacing from the hip. A lifted foot then has its ankle hung jointSpacing beyond the
        /// knee. A planted foot stays put and the knee is moved to jointSpacing from the ankle
        /// instead, so for a planted leg the ankle position wins over the hip-to-knee length.
        /// </summary>
        private void normaliseLegJointSimple()
        {
            for (int i = 0; i < 2; i++)
            {
                hipToKnee = hipJoints[i] - kneeJoints[i];
                hipToKneeLength = (int)hipToKnee.Length();
                if ((int)hipToKnee.Length() != jointSpacing && hipToKnee != Vector2.Zero)
                {
                    hipToKnee.Normalize();
                    hipToKnee *= jointSpacing;
                    kneeJoints[i].X = hipJoints[i].X - hipToKnee.X;
                    kneeJoints[i].Y = hipJoints[i].Y - hipToKnee.Y;
                }

                if ((i == 0 && !leftFootDown) || (i == 1 && !rightFootDown))
                {
                    kneeToAnkle = kneeJoints[i] - ankleJoints[i];
                    kneeToAnkleLength = (int)kneeToAnkle.Length();
                    if ((int)kneeToAnkle.Length() != jointSpacing && kneeToAnkle != Vector2.Zero)
                    {
                        kneeToAnkle.Normalize();
                        kneeToAnkle *= jointSpacing;
                        ankleJoints[i].X = kneeJoints[i].X - kneeToAnkle.X;
                        ankleJoints[i].Y = kneeJoints[i].Y - kneeToAnkle.Y;
                    }
                }
                else
                {
                    kneeToAnkle = kneeJoints[i] - ankleJoints[i];
                    kneeToAnkleLength = (int)kneeToAnkle.Length();
                    if ((int)kneeToAnkle.Length() != jointSpacing && kneeToAnkle != Vector2.Zero)
                    {
                        kneeToAnkle.Normalize();
                        kneeToAnkle *= jointSpacing;
                        kneeJoints[i].X = ankleJoints[i].X + kneeToAnkle.X;
                        kneeJoints[i].Y = ankleJoints[i].Y + kneeToAnkle.Y;
                    }
                }
            }
        }

        /// <summary>
        /// Pulls each elbow to jointSpacing from its shoulder and each wrist to jointSpacing from
        /// its elbow, along their current directions. It then places the hand half a segment beyond
        /// the wrist along the forearm. Example: elbow (0, 0) and wrist (0, 100) give a forearm
        /// direction that, scaled to 50, puts the hand at (0, 150).
        /// </summary>
        private void normailiseArmJoint()
        {
            for (int i = 0; i < 2; i++)
            {
                shoulderToElbow = shoulderJoints[i] - elbowJoints[i];
                shoulderToElbowLength = (int)shoulderToElbow.Length();
                if ((int)shoulderToElbow.Length() != jointSpacing && shoulderToElbow != Vector2.Zero)
                {
                    shoulderToElbow.Normalize();
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[i].X = shoulderJoints[i].X - shoulderToElbow.X;
                    elbowJoints[i].Y = shoulderJoints[i].Y - shoulderToElbow.Y;
                }
                elbowToWrist = elbowJoints[i] - wristJoints[i];
                elbowToWristLength = (int)elbowToWrist.Length();
                if ((int)elbowToWrist.Length() != jointSpacing && elbowToWrist != Vector2.Zero)
                {
                    elbowToWrist.Normalize();
                    elbowToWrist *= jointSpacing;
                    wristJoints[i].X = elbowJoints[i].X - elbowToWrist.X;
                    wristJoints[i].Y = elbowJoints[i].Y - elbowToWrist.Y;
                }

                elbowToWrist = elbowJoints[i] - wristJoints[i];
                if (elbowToWrist != Vector2.Zero)
                {
                    elbowToWrist.Normalize();
                    elbowToWrist *= jointSpacing / 2;
                    hands[i].X = wristJoints[i].X - elbowToWrist.X;
                    hands[i].Y = wristJoints[i].Y - elbowToWrist.Y;
                }
            }
        }
        #endregion
        #region KnockDown
        private void knockDownPlayer(Vector2 impact)
        {
            bodyAxisRotationSpeed = baseBodyAxisRotationSpeed;
            if (impactVect.Y == 0)
            {
                impactVect.Y--;
            }
            impactVect = impact;
            fallingRight = impactVect.X > 0;
            state = State.knockdown;
            timer = baseTime;

            selectFaceKnockDown();
        }

        /// <summary>
        /// Starts a fall. It stores the velocity and rotation speed, records the fall side from the
        /// impact's X, switches to knockdown with an 80-ms gravity timer, and shows the knockdown
        /// face.
        /// </summary>
        private void knockDownPlayer(Vector2 impact, float rotationSpeed)
        {
            bodyAxisRotationSpeed = rotationSpeed;
            impactVect = impact;
            fallingRight = impactVect.X > 0;
            state = State.knockdown;
            timer = baseTime;

            selectFaceKnockDown();
        }

        /// <summary>
        /// Runs the fall in three phases. While impactVect.Y is non-zero the body flies: gravity
        /// grows, the axis moves by gravity and impactVect, and the limbs are dragged. Each time
        /// the axis comes within a segment of the floor the velocity halves and its Y turns upward.
        /// Once Y has died, the limbs keep falling until all ankles and wrists reach the floor, and
        /// then the state becomes getUp. Throughout, the torso turns toward a quarter turn.
        /// </summary>
        private void updateKnockDown(GameTime gametime)
        {
            //Player falling to temporary floor and bouncing if present
            if (impactVect.Y != 0)
            {
                timer -= gametime.ElapsedGameTime.Milliseconds;

                if (timer <= 0)
                {
                    timer = baseTime;
                    // Gravity stops growing once gravity plus the vertical impact reaches
                    // maxGravity, which caps the combined drop per frame.
                    if (impactVect.Y + gravity < maxGravity)
                    {
                        gravity++;
                    }
                }
                bodyAxis.Y += gravity;

                // impactVect adds both the horizontal drift and the bounce's vertical velocity.
                bodyAxis += impactVect;

                moveLeg(0, gametime, new Vector2(0, impactVect.Y - gravity));
                moveLeg(1, gametime, new Vector2(0, impactVect.Y - gravity));
                moveArm(0, gametime, new Vector2(impactVect.X, impactVect.Y - gravity));
                moveArm(1, gametime, new Vector2(impactVect.X, impactVect.Y - gravity));
                // Bounce trace: a vertical impact of 5 becomes −2.5, −1.25, −0.625, −0.3125,
                // −0.156 and −0.078 at successive contacts, and is zeroed at the seventh because
                // values under 0.1 are cut to 0. X halves in the same way.
                if (bodyAxis.Y + jointSpacing > floor)
                {
                    gravity = 0;
                    if (Math.Abs(impactVect.X) < 0.1f)
                    {
                        impactVect.X = 0;
                    }
                    else
                    {
                        impactVect.X *= 0.5f;
                    }
                    if (Math.Abs(impactVect.Y) < 0.1f)
                    {
                        impactVect.Y = 0;
                    }
                    else
                    {
                        if (impactVect.Y > 0)
                        {
                            impactVect.Y = -impactVect.Y;
                        }
                        impactVect.Y *= 0.5f;
                    }
                }
            }
            //Player falling through floor
            else if (ankleJoints[0].Y < floor || ankleJoints[1].Y < floor || wristJoints[0].Y < floor || wristJoints[1].Y < floor)
            {
                timer -= gametime.ElapsedGameTime.Milliseconds;

                if (timer <= 0)
                {
                    timer = baseTime;
                    if (gravity < maxGravity)
                    {
                        gravity++;
                    }
                }
                // Second phase: the axis no longer falls on its own. Each limb is pushed down by
                // the gravity speed (moveLeg and moveArm subtract Y) until all four ends are on
                // the floor.
                moveLeg(0, gametime, new Vector2(0, -gravity));
                moveLeg(1, gametime, new Vector2(0, -gravity));
                moveArm(0, gametime, new Vector2(0, -gravity));
                moveArm(1, gametime, new Vector2(0, -gravity));
            }
            else
            {
                // Settled: gravity is cleared and control passes to getUp. The resting face
                // returns only with health left, so a player at 0 keeps the knockdown face.
                gravity = 0;
                timer = 0;
                state = State.getUp;
                if (health > 0)
                {
                    returnToNormalFace();
                }
            }

            // The torso turns by the rotation speed until its angle reaches about a quarter turn
            // (1.57 rad) toward the fall side.
            if (Math.Abs(bodyAxisRotation) < 1.57f)
            {
                bodyAxisRotation += fallingRight ? bodyAxisRotationSpeed : -bodyAxisRotationSpeed;
            }



            // Clamps to the floor, then unplants both feet and stops sway, so nothing anchors or
            // shakes the falling body.
            floorCollisionDetection();
            rightFootDown = false;
            leftFootDown = false;
            wobble = false;
        }
        #endregion
        #region Knock back
        /// <summary>
        /// Starts a sideways slide toward the side given by impact.X. Only the X of impactVect
        /// changes.
        /// </summary>
        private void knockBack(Vector2 impact)
        {
            impactVect.X = impact.X;
            state = State.jump;
            timer = 320;
        }

        /// <summary>
        /// Slides the axis and both ankles knockBackStrength (20) pixels per frame toward the
        /// stored side, with feet unplanted. It returns to ready as soon as either stick is no
        /// longer past 0.5 that way, and ends with the usual coordinateBody and normalise passes.
        /// </summary>
        private void updateKnockBack(GameTime gametime)
        {
            rightFootDown = false;
            leftFootDown = false;

            if (impactVect.X > 0)
            {
                bodyAxis.X += knockBackStrength;
                ankleJoints[0].X += knockBackStrength;
                ankleJoints[1].X += knockBackStrength;
                if (current.ThumbSticks.Left.X < 0.5f || current.ThumbSticks.Right.X < 0.5f)
                {
                    state = State.ready;
                }
            }
            else
            {
                bodyAxis.X -= knockBackStrength;
                ankleJoints[0].X -= knockBackStrength;
                ankleJoints[1].X -= knockBackStrength;
                if (current.ThumbSticks.Left.X > -0.5f || current.ThumbSticks.Right.X > -0.5f)
                {
                    state = State.ready;
                }
            }
            coordinateBody(gametime);
            normailiseArmJoint();
            normaliseLegJointSimple();
        }
        #endregion
        #region getUp
        /// <summary>
        /// Three-stage recovery. Stage 0 turns the torso back by 0.06 rad per call while pushing
        /// the arms; from 1.57 it takes 26 calls to reach 0.01. Stage 1 lets the body drop with
        /// gravity and pushes both wrists 30 pixels down per call, until both reach the floor or 2
        /// seconds pass. Stage 2 spreads arms and legs and, with a foot planted, lifts the axis
        /// ever faster while moving the centre of gravity toward the anchor, until the player is
        /// high and balanced or 2 seconds pass.
        /// </summary>
        private void updateGetUp(GameTime gameTime)
        {
            switch (stage)
            {
                case 0:
                    if (Math.Abs(bodyAxisRotation) > 0.06)
                    {
                        if (bodyAxisRotation < 0)
                        {
                            bodyAxisRotation += 0.06f;
                            moveArm(0, gameTime, new Vector2(0, -armAccelerationMax));
                            moveArm(1, gameTime, new Vector2(armAccelerationMax, armAccelerationMax));
                        }
                        else
                        {
                            bodyAxisRotation -= 0.06f;
                            moveArm(0, gameTime, new Vector2(-armAccelerationMax, armAccelerationMax));
                            moveArm(1, gameTime, new Vector2(0, -armAccelerationMax));
                        }
                    }
                    else
                    {
                        stage++;
                        timer = 2000;
                    }
                    break;
                case 1:
                    applyGravity(gameTime);
                    // moveArm subtracts Y, so −30 moves each wrist 30 pixels down. The zero leg
                    // moves only re-run the knee and hip chain.
                    moveArm(0, gameTime, new Vector2(0, -armAccelerationMax));
                    moveArm(1, gameTime, new Vector2(0, -armAccelerationMax));
                    moveLeg(0, gameTime, Vector2.Zero);
                    moveLeg(1, gameTime, Vector2.Zero);

                    floorCollisionDetection();

                    timer -= gameTime.ElapsedGameTime.Milliseconds;
                    if (timer <= 0 || (wristJoints[0].Y >= floor && wristJoints[1].Y >= floor))
                    {
                        stage++;
                        timer = 2000;
                    }
                    break;
                case 2:
                    moveArm(0, gameTime, new Vector2(-armAccelerationMax, -armAccelerationMax));
                    moveArm(1, gameTime, new Vector2(armAccelerationMax, -armAccelerationMax));

                    // Unplanted feet slide 10 pixels outward per call, and the −0.5 Y nudges them
                    // down half a pixel.
                    moveLeg(0, gameTime, new Vector2(-10, -bodyAxisSpeed));
                    moveLeg(1, gameTime, new Vector2(10, -bodyAxisSpeed));

                    floorCollisionDetection();

                    if (rightFootDown || leftFootDown)
                    {
                        // The rising speed grows by 0.5 per call, so the axis climbs 0.5, 1, 1.5 …
                        // pixels, about 105 pixels after 20 calls. X moves by the same amount away
                        // from the centre's side, which brings the centre of gravity back toward
                        // the anchor.
                        bodyAxis.Y -= bodyAxisSpeed;
                        bodyAxisSpeed += 0.5f;

                        bodyAxis.X -= anchor.X < centreOfGravity.X ? bodyAxisSpeed : -bodyAxisSpeed;
                    }

                    timer -= gameTime.ElapsedGameTime.Milliseconds;
                    // Done when the 2-second limit runs out, or when the axis is more than 1.5
                    // segments above the floor and the centre and anchor lengths from the origin
                    // differ by under 10. Both points share the axis Y, so that test tracks their
                    // horizontal gap. Rotation, speed and stage are reset for the next fall.
                    if (timer <= 0 || (bodyAxis.Y < floor - jointSpacing * 1.5f && Math.Abs(centreOfGravity.Length() - anchor.Length()) < 10))
                    {
                        bodyAxisRotation = 0;
                        bodyAxisSpeed = 0.5f;
                        stage = 0;
                        state = State.ready;
                    }
                    break;
            }
        }
        #endregion
        #region Animation
        /// <summary>
        /// Converts the joints into sprite placement: head, hair and eye positions, the torso
        /// rectangle, and for each side the trainer, shin, thigh, hand, forearm and upper-arm
        /// rectangles with their rotations; it then moves the shadow. Rectangles are stored as
        /// top-left corners. Rotations use Atan2(−dx, dy), which is 0 for a segment hanging
        /// straight down and −π/2 for one pointing right.
        /// </summary>
        private void updateAnimation()
        {
            //Head
            headRect.X = (int)(headVect.X - headRect.Width / 2);
            headRect.Y = (int)(headVect.Y - headRect.Height / 2);
            // Hair top-left is the head centre minus half a hair frame, scaled for crowd members.
            hairVect.X = headRect.Center.X - hairFrameWidth / 2 * crowdScale;
            hairVect.Y = headRect.Center.Y - hairFrameHeight / 2 * crowdScale;
            // The eyes sit at fixed pixel offsets inside the head frame: 33 from the left and 61
            // from the top for the left eye, with the right eye mirrored from the head's right
            // edge.
            eyeVects[0].X = headRect.X + 33;
            eyeVects[0].Y = headRect.Y + 61;
            eyeVects[1].X = headRect.Right - (eye.Width + 33);
            eyeVects[1].Y = headRect.Y + 61;

            // Runs after the eye positions are set, since it aims from them.
            calculateEyeRotation();

            //Body
            torsoRect.X = (int)(bodyAxis.X - torsoRect.Width / 2);
            // Torso rectangle centred on the axis.
            torsoRect.Y = (int)(bodyAxis.Y - torsoRect.Height / 2);

            for (int i = 0; i < 2; i++)
            {
                #region Feet
                // A planted shoe lies flat; a lifted one turns with the shin.
                if (i == 0)
                {
                    if (leftFootDown)
                    {
                        trainerRotation[i] = 0;
                    }
                    else
                    {
                        kneeToAnkle = ankleJoints[i] - kneeJoints[i]; // depends on above
                        trainerRotation[i] = (float)Math.Atan2(-kneeToAnkle.X, kneeToAnkle.Y); // depends on above
                    }
                }
                else
                {
                    if (rightFootDown)
                    {
                        trainerRotation[i] = 0;
                    }
                    else
                    {
                        kneeToAnkle = ankleJoints[i] - kneeJoints[i]; // depends on above
                        trainerRotation[i] = (float)Math.Atan2(-kneeToAnkle.X, kneeToAnkle.Y); // depends on above
                    }
                }

                // Shoe rectangle centred on the ankle; the trainer matrix below uses that centre.
                trainerRect[i].X = (int)(ankleJoints[i].X - trainerRect[i].Width / 2);
                trainerRect[i].Y = (int)(ankleJoints[i].Y - trainerRect[i].Height / 2);
                // The matrix moves the trainer's centre to the origin, rotates it, and then moves
                // it to the rectangle centre, where it is drawn. Callers can then map texture
                // pixels to world space with it.
                trainerTransforms[i] = Matrix.CreateTranslation(new Vector3(-trainersOrigin, 0)) * Matrix.CreateRotationZ(trainerRotation[i]) * 
                    Matrix.CreateTranslation(new Vector3(new Vector2(trainerRect[i].Center.X, trainerRect[i].Center.Y), 0));

                // Limb rectangles are offset from their joint by half the width and a quarter of
                // the height. The draw calls shift them back by the same amounts and use that
                // point as the pivot, so each limb rotates about its joint.
                lowerLegRect[i].X = (int)(kneeJoints[i].X - lowerLegRect[i].Width / 2);
                lowerLegRect[i].Y = (int)(kneeJoints[i].Y - lowerLegRect[i].Height / 4);
                kneeToAnkle = ankleJoints[i] - kneeJoints[i]; // depends on above
                lowerLegRotation[i] = (float)Math.Atan2(-kneeToAnkle.X, kneeToAnkle.Y); // depends on above

                upperLegRect[i].X = (int)(hipJoints[i].X - upperLegRect[i].Width / 2);
                upperLegRect[i].Y = (int)(hipJoints[i].Y - upperLegRect[i].Height / 4);
                hipToKnee = kneeJoints[i] - hipJoints[i]; // depends on above
                upperLegRotation[i] = (float)Math.Atan2(-hipToKnee.X, hipToKnee.Y); // depends on above
                #endregion
                #region Arms
                // Hand rectangle centred on the hand point; draw turns it with the forearm.
                handRect[i].X = (int)(hands[i].X - handRect[i].Width / 2);
                handRect[i].Y = (int)(hands[i].Y - handRect[i].Height / 2);

                lowerArmRect[i].X = (int)(elbowJoints[i].X - lowerArmRect[i].Width / 2);
                lowerArmRect[i].Y = (int)(elbowJoints[i].Y - lowerArmRect[i].Height / 4);
                elbowToWrist = wristJoints[i] - elbowJoints[i]; // depends on above
                lowerArmRotation[i] = (float)Math.Atan2(-elbowToWrist.X, elbowToWrist.Y); // depends on above

                upperArmRect[i].X = (int)(shoulderJoints[i].X - upperArmRect[i].Width / 2);
                upperArmRect[i].Y = (int)(shoulderJoints[i].Y - upperArmRect[i].Height / 4);
                shoulderToElbow = elbowJoints[i] - shoulderJoints[i]; // depends on above
                upperArmRotation[i] = (float)Math.Atan2(-shoulderToElbow.X, shoulderToElbow.Y); // depends on above
                #endregion
            }
            // updateShadow reads handRect, so it must follow the hand placement above.
            updateShadow();
        }
        /// <summary>
        /// Draws the shadow first so the body covers it, then torso skin with pelvis and top
        /// clothing, head, eyes and hair, both arms with sleeves and hands, both legs with clothing
        /// and layered shoes, and the balance meter. Each sprite's rectangle is shifted by its
        /// pivot offset for the Draw call and shifted back afterwards. SpriteBatch puts the origin
        /// at the destination's X and Y, while the stored rectangles hold top-left corners that the
        /// shadow code reads.
        /// </summary>
        public void draw()
        {
            drawShadow();

            // Shifts to the torso centre for the rotated draw; undone below.
            torsoRect.X += torsoRect.Width / 2;
            torsoRect.Y += torsoRect.Height / 2;
            Game1.spriteBatch.Draw(torso, torsoRect, null, skinColor, bodyAxisRotation, new Vector2(torsoRect.Width / 2, torsoRect.Height / 2), SpriteEffects.None, 0);

            Game1.spriteBatch.Draw(pelvisClothes, torsoRect, pelvisClothesSourceRect, pelvisClothColor, bodyAxisRotation, new Vector2(torsoRect.Width / 2, torsoRect.Height / 2), SpriteEffects.None, 0);
            Game1.spriteBatch.Draw(torsoClothes, torsoRect, torsoClothesSourceRect, torsoClothColor, bodyAxisRotation, new Vector2(torsoRect.Width / 2, torsoRect.Height / 2), SpriteEffects.None, 0);

            torsoRect.X -= torsoRect.Width / 2;
            torsoRect.Y -= torsoRect.Height / 2;

            headRect.X += headRect.Width / 2;
            headRect.Y += headRect.Height / 2;
            Game1.spriteBatch.Draw(head, headRect, headSourceRect, skinColor, bodyAxisRotation, new Vector2(headRect.Width / 2, headRect.Height / 2), headFlip, 0);
            headRect.X -= headRect.Width / 2;
            headRect.Y -= headRect.Height / 2;
            // Eyes are drawn about their centre, so the top-left is moved by half the eye size for
            // the call.
            eyeVects[0].X += eye.Width / 2;
            eyeVects[0].Y += eye.Height / 2;
            Game1.spriteBatch.Draw(eye, eyeVects[0], null, Color.White, eyeRotation[0], eyeOrigin, 1, SpriteEffects.None, 0);
            eyeVects[0].X -= eye.Width / 2;
            eyeVects[0].Y -= eye.Height / 2;
            eyeVects[1].X += eye.Width / 2;
            eyeVects[1].Y += eye.Height / 2;
            Game1.spriteBatch.Draw(eye, eyeVects[1], null, Color.White, eyeRotation[1], eyeOrigin, 1, SpriteEffects.None, 0);
            eyeVects[1].X -= eye.Width / 2;
            eyeVects[1].Y -= eye.Height / 2;
            hairVect.X += hairFrameWidth / 2;
            hairVect.Y += hairFrameHeight / 2;
            // When Game1.easterEgg is set, the hair is drawn untinted.
            Game1.spriteBatch.Draw(hair, hairVect, hairSourceRect, Game1.easterEgg ? Color.White : hairColor, bodyAxisRotation, hairOrigin, 1, headFlip, 0);
            hairVect.X -= hairFrameWidth / 2;
            hairVect.Y -= hairFrameHeight / 2;
            //Limbs
            #region Arms

            upperArmRect[0].X += upperArmRect[0].Width / 2;
            upperArmRect[0].Y += upperArmRect[0].Height / 4;
            Game1.spriteBatch.Draw(upperArm, upperArmRect[0], null, skinColor, upperArmRotation[0], new Vector2(upperArmRect[0].Width / 2, upperArmRect[0].Height / 4), SpriteEffects.None, 0);
            Game1.spriteBatch.Draw(upperArmClothes, upperArmRect[0], upperArmClothesSourceRect, upperArmClothColor, upperArmRotation[0], new Vector2(upperArmRect[0].Width / 2, upperArmRect[0].Height / 4), SpriteEffects.None, 0);
            upperArmRect[0].X -= upperArmRect[0].Width / 2;
            upperArmRect[0].Y -= upperArmRect[0].Height / 4;

            upperArmRect[1].X += upperArmRect[1].Width / 2;
            upperArmRect[1].Y += upperArmRect[1].Height / 4;
            Game1.spriteBatch.Draw(upperArm, upperArmRect[1], null, skinColor, upperArmRotation[1], new Vector2(upperArmRect[1].Width / 2, upperArmRect[1].Height / 4), SpriteEffects.None, 0);
            Game1.spriteBatch.Draw(upperArmClothes, upperArmRect[1], upperArmClothesSourceRect, upperArmClothColor, upperArmRotation[1], new Vector2(upperArmRect[1].Width / 2, upperArmRect[1].Height / 4), SpriteEffects.None, 0);
            upperArmRect[1].X -= upperArmRect[1].Width / 2;
            upperArmRect[1].Y -= upperArmRect[1].Height / 4;

            lowerArmRect[0].X += lowerArmRect[0].Width / 2;
            lowerArmRect[0].Y += lowerArmRect[0].Height / 4;
            Game1.spriteBatch.Draw(lowerArm, lowerArmRect[0], null, skinColor, lowerArmRotation[0], new Vector2(lowerArmRect[0].Width / 2, lowerArmRect[0].Height / 4), SpriteEffects.None, 0);
            Game1.spriteBatch.Draw(foreArmClothes, lowerArmRect[0], foreArmClothesSourceRect, foreArmClothColor, lowerArmRotation[0], new Vector2(lowerArmRect[0].Width / 2, lowerArmRect[0].Height / 4), SpriteEffects.None, 0);
            lowerArmRect[0].X -= lowerArmRect[0].Width / 2;
            lowerArmRect[0].Y -= lowerArmRect[0].Height / 4;

            lowerArmRect[1].X += lowerArmRect[1].Width / 2;
            lowerArmRect[1].Y += lowerArmRect[1].Height / 4;
            Game1.spriteBatch.Draw(lowerArm, lowerArmRect[1], null, skinColor, lowerArmRotation[1], new Vector2(lowerArmRect[1].Width / 2, lowerArmRect[1].Height / 4), SpriteEffects.None, 0);
            Game1.spriteBatch.Draw(foreArmClothes, lowerArmRect[1], foreArmClothesSourceRect, foreArmClothColor, lowerArmRotation[1], new Vector2(lowerArmRect[1].Width / 2, lowerArmRect[1].Height / 4), SpriteEffects.None, 0);
            lowerArmRect[1].X -= lowerArmRect[1].Width / 2;
            lowerArmRect[1].Y -= lowerArmRect[1].Height / 4;
            handRect[0].X += handRect[0].Width / 2;
            handRect[0].Y += handRect[0].Height / 2;
            Game1.spriteBatch.Draw(hand, handRect[0], null, skinColor, lowerArmRotation[0], handOrigin, SpriteEffects.None, 0);
            handRect[0].X -= handRect[0].Width / 2;
            handRect[0].Y -= handRect[0].Height / 2;
            handRect[1].X += handRect[1].Width / 2;
            handRect[1].Y += handRect[1].Height / 2;
            Game1.spriteBatch.Draw(hand, handRect[1], null, skinColor, lowerArmRotation[1], handOrigin, SpriteEffects.None, 0);
            handRect[1].X -= handRect[1].Width / 2;
            handRect[1].Y -= handRect[1].Height / 2;
            #endregion

            //Legs
            foreach (SpriteEffects spriteEffects in new SpriteEffects[] { SpriteEffects.None, SpriteEffects.FlipHorizontally })
            {
                // Index 0 is drawn with SpriteEffects.None and index 1 with FlipHorizontally. The
                // flip is applied only to the upper-leg clothing, mirroring the garment on the
                // second thigh.
                upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].X += upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2;
                upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Y += upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 4;
                Game1.spriteBatch.Draw(upperLeg, upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1], null, skinColor,
                    upperLegRotation[spriteEffects == SpriteEffects.None ? 0 : 1], new Vector2(upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2, upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 4), SpriteEffects.None, 0);
                Game1.spriteBatch.Draw(upperLegClothes, upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1], upperLegClothesSourceRect, upperLegClothColor,
                    upperLegRotation[spriteEffects == SpriteEffects.None ? 0 : 1], new Vector2(upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2, upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 4), spriteEffects, 0);
                upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].X -= upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2;
                upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Y -= upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 4;

                lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].X += lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2;
                lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Y += lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 4;
                Game1.spriteBatch.Draw(lowerLeg, lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1], null, skinColor, 
                    lowerLegRotation[spriteEffects == SpriteEffects.None ? 0 : 1], new Vector2(lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2, lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 4), SpriteEffects.None, 0);
                Game1.spriteBatch.Draw(lowerLegClothes, lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1], lowerLegClothesSourceRect, lowerLegClothColor, 
                    lowerLegRotation[spriteEffects == SpriteEffects.None ? 0 : 1], new Vector2(lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2, lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 4), SpriteEffects.None, 0);
                lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].X -= lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2;
                lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Y -= lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 4;

                trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].X += trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2;
                trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Y += trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 2;
                // Three trainer layers in order: the untinted base frame, the base colour, then
                // the pattern colour.
                Game1.spriteBatch.Draw(trainers, trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1], trainersBaseSourceRect, Color.White, 
                    trainerRotation[spriteEffects == SpriteEffects.None ? 0 : 1], new Vector2(trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2, trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 2), SpriteEffects.None, 0);
                Game1.spriteBatch.Draw(trainers, trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1], trainersPatternSourceRect, trainersBaseColor, 
                    trainerRotation[spriteEffects == SpriteEffects.None ? 0 : 1], new Vector2(trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2, trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 2), SpriteEffects.None, 0);
                Game1.spriteBatch.Draw(trainers, trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1], trainersPattern2SourceRect, trainersPatternColor, 
                    trainerRotation[spriteEffects == SpriteEffects.None ? 0 : 1], new Vector2(trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2, trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 2), SpriteEffects.None, 0);
                trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].X -= trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2;
                trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Y -= trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 2;
            }

            //GUI
            if (Game1.balanceActive)
            {
                // Drawn last so the meter sits on top of the body.
                drawBalance();
            }
        }
        #endregion
        #region Shadow Methods
        /// <summary>
        /// Runs updateAnimation first so the hand and trainer rectangles reflect the current pose.
        /// It then spans the shadow from the left hand's X to the right hand's right edge at floor
        /// level, half a shoe tall. Example: hands at X 400 and 880, with a 40-wide right hand,
        /// give a width of 520.
        /// </summary>
        private void setUpShadow()
        {
            updateAnimation();
            shadowRect.X = handRect[0].X;
            shadowRect.Y = Game1.floor;
            shadowRect.Width = Math.Abs(handRect[0].X - handRect[1].Right);
            shadowRect.Height = trainerRect[0].Height / 2;
        }

        private void updateShadow()
        {
            // Only X follows the left hand; width and height stay as setUpShadow left them.
            shadowRect.X = handRect[0].X;
        }

        private void drawShadow()
        {
            // Uses the shared shadow texture and colour from Game1.
            Game1.spriteBatch.Draw(Game1.shadow, shadowRect, Game1.shadowColor);
        }

        /// <summary>
        /// Sizes the per-part shadow rectangles from the shared textures, so the textured
        /// constructor must have stored them first.
        /// </summary>
        private void initialiseShadowRects()
        {
            shadowHeadRect = new Rectangle(0, 0, headFrameWidth, headFrameHeight);
            shadowHairRect = new Rectangle(0, 0, hairFrameWidth, hairFrameHeight);
            shadowTorsoRect = new Rectangle(0, 0, torso.Width, torso.Height);
            shadowLowerLegRects[0] = new Rectangle(0, 0, lowerLeg.Width, lowerLeg.Height);
            shadowLowerLegRects[1] = new Rectangle(0, 0, lowerLeg.Width, lowerLeg.Height);
            shadowUpperLegRects[0] = new Rectangle(0, 0, upperLeg.Width, upperLeg.Height);
            shadowUpperLegRects[1] = new Rectangle(0, 0, upperLeg.Width, upperLeg.Height);
            shadowHandRects[0] = new Rectangle(0, 0, hand.Width, hand.Height);
            shadowHandRects[1] = new Rectangle(0, 0, hand.Width, hand.Height);
            shadowForeArmRects[0] = new Rectangle(0, 0, lowerArm.Width, lowerArm.Height);
            shadowForeArmRects[1] = new Rectangle(0, 0, lowerArm.Width, lowerArm.Height);
            shadowUpperArmRects[0] = new Rectangle(0, 0, upperArm.Width, upperArm.Height);
            shadowUpperArmRects[1] = new Rectangle(0, 0, upperArm.Width, upperArm.Height);
        }

        private void updateShadowAnimation2()
        {
            for (int i = 0; i < 2; i++)
            {
                shadowTrainerRects[i].X = (int)(ankleJoints[i].X - shadowTrainerRects[i].Width / 2);
                shadowTrainerRects[i].Y = (int)(ankleJoints[i].Y - shadowTrainerRects[i].Height / 20);

                shadowLowerLegRects[i].X = (int)(kneeJoints[i].X - shadowLowerLegRects[i].Width / 2);
                shadowLowerLegRects[i].Y = shadowTrainerRects[i].Y - shadowLowerLegRects[i].Height;
                kneeToAnkle = ankleJoints[i] - kneeJoints[i]; // depends on above
                lowerLegRotation[i] = (float)Math.Atan2(-kneeToAnkle.X, kneeToAnkle.Y); // depends on above

                shadowUpperLegRects[i].X = (int)(hipJoints[i].X - shadowUpperLegRects[i].Width / 2);
                shadowUpperLegRects[i].Y = shadowLowerLegRects[i].Y - shadowUpperLegRects[i].Height;
                hipToKnee = kneeJoints[i] - hipJoints[i]; // depends on above
                upperLegRotation[i] = (float)Math.Atan2(-hipToKnee.X, hipToKnee.Y); // depends on above

                shadowHandRects[i].X = (int)(hands[i].X - shadowHandRects[i].Width / 2);
                shadowHandRects[i].Y = (int)(hands[i].Y - shadowHandRects[i].Height / 20);

                shadowForeArmRects[i].X = (int)(elbowJoints[i].X - shadowForeArmRects[i].Width / 2);
                shadowForeArmRects[i].Y = (int)(elbowJoints[i].Y - shadowForeArmRects[i].Height / 40);
                elbowToWrist = wristJoints[i] - elbowJoints[i]; // depends on above
                lowerArmRotation[i] = (float)Math.Atan2(-elbowToWrist.X, elbowToWrist.Y); // depends on above

                shadowUpperArmRects[i].X = (int)(shoulderJoints[i].X - shadowUpperArmRects[i].Width / 2);
                shadowUpperArmRects[i].Y = (int)(shoulderJoints[i].Y - shadowUpperArmRects[i].Height / 40);
                shoulderToElbow = elbowJoints[i] - shoulderJoints[i]; // depends on above
                upperArmRotation[i] = (float)Math.Atan2(-shoulderToElbow.X, shoulderToElbow.Y); // depends on above
            }

            shadowHeadRect.X = (int)(headVect.X - shadowHeadRect.Width / 2);
            shadowHeadRect.Y = (int)(headVect.Y - shadowHeadRect.Height / 40);
            shadowHairRect.X = (int)(shadowHeadRect.Center.X - hairFrameWidth / 2 * crowdScale);
            shadowHairRect.Y = (int)(shadowHeadRect.Center.Y - hairFrameHeight / 40 * crowdScale);
            shadowTorsoRect.X = (int)(bodyAxis.X - shadowTorsoRect.Width / 2);
            shadowTorsoRect.Y = (int)(bodyAxis.Y - shadowTorsoRect.Height / 40);
        }

        private void updateShadowAnimation()
        {
            shadowHeadVect.X = headVect.X;
            shadowHeadVect.Y = Game1.floor - Math.Abs(Game1.floor - headVect.Y) * shadowSize;
            shadowBodyAxis.X = bodyAxis.X;
            shadowBodyAxis.Y = Game1.floor - Math.Abs(Game1.floor - bodyAxis.Y) * shadowSize;

            for (int i = 0; i < 2; i++)
            {
                shadowHipJoints[i].X = hipJoints[i].X;
                shadowHipJoints[i].Y = Game1.floor - Math.Abs(Game1.floor - hipJoints[i].Y) * shadowSize;
            }

            for (int i = 0; i < 2; i++)
            {
                shadowTrainerRects[i] = trainerRect[i];
                shadowTrainerRects[i].Y = Game1.floor;

                shadowLowerLegRects[i] = lowerLegRect[i];
                shadowLowerLegRects[i].Y = Game1.floor;
                shadowUpperLegRects[i] = upperLegRect[i];
                shadowUpperLegRects[i].Y = Game1.floor;

                shadowHandRects[i] = handRect[i];
                shadowHandRects[i].X = (int)(hands[i].X - shadowHandRects[i].Width / 2);
                shadowHandRects[i].Y = (int)(hands[i].Y - shadowHandRects[i].Height / 20);

                shadowForeArmRects[i] = lowerArmRect[i];
                shadowForeArmRects[i].X = (int)(elbowJoints[i].X - shadowForeArmRects[i].Width / 2);
                shadowForeArmRects[i].Y = (int)(elbowJoints[i].Y - shadowForeArmRects[i].Height / 40);

                shadowUpperArmRects[i] = upperArmRect[i];
                shadowUpperArmRects[i].X = (int)(shoulderJoints[i].X - shadowUpperArmRects[i].Width / 2);
                shadowUpperArmRects[i].Y = (int)(shoulderJoints[i].Y - shadowUpperArmRects[i].Height / 40);
            }

            shadowHeadRect.X = (int)(headVect.X - shadowHeadRect.Width / 2);
            shadowHeadRect.Y = (int)(headVect.Y - shadowHeadRect.Height / 40);
            shadowHairRect.X = (int)(shadowHeadRect.Center.X - hairFrameWidth / 2 * crowdScale);
            shadowHairRect.Y = (int)(shadowHeadRect.Center.Y - hairFrameHeight / 40 * crowdScale);
            shadowTorsoRect = torsoRect;
            shadowTorsoRect.Inflate(-shadowTorsoRect.Width / 4, -shadowTorsoRect.Height / 4);
            shadowTorsoRect.X += shadowTorsoRect.Width / 2;
            shadowTorsoRect.Y += shadowTorsoRect.Height / 2;
        }
        #endregion
        #region Head Position
        /// <summary>
        /// Converts a centre point into top-left positions for the scaled head and hair: centre
        /// minus frame size × scale / 2. Example: a 128-pixel head at scale 0.5 centred on (100,
        /// 50) starts at (68, 18). Hair uses its own frame size, so both centre on the same point.
        /// </summary>
        public void setHudHead(float HeadScale, Vector2 centreOfHeadPosition, bool HeadDirectionLeft)
        {
            hudHeadScale = HeadScale;
            hudHeadFlip = HeadDirectionLeft ? SpriteEffects.FlipHorizontally : SpriteEffects.None;
            hudHeadVect.X = centreOfHeadPosition.X - headFrameWidth * hudHeadScale / 2;
            hudHeadVect.Y = centreOfHeadPosition.Y - headFrameHeight * hudHeadScale / 2;
            hudHairVect.X = centreOfHeadPosition.X - hairFrameWidth * hudHeadScale / 2;
            hudHairVect.Y = centreOfHeadPosition.Y - hairFrameHeight * hudHeadScale / 2;
        }

        /// <summary>
        /// Draws head, face and hair unrotated at the HUD scale. The face shares the head's
        /// position, scale and flip.
        /// </summary>
        public void drawHudHead()
        {
            Game1.spriteBatch.Draw(head, hudHeadVect, headSourceRect, skinColor, 0, Vector2.Zero, hudHeadScale, hudHeadFlip, 0);
            Game1.spriteBatch.Draw(face, hudHeadVect, faceSourceRect, Color.White, 0, Vector2.Zero, hudHeadScale, hudHeadFlip, 0);
            Game1.spriteBatch.Draw(hair, hudHairVect, hairSourceRect, hairColor, 0, Vector2.Zero, hudHeadScale, hudHeadFlip, 0);
        }

        /// <summary>
        /// Same placement as setHudHead, stored in the tournament fields so the HUD head is
        /// unaffected.
        /// </summary>
        public void setTournamentHeadPosition(float HeadScale, Vector2 centreOfHeadPosition, bool HeadDirectionLeft)
        {
            tournamentHeadScale = HeadScale;
            tournamentHeadFlip = HeadDirectionLeft ? SpriteEffects.FlipHorizontally : SpriteEffects.None;
            tournamentHeadVect.X = centreOfHeadPosition.X - headFrameWidth * tournamentHeadScale / 2;
            tournamentHeadVect.Y = centreOfHeadPosition.Y - headFrameHeight * tournamentHeadScale / 2;
            tournamentHairVect.X = centreOfHeadPosition.X - hairFrameWidth * tournamentHeadScale / 2;
            tournamentHairVect.Y = centreOfHeadPosition.Y - hairFrameHeight * tournamentHeadScale / 2;
        }

        /// <summary>
        /// Same layering as drawHudHead, using the tournament position, scale and flip.
        /// </summary>
        public void drawTournamentHead()
        {
            Game1.spriteBatch.Draw(head, tournamentHeadVect, headSourceRect, skinColor, 0, Vector2.Zero, tournamentHeadScale, tournamentHeadFlip, 0);
            Game1.spriteBatch.Draw(face, tournamentHeadVect, faceSourceRect, Color.White, 0, Vector2.Zero, tournamentHeadScale, tournamentHeadFlip, 0);
            Game1.spriteBatch.Draw(hair, tournamentHairVect, hairSourceRect, hairColor, 0, Vector2.Zero, tournamentHeadScale, tournamentHeadFlip, 0);
        }
        #endregion
        #region CrowdMember methods

        /// <summary>
        /// Builds a crowd member at CrowdMemberScale using the shared textures. Segment length and
        /// half-widths are scaled (0.5 gives 50, 50 and 25), sprite rectangles are sized down, and
        /// the sway limit is rolled between 1.0 and 2.9. The rest pose matches the textured
        /// constructor's; resetCrowd later places and dresses it.
        /// </summary>
        public Player(float CrowdMemberScale)
        {
            // Next(10, 30) gives 10 to 29, which divides to 1.0 to 2.9.
            maxWobbleSpeed = Game1.random.Next(10, 30) / 10f;
            crowdScale = CrowdMemberScale;

            jointSpacing = 100 * crowdScale;

            halfShoulderWidth = (int)(100 * crowdScale);
            halfHipWidth = (int)(50 * crowdScale);

            headSourceRect = new Rectangle(0, 0, headFrameWidth, headFrameHeight);

            // The head destination shrinks with the scale while its source rectangle stays a full
            // frame, so SpriteBatch draws the sprite smaller.
            headRect = new Rectangle(0, 0, (int)(headFrameWidth * crowdScale), (int)(headFrameHeight * crowdScale));

            faceSourceRect = new Rectangle(0, 0, faceFrameWidth, faceFrameHeight);

            hairSourceRect = new Rectangle(0, 0, hairFrameWidth, hairFrameHeight);
            hairOrigin = new Vector2(hairFrameWidth / 2, hairFrameHeight / 2);

            torsoRect = new Rectangle(0, 0, (int)(torso.Width * crowdScale), (int)(torso.Height * crowdScale));

            lowerLegRect[0] = new Rectangle(0, 0, (int)(lowerLeg.Width * crowdScale), (int)(lowerLeg.Height * crowdScale));
            lowerLegRect[1] = new Rectangle(0, 0, (int)(lowerLeg.Width * crowdScale), (int)(lowerLeg.Height * crowdScale));
            upperLegRect[0] = new Rectangle(0, 0, (int)(upperLeg.Width * crowdScale), (int)(upperLeg.Height * crowdScale));
            upperLegRect[1] = new Rectangle(0, 0, (int)(upperLeg.Width * crowdScale), (int)(upperLeg.Height * crowdScale));
            lowerArmRect[0] = new Rectangle(0, 0, (int)(lowerArm.Width * crowdScale), (int)(lowerArm.Height * crowdScale));
            lowerArmRect[1] = new Rectangle(0, 0, (int)(lowerArm.Width * crowdScale), (int)(lowerArm.Height * crowdScale));
            upperArmRect[0] = new Rectangle(0, 0, (int)(upperArm.Width * crowdScale), (int)(upperArm.Height * crowdScale));
            upperArmRect[1] = new Rectangle(0, 0, (int)(upperArm.Width * crowdScale), (int)(upperArm.Height * crowdScale));

            bodyAxis = new Vector2(640, 0);
            headVect = new Vector2(bodyAxis.X, bodyAxis.Y - jointSpacing * 2);
            relativeHeadVect = new Vector2(0, -(jointSpacing * 2));

            shoulderJoints[0] = new Vector2(bodyAxis.X - halfShoulderWidth, bodyAxis.Y - jointSpacing);
            relativeShoulderVect[0] = new Vector2(-halfShoulderWidth, -jointSpacing);
            shoulderJoints[1] = new Vector2(bodyAxis.X + halfShoulderWidth, bodyAxis.Y - jointSpacing);
            relativeShoulderVect[1] = new Vector2(halfShoulderWidth, -jointSpacing);
            elbowJoints[0] = new Vector2(shoulderJoints[0].X, shoulderJoints[0].Y + jointSpacing);
            elbowJoints[1] = new Vector2(shoulderJoints[1].X, shoulderJoints[1].Y + jointSpacing);
            wristJoints[0] = new Vector2(elbowJoints[0].X, elbowJoints[0].Y + jointSpacing);
            wristJoints[1] = new Vector2(elbowJoints[1].X, elbowJoints[1].Y + jointSpacing);

            hipJoints[0] = new Vector2(bodyAxis.X - halfHipWidth, bodyAxis.Y + jointSpacing);
            relativeHipVect[0] = new Vector2(-halfHipWidth, jointSpacing);
            hipJoints[1] = new Vector2(bodyAxis.X + halfHipWidth, bodyAxis.Y + jointSpacing);
            relativeHipVect[1] = new Vector2(halfHipWidth, jointSpacing);
            kneeJoints[0] = new Vector2(hipJoints[0].X, hipJoints[0].Y + jointSpacing);
            kneeJoints[1] = new Vector2(hipJoints[1].X, hipJoints[1].Y + jointSpacing);
            ankleJoints[0] = new Vector2(kneeJoints[0].X, kneeJoints[0].Y + jointSpacing);
            ankleJoints[1] = new Vector2(kneeJoints[1].X, kneeJoints[1].Y + jointSpacing);
        }

        /// <summary>
        /// Puts a crowd member on its own ground line. floor becomes position.Y, which gravity and
        /// floor collision use from then on, and the axis stands three segments above it. Looks,
        /// outfit and a starting cheer are then rolled, with each of the four cheers having a
        /// one-in-four chance.
        /// </summary>
        public void resetCrowd(Vector2 position)
        {
            floor = (int)position.Y;

            bodyAxis.X = position.X;
            bodyAxis.Y = floor - jointSpacing * 3;
            bodyAxisRotation = 0;
            state = State.ready;
            selectCrowdStance();
            randomiseCharacter();
            selectRandomOutfit();

            // For the Cheers
            switch (Game1.random.Next(0, 4))
            {
                case 0:
                    cheerState = CheerState.nothing;
                    break;
                case 1:
                    cheerState = CheerState.oneArmWaveLeft;
                    break;
                case 2:
                    cheerState = CheerState.oneArmWaveRight;
                    break;
                default:
                    cheerState = CheerState.twoArmWave;
                    break;
            }
        }

        /// <summary>
        /// Lays out a crowd pose from the axis. left is true for members left of X 640, and it
        /// mirrors the forearm angles.
        /// </summary>
        private void selectCrowdStance()
        {
            bool left = bodyAxis.X < 640;

            switch (0)
            {
                #region head on
                // Elbows go out diagonally and forearms go up, raising the hands. A member on the
                // left gets (1, −1) on the left forearm and (−0.75, −1) on the right. These √2-
                // and 1.25-segment lengths are rescaled to jointSpacing by normailiseArmJoint.
                // Knees splay by a quarter segment and the shins hang straight, so the ankles
                // reach the floor.
                case 0:
                    bodyAxis.Y = floor - jointSpacing * 3;
                    shoulderJoints[0] = new Vector2(bodyAxis.X - halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderJoints[1] = new Vector2(bodyAxis.X + halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderToElbow = new Vector2(-1, 1);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[0] = shoulderJoints[0] + shoulderToElbow;
                    shoulderToElbow = new Vector2(1, 1);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[1] = shoulderJoints[1] + shoulderToElbow;
                    elbowToWrist = new Vector2(left ? 1 : 0.75f, -1);
                    elbowToWrist *= jointSpacing;
                    wristJoints[0] = elbowJoints[0] + elbowToWrist;
                    elbowToWrist = new Vector2(left ? -0.75f : -1, -1);
                    elbowToWrist *= jointSpacing;
                    wristJoints[1] = elbowJoints[1] + elbowToWrist;

                    hipJoints[0] = new Vector2(bodyAxis.X - halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipJoints[1] = new Vector2(bodyAxis.X + halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipToKnee = new Vector2(-0.25f, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[0] = hipJoints[0] + hipToKnee;
                    hipToKnee = new Vector2(0.25f, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[1] = hipJoints[1] + hipToKnee;
                    kneeToAnkle = new Vector2(-0, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[0] = kneeJoints[0] + kneeToAnkle;
                    kneeToAnkle = new Vector2(0, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[1] = kneeJoints[1] + kneeToAnkle;
                    break;
                #endregion
                #region left leg raised
                case 1:
                    bodyAxis.Y = floor - jointSpacing * 2.5f;
                    shoulderJoints[0] = new Vector2(bodyAxis.X - halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderJoints[1] = new Vector2(bodyAxis.X + halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderToElbow = new Vector2(-1, 0);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[0] = shoulderJoints[0] + shoulderToElbow;
                    shoulderToElbow = new Vector2(1, 0);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[1] = shoulderJoints[1] + shoulderToElbow;
                    elbowToWrist = new Vector2(left ? 1 : -1, 0);
                    elbowToWrist *= jointSpacing;
                    wristJoints[0] = elbowJoints[0] + elbowToWrist;
                    elbowToWrist = new Vector2(left ? 1 : -1, 0);
                    elbowToWrist *= jointSpacing;
                    wristJoints[1] = elbowJoints[1] + elbowToWrist;

                    hipJoints[0] = new Vector2(bodyAxis.X - halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipJoints[1] = new Vector2(bodyAxis.X + halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipToKnee = new Vector2(left ? -0.5f : -1, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[0] = hipJoints[0] + hipToKnee;
                    hipToKnee = new Vector2(left ? 1 : 0.5f, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[1] = hipJoints[1] + hipToKnee;
                    kneeToAnkle = new Vector2(left ? -0.25f : -0.5f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[0] = kneeJoints[0] + kneeToAnkle;
                    kneeToAnkle = new Vector2(left ? 0.5f : 0.25f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[1] = kneeJoints[1] + kneeToAnkle;
                    break;
                #endregion
                #region left hand up
                case 2:
                    bodyAxis.Y = floor - jointSpacing * 2.5f;
                    shoulderJoints[0] = new Vector2(bodyAxis.X - halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderJoints[1] = new Vector2(bodyAxis.X + halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderToElbow = new Vector2(0, 1);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[0] = shoulderJoints[0] + shoulderToElbow;
                    shoulderToElbow = new Vector2(0, 1);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[1] = shoulderJoints[1] + shoulderToElbow;
                    elbowToWrist = new Vector2(1, left ? -1 : 1);
                    elbowToWrist *= jointSpacing;
                    wristJoints[0] = elbowJoints[0] + elbowToWrist;
                    elbowToWrist = new Vector2(-1, left ? 1 : -1);
                    elbowToWrist *= jointSpacing;
                    wristJoints[1] = elbowJoints[1] + elbowToWrist;

                    hipJoints[0] = new Vector2(bodyAxis.X - halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipJoints[1] = new Vector2(bodyAxis.X + halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipToKnee = new Vector2(left ? -0.5f : -1, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[0] = hipJoints[0] + hipToKnee;
                    hipToKnee = new Vector2(left ? 1 : 0.5f, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[1] = hipJoints[1] + hipToKnee;
                    kneeToAnkle = new Vector2(left ? -0.25f : -0.5f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[0] = kneeJoints[0] + kneeToAnkle;
                    kneeToAnkle = new Vector2(left ? 0.5f : 0.25f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[1] = kneeJoints[1] + kneeToAnkle;
                    break;
                #endregion
                #region left hand down
                case 3:
                    bodyAxis.Y = floor - jointSpacing * 2.5f;
                    shoulderJoints[0] = new Vector2(bodyAxis.X - halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderJoints[1] = new Vector2(bodyAxis.X + halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderToElbow = new Vector2(-1, 1);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[0] = shoulderJoints[0] + shoulderToElbow;
                    shoulderToElbow = new Vector2(1, 1);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[1] = shoulderJoints[1] + shoulderToElbow;
                    elbowToWrist = new Vector2(left ? 1 : -1, -1);
                    elbowToWrist *= jointSpacing;
                    wristJoints[0] = elbowJoints[0] + elbowToWrist;
                    elbowToWrist = new Vector2(left ? 1 : -1, -1);
                    elbowToWrist *= jointSpacing;
                    wristJoints[1] = elbowJoints[1] + elbowToWrist;

                    hipJoints[0] = new Vector2(bodyAxis.X - halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipJoints[1] = new Vector2(bodyAxis.X + halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipToKnee = new Vector2(left ? -0.5f : -1, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[0] = hipJoints[0] + hipToKnee;
                    hipToKnee = new Vector2(left ? 1 : 0.5f, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[1] = hipJoints[1] + hipToKnee;
                    kneeToAnkle = new Vector2(left ? -0.25f : -0.5f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[0] = kneeJoints[0] + kneeToAnkle;
                    kneeToAnkle = new Vector2(left ? 0.5f : 0.25f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[1] = kneeJoints[1] + kneeToAnkle;
                    break;
                #endregion
                #region hands up
                case 4:
                    bodyAxis.Y = floor - jointSpacing * 3;
                    shoulderJoints[0] = new Vector2(bodyAxis.X - halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderJoints[1] = new Vector2(bodyAxis.X + halfShoulderWidth, bodyAxis.Y - jointSpacing);
                    shoulderToElbow = new Vector2(left ? 0 : -1, 1);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[0] = shoulderJoints[0] + shoulderToElbow;
                    shoulderToElbow = new Vector2(left ? 1 : 0, 1);
                    shoulderToElbow *= jointSpacing;
                    elbowJoints[1] = shoulderJoints[1] + shoulderToElbow;
                    elbowToWrist = new Vector2(left ? 1 : 0.25f, -1);
                    elbowToWrist *= jointSpacing;
                    wristJoints[0] = elbowJoints[0] + elbowToWrist;
                    elbowToWrist = new Vector2(left ? -0.25f : -1, -1);
                    elbowToWrist *= jointSpacing;
                    wristJoints[1] = elbowJoints[1] + elbowToWrist;

                    hipJoints[0] = new Vector2(bodyAxis.X - halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipJoints[1] = new Vector2(bodyAxis.X + halfHipWidth, bodyAxis.Y + jointSpacing);
                    hipToKnee = new Vector2(-0.5f, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[0] = hipJoints[0] + hipToKnee;
                    hipToKnee = new Vector2(0.5f, 1);
                    hipToKnee *= jointSpacing;
                    kneeJoints[1] = hipJoints[1] + hipToKnee;
                    kneeToAnkle = new Vector2(-0.25f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[0] = kneeJoints[0] + kneeToAnkle;
                    kneeToAnkle = new Vector2(0.25f, 1);
                    kneeToAnkle *= jointSpacing;
                    ankleJoints[1] = kneeJoints[1] + kneeToAnkle;
                    break;
                #endregion
            }
        }

        /// <summary>
        /// Sprite and skeleton scale. This initializer runs before any constructor body, so players
        /// keep 1 and only the crowd constructor overwrites it.
        /// </summary>
        private float crowdScale = 1;
        /// <summary>
        /// Wave direction, flipped each time moveArmTimer runs through moverArmBaseTime (400 ms).
        /// </summary>
        private bool armsMoveLeft = false;
        private float moveArmTimer = 400;
        private float moverArmBaseTime = 400;
        /// <summary>
        /// Current cheer, and the countdown to the next roll, which lands between 5 and 9 seconds.
        /// </summary>
        private CheerState cheerState = CheerState.nothing;
        private float cheerStateTimer = 1000;


        /// <summary>
        /// Per-frame update for a crowd member. It turns the head toward the camera and runs the
        /// same state branches as updateWithoutControl, animating the cheer in ready. It then
        /// updates balance, sprite layout and centre of gravity.
        /// </summary>
        public void updateCrowd(GameTime gametime)
        {
            // The head is left unflipped when the camera centre is left of it, and mirrored
            // otherwise.
            headFlip = Game1.camera.centre.X < headVect.X ? SpriteEffects.None : SpriteEffects.FlipHorizontally;

            switch (state)
            {
                #region State Ready
                case State.ready:

                    applyGravity(gametime);
                    floorCollisionDetection();

                    // Arm offsets are captured before the cheer moves the wrists.
                    for (int i = 0; i < 2; i++)
                    {
                        relativeWristJoints[i] = shoulderJoints[i] - wristJoints[i];
                        relativeElbowJoints[i] = shoulderJoints[i] - elbowJoints[i];
                    }

                    // Cheers push the wrists a few pixels per frame; moveArm subtracts Y, so 5
                    // lifts and −5 lowers. normailiseArmJoint then restores segment lengths, so
                    // the arm swings rather than stretches. The two-arm wave sweeps both wrists
                    // sideways and up. The one-arm waves lift the chosen wrist by 15 or lower it
                    // by 5 on alternate half-periods while pushing the other arm down.
                    switch (cheerState)
                    {
                        case CheerState.nothing:
                            break;
                        case CheerState.twoArmWave:
                            moveArm(0, gametime, new Vector2(armsMoveLeft ? -5 : 5, 5));
                            moveArm(1, gametime, new Vector2(armsMoveLeft ? -5 : 5, 5));
                            break;
                        case CheerState.oneArmWaveLeft:
                            moveArm(0, gametime, new Vector2(0, armsMoveLeft ? -5 : 15));
                            moveArm(1, gametime, new Vector2(0, -5));
                            break;
                        case CheerState.oneArmWaveRight:
                            moveArm(0, gametime, new Vector2(0, -5));
                            moveArm(1, gametime, new Vector2(0, armsMoveLeft ? -5 : 15));
                            break;
                        default:
                            break;
                    }
                    cheerStateTimer -= gametime.ElapsedGameTime.Milliseconds;
                    if (cheerStateTimer <= 0)
                    {
                        // Next(5, 10) gives 5 to 9 whole seconds, and Next(0, 4) picks one of the
                        // four cheers.
                        cheerStateTimer = Game1.random.Next(5, 10) * 1000;
                        int randomCheer = Game1.random.Next(0, 4);
                        switch (randomCheer)
                        {
                            case 0:
                                cheerState = CheerState.nothing;
                                break;
                            case 1:
                                cheerState = CheerState.oneArmWaveLeft;
                                break;
                            case 2:
                                cheerState = CheerState.oneArmWaveRight;
                                break;
                            case 3:
                                cheerState = CheerState.twoArmWave;
                                break;
                        }
                    }

                    // Flips the wave direction every 400 ms.
                    moveArmTimer -= gametime.ElapsedGameTime.Milliseconds;
                    if (moveArmTimer <= 0)
                    {
                        moveArmTimer = moverArmBaseTime;
                        armsMoveLeft = armsMoveLeft ? false : true;
                    }

                    coordinateBody(gametime);
                    normailiseArmJoint();
                    normaliseLegJointSimple();
                    break;
                #endregion
                #region State Knockdown
                case State.knockdown:
                    rightFootDown = false;
                    leftFootDown = false;
                    updateKnockDown(gametime);
                    coordinateBodyDuringKnockDown(gametime);
                    normailiseArmJoint();
                    normaliseLegJointSimple();
                    break;
                #endregion
                #region State Getup
                case State.getUp:
                    if (health > 0)
                    {
                        updateGetUp(gametime);
                    }
                    coordinateBodyDuringKnockDown(gametime);
                    normailiseArmJoint();
                    normaliseLegJointSimple();
                    break;
                #endregion
                #region State Knock back
                case State.jump:
                    updateKnockBack(gametime);
                    break;
                    #endregion
            }
            updateBalance();
            updateAnimation();
            calculateCentreOfGravity();
        }

        /// <summary>
        /// Draws a crowd member back to front: torso with pelvis and top clothing, head with face,
        /// hair at crowdScale, legs with clothing and layered shoes, then arms with sleeves. As in
        /// draw, each rectangle is shifted for its Draw call and shifted back by the same
        /// expression. The pivots here are the static origins computed from the unscaled textures.
        /// </summary>
        public void drawCrowd()
        {
            #region Body
            torsoRect.X += (int)(torsoRect.Width / 2 * crowdScale);
            torsoRect.Y += (int)(torsoRect.Height / 2 * crowdScale);
            Game1.spriteBatch.Draw(torso, torsoRect, null, skinColor, bodyAxisRotation,
                new Vector2(torsoRect.Width / 2, torsoRect.Height / 2), SpriteEffects.None, 0);
            Game1.spriteBatch.Draw(pelvisClothes, torsoRect, pelvisClothesSourceRect, pelvisClothColor, bodyAxisRotation,
                new Vector2(torsoRect.Width / 2, torsoRect.Height / 2), SpriteEffects.None, 0);
            Game1.spriteBatch.Draw(torsoClothes, torsoRect, torsoClothesSourceRect, torsoClothColor, bodyAxisRotation,
                new Vector2(torsoRect.Width / 2, torsoRect.Height / 2), SpriteEffects.None, 0);
            torsoRect.X -= (int)(torsoRect.Width / 2 * crowdScale);
            torsoRect.Y -= (int)(torsoRect.Height / 2 * crowdScale);
            #endregion
            #region Head
            headRect.X += (int)(headRect.Width / 2 * crowdScale);
            headRect.Y += (int)(headRect.Height / 2 * crowdScale);
            Game1.spriteBatch.Draw(head, headRect, headSourceRect, skinColor, bodyAxisRotation,
                new Vector2(headRect.Width / 2, headRect.Height / 2), headFlip, 0);
            Game1.spriteBatch.Draw(face, headRect, faceSourceRect, Color.White, bodyAxisRotation,
                new Vector2(headRect.Width / 2, headRect.Height / 2), headFlip, 0);
            headRect.X -= (int)(headRect.Width / 2 * crowdScale);
            headRect.Y -= (int)(headRect.Height / 2 * crowdScale);
            hairVect.X += hairFrameWidth / 2 * crowdScale;
            hairVect.Y += hairFrameHeight / 2 * crowdScale;
            // Hair is drawn at a position with crowdScale as the scale, so the full-size frame
            // shrinks with the member.
            Game1.spriteBatch.Draw(hair, hairVect, hairSourceRect, hairColor, bodyAxisRotation, hairOrigin, crowdScale, headFlip, 0);
            hairVect.X -= hairFrameWidth / 2 * crowdScale;
            hairVect.Y -= hairFrameHeight / 2 * crowdScale;
            #endregion
            #region Limbs
            #region Legs
            foreach (SpriteEffects spriteEffects in new SpriteEffects[] { SpriteEffects.None, SpriteEffects.FlipHorizontally })
            {
                upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].X += upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2;
                upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Y += upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 4;
                // Index 0 is drawn unflipped and index 1 with its upper-leg clothing mirrored, as
                // in draw.
                Game1.spriteBatch.Draw(upperLeg, upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1], null, skinColor,
                    upperLegRotation[spriteEffects == SpriteEffects.None ? 0 : 1], upperLegOrigin, SpriteEffects.None, 0);
                Game1.spriteBatch.Draw(upperLegClothes, upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1], upperLegClothesSourceRect, upperLegClothColor,
                    upperLegRotation[spriteEffects == SpriteEffects.None ? 0 : 1], upperLegOrigin, spriteEffects, 0);
                upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].X -= upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2;
                upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Y -= upperLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 4;

                lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].X += lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2;
                lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Y += lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 4;
                Game1.spriteBatch.Draw(lowerLeg, lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1], null, skinColor,
                    lowerLegRotation[spriteEffects == SpriteEffects.None ? 0 : 1], lowerLegOrigin, SpriteEffects.None, 0);
                Game1.spriteBatch.Draw(lowerLegClothes, lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1], lowerLegClothesSourceRect, lowerLegClothColor,
                    lowerLegRotation[spriteEffects == SpriteEffects.None ? 0 : 1], lowerLegOrigin, SpriteEffects.None, 0);
                lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].X -= lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2;
                lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Y -= lowerLegRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 4;

                trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].X += trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2;
                trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Y += trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 2;
                Game1.spriteBatch.Draw(trainers, trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1], trainersBaseSourceRect, Color.White,
                    trainerRotation[spriteEffects == SpriteEffects.None ? 0 : 1], trainersOrigin, SpriteEffects.None, 0);
                Game1.spriteBatch.Draw(trainers, trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1], trainersPatternSourceRect, trainersBaseColor,
                    trainerRotation[spriteEffects == SpriteEffects.None ? 0 : 1], trainersOrigin, SpriteEffects.None, 0);
                Game1.spriteBatch.Draw(trainers, trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1], trainersPattern2SourceRect, trainersPatternColor,
                    trainerRotation[spriteEffects == SpriteEffects.None ? 0 : 1], trainersOrigin, SpriteEffects.None, 0);
                trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].X -= trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Width / 2;
                trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Y -= trainerRect[spriteEffects == SpriteEffects.None ? 0 : 1].Height / 2;
            }
            #endregion
            #region Arms
            upperArmRect[0].X += upperArmRect[0].Width / 2;
            upperArmRect[0].Y += upperArmRect[0].Height / 4;
            Game1.spriteBatch.Draw(upperArm, upperArmRect[0], null, skinColor, upperArmRotation[0], upperArmOrigin, SpriteEffects.None, 0);
            Game1.spriteBatch.Draw(upperArmClothes, upperArmRect[0], upperArmClothesSourceRect, upperArmClothColor,
                upperArmRotation[0], upperArmOrigin, SpriteEffects.None, 0);
            upperArmRect[0].X -= upperArmRect[0].Width / 2;
            upperArmRect[0].Y -= upperArmRect[0].Height / 4;

            upperArmRect[1].X += upperArmRect[1].Width / 2;
            upperArmRect[1].Y += upperArmRect[1].Height / 4;
            Game1.spriteBatch.Draw(upperArm, upperArmRect[1], null, skinColor, upperArmRotation[1], upperArmOrigin, SpriteEffects.None, 0);
            Game1.spriteBatch.Draw(upperArmClothes, upperArmRect[1], upperArmClothesSourceRect, upperArmClothColor,
                upperArmRotation[1], upperArmOrigin, SpriteEffects.None, 0);
            upperArmRect[1].X -= upperArmRect[1].Width / 2;
            upperArmRect[1].Y -= upperArmRect[1].Height / 4;

            lowerArmRect[0].X += lowerArmRect[0].Width / 2;
            lowerArmRect[0].Y += lowerArmRect[0].Height / 4;
            Game1.spriteBatch.Draw(lowerArm, lowerArmRect[0], null, skinColor, lowerArmRotation[0], lowerArmOrigin, SpriteEffects.None, 0);
            Game1.spriteBatch.Draw(foreArmClothes, lowerArmRect[0], foreArmClothesSourceRect, foreArmClothColor,
                lowerArmRotation[0], lowerArmOrigin, SpriteEffects.None, 0);
            lowerArmRect[0].X -= lowerArmRect[0].Width / 2;
            lowerArmRect[0].Y -= lowerArmRect[0].Height / 4;

            lowerArmRect[1].X += lowerArmRect[1].Width / 2;
            lowerArmRect[1].Y += lowerArmRect[1].Height / 4;
            Game1.spriteBatch.Draw(lowerArm, lowerArmRect[1], null, skinColor, lowerArmRotation[1], lowerArmOrigin, SpriteEffects.None, 0);
            Game1.spriteBatch.Draw(foreArmClothes, lowerArmRect[1], foreArmClothesSourceRect, foreArmClothColor,
                lowerArmRotation[1], lowerArmOrigin, SpriteEffects.None, 0);
            lowerArmRect[1].X -= lowerArmRect[1].Width / 2;
            lowerArmRect[1].Y -= lowerArmRect[1].Height / 4;

            lowerArmRect[0].X += lowerArmRect[0].Width / 2;
            lowerArmRect[0].Y += lowerArmRect[0].Height / 4;
            Game1.spriteBatch.Draw(lowerArm, lowerArmRect[0], null, skinColor, lowerArmRotation[0], lowerArmOrigin, SpriteEffects.None, 0);
            Game1.spriteBatch.Draw(foreArmClothes, lowerArmRect[0], foreArmClothesSourceRect, foreArmClothColor,
                lowerArmRotation[0], lowerArmOrigin, SpriteEffects.None, 0);
            lowerArmRect[0].X -= lowerArmRect[0].Width / 2;
            lowerArmRect[0].Y -= lowerArmRect[0].Height / 4;

            lowerArmRect[1].X += lowerArmRect[1].Width / 2;
            lowerArmRect[1].Y += lowerArmRect[1].Height / 4;
            Game1.spriteBatch.Draw(lowerArm, lowerArmRect[1], null, skinColor, lowerArmRotation[1], lowerArmOrigin, SpriteEffects.None, 0);
            Game1.spriteBatch.Draw(foreArmClothes, lowerArmRect[1], foreArmClothesSourceRect, foreArmClothColor,
                lowerArmRotation[1], lowerArmOrigin, SpriteEffects.None, 0);
            lowerArmRect[1].X -= lowerArmRect[1].Width / 2;
            lowerArmRect[1].Y -= lowerArmRect[1].Height / 4;
            #endregion
            #endregion
        }
        #endregion
    }
}
