/* Stand-in for the Windows kernel32.dll: the functions the code's DllImports call, done with POSIX calls.
   Built by Directory.Build.targets into libkernel32.so beside each project's assemblies.
   Strings come from Ansi declarations, which Mono passes as UTF-8 under the plain export names.
   A handle is a file descriptor; "kernel32.dll" (with .dll) imports go to Mono's own map, "kernel32" ones come here. */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <sys/utsname.h>
#include <unistd.h>

typedef int BOOL;
#define INVALID_HANDLE_VALUE ((void *)(intptr_t)-1)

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

/* A module already loaded; "kernel32" is this library. */
void *GetModuleHandle(const char *name)
{
    Dl_info self;
    void *module;
    if (name && strncasecmp(name, "kernel32", 8) == 0 && dladdr((void *)GetModuleHandle, &self))
        name = self.dli_fname;
    module = dlopen(name, RTLD_LAZY | RTLD_NOLOAD);
    if (module)
        dlclose(module);
    return module;
}

void *GetCurrentProcess(void)
{
    return INVALID_HANDLE_VALUE;
}

/* WOW64 means a 32-bit process on a 64-bit system. */
BOOL IsWow64Process(void *process, BOOL *wow64)
{
    struct utsname u;
    *wow64 = sizeof(void *) == 4 && uname(&u) == 0 && strstr(u.machine, "64") != NULL;
    return 1;
}

/* INI files: "[section]" headers and "key=value" lines; names match without case, blanks around them are ignored. */
static char *read_file(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    char *text = NULL;
    long n;
    *len = 0;
    if (!f)
        return NULL;
    if (fseek(f, 0, SEEK_END) == 0 && (n = ftell(f)) >= 0 && (text = malloc(n + 1)) != NULL)
    {
        rewind(f);
        *len = fread(text, 1, n, f);
    }
    fclose(f);
    return text;
}

static void trim(const char *s, const char *e, char *out, size_t size)
{
    size_t n;
    while (s < e && isspace((unsigned char)*s))
        s++;
    while (e > s && isspace((unsigned char)e[-1]))
        e--;
    n = (size_t)(e - s) < size - 1 ? (size_t)(e - s) : size - 1;
    memcpy(out, s, n);
    out[n] = 0;
}

/* Parses the line [s, e): 1 for a section header (name in a), 2 for a key line (key in a, value in b), else 0. */
static int ini_line(const char *s, const char *e, char *a, char *b, size_t size)
{
    const char *c;
    while (s < e && isspace((unsigned char)*s))
        s++;
    if (s < e && *s == '[' && (c = memchr(s, ']', e - s)) != NULL)
    {
        trim(s + 1, c, a, size);
        return 1;
    }
    if (s == e || *s == ';' || (c = memchr(s, '=', e - s)) == NULL)
        return 0;
    trim(s, c, a, size);
    trim(c + 1, e, b, size);
    return 2;
}

uint32_t GetPrivateProfileString(const char *app, const char *key, const char *def, char *ret, uint32_t size, const char *file)
{
    char a[4096], b[4096];
    size_t len, n;
    char *text = app && key ? read_file(file, &len) : NULL;
    const char *p = text, *e, *value = def ? def : "";
    int in = 0, t;
    for (; text && p < text + len; p = e + 1)
    {
        e = memchr(p, '\n', text + len - p);
        if (!e)
            e = text + len;
        t = ini_line(p, e, a, b, sizeof a);
        if (t == 1)
            in = strcasecmp(a, app) == 0;
        else if (t == 2 && in && strcasecmp(a, key) == 0)
        {
            n = strlen(b);
            if (n >= 2 && (b[0] == '"' || b[0] == '\'') && b[n - 1] == b[0])
            {
                b[n - 1] = 0;
                memmove(b, b + 1, n - 1);
            }
            value = b;
            break;
        }
    }
    n = 0;
    if (size > 0)
    {
        n = strlen(value);
        if (n > size - 1)
            for (n = size - 1; n > 0 && ((unsigned char)value[n] & 0xC0) == 0x80; n--)
                ;
        memcpy(ret, value, n);
        ret[n] = 0;
    }
    free(text);
    return (uint32_t)n;
}

