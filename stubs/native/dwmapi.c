/* Stand-in for Windows dwmapi.dll (Desktop Window Manager) for PaperAirX.Common.MyNative (FormV2_Areo):
 * there is no compositor here, so composition is off and the frame is not extended into the client area.
 * Built to libdwmapi.so by the root Directory.Build.targets. */
#include <stdint.h>

#define S_OK 0
#define DWM_E_COMPOSITIONDISABLED ((int32_t)0x80263001)

int32_t DwmIsCompositionEnabled(int32_t *enabled)
{
    *enabled = 0;
    return S_OK;
}

int32_t DwmExtendFrameIntoClientArea(void *hwnd, const void *margins)
{
    return DWM_E_COMPOSITIONDISABLED;
}
