/*
 * Native call that takes Sensor and pStatus pointers and an int ItemType for a device.
 */
namespace LibScanner
{
    public delegate int AVSensorStatusProc(uint APID, System.IntPtr HDevice, System.IntPtr Sensor, System.IntPtr pStatus, int ItemType);
}
