/*
 * Declares a parameterless void callback type; no other code is in this file.
 */
using Xn = Microsoft.Xna.Framework;
using XInput = Microsoft.Xna.Framework.Input;
using XGraphics = Microsoft.Xna.Framework.Graphics;
using XAudio = Microsoft.Xna.Framework.Audio;

namespace MyFirstLibrary
{
    public delegate void AfterStopDelegate();
}
