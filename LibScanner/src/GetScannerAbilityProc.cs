/*
 * Older API call that fills a SCANNERABILITY struct passed by ref and returns bool.
 */
namespace LibScanner
{
    public delegate bool GetScannerAbilityProc(ref SCANNERABILITY s_SCANNERABILITY);
}
