/* Stands in for the launch of the native application's windows from 070's mixed image (its native half,
 * the library Sage.Zenvato.InterOp.Native), only what LaunchUnmanagedWindow's non-modal launch reaches:
 *   ConstructUnmanagedMessageParameters: builds the launch block in the memory the caller got from new
 *       (window type = the PEGCMD menu id, a copy of the null-terminated ID list, the modal flag and the
 *       focus value; the two reserved ints are not kept);
 *   PostMessageToMainWindow: posts the message to the main window (see window.c).
 * 070 hands the block over as a 32-bit message parameter (the image was built for 32-bit pointers), so
 * the stand-in keeps the blocks it built and the main window takes one by that value:
 *   TakeUnmanagedMessageParameters (for the native application stand-in's main window): copies the
 *       block's window type, modal flag and focus out, its IDs as zero-terminated strings one after
 *       the other into ids (cut to size), and frees the block, as the main window does once it has
 *       read it; 0 when no block has that value. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <pthread.h>

int CallGetMainWindowHandle(void);
int32_t PostMessage(intptr_t hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam);

#pragma pack(push, 4)
typedef struct
{
    int32_t window_type;
    int32_t modal;
    int32_t focus;
    char *ids; /* the IDs one after the other, each zero-terminated, ended by an empty one */
} launch_block; /* fits the 22 bytes that 070 asks new for */
#pragma pack(pop)

#define BLOCKS_MAX 64
static launch_block *blocks[BLOCKS_MAX];
static pthread_mutex_t blocks_lock = PTHREAD_MUTEX_INITIALIZER;

launch_block *ConstructUnmanagedMessageParameters(launch_block *p, int32_t window_type, char **ids,
                                                  int32_t reserved1, int32_t reserved2, uint8_t modal, int32_t focus)
{
    size_t size = 1, at = 0;
    int i;
    (void)reserved1; (void)reserved2;
    for (i = 0; ids && ids[i]; i++) size += strlen(ids[i]) + 1;
    p->window_type = window_type;
    p->modal = modal != 0;
    p->focus = focus;
    p->ids = malloc(size);
    for (i = 0; p->ids && ids && ids[i]; i++)
    {
        strcpy(p->ids + at, ids[i]);
        at += strlen(ids[i]) + 1;
    }
    if (p->ids) p->ids[at] = '\0';
    pthread_mutex_lock(&blocks_lock);
    for (i = 0; i < BLOCKS_MAX; i++)
        if (blocks[i] == NULL) { blocks[i] = p; break; }
    pthread_mutex_unlock(&blocks_lock);
    return p;
}

void PostMessageToMainWindow(uint32_t msg, uint32_t wparam, int32_t lparam)
{
    PostMessage((intptr_t)CallGetMainWindowHandle(), msg, (intptr_t)wparam, (intptr_t)lparam);
}

int32_t TakeUnmanagedMessageParameters(uint32_t value, int32_t *window_type, int32_t *modal, int32_t *focus,
                                       char *ids, uint32_t size)
{
    launch_block *p = NULL;
    size_t n = 0, length;
    int i;
    pthread_mutex_lock(&blocks_lock);
    for (i = 0; i < BLOCKS_MAX; i++)
        if (blocks[i] && (uint32_t)(uintptr_t)blocks[i] == value) { p = blocks[i]; blocks[i] = NULL; break; }
    pthread_mutex_unlock(&blocks_lock);
    if (p == NULL) return 0;
    *window_type = p->window_type;
    *modal = p->modal;
    *focus = p->focus;
    if (size > 0)
    {
        if (p->ids)
            while (p->ids[n]) n += strlen(p->ids + n) + 1;
        length = n + 1 < size ? n : size - 1;
        if (length) memcpy(ids, p->ids, length);
        ids[length] = '\0';
    }
    free(p->ids);
    free(p);
    return 1;
}
