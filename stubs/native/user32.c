/* Stand-in for the Windows user32.dll: the window calls the code makes. Mono's Windows Forms owns the real
   windows, so these only keep the capture and answer as Windows would. Built by Directory.Build.targets into libuser32.so. */
#include <stdint.h>

typedef int BOOL;

static int capture;

int SetCapture(int hwnd)
{
    int previous = capture;
    capture = hwnd;
    return previous;
}

BOOL ReleaseCapture(void)
{
    capture = 0;
    return 1;
}

BOOL AllowSetForegroundWindow(uint32_t pid)
{
    return 1;
}

BOOL SetForegroundWindow(void *hwnd)
{
    return hwnd != 0;
}

/* Returns whether the window was visible before; these windows are not tracked. */
BOOL ShowWindow(void *hwnd, int cmd)
{
    return 0;
}

/* RegisterWindowMessage: the same number for the same name (any case) in every process, 0xC000-0xFFFF. */
static uint32_t fnv(uint32_t hash, uint32_t c)
{
    return (hash ^ (c >= 'A' && c <= 'Z' ? c + 32 : c)) * 16777619u;
}

uint32_t RegisterWindowMessageA(const char *name)
{
    uint32_t hash = 2166136261u;
    while (name && *name)
        hash = fnv(hash, (unsigned char)*name++);
    return name ? 0xC000 + hash % 0x4000 : 0;
}

uint32_t RegisterWindowMessageW(const uint16_t *name)
{
    uint32_t hash = 2166136261u;
    while (name && *name)
        hash = fnv(hash, *name++);
    return name ? 0xC000 + hash % 0x4000 : 0;
}
