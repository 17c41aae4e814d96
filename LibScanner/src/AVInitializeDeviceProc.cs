/*
 * Native call that takes APID and two raw pointers, Identify and HDevice, and returns int.
 */
namespace LibScanner
{
    public delegate int AVInitializeDeviceProc(uint APID, System.IntPtr Identify, System.IntPtr HDevice);
}
