/*
 * Native call that passes a GammaTable pointer with int Size, bits, Filter and head.
 */
namespace LibScanner
{
    public delegate int AVSetGammaProc(uint APID, System.IntPtr HDevice, System.IntPtr GammaTable, int Size, int bits, int Filter, int head);
}
