/* Stands in for the native application's Basics.dll, only the functions that the built parts reach:
 *   ?IsSageDriveCompanyReadOnlyMode@@YGHXZ  (070 GeneralInterop, asked by 007's commits): the open
 *       company is never a read-only remote-data copy here, so the answer is 0 (writable);
 *   ?IsFeatureRetired@@YG_NPBD@Z  (067 ObsoleteService, asked by 098's card requests): a feature is
 *       retired when its name is in the list that the environment variable ZENVATO_RETIRED_FEATURES
 *       holds (names separated by ';', matched without regard to case); with no list none is;
 *   ?GetGlobalPasswordPtr@@YGPAVCPassword@@XZ  (050's current user; see below).
 * Mono reaches them through the <dllentry> lines of the calling assembly's .dll.config. */
#include <stdlib.h>
#include <string.h>
#include <strings.h>

int IsSageDriveCompanyReadOnlyMode(void)
{
    return 0;
}

int IsFeatureRetired(const char *feature)
{
    const char *list = getenv("ZENVATO_RETIRED_FEATURES");
    size_t n;
    if (feature == NULL || list == NULL) return 0;
    n = strlen(feature);
    while (*list)
    {
        const char *end = strchr(list, ';');
        size_t len = end ? (size_t)(end - list) : strlen(list);
        if (len == n && strncasecmp(list, feature, n) == 0) return 1;
        if (!end) break;
        list = end + 1;
    }
    return 0;
}

/* ?GetGlobalPasswordPtr@@YGPAVCPassword@@XZ (050 UserDLO, the current user): the user the application
 * logged in; no program here logs one in, so it is the blank user object (empty name, no rights). */
static char s_globalPassword[4096];
void *GetGlobalPasswordPtr(void) { return s_globalPassword; }
