/* Stand-in for AV2PDF.dll (export Image2PDF, called by LibCSDK.MyMelrovikPDF.PDF): writes an image
 * into a PDF with the given title, author, subject, keywords, creator and producer, through
 * Debian's img2pdf. The arguments arrive as UTF-16 strings (LPWStr). */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>
#include <unistd.h>

/* UTF-16 to a new UTF-8 string; with slash set, backslashes become slashes (the code's paths). */
static char *utf8(const uint16_t *s, int slash)
{
    size_t n = 0;
    while (s && s[n]) n++;
    char *out = malloc(n * 3 + 1), *p = out;
    for (size_t i = 0; i < n; i++)
    {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c == '\\' && slash) c = '/';
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = 0xC0 | (c >> 6); *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | (c >> 12); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | (c >> 18); *p++ = 0x80 | ((c >> 12) & 0x3F); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return out;
}

int Image2PDF(const uint16_t *input, const uint16_t *output, const uint16_t *title, const uint16_t *author,
              const uint16_t *subject, const uint16_t *keywords, const uint16_t *creator, const uint16_t *producer)
{
    static const char *options[] = { "--title", "--author", "--subject", "--keywords", "--creator", "--producer" };
    const uint16_t *values[] = { title, author, subject, keywords, creator, producer };
    char *argv[18] = { "img2pdf", utf8(input, 1), "-o", utf8(output, 1) };
    int argc = 4;
    for (int i = 0; i < 6; i++)
    {
        char *v = utf8(values[i], 0);
        if (*v) { argv[argc++] = (char *)options[i]; argv[argc++] = v; }
        else free(v);
    }
    argv[argc] = NULL;

    int ok = 0, status;
    pid_t pid = fork();
    if (pid == 0)
    {
        execvp("img2pdf", argv);
        _exit(127);
    }
    if (pid > 0 && waitpid(pid, &status, 0) == pid)
        ok = WIFEXITED(status) && WEXITSTATUS(status) == 0;
    free(argv[1]);
    free(argv[3]);
    for (int i = 5; i < argc; i += 2) free(argv[i]);
    return ok;
}
