/* Stand-in for the Windows user32.dll: the window calls the code makes. Mono's Windows Forms owns the real
   windows, so these only keep the capture and answer as Windows would; the keyboard is the X server's.
   Built by Directory.Build.targets into libuser32.so. */
#include <dlfcn.h>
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

uint32_t RegisterWindowMessageW(const uint16_t *name)
{
    uint32_t hash = 2166136261u;
    while (name && *name)
        hash = fnv(hash, *name++);
    return name ? 0xC000 + hash % 0x4000 : 0;
}

/* GetAsyncKeyState for VK_SHIFT, VK_CONTROL and VK_MENU (0x10-0x12): the high bit is set while the left or
   right key is down on the X server's keyboard ($DISPLAY), as XQueryKeymap tells through libX11, which Mono's
   Windows Forms loads too. Other keys, and no display, read as up. */
int16_t GetAsyncKeyState(int vkey)
{
    static const unsigned long keysyms[3][2] = { { 0xffe1, 0xffe2 }, { 0xffe3, 0xffe4 }, { 0xffe9, 0xffea } };
    static void *x11, *display;
    char keys[32];
    if (vkey < 0x10 || vkey > 0x12)
        return 0;
    if (!display)
    {
        void *(*open_display)(const char *);
        x11 = x11 ? x11 : dlopen("libX11.so.6", RTLD_NOW);
        open_display = x11 ? (void *(*)(const char *))dlsym(x11, "XOpenDisplay") : 0;
        if (!open_display || !(display = open_display(0)))
            return 0;
    }
    ((int (*)(void *, char *))dlsym(x11, "XQueryKeymap"))(display, keys);
    for (int i = 0; i < 2; i++)
    {
        unsigned char code = ((unsigned char (*)(void *, unsigned long))dlsym(x11, "XKeysymToKeycode"))(display, keysyms[vkey - 0x10][i]);
        if (code && (keys[code / 8] & (1 << (code % 8))))
            return (int16_t)0x8000;
    }
    return 0;
}
