/* Stands in for the part of the native application's PchUp.dll that finds the installed product's
 * INI file, and for its profile reading and writing (shared by the other stand-in files; see host.h). */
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

void host_ini_write(const char *section, const char *key, const char *value)
{
    char line[4096], copy[4096], *text = NULL;
    size_t length = 0;
    int in_section = 0, done = 0, newline = 1;
    FILE *in = fopen(host_ini_file(), "r"), *out = open_memstream(&text, &length);
    if (out == NULL) { if (in) fclose(in); return; }
    while (in && fgets(line, sizeof line, in))
    {
        char *l, *eq;
        snprintf(copy, sizeof copy, "%s", line);
        l = trim(copy);
        if (*l == '[')
        {
            char *close = strchr(l, ']');
            if (in_section && !done) done = fprintf(out, "%s=%s\n", key, value);
            if (close) *close = '\0';
            in_section = strcasecmp(trim(l + 1), section) == 0;
        }
        else if (in_section && !done && *l != ';' && (eq = strchr(l, '=')) != NULL && (*eq = '\0', strcasecmp(trim(l), key) == 0))
        {
            done = fprintf(out, "%s=%s\n", key, value);
            continue;
        }
        fputs(line, out);
        newline = line[strlen(line) - 1] == '\n';
    }
    if (in) fclose(in);
    if (!done && !newline) fputc('\n', out);
    if (!done && !in_section) fprintf(out, "[%s]\n", section);
    if (!done) fprintf(out, "%s=%s\n", key, value);
    fclose(out);
    if ((in = fopen(host_ini_file(), "w")) != NULL)
    {
        fwrite(text, 1, length, in);
        fclose(in);
    }
    free(text);
}
