using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Parsed text box control exposing its value both as T and as Nullable&lt;T&gt;.
    /// </summary>
    public interface ISageParsedTextBoxControl<T>: ISageParsedTextBox<T>, ISageTextBoxControl where T : struct, System.IComparable<T>
    {
        T Value { get; set; }
        Nullable<T> NullableValue { get; set; }
    }
}
