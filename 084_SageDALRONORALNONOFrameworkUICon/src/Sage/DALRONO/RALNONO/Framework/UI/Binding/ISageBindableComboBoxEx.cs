using System;
using System.Windows.Forms;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.DALRONO.RALNONO.Framework.UI.Binding
{
	/// <summary>
	/// Interface for controls that wrap publically exposed subset of APIs from this control
    /// into (easier) bindable properties.
	/// </summary>
	public interface ISageBindableComboBoxEx
    {
        /// <summary>
        /// The names and types match the ComboBox members, so a ComboBox-derived class can satisfy
        /// them.
        /// </summary>
        int MaxLength { get; set; }
    
        int SelectedIndex { get; set; }

        Object SelectedItem { get; set; }
        event System.EventHandler SelectedIndexChanged;
        event System.EventHandler TextUpdate;

        event System.EventHandler DataSourceChanged;

        String Text { get; set; }

    }
}
