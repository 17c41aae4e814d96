/* Stand-in for a PaperAirX plug-in DLL: the exports LibMyType.MyPlugin loads (Initialize, GetInformation,
 * PropertyDialog, PreProcess, ProcessFiles, Release). Its setting file is its log: each call appends a line
 * (UTF-8) to it: "PropertyDialog <LCID>" for the setup dialog, "PreProcess <LCID>", "ProcessFiles <file>"
 * for each file it is handed (a file that does not exist stops it with the message "File not found: <file>"),
 * and, with VID 0638, "Key <UTF-16 code units in hex>" for the text that follows the setting file's name
 * after a comma. Capabilities: PCF_PROPERTYUI | PCF_PREPROCESS | PCF_FILE_PROCESSFILE. Its icon file is the
 * PNG of its own name beside it (Plugin/FileList.dll: Plugin/FileList.png).
 * Settings (environment): PLUGIN_VID  the VID it reports (default "0001").
 * Built to libplugin.so by the root Directory.Build.targets. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <uchar.h>
#include <unistd.h>

#define PR_FALSE 0x0
#define PR_TRUE 0x1
#define PR_DIALOG_OK 0x8
#define PCF_PROPERTYUI 0x1
#define PCF_PREPROCESS 0x2
#define PCF_FILE_PROCESSFILE 0x8
#define FILE_FORMAT_JPG 0x4
#define FILE_FORMAT_PDF 0x20

#pragma pack(push, 1)
typedef struct
{
    const uint16_t *SettingFile;
    uint32_t SettingFileSize;
    const uint16_t *ProcessFiles;
    uint32_t ProcessFilesSize;
    uint32_t LocaleID;
} PLUGIN_PROCESS_DATA;
#pragma pack(pop)

/* The layout of LibMyType.PLUGIN_INFO_V1: UTF-16 fixed buffers, 8-byte aligned formats, 1208 bytes. */
typedef struct
{
    char16_t VID[8], Supplier[12], Name[32], Version[16], Description[260];
    uint64_t SupportedFormat, DefaultFormat;
    char16_t IconFile[260];
    uint32_t CapabilityFlag, DotNetFramework, Size;
} PLUGIN_INFO_V1;
_Static_assert(sizeof(PLUGIN_INFO_V1) == 1208, "PLUGIN_INFO_V1 layout");

static PLUGIN_INFO_V1 m_Info;
static uint16_t m_Msg[1024];

static void put(char16_t *dst, size_t cap, const char16_t *src)
{
    memset(dst, 0, cap * sizeof(char16_t));
    for (size_t i = 0; i + 1 < cap && src[i]; i++) dst[i] = src[i];
}

/* n UTF-16 code units to a new UTF-8 string; backslashes become slashes (the code's paths). */
static char *utf8(const uint16_t *s, size_t n)
{
    char *out = malloc(n * 3 + 1), *p = out;
    for (size_t i = 0; i < n; i++)
    {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c == '\\') c = '/';
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = 0xC0 | (c >> 6); *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | (c >> 12); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | (c >> 18); *p++ = 0x80 | ((c >> 12) & 0x3F); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return out;
}

/* The reply text (empty = success) goes back through the message slot, its length through messageLen. */
static void reply(void **message, void *messageLen, const char *text, const uint16_t *name, size_t n)
{
    size_t len = 0;
    while (*text && len < 512) m_Msg[len++] = (unsigned char)*text++;
    for (size_t i = 0; i < n && len < 1023; i++) m_Msg[len++] = name[i];
    m_Msg[len] = 0;
    if (message) *message = m_Msg;
    if (messageLen) *(uint32_t *)messageLen = (uint32_t)len;
}

/* The setting file's name: the whole string, or with VID 0638 the part before the first comma. */
static size_t setting_length(const PLUGIN_PROCESS_DATA *data)
{
    size_t n = data->SettingFile ? data->SettingFileSize : 0;
    if (memcmp(m_Info.VID, u"0638", 10) == 0)
        for (size_t i = 0; i < n; i++)
            if (data->SettingFile[i] == ',') return i;
    return n;
}

/* Appends a line to the setting file; false when it cannot be written. */
static int log_line(const PLUGIN_PROCESS_DATA *data, const char *what, const char *value)
{
    char *path = utf8(data->SettingFile, setting_length(data));
    FILE *f = fopen(path, "a");
    free(path);
    if (!f) return 0;
    fprintf(f, "%s %s\n", what, value);
    fclose(f);
    return 1;
}

