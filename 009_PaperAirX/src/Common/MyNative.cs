using System;

namespace PaperAirX.Common
{
    /// <summary>
    /// Desktop Window Manager calls of FormV2_Areo.
    /// </summary>
    public static class MyNative
    {
        public struct MARGINS
        {
            public int Left;
            public int Right;
            public int Top;
            public int Bottom;
        }

        public static bool DwmIsCompositionEnabled()
        {
            throw new NotImplementedException("Settings, plug-ins and the parts nothing opens");
        }

        public static void DwmExtendFrameIntoClientArea(IntPtr m_Handle, ref MARGINS m_Margins)
        {
            throw new NotImplementedException("Settings, plug-ins and the parts nothing opens");
        }
    }
}
