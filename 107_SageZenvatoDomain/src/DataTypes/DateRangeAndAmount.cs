/*
 * Holds a start and end of one type together with a value of another, plus date/decimal
 * specializations and a list of them. No ordering between Start and End is enforced.
 */
using System;
using System.Collections.Generic;

namespace Sage.Zenvato.Domain.DataTypes
{
    public class RangeAndValue<U,T>
    {
        private U m_start;
        private U m_end;
        private T m_value;

        
        public U Start { get { return m_start; } set { m_start = value; } }
        public U End { get { return m_end; } set { m_end = value; } }
        public T Value { get { return m_value; } set { m_value = value; } }
    }

    /// <summary>
    /// Fixes the range to DateTime and the value to decimal, for example a period with an amount.
    /// </summary>
    public class DateRangeAndAmount : RangeAndValue<DateTime,decimal>
    {

    }

    public class DateRangeAndAmountList : List<DateRangeAndAmount>
    {

    }
}
