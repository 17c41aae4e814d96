/*
 * Packed block of hardware image-processing settings that holds no pointers, so it is 4 + 11 + 8 +
 * 1 + 8 + 6 + 94 = 132 bytes in both 32-bit and 64-bit processes. Field order fixes every offset,
 * and the total stays at 132 only if Reserved shrinks by whatever is added.
 */
using System.Runtime.InteropServices;

using UnmanagedType = System.Runtime.InteropServices.UnmanagedType;

namespace LibScanner
{
    //HWIMAGEPROCPARAMETER_VER200 P764
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct HWIMAGEPROCPARAMETER_VER200
    {
        public ushort Version;
        public ushort Size;
        public byte AutoColor;
        public byte BlurLevel;
        public byte SharpenLevel;
        public byte RemoveBG;
        public byte BlankDetect;
        public byte Hori_MagSwitch;
        public byte Ver_MagSwitch;
        public byte WatermarkSwitch;
        public byte ImageMode;
        public byte AutoOrientation;
        public byte CropDeskew;
        public ushort CropDeskewMarginBottom;
        public ushort CropDeskewMarginRight;
        public ushort CropDeskewMarginTop;
        public ushort CropDeskewMarginLeft;
        public byte Rotate;
        public uint ImageWidthResize;
        public uint ImageHeightResize;
        public byte CropBgPaddingR;
        public byte CropBgPaddingG;
        public byte CropBgPaddingB;
        public byte EraseVerticalLine;
        public byte Descreen;
        public byte ColorMatrix;
        /// <summary>
        /// Must be a 94-element array when marshaled to native, or the marshaler throws; a
        /// default-constructed struct leaves it null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 94)]
        public byte[] Reserved;
    }
}
