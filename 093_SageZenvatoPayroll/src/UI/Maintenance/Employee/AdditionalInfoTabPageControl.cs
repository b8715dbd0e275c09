/*
 * Employee maintenance tab page holding emergency-contact text boxes and a block of customizable
 * fields, all bound through an EmployeeMaintenanceController. At runtime the constructor builds no
 * child controls, so Initialize must be called first: it creates them, hides the contact group for
 * some product flavors, stores the controller and, if asked, binds. Custom-field labels and
 * enabled state are read one-way from PRDefaults, while each field's text is bound two-way with
 * trimming. The customize button opens employee defaults only for users with the needed rights.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;

namespace Sage.Zenvato.Payroll.UI.Maintenance.Employee
{
	public partial class AdditionalInfoTabPageControl : System.Windows.Forms.UserControl
	{
		#region Constructor/Initialization

		public AdditionalInfoTabPageControl()
		{
			if (BaseUserControl.IsDesignMode)
			{
				Initialize(null, false);
			}
		}

		public void Initialize(EmployeeMaintenanceController controller, bool bind)
		{
			// Child controls exist only after this call, so flavor hiding and binding must come
			// after it.
			InitializeComponent();

			if (!BaseUserControl.IsDesignMode)
			{
				HideControlsForFlavors();
				Controller = controller;

				if (bind)
				{
					BindControls();
				}
			}
		}

		protected void HideControlsForFlavors()
		{
			FlavorManager.WelvivioProductTypeCode code = FlavorManager.GetFlavorType();
			// For Business and Premium flavors the emergency contact group is hidden and the
			// custom fields move to the top-left corner.
			if (code == FlavorManager.WelvivioProductTypeCode.Business || code == FlavorManager.WelvivioProductTypeCode.Premium)
			{
				SuspendLayout();
				m_groupEmergencyContact.Visible = false;

				//  Move the Custom Fields around a little..
				m_customFieldsCtrl.Top = 8;
				m_customFieldsCtrl.Left = 8;

				ResumeLayout();
			}
		}

		public void BindControls()
		{
			// With no controller, nothing is mapped and the fields stay unbound.
			if (Controller == null)
			{
				return;
			}

			// Each of the first five slots gets three mappings, so LabelList and ControlList must
			// hold at least five entries.
			for (int i = 0; i < s_NumberCustomFields; i++)
			{
				Controller.AddOneWayControlMapping(m_customFieldsCtrl.LabelList[i], "Text", Sage.Zenvato.BusinessLogic.PRDefaults.Instance, "CustomFields[" + i.ToString() + "].Label");
				Controller.AddOneWayControlMapping(m_customFieldsCtrl.ControlList[i], "Enabled", Sage.Zenvato.BusinessLogic.PRDefaults.Instance, "CustomFields[" + i.ToString() + "].Enabled");
				Controller.AddControlMapping(m_customFieldsCtrl.ControlList[i], "Text", "CustomFields[" + i.ToString() + "]").ConvertForBoundObjectDelegate = new ConvertForBoundObjectHandler(ConvertForCustomFieldBoundObject);
			}

			Controller.AddControlMapping(m_textBoxEmergencyContactName, "Text", "EmergencyContactName");
			Controller.AddControlMapping(m_textBoxEmergencyContactRelationship, "Text", "EmergencyContactRelationship");
			Controller.AddControlMapping(m_textBoxEmergencyContactPhone1, "Text", "EmergencyContactPhone1");
			Controller.AddControlMapping(m_textBoxEmergencyContactPhone2, "Text", "EmergencyContactPhone2");
		}

		/// <summary>
		/// Trims text written back to the bound object, so " abc " is stored as "abc"; null passes
		/// through unchanged, and a non-string value would fail the cast.
		/// </summary>
		public object ConvertForCustomFieldBoundObject(object value, System.Type desiredType)
		{
			if (value != null)
			{
				return ((string)value).Trim();
			}
			return value;
		}
		#endregion

		/// <summary>
		/// Write-only; replaces the tooltip controller created in InitializeComponent.
		/// </summary>
		public ZenvatoToolTipController ToolTipController
		{
			set
			{
				m_sageToolTipController = value;
			}
		}

		/// <summary>
		/// Specifies the maximum number of custom fields that can be contained by this control.
		/// </summary>
		private static int s_NumberCustomFields = 5;

		protected EmployeeMaintenanceController Controller
		{
			get
			{
				return m_Controller;
			}
			set
			{
				m_Controller = value;
			}
		}

		EmployeeMaintenanceController m_Controller;

		#region Designer Event Handlers
		private void m_customFieldsCtrl_CustomizeClicked(object sender, System.EventArgs e)
		{
			// Users without full rights to default setup and company info get a warning box
			// instead of the defaults window.
			if (CompanyContext.Instance.CurrentUser.HasFullRights(Sage.Zenvato.DataTypes.PermissionType.DefaultSetupAndCompanyInfo))
			{
				LaunchUnmanagedWindow.LaunchEmployeeDefaults(new string[]{string.Empty}, Sage.Zenvato.InterOp.Managed.FocusId.stdFocusDefault);
			}
			else
			{
				ZenvatoMessageBox.Show(this, 17782L, System.Windows.Forms.MessageBoxIcon.Exclamation, MessageBoxExButtons.Ok);
			}
		}
		#endregion
	}
}
