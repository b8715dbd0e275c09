/* Shared by the stand-ins for the native application's libraries (see basics.c, pchup.c, interop.c):
 * where the product's INI file is, and reading or writing one value of it. */
#ifndef ZENVATO_NATIVE_HOST_H
#define ZENVATO_NATIVE_HOST_H

/* The product's INI file: <folder>/ZENVATO260.ini, the folder being the one that the environment
 * variable ZENVATO_PROGRAM_DATA names, or else the folder this library was loaded from. */
const char *host_ini_file(void);

/* Copies the value of key in section of the product's INI file (or def) into buffer, cut to
 * size-1 characters; sections and keys match without regard to case. */
void host_ini_read(const char *section, const char *key, const char *def, char *buffer, unsigned size);

/* Sets key in section of the product's INI file to value: the key's line is replaced where the
 * section has it, else added at the section's end (the section at the file's end when absent); the
 * rest of the file is kept. */
void host_ini_write(const char *section, const char *key, const char *value);

#endif
