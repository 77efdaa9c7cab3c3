/*
 * Helpers for vertical text menus: two overloads compute draw positions for each option string
 * from its scaled measured size, and standardMenuNavigation moves a selection index with player
 * 0's up and down input.
 */
using System;
using Xn = Microsoft.Xna.Framework;
using XInput = Microsoft.Xna.Framework.Input;
using XGraphics = Microsoft.Xna.Framework.Graphics;
using XAudio = Microsoft.Xna.Framework.Audio;

namespace MyFirstLibrary
{
    public static class StandardMenuScreen
    {
        public static Xn.Vector2[] setUpOptionStringVects(XGraphics.SpriteFont font, float fontScale, Xn.Rectangle screenBounds, String[] strings)
        {
            Xn.Vector2[] positions = new Xn.Vector2[strings.Length];

            for (int i = 0; i < positions.Length; i++)
            {
                // positions[i] first holds the scaled text size, then becomes a top-left position
                // centred horizontally on screenBounds. Each row is offset by its own height times
                // i, so rows line up evenly only when all strings measure the same height; height
                // 20 and centre Y 240 give Y 230, 250, 270.
                positions[i] = font.MeasureString(strings[i]) * fontScale;
                positions[i].X = screenBounds.Center.X - positions[i].X / 2;
                positions[i].Y = screenBounds.Center.Y + positions[i].Y * i - positions[i].Y / 2;
            }
            return positions;
        }

        public static Xn.Vector2[] setUpOptionStringVects(XGraphics.SpriteFont font, float fontScale, Xn.Vector2 initialPosition, int alignment, String[] strings)
        {
            Xn.Vector2[] positions = new Xn.Vector2[strings.Length];

            for (int i = 0; i < positions.Length; i++)
            {
                positions[i] = font.MeasureString(strings[i]) * fontScale;
                // alignment 0 right-aligns to initialPosition.X, 1 left-aligns, and any other
                // value centres on it.
                switch (alignment)
                {
                    case 0:
                        positions[i].X = initialPosition.X - positions[i].X;
                        break;
                    case 1:
                        positions[i].X = initialPosition.X;
                        break;
                    default:
                        positions[i].X = initialPosition.X - positions[i].X / 2;
                        break;
                }
                // Rows stack downward from initialPosition.Y, each offset by its own height times
                // i, with no vertical centring.
                positions[i].Y = initialPosition.Y + positions[i].Y * i;
            }
            return positions;
        }

        //Supplied with currentSelection as a ref, we can directly check if we need to update rather than having to
        //do that outside of the call. Return true if changed to allow use of sound.
        public static bool standardMenuNavigation(ControllingPlayers controllingPlayers, int optionCount, ref int currentSelection)
        {
            // Only player index 0 is read. Down is checked first, so if down is pressed at the
            // last option, up is never checked and false is returned. The selection stops at
            // either end rather than wrapping, staying within 0 to optionCount-1.
            if (controllingPlayers.buttonPressed(0,XInput.Buttons.DPadDown) || controllingPlayers.buttonPressed(0,XInput.Buttons.LeftThumbstickDown))
            {
                if (currentSelection < optionCount-1)
                {
                    currentSelection++;
                    return true;
                }
            }
            else if(controllingPlayers.buttonPressed(0,XInput.Buttons.DPadUp) || controllingPlayers.buttonPressed(0,XInput.Buttons.LeftThumbstickUp))
            {
                if (currentSelection > 0)
                {
                    currentSelection--;
                    return true;
                }
            }
            return false;
        }
    }
}
