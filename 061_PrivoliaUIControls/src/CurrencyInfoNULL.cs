/*
 * Implements ICurrencyInfo as a plain holder with no logic: every property is a settable
 * auto-property that starts at its type's default value.
 */
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Privolia.UI.Controls
{  
    public class CurrencyInfoNULL : ICurrencyInfo
    {
        #region ICurrencyInfo Members

        public int ID
        { get; set;}

        public char DecSep
        { get; set;}

        public char ThouSep
        { get; set;}

        public short DecPlace
        { get; set;}

        public string Symbol
        { get; set;}

        public string CurrCode
        { get; set;}

        public bool IsSymbolLeading()
        {
            // Reports a leading symbol whatever Symbol holds.
            return true;
        }

        public bool IsHome
        { get; set;}

        #endregion
    }

}  
