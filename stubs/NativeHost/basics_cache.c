/* Stands in for more functions of the native application's Basics.dll:
 *   ?ClearGeneralCache@@YGXXZ  (093 FSAPlan, after it changes the payroll fields): the native program
 *       drops its cached general (payroll defaults) records so it reads them again; this stand-in
 *       keeps no such cache, so there is nothing to drop;
 *   ?IsSampleCompany@@YG_NXZ  (067 CompanyHelper, asked by 055 before the HR link opens): the
 *       stand-in opens no sample company, so the open company is never one (0).
 * Mono reaches them through the <dllentry> lines of the calling assembly's .dll.config. */

void ClearGeneralCache(void)
{
}

int IsSampleCompany(void)
{
    return 0;
}

/* 070 SingleUserAccess.ExistingLockForArea (093's payroll setup wizard, before it takes the employee,
 * payroll entry and sync areas): whether another user holds the area's lock. This host runs one
 * program alone (its LockArea always grants), so no other user holds any area (0). */
int CallIsAreaLocked(int area, const char *path)
{
    (void)area; (void)path;
    return 0;
}