/* Sets key=value in the section (adding either as needed); a NULL value deletes the key, a NULL key the section. */
BOOL WritePrivateProfileString(const char *app, const char *key, const char *value, const char *file)
{
    char a[4096], b[4096];
    size_t len;
    char *text = read_file(file, &len);
    const char *p = text, *e;
    int in = 0, done = 0, t;
    FILE *f;
    if (!app || !(f = fopen(file, "wb")))
    {
        free(text);
        return 0;
    }
    for (; text && p < text + len; p = e + 1)
    {
        e = memchr(p, '\n', text + len - p);
        if (!e)
            e = text + len;
        t = ini_line(p, e, a, b, sizeof a);
        if (t == 1)
        {
            if (in && !done && key && value)
                fprintf(f, "%s=%s\r\n", key, value);
            done |= in;
            in = strcasecmp(a, app) == 0;
        }
        if (in && (!key || (t == 2 && strcasecmp(a, key) == 0)))
        {
            if (key && value)
                fprintf(f, "%s=%s\r\n", key, value);
            done = 1;
            continue;
        }
        fwrite(p, 1, (e < text + len ? e + 1 : e) - p, f);
    }
    if (len > 0 && text[len - 1] != '\n' && key && value && !done)
        fputs("\r\n", f);
    if (!in && !done && key && value)
        fprintf(f, "[%s]\r\n", app);
    if (!done && key && value)
        fprintf(f, "%s=%s\r\n", key, value);
    free(text);
    return fclose(f) == 0;
}

/* CreateFile: access GENERIC_READ/GENERIC_WRITE, dispositions as in System.IO.FileMode. */
void *CreateFile(const char *name, uint32_t access, uint32_t share, void *sa, uint32_t disposition, uint32_t flags, void *tmpl)
{
    static const int create[] = { 0, O_CREAT | O_EXCL, O_CREAT | O_TRUNC, 0, O_CREAT, O_TRUNC };
    int mode = (access & 0x80000000u) && (access & 0x40000000u) ? O_RDWR : (access & 0x40000000u) ? O_WRONLY : O_RDONLY;
    int fd = open(name, mode | O_CLOEXEC | (disposition < 6 ? create[disposition] : 0), 0666);
    return fd < 0 ? INVALID_HANDLE_VALUE : (void *)(intptr_t)fd;
}

uint32_t GetFileSize(void *file, uint32_t *high)
{
    struct stat st;
    if (fstat((int)(intptr_t)file, &st) != 0)
        return 0xFFFFFFFFu;
    if (high)
        *high = (uint32_t)((uint64_t)st.st_size >> 32);
    return (uint32_t)st.st_size;
}

BOOL CloseHandle(void *handle)
{
    return close((int)(intptr_t)handle) == 0;
}

/* A mapping of a file is a second descriptor of it; one without a file (0 or INVALID_HANDLE_VALUE) is
   named shared memory that other processes open by the same name. */
void *CreateFileMapping(void *file, void *sa, uint32_t protect, uint32_t high, uint32_t low, const char *name)
{
    char path[256];
    struct stat st;
    off_t size = (off_t)(((uint64_t)high << 32) | low);
    int fd;
    if (file && file != INVALID_HANDLE_VALUE)
        fd = fcntl((int)(intptr_t)file, F_DUPFD_CLOEXEC, 1);
    else
    {
        if (!name || snprintf(path, sizeof path, "/%s", name) >= (int)sizeof path || strchr(path + 1, '/'))
            return NULL;
        fd = shm_open(path, O_RDWR | O_CREAT, 0600);
        if (fd >= 0 && (fstat(fd, &st) != 0 || (st.st_size < size && ftruncate(fd, size) != 0)))
        {
            close(fd);
            fd = -1;
        }
    }
    return fd < 0 ? NULL : (void *)(intptr_t)fd;
}

/* Views: the lengths that UnmapViewOfFile needs. */
static struct { void *base; size_t size; } views[64];
static pthread_mutex_t views_lock = PTHREAD_MUTEX_INITIALIZER;

/* access: FILE_MAP_WRITE 2, FILE_MAP_READ 4; a size of 0 maps the object up to its end. */
void *MapViewOfFile(void *mapping, uint32_t access, uint32_t high, uint32_t low, size_t bytes)
{
    struct stat st;
    off_t offset = (off_t)(((uint64_t)high << 32) | low);
    int fd = (int)(intptr_t)mapping, i;
    void *base;
    if (bytes == 0)
    {
        if (fstat(fd, &st) != 0 || st.st_size <= offset)
            return NULL;
        bytes = (size_t)(st.st_size - offset);
    }
    base = mmap(NULL, bytes, PROT_READ | (access & 2 ? PROT_WRITE : 0), MAP_SHARED, fd, offset);
    if (base == MAP_FAILED)
        return NULL;
    pthread_mutex_lock(&views_lock);
    for (i = 0; i < 64 && views[i].base; i++)
        ;
    if (i < 64)
    {
        views[i].base = base;
        views[i].size = bytes;
    }
    pthread_mutex_unlock(&views_lock);
    if (i == 64)
    {
        munmap(base, bytes);
        return NULL;
    }
    return base;
}

BOOL UnmapViewOfFile(void *base)
{
    int i, ok = 0;
    pthread_mutex_lock(&views_lock);
    for (i = 0; i < 64 && !ok; i++)
        if (base && views[i].base == base)
        {
            ok = munmap(base, views[i].size) == 0;
            views[i].base = NULL;
        }
    pthread_mutex_unlock(&views_lock);
    return ok;
}
