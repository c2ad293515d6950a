using System.Runtime.InteropServices;

namespace Demo.Lib
{
    /// <summary>
    /// Fixed head in front of every package on the game link (both directions), little-endian:
    /// first command (a Message_First_CMD value, or the current game id for game messages),
    /// second command (0 for lobby messages, the game's own code for game messages) and the
    /// length in bytes of the body that follows the head.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PackageHead
    {
        public uint firstCmd;
        public uint secondCmd;
        public uint contentLength;
    }
}
