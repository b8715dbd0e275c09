/* Stands in for two more functions of the native application's Basics.dll, those the obsolescence page's
 * script object (018 ObsolescenceScriptCallback, through 070 ServicesInterop) reaches:
 *   ?GetObsoleteServiceList@@YGXAAV?$vector@UObsoleteServiceRecord@@...@std@@00@Z: the application's
 *       three lists of services near their end (soon obsolete, obsolete, soon retired), each service with
 *       its date. The application keeps them from the update server's notices, which this host does not
 *       get, so they are the lists that the environment variables ZENVATO_OBSOLETE_WARNING_SERVICES,
 *       ZENVATO_OBSOLETE_SERVICES and ZENVATO_RETIRED_WARNING_SERVICES hold ("name=yyyy-mm-dd" entries
 *       separated by ';'); without one its list is empty. Each vector is three pointers (first, last, end
 *       of storage) over records of a native string (see strings.c) and an automation date (days since
 *       30 December 1899); the caller destroys the strings and frees the storage with the image's
 *       `delete` (see interop.c);
 *   ?SetObsolescenceGracePeriod@@YGXXZ: the application starts the grace period of the obsolete
 *       services; the lists above do not change with it here, so it does nothing.
 * Mono reaches them through the <dllentry> lines of Sage.Zenvato.InterOp.Managed.dll.config. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { char *chars; } CString;
typedef struct { CString name; double date; } ObsoleteServiceRecord;
typedef struct { ObsoleteServiceRecord *first, *last, *end; } ObsoleteServiceVector;

CString *ConstructStringFromChars(CString *s, const char *text);

/* Days from 1899-12-30 to the given civil date. */
static double automation_date(int y, int m, int d)
{
    long era, yoe, doy, doe, days;
    y -= m <= 2;
    era = (y >= 0 ? y : y - 399) / 400;
    yoe = y - era * 400;
    doy = (153 * (m + (m > 2 ? -3 : 9)) + 2) / 5 + d - 1;
    doe = yoe * 365 + yoe / 4 - yoe / 100 + doy;
    days = era * 146097 + doe - 719468;      /* days since 1970-01-01 */
    return (double)(days + 25569);
}

static void read_list(const char *variable, ObsoleteServiceVector *v)
{
    const char *list = getenv(variable);
    size_t count = 0, n = 0;
    const char *p;
    if (v == NULL) return;
    v->first = v->last = v->end = NULL;
    if (list == NULL || *list == '\0') return;
    for (p = list; *p; p++) if (*p == ';') count++;
    count++;
    v->first = malloc(count * sizeof(ObsoleteServiceRecord));
    if (v->first == NULL) return;
    while (*list)
    {
        const char *stop = strchr(list, ';');
        size_t len = stop ? (size_t)(stop - list) : strlen(list);
        const char *eq = memchr(list, '=', len);
        int y, m, d;
        if (eq && eq > list && sscanf(eq + 1, "%d-%d-%d", &y, &m, &d) == 3)
        {
            char name[256];
            size_t nl = (size_t)(eq - list) < sizeof(name) - 1 ? (size_t)(eq - list) : sizeof(name) - 1;
            memcpy(name, list, nl);
            name[nl] = '\0';
            ConstructStringFromChars(&v->first[n].name, name);
            v->first[n].date = automation_date(y, m, d);
            n++;
        }
        if (!stop) break;
        list = stop + 1;
    }
    if (n == 0) { free(v->first); v->first = NULL; return; }
    v->last = v->first + n;
    v->end = v->first + count;
}

void GetObsoleteServiceList(ObsoleteServiceVector *obsoleteWarning, ObsoleteServiceVector *obsolete, ObsoleteServiceVector *retiredWarning)
{
    read_list("ZENVATO_OBSOLETE_WARNING_SERVICES", obsoleteWarning);
    read_list("ZENVATO_OBSOLETE_SERVICES", obsolete);
    read_list("ZENVATO_RETIRED_WARNING_SERVICES", retiredWarning);
}

void SetObsolescenceGracePeriod(void)
{
}
