/*
 * Older API call that takes a single raw pointer argument and returns bool.
 */
namespace LibScanner
{
    public delegate bool GetPrepareStatusProc(System.IntPtr status);
}
