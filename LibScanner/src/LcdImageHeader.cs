/*
 * Packed 3-byte header with the same layout as LCDItem: a ushort ID, then a byte count.
 */
using System.Runtime.InteropServices;

namespace LibScanner
{
    //LcdImageHeader
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct LcdImageHeader
    {
        public ushort wImageID;
        public byte bImageCounts;
    }
}
