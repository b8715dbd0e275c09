/*
 * Parsed TimeSpan text box with optional minimum and maximum values.
 */
using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    public interface ISageTimeSpanEdit : ISageParsedTextBox<System.TimeSpan>
    {
        System.TimeSpan? MinValue { get; set; }
        System.TimeSpan? MaxValue { get; set; }
    }
}
