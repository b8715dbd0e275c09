/*
 * Converts loosely typed values into Guid, double, decimal, string or Int32. The typed helpers
 * accept only exact source types and throw ApplicationException for anything else. CastToType
 * instead dispatches on a ValueTypes member and uses the broader library conversions, wrapping
 * every failure in an ApplicationException so callers catch a single exception type.
 */
using System;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Rules
{
    /// <summary>
    /// write a utility class, that converts a variable of supported types into
    /// the corresponding supported type
    /// </summary>
    public class ValueConvert
    {
        /// <summary>
        /// convert any to guid
        /// </summary>
        public static Guid ToGuid(object o)
        {
            Guid result = Guid.Empty;
            // A boxed Guid is unboxed, and a string goes through the Guid constructor, which
            // throws FormatException on malformed text; any other type reaches the throwing
            // branch.
            if (o is Guid)
            {
                result = (Guid)o;
            }
            else if (o is string)
            {
                result = new Guid(o.ToString());
            }
            else
            {
                throw new ApplicationException(string.Format("Conversion path is not provided from {0} type to Guid type.",o.GetType().Name));
            }
            return result;


        }

        /// <summary>
        /// convert any to double
        /// </summary>
        public static double ToDouble(object o)
        {
            double result = 0.0;
            // The type checks are exact, so a boxed int such as 5 is rejected while 5.0 is
            // returned unchanged.
            if (o is double)
            {
                result = (double)o;
            }
            else if (o is decimal)
            {
                result = decimal.ToDouble((decimal) o);
            }
            else
            {
                throw new ApplicationException(string.Format("Conversion path is not provided from {0} type to Guid type.", o.GetType().Name));
            }
            
            return result;
        }

        /// <summary>
        /// convert any to decimal
        /// </summary>
        public static decimal ToDecimal(object o)
        {
            decimal result = new decimal(0);
            if (o is decimal)
            {
                result = (decimal)o;
            }
            else if (o is double)
            {
                // The decimal constructor keeps at most 15 significant digits and throws
                // OverflowException past the decimal range, for example for 1e30.
                result = new decimal((double)o);
            }
            else
            {
                throw new ApplicationException(string.Format("Conversion path is not provided from {0} type to Guid type.", o.GetType().Name));
            }
            return result;
        }

        /// <summary>
        /// convert any to string
        /// </summary>
        public static string ToString(object o)
        {
            // A null argument throws NullReferenceException here, which CastToType then wraps as
            // an unexpected error.
            return o.ToString();
        }

        /// <summary>
        /// convert the input object to output object using the specific valuetype
        /// if conversion fails, the method will raise an ApplicationException
        /// </summary>
        /// <param name="valueIn">variable to be converted</param>
        /// <param name="ResultType">resulting type of the variable</param>
        /// <returns>the converted variable</returns>
        public static object CastToType(ValueTypes? ResultType, object valueIn)
        {
            object result = null;
            try
            {
                // A null ResultType makes Value throw InvalidOperationException, which the final
                // catch wraps.
                switch (ResultType.Value)
                {
                    case ValueTypes.Guid:
                        result = Guid.Parse(ToString(valueIn));
                        break;
                    case ValueTypes.Double:
                        result = Convert.ToDouble(valueIn);
                        break;
                    case ValueTypes.Decimal:
                        result = Convert.ToDecimal(valueIn);
                        break;
                    case ValueTypes.String:
                        result = ToString(valueIn);
                        break;
                    case ValueTypes.Int32:
                        // Fractional values are rounded to even, so 2.5 becomes 2 and 3.5 becomes
                        // 4; values such as 3e9 overflow and land in the OverflowException catch.
                        result = Convert.ToInt32(valueIn);
                        break;
                    default:
                        string message = string.Format("You need to provide the conversion path from object type to {0} type", ResultType.Value.ToString());
                        AdvisorTraceSource.Instance.TraceException(message);
                        // This exception is caught by the ApplicationException handler below and
                        // rethrown with the same message, with this one as its inner exception.
                        throw new ApplicationException(message);
                }
            }
            catch (FormatException fe)
            {
                throw new ApplicationException("The Format of the input was not correct. ", fe);
            }
            catch (ArgumentException ae)
            {
                throw new ApplicationException("The argument was NULL ", ae);
            }
            catch (OverflowException oe)
            {
                throw new ApplicationException("The number was either larger than the maxVal or smaller than minVal ", oe);
            }
            catch (ApplicationException ape)
            {
                throw new ApplicationException(ape.Message, ape);
            }
            catch (Exception ex)
            {
                // This catch must stay last, because placing it earlier would make the more
                // specific handlers above unreachable.
                throw new ApplicationException("An unexpected error has occured ", ex);
            }
            return result;
        }
    }
}
