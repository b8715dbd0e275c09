using System;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
    /// <summary>
    /// A decimal amount held at a fixed number of decimal places. The value is rounded (half away
    /// from zero) to the precision when it is built, so every amount of one kind carries the same
    /// number of places. Subclasses fix the precision of their kind (money, payroll amounts).
    /// </summary>
    [Serializable]
    public class FixedDecimal : ICloneable
    {
        protected decimal m_value;
        private readonly int m_precision;

        public FixedDecimal()
        {
        }

        public FixedDecimal(decimal theValue, int precision)
        {
            m_precision = precision;
            m_value = Math.Round(theValue, precision, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// The number of decimal places the value is kept at.
        /// </summary>
        public virtual int Precision
        {
            get { return m_precision; }
        }

        /// <summary>
        /// A format string that shows a value with the given number of decimal places, for example
        /// "0.00" for 2 and "0" for 0.
        /// </summary>
        public static string BuildFormatString(int precision)
        {
            return precision > 0 ? "0." + new string('0', precision) : "0";
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            FixedDecimal other = obj as FixedDecimal;
            return other != null && other.m_value == m_value;
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public override string ToString()
        {
            return m_value.ToString(BuildFormatString(Precision));
        }
    }

    /// <summary>
    /// An amount of money, kept at the currency precision.
    /// </summary>
    [Serializable]
    public class Currency : FixedDecimal
    {
        /// <summary>
        /// Decimal places of money amounts.
        /// </summary>
        public const int CurrencyPrecision = 2;

        public Currency()
        {
        }

        public Currency(decimal theValue) : base(theValue, CurrencyPrecision)
        {
        }

        public override int Precision
        {
            get { return CurrencyPrecision; }
        }

        public static implicit operator Currency(decimal theValue)
        {
            return new Currency(theValue);
        }

        public static implicit operator decimal(Currency theCurrency)
        {
            return theCurrency.m_value;
        }
    }
}
