/* Stands in for the native application's Basics.dll, only the functions that the built parts reach:
 *   ?IsSageDriveCompanyReadOnlyMode@@YGHXZ  (070 GeneralInterop, asked by 007's commits): the open
 *       company is never a read-only remote-data copy here, so the answer is 0 (writable);
 *   ?IsFeatureRetired@@YG_NPBD@Z  (067 ObsoleteService, asked by 098's card requests): a feature is
 *       retired when its name is in the list that the environment variable ZENVATO_RETIRED_FEATURES
 *       holds (names separated by ';', matched without regard to case); with no list none is;
 *   ?GetGlobalPasswordPtr@@YGPAVCPassword@@XZ  (050's current user; see below);
 *   SetGlobalPasswordLevels  (the native application stand-in, on each company open; see below).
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
 * logged in, in the layout that 050 reads (Pack=1: vtable pointer, name, inactive flag, deprecated password,
 * 180 permission levels, ...). No login dialog is stood in for, so it is the blank user object (empty name);
 * SetGlobalPasswordLevels sets each of its permission levels (028 AccessLevel) to the one given: the native
 * application stand-in gives every right when the open company has no user security, as the native program's
 * user has without a login, and none with it. */
#pragma pack(push, 1)
static union { struct { void *vtable; char name[17], inactive, deprecatedPassword[17]; short levels[180]; } user; char bytes[4096]; } s_globalPassword;
#pragma pack(pop)
void *GetGlobalPasswordPtr(void) { return &s_globalPassword; }

void SetGlobalPasswordLevels(short level)
{
    int i;
    for (i = 0; i < 180; i++) s_globalPassword.user.levels[i] = level;
}
