/* Stands in for the native application's PchCtls.dll, only the two functions through which 070's
 * GeneralInterop lets 009's grids and toolstrips answer an automated UI-test agent:
 *   _GetQAP_GETITEMTEXTMessageValue@0: the number of the window message "QAP_GETITEMTEXT" that the
 *       agent sends to ask a control for an item's text. Registered messages take numbers from
 *       0xC000 to 0xFFFF, the same number for the same name within a session; the stand-in gives
 *       this name its number from a hash of the name into that range;
 *   _SendStringToSilk@4: hands the text to the agent; no agent is attached to this stand-in, so the
 *       text goes nowhere.
 * Mono reaches them through the PchCtls.DLL <dllentry> lines of Sage.Zenvato.InterOp.Managed.dll.config. */
#include <stdint.h>

uint32_t GetQAP_GETITEMTEXTMessageValue(void)
{
    const char *name = "QAP_GETITEMTEXT";
    uint32_t hash = 5381;
    for (; *name; name++)
        hash = hash * 33 + (unsigned char)*name;
    return 0xC000 + hash % 0x4000;
}

void SendStringToSilk(const char *text)
{
    (void)text;
}
