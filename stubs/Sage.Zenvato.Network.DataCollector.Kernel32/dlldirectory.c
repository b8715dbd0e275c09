/* Stands in for the Windows kernel32 SetDllDirectory, which Mono on Linux lacks: 069's Main calls it
 * with "" to take the current directory out of the native library search. Linux loaders never search
 * the current directory unless told to, so the call only keeps the directory given (NULL or "" clears
 * it) and reports success. Mono reaches it through the dllmap in 069's App.config. */
#include <string.h>

static char dll_directory[4096];

int SetDllDirectory(const char *path)
{
    if (path == NULL || path[0] == '\0')
    {
        dll_directory[0] = '\0';
        return 1;
    }
    if (strlen(path) >= sizeof(dll_directory))
        return 0;
    strcpy(dll_directory, path);
    return 1;
}
