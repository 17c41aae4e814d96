/*
 * Native call that writes a pointer back through ref pAbility and returns an int result.
 */
namespace LibScanner
{
    public delegate int AVGetDeviceAbilityProc(uint APID, System.IntPtr HDevice, ref System.IntPtr pAbility);
}
