/* Stands in for the native application's company-access and user-licence functions that 018's Users and
 * Roles and cloud onboarding reach through 070 (GeneralInterop, CLicenseesDataInterface):
 *   CallStartExclusiveAccess / CallEndExclusiveAccess / CallCompanyInExclusiveAccess: this host runs one
 *       session, so exclusive access is always had when asked and is kept until ended;
 *   CallGetAllowedUserCount: the licensed-user count comes from the product licence, which this host does
 *       not have, so it is the single user of an unlicensed product (1);
 *   CallInsertNewLicensedUser / CallUpdateNewLicensedUser / CallDeleteNewLicensedUser: the environment's
 *       user list, kept for the session by name; a user marked licensed beyond the allowed count is
 *       refused (1), as is adding a name already there or changing or deleting one that is not; 0 otherwise;
 *   CallGetFirstLicensedUser / CallGetNextLicensedUser: that list (name, administrator,
 *       licensed, e-mail); the next is the one after the index given, which is set to its own;
 *   CallSetCurrentUserLoginCredentials: the host keeps no credentials.
 * Mono reaches them through the <dllentry> lines of Sage.Zenvato.InterOp.Managed.dll.config. */
#include <string.h>
#include <strings.h>

typedef struct { char *chars; } CString;

static int exclusive;

unsigned char CallStartExclusiveAccess(unsigned char showMessage) { (void)showMessage; exclusive = 1; return 1; }
void CallEndExclusiveAccess(void) { exclusive = 0; }
unsigned char CallCompanyInExclusiveAccess(void) { return (unsigned char)exclusive; }
unsigned int CallGetAllowedUserCount(void) { return 1; }
void CallSetCurrentUserLoginCredentials(CString *user, CString *password) { (void)user; (void)password; }

#define USERS_MAX 64
static struct { char name[64]; char email[128]; int admin; int licensed; } users[USERS_MAX];
static int user_count;

static int find_user(const CString *name)
{
    int i;
    for (i = 0; name && name->chars && i < user_count; i++)
        if (strcasecmp(users[i].name, name->chars) == 0) return i;
    return -1;
}

static int licensed_count(int except)
{
    int i, n = 0;
    for (i = 0; i < user_count; i++) if (i != except && users[i].licensed) n++;
    return n;
}

static void keep_user(int i, unsigned char isAdministrator, unsigned char isLicensed, const CString *email)
{
    users[i].admin = isAdministrator != 0;
    users[i].licensed = isLicensed != 0;
    users[i].email[0] = '\0';
    if (email && email->chars) strncpy(users[i].email, email->chars, sizeof users[0].email - 1);
}

int CallInsertNewLicensedUser(CString *name, unsigned char isAdministrator, unsigned char isLicensed, CString *email)
{
    if (!name || !name->chars || find_user(name) >= 0 || user_count == USERS_MAX) return 1;
    if (isLicensed && licensed_count(-1) >= (int)CallGetAllowedUserCount()) return 1;
    memset(&users[user_count], 0, sizeof users[0]);
    strncpy(users[user_count].name, name->chars, sizeof users[0].name - 1);
    keep_user(user_count++, isAdministrator, isLicensed, email);
    return 0;
}

int CallUpdateNewLicensedUser(CString *name, unsigned char isAdministrator, unsigned char isLicensed, CString *email)
{
    int i = find_user(name);
    if (i < 0) return 1;
    if (isLicensed && licensed_count(i) >= (int)CallGetAllowedUserCount()) return 1;
    keep_user(i, isAdministrator, isLicensed, email);
    return 0;
}

int CallDeleteNewLicensedUser(CString *name)
{
    int i = find_user(name);
    if (i < 0) return 1;
    users[i] = users[--user_count];
    return 0;
}

extern char *GetBuffer(CString *s, int length);   /* strings.c */

static void set_string(CString *s, const char *text)
{
    char *chars = GetBuffer(s, (int)strlen(text));
    if (chars) strcpy(chars, text);
}

static unsigned char give_user(int i, CString *name, unsigned char *isAdmin, unsigned char *isLicensed, CString *email)
{
    if (i < 0 || i >= user_count) return 0;
    set_string(name, users[i].name);
    set_string(email, users[i].email);
    *isAdmin = (unsigned char)users[i].admin;
    *isLicensed = (unsigned char)users[i].licensed;
    return 1;
}

unsigned char CallGetFirstLicensedUser(CString *name, unsigned char *isAdmin, unsigned char *isLicensed, CString *email)
{
    return give_user(0, name, isAdmin, isLicensed, email);
}

unsigned char CallGetNextLicensedUser(CString *name, unsigned char *isAdmin, unsigned char *isLicensed, int *index, CString *email)
{
    if (!give_user(*index + 1, name, isAdmin, isLicensed, email)) return 0;
    (*index)++;
    return 1;
}
