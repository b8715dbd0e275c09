/*
 * Converts between DateTime and a packed 32-bit date code whose low byte is the day, next byte the
 * month and high 16 bits the year, read through BitConverter in the machine's byte order. Each
 * instance stores both forms plus a null flag; constructors and explicit casts fill them. Casts
 * back return either form, and the nullable casts map the null state to null, the DateTime? cast
 * also treating a zero code as null.
 */
using System;
using System.Text;

namespace Sage.Zenvato.DataTypes
{
    public class ZenvatoDateTime
    {
        protected DateTime m_dateTimeValue;
        protected UInt32 m_uintValue;
        /// <summary>
        /// Set only by the private and nullable constructors; the non-nullable constructors leave
        /// it false.
        /// </summary>
        protected Boolean m_isNull;


        public const UInt32 ZENVATO_MAX_DATE = 655297567;


        //Constructor
        private ZenvatoDateTime()
        {
            m_dateTimeValue = new DateTime(0);
            m_uintValue = 0;
            m_isNull = true;

        }//initializeZero

        /// <summary>
        /// Null or 0 both mean no date: the DateTime stays at tick 0 and the code at 0.
        /// </summary>
        public ZenvatoDateTime(UInt32? value)
        {
            m_dateTimeValue = new DateTime(0);
            m_uintValue = 0;
            if (value == null || value.Value == 0)
            {
                m_isNull = true;
            }
            else
            {
                m_isNull = false;
                ConvertFromUInt32(value.Value);
            }
        }
        /// <summary>
        /// Any non-null DateTime is converted, including new DateTime(0).
        /// </summary>
        public ZenvatoDateTime(DateTime? value)
        {
            m_dateTimeValue = new DateTime(0);
            m_uintValue = 0;
            if (value == null)
            {
                m_isNull = true;
            }
            else
            {
                m_isNull = false;
                ConvertFromDateTime(value.Value);
            }
        }
        /// <summary>
        /// No null handling here: 0 reaches ConvertFromUInt32, where day 0 and month 0 make the
        /// DateTime constructor throw.
        /// </summary>
        public ZenvatoDateTime(UInt32 value)
        {
            ConvertFromUInt32(value);

        }//Constructor

        public ZenvatoDateTime(DateTime value)
        {
            ConvertFromDateTime(value);
        }//Constructor

        private void ConvertFromUInt32(UInt32 value)
        {
            // Example on a little-endian machine: code 0x01000201 splits into bytes 0x01, 0x02,
            // 0x00, 0x01, giving day 1, month 2, year 256.
            Byte[] byteArray = BitConverter.GetBytes(value);
            UInt16 day = System.Convert.ToUInt16(byteArray[0]);
            UInt16 month = System.Convert.ToUInt16(byteArray[1]);
            UInt16 year = BitConverter.ToUInt16(byteArray, 2);
            // Only upper bounds are checked and values above them become DateTime.MaxValue; a zero
            // day, month or year, or a day past the month's end such as 31 in April, makes the
            // DateTime constructor throw ArgumentOutOfRangeException.
            if (day > 31 ||
                month > 12 ||
                year > 9999)
            {
                //Peachtre Db supports a larger date range, any date out of .net's range is the max.
                m_dateTimeValue = DateTime.MaxValue;
            }
            else
            {
                m_dateTimeValue = new DateTime(year, month, day);              
            }

            // The input code is stored unchanged, so a code mapped to MaxValue still casts back to
            // the same number.
            m_uintValue = value;
        }//initialize

        private void ConvertFromDateTime(DateTime value)
        {
            Byte[] tempArray = new Byte[4];


            //check for maxdate or else the year will exceed uint16, and roll over
            if (value == DateTime.MaxValue)
            {
                // The stored DateTime stays DateTime.MaxValue while the code becomes the fixed
                // ZENVATO_MAX_DATE constant.
                tempArray = BitConverter.GetBytes(ZenvatoDateTime.ZENVATO_MAX_DATE);
            }
            else
            {
                //Take the value from the date object        
                tempArray[0] = BitConverter.GetBytes(value.Day)[0];
                // Day and month never exceed one byte, so the low byte of each is enough.
                tempArray[1] = BitConverter.GetBytes(value.Month)[0];
                // The year is split low byte then high byte, e.g. year 256 gives 0x00 then 0x01,
                // matching the layout ConvertFromUInt32 reads.
                tempArray[2] = (Byte)value.Year;
                tempArray[3] = (Byte)(value.Year >> 8);

            }
            // The time of day is kept here but not in the packed code, so a round trip through
            // UInt32 drops it.
            m_dateTimeValue = value;
            m_uintValue = BitConverter.ToUInt32(tempArray, 0);
        }//initialize

        // "(ZenvatoDateTime) variableName" calls this constructor.
        // it is similar to
        //   ZenvatoDateTime newVariable = new ZenvatoDateTime(variableName);
        public static explicit operator ZenvatoDateTime(UInt32 theValue)
        {
            return new ZenvatoDateTime(theValue);
        }
        public static explicit operator ZenvatoDateTime(DateTime theValue)
        {
            return new ZenvatoDateTime(theValue);
        }
        public static explicit operator ZenvatoDateTime(DateTime? theValue)
        {
            return new ZenvatoDateTime(theValue);
        }
        public static explicit operator ZenvatoDateTime(UInt32? theValue)
        {
            return new ZenvatoDateTime(theValue);
        }


        // "(DateTime) variableName" calls these functions.
        // Likewise, for UInt32
        public static explicit operator DateTime?(ZenvatoDateTime theValue)
        {
            DateTime? newDate;
            // Either the null flag or a zero code gives null.
            if (theValue.m_isNull || theValue.m_uintValue == 0)
            {
                newDate = null;
            }
            else
            {
                newDate = theValue.m_dateTimeValue;
            }
            return newDate;
        }
        public static explicit operator UInt32?(ZenvatoDateTime theValue)
        {
            UInt32? newUInt;
            // Only the null flag is checked here, unlike the DateTime? cast.
            if (theValue.m_isNull)
            {
                newUInt = null;
            }
            else
            {
                newUInt = theValue.m_uintValue;
            }
            return newUInt;
        }
        /// <summary>
        /// Ignores the null flag: a null instance casts to the tick-0 DateTime, which IsLegalDate
        /// rejects.
        /// </summary>
        public static explicit operator DateTime(ZenvatoDateTime theValue)
        {
            return theValue.m_dateTimeValue;
        }
        public static explicit operator UInt32(ZenvatoDateTime theValue)
        {
            // Also ignores the null flag, giving 0 for a null instance.
            return theValue.m_uintValue;
        }

        // Returns whether the given date is an acceptable date value to the entity.
        public static bool IsLegalDate(DateTime value)
        {
            bool isLegal = true;

            // Only the tick-0 value is rejected; every other DateTime, including MaxValue, passes.
            if (value == DateTime_NullValue)
            {
                isLegal = false;
            }

            return isLegal;
        }

        /// <summary>
        /// Tick 0 equals DateTime.MinValue; each read builds a new value, but all compare equal.
        /// </summary>
        public static DateTime DateTime_NullValue { get { return new DateTime(0); } }


    }
}
