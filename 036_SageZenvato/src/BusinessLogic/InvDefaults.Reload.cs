namespace Sage.Zenvato.BusinessLogic
{
    public partial class InvDefaults
    {
        /// <summary>Reads the company's inventory defaults again (012's price-level upload).</summary>
        public void Load()
        {
            Load(Key);
        }
    }
}
