/*
 * Native call that writes a list pointer through ref pDList and passes TotalDevice as a raw
 * pointer.
 */
namespace LibScanner
{
    public delegate int AVGetDeviceListProc(uint APID, ref System.IntPtr pDList, System.IntPtr TotalDevice);
}
