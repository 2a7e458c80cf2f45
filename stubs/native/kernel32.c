/* Stand-in for the kernel32.dll functions that part 026 calls by P/Invoke (StopWatch,
 * Utilities/Disk, DeviceInformation), doing the work with Linux calls. Built by
 * build/VelmeTro.csproj into libvelmetro_kernel32.so and mapped by VelmeTro.dll.config. */
#include <fcntl.h>
#include <stdint.h>
#include <sys/statvfs.h>
#include <time.h>
#include <unistd.h>

/* The performance counter is the monotonic clock in nanoseconds. */
int QueryPerformanceCounter(int64_t *count)
{
    struct timespec ts;
    if (clock_gettime(CLOCK_MONOTONIC, &ts) != 0)
        return 0;
    *count = (int64_t)ts.tv_sec * 1000000000 + ts.tv_nsec;
    return 1;
}

int QueryPerformanceFrequency(int64_t *frequency)
{
    *frequency = 1000000000;
    return 1;
}

/* Free space of the file system that holds the directory. */
int GetDiskFreeSpaceEx(const char *directory, uint64_t *freeBytesAvailable,
                       uint64_t *totalBytes, uint64_t *totalFreeBytes)
{
    struct statvfs s;
    if (directory == 0 || statvfs(directory, &s) != 0)
        return 0;
    *freeBytesAvailable = (uint64_t)s.f_bavail * s.f_frsize;
    *totalBytes = (uint64_t)s.f_blocks * s.f_frsize;
    *totalFreeBytes = (uint64_t)s.f_bfree * s.f_frsize;
    return 1;
}

/* A handle is an open file descriptor; -1 (INVALID_HANDLE_VALUE) on failure. */
intptr_t CreateFile(const char *name, uint32_t access, uint32_t share, void *security,
                    uint32_t disposition, uint32_t flags, void *templateFile)
{
    return open(name, O_RDONLY);
}

int CloseHandle(intptr_t handle)
{
    if (handle <= 0)
        return 0;
    return close((int)handle) == 0;
}
