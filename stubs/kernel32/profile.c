/* Stands in for the Windows kernel32 private-profile (INI file) reader, which Mono on Linux lacks:
 * GetPrivateProfileStringA(section, key, default, buffer, size, file), the one call of 040
 * (PelvoVia.End) that reads the product's Version.ini. Sections and keys match without regard to case,
 * blanks around names and values are dropped, lines starting with ';' are comments. The value (or the
 * default when the file, section or key is missing) is copied cut to size-1 characters; the return is
 * the number of characters copied. Mono reaches it through the dllmap in the program's .exe.config. */
#include <ctype.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = '\0';
    return s;
}

static unsigned int copy_out(const char *value, char *buffer, unsigned int size)
{
    size_t n;
    if (buffer == NULL || size == 0) return 0;
    n = value ? strlen(value) : 0;
    if (n > size - 1) n = size - 1;
    if (n) memcpy(buffer, value, n);
    buffer[n] = '\0';
    return (unsigned int)n;
}

unsigned int GetPrivateProfileStringA(const char *section, const char *key, const char *def,
                                      char *buffer, unsigned int size, const char *file)
{
    char line[4096];
    int in_section = 0;
    FILE *f;
    if (section == NULL || key == NULL || file == NULL || (f = fopen(file, "r")) == NULL)
        return copy_out(def, buffer, size);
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
            unsigned int n = copy_out(trim(eq + 1), buffer, size);
            fclose(f);
            return n;
        }
    }
    fclose(f);
    return copy_out(def, buffer, size);
}
