namespace LibScanner
{
    /// <summary>
    /// The third parameter reuses the delegate type's name; it is a pointer, read per Side.
    /// </summary>
    public delegate int AVSetHWProcessProc(uint APID, System.IntPtr HDevice, System.IntPtr AVSetHWProcessProc, int Side);
}
