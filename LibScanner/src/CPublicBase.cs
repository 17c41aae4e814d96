/*
 * Holds process-wide hooks into a native scanner driver. It imports LoadLibrary, GetProcAddress
 * and FreeLibrary from kernel32, then declares one static delegate field and one IntPtr field for
 * each driver function. The f_ and p_ fields pair up by name and start as null and IntPtr.Zero, so
 * code must set an f_ field before calling through it, or the call throws NullReferenceException.
 * Two call sets sit side by side: an older set whose delegates return bool, and an API 2.0 set
 * whose delegates return int. Because every field is static, all scanners in the process share one
 * copy.
 */
using System;
using System.Runtime.InteropServices;

namespace LibScanner
{
    #region 自定義元件-類別

    internal class CPublicBase
    {
        #region DLL 參照

        // 參考自(PInvoke表格) http://msdn.microsoft.com/en-us/library/aa984673(v=VS.60).aspx
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr
            LoadLibrary(string strLibName);

        /// <summary>
        /// Returns IntPtr.Zero when the export is not found, so a failed lookup looks the same as a
        /// p_ field still at its initial value. The name is marshaled as an ANSI string, which
        /// matches the narrow export names Windows stores.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr
            GetProcAddress(IntPtr ipDllFile, string strProcName);

        /// <summary>
        /// Returns false on failure. Once the library's load count drops to zero, addresses taken
        /// from it, and any delegates built over them, no longer point at loaded code.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
        public static extern bool
            FreeLibrary(IntPtr ipDllFile);
        #endregion

        /// <summary>
        /// Older-API delegates. Their bool results marshal as a 4-byte Win32 BOOL. These delegate
        /// types carry no calling-convention attribute, so the platform default applies (stdcall on
        /// 32-bit Windows).
        /// </summary>
        public static InitializeDriverProc f_InitializeDriver = null;
        public static InitializeScannerProc f_InitializeScanner = null;
        public static TerminateDriverProc f_TerminateDriver = null;
        public static GetScannerAbilityProc f_GetScannerAbility = null;
        public static GetScannerAbilityExProc f_GetScannerAbilityEx = null;
        public static ReadNvmDataProc f_ReadNvmData = null;
        public static WriteNvmDataProc f_WriteNvmData = null;
        public static StartScanJobProc f_StartScanJob = null;
        public static EndScanJobProc f_EndScanJob = null;
        public static StartScanProc f_StartScan = null;
        public static StopScanProc f_StopScan = null;
        public static SetScanParameterProc f_SetScanParameter = null;
        public static SetGammaTableProc f_SetGammaTable = null;
        public static GetADFStatusProc f_GetADFStatus = null;
        public static GetScannerStatusExProc f_GetScannerStatusEx = null;
        public static GetScannerStatusProc f_GetScannerStatus = null;
        public static GetLastStatusCodeProc f_GetLastStatusCode = null;
        public static DoCancelProc f_DoCancel = null;
        public static ReadScanProc f_ReadScan = null;
        public static ReadScanExProc f_ReadScanEx = null;
        public static GetPrepareStatusProc f_GetPrepareStatus = null;
        public static GetLightStatusProc f_GetLightStatus = null;
        public static GeneralOperationProc f_GeneralOperation = null;
        public static TuneScanLengthProc f_TuneScanLength = null;

        /// <summary>
        /// Raw addresses that match the older-API f_ fields above by name; each starts at
        /// IntPtr.Zero.
        /// </summary>
        public static IntPtr p_InitializeDriver = IntPtr.Zero;
        public static IntPtr p_InitializeScanner = IntPtr.Zero;
        public static IntPtr p_TerminateDriver = IntPtr.Zero;
        public static IntPtr p_GetScannerAbility = IntPtr.Zero;
        public static IntPtr p_GetScannerAbilityEx = IntPtr.Zero;
        public static IntPtr p_ReadNvmData = IntPtr.Zero;
        public static IntPtr p_WriteNvmData = IntPtr.Zero;
        public static IntPtr p_StartScanJob = IntPtr.Zero;
        public static IntPtr p_EndScanJob = IntPtr.Zero;
        public static IntPtr p_StartScan = IntPtr.Zero;
        public static IntPtr p_StopScan = IntPtr.Zero;
        public static IntPtr p_SetScanParameter = IntPtr.Zero;
        public static IntPtr p_SetGammaTable = IntPtr.Zero;
        public static IntPtr p_GetADFStatus = IntPtr.Zero;
        public static IntPtr p_GetScannerStatusEx = IntPtr.Zero;
        public static IntPtr p_GetScannerStatus = IntPtr.Zero;
        public static IntPtr p_GetLastStatusCode = IntPtr.Zero;
        public static IntPtr p_DoCancel = IntPtr.Zero;
        public static IntPtr p_ReadScan = IntPtr.Zero;
        public static IntPtr p_ReadScanEx = IntPtr.Zero;
        public static IntPtr p_GetPrepareStatus = IntPtr.Zero;
        public static IntPtr p_GetLightStatus = IntPtr.Zero;
        public static IntPtr p_GeneralOperation = IntPtr.Zero;
        public static IntPtr p_TuneScanLength = IntPtr.Zero;

