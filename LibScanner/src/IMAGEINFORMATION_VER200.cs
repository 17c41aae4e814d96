/*
 * Packed, pointer-free image description of 2 + 2 + 5 × 4 + 2 + 38 = 64 bytes, the same size under
 * 32-bit and 64-bit processes.
 */
using System.Runtime.InteropServices;

using UnmanagedType = System.Runtime.InteropServices.UnmanagedType;

namespace LibScanner
{
    //IMAGEINFORMATION_VER200 P658
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct IMAGEINFORMATION_VER200
    {
        public ushort Version;
        public ushort Size;
        public uint Width;
        public uint Height;
        public uint ImageSize;
        public uint BytesPerLine;
        public uint ScanMode;
        public ushort JPEGDRI;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 38)]
        public byte[] Reserved;    // Don't touch
    }
}
