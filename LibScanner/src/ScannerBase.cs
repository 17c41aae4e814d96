/*
 * Empty base class; ScannerEx derives from it and adds the scanning entry points.
 */
namespace LibScanner
{
    public class ScannerBase
    {
    }
}
