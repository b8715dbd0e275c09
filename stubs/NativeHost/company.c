/* Stands in for the native application's functions that 078's conversion reaches through 070 when it
 * makes the new company and posts its journals (and 010's cash-flow window when it posts first):
 *   ?GetPAWProfileString@@YGFW4PeachIniSections@@PBD1PADF@Z (PeachLib): a value of the product INI (see
 *       host.h), as the other INI answers of this host; the program's own section (PeachIniSections
 *       WELVIVIO, the only one the code names) is the INI's [Lib], where its data path is kept. Copies the
 *       value (or the default) into the buffer, cut to its size, and returns its length;
 *   CallAddCompanyAndOpenSilently (070's native image): the main window makes the company and opens it
 *       in place of the open one, without prompts. The native application stand-in (stubs/NativeApplication)
 *       does that work and hands its function over with SetHostCompanyOpener; until it does (no main
 *       window) no company is made (false). The GUID comes by value, as 070 passes it;
 *   CallPostAllJournals (070's native image): with the flag set, the open company's unposted journals are
 *       posted (by the native application stand-in's function, handed over with SetHostJournalPoster);
 *       without it nothing is posted. False when no company could be posted;
 *   CallCashFlowPostFirst (070's native image; 010's cash-flow window asks it before it opens): the open
 *       company's unposted journals are posted first, as CallPostAllJournals posts them; true (go on) when
 *       they were;
 *   CallCompanyClose (070's native image; 078's wizard closes the converted company with it): the open
 *       company is closed as the main window closes it, by posting it the close-company command (5030,
 *       see window.c), which it carries out on its own thread; false when there is no main window. The
 *       flags ask the native program for prompts and checks (unsynced paychecks, payments to transmit)
 *       that have nothing to check here, so none is made;
 *   CallGetStringForIds (070's native image; 067's ConfigFile asks it when the conversion ends): the
 *       host's strings for two ids are kept in its binary, which this build doesn't have, so each one is
 *       left empty (the string the caller made, returned as it is).
 * Mono reaches them through the <dllentry> lines of Sage.Zenvato.InterOp.Managed.dll.config. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include "host.h"

typedef struct { uint8_t bytes[16]; } guid_t;
typedef int32_t (*company_opener)(const uint8_t *guid, const char *shortName, const char *longName);
typedef int32_t (*journal_poster)(void);

static volatile company_opener opener;
static volatile journal_poster poster;

short GetPAWProfileString(int section, const char *key, const char *def, char *buffer, short size)
{
    (void)section;
    if (buffer == NULL || size <= 0) return 0;
    host_ini_read("Lib", key ? key : "", def ? def : "", buffer, (unsigned)size);
    return (short)strlen(buffer);
}

void SetHostCompanyOpener(company_opener function)
{
    opener = function;
}

unsigned char CallAddCompanyAndOpenSilently(void *hwnd, guid_t guid, const char *shortName, const char *longName)
{
    company_opener f = opener;
    (void)hwnd;
    return f != NULL && f(guid.bytes, shortName, longName) != 0;
}

void SetHostJournalPoster(journal_poster function)
{
    poster = function;
}

unsigned char CallPostAllJournals(void *hwnd, unsigned char postFlag)
{
    journal_poster f = poster;
    (void)hwnd;
    if (!postFlag) return 1;
    return f != NULL && f() != 0;
}

unsigned char CallCashFlowPostFirst(void *hwnd)
{
    return CallPostAllJournals(hwnd, 1);
}

int CallGetMainWindowHandle(void);
int32_t PostMessage(intptr_t hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam);

unsigned char CallCompanyClose(void *hwnd, int askFirst, int checkUnsyncedPaychecks, int closeAllHiddenViews,
                               int checkPaymentsToTransmit, int closeForRestore, int fromOpenCompanyAs)
{
    (void)hwnd; (void)askFirst; (void)checkUnsyncedPaychecks; (void)closeAllHiddenViews;
    (void)checkPaymentsToTransmit; (void)closeForRestore; (void)fromOpenCompanyAs;
    return PostMessage(CallGetMainWindowHandle(), 5030, 0, 0) != 0;
}

typedef struct { char *chars; } CString;

CString *CallGetStringForIds(CString *result, int id1, int id2)
{
    (void)id1; (void)id2;
    return result;
}
