/*
 * Native call that takes APID and a device handle and returns an int result.
 */
namespace LibScanner
{
    public delegate int AVStopJobProc(uint APID, System.IntPtr HDevice);
}
