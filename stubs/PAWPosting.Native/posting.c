/* Stands in for the native half of the posting image (PAWPosting.Native: the native posting engine of
 * 029's mixed image), which is not in the repository. Only the call that the collaboration back
 * office reaches when it applies a downloaded payload (the image's interop scope for the company's folder)
 * are here:
 *   sstrcpy(dst, src, size): the image's bounded string copy: at most size-1 characters and the ending
 *       NUL; answers dst;
 *   SetFullDir(path): the engine's company folder; it is kept (cut to MAX_PATH) and TRUE (1) answered.
 * Mono finds this library by the import's name (libPAWPosting.Native.so beside the program). */
#include <string.h>

#define MAX_PATH 260

static char full_dir[MAX_PATH];

char *sstrcpy(char *dst, const char *src, int size)
{
    if (dst == 0 || size <= 0) return dst;
    if (src == 0) src = "";
    strncpy(dst, src, (size_t)size - 1);
    dst[size - 1] = '\0';
    return dst;
}

unsigned char SetFullDir(const char *path)
{
    if (path == 0) return 0;
    strncpy(full_dir, path, MAX_PATH - 1);
    full_dir[MAX_PATH - 1] = '\0';
    return 1;
}
