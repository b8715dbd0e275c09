/* Stands in for the native half of the posting image (PAWPosting.Native: the native posting engine of
 * 029's mixed image), which is not in the repository. Only the calls that the collaboration back
 * office reaches when it applies a downloaded payload (the image's interop scope for the company's folder)
 * and that 029's callers reach are here:
 *   sstrcpy(dst, src, size): the image's bounded string copy: at most size-1 characters and the ending
 *       NUL; answers dst;
 *   SetFullDir(path): the engine's company folder; it is kept (cut to MAX_PATH) and TRUE (1) answered;
 *   IncrementCallbackNesting(list), DecrementCallbackNesting(list) (029's DBCallback helpers: SuspendAll,
 *       RestoreNesting, Refresh): one nesting level more or less in the list's count, its first int;
 *   BeginTrx(file, flag), EndTrx(), AbortTrx() (029's InteropCaller: BeginDBTrx, CommitDBTrx,
 *       RollbackDBTrx): the engine's transaction. The company's records are not in engine files on
 *       this host (050's provider writes them), so the transaction holds no file: BeginTrx opens it
 *       (TRUE, 1; FALSE, 0, while one is open, as the engine does not nest them), EndTrx and AbortTrx
 *       close it (TRUE when one was open).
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

void IncrementCallbackNesting(int *list)
{
    ++*list;
}

void DecrementCallbackNesting(int *list)
{
    --*list;
}

static int in_transaction;

unsigned char BeginTrx(const char *file, unsigned char flag)
{
    (void)file;
    (void)flag;
    if (in_transaction) return 0;
    in_transaction = 1;
    return 1;
}

static unsigned char close_transaction(void)
{
    int was_open = in_transaction;
    in_transaction = 0;
    return (unsigned char)was_open;
}

unsigned char EndTrx(void) { return close_transaction(); }

unsigned char AbortTrx(void) { return close_transaction(); }
