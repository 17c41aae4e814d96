/*
 * Declares byte-exact layouts for the device ability record held by the VER200 side.
 * DEVICEABILITY_VER200 mirrors the native block field for field, and DEVICEABILITY_VER200_EX
 * carries its five text items as managed strings. Pack = 1 removes all padding, so field order and
 * widths fix every offset, and inserting, removing or resizing a field shifts everything after it.
 */
using System.Runtime.InteropServices;

namespace LibScanner
{
    //DEVICEABILITY P353
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct DEVICEABILITY_VER200
    {
        public ushort Version;
        public ushort Size;
        /// <summary>
        /// Five native pointers, each sized to the process (4 bytes in 32-bit, 8 bytes in 64-bit),
        /// so every later field moves by 20 bytes between the two. For example, BaseRes sits at 2 +
        /// 2 + 5 × 4 = 24 in a 32-bit process and at 44 in a 64-bit one.
        /// </summary>
        public System.IntPtr pVendorName;
        public System.IntPtr pModelName;
        public System.IntPtr pFWVersion;
        public System.IntPtr pPortType;
        public System.IntPtr pPortAddress;
        public ushort BaseRes;
        public uint FlatbedMaxWidth;
        public uint FlatbedMaxLength;
        public uint ADFMaxWidth;
        public uint ADFMaxLength;
        public uint XPAMaxWidth;
        public uint XPAMaxLength;
        public ushort FlatbedMinWidth;
        public ushort FlatbedMinLength;
        public ushort ADFMinWidth;
        public ushort ADFMinLength;
        public ushort XPAMinWidth;
        public ushort XPAMinLength;
        /// <summary>
        /// Under CharSet.Ansi a ByValArray of char takes one byte per element, so Reserved fills 2
        /// bytes. When marshaling to native, the array must hold exactly SizeConst elements or the
        /// marshaler throws.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public char[] Reserved;

        public byte LongPageLengthIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public char[] Reserved3;

        public uint ImageType;
        public uint DeviceType;
        public uint ScanMethod;
        public ushort OpticalRes;
        public ushort ADFMotorRes;
        public ushort FlatbedMotorRes;

        public byte ResolutionIndex;
        public byte HalftoneNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public char[] HalftoneIndex;
        public byte ErrorDiffusionNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public char[] DiffusionIndex;

        public byte LineartPixelBound;
        public byte GrayPixelBound;
        public byte ColorPixelBound;
        public byte HalftonePixelBound;
        public byte DiffusionPixelBound;
        public byte Gray4bitsPixelBound;

        public byte ButtonFunctionNumber;
        public byte UltraSonicSensorCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public char[] Reserved2;

        public byte YCbCrCapability;
        public ushort MinimumRes;

        public byte FrontADFBackground_R;
        public byte FrontADFBackground_G;
        public byte FrontADFBackground_B;
        public byte RearADFBackground_R;
        public byte RearADFBackground_G;
        public byte RearADFBackground_B;
        public byte FlatbedBackground_R;
        public byte FlatbedBackground_G;
        public byte FlatbedBackground_B;
        public byte ApplyLearningData;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public char[] Reserved0;

        public uint ScannerCapability0;
        public uint ScannerCapability1;
        public uint ScannerCapability2;
        public uint ScannerCapability3;
        public uint ScannerCapability4;

        //V2.1 or V2.2
        public ushort ShowSelectionsLCD;
        public ushort Consumables;
        public ushort SlaveOpticalRes;
        public byte SlaveResolutionIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 57)]
        public char[] Reserved1;
    }

    //DEVICEABILITY_VER200_EX
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct DEVICEABILITY_VER200_EX
    {
        /// <summary>
        /// Each string marshals as an ANSI char pointer, giving the same five text slots as the
        /// IntPtr fields of DEVICEABILITY_VER200, but as managed strings.
        /// </summary>
        public string VendorName;
        public string ModelName;
        public string FWVersion;
        public string PortType;
        public string PortAddress;
    }
}
