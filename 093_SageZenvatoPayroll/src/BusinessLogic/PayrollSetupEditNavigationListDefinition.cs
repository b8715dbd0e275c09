using Sage.Zenvato.DataTypes.NavigationPanel;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
  /// <summary>
  /// Edit-mode menu for an existing payroll setup; replaces the node tree of the wizard base class
  /// with its own hierarchy.
  /// </summary>
  public class PayrollSetupEditNavigationListDefinition : PayrollSetupWizardNavigationListDefinition
  {
    public override void InitializeNodes()
    {
      NodeDefinition nodeDefinition1 = new NodeDefinition();
      nodeDefinition1.Text = "Home";
      nodeDefinition1.Value = PSW_NavigationListEnum.Home;
      NodeDefinition nodeDefinition2 = new NodeDefinition();
      nodeDefinition2.Text = "Setup Complete";
      nodeDefinition2.Value = PSW_NavigationListEnum.SetupComplete;
      NodeDefinition nodeDefinition3 = new NodeDefinition();
      nodeDefinition3.Text = "Field Order";
      nodeDefinition3.Value = PSW_NavigationListEnum.FieldOrder;
      NodeDefinition nodeDefinition4 = new NodeDefinition();
      nodeDefinition4.Text = "Benefits";
      nodeDefinition4.Value = PSW_NavigationListEnum.Benefits;
      NodeDefinition nodeDefinition5 = new NodeDefinition();
      nodeDefinition5.Text = "Vacation";
      nodeDefinition5.Value = PSW_NavigationListEnum.Vacation;
      NodeDefinition nodeDefinition6 = new NodeDefinition();
      nodeDefinition6.Text = "Sick Time";
      nodeDefinition6.Value = PSW_NavigationListEnum.SickTime;
      NodeDefinition nodeDefinition7 = new NodeDefinition();
      nodeDefinition7.Text = "Company Information";
      nodeDefinition7.Value = PSW_NavigationListEnum.CompanyInformation;
      NodeDefinition nodeDefinition8 = new NodeDefinition();
      nodeDefinition8.Text = "Taxes";
      nodeDefinition8.Value = PSW_NavigationListEnum.Taxes;
      NodeDefinition nodeDefinition9 = new NodeDefinition();
      nodeDefinition9.Text = "Payroll Options";
      nodeDefinition9.Value = PSW_NavigationListEnum.PayrollOptions;
      NodeDefinition nodeDefinition11 = new NodeDefinition();
      nodeDefinition11.Text = "Pay Types";
      nodeDefinition11.Value = PSW_NavigationListEnum.PayTypes;
      NodeDefinition nodeDefinition12 = new NodeDefinition();
      nodeDefinition12.Text = "Insurance Plans";
      nodeDefinition12.Value = PSW_NavigationListEnum.InsurancePlans;
      NodeDefinition nodeDefinition13 = new NodeDefinition();
      nodeDefinition13.Text = "Retirement Plans";
      nodeDefinition13.Value = PSW_NavigationListEnum.RetirementPlans;
      NodeDefinition nodeDefinition14 = new NodeDefinition();
      nodeDefinition14.Text = "GL Accounts - Employee";
      nodeDefinition14.Value = PSW_NavigationListEnum.GLAccountsEmployee;
      NodeDefinition nodeDefinition15 = new NodeDefinition();
      nodeDefinition15.Text = "Flexible Spending Accounts";
      nodeDefinition15.Value = PSW_NavigationListEnum.FlexibleSpendingAccounts;
      NodeDefinition nodeDefinition16 = new NodeDefinition();
      nodeDefinition16.Text = "GL Accounts - Company";
      nodeDefinition16.Value = PSW_NavigationListEnum.GLAccountsCompany;
      NodeDefinition nodeDefinition17 = new NodeDefinition();
      nodeDefinition17.Text = "Summary of Benefits";
      nodeDefinition17.Value = PSW_NavigationListEnum.SummaryOfBenefits;
      // Each node pairs display text with a PSW_NavigationListEnum value; the enum value, not the
      // text, identifies the page, so changing Text alone only changes the label.
      NodeDefinition nodeDefinition19 = new NodeDefinition();
      nodeDefinition19.Text = "Assign Tax Fields";
      nodeDefinition19.Value = PSW_NavigationListEnum.AssignTaxFields;
      // Top-level order of the Add calls is the order shown in the menu: Home, Payroll Options,
      // Company Information, Benefits, Taxes, Field Order, Setup Complete. Reordering these lines
      // reorders the menu.
      this.Nodes.Add(nodeDefinition1);
      this.Nodes.Add(nodeDefinition9);
      // Pay Types is attached as the only child of Company Information, so the parent must get its
      // child before or after being added; either works since the same instance is referenced.
      nodeDefinition7.Children.Add(nodeDefinition11);
      this.Nodes.Add(nodeDefinition7);
      nodeDefinition4.Children.Add(nodeDefinition5);
      nodeDefinition4.Children.Add(nodeDefinition6);
      nodeDefinition4.Children.Add(nodeDefinition12);
      nodeDefinition4.Children.Add(nodeDefinition13);
      // Flexible Spending Accounts is placed before GL Accounts - Employee here, so child order
      // differs from the numbering of the definitions above.
      nodeDefinition4.Children.Add(nodeDefinition15);
      nodeDefinition4.Children.Add(nodeDefinition14);
      nodeDefinition4.Children.Add(nodeDefinition16);
      nodeDefinition4.Children.Add(nodeDefinition17);
      this.Nodes.Add(nodeDefinition4);
      // Assign Tax Fields is the only child of Taxes.
      nodeDefinition8.Children.Add(nodeDefinition19);
      this.Nodes.Add(nodeDefinition8);
      // Field Order and Setup Complete are added last and stay top-level leaves.
      this.Nodes.Add(nodeDefinition3);
      this.Nodes.Add(nodeDefinition2);
    }
  }
}
