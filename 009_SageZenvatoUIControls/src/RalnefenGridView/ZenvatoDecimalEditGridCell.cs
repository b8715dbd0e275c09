using System;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    /// <summary>
    /// A cell to house a dynamic ZenvatoDecimalEdit. This class knows how to create an editing
    /// control for itself.
    /// </summary>
    public class ZenvatoDecimalEditGridCell : SageDecimalEditGridCell, IZenvatoGridCellValidation
    {
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ZenvatoDecimalEditGridCell()
            : base()
        {
        }
        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Which control type should be hosted in the cell
        /// </summary>
        public override Type EditType
        {
            // The grid builds this control type for editing. The style and validation wiring below
            // assume that type.
            get { return typeof(ZenvatoDecimalEdit); }
        }

        /// <summary>
        /// Gets or sets Zenvato numeric field type
        /// </summary>
        [Category("Zenvato")]
        [Description("Gets or sets Zenvato numeric field type")]
        [DefaultValue(ZenvatoNumericFieldType.Standard)]
        public ZenvatoNumericFieldType ZenvatoNumericFieldType
        {
            get
            {
                // The property reads the cell's internal style, which may be shared and not the
                // one set as the custom style.
                return this.InternalZenvatoDecimalStyle.ZenvatoNumericFieldType;
            }
            set 
            {
                // A private style is created before writing, so the change does not spill into a
                // shared style.
                this.VerifyCustomStyle();

                this.InternalZenvatoDecimalStyle.ZenvatoNumericFieldType = value;

                // The event is raised on every assignment, even when the value is unchanged.
                this.OnZenvatoNumericFieldTypeChanged(new EventArgs());
            }
        }
        /// <summary>
        /// Gets or sets the extended Zenvato decimal style.
        /// </summary>
        /// <value>The extended Zenvato decimal style.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ZenvatoDecimalEditStyle ExtendedZenvatoDecimalStyle
        {
            get
            {
                return this.ExtendedStyle as ZenvatoDecimalEditStyle;
            }
            set
            {
                this.ExtendedStyle = value;
            }
        }
        /// <summary>
        /// This returns the internal ZenvatoDecimalEditStyle.
        /// </summary>
        [Browsable(false)]
        internal ZenvatoDecimalEditStyle InternalZenvatoDecimalStyle
        {
            get
            {
                // This is null if the internal style is not a ZenvatoDecimalEditStyle, and the
                // numeric field type accessors would then throw.
                return this.GetInternalStyle() as ZenvatoDecimalEditStyle;
            }
        }
        #region Overrides
        /// <inheritdoc />
        public override SageTextBoxStyle CreateExtendedStyle()
        {
            // The extended style must be a ZenvatoDecimalEditStyle so that
            // ExtendedZenvatoDecimalStyle and the internal style cast work.
            return new ZenvatoDecimalEditStyle();
        }
        #endregion Overrides
        /// <summary>
        /// Called to raise the event for ZenvatoNumericFieldTypeChanged.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnZenvatoNumericFieldTypeChanged(EventArgs e)
        {
            // The delegate is copied to a local first, so a handler removed during the call cannot
            // leave it null between the check and the invoke.
            SafeDelegate handler = this.m_zenvatoNumericFieldTypeChanged;
            if (handler != null)
            {
                handler.Invoke(new object[] { this, e });
            }
        }

        private SafeDelegate m_zenvatoNumericFieldTypeChanged;
        /// <summary>
        /// Event raised when ZenvatoNumericFieldType value changes
        /// </summary>
        [Category("Property Changed")]
        [Description("Event raised when ZenvatoNumericFieldType value changes")]
        public event EventHandler ZenvatoNumericFieldTypeChanged
        {
            add 
            {
                // CombineUnique suggests that adding the same handler twice leaves only one
                // subscription.
                this.m_zenvatoNumericFieldTypeChanged = SafeDelegate.CombineUnique(this.m_zenvatoNumericFieldTypeChanged, value);
            }
            remove 
            {
                this.m_zenvatoNumericFieldTypeChanged = SafeDelegate.Remove(this.m_zenvatoNumericFieldTypeChanged, value);
            }
        }

 		#endregion Public Properties

		#region methods
        /// <summary>
        /// Initiate the validation event on the editing control, if applicable.
        /// </summary>
        /// <param name="e">CellValidating arguments</param>
        public virtual void CellValidation(ref DataGridViewCellValidatingEventArgs e)
        {
            // This is null when nothing is being edited or the editor is not a decimal edit, and
            // then validation is skipped.
            ZenvatoDecimalEdit ctl = this.DataGridView.EditingControl as ZenvatoDecimalEdit;
            if ((ctl != null) && (ctl.ValidationEnabled == true))
            {
                // A new args object is used, so the outcome does not cancel the grid's
                // CellValidating through e.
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
            ZenvatoDecimalEdit ctl = this.DataGridView.EditingControl as ZenvatoDecimalEdit;
			if (ctl != null)
			{
                // Every handler added here must be removed in ctl_LastLossFocus, or the reused
                // editing control will call back into earlier cells.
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
            ZenvatoDecimalEdit ctl = sender as ZenvatoDecimalEdit;
            if (ctl != null)
            {
                // A new delegate with the same target and method removes the one added earlier.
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
            // The event can arrive after the cell has been removed from its grid.
            if (base.DataGridView == null)
            {
                return;
            }

            ZenvatoDecimalEdit ctl = this.DataGridView.EditingControl as ZenvatoDecimalEdit;
            if (ctl != null)
            {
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
        }
        /// <summary>
        /// Respond to proxy's Pre-validation restore event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event info</param>
        protected void OnPreValidationRestore(object sender, CancelEventArgs e)
        {
            // Restoring before validation is always vetoed while the control is hosted in a cell.
            e.Cancel = true;
        }
 		#endregion methods

        /// <inheritdoc />
        [RefreshProperties(RefreshProperties.Repaint)]
        public override uint AutoDecimalPosition
        {
            get
            {
                return base.AutoDecimalPosition;
            }
            set
            {
                // Assignments are dropped silently unless the field type is SystemDefault. The
                // other field types fix their own decimal position.
                if (this.ZenvatoNumericFieldType == ZenvatoNumericFieldType.SystemDefault)
                {
                    base.AutoDecimalPosition = value;
                }
            }
        }

        /// <inheritdoc />
        protected virtual bool ShouldSerializeAutoDecimalPosition()
        {
            // The value is written to designer code only when it can be set. Otherwise a saved
            // value would be thrown away on load.
            return (this.ZenvatoNumericFieldType == ZenvatoNumericFieldType.SystemDefault);
        }
    }
    /// <summary>
    /// Cell for showing a ZenvatoInt16Edit in a DataGridView
    /// </summary>
    [ToolboxItem(true)]
    public class ZenvatoInt16EditGridCell : SageInt16EditGridCell, IZenvatoGridCellValidation
    {
        #region Constructors/Dispose
        /// <summary>
        /// Base Constructor for the cell class
        /// </summary>
        public ZenvatoInt16EditGridCell()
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
			// The grid builds this editor when editing starts. The validation wiring below depends
			// on this type.
			get {return typeof(ZenvatoInt16Edit);}
        }
        #endregion Properties
        #region methods
        /// <summary>
        /// Initiate the validation event on the editing control, if applicable.
        /// </summary>
        /// <param name="e">CellValidating arguments</param>
        public virtual void CellValidation(ref DataGridViewCellValidatingEventArgs e)
        {
            // Validation is skipped when no Int16 editor is active or its validation is turned
            // off.
            ZenvatoInt16Edit ctl = this.DataGridView.EditingControl as ZenvatoInt16Edit;
            if ((ctl != null) && (ctl.ValidationEnabled == true))
            {
                // A separate args object is used, so the grid's e is never cancelled here.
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
            ZenvatoInt16Edit ctl = this.DataGridView.EditingControl as ZenvatoInt16Edit;
			if (ctl != null)
			{
                // These handlers stay attached only until the control's LastLossFocus event, where
                // they are removed.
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
            ZenvatoInt16Edit ctl = sender as ZenvatoInt16Edit;
            if (ctl != null)
            {
                // Removal matches on target and method, so the new delegates remove the ones added
                // earlier.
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
            // The event can fire after the cell has been removed from its grid.
            if (base.DataGridView == null)
            {
                return;
            }

            ZenvatoInt16Edit ctl = this.DataGridView.EditingControl as ZenvatoInt16Edit;
            if (ctl != null)
            {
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
        }
        /// <summary>
        /// Respond to proxy's Pre-validation restore event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event info</param>
        protected void OnPreValidationRestore(object sender, CancelEventArgs e)
        {
            // Restoring before validation is always vetoed for this cell.
            e.Cancel = true;
        }
 		#endregion overrides
        #endregion Public interface
        #region Private/Protected members
        #endregion Private/Protected members
    }
    /// <summary>
    /// Cell for showing a ZenvatoInt32Edit in a DataGridView
    /// </summary>
    [ToolboxItem(true)]
    public class ZenvatoInt32EditGridCell : SageInt32EditGridCell, IZenvatoGridCellValidation
    {
        #region Constructors/Dispose
        /// <summary>
        /// Base Constructor for the cell class
        /// </summary>
        public ZenvatoInt32EditGridCell()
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
			// The grid creates this editor type when editing starts.
			get {return typeof(ZenvatoInt32Edit);}
        }
        #endregion Properties
        #region methods
        /// <summary>
        /// Initiate the validation event on the editing control, if applicable.
        /// </summary>
        /// <param name="e">CellValidating arguments</param>
        public virtual void CellValidation(ref DataGridViewCellValidatingEventArgs e)
        {
            // Validation is skipped when no Int32 editor is active or its validation is turned
            // off.
            ZenvatoInt32Edit ctl = this.DataGridView.EditingControl as ZenvatoInt32Edit;
            if ((ctl != null) && (ctl.ValidationEnabled == true))
            {
                // The outcome is held in a separate args object and is not copied to e.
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
            ZenvatoInt32Edit ctl = this.DataGridView.EditingControl as ZenvatoInt32Edit;
			if (ctl != null)
			{
                // These are removed in ctl_LastLossFocus so that the reused editor does not keep
                // references to this cell.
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
            ZenvatoInt32Edit ctl = sender as ZenvatoInt32Edit;
            if (ctl != null)
            {
                // Removal matches on target and method, not on the delegate instance.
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
            // The event can fire after the cell has left the grid.
            if (base.DataGridView == null)
            {
                return;
            }

            ZenvatoInt32Edit ctl = this.DataGridView.EditingControl as ZenvatoInt32Edit;
            if (ctl != null)
            {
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
        }
        /// <summary>
        /// Respond to proxy's Pre-validation restore event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event info</param>
        protected void OnPreValidationRestore(object sender, CancelEventArgs e)
        {
            // Restoring before validation is always vetoed for this cell.
            e.Cancel = true;
        }
 		#endregion methods
        #endregion Public interface
        #region Private/Protected members
        #endregion Private/Protected members
    }
    /// <summary>
    /// Cell for showing a ZenvatoInt64Edit in a DataGridView
    /// </summary>
    [ToolboxItem(true)]
    public class ZenvatoInt64EditGridCell : SageInt64EditGridCell, IZenvatoGridCellValidation
    {
        #region Constructors/Dispose
        /// <summary>
        /// Base Constructor for the cell class
        /// </summary>
        public ZenvatoInt64EditGridCell()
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
			// The grid creates this editor type when editing starts.
			get {return typeof(ZenvatoInt64Edit);}
        }
        #endregion Properties
        #region methods
        /// <summary>
        /// Initiate the validation event on the editing control, if applicable.
        /// </summary>
        /// <param name="e">CellValidating arguments</param>
        public virtual void CellValidation(ref DataGridViewCellValidatingEventArgs e)
        {
            // Validation is skipped when no Int64 editor is active or its validation is turned
            // off.
            ZenvatoInt64Edit ctl = this.DataGridView.EditingControl as ZenvatoInt64Edit;
            if ((ctl != null) && (ctl.ValidationEnabled == true))
            {
                // The outcome stays in this args object, and e is not changed.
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
            ZenvatoInt64Edit ctl = this.DataGridView.EditingControl as ZenvatoInt64Edit;
			if (ctl != null)
			{
                // These are removed in ctl_LastLossFocus so that the reused editor does not keep
                // references to this cell.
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
            ZenvatoInt64Edit ctl = sender as ZenvatoInt64Edit;
            if (ctl != null)
            {
                // Removal matches on target and method, not on the delegate instance.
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
            // The event can fire after the cell has left the grid.
            if (base.DataGridView == null)
            {
                return;
            }

            ZenvatoInt64Edit ctl = this.DataGridView.EditingControl as ZenvatoInt64Edit;
            if (ctl != null)
            {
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
        }
        /// <summary>
        /// Respond to proxy's Pre-validation restore event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event info</param>
        protected void OnPreValidationRestore(object sender, CancelEventArgs e)
        {
            // Restoring before validation is always vetoed for this cell.
            e.Cancel = true;
        }
 		#endregion methods
        #endregion Public interface
        #region Private/Protected members
        #endregion Private/Protected members
    }
}
