/*
 * Delegate for a native call that takes APID and a device handle and returns int.
 */
namespace LibScanner
{
    public delegate int AVDeviceStatusProc(uint APID, System.IntPtr HDevice);
}
