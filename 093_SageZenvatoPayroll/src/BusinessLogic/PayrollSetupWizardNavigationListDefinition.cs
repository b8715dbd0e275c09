/*
 * Builds the navigation tree and styling for the payroll setup wizard's side panel by overriding
 * the hooks of the base NavigationListDefinition. Separate overrides fill the font, indention and
 * color lists that the base type exposes. InitializeNodes pairs each node's display text with a
 * PayrollSetupPath value cast to int. It then adds six top-level nodes in display order, with the
 * remaining pages attached one level down as children.
 */
using Sage.Zenvato.UI.Controls.NavigationPanel;
using Sage.Zenvato.DataTypes.NavigationPanel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class PayrollSetupWizardNavigationListDefinition : NavigationListDefinition
    {
        #region Constructor

        public PayrollSetupWizardNavigationListDefinition()
            : base()
        {
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Each of the three state lists gets the same two Tahoma 8 point fonts in the same order,
        /// bold before regular, so the lists stay parallel. A change to one list should be mirrored
        /// in the other two.
        /// </summary>
        public override void InitializeFontLists()
        {
            this.EnabledFonts.Add(new System.Drawing.Font("Tahoma", 8, FontStyle.Bold, GraphicsUnit.Point, 0));
            this.EnabledFonts.Add(new System.Drawing.Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Point, 0));
            this.DisabledFonts.Add(new System.Drawing.Font("Tahoma", 8, FontStyle.Bold, GraphicsUnit.Point, 0));
            this.DisabledFonts.Add(new System.Drawing.Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Point, 0));
            this.SelectedFonts.Add(new System.Drawing.Font("Tahoma", 8, FontStyle.Bold, GraphicsUnit.Point, 0));
            this.SelectedFonts.Add(new System.Drawing.Font("Tahoma", 8, FontStyle.Regular, GraphicsUnit.Point, 0));
        }

        public override void InitializeIndentionsList()
        {
            // Two indention values are supplied, and the tree built in InitializeNodes has exactly
            // two levels: top-level nodes and their children.
            this.Indentions.Add(8);
            this.Indentions.Add(9);
        }

        public override void InitializeColorsLists()
        {
            EnabledForeColors.Add(SystemColors.ControlText);
            // Disabled text uses a fixed gray rather than a system color, so it does not follow
            // the user's color scheme the way the other entries do.
            DisabledForeColors.Add(Color.FromArgb(142, 141, 141));
            SelectedForeColors.Add(SystemColors.HighlightText);
            SelectedBackColors.Add(SystemColors.Highlight);
            // The transparent back color lets the panel's own background show behind unselected
            // items.
            BackColors.Add(Color.Transparent);
        }

        public override void InitializeNodes()
        {

            // The base implementation runs before any wizard node is created or appended to Nodes.
            base.InitializeNodes();


            // Each Value holds the int form of a PayrollSetupPath member, which ties the node to a
            // wizard page. Two nodes sharing a value would point at the same page.
            NodeDefinition homeNode = new NodeDefinition();
            homeNode.Text = "Home";
            homeNode.Value = (int)PayrollSetupPath.CompanyHomePage;

            NodeDefinition summaryNode = new NodeDefinition();
            summaryNode.Text = "Setup Complete";
            summaryNode.Value = (int)PayrollSetupPath.Summary;

            NodeDefinition EmployeeBenefitsNode = new NodeDefinition();
            EmployeeBenefitsNode.Text = "Benefits";
            EmployeeBenefitsNode.Value = (int)PayrollSetupPath.EmployeeBenefitsHomePage;

            NodeDefinition vacationNode = new NodeDefinition();
            vacationNode.Text = "Vacation";
            vacationNode.Value = (int)PayrollSetupPath.Vacation;

            NodeDefinition sickNode = new NodeDefinition();
            sickNode.Text = "Sick Time";
            sickNode.Value = (int)PayrollSetupPath.SickTime;

            NodeDefinition companyInfoNode = new NodeDefinition();
            companyInfoNode.Text = "Company Information";
            companyInfoNode.Value = (int)PayrollSetupPath.CompanyInfoHomePage;

            NodeDefinition taxesNode = new NodeDefinition();
            taxesNode.Text = "Taxes";
            taxesNode.Value = (int)PayrollSetupPath.SetupTaxes;

            NodeDefinition localTaxesNode = new NodeDefinition();
            localTaxesNode.Text = "Local Taxes";
            localTaxesNode.Value = (int)PayrollSetupPath.SetupLocalTaxes;

            NodeDefinition payrollOptionsNode = new NodeDefinition();
            payrollOptionsNode.Text = "Payroll Options";
            payrollOptionsNode.Value = (int)PayrollSetupPath.PayrollOptionsSetup;

            NodeDefinition payTypesNode = new NodeDefinition();
            payTypesNode.Text = "Pay Types";
            payTypesNode.Value = (int)PayrollSetupPath.PayTypes;


            NodeDefinition insuranceNode = new NodeDefinition();
            insuranceNode.Text = "Insurance Plans";
            insuranceNode.Value = (int)PayrollSetupPath.Insurance;


            NodeDefinition retirementPlansNode = new NodeDefinition();
            retirementPlansNode.Text = "Retirement Plans";
            retirementPlansNode.Value = (int)PayrollSetupPath.Retirement;


            NodeDefinition FSAsNode = new NodeDefinition();
            FSAsNode.Text = "Flexible Spending Accounts";
            FSAsNode.Value = (int)PayrollSetupPath.FSA;


            NodeDefinition payrollBenefitsNode = new NodeDefinition();
            payrollBenefitsNode.Text = "GL Accounts - Employee";
            payrollBenefitsNode.Value = (int)PayrollSetupPath.GLAccounts;

			NodeDefinition payrollCompanyGLAccountsNode = new NodeDefinition();
			payrollCompanyGLAccountsNode.Text = "GL Accounts - Company";
			payrollCompanyGLAccountsNode.Value = (int)PayrollSetupPath.CompanyGLAccounts;


            NodeDefinition benefitsSummaryNode = new NodeDefinition();
            benefitsSummaryNode.Text = "Summary of Benefits";
            benefitsSummaryNode.Value = (int)PayrollSetupPath.SummaryOfBenefits;


            // The order of these Add calls is the display order: Home, Payroll Options, Company
            // Information, Benefits, Taxes, then Setup Complete.
            this.Nodes.Add(homeNode);

            this.Nodes.Add(payrollOptionsNode);

            // Pay Types is attached under Company Information, not under Payroll Options.
            companyInfoNode.Children.Add(payTypesNode);
            this.Nodes.Add(companyInfoNode);

            // Benefits receives eight children in this order. Both GL account pages and the
            // Summary of Benefits page come after the vacation, sick time, insurance, retirement
            // and FSA pages.
            EmployeeBenefitsNode.Children.Add(vacationNode);
            EmployeeBenefitsNode.Children.Add(sickNode);
            EmployeeBenefitsNode.Children.Add(insuranceNode);
            EmployeeBenefitsNode.Children.Add(retirementPlansNode);
            EmployeeBenefitsNode.Children.Add(FSAsNode);

            EmployeeBenefitsNode.Children.Add(payrollBenefitsNode);
			EmployeeBenefitsNode.Children.Add(payrollCompanyGLAccountsNode);
			EmployeeBenefitsNode.Children.Add(benefitsSummaryNode);

            this.Nodes.Add(EmployeeBenefitsNode);
            // Children are attached before or after the parent is added to Nodes; both orders
            // appear here.
            taxesNode.Children.Add(localTaxesNode);
            this.Nodes.Add(taxesNode);

            // Setup Complete is appended last, so it is the final top-level entry.
            this.Nodes.Add(summaryNode);
        }

        #endregion
    }
}
