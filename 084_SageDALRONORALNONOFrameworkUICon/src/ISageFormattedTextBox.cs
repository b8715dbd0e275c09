/*
 * Adds separate edit and display format providers and custom format strings to the text box
 * contract.
 */
using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    public interface ISageFormattedTextBox : ISageTextBox
    {
        System.IFormatProvider EditFormatProvider { get; set; }
        System.IFormatProvider DisplayFormatProvider { get; set; }
        string CustomDisplayFormat { get; set; }
        string CustomEditFormat { get; set; }
    }
}
