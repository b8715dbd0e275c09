/*
 * Numeric parser contract adding NumberStyles overloads to the ISageParser methods, which take
 * only a format provider.
 */
using System;
using System.Globalization;

using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Summary description for ISageNumericParser.
	/// </summary>
    public interface ISageNumericParser<T>: ISageParser<T> where T : struct, IComparable<T>
    {
        Nullable<T> Parse(string text, System.Globalization.NumberStyles numberStyles, System.IFormatProvider formatInfo);
        /// <summary>
        /// TryParse reports success as a bool and passes the result through a nullable out value.
        /// </summary>
        bool TryParse(string text, System.Globalization.NumberStyles numberStyles, System.IFormatProvider formatInfo, out Nullable<T> value);
    }
}
