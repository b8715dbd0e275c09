using System;
using System.Linq;
using System.Windows.Forms;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.Zenvato.BelviVan.UI;
using Sage.Zenvato.UI.Controls;
using Xunit;

// The set-up wizard (under Xvfb), walked as the user does: from the introduction to the company
// page, whose Next links the company to the chosen service business.
[Collection("LinkedCompany")]
public class WizardTests
{
    public WizardTests(LinkedCompany company)
    {
    }

    [Fact]
    public void WizardLinksTheCompanyToTheChosenServiceBusiness()
    {
        var controller = new SetupBelviVanController(new BelviVanOAuth { AccessToken = "access-token-of-a-signed-in-user" });
        controller.LoadCompanyList();

        using (var wizard = new SetupBelviVanWizard(controller))
        {
            wizard.Show();
            Application.DoEvents();
            var pages = (Wizard)wizard.Controls.Find("wizard1", true).Single();
            pages.Button2.PerformClick();
            var companies = (ComboBox)wizard.Controls.Find("m_comboCompanyList", true).Single();
            Assert.Equal("Bellwether Garden Supply", companies.Text);
            pages.Button2.PerformClick();
            Assert.Equal((int)SetupBelviVanWizard.BelviVanCompanySharePageIDs.SetupAccountsPageControl, pages.Index);
        }

        Assert.Equal(controller.Companies.Single().GUID.ToString(), new BelviVanSystemPreferences().Company);
    }
}
