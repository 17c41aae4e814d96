/*
 * Older API call that fills a SCANNERABILITYEX struct passed by ref and returns bool.
 */
namespace LibScanner
{
    public delegate bool GetScannerAbilityExProc(ref SCANNERABILITYEX s_SCANNERABILITYEX);
}
