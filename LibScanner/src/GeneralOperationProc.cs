/*
 * Older API call that takes Operation, Tag, data type, count and a buffer pointer and returns
 * bool.
 */
namespace LibScanner
{
    public delegate bool GeneralOperationProc(byte Operation, ushort Tag, uint dwDataTypeID, ushort wDataCount, System.IntPtr pBuffer);
}
