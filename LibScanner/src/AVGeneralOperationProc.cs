/*
 * Native call that passes OPCode, Tag, DataType, DataCount and a buffer pointer to a device.
 */
namespace LibScanner
{
    public delegate int AVGeneralOperationProc(uint APID, System.IntPtr HDevice, byte OPCode, uint Tag, uint DataType, uint DataCount, System.IntPtr pBuffer);
}
