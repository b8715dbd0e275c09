/*
 * Shows a modal dialog that edits one User in place: its name, password and email, and one of four
 * access levels chosen by radio buttons. The constructor picks the starting radio button from the
 * user's state and then locks controls for read-only, existing-user, only-admin or email-only
 * cases. On Save, the click handler trims the inputs and passes the user to one of four
 * Set*AccessUser methods, which assign the fields and then validate them. It then sends the email
 * change to CloudConnect and sets DialogResult to OK only once every step has passed. Validation
 * exceptions go to public static handlers that any caller can use; they show a warning and focus
 * the box at fault.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.CloudOnboarding;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Users.Forms
{
	/// <summary>
	/// Displays a dialog to set a ManagedUser's username, password and permissions
    /// </summary>
    public class UserRightsView : ZenvatoDialog
	{
		private System.Windows.Forms.TextBox m_txtPassword;
		private System.Windows.Forms.TextBox m_txtUserName;
		private System.Windows.Forms.Label m_labelPassword;
		private System.Windows.Forms.Label m_labelUserName;
		private System.Windows.Forms.Button m_btnCancel;
		private System.Windows.Forms.Button m_btnOK;
		private System.Windows.Forms.Label m_labelAccess;
		private System.Windows.Forms.RadioButton m_btnAdminAccess;
		private System.Windows.Forms.RadioButton m_btnFullAccess;
        private System.Windows.Forms.RadioButton m_btnSelectedAccess;
        private System.Windows.Forms.RadioButton m_btnNoAccess;
        /// <summary>
        /// The entity being edited; every save path writes directly into this object rather than a
        /// copy, and only the email is rolled back when the cloud update fails or the permissions
        /// dialog is cancelled.
        /// </summary>
        private User m_user = null;
        /// <summary>
        /// Backing field for ReadOnly; it starts false, so because the setter checks for a change,
        /// assigning false in the constructor touches no control.
        /// </summary>
        private bool m_readOnly = false;
        /// <summary>
        /// When true, the dialog only lets the email change and Save takes a short path that skips
        /// the access-level methods and the cloud update.
        /// </summary>
        private bool m_emailAddOnlyEdit;

        private TextBox m_txtEmail;
        private LinkLabel m_labelEmail;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// isNewUser decides the masked password placeholder and whether the password box is
        /// enabled; isCloudOnboarding makes the email box read-only; emailAddOnlyEdit locks every
        /// input except the email.
        /// </summary>
        public UserRightsView(User user, bool readOnly, bool isNewUser, bool isCloudOnboarding = false, bool emailAddOnlyEdit = false)
			: base(0u, 0, 17530)
		{
			InitializeComponent();
            
            // TextBox.ReadOnly is separate from Enabled, so the later Enabled changes, email-only
            // mode included, still leave the box read-only during cloud onboarding.
            m_txtEmail.ReadOnly = isCloudOnboarding;

          m_emailAddOnlyEdit = emailAddOnlyEdit;
          m_user = user;
      // The designer title ends in "User rights - ", so this appends the company name to it.
      this.Text = this.Text + Company.Instance.CompanyName;

			// Applied before the per-case enabling below, so the later lines override it for each
			// control they touch.
			ReadOnly = readOnly;

            bool isFauxAdmin = m_user.IsFullAccess;

            // Checked in order: a newly added entity defaults to Full access, an active admin gets
            // Administrator, any inactive user gets None, an active non-admin with full access
            // gets Full access, and anyone else gets Selected access. For example, an inactive
            // admin lands on None because the admin branch requires IsActive.
            if (m_user.IsAdded)
            {
                 // Default the new user to be a Full Access user
                 m_btnFullAccess.Checked = true;
            }
            else if (m_user.IsAdmin && m_user.IsActive)
            {
                m_btnAdminAccess.Checked = true;
                // If user is onlyAdmin then they can not modify any other rights so just disable it all.
                if (m_user.IsOnlyActiveAdmin)
                {
                    // The last active admin must stay an admin, so all four choices are locked
                    // with Administrator selected.
                    m_btnAdminAccess.Enabled = false;
                    m_btnFullAccess.Enabled = false;
                    m_btnNoAccess.Enabled = false;
                    m_btnSelectedAccess.Enabled = false;
                }
            }
            else if (!m_user.IsActive)
            {
                m_btnNoAccess.Checked = true;
            }
            else if (isFauxAdmin)
            {
                m_btnFullAccess.Checked = true;
            }
            else
            {
                m_btnSelectedAccess.Checked = true;
            }

			m_txtUserName.Text = m_user.Name;
            if (!isNewUser)
            {
                // An existing user's password can't be shown, so a fixed mask fills the box;
                // AssignUserInfo hashes the box text only for an added entity or when the box
                // reports Modified.
                m_txtPassword.Text = "********";
            }

            // An empty string is treated as a new user by default.
            // If this field is not blank, then we tried to select an employee that is already a
            // user on the list, which cannot be permitted.
            if (m_txtUserName.Text != "")
            {
                m_txtUserName.Enabled = false;
            }

			// Disable the password if we don't have a new user
            m_txtPassword.Enabled = isNewUser;

            m_txtEmail.Text = m_user.Email;
            // Runs last so it overrides the ReadOnly setter and the branches above: every other
            // input and the access label are disabled, the email box is re-enabled, and the button
            // reads Save.
            if (m_emailAddOnlyEdit)
            {
                m_txtUserName.Enabled = false;
                m_txtPassword.Enabled = false;
                m_btnAdminAccess.Enabled = false;
                m_btnFullAccess.Enabled = false;
                m_btnNoAccess.Enabled = false;
                m_btnSelectedAccess.Enabled = false;
                m_labelAccess.Enabled = false;
                m_txtEmail.Enabled = true;
                m_btnOK.Text = "&Save";
            }

        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_txtPassword = new System.Windows.Forms.TextBox();
            this.m_txtUserName = new System.Windows.Forms.TextBox();
            this.m_labelPassword = new System.Windows.Forms.Label();
            this.m_labelUserName = new System.Windows.Forms.Label();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_labelAccess = new System.Windows.Forms.Label();
            this.m_btnAdminAccess = new System.Windows.Forms.RadioButton();
            this.m_btnFullAccess = new System.Windows.Forms.RadioButton();
            this.m_btnSelectedAccess = new System.Windows.Forms.RadioButton();
            this.m_btnNoAccess = new System.Windows.Forms.RadioButton();
            this.m_txtEmail = new System.Windows.Forms.TextBox();
            this.m_labelEmail = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // m_advisorNotificationIcon
            // 
            this.m_advisorNotificationIcon.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_advisorNotificationIcon.Location = new System.Drawing.Point(148, 31);
            // 
            // m_txtPassword
            // 
            this.m_txtPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtPassword.Location = new System.Drawing.Point(90, 51);
            this.m_txtPassword.MaxLength = 16;
            this.m_txtPassword.Name = "m_txtPassword";
            this.m_txtPassword.PasswordChar = '*';
            this.m_txtPassword.Size = new System.Drawing.Size(174, 21);
            this.m_txtPassword.TabIndex = 4;
            // 
            // m_txtUserName
            // 
            this.m_txtUserName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtUserName.Location = new System.Drawing.Point(90, 24);
            this.m_txtUserName.MaxLength = 16;
            this.m_txtUserName.Name = "m_txtUserName";
            this.m_txtUserName.Size = new System.Drawing.Size(174, 21);
            this.m_txtUserName.TabIndex = 2;
            // 
            // m_labelPassword
            // 
            this.m_labelPassword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelPassword.Location = new System.Drawing.Point(24, 56);
            this.m_labelPassword.Name = "m_labelPassword";
            this.m_labelPassword.Size = new System.Drawing.Size(64, 16);
            this.m_labelPassword.TabIndex = 3;
            this.m_labelPassword.Text = "&Password:";
            this.m_labelPassword.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_labelUserName
            // 
            this.m_labelUserName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelUserName.Location = new System.Drawing.Point(24, 29);
            this.m_labelUserName.Name = "m_labelUserName";
            this.m_labelUserName.Size = new System.Drawing.Size(64, 16);
            this.m_labelUserName.TabIndex = 1;
            this.m_labelUserName.Text = "&User name:";
            this.m_labelUserName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnCancel.Location = new System.Drawing.Point(178, 243);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 11;
            this.m_btnCancel.Text = "&Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = false;
            // 
            // m_btnOK
            // 
            this.m_btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.m_btnOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnOK.Location = new System.Drawing.Point(98, 243);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 10;
            this.m_btnOK.Text = "&Save";
            this.m_btnOK.UseVisualStyleBackColor = false;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_labelAccess
            // 
            this.m_labelAccess.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelAccess.Location = new System.Drawing.Point(24, 115);
            this.m_labelAccess.Name = "m_labelAccess";
            this.m_labelAccess.Size = new System.Drawing.Size(256, 16);
            this.m_labelAccess.TabIndex = 5;
            this.m_labelAccess.Text = "What type of access does this user need?";
            // 
            // m_btnAdminAccess
            // 
            this.m_btnAdminAccess.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnAdminAccess.Location = new System.Drawing.Point(26, 139);
            this.m_btnAdminAccess.Name = "m_btnAdminAccess";
            this.m_btnAdminAccess.Size = new System.Drawing.Size(312, 16);
            this.m_btnAdminAccess.TabIndex = 6;
            this.m_btnAdminAccess.Text = "&Administrator (Full access plus the ability to create users)";
            // 
            // m_btnFullAccess
            // 
            this.m_btnFullAccess.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnFullAccess.Location = new System.Drawing.Point(26, 161);
            this.m_btnFullAccess.Name = "m_btnFullAccess";
            this.m_btnFullAccess.Size = new System.Drawing.Size(312, 16);
            this.m_btnFullAccess.TabIndex = 7;
            this.m_btnFullAccess.TabStop = true;
            this.m_btnFullAccess.Text = "&Full access";
            // 
            // m_btnSelectedAccess
            // 
            this.m_btnSelectedAccess.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnSelectedAccess.Location = new System.Drawing.Point(26, 183);
            this.m_btnSelectedAccess.Name = "m_btnSelectedAccess";
            this.m_btnSelectedAccess.Size = new System.Drawing.Size(312, 16);
            this.m_btnSelectedAccess.TabIndex = 8;
            this.m_btnSelectedAccess.Text = "S&elected access";
            this.m_btnSelectedAccess.CheckedChanged += new System.EventHandler(this.m_btnSelectedAccess_CheckedChanged);
            // 
            // m_btnNoAccess
            // 
            this.m_btnNoAccess.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnNoAccess.Location = new System.Drawing.Point(26, 205);
            this.m_btnNoAccess.Name = "m_btnNoAccess";
            this.m_btnNoAccess.Size = new System.Drawing.Size(312, 16);
            this.m_btnNoAccess.TabIndex = 9;
            this.m_btnNoAccess.Text = "N&one";
            // 
            // m_txtEmail
            // 
            this.m_txtEmail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtEmail.Location = new System.Drawing.Point(90, 78);
            this.m_txtEmail.MaxLength = 64;
            this.m_txtEmail.Name = "m_txtEmail";
            this.m_txtEmail.Size = new System.Drawing.Size(174, 21);
            this.m_txtEmail.TabIndex = 5;
            // 
            // m_labelEmail
            // 
            this.m_labelEmail.AutoSize = true;
            this.m_labelEmail.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(95)))), ((int)(((byte)(160)))));
            this.m_labelEmail.Location = new System.Drawing.Point(54, 81);
            this.m_labelEmail.Name = "m_labelEmail";
            this.m_labelEmail.Size = new System.Drawing.Size(57, 21);
            this.m_labelEmail.TabIndex = 13;
            this.m_labelEmail.TabStop = true;
            this.m_labelEmail.Text = "&Email:";
            this.m_labelEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_labelEmail_LinkClicked);
            // 
            // UserRightsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(372, 272);
            this.Controls.Add(this.m_labelEmail);
            this.Controls.Add(this.m_txtEmail);
            this.Controls.Add(this.m_btnNoAccess);
            this.Controls.Add(this.m_btnSelectedAccess);
            this.Controls.Add(this.m_btnFullAccess);
            this.Controls.Add(this.m_txtPassword);
            this.Controls.Add(this.m_txtUserName);
            this.Controls.Add(this.m_btnAdminAccess);
            this.Controls.Add(this.m_labelAccess);
            this.Controls.Add(this.m_labelPassword);
            this.Controls.Add(this.m_labelUserName);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "UserRightsView";
            this.Text = "User rights - ";
            this.Controls.SetChildIndex(this.m_btnOK, 0);
            this.Controls.SetChildIndex(this.m_btnCancel, 0);
            this.Controls.SetChildIndex(this.m_labelUserName, 0);
            this.Controls.SetChildIndex(this.m_labelPassword, 0);
            this.Controls.SetChildIndex(this.m_labelAccess, 0);
            this.Controls.SetChildIndex(this.m_btnAdminAccess, 0);
            this.Controls.SetChildIndex(this.m_txtUserName, 0);
            this.Controls.SetChildIndex(this.m_txtPassword, 0);
            this.Controls.SetChildIndex(this.m_btnFullAccess, 0);
            this.Controls.SetChildIndex(this.m_btnSelectedAccess, 0);
            this.Controls.SetChildIndex(this.m_btnNoAccess, 0);
            this.Controls.SetChildIndex(this.m_txtEmail, 0);
            this.Controls.SetChildIndex(this.m_advisorNotificationIcon, 0);
            this.Controls.SetChildIndex(this.m_labelEmail, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion


        #region properties

        /// <summary>The password as typed (FirstUserRightsView keeps it for the sign-in).</summary>
        protected string PasswordText => m_txtPassword.Text;

        /// <summary>The first user of a company can only be its administrator.</summary>
        protected void SetFirstAdministrator()
        {
            // Administrator stays enabled and checked, so it is the only choice left selectable.
            m_btnAdminAccess.Checked = true;
            m_btnFullAccess.Enabled = false;
            m_btnSelectedAccess.Enabled = false;
            m_btnNoAccess.Enabled = false;
        }

        /// <summary>
        /// Indicates whether the selected permissions can be edited
        /// </summary>
        protected bool ReadOnly
        {
            get { return m_readOnly; }
            set
            {
                // Acts only on a real change. Setting true disables all seven inputs, and setting
                // false re-enables all of them, including any that the constructor locked.
                if (m_readOnly != value)
                {
                    m_readOnly = value;
                    m_txtUserName.Enabled = !m_readOnly;
                    m_txtPassword.Enabled = !m_readOnly;
                    m_txtEmail.Enabled = !m_readOnly;
                    m_btnAdminAccess.Enabled = !m_readOnly;
                    m_btnFullAccess.Enabled = !m_readOnly;
                    m_btnNoAccess.Enabled = !m_readOnly;
                    m_btnSelectedAccess.Enabled = !m_readOnly;
                }
            }
        }
        #endregion

        #region events

        private void m_btnOK_Click(object sender, System.EventArgs e)
        {
            // SetSelectedAccessUser puts the default cursor back before it opens its nested
            // dialog.
            Cursor.Current = Cursors.WaitCursor;

            // Trim the username, password, and email
            m_txtUserName.Text = m_txtUserName.Text.Trim();
            // Trimming writes back into the boxes, so validation, hashing and the cloud update all
            // use the same text the user sees afterwards.
            m_txtPassword.Text = m_txtPassword.Text.Trim();
            m_txtEmail.Text = m_txtEmail.Text.Trim();

            // Every exit except the explicit OK assignments leaves DialogResult None, so an early
            // return or a caught validation exception keeps the dialog open for correction.
            try
            {
                // Prevent user creation until success occurs
                this.DialogResult = DialogResult.None;

                // Use the email only edit if necessary. We can do this because we'll only allow the Email to be edited.
                if (m_emailAddOnlyEdit)
                {
                    // Only Email is written and validated here (with true, where the other paths
                    // pass false); the access-level methods and the cloud update are not called.
                    m_user.Email = m_txtEmail.Text;
                    m_user.ValidateEmail(true);
                    this.DialogResult = DialogResult.OK;
                    return;
                }

                string origEmail = m_user.Email;

                // A user whose email can't be edited and who already has one may not change it;
                // the comparison is ordinal, so a change in letter case alone also counts and is
                // undone.
                if (!m_user.CanEditEmail() && !String.IsNullOrWhiteSpace(origEmail))
                {
                    if (!String.Equals(m_txtEmail.Text, origEmail, StringComparison.Ordinal))
                    {
                        CloudConnect.ShowCannotEditEmailWarning();
                        // Puts back the stored email and selects it so the user sees the kept
                        // value; DialogResult is still None.
                        m_txtEmail.Text = origEmail;
                        m_txtEmail.Focus();
                        m_txtEmail.SelectAll();
                        return;
                    }
                }

                // This path runs its own cloud update and sets DialogResult itself, because it
                // first has to show the permissions dialog.
                if (m_btnSelectedAccess.Checked)
                {
                    SetSelectedAccessUser(m_user);
                }
                else
                {
                    // Captured before the Set* call overwrites user.Email, so a failed cloud
                    // update can put back the old value.
                    string existingEmail = m_user.Email;
                    if (m_btnAdminAccess.Checked)
                    {
                        // Administrator
                        SetAdminAccessUser(m_user);
                    }
                    else if (m_btnFullAccess.Checked)
                    {
                        // Full access
                        SetFullAccessUser(m_user);
                    }
                    else if (m_btnNoAccess.Checked)
                    {
                        // None
                        SetNoAccessUser(m_user);
                    }

                    // Runs after the Set* call has validated the user and passes both the old and
                    // the new email; a false result restores the email and keeps the dialog open.
                    if (!CloudConnect.UpdateCloudIDUserCloudCollaboration(m_user.Name, existingEmail, m_txtEmail.Text))
                    {
                        // Reset the email address and return.
                        m_user.Email = existingEmail;
                        return;
                    }
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (UserNameValidationException ex)
            {
                // Each handler shows a warning and moves focus to the matching box, while
                // DialogResult stays None.
                HandleUserNameValidationException(ex, m_txtUserName, this);
            }
            catch (UserEmailValidationException ex)
            {
                HandleUserEmailValidationException(ex, m_txtEmail, this);
            }
            catch (UserPasswordValidationException ex)
            {
                HandleUserPasswordValidationException(ex, m_txtPassword, this);
            }
            catch (UserValidationException ex)
            {
                HandleUserValidationException(ex, this);
            }
        }

        private void m_btnSelectedAccess_CheckedChanged(object sender, EventArgs e)
        {
            if (m_btnSelectedAccess.Checked)
            {
                // Selected access opens a second dialog to pick the permissions, so the button
                // reads Next instead of Save.
                m_btnOK.Text = "&Next";
            }
            else
            {
                m_btnOK.Text = "&Save";
            }
        }

        private void m_labelEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The email label is a link only to show this message.
            CloudConnect.ShowUserRightsLinkMessage();
        }

        #endregion

        #region methods

        /// <summary>
        /// Assigns the Username, password, admin flag and email to the given user
        /// </summary>
        /// <param name="user">User to assign</param>
        /// <param name="admin">Whether this is an admin user</param>
        /// <param name="active">Whether this is an active user</param>
        protected void AssignUserInfo(User user, bool admin, bool active)
        {
            // Only writes fields; validation is left to the callers, so their exceptions arrive
            // after the user has already been changed.
            user.Name = m_txtUserName.Text;
            // Hashes only for a newly added entity or an edited box; otherwise the existing hash
            // is kept and the mask text is ignored.
            if (((Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity)user).IsAdded || (m_txtPassword.Modified))
            {
                user.SetHashAndSalt(m_txtPassword.Text);
            }
            user.IsAdmin = admin;
            user.IsActive = active;
            user.Email = m_txtEmail.Text;
        }

        protected void SetAdminAccessUser(User user)
        {
            // Assign, then grant full access, then validate, so validation checks the values just
            // written. ValidateUser and ValidatePassword run only under the same condition that
            // rehashed the password, and the email is always validated.
            AssignUserInfo(user, true, true);
            user.SetFullAccess();
            if (((Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity)user).IsAdded || m_txtPassword.Modified)
            {
                user.ValidateUser();
                user.ValidatePassword(m_txtPassword.Text);
            }
            user.ValidateEmail(false);
        }

        /// <summary>
        /// Same steps as the admin case, with admin set false.
        /// </summary>
        protected void SetFullAccessUser(User user)
        {
            AssignUserInfo(user, false, true);
            user.SetFullAccess();

            if (((Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity)user).IsAdded || m_txtPassword.Modified)
            {
                user.ValidateUser();
                user.ValidatePassword(m_txtPassword.Text);
            }
            user.ValidateEmail(false);
        }

        /// <summary>
        /// Active is false here; a newly added user is still given full access rights, while an
        /// existing user keeps whatever rights it had.
        /// </summary>
        protected void SetNoAccessUser(User user)
        {
            AssignUserInfo(user, false, false);

            if (user.IsAdded)
            {
              user.SetFullAccess();
            }

            // Check for a password change when converting
            if (((Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity)user).IsAdded || m_txtPassword.Modified)
            {
                user.ValidateUser();
                user.ValidatePassword(m_txtPassword.Text);
            }
            user.ValidateEmail(false);
        }

        protected void SetSelectedAccessUser(User user)
        {
            // Saved before AssignUserInfo writes the box text, so the email can be restored when
            // the permissions dialog is cancelled or the cloud update fails.
            string origEmail = user.Email;
            AssignUserInfo(user, false, true);
            
            // A new user starts from full access plus the new-user defaults, so the permissions
            // dialog opens with everything granted for the user to trim.
            if (user.IsAdded)
            {
                user.SetFullAccess();
                ApplyNewUserPermissionDefaults(user);
            }
            
            // Check for a password change when converting
            if (((Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity)user).IsAdded || m_txtPassword.Modified)
            {
                user.ValidateUser();
                user.ValidatePassword(m_txtPassword.Text);
            }
            user.ValidateEmail(false);

            // Edits go to a clone of the first role, so cancelling the permissions dialog leaves
            // the user's role untouched; this requires at least one role, and on OK the access
            // levels are copied back.
            Role role = (Role)user.Roles[0].Clone();

            SecurityControlTabView.ViewType viewType = SecurityControlTabView.ViewType.UserView; // default to user view
            SecurityControlTabView securityTabView = new SecurityControlTabView(role, ReadOnly, viewType);
            // Restores the cursor that the click handler set, before the nested modal dialog
            // opens.
            Cursor.Current = Cursors.Default;

            // If we hit OK on the SecurityTabView and the CloudID change succeeded
            if (securityTabView.ShowDialog(this) == DialogResult.OK
                && CloudConnect.UpdateCloudIDUserCloudCollaboration(m_user.Name, origEmail, m_txtEmail.Text))
            {
                // Copy the security back into our user
                user.Roles[0].CopyAccessLevelsFromRole(role);
                // Setting OK on this modal form lets the outer dialog close once the click handler
                // returns.
                DialogResult = DialogResult.OK;
            }
            else
            {
                // Keeps this dialog open; only the email is rolled back, and the other fields
                // assigned above stay on the user.
                DialogResult = DialogResult.None;
                user.Email = origEmail;
            }
        }

        /// <summary>
        /// Applies default permissions for a newly added user.
        /// </summary>
        /// <remarks>
        /// This is primarily a convenience for users who create new users
        /// as full access. In those cases, the new user will still
        /// have the ability to perform the action, unless they explicitly
        /// remove it.
        /// </remarks>
        /// <param name="user"></param>
        public static void ApplyNewUserPermissionDefaults(User user)
        {
            // Only when the named feature is on and the user has at least one role does the first
            // role get Full access to DocumentCapture; otherwise nothing changes.
            if (FlavorManager.FeatureEnabled("AI Document Capture"))
            {
                // We just added a user and this is the permission for DocCapture.
                // Make it so it defaults to granted for full access and the user's
                // self edit capabilities.
                if (user.Roles.Count >= 1)
                {
                    user.Roles[0].SetAccessLevel(PermissionType.DocumentCapture, AccessLevel.Full);
                }
            }
        }

        public static void HandleUserNameValidationException(UserNameValidationException ex, TextBox control, IWin32Window owner)
        {
            // Any error type not listed shows nothing, but focus still moves to the box; control
            // must not be null here, unlike in the email handler.
            if (UserValidationException.ErrorType.NoUser == ex.Error)
            {
                ZenvatoMessageBox.Show(owner, 29707L,
                    MessageBoxIcon.Warning, MessageBoxExButtons.Help);
            }
            else if (UserValidationException.ErrorType.NameContainedSpaces == ex.Error)
            {
                ZenvatoMessageBox.Show(owner, 17787L,
                    MessageBoxIcon.Warning, MessageBoxExButtons.Help);
            }
            else if (UserValidationException.ErrorType.DuplicateUser == ex.Error)
            {
                ZenvatoMessageBox.Show(owner, 29706L,
                    MessageBoxIcon.Warning, MessageBoxExButtons.Help);
            }

            control.Focus();
            control.SelectAll();
        }

        public static void HandleUserEmailValidationException(UserEmailValidationException ex, TextBox control, IWin32Window owner)
        {
            if (UserValidationException.ErrorType.CannotDeleteEmail == ex.Error)
            {
                // Reuses the shared error types with resource strings: NoUser shows the
                // blank-email text and NameContainedSpaces shows the invalid-address text.
                ZenvatoMessageBox.Show(owner, 0, Common.ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.CannotDeleteEmail"),
                    MessageBoxIcon.Warning, MessageBoxExButtons.OK);
            }
            else if (UserValidationException.ErrorType.NoUser == ex.Error)
            {
                ZenvatoMessageBox.Show(owner, 0, Common.ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.EmailAddressCannotBeBlank"),
                    MessageBoxIcon.Warning, MessageBoxExButtons.OK);
            }
            else if (UserValidationException.ErrorType.NameContainedSpaces == ex.Error)
            {
                ZenvatoMessageBox.Show(owner, 0, Common.ResourceManager.Instance.GetString("Email.MessageForm.InvalidEmailAddressWarning"),
                    MessageBoxIcon.Warning, MessageBoxExButtons.OK);
            }
            else if (UserValidationException.ErrorType.DuplicateUser == ex.Error)
            {
                ZenvatoMessageBox.Show(owner, 0, Common.ResourceManager.Instance.GetString("CloudOnboarding.SetupSageAccounts.EmailAlreadyInUse"),
                    MessageBoxIcon.Warning, MessageBoxExButtons.OK);
            }

            // Null is allowed for control, and then only the message is shown.
            if (null != control)
            {
                control.Focus();
                control.SelectAll();
            }
        }

        public static void HandleUserPasswordValidationException(UserPasswordValidationException ex, TextBox control, IWin32Window owner)
        {
            // Four error types map to messages, and any other type just refocuses the box.
            if (UserValidationException.ErrorType.NoUser == ex.Error)
            {
                ZenvatoMessageBox.Show(owner, 6586L,
                    MessageBoxIcon.Warning, MessageBoxExButtons.OK);
            }
            else if (UserValidationException.ErrorType.NameContainedSpaces == ex.Error)
            {
                ZenvatoMessageBox.Show(owner, 17788L,
                    MessageBoxIcon.Warning, MessageBoxExButtons.Help);
            }
            else if (UserValidationException.ErrorType.PasswordContainedInvalidCharacters == ex.Error)
            {
                ZenvatoMessageBox.Show(owner, 17811L,
                    MessageBoxIcon.Warning, MessageBoxExButtons.Help);
            }
            else if (UserValidationException.ErrorType.PasswordSameAsUsername == ex.Error)
            {
                ZenvatoMessageBox.Show(owner, 17812L,
                    MessageBoxIcon.Warning, MessageBoxExButtons.Help);
            }
            control.Focus();
            control.SelectAll();
        }

        public static void HandleUserValidationException(UserValidationException ex, IWin32Window owner)
        {
            // Only OnlyActiveAdmin shows a message; any other error type returns with no feedback
            // and no control is focused.
            if (UserValidationException.ErrorType.OnlyActiveAdmin == ex.Error)
            {
                ZenvatoMessageBox.Show(owner, 29708L,
                    MessageBoxIcon.Warning, MessageBoxExButtons.OK);
            }
        }
        #endregion
    }
}
