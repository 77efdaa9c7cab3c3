/*
 * Contract for objects synchronized over the network: start and end hooks, a pre-send preparation
 * step, and bool-returning calls that write or read records through XNA Net packets.
 */
using Xn = Microsoft.Xna.Framework;
using XNet = Microsoft.Xna.Framework.Net;
using XInput = Microsoft.Xna.Framework.Input;
using XGraphics = Microsoft.Xna.Framework.Graphics;
using XAudio = Microsoft.Xna.Framework.Audio;

namespace MyFirstLibrary
{
    public interface IOnlineSyncTarget
    {
        void startSynchronization();
        void endSynchronization();
        void prepareForSending();
        bool writeTransferRecord(XNet.PacketWriter writer);
        bool readTransferRecord(XNet.PacketReader reader);
    }
}
