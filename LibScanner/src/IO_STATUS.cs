/*
 * Packed I/O result made of one buffer pointer, three uints and 16 reserved bytes: 32 bytes in a
 * 32-bit process and 36 in a 64-bit one.
 */
using System.Runtime.InteropServices;

using UnmanagedType = System.Runtime.InteropServices.UnmanagedType;

namespace LibScanner
{
    //IO_STATUS P926
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct IO_STATUS
    {
        public System.IntPtr pbyBuffer;
        public uint dwRequestedBytes;
        public uint dwEffectiveLines;
        public uint dwEffectiveBytes;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Reserved;
    }
}
