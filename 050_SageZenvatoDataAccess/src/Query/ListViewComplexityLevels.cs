namespace Sage.Zenvato.DataAccess.Query
{
    // The complexity levels the list-view maps give to AddSchemaMap and test HighestSqlComplexityLevel
    // against. Each name is the one its maps use; the numbers follow ListViewBaseMapper's scale:
    // -1 (REQUIRED_SQL) is always selected and never picks a FROM fragment of its own, 0
    // (DEFAULT_SQL_LEVEL) is the lowest optional level, and each higher number brings in the joins
    // the maps' FromField adds at that level. Names used bare as int are constants, names the maps
    // cast with (int) are enums.

    /// <summary>Purchase orders, proposals and purchases maps.</summary>
    public enum Complexity
    {
        None = -1,
        Default = 0,
        SqlLevelTwo = 2,
        SqlLevelThree = 3,
        SqlLevelFour = 4,
    }

    /// <summary>Quotes, receipts and sales invoices maps.</summary>
    public static class ListViewSqlComplexityLevels
    {
        public const int Base = -1;
        public const int AvailableDetails = 0;
        public const int SalesJournalNote = 1;
        public const int AllDetails = 2;
        public const int OpSpecific = 3;
    }

    /// <summary>Quotes for job, quote item detail and receipts applied to revenues maps.</summary>
    public enum MapComplexity
    {
        None = -1,
        Low = 0,
        Moderate = 1,
        High = 2,
    }

    /// <summary>Payroll, payments, jobs and phases maps: one scale per view, all starting at 0.</summary>
    public enum ListViewSqlComplexity
    {
        DefaultLevelSQLComplexity = -1,
        JournalLevel0SQLComplexity = 0,
        PayrollEntriesLevel1SQLComplexity = 1,
        PayrollEntriesLevel2SQLComplexity = 2,
        PaymentsLevel1SQLComplexity = 1,
        PaymentsLevel2SQLComplexity = 2,
        PaymentsLevel3SQLComplexity = 3,
        JobsLevel0SQLComplexity = 0,
        JobsLevel1SQLComplexity = 1,
        JobsLevel2SQLComplexity = 2,
        PhaseListLevel0SQLComplexity = 0,
    }

    /// <summary>General journal, inventory adjustment, work ticket, time ticket and vendor credit memo maps.</summary>
    public static class SqlComplexityLevel
    {
        public const int None = -1;
        public const int Default = 0;
        public const int Low = 1;
        public const int Full = 2;
        public const int Level1 = 1;
        public const int Level2 = 2;
        public const int Level3 = 3;
        public const int Level4 = 4;
    }

    /// <summary>Column groups of the work ticket, time ticket and vendor credit memo for job maps:
    /// Favorite columns are always selected with the base FROM, Default ones on request.</summary>
    public static class ColumnGroups
    {
        public const int Favorite = -1;
        public const int Default = 0;
    }

    /// <summary>Purchase orders for job, payments for job and purchase item detail maps.</summary>
    public enum QueryBuilderLevel
    {
        Level0 = 0,
        Level1 = 1,
        Level2 = 2,
    }

    /// <summary>Write checks for job map: Default is the always-selected level that carries
    /// FROM_DEFAULT, None the optional columns that need no further join.</summary>
    public enum Level
    {
        Default = -1,
        None = 0,
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
    }

    /// <summary>Bill of materials and write checks maps.</summary>
    public enum SqlComplexity
    {
        Minimum = 0,
        Default = 1,
        BOMFrom = 0,
        LevelOneTable = 1,
        LevelTwoTables = 2,
        LevelThreeTables = 3,
    }

    /// <summary>
    /// Vendor and vendor credit memo maps. The numbers are the order of the FROM strings in their
    /// FromField switch (Core: the vendor table alone; Highest, High, Medium: ever more joins;
    /// Low shares Medium's). The maps use the names as int and also cast -1 to this type.
    /// </summary>
    public struct ListViewFieldComplexityLevel
    {
        public const int Core = 0;
        public const int Highest = 1;
        public const int High = 2;
        public const int Medium = 3;
        public const int Low = 4;

        private readonly int m_level;

        private ListViewFieldComplexityLevel(int level)
        {
            m_level = level;
        }

        public static explicit operator ListViewFieldComplexityLevel(int level)
        {
            return new ListViewFieldComplexityLevel(level);
        }

        public static implicit operator int(ListViewFieldComplexityLevel level)
        {
            return level.m_level;
        }
    }
}
