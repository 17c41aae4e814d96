/* Stand-in for the Windows kernel32.dll: the functions the code's DllImports call, done with POSIX calls.
   Built by Directory.Build.targets into libkernel32.so beside each project's assemblies.
   Strings from Ansi declarations arrive as UTF-8 (plain export names); Unicode ones would need a ...W name. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stddef.h>

typedef int BOOL;

/* LoadLibrary / GetProcAddress / FreeLibrary: a module is a shared object opened with dlopen. */
void *LoadLibrary(const char *file)
{
    return file ? dlopen(file, RTLD_NOW) : NULL;
}

void *GetProcAddress(void *module, const char *name)
{
    return module && name ? dlsym(module, name) : NULL;
}

BOOL FreeLibrary(void *module)
{
    return module && dlclose(module) == 0;
}
