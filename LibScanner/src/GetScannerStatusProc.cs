/*
 * Older API call that takes four byte arrays, each passed as a pointer to its first element.
 */
namespace LibScanner
{
    public delegate bool GetScannerStatusProc(byte[] PPAddress, byte[] PPType, byte[] ScanMode, byte[] ErrorCode);
}
