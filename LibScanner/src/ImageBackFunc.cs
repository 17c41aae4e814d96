/*
 * Callback shape passed to AVStartScanProc; it receives a pointer together with size, lines and
 * pixels.
 */
namespace LibScanner
{
    public delegate int ImageBackFunc(uint APID, System.IntPtr HDevice, System.IntPtr ptr, uint size, int lines, int pixels, System.IntPtr pStatusList);
}
