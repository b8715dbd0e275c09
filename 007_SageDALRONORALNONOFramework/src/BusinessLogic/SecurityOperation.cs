/*
 * Enumerates three operations, Load, Save and Delete, for security purposes.
 */
#pragma warning disable 1591

namespace  Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    public  enum    SecurityOperation       { Load, Save, Delete }
}
