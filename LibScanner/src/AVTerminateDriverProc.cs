/*
 * Native entry point that takes only APID and returns an int result.
 */
namespace LibScanner
{
    public delegate int AVTerminateDriverProc(uint APID);
}
