// Sage.Zenvato.Common.Localization.AccountAlias: the edition's name for a general ledger account, which 077's
// payment download puts in its message when no fee account is set.
namespace Sage.Zenvato.Common
{
    public static class Localization
    {
        /// <summary>The US edition's name for a general ledger account.</summary>
        public static string AccountAlias => "G/L";
    }
}
