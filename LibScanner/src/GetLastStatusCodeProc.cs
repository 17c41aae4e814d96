/*
 * Older API call that writes a uint Status through ref; its first argument is a raw pointer.
 */
namespace LibScanner
{
    public delegate bool GetLastStatusCodeProc(System.IntPtr Reserved, ref uint Status);
}
