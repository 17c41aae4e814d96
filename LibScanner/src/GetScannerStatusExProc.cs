/*
 * Older API call that takes three byte arrays and a uint Size passed by ref.
 */
namespace LibScanner
{
    public delegate bool GetScannerStatusExProc(byte[] PPAddress, byte[] PPType, byte[] ScanMode, ref uint Size);
}
