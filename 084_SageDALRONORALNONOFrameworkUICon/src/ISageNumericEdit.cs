/*
 * Numeric editor contract: a parsed text box with optional lower and upper bounds.
 */
using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    public interface ISageNumericEdit<T>: ISageParsedTextBox<T> where T : struct, IComparable<T>
    {
        Nullable<T> MinValue { get; set; }
        Nullable<T> MaxValue { get; set; }
    }
}