        #region [API]
        //API Ver. 2.0
        public static AVInitializeDriverProc f_AVInitializeDriver = null;
        /// <summary>
        /// Every delegate type in this group returns int and takes a uint APID as its first
        /// argument.
        /// </summary>
        public static AVTerminateDriverProc f_AVTerminateDriver = null;
        public static AVInitializeDeviceProc f_AVInitializeDevice = null;
        public static AVTerminateDeviceProc f_AVTerminateDevice = null;
        public static AVGetDeviceAbilityProc f_AVGetDeviceAbility = null;
        public static AVReadNVMDataProc f_AVReadNVMData = null;
        public static AVReadNVMDataExProc f_AVReadNVMDataEx = null;
        public static AVMemFreeProc f_AVMemFree = null;
        public static AVDeviceStatusProc f_AVDeviceStatus = null;
        public static AVStartJobProc f_AVStartJob = null;
        public static AVStopJobProc f_AVStopJob = null;
        public static AVSensorStatusProc f_AVSensorStatus = null;
        /// <summary>
        /// Holding the ImageBackFunc in a static field stops the garbage collector from collecting
        /// it while the field refers to it. This matters when the delegate is handed to native code
        /// such as AVStartScanProc: a collected callback would leave the native side calling freed
        /// memory.
        /// </summary>
        public static ImageBackFunc f_ImageBack = null;
        public static AVStartScanProc f_AVStartScan = null;
        public static AVStopScanProc f_AVStopScan = null;
        public static AVSetParameterProc f_AVSetParameter = null;
        public static AVSetHWProcessProc f_AVSetHWProcess = null;
        public static AVGeneralOperationProc f_AVGeneralOperation = null;
        public static AVRequestImageInfoProc f_AVRequestImageInfo = null;
        public static AVSetGammaProc f_AVSetGamma = null;
        public static AVGetDeviceListProc f_AVGetDeviceList = null;


        /// <summary>
        /// IntPtr counterparts of the API 2.0 delegates, paired by name and starting at
        /// IntPtr.Zero.
        /// </summary>
        public static IntPtr p_AVInitializeDriver = IntPtr.Zero;
        public static IntPtr p_AVTerminateDriver = IntPtr.Zero;
        public static IntPtr p_AVInitializeDevice = IntPtr.Zero;
        public static IntPtr p_AVTerminateDevice = IntPtr.Zero;
        public static IntPtr p_AVGetDeviceAbility = IntPtr.Zero;
        public static IntPtr p_AVReadNVMData = IntPtr.Zero;

        public static IntPtr p_AVReadNVMDataEx = IntPtr.Zero;
        public static IntPtr p_AVMemFree = IntPtr.Zero;
        public static IntPtr p_AVDeviceStatus = IntPtr.Zero;
        public static IntPtr p_AVStartJob = IntPtr.Zero;
        public static IntPtr p_AVStopJob = IntPtr.Zero;
        public static IntPtr p_AVSensorStatus = IntPtr.Zero;
        public static IntPtr p_ImageBack = IntPtr.Zero;
        public static IntPtr p_AVStartScan = IntPtr.Zero;
        public static IntPtr p_AVStopScan = IntPtr.Zero;
        public static IntPtr p_AVSetParameter = IntPtr.Zero;
        public static IntPtr p_AVSetHWProcess = IntPtr.Zero;
        public static IntPtr p_AVGeneralOperation = IntPtr.Zero;
        public static IntPtr p_AVRequestImageInfo = IntPtr.Zero;

        public static IntPtr p_AVSetGamma = IntPtr.Zero;
        public static IntPtr p_AVGetDeviceList = IntPtr.Zero;
        #endregion
    }

    #endregion
}
