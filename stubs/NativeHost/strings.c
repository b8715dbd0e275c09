/* Stands in for the native string object of 070's mixed image (an ATL CString: one pointer to its
 * characters, made in storage from the image's `new`, see interop.c), for its encrypted-string object
 * and for PeachLib.dll's GetContactInfoString, only the functions that the built parts reach:
 *   ConstructEmptyString, ConstructStringFromChars, ConstructStringCopy: the three forms of 070's
 *       ConstructString (empty; from ANSI characters; a copy of another string), each reached
 *       through the EntryPoint its 070 overload names;
 *   GetBuffer: makes room for at least the given number of characters (keeping the text) and gives
 *       the writable characters; GetSimpleString: the characters; DestroyString: frees them (the
 *       object's storage is freed by `delete`);
 *   ConstructEncryptedString: the encrypted-string object (070's CPAWEncryptedString, 16 bytes from
 *       `new`) keeps a copy of the key (its password) and the encryption level as given;
 *       DestroyEncryptedString frees the copy (the object's storage is freed by `delete`);
 *   ?GetContactInfoString@@YGXW4ContactInfoKey@@... (PeachLib.dll, 070 GeneralInterop): the host's
 *       contact numbers come from the product's entitlement document, which this host does not have,
 *       so every contact string is left empty.
 * Mono reaches them through the <dllentry> lines of Sage.Zenvato.InterOp.Managed.dll.config. */
#include <stdlib.h>
#include <string.h>

typedef struct { size_t capacity; } StringData;      /* stands before the characters */
typedef struct { char *chars; } CString;

static char *string_alloc(const char *text, size_t capacity)
{
    size_t n = text ? strlen(text) : 0;
    StringData *d;
    if (capacity < n) capacity = n;
    d = malloc(sizeof(StringData) + capacity + 1);
    if (d == NULL) return NULL;
    d->capacity = capacity;
    memcpy(d + 1, text ? text : "", n + 1);
    return (char *)(d + 1);
}

CString *ConstructStringFromChars(CString *s, const char *text)
{
    if (s) s->chars = string_alloc(text, 0);
    return s;
}

CString *ConstructEmptyString(CString *s) { return ConstructStringFromChars(s, ""); }

CString *ConstructStringCopy(CString *s, const CString *other)
{
    return ConstructStringFromChars(s, other && other->chars ? other->chars : "");
}

void DestroyString(CString *s)
{
    if (s && s->chars)
    {
        free((StringData *)s->chars - 1);
        s->chars = NULL;
    }
}

char *GetSimpleString(CString *s)
{
    return s && s->chars ? s->chars : (char *)"";
}

char *GetBuffer(CString *s, int length)
{
    if (s == NULL) return NULL;
    if (s->chars == NULL || (length > 0 && (size_t)length > ((StringData *)s->chars - 1)->capacity))
    {
        char *grown = string_alloc(s->chars, length > 0 ? (size_t)length : 0);
        if (grown == NULL) return NULL;
        DestroyString(s);
        s->chars = grown;
    }
    return s->chars;
}

typedef struct { char *key; int level; } CPAWEncryptedString;

CPAWEncryptedString *ConstructEncryptedString(CPAWEncryptedString *e, const char *key, int level)
{
    if (e)
    {
        e->key = strdup(key ? key : "");
        e->level = level;
    }
    return e;
}

void DestroyEncryptedString(CPAWEncryptedString *e)
{
    if (e)
    {
        free(e->key);
        e->key = NULL;
    }
}

void GetContactInfoString(int key, CString *result)
{
    (void)key;
    if (result && GetBuffer(result, 0)) result->chars[0] = '\0';
}

/* The host image of the main program (071's PAWLegacy) hands managed text back into the native
 * side's strings, of the same form as above:
 *   AssignCString: the ATL string's assignment from ANSI characters (returns the string);
 *   AssignStdString: the host's copy-on-write string takes the given number of bytes.
 * Mono reaches them through the <dllentry> lines of PAWLegacy.dll.config. */
CString *AssignCString(CString *s, const char *text)
{
    char *chars;
    if (s == NULL) return s;
    chars = string_alloc(text, 0);
    if (chars == NULL) return s;
    DestroyString(s);
    s->chars = chars;
    return s;
}

void AssignStdString(CString *s, const char *text, unsigned int length)
{
    char *chars;
    if (s == NULL) return;
    chars = string_alloc("", length);
    if (chars == NULL) return;
    if (text) memcpy(chars, text, length);
    chars[length] = '\0';
    DestroyString(s);
    s->chars = chars;
}
