/*
 * Packed header that pairs a ushort Version with one Device pointer; the pointer's width follows
 * process bitness.
 */
using System.Runtime.InteropServices;

namespace LibScanner
{
    //DEVLIST
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct DEVLIST
    {
        public ushort Version;
        public System.IntPtr Device;
    }
}
