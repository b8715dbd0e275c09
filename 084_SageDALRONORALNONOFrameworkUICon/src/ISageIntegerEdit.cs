/*
 * Lets an integer editor pick how its value is formatted while shown and while being edited, as
 * two independent modes.
 */
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;  

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    public enum IntegerFormatMode
    {
        Unformatted,
        Numeric, /* length and use of commas depends on parser definition */
        Custom
    }

    public interface ISageIntegerEdit
	{
        IntegerFormatMode DisplayFormatMode { get; set; }
        IntegerFormatMode EditFormatMode { get; set; }
	}
}
