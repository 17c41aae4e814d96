using System;
using System.Runtime.InteropServices;

namespace PaperAirX.Common
{
    /// <summary>
    /// Desktop Window Manager calls of FormV2_Areo.
    /// </summary>
    public static class MyNative
    {
        /// <summary>
        /// The field order must match the native MARGINS: left, right, top, bottom.
        /// </summary>
        public struct MARGINS
        {
            public int Left;
            public int Right;
            public int Top;
            public int Bottom;
        }

        [DllImport("dwmapi", EntryPoint = "DwmIsCompositionEnabled")]
        private static extern int DwmIsCompositionEnabled(out bool m_Enabled);

        public static bool DwmIsCompositionEnabled()
        {
            // An HRESULT of 0 is S_OK; if the call fails, composition is reported as off.
            return DwmIsCompositionEnabled(out bool m_Enabled) == 0 && m_Enabled;
        }

        [DllImport("dwmapi")]
        public static extern int DwmExtendFrameIntoClientArea(IntPtr m_Handle, ref MARGINS m_Margins);
    }
}
