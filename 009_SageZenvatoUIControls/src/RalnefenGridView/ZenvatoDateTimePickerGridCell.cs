using System;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    /// <summary>
    /// Cell for showing a ZenvatoDateTimePicker in a DataGridView
    /// </summary>
    public class ZenvatoDateTimePickerGridCell : SageDateTimePickerGridCell, ISageDateTimePicker, ISageDateEdit, ISageParsedTextBox<DateTime>, ISageFormattedTextBox, ISageTextBox
    {
        #region Constructors/Dispose
        /// <summary>
        /// Base Constructor for the cell class
        /// </summary>
        public ZenvatoDateTimePickerGridCell()
            : base()
        {
        }
        #endregion Constructors/Dispose
        #region Public interface
        #region Properties
        /// <summary>
        /// The type of control this cell hosts
        /// </summary>
        public override Type EditType
        {
			// The grid creates this control type when editing starts. The data-entry behaviour is
			// inherited from the base cell.
			get {return typeof(ZenvatoDateTimePicker);}
        }
        #endregion Properties
        #region Overrides
        /// <inheritdoc />
        public override Object Clone()
        {
			// The cell has no fields of its own, so the base clone already holds the full state.
			return base.Clone() as ZenvatoDateTimePickerGridCell;
        }
 		#endregion Overrides
        #endregion Public interface
        #region Private/Protected members
        #endregion Private/Protected members
    }
}
