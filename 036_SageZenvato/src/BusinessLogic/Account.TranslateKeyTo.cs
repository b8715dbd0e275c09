using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    // Account's key translation, as Customer and Vendor hold it: 107's domain references ask for it (077's
    // payment download sets a receipt's accounts by Guid and the receipt stores their record numbers).
    public partial class Account
    {
        /// <summary>
        /// Translates a key of an Account to its key of another kind, through the record it names.
        /// </summary>
        public static T TranslateKeyTo<T>(KeyInfoBase fromKey) where T : KeyInfoBase, new()
        {
            foreach (KeyInfoBase key in new Account(fromKey).GetKeys())
            {
                if (key is T)
                    return (T)key;
            }
            return null;
        }
    }
}
