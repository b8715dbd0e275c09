/* Stands in for the COM runtime calls of the main program's start (111 Welvivio's SafeNativeMethods,
 * ole32.dll and kernel32.dll), which Mono on Linux lacks: there is no COM service control manager to
 * hand out-of-process activations to, so the stand-in keeps the class table that one would read:
 *   CoRegisterClassObject: enters (class id, class object, context, flags) in the table, holding a
 *       reference on the class object (IUnknown::AddRef), and returns its cookie; an entry registered
 *       with REGCLS_SUSPENDED is not yet available;
 *   CoResumeClassObjects: makes the suspended entries available;
 *   CoRevokeClassObject: removes the entry of the cookie and releases the class object
 *       (CO_E_OBJNOTREG, 0x80040017, for an unknown cookie);
 *   GetCurrentThreadId: the calling thread's id.
 * Mono reaches them through the <dllentry> lines of Welvivio.exe.config. */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdint.h>
#include <string.h>
#include <sys/syscall.h>
#include <unistd.h>

#define S_OK 0
#define E_INVALIDARG ((int32_t)0x80070057)
#define E_OUTOFMEMORY ((int32_t)0x8007000E)
#define CO_E_OBJNOTREG ((int32_t)0x80040017)
#define REGCLS_SUSPENDED 4u
#define MAX_CLASSES 64

typedef struct { uint8_t bytes[16]; } GUID;
typedef struct IUnknownVtbl IUnknownVtbl;
typedef struct { IUnknownVtbl *vtbl; } IUnknown;
struct IUnknownVtbl
{
    int32_t (*QueryInterface)(IUnknown *self, const GUID *iid, void **object);
    uint32_t (*AddRef)(IUnknown *self);
    uint32_t (*Release)(IUnknown *self);
};

typedef struct
{
    uint32_t cookie;
    GUID clsid;
    IUnknown *object;
    uint32_t context, flags;
    int available;
} ClassEntry;

static ClassEntry classes[MAX_CLASSES];
static uint32_t next_cookie = 1;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

int32_t CoRegisterClassObject(const GUID *clsid, IUnknown *object, uint32_t context, uint32_t flags, uint32_t *cookie)
{
    int i;
    if (clsid == NULL || object == NULL || cookie == NULL) return E_INVALIDARG;
    pthread_mutex_lock(&lock);
    for (i = 0; i < MAX_CLASSES && classes[i].cookie != 0; i++) ;
    if (i == MAX_CLASSES) { pthread_mutex_unlock(&lock); return E_OUTOFMEMORY; }
    object->vtbl->AddRef(object);
    classes[i].cookie = next_cookie++;
    classes[i].clsid = *clsid;
    classes[i].object = object;
    classes[i].context = context;
    classes[i].flags = flags;
    classes[i].available = (flags & REGCLS_SUSPENDED) == 0;
    *cookie = classes[i].cookie;
    pthread_mutex_unlock(&lock);
    return S_OK;
}

int32_t CoResumeClassObjects(void)
{
    int i;
    pthread_mutex_lock(&lock);
    for (i = 0; i < MAX_CLASSES; i++)
        if (classes[i].cookie != 0) classes[i].available = 1;
    pthread_mutex_unlock(&lock);
    return S_OK;
}

int32_t CoRevokeClassObject(uint32_t cookie)
{
    int i;
    IUnknown *object = NULL;
    pthread_mutex_lock(&lock);
    for (i = 0; i < MAX_CLASSES; i++)
        if (cookie != 0 && classes[i].cookie == cookie)
        {
            object = classes[i].object;
            memset(&classes[i], 0, sizeof classes[i]);
            break;
        }
    pthread_mutex_unlock(&lock);
    if (object == NULL) return CO_E_OBJNOTREG;
    object->vtbl->Release(object);
    return S_OK;
}

uint32_t GetCurrentThreadId(void)
{
    return (uint32_t)syscall(SYS_gettid);
}