/* This library's own path with the extension .png, in UTF-16. */
static void icon_file(char16_t *dst, size_t cap)
{
    Dl_info self;
    char path[1024] = "";
    if (dladdr((void *)icon_file, &self) && self.dli_fname)
        snprintf(path, sizeof path - 4, "%s", self.dli_fname);
    char *dot = strrchr(path, '.'), *slash = strrchr(path, '/');
    strcpy(dot && (!slash || dot > slash) ? dot : path + strlen(path), ".png");
    memset(dst, 0, cap * sizeof(char16_t));
    size_t n = 0;
    for (const unsigned char *p = (const unsigned char *)path; *p && n + 2 < cap; p++)
    {
        uint32_t c = *p;
        if (c >= 0xF0) { c = (c & 0x07) << 18 | (p[1] & 0x3F) << 12 | (p[2] & 0x3F) << 6 | (p[3] & 0x3F); p += 3; }
        else if (c >= 0xE0) { c = (c & 0x0F) << 12 | (p[1] & 0x3F) << 6 | (p[2] & 0x3F); p += 2; }
        else if (c >= 0xC0) { c = (c & 0x1F) << 6 | (p[1] & 0x3F); p += 1; }
        if (c >= 0x10000) { dst[n++] = 0xD800 + ((c - 0x10000) >> 10); c = 0xDC00 + ((c - 0x10000) & 0x3FF); }
        dst[n++] = c;
    }
}

uint32_t Initialize(void)
{
    return 1;
}

uint32_t GetInformation(PLUGIN_PROCESS_DATA *data, int32_t *spec, PLUGIN_INFO_V1 **info, void **message, void *messageLen)
{
    const char *vid = getenv("PLUGIN_VID");
    char16_t v[8] = { 0 };
    for (int i = 0; i < 7 && vid && vid[i]; i++) v[i] = (unsigned char)vid[i];
    put(m_Info.VID, 8, vid && *vid ? v : u"0001");
    put(m_Info.Supplier, 12, u"Stand-in");
    /* The name follows the locale: Chinese (Taiwan) or English. */
    put(m_Info.Name, 32, data && data->LocaleID == 1028 ? u"檔案清單外掛" : u"File List Plug-in");
    put(m_Info.Version, 16, u"1.0.0");
    put(m_Info.Description, 260, u"Writes the names of the files it is given into its setting file.");
    m_Info.SupportedFormat = FILE_FORMAT_JPG | FILE_FORMAT_PDF;
    m_Info.DefaultFormat = FILE_FORMAT_JPG;
    icon_file(m_Info.IconFile, 260);
    m_Info.CapabilityFlag = PCF_PROPERTYUI | PCF_PREPROCESS | PCF_FILE_PROCESSFILE;
    m_Info.DotNetFramework = 0;
    m_Info.Size = sizeof(PLUGIN_INFO_V1);
    *info = &m_Info;
    reply(message, messageLen, "", NULL, 0);
    return spec && *spec == 1 ? PR_TRUE : PR_FALSE;
}

uint32_t PropertyDialog(PLUGIN_PROCESS_DATA *data, void **message, void *messageLen)
{
    char lcid[16];
    snprintf(lcid, sizeof lcid, "%u", data->LocaleID);
    reply(message, messageLen, "", NULL, 0);
    return log_line(data, "PropertyDialog", lcid) ? PR_DIALOG_OK : PR_FALSE;
}

uint32_t PreProcess(PLUGIN_PROCESS_DATA *data, void **message, void *messageLen)
{
    char lcid[16];
    snprintf(lcid, sizeof lcid, "%u", data->LocaleID);
    reply(message, messageLen, "", NULL, 0);
    return log_line(data, "PreProcess", lcid) ? PR_TRUE : PR_FALSE;
}

/* The files come as one string, each name followed by a comma. */
uint32_t ProcessFiles(PLUGIN_PROCESS_DATA *data, void **message, void *messageLen)
{
    size_t n = data->ProcessFiles ? data->ProcessFilesSize : 0, start = 0, key = setting_length(data) + 1;
    if (key < data->SettingFileSize)
    {
        char *hex = malloc((data->SettingFileSize - key) * 4 + 1);
        for (size_t i = key; i < data->SettingFileSize; i++) sprintf(hex + (i - key) * 4, "%04x", data->SettingFile[i]);
        hex[(data->SettingFileSize - key) * 4] = 0;
        log_line(data, "Key", hex);
        free(hex);
    }
    for (size_t i = 0; i <= n; i++)
    {
        if (i < n && data->ProcessFiles[i] != ',') continue;
        if (i > start)
        {
            char *file = utf8(data->ProcessFiles + start, i - start);
            int ok = access(file, F_OK) == 0;
            if (ok) log_line(data, "ProcessFiles", file);
            free(file);
            if (!ok)
            {
                reply(message, messageLen, "File not found: ", data->ProcessFiles + start, i - start);
                return PR_FALSE;
            }
        }
        start = i + 1;
    }
    reply(message, messageLen, "", NULL, 0);
    return PR_TRUE;
}

uint32_t Release(void)
{
    return 1;
}
