/* Stands in for the native application's PAWMFC.DLL, only the function that the main program reaches when it
 * opens the manual activation wizard on the product's serial number (018 ActivationController, 070
 * SerialNumberManager.GetCurrentSerialNumber / GetCustomerID):
 *   GetCustomerIDSerialNumberInterop: the registered customer ID and serial number, written into the two
 *       string objects (strings.c) the caller made empty. A serial-number answer of this stand-in refuses: it
 *       holds no registration, so both stay empty.
 * Mono reaches it through the <dllentry> line of Sage.Zenvato.InterOp.Managed.dll.config. */
typedef struct { char *chars; } CString;

void GetCustomerIDSerialNumberInterop(CString *customerId, CString *serialNumber)
{
    (void)customerId;
    (void)serialNumber;
}
