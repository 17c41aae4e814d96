/*
 * Older API call that receives a byte array, which is pinned so native writes reach the caller.
 */
namespace LibScanner
{
    public delegate bool GetADFStatusProc(byte[] pStatus);
}
