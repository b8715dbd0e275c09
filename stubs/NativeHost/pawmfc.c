/* Stands in for the native application's PAWMFC.dll, only the functions that the built parts reach:
 *   GetCustomerIDSerialNumberInterop(customer, serial) (070's SerialNumberManager, for 071's trial
 *       lock-out): the product's registration: the serial number that the product INI holds
 *       ([Install] SerialNo, as 107 reads it) and the customer ID, which only a registration with the
 *       publisher gives and which this host never has (empty);
 *   CallSetCurrentSerialNumber(serial) (070's native image, for 036's SerialNumberManager: 071's
 *       workstation deactivation): keeps the serial number where GetCustomerIDSerialNumberInterop
 *       reads it (the INI's [Install] SerialNo, see host.h); it checks nothing;
 *   ?IsProxyAuthenticationRequired@@YG_NPBD@Z (086's InternetConnection, for 027's update settings):
 *       whether the given address is reached through a proxy that needs a sign-in: this machine's
 *       proxy (the http_proxy or HTTP_PROXY variable, the one Mono's system proxy uses), unless the
 *       address's host ends with a name that no_proxy (or NO_PROXY) lists, and only when the proxy is
 *       given with a user (http://user:password@host:port).
 * Mono reaches them through the <dllentry> lines of Sage.Zenvato.InterOp.Managed.dll.config and
 * Sage.DALRONO.RALNONO.Framework.Common.dll.config. */
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include "host.h"

typedef struct { char *chars; } CString;
CString *AssignCString(CString *s, const char *text);   /* strings.c */

void GetCustomerIDSerialNumberInterop(CString *customer, CString *serial)
{
    char value[64];
    host_ini_read("Install", "SerialNo", "", value, sizeof value);
    AssignCString(customer, "");
    AssignCString(serial, value);
}

void CallSetCurrentSerialNumber(CString *serial)
{
    host_ini_write("Install", "SerialNo", serial && serial->chars ? serial->chars : "");
}

static const char *env2(const char *lower, const char *upper)
{
    const char *v = getenv(lower);
    return v && *v ? v : getenv(upper);
}

/* The host part of an address (after "scheme://" and any "user@", up to ':' or '/'), into host. */
static void host_of(const char *address, char *host, size_t size)
{
    const char *s = strstr(address, "://"), *at, *end;
    s = s ? s + 3 : address;
    end = s + strcspn(s, "/");
    if ((at = memchr(s, '@', (size_t)(end - s))) != NULL) s = at + 1;
    end = s + strcspn(s, ":/");
    if ((size_t)(end - s) >= size) end = s + size - 1;
    memcpy(host, s, (size_t)(end - s));
    host[end - s] = '\0';
}

static int bypassed(const char *host)
{
    const char *list = env2("no_proxy", "NO_PROXY");
    size_t hl = strlen(host);
    while (list && *list)
    {
        const char *b = list, *e = list + strcspn(list, ",");
        size_t n;
        list = *e ? e + 1 : e;
        while (b < e && (*b == ' ' || *b == '.' || *b == '*')) b++;
        while (e > b && e[-1] == ' ') e--;
        n = (size_t)(e - b);
        if (n > 0 && n <= hl && strncasecmp(host + hl - n, b, n) == 0 && (n == hl || host[hl - n - 1] == '.'))
            return 1;
    }
    return 0;
}

unsigned char IsProxyAuthenticationRequired(const char *serverName)
{
    const char *proxy = env2("http_proxy", "HTTP_PROXY"), *s;
    char host[256];
    if (proxy == NULL || *proxy == '\0' || serverName == NULL) return 0;
    host_of(serverName, host, sizeof host);
    if (bypassed(host)) return 0;
    s = strstr(proxy, "://");
    s = s ? s + 3 : proxy;
    return memchr(s, '@', strcspn(s, "/")) != NULL;
}
