/* Stands in for the host's file check that 070's GeneralInterop.ValidateFile calls (CallValidateFile): the
 * product checks the signature of the calling assembly file (and, in its two-argument form, the company's
 * API access list). This build signs no file, so the stand-in answers whether the file is there; both
 * forms share the one entry, so the second argument is never read. */
#include <stdio.h>

int CallValidateFile(const char *file)
{
    FILE *f = file ? fopen(file, "rb") : NULL;
    if (!f)
        return 0;
    fclose(f);
    return 1;
}
