using System;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataTypes
{
    ///<summary>
    /// Represents an amount used by Payroll
    ///<para>The precision defaults to 2</para>
    ///</summary>
    public class StandardAmount : FixedDecimal
    {
        // Static Fields
        private static int S_StandardAmountPrecision = 2;

        private static string s_formatString;
        private static int s_formatPrecision = -1;

        #region Constructors

        public StandardAmount()
        {
        }
         
        public StandardAmount(decimal theValue) : base(theValue, S_StandardAmountPrecision)
        {
        }

        #endregion Constructors

        #region Conversions

        public static implicit operator StandardAmount(int theValue)
        {
            return new StandardAmount(theValue);
        }

        public static explicit operator int(StandardAmount theStandardAmount)
        {
            return (int)Math.Round(theStandardAmount.m_value, 0);
        }

        public static implicit operator StandardAmount(decimal theValue)
        {
            return new StandardAmount(theValue);
        }

        public static implicit operator decimal(StandardAmount theStandardAmount)
        {
            return theStandardAmount.m_value;
        }

        public static explicit operator StandardAmount(double theValue)
        {
            return new StandardAmount((decimal)theValue);
        }

        public static explicit operator double(StandardAmount theStandardAmount)
        {
            return (double)theStandardAmount.m_value;
        }

        public static explicit operator StandardAmount(float theValue)
        {
            return new StandardAmount((decimal)theValue);
        }

        public static explicit operator float(StandardAmount theStandardAmount)
        {
            return (float)theStandardAmount.m_value;
        }

        public static implicit operator StandardAmount(string theValue)
        {
            return new StandardAmount(decimal.Parse(theValue));
        }

        #endregion Conversions

        #region Fields

        public override int Precision
        {
            get
            {
                return S_StandardAmountPrecision;
            }
        }

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets the currently configured Standard Amount Precision
        /// <para>This property defaults to 2 and can be changed through its setter.</para>
        /// </summary>
        public static int StandardAmountPrecision
        {
            get 
            {
                return S_StandardAmountPrecision;
            }
            set
            {
                S_StandardAmountPrecision = value;
            }
        }

        /// <summary>
        /// Returns a format string built for the current Standard Amount Precision
        /// </summary>
        public static string FormatString
        {
            get
            {
                 if (((string.IsNullOrEmpty(s_formatString))) || (s_formatPrecision != (Sage.Zenvato.DataTypes.StandardAmount.StandardAmountPrecision))) 
                 {
                    s_formatPrecision = Sage.Zenvato.DataTypes.StandardAmount.StandardAmountPrecision;
                    s_formatString = FixedDecimal.BuildFormatString(s_formatPrecision);
                 }
                 return s_formatString;
            } 
        }

        #endregion Properties
    }
}
