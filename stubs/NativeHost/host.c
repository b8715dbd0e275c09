/* Stands in for the part of the native application's PchUp.dll that finds the installed product's
 * INI file, and for its profile reading (shared by the other stand-in files; see host.h). */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include "host.h"

#define INI_NAME "ZENVATO260.ini"

static char ini_path[4096];

const char *host_ini_file(void)
{
    const char *folder = getenv("ZENVATO_PROGRAM_DATA");
    char own[4096] = ".";
    Dl_info info;
    if ((folder == NULL || *folder == '\0') && dladdr((void *)host_ini_file, &info) && info.dli_fname)
    {
        char *slash;
        snprintf(own, sizeof own, "%s", info.dli_fname);
        slash = strrchr(own, '/');
        if (slash) *slash = '\0'; else strcpy(own, ".");
        folder = own;
    }
    snprintf(ini_path, sizeof ini_path, "%s/%s", folder, INI_NAME);
    return ini_path;
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = '\0';
    return s;
}

void host_ini_read(const char *section, const char *key, const char *def, char *buffer, unsigned size)
{
    char line[4096];
    int in_section = 0;
    FILE *f = fopen(host_ini_file(), "r");
    snprintf(buffer, size, "%s", def);
    if (f == NULL) return;
    while (fgets(line, sizeof line, f))
    {
        char *l = trim(line), *eq;
        if (*l == ';' || *l == '\0') continue;
        if (*l == '[')
        {
            char *close = strchr(l, ']');
            if (close) *close = '\0';
            in_section = strcasecmp(trim(l + 1), section) == 0;
            continue;
        }
        if (!in_section || (eq = strchr(l, '=')) == NULL) continue;
        *eq = '\0';
        if (strcasecmp(trim(l), key) == 0)
        {
            snprintf(buffer, size, "%s", trim(eq + 1));
            break;
        }
    }
    fclose(f);
}
