using System;

using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.Common;

using System.ComponentModel;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    /// <summary>
    /// Cell for showing a ZenvatoComboBoxEx in a DataGridView
    /// </summary>
    [ToolboxItem(false)]
    public class ZenvatoComboBoxExGridCell 
		: SageComboBoxExGridCell, IZenvatoGridCellValidation
    {
        #region Constructors/Dispose
        /// <summary>
        /// Base Constructor for the cell class
        /// </summary>
        public ZenvatoComboBoxExGridCell()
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
			get {return typeof(ZenvatoComboBoxEx);}
        }
        #endregion Properties
        #region methods
        /// <summary>
        /// Initiate the validation event on the editing control, if applicable.
        /// </summary>
        /// <param name="e">CellValidating arguments</param>
        public virtual void CellValidation(ref DataGridViewCellValidatingEventArgs e)
        {
            // This is null when editing has not started or the grid is hosting a different
            // control, and then nothing is validated.
            ZenvatoComboBoxEx ctl = this.DataGridView.EditingControl as ZenvatoComboBoxEx;
            if ((ctl != null) && (ctl.ValidationEnabled == true))
            {
                // The Cancel result on args is never read here, and the grid's event argument e is
                // left unchanged.
                CancelEventArgs args = new CancelEventArgs();
                ctl.OnValidatingExternal(args);
            }
        }
        /// <summary>
        /// Called when the editing control is available to allow for additional changes
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="initialFormattedValue"></param>
        /// <param name="dataGridViewCellStyle"></param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            ZenvatoComboBoxEx ctl = this.DataGridView.EditingControl as ZenvatoComboBoxEx;
			if (ctl != null)
			{
                // These handlers are removed again in ctl_LastLossFocus. Without that, the shared
                // editing control would keep calling back into every cell it had edited.
                ctl.ValidationComplete += new CancelEventHandler(this.OnValidationComplete);
                ctl.PreValidationRestore += new CancelEventHandler(this.OnPreValidationRestore);
                ctl.LastLossFocus += new EventHandler(this.ctl_LastLossFocus);
			}
        }

        /// <summary>
        /// Detach from the editing control's events when it finally loses focus.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event info</param>
        protected void ctl_LastLossFocus(object sender, EventArgs e)
        {
            // The sender is the control that raised the event, so the handlers come off it even
            // after the grid ended editing or the cell left the grid.
            ZenvatoComboBoxEx ctl = sender as ZenvatoComboBoxEx;
            if (ctl != null)
            {
                // Removing a newly created delegate works because delegate removal compares the
                // target and method, not the instance.
                ctl.ValidationComplete -= new CancelEventHandler(this.OnValidationComplete);
                ctl.PreValidationRestore -= new CancelEventHandler(this.OnPreValidationRestore);
                ctl.LastLossFocus -= new EventHandler(this.ctl_LastLossFocus);
            }
        }


        /// <summary>
        /// Respond to validating control validation completion status
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event info</param>
        protected void OnValidationComplete(object sender, CancelEventArgs e)
        {
            // The cell may already have been removed from the grid when the control's event fires.
            if (base.DataGridView == null)
            {
                return;
            }

            // As in the numeric cells, ctl is checked for null before it is used below.
            ZenvatoComboBoxEx ctl = this.DataGridView.EditingControl as ZenvatoComboBoxEx;
            if (ctl == null)
            {
                return;
            }

            if (e.Cancel)
            {
                // if this control is supposed to notify, do it
                if ((ctl.ControlValidationMode & ValidationMode.Beep) == ValidationMode.Beep
                    || (ctl.ControlValidationMode & ValidationMode.Flash) == ValidationMode.Flash)
                {
                    SageControlUserNotificationManager.Instance.Notify(this,
                        (ctl.ControlValidationMode & ValidationMode.Beep) == ValidationMode.Beep,
                        (ctl.ControlValidationMode & ValidationMode.Flash) == ValidationMode.Flash);
                }
            }

            // send our validation status to the control
            ctl.DoValidationRestoreExternal(e);
        }
        /// <summary>
        /// Respond to proxy's Pre-validation restore event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event info</param>
        protected void OnPreValidationRestore(object sender, CancelEventArgs e)
        {
            // Every pre-validation restore is cancelled, so the control never restores its value
            // before validation inside the grid.
            e.Cancel = true;
        }
        /// <inheritdoc />
        public override Object Clone()
        {
            return base.Clone() as ZenvatoComboBoxExGridCell;
        }
 		#endregion Overrides
        #endregion Public interface
        #region Private/Protected members
        #endregion Private/Protected members
    }
}
