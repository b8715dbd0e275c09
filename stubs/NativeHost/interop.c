/* Stands in for the native half of 070's mixed image (the library Sage.Zenvato.InterOp.Native, see
 * 070_Sage/src/Module1.Native.cs), only the functions that the built parts reach:
 *   new / delete: the image's allocator for the native objects the wrappers make (at least a pointer's
 *       size, since the objects that 070 sizes for a 32-bit image hold one pointer);
 *   ConstructCriticalProcess, CallEnterCriticalProcess, DestroyCriticalProcess,
 *   CallIsCriticalProcessRunning: the host's critical process (098 runs each card request inside one):
 *       entering marks the object and counts it as running until it is destroyed;
 *   CallGetMainWindowHandle: see window.c;
 *   CallSetGlobalDBName: keeps the database server and name that the API session works on (the
 *       host's global database name);
 *   CallIsProductActivated: there is no product activation here, so 0 (not activated): every
 *       activation check stays in force;
 *   SaveTheMessage: appends "date time  number  message" to ERRORLOG.TXT in the data folder that the
 *       product INI file names ([Lib] DATAPATH, see host.h), as 067's ZenvatoErrorLog.Write asks.
 * Mono reaches them through the <dllentry> lines of Sage.Zenvato.InterOp.Managed.dll.config. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include "host.h"

typedef struct { int entered; } CCriticalProcess;

static int critical_processes_running;

void *new(unsigned size)
{
    return malloc(size > sizeof(void *) ? size : sizeof(void *));
}

void delete(void *p)
{
    free(p);
}

CCriticalProcess *ConstructCriticalProcess(CCriticalProcess *p)
{
    if (p) p->entered = 0;
    return p;
}

void CallEnterCriticalProcess(CCriticalProcess *p)
{
    if (p && !p->entered)
    {
        p->entered = 1;
        __sync_add_and_fetch(&critical_processes_running, 1);
    }
}

void DestroyCriticalProcess(CCriticalProcess *p)
{
    if (p && p->entered)
    {
        p->entered = 0;
        __sync_sub_and_fetch(&critical_processes_running, 1);
    }
}

int CallIsCriticalProcessRunning(void)
{
    return critical_processes_running > 0;
}

void SaveTheMessage(int number, const char *message)
{
    char folder[4096], path[4200], stamp[32];
    size_t n;
    time_t now = time(NULL);
    FILE *f;
    host_ini_read("Lib", "DATAPATH", ".", folder, sizeof folder);
    n = strlen(folder);
    while (n > 1 && (folder[n - 1] == '/' || folder[n - 1] == '\\')) folder[--n] = '\0';
    snprintf(path, sizeof path, "%s/ERRORLOG.TXT", folder);
    if ((f = fopen(path, "a")) == NULL) return;
    strftime(stamp, sizeof stamp, "%m/%d/%Y %H:%M:%S", localtime(&now));
    fprintf(f, "%s  %d  %s\n", stamp, number, message ? message : "");
    fclose(f);
}

/* The host's single-user access object (070's SingleUserAccess): it keeps its area. This host runs one
 * program alone, so LockArea, TryLockArea and LockAreaWithRetry always grant the lock and UnlockArea has nothing to release. */
typedef struct { int area; } CPAWSingleUserAccess;
CPAWSingleUserAccess *ConstructSingleUserAccess(CPAWSingleUserAccess *p, int area)
{ if (p) p->area = area; return p; }
void DestroySingleUserAccess(CPAWSingleUserAccess *p) { (void)p; }
int LockArea(CPAWSingleUserAccess *p, int retryId, int mode, const char *path, unsigned char showMsg)
{ (void)p; (void)retryId; (void)mode; (void)path; (void)showMsg; return 1; }
int TryLockArea(CPAWSingleUserAccess *p, int mode, const char *path) { (void)p; (void)mode; (void)path; return 1; }
int LockAreaWithRetry(CPAWSingleUserAccess *p, int retryId, int mode, const char *path, unsigned char showMsg,
                      unsigned char retry)
{ (void)p; (void)retryId; (void)mode; (void)path; (void)showMsg; (void)retry; return 1; }
void UnlockArea(CPAWSingleUserAccess *p, const char *path) { (void)p; (void)path; }

int CallIsProductActivated(void)
{
    return 0;
}

/* The host's global database name (070 GeneralInterop.SetGlobalDBName): kept for the session. */
static char global_db_server[1024], global_db_name[1024];
void CallSetGlobalDBName(const char *server, const char *db)
{
    snprintf(global_db_server, sizeof global_db_server, "%s", server ? server : "");
    snprintf(global_db_name, sizeof global_db_name, "%s", db ? db : "");
}
