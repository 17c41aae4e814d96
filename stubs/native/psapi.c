/* Stand-in for the Windows psapi.dll: GetPerformanceInfo, with this machine's memory from sysinfo and /proc/meminfo.
   Built by Directory.Build.targets into libpsapi.so beside each project's assemblies. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/sysinfo.h>
#include <unistd.h>

typedef struct
{
    uint32_t cb;
    size_t CommitTotal, CommitLimit, CommitPeak, PhysicalTotal, PhysicalAvailable, SystemCache,
        KernelTotal, KernelPaged, KernelNonPaged, PageSize;
    uint32_t HandleCount, ProcessCount, ThreadCount;
} PERFORMANCE_INFORMATION;

/* A /proc/meminfo figure ("MemAvailable:" and so on, in KiB) as a count of pages. */
static size_t meminfo_pages(const char *field, size_t page)
{
    char line[256];
    unsigned long long kib = 0;
    size_t n = strlen(field);
    FILE *f = fopen("/proc/meminfo", "r");
    while (f && fgets(line, sizeof line, f))
        if (strncmp(line, field, n) == 0)
        {
            kib = strtoull(line + n, NULL, 10);
            break;
        }
    if (f)
        fclose(f);
    return (size_t)(kib * 1024 / page);
}

/* Sizes are counts of pages, as in Windows. */
int GetPerformanceInfo(PERFORMANCE_INFORMATION *pi, uint32_t cb)
{
    struct sysinfo si;
    size_t page = (size_t)sysconf(_SC_PAGESIZE);
    if (cb < sizeof *pi || sysinfo(&si) != 0)
        return 0;
    memset(pi, 0, sizeof *pi);
    pi->cb = sizeof *pi;
    pi->PageSize = page;
    pi->PhysicalTotal = (size_t)((unsigned long long)si.totalram * si.mem_unit / page);
    pi->PhysicalAvailable = meminfo_pages("MemAvailable:", page);
    pi->SystemCache = meminfo_pages("Cached:", page);
    pi->CommitTotal = meminfo_pages("Committed_AS:", page);
    pi->CommitLimit = meminfo_pages("CommitLimit:", page);
    pi->ProcessCount = si.procs;
    return 1;
}
