/*
 * Stand-in for kernel32.dll's GetVolumeInformation, the one Windows call of DipolCalculator's
 * licence check (CCommon.GetVolumeSerial), so that the check runs under Mono on Linux.
 * It reports the file-system id of the volume named by the path's first character (statvfs) as
 * the serial number and returns 0 where it cannot. Built into libkernel32.so beside the exe by
 * DipolCalculator.csproj; App.config maps kernel32.dll to it.
 */
#include <stdint.h>
#include <sys/statvfs.h>

long GetVolumeInformation(const char *pathName, char *volumeNameBuffer, uint32_t volumeNameSize,
                          uint32_t *volumeSerialNumber, uint32_t *maximumComponentLength,
                          uint32_t *fileSystemFlags, char *fileSystemNameBuffer,
                          uint32_t fileSystemNameSize)
{
    char root[2];
    struct statvfs st;

    if (pathName == 0 || pathName[0] == 0)
        return 0;
    root[0] = pathName[0];
    root[1] = 0;
    if (statvfs(root, &st) != 0)
        return 0;
    *volumeSerialNumber = (uint32_t)st.f_fsid;
    return 1;
}
