/* Stands in for the native application's online-accounting app constants that 070's GeneralInterop
 * reads for 012 (the REST client's app id and signing secret, the sign-in's client id and secret),
 * per API environment:
 *   CallGetS1AppInfo(env, id, secret), CallGetS1ClientInfo(env, id, secret).
 * The product ships them inside its binary; this host has none of its own, so they come from the
 * product INI's [OnlineAccounting] section (AppID<env>, AppSecret<env>, ClientID<env>,
 * ClientSecret<env>), empty when not set. Mono reaches them through the <dllentry> lines of
 * Sage.Zenvato.InterOp.Managed.dll.config. */
#include <stdio.h>
#include "host.h"

typedef struct { char *chars; } CString;
CString *ConstructStringFromChars(CString *s, const char *text);   /* strings.c */
void DestroyString(CString *s);                                    /* strings.c */

static void read_pair(const char *idKey, const char *secretKey, int env, CString *id, CString *secret)
{
    char key[64], value[512];
    snprintf(key, sizeof key, "%s%d", idKey, env);
    host_ini_read("OnlineAccounting", key, "", value, sizeof value);
    if (id) { DestroyString(id); ConstructStringFromChars(id, value); }
    snprintf(key, sizeof key, "%s%d", secretKey, env);
    host_ini_read("OnlineAccounting", key, "", value, sizeof value);
    if (secret) { DestroyString(secret); ConstructStringFromChars(secret, value); }
}

void CallGetS1AppInfo(int env, CString *id, CString *secret)
{
    read_pair("AppID", "AppSecret", env, id, secret);
}

void CallGetS1ClientInfo(int env, CString *id, CString *secret)
{
    read_pair("ClientID", "ClientSecret", env, id, secret);
}
