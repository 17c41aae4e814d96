/*
 * Packed 5-byte header: ushort CtrlID, byte Version, then ushort Size at offset 3.
 */
using System.Runtime.InteropServices;

namespace LibScanner
{
    //NVMDATA_SIZE
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct NVMDATA_SIZE
    {
        public ushort CtrlID;
        public byte Version;
        public ushort Size;
    }
}
