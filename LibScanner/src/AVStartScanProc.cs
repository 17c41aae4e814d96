/*
 * Native call that receives an ImageBackFunc callback and an int size from the managed side.
 */
namespace LibScanner
{
    public delegate int AVStartScanProc(uint APID, System.IntPtr HDevice, ImageBackFunc AVReadScan, int size);
}
