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
	public interface ISageBindableDateTimePicker
    {
        DateTime? MaxDate { get; set; }
        DateTime? MinDate { get; set; }
        /// <summary>
        /// The value is exposed both nullable and plain, each with its own change event.
        /// </summary>
        DateTime? NullableValue {get;set;}
        event System.EventHandler NullableValueChanged;
        DateTime Value { get; set; }
        event System.EventHandler ValueChanged;
    }

}
