/* Stands in for the native half of the posting image (PAWPosting.Native: the native posting engine of
 * 029's mixed image), which is not in the repository. Only the call that the collaboration back
 * office reaches when it applies a downloaded payload is here:
 *   SetFullDir(path): the engine's company folder; it is kept (cut to MAX_PATH) and TRUE (1) answered.
 * Mono finds this library by the import's name (libPAWPosting.Native.so beside the program). */
#include <string.h>

#define MAX_PATH 260

static char full_dir[MAX_PATH];

unsigned char SetFullDir(const char *path)
{
    if (path == 0) return 0;
    strncpy(full_dir, path, MAX_PATH - 1);
    full_dir[MAX_PATH - 1] = '\0';
    return 1;
}
