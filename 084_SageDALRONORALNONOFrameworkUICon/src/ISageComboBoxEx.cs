/*
 * Combo box contract built on ISageTextBox, so a combo control also carries the text box prompt
 * and validation settings.
 */
using System;
using System.Windows.Forms;

using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Summary description for ISageComboBoxEx.
	/// </summary>
    public interface ISageComboBoxEx : ISageTextBox
    {
        ComboBoxStyle DropDownStyle { get; set; }

        BorderStyle BorderStyle { get; set; }

        AutoCompleteMode AutoCompleteMode { get; set; }

        bool IntegralHeight { get; set; }

        int MaxDropDownItems { get; set; }

        bool DropDownOnKeyPress { get; set; }

        bool MatchCase { get; set; }

        Object DataSource { get; set; }

        bool DropShadowEnabled { get; set; }

        string DisplayMember { get; set; }

        /// <summary>
        /// Items is read-only. Callers change the list through the returned ISageObjectCollection,
        /// an IList with AddRange and CopyTo added.
        /// </summary>
        ISageObjectCollection Items { get; }
    }
}
