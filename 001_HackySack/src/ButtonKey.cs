/*
 * Shows hints for the controller's A, B, X and Y buttons: each one gets an icon cut from a shared
 * sprite sheet and a scaled caption with a black drop shadow. The constructor cuts the sheet into
 * four equal columns and gives every slot a blank caption. setButtonKey then places one button's
 * icon and lays its caption beside it. Each draw method renders one slot inside its own
 * SpriteBatch Begin/End pair, so setButtonKey should run before that slot is drawn.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace Hacky_Sack
{
  public class ButtonKey
  {
    //Variables
    Texture2D buttons;
    SpriteFont font;
    
    /// <summary>
    /// Icon destination rectangles, with slots ordered A, B, X, Y in every array; the constructor
    /// sets their size once, and only their X and Y change afterwards.
    /// </summary>
    Rectangle[] position = new Rectangle[4];
    Rectangle[] sourceRects = new Rectangle[4];

    String[] keyStrings = new String[4];
    Vector2[] keystringVects = new Vector2[4];
    /// <summary>
    /// Scales stay 0 until setButtonKey sets them, so a slot drawn earlier renders its caption at
    /// zero scale.
    /// </summary>
    float[] keyStringScale = new float[4];
    Color[] keyStringColor = new Color[4];

    /// <summary>
    /// Subtracted on both axes, so the shadow sits up and to the left of the caption.
    /// </summary>
    int shadowOffset = 2; //Pixel offset for shadows

    //End Vars

    //Start Methods 
    public ButtonKey(Texture2D Buttons, SpriteFont Font)
    {
      font = Font;
      buttons = Buttons;

      for(int i = 0; i < 4;i++)
      {
        //So, I simply made each button only the "one piece" portion of the spritesheet, since no buttons right now require two or more parts.
        position[i] = new Rectangle(0, 0, buttons.Width/4, buttons.Height);

        // Column i of the sheet: a 400x100 sheet gives slot 2 the region x 200 to 300 at full
        // height.
        sourceRects[i] = new Rectangle(i * buttons.Width / 4, 0, buttons.Width / 4, buttons.Height);

        //Description string
        keyStrings[i] = " ";

        //Color for text to be.
        keyStringColor[i] = Color.White;
      }
    } //End Constructor

    /// <summary>
    /// Position is the top-centre of the icon; the caption goes left of the icon when orientateLeft
    /// is true, else right of it. Any button other than A, B, X or Y changes nothing.
    /// </summary>
    public void setButtonKey(Buttons button, String description, float scale, Vector2 Position, bool orientateLeft)
    {
      if (button == Buttons.A)
      {
        position[0].X = (int)Position.X - position[0].Width / 2;
        position[0].Y = (int)Position.Y;
        

        keyStrings[0] = description;
        keyStringScale[0] = scale;
        // The measured size times the scale is the caption's on-screen width and height, which the
        // next two lines replace with its top-left corner.
        keystringVects[0] = font.MeasureString(keyStrings[0]) * keyStringScale[0];
        keystringVects[0].X = (orientateLeft) ? position[0].X - keystringVects[0].X : position[0].Right;
        // Example: a 100x100 icon at Position (300, 50) gets X 250. An 80x20 caption then gets X
        // 170 on the left or 350 on the right, and Y 100 - 10 = 90, centred on the icon.
        keystringVects[0].Y = position[0].Center.Y - keystringVects[0].Y / 2;
      }
      if (button == Buttons.B)
      {
        position[1].X = (int)Position.X - position[1].Width / 2;
        position[1].Y = (int)Position.Y;
        

        keyStrings[1] = description;
        keyStringScale[1] = scale;
        keystringVects[1] = font.MeasureString(keyStrings[1]) * keyStringScale[1];
        keystringVects[1].X = (orientateLeft) ? position[1].X - keystringVects[1].X : position[1].Right;
        keystringVects[1].Y = position[1].Center.Y - keystringVects[1].Y / 2;
      }
      if (button == Buttons.X)
      {
        position[2].X = (int)Position.X - position[2].Width / 2;
        position[2].Y = (int)Position.Y;
        

        keyStrings[2] = description;
        keyStringScale[2] = scale;
        keystringVects[2] = font.MeasureString(keyStrings[2]) * keyStringScale[2];
        keystringVects[2].X = (orientateLeft) ? position[2].X - keystringVects[2].X : position[2].Right;
        keystringVects[2].Y = position[2].Center.Y - keystringVects[2].Y / 2;
      }
      if (button == Buttons.Y)
      {
        position[3].X = (int)Position.X - position[3].Width / 2;
        position[3].Y = (int)Position.Y;
        
        keyStrings[3] = description;
        keyStringScale[3] = scale;
        keystringVects[3] = font.MeasureString(keyStrings[3]) * keyStringScale[3];
        keystringVects[3].X = (orientateLeft) ? position[3].X - keystringVects[3].X : position[3].Right;
        keystringVects[3].Y = position[3].Center.Y - keystringVects[3].Y / 2;
      }
    }// End setButton

    public void drawA(SpriteBatch spriteBatch)
    {
      spriteBatch.Begin();
      // The shadow is drawn first so the caption covers it, and the icon is drawn last so it
      // overlays any text it meets. Calling this while Begin is already open on the same batch
      // throws.
      spriteBatch.DrawString(font, keyStrings[0], new Vector2(keystringVects[0].X - shadowOffset, keystringVects[0].Y -shadowOffset), 
        Color.Black, 0, Vector2.Zero, keyStringScale[0], 0, 0);
      spriteBatch.DrawString(font, keyStrings[0], keystringVects[0], keyStringColor[0], 0, Vector2.Zero, keyStringScale[0], 0, 0);
      spriteBatch.Draw(buttons, position[0], sourceRects[0], Color.White);
      spriteBatch.End();
    }

    public void drawB(SpriteBatch spriteBatch)
    {
      spriteBatch.Begin();
      spriteBatch.DrawString(font, keyStrings[1], new Vector2(keystringVects[1].X - shadowOffset, keystringVects[1].Y - shadowOffset),
        Color.Black, 0, Vector2.Zero, keyStringScale[1], 0, 0);
      spriteBatch.DrawString(font, keyStrings[1], keystringVects[1], keyStringColor[1], 0, Vector2.Zero, keyStringScale[1], 0, 0);
      spriteBatch.Draw(buttons, position[1], sourceRects[1], Color.White);
      spriteBatch.End();
    }

    public void drawX(SpriteBatch spriteBatch)
    {
      spriteBatch.Begin();
      spriteBatch.DrawString(font, keyStrings[2], new Vector2(keystringVects[2].X - shadowOffset, keystringVects[2].Y - shadowOffset),
        Color.Black, 0, Vector2.Zero, keyStringScale[2], 0, 0);
      spriteBatch.DrawString(font, keyStrings[2], keystringVects[2], keyStringColor[2], 0, Vector2.Zero, keyStringScale[2], 0, 0);
      spriteBatch.Draw(buttons, position[2], sourceRects[2], Color.White);
      spriteBatch.End();
    }

    public void drawY(SpriteBatch spriteBatch)
    {
      spriteBatch.Begin();
      spriteBatch.DrawString(font, keyStrings[3], new Vector2(keystringVects[3].X - shadowOffset, keystringVects[3].Y - shadowOffset),
        Color.Black, 0, Vector2.Zero, keyStringScale[3], 0, 0);
      spriteBatch.DrawString(font, keyStrings[3], keystringVects[3], keyStringColor[3], 0, Vector2.Zero, keyStringScale[3], 0, 0);
      spriteBatch.Draw(buttons, position[3], sourceRects[3], Color.White);
      spriteBatch.End();
    }
  }//End Class
}
