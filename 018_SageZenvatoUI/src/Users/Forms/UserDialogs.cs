using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Users.Forms
{
    /// <summary>A small dialog of labelled rows with OK and Cancel, for the Users and Roles side windows.</summary>
    public class SimpleFormDialog : ZenvatoDialog
    {
        private int m_nextTop = 12;
        protected readonly Button m_btnOK = new Button { Text = "OK" };
        protected readonly Button m_btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        protected SimpleFormDialog(string title)
        {
            Text = title;
            ClientSize = new Size(380, 60);
            m_btnOK.Click += (s, e) => { if (Accept()) { DialogResult = DialogResult.OK; } };
            Controls.Add(m_btnOK);
            Controls.Add(m_btnCancel);
            AcceptButton = m_btnOK;
            CancelButton = m_btnCancel;
        }

        protected T AddRow<T>(string label, T control) where T : Control
        {
            Controls.Add(new Label { Text = label, Bounds = new Rectangle(12, m_nextTop + 3, 160, 20) });
            control.Bounds = new Rectangle(176, m_nextTop, 192, 22);
            Controls.Add(control);
            m_nextTop += 30;
            ClientSize = new Size(380, m_nextTop + 45);
            m_btnOK.Bounds = new Rectangle(212, m_nextTop + 10, 75, 25);
            m_btnCancel.Bounds = new Rectangle(293, m_nextTop + 10, 75, 25);
            return control;
        }

        /// <summary>Checks and keeps what was entered; false keeps the dialog open.</summary>
        protected virtual bool Accept() => true;
    }

    /// <summary>Gives a user a new password (an administrator resetting it).</summary>
    public partial class ChangePassword : SimpleFormDialog
    {
        private readonly string m_userID;
        private readonly TextBox m_password;
        private readonly TextBox m_confirm;

        public ChangePassword(string userID, bool readOnly, bool isReset)
            : base("Change Password: " + userID)
        {
            m_userID = userID;
            m_password = AddRow("New password:", new TextBox { UseSystemPasswordChar = true, Enabled = !readOnly });
            m_confirm = AddRow("Confirm password:", new TextBox { UseSystemPasswordChar = true, Enabled = !readOnly });
            m_btnOK.Enabled = !readOnly;
        }

        protected override bool Accept()
        {
            if (m_password.Text != m_confirm.Text)
            {
                MessageBox.Show(this, "The passwords do not match.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            User user = new User();
            if (!user.SafeLoadByUserID(m_userID)) return false;
            try
            {
                user.ValidatePassword(m_password.Text);
            }
            catch (UserPasswordValidationException ex)
            {
                UserRightsView.HandleUserPasswordValidationException(ex, m_password, this);
                return false;
            }
            user.BeginWriteOperation();
            user.SetHashAndSalt(m_password.Text);
            user.Save();
            user.EndWriteOperation();
            return true;
        }
    }

    /// <summary>Sets the password of the report writers' database login; the list applies it when it closes.</summary>
    public class ChangelExternalPassword : SimpleFormDialog
    {
        private readonly UserListView m_owner;
        private readonly TextBox m_password;
        private readonly TextBox m_confirm;

        public ChangelExternalPassword(UserListView owner)
            : base("Change Password")
        {
            m_owner = owner;
            m_password = AddRow("New password:", new TextBox { UseSystemPasswordChar = true });
            m_confirm = AddRow("Confirm password:", new TextBox { UseSystemPasswordChar = true });
        }

        protected override bool Accept()
        {
            if (m_password.Text.Length == 0 || m_password.Text != m_confirm.Text)
            {
                MessageBox.Show(this, "The passwords do not match.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            m_owner.SetCrystalExternalPassword(m_password.Text, true);
            return true;
        }
    }

    /// <summary>Makes a new user with the rights of another: the new user's name and password are asked for.</summary>
    public class CopyUserView : SimpleFormDialog
    {
        private readonly User m_from;
        private readonly User m_to;
        private readonly TextBox m_name;
        private readonly TextBox m_password;

        public CopyUserView(User from, User to)
            : base("Copy User: " + from.Name)
        {
            m_from = from;
            m_to = to;
            m_name = AddRow("New user name:", new TextBox());
            m_password = AddRow("Password:", new TextBox { UseSystemPasswordChar = true });
        }

        protected override bool Accept()
        {
            try
            {
                m_to.GenerateUniqueUserGuid();
                m_to.Name = m_name.Text;
                m_to.SetHashAndSalt(m_password.Text);
                m_to.IsAdmin = m_from.IsAdmin;
                m_to.IsActive = m_from.IsActive;
                m_to.SetFullAccess();
                m_to.Roles[0].CopyAccessLevelsFromRole(m_from.Roles[0]);
                m_to.ValidateUser();
                m_to.ValidatePassword(m_password.Text);
                return true;
            }
            catch (UserNameValidationException ex)
            {
                UserRightsView.HandleUserNameValidationException(ex, m_name, this);
            }
            catch (UserPasswordValidationException ex)
            {
                UserRightsView.HandleUserPasswordValidationException(ex, m_password, this);
            }
            catch (UserValidationException ex)
            {
                UserRightsView.HandleUserValidationException(ex, this);
            }
            return false;
        }
    }

    /// <summary>The company's password and sign-in lockout rules.</summary>
    public class PasswordOptionsView : SimpleFormDialog
    {
        private readonly NumericUpDown m_interval;
        private readonly ComboBox m_intervalType;
        private readonly CheckBox m_lockout;
        private readonly NumericUpDown m_attempts;
        private readonly NumericUpDown m_duration;
        private readonly CheckBox m_inHours;
        private readonly CheckBox m_adminUnlock;

        public PasswordOptionsView()
            : base("Password Options")
        {
            Company company = Company.Instance;
            m_interval = AddRow("Password expires after:", new NumericUpDown { Maximum = 999, Value = company.PasswordExpirationInterval });
            m_intervalType = AddRow("Unit:", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            m_intervalType.Items.AddRange(new object[] { "Days", "Weeks", "Months" });
            m_intervalType.SelectedIndex = (int)Math.Min(company.ExpirationIntervalType, 2u);
            m_lockout = AddRow("Lock out after failed sign-ins:", new CheckBox { Checked = company.LoginLockoutEnabled });
            m_attempts = AddRow("Failed sign-ins allowed:", new NumericUpDown { Minimum = 1, Maximum = 99, Value = Math.Max((ushort)1, company.LoginAttempts) });
            m_duration = AddRow("Lockout lasts:", new NumericUpDown { Maximum = 999, Value = company.LoginLockoutDuraton });
            m_inHours = AddRow("Lockout counted in hours:", new CheckBox { Checked = company.LoginIsLockoutInHours });
            m_adminUnlock = AddRow("Only an administrator unlocks:", new CheckBox { Checked = company.LoginAdminResetOnly });
        }

        public uint PasswordExpirationInterval => (uint)m_interval.Value;
        public uint PasswordExpirationType => (uint)Math.Max(0, m_intervalType.SelectedIndex);
        public bool LoginLockoutEnabled => m_lockout.Checked;
        public ushort LoginAttempts => (ushort)m_attempts.Value;
        public bool LockoutDurationInHours => m_inHours.Checked;
        public ushort LockoutDuration => (ushort)m_duration.Value;
        public bool AdminUnlock => m_adminUnlock.Checked;
    }

    /// <summary>Installs the report writers' database functions into the company folder.</summary>
    public static class CrystalReportsSupport
    {
        public static bool CheckU2LPeachDLL()
        {
            return CompanyContext.Instance.DoesDbUserExist(CompanyContext.DBUserID.External);
        }
    }
}
