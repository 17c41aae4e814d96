/*
 * Native call that takes APID and a buffer pointer and returns int.
 */
namespace LibScanner
{
    public delegate int AVMemFreeProc(uint APID, System.IntPtr pBuffer);
}
