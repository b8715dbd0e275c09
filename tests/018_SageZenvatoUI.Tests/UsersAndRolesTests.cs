using System;
using System.Linq;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Xunit;

[Collection("TestCompany")]
public class UsersAndRolesTests
{
    /// <summary>Runs act, in the window's loop, once a shown window whose type is named typeName is up.</summary>
    static void WhenShown(string typeName, Action<Form> act)
    {
        EventHandler idle = null;
        idle = (s, e) =>
        {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().Name == typeName);
            if (form == null)
                return;
            Application.Idle -= idle;
            act(form);
        };
        Application.Idle += idle;
    }

    static void Type(Form form, string name, string text) => Ui.Find<TextBox>(form, name).Text = text;
    static void Click(Form form, string name)
    {
        Control control = Ui.Find<Control>(form, name);
        if (control is RadioButton radio) radio.Checked = true;
        else ((IButtonControl)control).PerformClick();
    }

    static User Load(string name)
    {
        var users = new UserList();
        users.LoadAll();
        return users.Cast<User>().SingleOrDefault(u => u.Name == name);
    }

    // The job: Users and Roles, opened through the window manager, adds the company's first user
    // (its administrator), then a user whose rights are set area by area (no access to the customers
    // area, full access elsewhere); a user with that name again is refused with a message
    // and the editor stays open.
    [Fact]
    public void AddsUsersSetsRightsAndRefusesADuplicateName()
    {
        string refused = null;
        bool stayedOpen = false;
        WhenShown("UserListView", list =>
        {
            WhenShown("FirstUserRightsView", first =>
            {
                Type(first, "m_txtUserName", "Ada");
                Type(first, "m_txtPassword", "Garden2026!");
                Click(first, "m_btnOK");
            });
            Click(list, "m_btnNew");

            WhenShown("UserRightsView", second =>
            {
                WhenShown("SecurityControlTabView", rights =>
                {
                    var area = Ui.Find<ComboBox>(rights, "m_comboBoxAccess");
                    area.Focus();
                    area.SelectedIndex = 1;                          // customers: No Access
                    Click(rights, "m_btnOK");
                });
                Type(second, "m_txtUserName", "Bert");
                Type(second, "m_txtPassword", "Garden2026!");
                Click(second, "m_btnSelectedAccess");
                Click(second, "m_btnOK");
            });
            Click(list, "m_btnNew");

            WhenShown("UserRightsView", third =>
            {
                // (Mono's message box is never disposed; dropping its owner keeps its finalizer off the owner's layout)
                WhenShown("MessageBoxForm", box => { refused = box.Text; box.Close(); box.Owner = null; });
                Type(third, "m_txtUserName", "Bert");
                Type(third, "m_txtPassword", "Garden2026!");
                Click(third, "m_btnOK");
                stayedOpen = third.Visible && third.DialogResult == DialogResult.None;
                Click(third, "m_btnCancel");
            });
            Click(list, "m_btnNew");
            Click(list, "m_btnClose");
        });
        ZenvatoWindowManager.LaunchWindowModal(DialogID.UsersAndRoles, false, false).Dispose();

        Assert.True(Load("Ada").IsAdmin);
        User bert = Load("Bert");
        Assert.Equal(AccessLevel.None, bert.GetAccessLevel(PermissionType.Customers));
        Assert.Equal(AccessLevel.Full, bert.GetAccessLevel(PermissionType.Vendors));
        Assert.NotNull(refused);
        Assert.True(stayedOpen);
    }

    // The job: the onboarding wizard (the host's "connect company": CloudConnect.Connect, here for a
    // company moving to the cloud) reaches the Sage ID sign-in, whose stand-in refuses: the user is
    // told the sign-in did not succeed and the wizard stays on its page; cancelling ends it unconnected.
    [Fact]
    public void OnboardingWizardReachesTheSignInWhichRefuses()
    {
        var users = new UserList();                                  // a company without users yet: its one person connects it
        users.LoadAll();
        foreach (User user in users.Cast<User>().Where(u => u.Name != "").ToList())
            User.DeleteUser(user.Name);
        string told = null;
        WhenShown("CloudOnboardingWizard", wizard =>
        {
            Click(wizard, "m_ContinueButton");                       // MigrateCompany
            WhenShown("MessageBoxForm", box => { told = Ui.Said(box); box.Close(); box.Owner = null; });
            Click(wizard, "m_ContinueButton");                       // AreYouTheRightPerson: the sign-in
            WhenShown("MessageBoxForm", confirm => { confirm.DialogResult = DialogResult.Yes; confirm.Owner = null; });   // "Are you sure you want to cancel?"
            Click(wizard, "m_CancelButton");
        });
        Type connect = typeof(ZenvatoWindowManager).Assembly.GetType("Sage.Zenvato.UI.CloudOnboarding.CloudConnect", true);
        bool connected = (bool)connect.GetMethod("Connect").Invoke(null, new object[] { true, 0 });

        Assert.False(connected);
        Assert.Contains("did not succeed", told);
        Assert.False(Company.Instance.IsCloudOnboarded);
    }

    // The rights part of the job, in the rights window Users and Roles opens for a user or role: the
    // customers area set to no access takes every customer right from the role (the grid shows it);
    // the other areas keep full access.
    [Fact]
    public void TheRightsWindowSetsARolesAccessAreaByArea()
    {
        var role = new Role();
        role.FullAccess = true;
        string shown = null;
        using (var rights = new Sage.Zenvato.UI.Users.Forms.SecurityControlTabView(role, false, Sage.Zenvato.UI.Users.Forms.SecurityControlTabView.ViewType.RoleView))
        {
            Ui.ShowModal(rights, () =>
            {
                var area = Ui.Find<ComboBox>(rights, "m_comboBoxAccess");
                area.Focus();
                area.SelectedIndex = 1;                              // No Access
                var grid = Ui.Find<Control>(rights, "m_grid").Controls.OfType<DataGridView>().Single();
                shown = grid.Rows[1].Cells[0].Value.ToString().Trim() + ":" + grid.Rows[1].Cells[1].Value.ToString().Trim();
                Click(rights, "m_btnOK");
            });
            Assert.Equal(DialogResult.OK, rights.DialogResult);
        }
        Assert.Equal("Customer Information:No Access", shown);
        Assert.Equal(AccessLevel.None, role.GetAccessLevel(PermissionType.Customers));
        Assert.Equal(AccessLevel.None, role.GetAccessLevel(PermissionType.SalesInvoicing));
        Assert.Equal(AccessLevel.Full, role.GetAccessLevel(PermissionType.Vendors));
    }

    // The e-mail check before a user's Sage ID address is saved (CloudConnect.CheckForExistingCloudID,
    // given the user being edited): an address another user already has is refused with a message
    // naming that user; the user's own address is not.
    [Fact]
    public void AnEmailThatAnotherUserHasIsRefusedButTheUsersOwnIsNot()
    {
        var check = typeof(ZenvatoWindowManager).Assembly.GetType("Sage.Zenvato.UI.CloudOnboarding.CloudConnect", true)
            .GetMethod("CheckForExistingCloudID", new[] { typeof(string), typeof(string) });
        string told = null;
        EventHandler close = (s, e) =>
        {
            Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
            if (box != null) { told = Ui.Said(box); box.Close(); box.Owner = null; }
        };
        Application.Idle += close;
        try
        {
            foreach (string name in new[] { "Cleo", "Dana" })
            {
                var user = new User();
                user.Name = name;
                user.SetHashAndSalt("Garden2026!");
                user.SetFullAccess();
                user.Email = name.ToLowerInvariant() + "@bellwether.example";
                user.Save();
            }
            Assert.False((bool)check.Invoke(null, new object[] { "cleo@bellwether.example", "Cleo" }));
            Assert.Null(told);
            Assert.True((bool)check.Invoke(null, new object[] { "cleo@bellwether.example", "Dana" }));
            Assert.Contains("Cleo", told);
        }
        finally
        {
            Application.Idle -= close;
            User.DeleteUser("Cleo");
            User.DeleteUser("Dana");
        }
    }
}
