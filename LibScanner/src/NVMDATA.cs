/*
 * Packed image of a device's non-volatile data: counters, edge values, dates, magnification,
 * identity text and power settings in one fixed block. With Pack = 1 and one-byte ANSI chars it
 * totals 16 + 12 + 16 + 2 + 24 + 2 + 1 + 12 + 1 + 16 + 16 + 4 + 2 + 4 = 128 bytes, so any field
 * change moves every later offset.
 */
using System.Runtime.InteropServices;

namespace LibScanner
{
    //NVMDATA
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct NVMDATA
    {
        public uint PadScanCount;//===============14
        public uint ADFSingleModeScanCount; //     15
        public uint ADFDuplexModeScanCount;//     16
        public uint FlatbedScanCount; //===========13
        public ushort LeadingEdgeFletbed; //:=================================123
        public ushort SideEdgeFletbed;
        public ushort LeadingEdgeADFFrontPage;
        public ushort SideEdgeADFFrontPage;
        public ushort LeadingEdgeADFRearPage;
        public ushort SideEdgeADFRearPage;
        /// <summary>
        /// Month, day and year are stored in that order, not year first; reordering them to read
        /// naturally would misalign the native data.
        /// </summary>
        public ushort BornMonth; //=============6
        public ushort BornDay; //=============7
        public ushort BornYear; //=============5
        public ushort FirstScanMonth; //=============9
        public ushort FirstScanDay; //=============10
        public ushort FirstScanYear; //=============8
        public ushort VerticalMagnification; //=============11
        public ushort HorizontalMagnification; //=============12
        public byte CCDType; //=============3, 1
        /// <summary>
        /// 1:high 2:low 3:auto
        /// </summary>
        public byte ScanSpeed; //=============4
        /// <summary>
        /// Fixed 24-element array. new string(SN) keeps all 24 chars, including any '\0' padding,
        /// so trimming is up to the reader. Marshaling back to native needs exactly 24 elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public char[] SN; //=============1, 2, 17, 18, 22
        /// <summary>
        /// sec->min: N1435, 0-off, 1-1 min, 2-2min, 3-5 min
        /// </summary>
        public ushort PowerSavingTime;//=============19
        public byte AutoFeed;//=====================20
        public uint RollerCount;//==================21
        public uint MultifeedCount;//===============22
        public uint JamCount;//=====================23
        public byte ReserveForFirmware; //=============24
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] IdentifyInfo;   //============ 25
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] FormalName;
        public byte FunctionCode;
        public byte PreFeed;
        public byte PreFeedTime; //============27
        public byte ButtonNumber; //=============28
        /// <summary>
        /// sec->min
        /// </summary>
        public ushort PowerOffTime; //=============29
        public uint PrintOutCount; //=============30
    }
}
