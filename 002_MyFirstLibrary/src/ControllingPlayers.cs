using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace MyFirstLibrary
{
    /// <summary>
    /// The pads that control the game. Slot 0 is the pad that pressed START on the splash screen
    /// (player 1), slot 1 the pad after it (player 2). Every menu reads its buttons through here.
    /// </summary>
    public class ControllingPlayers
    {
        //number of pads on the console
        const int padCount = 4;

        //number of controlling players: player 1 and player 2
        const int slotCount = 2;

        //every pad's state on this update and on the one before
        GamePadState[] padCurrent = new GamePadState[padCount];
        GamePadState[] padPrevious = new GamePadState[padCount];

        //the pads of the slots, slot 0 on pad one until a player presses start
        PlayerIndex[] controllingPlayer = new PlayerIndex[] { PlayerIndex.One, PlayerIndex.Two };

        //the gamers signed in on the slots' pads, none until a player presses start
        SignedInGamer[] gamer = new SignedInGamer[slotCount];

        /// <summary>
        /// Each slot's pad state on the latest update; current[0] is player 1's pad.
        /// </summary>
        public GamePadState[] current = new GamePadState[slotCount];

        public PlayerIndex[] returnControllingPlayer
        {
            get
            {
                return controllingPlayer;
            }
        }

        public SignedInGamer[] returnGamer
        {
            get
            {
                return gamer;
            }
        }

        //called once a frame: the previous states are kept so a press can be told from a hold
        public void update()
        {
            // All four pads are read, not just the slots', so that START can be caught on any of
            // them while the splash screen waits for a player.
            for (int i = 0; i < padCount; i++)
            {
                padPrevious[i] = padCurrent[i];
                padCurrent[i] = GamePad.GetState((PlayerIndex)i);
            }

            updateSlots();
        }

        void updateSlots()
        {
            for (int i = 0; i < slotCount; i++)
            {
                current[i] = padCurrent[(int)controllingPlayer[i]];
            }
        }

        /// <summary>
        /// True on the update where START goes down on a pad with a gamer signed in; that pad
        /// becomes slot 0 and its gamer returnGamer[0]. A pad with nobody signed in is not taken,
        /// since the scoreboards read the controlling gamer's gamertag.
        /// </summary>
        public bool initialiseControllingPlayer()
        {
            for (int i = 0; i < padCount; i++)
            {
                if (padCurrent[i].IsButtonDown(Buttons.Start) && padPrevious[i].IsButtonUp(Buttons.Start))
                {
                    SignedInGamer signedInGamer = Gamer.SignedInGamers[(PlayerIndex)i];

                    if (signedInGamer != null)
                    {
                        controllingPlayer[0] = (PlayerIndex)i;
                        gamer[0] = signedInGamer;

                        // Player 2 takes the next pad round from player 1's, e.g. pad four
                        // gives pad one.
                        controllingPlayer[1] = (PlayerIndex)((i + 1) % padCount);
                        gamer[1] = Gamer.SignedInGamers[controllingPlayer[1]];

                        updateSlots();
                        return true;
                    }
                }
            }

            return false;
        }

        //down now and up on the previous update; thumbstick directions count as buttons too
        public bool buttonPressed(int slot, Buttons button)
        {
            int pad = (int)controllingPlayer[slot];

            return padCurrent[pad].IsButtonDown(button) && padPrevious[pad].IsButtonUp(button);
        }

        //down now, whatever it was before
        public bool buttonHeld(int slot, Buttons button)
        {
            return padCurrent[(int)controllingPlayer[slot]].IsButtonDown(button);
        }
    }
}
