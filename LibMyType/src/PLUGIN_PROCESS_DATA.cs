using System;
using System.Runtime.InteropServices;

namespace LibMyType
{
    /// <summary>
    /// Pack = 1 with two pointers gives 20 bytes in a 32-bit process and 28 bytes in a 64-bit
    /// process. The native side must use the same bitness.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PLUGIN_PROCESS_DATA
    {
        /// <summary>
        /// setting.dat 檔案關聯位置
        /// </summary>
        public IntPtr SettingFile;
        /// <summary>
        /// setting.dat 檔案長度
        /// </summary>
        public UInt32 SettingFileSize;

        /// <summary>
        /// 掃描後的原始檔
        /// </summary>    
        public IntPtr ProcessFiles;
        /// <summary>
        /// 掃描後原始檔的長度
        /// </summary>
        public UInt32 ProcessFilesSize;

        /// <summary>
        /// Plugin Locale ID
        /// </summary>
        public UInt32 LocaleID;
    }
}
