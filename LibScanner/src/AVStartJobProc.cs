/*
 * Native call that takes only APID and a device handle and returns int.
 */
namespace LibScanner
{
    public delegate int AVStartJobProc(uint APID, System.IntPtr HDevice);
}
