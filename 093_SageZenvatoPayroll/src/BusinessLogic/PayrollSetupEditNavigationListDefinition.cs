/*
 * Builds the navigation tree used when payroll setup is edited, reusing the wizard's navigation
 * list type but supplying its own node layout. InitializeNodes creates seventeen nodes, each
 * pairing a display label with a PSW_NavigationListEnum value. It then arranges them into seven
 * top-level entries, three of which hold children. The order shown comes only from the order of
 * the Add calls, not from the order in which the nodes are declared.
 */
using Sage.Zenvato.DataTypes.NavigationPanel;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
  public class PayrollSetupEditNavigationListDefinition : PayrollSetupWizardNavigationListDefinition
  {
    /// <summary>
    /// Appends to the inherited Nodes collection and nothing here clears it first, so the layout
    /// below assumes Nodes starts without these entries.
    /// </summary>
    public override void InitializeNodes()
    {
      // Text is the label displayed and Value is the enum key for that page; when a label or key
      // is edited, the two must stay on the same node.
      NodeDefinition homeNode = new NodeDefinition();
      homeNode.Text = "Home";
      homeNode.Value = PSW_NavigationListEnum.Home;
      NodeDefinition setupCompleteNode = new NodeDefinition();
      setupCompleteNode.Text = "Setup Complete";
      setupCompleteNode.Value = PSW_NavigationListEnum.SetupComplete;
      NodeDefinition fieldOrderNode = new NodeDefinition();
      fieldOrderNode.Text = "Field Order";
      fieldOrderNode.Value = PSW_NavigationListEnum.FieldOrder;
      NodeDefinition benefitsNode = new NodeDefinition();
      benefitsNode.Text = "Benefits";
      benefitsNode.Value = PSW_NavigationListEnum.Benefits;
      NodeDefinition vacationNode = new NodeDefinition();
      vacationNode.Text = "Vacation";
      vacationNode.Value = PSW_NavigationListEnum.Vacation;
      NodeDefinition sickTimeNode = new NodeDefinition();
      sickTimeNode.Text = "Sick Time";
      sickTimeNode.Value = PSW_NavigationListEnum.SickTime;
      NodeDefinition companyInformationNode = new NodeDefinition();
      companyInformationNode.Text = "Company Information";
      companyInformationNode.Value = PSW_NavigationListEnum.CompanyInformation;
      NodeDefinition taxesNode = new NodeDefinition();
      taxesNode.Text = "Taxes";
      taxesNode.Value = PSW_NavigationListEnum.Taxes;
      NodeDefinition payrollOptionsNode = new NodeDefinition();
      payrollOptionsNode.Text = "Payroll Options";
      payrollOptionsNode.Value = PSW_NavigationListEnum.PayrollOptions;
      NodeDefinition payTypesNode = new NodeDefinition();
      payTypesNode.Text = "Pay Types";
      payTypesNode.Value = PSW_NavigationListEnum.PayTypes;
      NodeDefinition insurancePlansNode = new NodeDefinition();
      insurancePlansNode.Text = "Insurance Plans";
      insurancePlansNode.Value = PSW_NavigationListEnum.InsurancePlans;
      NodeDefinition retirementPlansNode = new NodeDefinition();
      retirementPlansNode.Text = "Retirement Plans";
      retirementPlansNode.Value = PSW_NavigationListEnum.RetirementPlans;
      NodeDefinition glAccountsEmployeeNode = new NodeDefinition();
      glAccountsEmployeeNode.Text = "GL Accounts - Employee";
      glAccountsEmployeeNode.Value = PSW_NavigationListEnum.GLAccountsEmployee;
      NodeDefinition flexibleSpendingAccountsNode = new NodeDefinition();
      flexibleSpendingAccountsNode.Text = "Flexible Spending Accounts";
      flexibleSpendingAccountsNode.Value = PSW_NavigationListEnum.FlexibleSpendingAccounts;
      NodeDefinition glAccountsCompanyNode = new NodeDefinition();
      glAccountsCompanyNode.Text = "GL Accounts - Company";
      glAccountsCompanyNode.Value = PSW_NavigationListEnum.GLAccountsCompany;
      NodeDefinition summaryOfBenefitsNode = new NodeDefinition();
      summaryOfBenefitsNode.Text = "Summary of Benefits";
      summaryOfBenefitsNode.Value = PSW_NavigationListEnum.SummaryOfBenefits;
      NodeDefinition assignTaxFieldsNode = new NodeDefinition();
      assignTaxFieldsNode.Text = "Assign Tax Fields";
      assignTaxFieldsNode.Value = PSW_NavigationListEnum.AssignTaxFields;
      // Top-level order is Home, Payroll Options, Company Information, Benefits, Taxes, Field
      // Order, Setup Complete, which differs from the declaration order above, where Setup
      // Complete is second.
      this.Nodes.Add(homeNode);
      this.Nodes.Add(payrollOptionsNode);
      // Pay Types is nested under Company Information as its only child instead of appearing at
      // top level.
      companyInformationNode.Children.Add(payTypesNode);
      this.Nodes.Add(companyInformationNode);
      // Benefits gathers eight children, starting with Vacation and Sick Time, followed by the
      // plan, account and summary pages.
      benefitsNode.Children.Add(vacationNode);
      benefitsNode.Children.Add(sickTimeNode);
      benefitsNode.Children.Add(insurancePlansNode);
      benefitsNode.Children.Add(retirementPlansNode);
      // Flexible Spending Accounts is placed before GL Accounts - Employee here, so child order
      // differs from the order of the definitions above.
      benefitsNode.Children.Add(flexibleSpendingAccountsNode);
      benefitsNode.Children.Add(glAccountsEmployeeNode);
      benefitsNode.Children.Add(glAccountsCompanyNode);
      benefitsNode.Children.Add(summaryOfBenefitsNode);
      this.Nodes.Add(benefitsNode);
      // Assign Tax Fields is the sole child of Taxes.
      taxesNode.Children.Add(assignTaxFieldsNode);
      this.Nodes.Add(taxesNode);
      // Field Order and Setup Complete close the top level, so Setup Complete is always the last
      // entry in the list.
      this.Nodes.Add(fieldOrderNode);
      this.Nodes.Add(setupCompleteNode);
    }
  }
}
