using System.ComponentModel;
using Sage.Zenvato.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// Subclass of SageTimeSpanEdit that parses its text with the ZenvatoTimeSpanParser.
    /// </summary>
    [DesignTimeVisible(true)]
    public class ZenvatoTimeSpanEdit : SageTimeSpanEdit
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZenvatoTimeSpanEdit"/> class.
        /// </summary>
        public ZenvatoTimeSpanEdit()
            : base()
        { }

        /// <summary>
        /// Creates the extended style.
        /// </summary>
        /// <returns>SageTextBoxStyle</returns>
        public override SageTextBoxStyle CreateExtendedStyle()
        {
            // Only the parser is swapped, and only when the base style is a SageTimeSpanEditStyle.
            // Every other style setting comes from the base.
            SageTimeSpanEditStyle timeSpanStyle = base.CreateExtendedStyle() as SageTimeSpanEditStyle;
            if (null != timeSpanStyle)
            {
                timeSpanStyle.Parser = new ZenvatoTimeSpanParser();
            }
            return timeSpanStyle;
        }
    }
}
