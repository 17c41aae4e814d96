/*
 * Packed 3-byte item: a ushort image ID followed by a one-byte count, with no padding.
 */
using System.Runtime.InteropServices;

namespace LibScanner
{
    //LCDItem
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct LCDItem
    {
        public ushort wImageID;
        public byte bAnimationImageCounts;
    }
}
