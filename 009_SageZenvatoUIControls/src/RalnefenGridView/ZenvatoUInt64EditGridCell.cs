	using System;

	using System.ComponentModel;
	using System.Windows.Forms;

	using Sage.DALRONO.RALNONO.Framework.UI.Controls;

	namespace Sage.Zenvato.UI.Controls.RalnefenGridView
	{
		/// <summary>
		/// Cell that edits through ZenvatoUInt64Edit. It hooks that control's validation events so
		/// a failed value is reported by icon or message box rather than by the control restoring
		/// its old value.
		/// </summary>
		[ToolboxItem(true)]
		public class ZenvatoUInt64EditGridCell : SageUInt64EditGridCell, IZenvatoGridCellValidation
		{
			public override Type EditType
			{
				get
				{
					return typeof(ZenvatoUInt64Edit);
				}
			}

			/// <summary>
			/// Does nothing when the current editing control is not a ZenvatoUInt64Edit or its
			/// validation is turned off.
			/// </summary>
			public virtual void CellValidation(ref System.Windows.Forms.DataGridViewCellValidatingEventArgs e)
			{
				ZenvatoUInt64Edit ctl = (this.DataGridView.EditingControl as ZenvatoUInt64Edit);

				if (ctl != null && ctl.ValidationEnabled == true)
				{
					// Raise an ValidatingExternal event to perform the validation
					CancelEventArgs valArgs = new CancelEventArgs();
					ctl.OnValidatingExternal(valArgs);
				}
			}

			public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
			{
				base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
				// The handlers are attached each time editing starts and removed in
				// ctl_LastLossFocus. Without that removal, a reused editing control would gain
				// another copy of each handler per edit.
				ZenvatoUInt64Edit ctl = (this.DataGridView.EditingControl as ZenvatoUInt64Edit);

				if (ctl != null)
				{
					ctl.ValidationComplete += new System.ComponentModel.CancelEventHandler(this.OnValidationComplete);
					ctl.PreValidationRestore += new System.ComponentModel.CancelEventHandler(this.OnPreValidationRestore);
					ctl.LastLossFocus +=new EventHandler(ctl_LastLossFocus);
				}
			}			
					
			/// <summary>
			/// Removes all three handlers, including this one, so subscriptions end with the edit.
			/// They are taken off the sender, the control that raised the event.
			/// </summary>
			protected void ctl_LastLossFocus(object sender, EventArgs e)
			{
				ZenvatoUInt64Edit ctl = (sender as ZenvatoUInt64Edit);

				if (ctl != null)
				{
					ctl.ValidationComplete -= new System.ComponentModel.CancelEventHandler(this.OnValidationComplete);
					ctl.PreValidationRestore -= new System.ComponentModel.CancelEventHandler(this.OnPreValidationRestore);
					ctl.LastLossFocus -= new EventHandler(ctl_LastLossFocus);
				}
			}
			
			protected void OnValidationComplete(object sender, System.ComponentModel.CancelEventArgs e)
			{
				if (this.DataGridView == null)
				{
					return;
				}
				ZenvatoUInt64Edit ctl = (this.DataGridView.EditingControl as ZenvatoUInt64Edit);

				if (ctl != null)
				{
					// With neither DisplayIcon nor MessageBox in the mode, a failure raises no
					// notification here.
					if (e.Cancel == true)
					{
						// At least the icon must be displayed
						if ((ctl.ControlValidationMode & ValidationMode.Beep) == ValidationMode.Beep || (ctl.ControlValidationMode & ValidationMode.Flash) == ValidationMode.Flash)
						{
							SageControlUserNotificationManager.Instance.Notify(this, (ctl.ControlValidationMode & ValidationMode.Beep) == ValidationMode.Beep, (ctl.ControlValidationMode & ValidationMode.Flash) == ValidationMode.Flash);
						}
					}
					// Runs whether or not validation failed, and the same arguments are passed on.
					ctl.DoValidationRestoreExternal(e);
				}
			}

			protected void OnPreValidationRestore(object sender, System.ComponentModel.CancelEventArgs e)
			{
				// Since we do not want the control to actually be
				// restored we simply cancel the notification
				e.Cancel = true;
			}
		}
	}
