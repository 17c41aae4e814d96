/*
 * Native call that sends one pointer, pParam, to a device and returns an int result.
 */
namespace LibScanner
{
    public delegate int AVSetParameterProc(uint APID, System.IntPtr HDevice, System.IntPtr pParam);
}
