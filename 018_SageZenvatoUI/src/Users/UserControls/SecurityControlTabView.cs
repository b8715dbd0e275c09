using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.UI.Users.Forms.Helpers;
using Sage.Zenvato.UI.Users.UserControls;

namespace Sage.Zenvato.UI.Users.Forms
{
    /// <summary>
    /// The access rights of a role (a user's own role, or a named role) by area: the areas down
    /// the side, each showing its rights in the SecurityControl. The settings change the role as
    /// they are picked; OK keeps them (the caller cancels by dropping its copy of the role).
    /// </summary>
    public class SecurityControlTabView : ZenvatoDialog
    {
        public enum ViewType { UserView, RoleView }

        private readonly SecurityControl m_securityControl = new SecurityControl();
        private readonly Controls.MenuNavControl.MenuNavControl m_nav = new Controls.MenuNavControl.MenuNavControl();

        public SecurityControlTabView(Role role, bool readOnly, ViewType viewType)
        {
            Text = (viewType == ViewType.RoleView ? "Role Access: " : "Access: ") + role.RoleID;
            ClientSize = new System.Drawing.Size(760, 480);

            var content = new Panel { Dock = DockStyle.Fill };
            m_nav.Dock = DockStyle.Left;
            m_nav.Width = 200;
            m_nav.Content = content;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Name = "m_btnCancel", Text = readOnly ? "Close" : "Cancel", DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(cancel);
            CancelButton = cancel;
            if (!readOnly)
            {
                var ok = new Button { Name = "m_btnOK", Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.Add(ok);
                AcceptButton = ok;
            }
            Controls.Add(content);
            Controls.Add(m_nav);
            Controls.Add(buttons);

            m_securityControl.SecurityRole = role;
            m_securityControl.ReadOnly = readOnly;
            m_securityControl.tabNavControl = m_nav;
            m_nav.AddItem((int)SecuritySettingBuilder.BuilderType.Customers, "Customers & Sales", m_securityControl);
            m_nav.AddItem((int)SecuritySettingBuilder.BuilderType.Vendors, "Vendors & Purchases", m_securityControl);
            m_nav.AddItem((int)SecuritySettingBuilder.BuilderType.GL, "Banking & General Ledger", m_securityControl);
            m_nav.AddItem((int)SecuritySettingBuilder.BuilderType.Employees, "Employees & Payroll", m_securityControl);
            m_nav.AddItem((int)SecuritySettingBuilder.BuilderType.Inventory, "Inventory & Services", m_securityControl);
            m_nav.AddItem((int)SecuritySettingBuilder.BuilderType.Company, "Company", m_securityControl);
            m_nav.AddItem((int)SecuritySettingBuilder.BuilderType.DashBoard, "Business Status", m_securityControl);
            m_nav.AddItem((int)SecuritySettingBuilder.BuilderType.MyDashboard, "My Dashboard", m_securityControl);
        }

        public SecurityControl SecurityControl => m_securityControl;

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            m_nav.SelectItem((int)SecuritySettingBuilder.BuilderType.Customers);
        }
    }
}
