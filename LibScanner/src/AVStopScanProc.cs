/*
 * Native call that takes APID, a device handle and a uint Ctrl value.
 */
namespace LibScanner
{
    public delegate int AVStopScanProc(uint APID, System.IntPtr HDevice, uint Ctrl);
}
