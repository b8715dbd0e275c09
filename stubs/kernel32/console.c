/* Stands in for the Windows kernel32 FreeConsole(), which Mono on Linux lacks; 060 (ZenvatoBackup)
 * calls it before its windowed modes (-Edit, -StartWith, -Help). The process's console here is its
 * terminal: standard input, output and error that are a terminal are let go (pointed at /dev/null),
 * and it returns non-zero; with no terminal attached it returns 0, as FreeConsole does without a
 * console. Mono reaches it through the dllmap in the program's .exe.config. */
#include <fcntl.h>
#include <unistd.h>

int FreeConsole(void)
{
    int fd, i, freed = 0;
    if ((fd = open("/dev/null", O_RDWR)) < 0) return 0;
    for (i = 0; i <= 2; i++)
        if (isatty(i) && dup2(fd, i) >= 0) freed = 1;
    close(fd);
    return freed;
}
