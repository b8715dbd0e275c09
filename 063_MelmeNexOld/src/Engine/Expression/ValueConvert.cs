/*
 * Static conversions that ValueOfExpression uses to coerce a looked-up value into a requested
 * result type. Each method accepts only a few source types and throws ApplicationException for any
 * other.
 */
using System;

namespace MelmeNex.Old.Engine.Expression
{
    public class ValueConvert
    {
        public static System.Guid ToGuid(object o)
        {
            Guid result = Guid.Empty;
            if (o is Guid)
            {
                result = (Guid)o;
            }
            else if (o is string)
            {
                // A string must be in a format the Guid constructor can parse; otherwise the
                // constructor throws FormatException.
                result = new Guid(o.ToString());
            }
            else
            {
                throw new ApplicationException(string.Format("Conversion path is not provided from {0} type to Guid type.",o.GetType().Name ));
            }

            return result;

        }

        public static double ToDouble(object o)
        {
            double result = 0;
            if (o is double)
            {
                result = (double)o;
            }
            else if (o is decimal)
            {
                // The conversion may lose precision, because a double holds fewer significant
                // digits than a decimal.
                result = decimal.ToDouble((decimal)o);
            }
            else
            {
                throw new ApplicationException(string.Format("Conversion path is not provided from {0} type to Double type.", o.GetType().Name));
            }

            return result;
        }

        public static decimal ToDecimal(object o)
        {
            decimal result = new decimal();

            if (o is decimal)
            {
                result = (decimal)o;
            }
            else if (o is double)
            {
                // The decimal(double) constructor keeps at most 15 significant digits. It throws
                // OverflowException for values outside decimal's range, for NaN and for infinity.
                result = new decimal((double)o);
            }
            else
            {
                throw new ApplicationException(string.Format("Conversion path is not provided from {0} type to Decimal type.", o.GetType().Name));
            }
            return result;
        }

        public static string ToString(object o)
        {
            return o.ToString();
        }
    }
}
