/*
 * Packed node of raw pointers plus uint VID and PID. The next field holds another node's address,
 * which chains nodes; pointer widths follow process bitness.
 */
using System.Runtime.InteropServices;

namespace LibScanner
{
    //DEVNODE
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct DEVNODE
    {
        public System.IntPtr DeviceName;
        public System.IntPtr VendorName;
        public System.IntPtr ModelName;
        public System.IntPtr SerialNumber;
        public System.IntPtr Interface;
        public uint VID;
        public uint PID;
        public System.IntPtr Address;
        public System.IntPtr next;
    }
}
