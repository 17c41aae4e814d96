/*
 * Pack = 1 places Width directly after the one-byte Mode, giving 9 bytes in total.
 */
using System.Runtime.InteropServices;

namespace LibScanner
{
    //LCDLimitationTable
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct LCDLimitationTable
    {
        public byte Mode;
        public uint Width;
        public uint Length;
    }
}
