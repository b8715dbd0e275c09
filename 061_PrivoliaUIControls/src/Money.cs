using System;
using System.ComponentModel;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Privolia.UI.Controls
{
    /// <summary>
    /// A struct for capturing the amount and associated currency
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(MoneyTypeConverter))]
    [DebuggerDisplay("{m_amount} ({Currencies.Instance.GetCurrency(m_currencyID).CurrCode})")]
    public struct Money : IComparable
    {
        /// <summary>The value of money in floating point format</summary>
        private double m_amount;
        /// <summary>The currency of the money</summary>
        private ICurrencyInfo m_currency;

        /// <summary>
        /// Create an instance of an amount associated with the home currency
        /// </summary>
        /// <param name="amount">double containing the money value</param>
        public Money(double amount)
            : this(amount, Sage50UIControlSupport.Instance.GetHomeCurrency())
        {
        }

        /// <summary>
        /// Create an instance of an amount associated with the specified currency
        /// </summary>
        /// <param name="currency">the currency to associate the amount with</param>
        public Money(ICurrencyInfo currency)
            : this(0, currency)
        {
        }

        /// <summary>
        /// Create an instance of currency for the specified amount
        /// </summary>
        /// <param name="amount">double containing the money value</param>
        /// <param name="currency">the currency to associate the amount with</param>
        public Money(double amount, ICurrencyInfo currency)
        {
            // Stored unrounded. Only the Amount setter reduces to the currency decimals. The
            // operators work on the raw field, so intermediate results keep full precision until
            // Amount is read.
            m_amount = amount;
            m_currency = currency;
        }

        public double Amount {
            get {
                return Sage50UIControlSupport.DiscardDecs(m_amount, Decimals);
            }
            set {
                m_amount = Sage50UIControlSupport.DiscardDecs(value, Decimals);
            }
        }

        public short Decimals {
            // Reads the currency, so Currency must be set before Amount, Decimals, comparisons or
            // formatting are used. default(Money) has none.
            get { return Currency.DecPlace; }
        }

        public ICurrencyInfo Currency {
            get { return m_currency; }
            set
            {
                m_currency = value;
            }
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // obj must be a Money, otherwise the cast throws. Currency is ignored; only the
            // reduced amounts are compared.
            Money other = (Money)obj;
            if (Amount < other.Amount)
                return -1;
            else if (Amount > other.Amount)
                return 1;
            else
                return 0;
        }

        #endregion

        #region Operators

        public static bool operator <(Money money1, Money money2)
        {
            // The ordering operators compare reduced amounts and ignore currency.
            return money1.Amount < money2.Amount;
        }

        public static bool operator <=(Money money1, Money money2)
        {
            return money1.Amount <= money2.Amount;
        }

        public static bool operator >(Money money1, Money money2)
        {
            return money1.Amount > money2.Amount;
        }

        public static bool operator >=(Money money1, Money money2)
        {
            return money1.Amount >= money2.Amount;
        }

        public static bool operator ==(Money money1, Money money2)
        {
            // Equality goes through Equals, which compares the stored fields: the raw amount and
            // the currency.
            return money1.Equals(money2);
        }

        public static bool operator !=(Money money1, Money money2)
        {
            return !money1.Equals(money2);
        }

        public static Money operator +(Money obj1, Money obj2)
        {
            // The result takes the left operand's currency; the right operand's currency is
            // ignored.
            return new Money(obj1.m_amount + obj2.m_amount, obj1.Currency);
        }

        public static Money operator +(Money obj1, double amount)
        {
            return new Money(obj1.m_amount + amount, obj1.Currency);
        }

        public static Money operator -(Money obj1, Money obj2)
        {
            return new Money(obj1.m_amount - obj2.m_amount, obj1.Currency);
        }

        public static Money operator -(Money obj1, double amount)
        {
            return new Money(obj1.m_amount - amount, obj1.Currency);
        }

        public static Money operator *(Money obj1, double timeWith)
        {
            return new Money(obj1.m_amount * timeWith, obj1.Currency);
        }

        public static Money operator /(Money obj1, double divideWith)
        {
            // Division follows double rules, so dividing by zero gives infinity or NaN rather than
            // throwing.
            return new Money(obj1.m_amount / divideWith, obj1.Currency);
        }

        public static double operator /(Money obj1, Money divideWith)
        {
            // A plain ratio of raw amounts, for example 30 / 12 gives 2.5.
            return obj1.m_amount / divideWith.m_amount;
        }

        #endregion

        /// <summary>
        /// Static method to always create an amount in home currency
        /// </summary>
        /// <returns></returns>
        public static Money CreateMoneyInHome()
        {
            return new Money(0, Sage50UIControlSupport.Instance.GetHomeCurrency());
        }

        /// <summary>
        /// divides the amount by a factor, keeping track of the remainder
        /// </summary>
        /// <param name="factor">the value to divide by</param>
        /// <param name="remainder">modified by the method to indicate the remainder from the division</param>
        /// <returns>the result of the division</returns>
        public Money DivideWithRemainder(int factor, ref Money remainder)
        {
            // The remainder keeps its own currency, which decides how its new amount is reduced.
            // Only its amount is replaced.
            Money piece = this / factor;
            // The setter reduces the piece to the currency decimals.
            piece.Amount = piece.Amount;
            Money sum = new Money(0, piece.Currency);
            for (int i = 0; i < factor; i++)
                sum += piece;
            remainder.Amount = (this - sum).Amount;
            return piece;
        }


        // these two overrides are per Microsoft recommendation
        public override bool Equals(object obj)
        {
            // ValueType equality compares field by field, so the raw amount and the currency both
            // take part.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Format this amount into a money formatted string for display or printing using the currency's formatting information.
        /// This version doesn't use the currency symbol, just the decimal separator, thousands separator and decimals
        /// </summary>
        /// <returns>a formatted string of this amount</returns>
        public override string ToString()
        {
            // Uses the reduced Amount and the currency decimals, with no symbol.
            return SimplyFormat.FormatNegFloat(Amount, Decimals, 4u);
        }

        public Money ConvertToHomeAmount(double exchRate)
        {
            // This is a struct copy, so this instance is unchanged. The copy keeps the original
            // currency, and only its amount is converted. For example, 100 at rate 1.25 gives 125.
            Money homeAmount = this;
            if (!Currency.IsHome)
                homeAmount.Amount *= exchRate;
            return homeAmount;
        }

        /// <summary>
        /// Format this amount into a money formatted string for display or printing using the currency's formatting information
        /// </summary>
        /// <param name="showSymbol">if true indicates to use the associated currency symbol in the output</param>
        /// <returns>a formatted string of this amount</returns>
        public string ToString(uint ctrl, bool showSymbol)
        {
            return ToString(ctrl, showSymbol, false);
        }

        public string ToString(uint ctrl, bool showSymbol, bool useForeignDecPlace)
        {
            string strMoney;

            // Home currency, or an explicit request, uses FormatFloat. Foreign currencies are
            // formatted by hand with their own separators.
            if (Currency.IsHome || useForeignDecPlace)
            {
                strMoney = SimplyFormat.FormatFloat(Amount, Currency.DecPlace, ctrl);
            }
            else
            {
                char thouSep = Currency.ThouSep;
                double dMoney = Amount;
                // The sign is removed here and added back at the end, ahead of any leading symbol.
                if (dMoney < 0.0)
                    dMoney = -dMoney;
                if (Currency.DecPlace > 0)
                    dMoney *= Math.Pow(10, Currency.DecPlace);
                else
                    dMoney = Sage50UIControlSupport.DiscardDecs(dMoney, Currency.DecPlace);
                // The decimal cast keeps the text free of the exponent notation that
                // double.ToString can produce for large values.
                strMoney = ((decimal)dMoney).ToString();
                SimplyFormat.FormatFloatStr(ref strMoney, Currency.DecPlace, ctrl, thouSep, Currency.DecSep);
            }
            if (showSymbol)
            {
                // Prepend the currency symbol before the amount if it is a leading symbol
                if (Currency.IsSymbolLeading())
                    strMoney = Currency.Symbol + strMoney;
                else  // Append the currency symbol after the amount if it is a following symbol
                    strMoney += Currency.Symbol;
            }
            if (Amount < 0.0)
            {
                // The minus goes outermost, for example "-" + symbol + digits.
                strMoney = '-' + strMoney;
            }
            return strMoney;
        }
        /// <summary>
        /// Test whether this amount is zero
        /// </summary>
        /// <returns>True if amount is zero</returns>
        public bool Zero()
        {
            // Tests the reduced Amount, not the raw stored value.
            return Amount == 0.0;
        }

        /// <summary>
        /// Test whether this amount is not zero
        /// </summary>
        /// <returns>True if amount is not zero</returns>
        public bool NotZero()
        {
            return Amount != 0.0;
        }

        /// <summary>
        /// Assign zero to this amount
        /// </summary>
        public void SetToZero()
        {
            Amount = 0.0;
        }

        /// <summary>
        /// Check to see if this amount is negative
        /// </summary>
        /// <returns>true if value is less than zero</returns>
        public bool IsNegative()
        {
            return Amount < 0.0;
        }
        /// <summary>
        /// check to see if this amount is positive
        /// </summary>
        /// <returns>true if value is greater than zero</returns>
        public bool IsPositive()
        {
            return Amount > 0.0;
        }

        /// <summary>
        /// create a copy of this object with the amount changed
        /// </summary>
        /// <param name="amount">new amount for this object</param>
        /// <returns>a copy of this object with the desired amount</returns>
        public Money SetAmount(double amount)
        {
            // Returns a new value with the same currency; this instance is unchanged.
            return new Money(amount, Currency);
        }
    }

    /// <summary>
    /// class implementing conversions for the Money struct to TypeConvert, string or double
    /// </summary>
    public class MoneyTypeConverter : TypeConverter
    {
        #region Overrides
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(DBNull) || sourceType == typeof(string) || sourceType == typeof(double))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Null and DBNull become zero in the home currency.
            if (value == null || value.GetType() == typeof(DBNull))
                return new Money(0);
            if (value is string)
            {
                // Text is parsed into a home-currency amount; any currency it names is not kept.
                return new Money(SimplyFormat.StringToDouble((string)value));
            }
            if (value is double)
                return new Money((double)value);
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // Uses the parameterless ToString, so the text has no currency symbol.
                return ((Money)value).ToString();
            }
            else if (destinationType == typeof(double))
            {
                return ((Money)value).Amount;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
