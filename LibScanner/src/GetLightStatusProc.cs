/*
 * Older API call that writes one byte back through ref status and returns bool.
 */
namespace LibScanner
{
    public delegate bool GetLightStatusProc(ref byte status);
}
