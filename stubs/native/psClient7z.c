/* Stand-in for the symbol-package client (psClient7z / psClient7z64, PSClient7zDotNET), written from
 * its callers (psAcCommon dxfFiles, dxfFiles64): it writes the archive's root entry entryName into
 * exportDir (a folder path ending in a separator). The real client drives the 7-Zip library whose path
 * it is given; the stand-in checks that the library is there and hands the work to the 7-Zip program
 * (7z). 0 when the file was written. */
#include <fcntl.h>
#include <spawn.h>
#include <stdio.h>
#include <string.h>
#include <sys/wait.h>
#include <unistd.h>

extern char **environ;

static void slashes(char *s)
{
    for (; *s; s++) if (*s == '\\') *s = '/';
}

int PSClient7zDotNET(const char *archive, const char *entryName, const char *sevenZipDllFullPath,
                     const char *exportDir)
{
    char psm[2048], dll[2048], out[2048], target[4096];
    char *argv[] = { "7z", "e", "-y", "-spd", out, "--", psm, (char *)entryName, NULL };
    posix_spawn_file_actions_t quiet;
    pid_t pid;
    int status = -1;

    if (!archive || !entryName || !sevenZipDllFullPath || !exportDir) return 1;
    snprintf(psm, sizeof psm, "%s", archive);
    snprintf(dll, sizeof dll, "%s", sevenZipDllFullPath);
    slashes(psm);
    slashes(dll);
    if (access(dll, R_OK) != 0 || access(psm, R_OK) != 0) return 2;

    snprintf(out, sizeof out, "-o%s", exportDir);
    slashes(out);
    posix_spawn_file_actions_init(&quiet);
    posix_spawn_file_actions_addopen(&quiet, 1, "/dev/null", O_WRONLY, 0);
    posix_spawn_file_actions_addopen(&quiet, 2, "/dev/null", O_WRONLY, 0);
    if (posix_spawnp(&pid, "7z", &quiet, NULL, argv, environ) == 0)
        waitpid(pid, &status, 0);
    posix_spawn_file_actions_destroy(&quiet);

    snprintf(target, sizeof target, "%s/%s", out + 2, entryName);
    return status == 0 && access(target, R_OK) == 0 ? 0 : 3;
}
