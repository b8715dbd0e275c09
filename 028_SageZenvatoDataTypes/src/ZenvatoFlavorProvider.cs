namespace Sage.Zenvato.DataTypes
{
    class ZenvatoFlavorProvider : FlavorProvider
    {
        public FlavorIndexes[] FlavorList()
        {
            return (new FlavorIndexes[]
            {
                new FlavorIndexes("PAW", new int[] { 1 }),
                new FlavorIndexes("PCW", new int[] { 2 }),
                new FlavorIndexes("PFA", new int[] { 0 }),
                new FlavorIndexes("PPA", new int[] { 3 }),
                new FlavorIndexes("PPAM", new int[] { 8 }),
                new FlavorIndexes("PPAD", new int[] { 7 }),
                new FlavorIndexes("PPAN", new int[] { 9 }),
                new FlavorIndexes("PPAA", new int[] { 4 }),
                new FlavorIndexes("PCWE", new int[] { 13 }),
                new FlavorIndexes("PPAAT", new int[] { 5 }),
                new FlavorIndexes("PPAC", new int[] { 6 }),
                new FlavorIndexes("PTX", new int[] { 10 }),
                new FlavorIndexes("PTXA", new int[] { 11 }),
                new FlavorIndexes("PTXT", new int[] { 12 })
            });
        }
    }
}
