using System;
using System.Runtime.InteropServices;

namespace LibMyType
{
    /// <summary>
    /// No StructLayout is given, so C# default sequential layout applies. The fields add up to 1204
    /// bytes, and with default 8-byte packing the marshaled size rounds up to 1208.
    /// </summary>
    public struct PLUGIN_INFO_V1
    {
        /// <summary>
        /// 驅動程式識別碼
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] VID;
        /// <summary>
        /// 供應商名稱
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] Supplier;
        /// <summary>
        /// 驅動程式名稱
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] Name;
        /// <summary>
        /// 版本
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Version;
        /// <summary>
        /// 驅動程式說明
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 520)]
        public byte[] Description;
        /// <summary>
        /// 驅動程式支援的輸出資料格式
        /// </summary>
        public UInt64 SupportedFormat;
        /// <summary>
        /// 驅動程式預設的輸出資料格式
        /// </summary>
        public UInt64 DefaultFormat;
        /// <summary>
        /// 驅動程式處理圖像檔案名稱
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 520)]
        public byte[] IconFile;
        /// <summary>
        /// 驅動程式的功能旗標
        /// </summary>
        public UInt32 CapabilityFlag;
        /// <summary>
        /// DotNet是否支援
        /// </summary>
        public UInt32 DotNetFramework;

        /// <summary>
        /// 結構大小
        /// </summary>
        public UInt32 Size;
    }
}
