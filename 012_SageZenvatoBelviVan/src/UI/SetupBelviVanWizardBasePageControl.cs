using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BelviVan.BusinessLogic;

namespace Sage.Zenvato.BelviVan.UI
{
	/// <summary>
	/// Base for the setup wizard pages, which share the Enter-key handling below.
	/// </summary>
	public class SetupBelviVanWizardBasePageControl : BasePageControl<SetupBelviVanController>
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Default constructor
		/// </summary>
		public SetupBelviVanWizardBasePageControl()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Overrides the default handling of keyboard input, ensuring we always invoke the default button when enter is hit
		/// even if the currently focused control is not the default button.  This should minimize user error while allowing
		/// us to maintain tab order.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if ((keyData & Keys.KeyCode) == Keys.Return)
			{
				// A focused button is clicked on Enter; with any other control focused, the hosting
				// form's default button is; without one, Enter falls through to the default handling.
				Button defButton = (ActiveControl as Button) ?? ((ParentForm != null) ? ParentForm.AcceptButton as Button : null);
				if (defButton != null)
				{
					defButton.PerformClick();
					return true;
				}
			}

			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose, not when
			// finalizing.
			if( disposing && (this.components != null) )
			{
				this.components.Dispose();
			}

			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}

		#endregion
	}
}
