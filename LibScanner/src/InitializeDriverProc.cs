/*
 * Older API call with no arguments; its bool result marshals as a 4-byte BOOL.
 */
namespace LibScanner
{
    public delegate bool InitializeDriverProc();
}
