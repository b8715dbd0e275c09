namespace Sage.Zenvato.BusinessLogic.Collections
{
    public abstract partial class ZenvatoEntityList
    {
        /// <summary>The number of records the list holds keys for (all of them, whatever pages are loaded).</summary>
        public int FullCount
        {
            get { return Count; }
        }
    }
}
