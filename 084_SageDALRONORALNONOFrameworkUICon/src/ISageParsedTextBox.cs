/*
 * Pairs a formatted text box with a parser that converts between text and a nullable T.
 */
using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    public interface ISageParsedTextBox<T>: ISageFormattedTextBox where T : struct, System.IComparable<T>
    {
        ISageParser<T> Parser { get; set; }
    }

    public interface ISageParser<T> where T : struct, System.IComparable<T>
    {
        /// <summary>
        /// Parse returns Nullable&lt;T&gt;, so text can map to no value as well as to a T.
        /// </summary>
        Nullable<T> Parse(string text, System.IFormatProvider formatInfo);

        bool TryParse(string text, System.IFormatProvider formatInfo, out Nullable<T> value);

        string Format(string formatSpecifier, Nullable<T> value, System.IFormatProvider formatInfo);
    }
}
