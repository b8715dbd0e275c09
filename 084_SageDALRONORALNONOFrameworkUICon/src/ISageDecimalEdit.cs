using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;  

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    public enum DecimalFormatMode
    {
        Numeric,
        Currency,
        Custom,
        // The text is shown as the program formats it (018's ticket window: the billing amount).
        PreformattedText
    }

    /// <summary>
    /// Combines the sign colours with nullable decimal bounds.
    /// </summary>
    public interface ISageDecimalEdit : ISageSignedNumericEdit, ISageNumericEdit<decimal>
	{
        DecimalFormatMode DisplayFormatMode { get; set; }
        DecimalFormatMode EditFormatMode { get; set; }
        /// <summary>
        /// The interface gives no range for this value beyond uint.
        /// </summary>
        uint AutoDecimalPosition { get; set; }
	}
}
