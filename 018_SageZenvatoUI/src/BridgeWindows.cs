// Windows and controllers that the MFC/WinForms bridge image (010) opens and that no part held.
// They hold the members the bridge reads; the windows of the maintenance, ticket, sales-tax and
// Sage Drive screens they stand for are not written (no DialogID registers them, so a launch by id
// is refused by the window manager; the bridge reports that to the user). The cash-flow window is
// in CashFlow/CashFlowEditView.cs.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.Open;

// The bridge image names this filter without a namespace.
/// <summary>The filter of a "transactions related to" list: the document (its post order and reference) and its customer or vendor.</summary>
public class RelatedTrxData
{
    public RelatedTrxData(uint relatedToThisPostOrder, string reference, string custVendID)
    {
        RelatedToThisPostOrder = relatedToThisPostOrder;
        Reference = reference;
        CustVendID = custVendID;
    }

    public uint RelatedToThisPostOrder { get; private set; }
    public string Reference { get; private set; }
    public string CustVendID { get; private set; }
}

namespace Sage.Zenvato.UI.Budgeting
{
    /// <summary>Opens the budgets window (on a budget when one is named), modal or modeless.</summary>
    public static class BudgetsController
    {
        public static ZenvatoForm StartBudgetsWindow(bool modal)
        {
            return Start(modal, new object[0]);
        }

        public static ZenvatoForm StartBudgetsWindow(string budgetID, bool modal)
        {
            return Start(modal, new object[] { budgetID });
        }

        private static ZenvatoForm Start(bool modal, object[] args)
        {
            return (modal ? ZenvatoWindowManager.LaunchWindowModal(DialogID.BudgetsView, args)
                          : ZenvatoWindowManager.LaunchWindow(DialogID.BudgetsView, args)) as ZenvatoForm;
        }
    }
}

namespace Sage.Zenvato.UI.Maintenance.SalesTax
{
    /// <summary>The sales-tax wizard: the code or rate chosen in it.</summary>
    public class SalesTaxWizardView : ZenvatoForm
    {
        public string SelectedCodeID { get; protected set; }
        public string SelectedRateID { get; protected set; }
    }
}

namespace Sage.Zenvato.UI.Maintenance
{
    /// <summary>
    /// The payroll tax formula editor: the formula and its fifteen brackets (gross more than,
    /// withhold, plus percent), given when it opens and read back when it closes.
    /// </summary>
    public class SimpleFormulaEditorView : ZenvatoDialog
    {
        public SimpleFormulaEditorView(string taxID, string formula, decimal[] grossMoreThan, decimal[] withhold, decimal[] plusPercent)
        {
            TaxID = taxID;
            Formula = formula;
            GrossMoreThan = grossMoreThan;
            Withhold = withhold;
            PlusPercent = plusPercent;
        }

        public string TaxID { get; private set; }
        public string Formula { get; protected set; }
        public decimal[] GrossMoreThan { get; private set; }
        public decimal[] Withhold { get; private set; }
        public decimal[] PlusPercent { get; private set; }
    }

    /// <summary>Opens the employee defaults (payroll settings) of the company.</summary>
    public static class EmployeeSettingsFactory
    {
        public static void StartWindow(IWin32Window owner)
        {
            ZenvatoWindowManager.LaunchWindowModal(DialogID.WizPayrollSetup).Dispose();
        }
    }
}

namespace Sage.Zenvato.UI.Tasks.Tickets
{
    /// <summary>The expense ticket entry window.</summary>
    public class ExpenseTicketView : ZenvatoForm
    {
    }

    /// <summary>The weekly time ticket entry window.</summary>
    public class WeeklyTimeTicketView : ZenvatoForm
    {
    }
}

namespace Sage.Zenvato.UI.WebEmail
{
    /// <summary>The web e-mail set-up: the sign-in of the e-mail service the program sends through.</summary>
    public class WebMailConfig : ZenvatoDialog
    {
    }
}

namespace Sage.Zenvato.UI.API
{
    /// <summary>Third-party programs that asked for access to the company: the user is asked to allow them.</summary>
    public static class ThirdPartyApplicationAccessController
    {
        public static void CheckForThirdPartyAccess()
        {
            Type dialog = ZenvatoWindowManager.FindWindowType(DialogID.APIThirdPartyAccessDialog);
            if (dialog != null)
                ZenvatoWindowManager.LaunchWindowModal(DialogID.APIThirdPartyAccessDialog).Dispose();
        }
    }
}

