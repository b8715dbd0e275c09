namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// Members have no explicit values, so each takes its position from 0 (UP is 0, TB is 12);
    /// inserting or reordering members shifts every later value.
    /// </summary>
    public enum ModuleType
    {
        UP,
        AR,
        AP,
        PR,
        GL,
        W2,
        PW,
        IC,
        JC,
        BB,
        SP,
        EC,
        TB,
        // Members the callers in 050 use; their values follow the highest above.
        ModuleGL = 13,
        ZenvatoAccounting = 14,
    }
}
