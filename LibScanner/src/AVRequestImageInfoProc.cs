/*
 * Native call that writes a pointer back through ref pImageInfo for one device.
 */
namespace LibScanner
{
    public delegate int AVRequestImageInfoProc(uint APID, System.IntPtr HDevice, ref System.IntPtr pImageInfo);
}
