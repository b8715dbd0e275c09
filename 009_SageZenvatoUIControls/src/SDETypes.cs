namespace Sage.Zenvato.UI.Controls
{
    /// <summary>The kinds of records an SDE (look-up) control can show.</summary>
    public static class SDETypes
    {
        public enum eSDEType
        {
            eSDEAccount,
            eSDEInventoryItem,
            eSDESalesRep
        }
    }
}
