/* Stands in for the native application's PchUp.dll (product flavour, version and licence answers),
 * only the functions that 067's FlavorManager and ZenvatoPaths reach. The installed product here is
 * one fixed edition, Complete (short name PCW, product type 1), release 2026.2, service release 0:
 *   ?GetFlavorShortName@@YGPBDXZ, ?GetRealFlavorBasedOnSerialNumber@@YGPBDXZ, ?GetFlavorMediumName@@YGPBDXZ, ?GetProductName@@YGPBDXZ,
 *   ?GetProductIDForInterOp@@YGPBDXZ, ?GetProductType@@..., ?GetFlavorType@@...: that edition;
 *   ?GetVersionID@@YGHXZ, ?GetMarketingProductNumber@@YGHXZ, ?GetMinorRelease@@YGHXZ,
 *   ?GetServiceRelease@@YGHXZ, ?GetBuildNumberForInterOp@@YGPBDXZ: that release;
 *   ?GetIniFileName@@YGQBDXZ: the full name of the product INI file (see host.h: the folder comes from
 *       the environment variable ZENVATO_PROGRAM_DATA, else it is the folder of this library); the
 *       data and program paths are read from that file by the managed code;
 *   ?PCHUP_GetProductRegKey@@YGKPADPAK@Z: the product's registry key, SOFTWARE\Zenvato\Version\26\;
 *       with a length too small for it nothing is written and the needed length is returned;
 *   ?FeatureEnabled@@YG_NPBD@Z: the licensed features of a serial number: no serial number is
 *       registered with this stand-in, so every feature (trial included) is refused;
 *   _GetFlavor@4: the flavour that an encoded serial number is for: the stand-in decodes none, so
 *       every serial number is refused with -1 (no flavour);
 *   ?GetAllowedUserCountFromSerialNumber@@YGHPAD@Z (067's FlavorManager.GetAllowedUserCount, for 107's
 *       API licence): the users a serial number is licensed for: none is decoded, so 0 (no user);
 *   _IsTrialSubscriptionSerialNumber@4 (070's SerialNumberManager, for 071's trial lock-out): no
 *       serial number is decoded, so none is a trial subscription's (0);
 *   _GetMaximumDecoratedSerialNumberLength@0 (070's SerialNumberManager): the longest serial number
 *       with its dashes, 22 characters (036 cuts an entered number to it and 070 sizes its buffers
 *       from it); it checks nothing;
 *   CallIsProductOnlineTrial (070's native image, for 036's SerialNumberManager: 010's trial start-up
 *       screen and 071's trial conversion): no serial number is decoded, so the copy is no online
 *       trial (false);
 *   CallLaunchTrialDialog (070's native image, for 036's TrialManager): the native trial dialog, which
 *       takes the purchased serial number: this stand-in shows none and takes none, so the trial and
 *       licence checks stay in force and refuse.
 * Mono reaches them through the <dllentry> lines of Sage.Zenvato.Common.dll.config and (the trial
 * and decorated-length answers) Sage.Zenvato.InterOp.Managed.dll.config. */
#include <stdio.h>
#include <string.h>
#include "host.h"

#define PRODUCT_TYPE_COMPLETE 1
#define REG_KEY "SOFTWARE\\Zenvato\\Version\\26\\"

const char *GetFlavorShortName(void) { return "PCW"; }
const char *GetRealFlavorBasedOnSerialNumber(void) { return GetFlavorShortName(); }
const char *GetFlavorMediumName(void) { return "Complete"; }
const char *GetProductName(void) { return "Zenvato Complete Accounting"; }
const char *GetProductIDForInterOp(void) { return "PCW"; }
int GetProductType(void) { return PRODUCT_TYPE_COMPLETE; }
int GetFlavorType(void) { return PRODUCT_TYPE_COMPLETE; }

int GetVersionID(void) { return 26; }
int GetMarketingProductNumber(void) { return 2026; }
int GetMinorRelease(void) { return 2; }
int GetServiceRelease(void) { return 0; }
const char *GetBuildNumberForInterOp(void) { return "2026.2.00.0234"; }

const char *GetIniFileName(void) { return host_ini_file(); }

unsigned int PCHUP_GetProductRegKey(char *buffer, unsigned int *length)
{
    unsigned int needed = (unsigned int)strlen(REG_KEY);
    if (buffer == NULL || length == NULL || *length <= needed) return needed;
    memcpy(buffer, REG_KEY, needed + 1);
    *length = needed;
    return needed;
}

int FeatureEnabled(const char *feature)
{
    (void)feature;
    return 0;
}

int GetFlavor(const char *encodedSerialNumber)
{
    (void)encodedSerialNumber;
    return -1;
}

int GetAllowedUserCountFromSerialNumber(char *serialNumber)
{
    (void)serialNumber;
    return 0;
}

int IsTrialSubscriptionSerialNumber(const char *unformatted)
{
    (void)unformatted;
    return 0;
}

#define MAX_DECORATED_SERIAL_LENGTH 22
int GetMaximumDecoratedSerialNumberLength(void) { return MAX_DECORATED_SERIAL_LENGTH; }

unsigned char CallIsProductOnlineTrial(void) { return 0; }

void CallLaunchTrialDialog(void) { }
