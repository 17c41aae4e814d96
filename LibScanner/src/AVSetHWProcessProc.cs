namespace LibScanner
{
    /// <summary>
    /// The third parameter is a pointer, read per Side.
    /// </summary>
    public delegate int AVSetHWProcessProc(uint APID, System.IntPtr HDevice, System.IntPtr pHWImageProcParam, int Side);
}
