/*
 * Native call that writes a data pointer through ref pData for a Tag and also takes ref pReserved.
 */
namespace LibScanner
{
    public delegate int AVReadNVMDataExProc(uint APID, System.IntPtr HDevice, ref System.IntPtr pData, uint Tag, ref int pReserved);
}
