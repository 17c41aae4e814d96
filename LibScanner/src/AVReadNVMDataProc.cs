/*
 * Same shape as AVReadNVMDataExProc, but it is a distinct delegate type and cannot be assigned to
 * it.
 */
namespace LibScanner
{
    public delegate int AVReadNVMDataProc(uint APID, System.IntPtr HDevice, ref System.IntPtr pData, uint Tag, ref int pReserved);
}
