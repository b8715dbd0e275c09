using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Represents a drop down container for hosting custom reader control.
	/// </summary> 
	[DesignTimeVisible(true)]
	public class DropDownHostingControl : ToolStripDropDown
	{
		bool m_hasBorder = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="DropDownHostingControl"/> class.
		/// </summary>
		public DropDownHostingControl()
		{
			// zero out default padding.
			this.DropShadowEnabled = true;
			// Margin and padding are zeroed so the hosted control fills the drop-down exactly and
			// AdjustSize alone decides any border.
			this.Margin = Padding.Empty;
			this.Padding = Padding.Empty;
			// With AutoSize off the size comes only from AdjustSize or explicit settings.
			this.AutoSize = false;
			this.HScroll = false;
			this.VScroll = false;
			this.RenderMode = ToolStripRenderMode.Professional;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance has border.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance has border; otherwise, <c>false</c>.
		/// </value>
		public bool HasBorder
		{
			get
			{
				return m_hasBorder;
			}
			set
			{
				m_hasBorder = value;
			}
		}

		/// <summary>
		/// Gets or sets the dropdown control.
		/// </summary>
		/// <value>The dropdown control.</value>
		public Control DropdownControl
		{
			get
			{
				// An empty drop-down returns null, so no cast is attempted on a missing item.
				if (this.Items.Count == 0)
					return null;

				// The hosted control is always the first item, because the setter clears the items
				// before adding a single host.
				return ((ToolStripControlHost)Items[0]).Control;
			}
			set
			{
				// Layout is suspended so the clear and the add cause a single layout pass.
				SuspendLayout();
				Items.Clear();
				if (value != null)
				{
					value.Margin = Padding.Empty;
					ToolStripControlHost host = new ToolStripControlHost(value);
					host.Margin = Padding.Empty;
					host.Padding = Padding.Empty;
					Items.Add(host);
				}
				ResumeLayout();
			}
		}

		/// <summary>
		/// Adjusts the size on contained Dropdown control.
		/// </summary>
		public void AdjustSize()
		{
			// Items[0] is read without a check, so this throws when no DropdownControl has been
			// set.
			ToolStripControlHost host = Items[0] as ToolStripControlHost;
			if (this.HasBorder)
			{
				// A one-pixel margin on each side leaves room for a border: a 100x20 control gives
				// a 102x22 client size.
				host.Margin = new Padding(1);
			}
			else
			{
				host.Margin = Padding.Empty;
			}

			Control ctrl = host.Control;
			Size dropDownSize = new Size(ctrl.Size.Width + host.Margin.Left + host.Margin.Right,
											ctrl.Size.Height + host.Margin.Top + host.Margin.Bottom);
			ClientSize = dropDownSize;
		}

        /// <summary>
        /// Handle closing the dropdwn when Tab or Esc pressed.
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			bool result = false;


			// Masking off the modifiers lets Shift+Tab close the drop-down just like Tab.
			Keys key = keyData & Keys.KeyCode;
			if (key == Keys.Tab || key == Keys.Escape)
			{
				this.Close();
				result = true;
			}
			else if (key == Keys.Return)
			{
				// Enter closes with ItemClicked as the reason, so handlers can tell a commit apart
				// from a dismissal.
				this.Close(ToolStripDropDownCloseReason.ItemClicked);
				result = true;
			}
			else if (key == Keys.F4)
			{
				this.Close(ToolStripDropDownCloseReason.Keyboard);
				result = true;
			}
			// Runs for every key after any close, so Tab and Enter are resent to the window that
			// now has focus.
			HandleEnterTabKey(keyData);

			// fall through if we didn't handle it.
			if (!result)
				result = base.ProcessDialogKey(keyData);

			return result;

		}

		/// <summary>
		/// Puts tab and/or enter key into the textbox after the close event has be processed.
		/// This is a hack because hosting the control or creating the control does not 
		/// allow us to override PreProcessKeyMessage is it is protected.
		/// </summary>
		private void HandleEnterTabKey(Keys keyData)
		{
			// In SendKeys syntax "+" means Shift, so Shift+Tab is sent on as a backward tab.
			string modifier = ((keyData & Keys.Shift) == Keys.Shift) ? "+" : "";

			Keys key = keyData & Keys.KeyCode;
			if (key == Keys.Tab)
			{
				modifier += "{TAB}";
				// SendWait blocks until the keys have been processed, so they land before this
				// method returns.
				SendKeys.SendWait(modifier);
			}
			else if (key == Keys.Return)
			{
				modifier += "{ENTER}";
				SendKeys.SendWait(modifier);
			}
		}

	}
}