namespace Sage.Zenvato.UI.Open
{
    /// <summary>Picks one of the companies opened lately (and whether to open it with the local login).</summary>
    public class OpenRecentDialog : ZenvatoDialog
    {
        /// <summary>The companies opened lately, the latest first.</summary>
        public static readonly List<CompanyPathInfo> RecentCompanies = new List<CompanyPathInfo>();

        private readonly ListBox m_list = new ListBox();
        private readonly CheckBox m_localLogin = new CheckBox();

        public OpenRecentDialog()
        {
            Text = "Open Previous Company";
            ClientSize = new System.Drawing.Size(360, 240);
            m_list.Bounds = new System.Drawing.Rectangle(12, 12, 336, 160);
            m_list.DisplayMember = "Name";
            m_list.DataSource = RecentCompanies.ToArray();
            m_localLogin.Text = "Use local login";
            m_localLogin.Bounds = new System.Drawing.Rectangle(12, 178, 200, 22);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new System.Drawing.Rectangle(192, 205, 75, 25) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new System.Drawing.Rectangle(273, 205, 75, 25) };
            Controls.AddRange(new Control[] { m_list, m_localLogin, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public CompanyPathInfo Selected
        {
            get { return m_list.SelectedItem as CompanyPathInfo; }
        }

        public bool UseLocalLogin
        {
            get { return m_localLogin.Checked; }
        }
    }
}

namespace Sage.Zenvato.UI.CloudOnboarding
{
    /// <summary>The wizard that joins this computer to a company shared from another (remote onboarding).</summary>
    public class RemoteOnboardingWizard : ZenvatoDialog
    {
    }
}

namespace Sage.Zenvato.UI.SageDrive
{
    /// <summary>Pausing the sharing of the open company (its owner only).</summary>
    public static class SageDriveController
    {
        public static bool PauseSharing()
        {
            using (var dialog = new SageDrivePauseSharing())
                return dialog.ShowDialog(ApplicationSession.MainWindow) == DialogResult.OK;
        }
    }

    /// <summary>Asks whether to upload the rebased company now.</summary>
    public static class RebaseUploadPrompt
    {
        public static void ShowWindow(IWin32Window owner)
        {
            if (MessageBox.Show(owner, "Upload the company to Sage Drive now?", "Sage Drive", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                SageDriveProgress.PerformUploadProgress();
        }
    }

    public static partial class RebaseController
    {
        /// <summary>Asks whether the restored copy becomes the base every client rebuilds from.</summary>
        public static void ShowRebaseDialog()
        {
            if (MessageBox.Show(ApplicationSession.MainWindow, "Make this copy of the company the one every computer uses?", "Sage Drive", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                ForceRebaseFromAnyClient();
        }
    }

    /// <summary>The shared company can't be reached: why (errorType), its owner and its name.</summary>
    public class SageDriveCompanyInaccessibleMessage : ZenvatoDialog
    {
        public SageDriveCompanyInaccessibleMessage(int errorType, string owner, string companyName)
        {
            Text = "Sage Drive";
            ClientSize = new System.Drawing.Size(360, 90);
            Controls.Add(new Label { Text = companyName + " (shared by " + owner + ") can't be opened now (" + errorType + ").", Bounds = new System.Drawing.Rectangle(12, 12, 336, 40) });
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new System.Drawing.Rectangle(273, 55, 75, 25) };
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }

    public class SageDriveChangeId : ZenvatoDialog { }
    public class SageDriveEndSharing : ZenvatoDialog { }
    public class SageDrivePauseSharing : ZenvatoDialog { }
    public class SageDrivePauseResumeNonOwnerMessage : ZenvatoDialog { }
    public class SageDrivePausedCompanyClosingWarning : ZenvatoDialog { }
    public class SageDrivePausedCompanyClosingWarningWithDataSync : ZenvatoDialog { }
    public class SageDriveActiveCompanyCloseWarningWithDataSync : ZenvatoDialog { }
    public class SageDriveLogOutOtherUsersProgress : ZenvatoDialog { }
}
