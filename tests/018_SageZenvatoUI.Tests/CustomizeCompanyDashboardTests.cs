using System.Linq;
using System.Windows.Forms;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI.Dashboard;
using Sage.Zenvato.UI.Dashboard.Forms;
using Xunit;

public class CustomizeCompanyDashboardTests
{
    static DashboardSettings Settings()
    {
        var settings = new DashboardSettings();
        settings.AvailableItems.Add(new DashboardSettingsModuleInfo(DashboardModuleType.CompanyInformation));
        settings.AvailableItems.Add(new SystemCheckDashboardSettingsModuleInfo());
        settings.AvailableItems.Add(new DataIntegrityDashboardSettingsModuleInfo());
        settings.CurrentItems.Add(new DashboardSettingsModuleInfo(DashboardModuleType.CompanyInformation));
        settings.CurrentItems.Add(new SystemCheckDashboardSettingsModuleInfo { ShowDiskSpaceCheck = false });
        return settings;
    }

    // The job: the dashboard's sections are chosen in the dialog and OK writes them back, in place.
    [Fact]
    public void OkRebuildsTheShownSectionsFromTheBoxes()
    {
        var settings = Settings();
        using (var dialog = new CustomizeCompanyDashboard(settings))
        {
            Assert.False(Ui.Find<CheckBox>(dialog, "m_checkBoxBackupAndRestore").Enabled);
            Assert.False(Ui.Find<CheckBox>(dialog, "m_checkBoxDiskSpaceCheck").Checked);
            var result = Ui.ShowModal(dialog, () =>
            {
                Ui.Find<CheckBox>(dialog, "m_checkBoxCompanyInformation").Checked = false;
                Ui.Find<CheckBox>(dialog, "m_checkBoxDataIntegrity").Checked = true;
                Ui.Find<CheckBox>(dialog, "m_checkBoxInternalAccReview").Checked = false;
                Ui.Find<Button>(dialog, "m_btnOK").PerformClick();
            });
            Assert.Equal(DialogResult.OK, result);
        }
        var items = settings.CurrentItems.Cast<DashboardSettingsModuleInfo>().ToList();
        Assert.Equal(new[] { (int)DashboardModuleType.SystemHardwareCheck, (int)DashboardModuleType.DataIntegrity }, items.Select(i => i.ModuleType));
        var system = (SystemCheckDashboardSettingsModuleInfo)items[0];
        Assert.True(system.ShowMemoryCheck && !system.ShowDiskSpaceCheck && system.ShowZenvatoUpdatesCheck);
        var integrity = (DataIntegrityDashboardSettingsModuleInfo)items[1];
        Assert.True(integrity.ShowDataVerification && !integrity.ShowInternalAccountingReview);
        Assert.NotSame(settings.AvailableItems[2], items[1]);
    }

    // Clearing the last System Check option clears the section; Cancel leaves the settings alone.
    [Fact]
    public void ClearingEveryCheckDropsSystemCheckAndCancelKeepsTheSettings()
    {
        var settings = Settings();
        using (var dialog = new CustomizeCompanyDashboard(settings))
        {
            Ui.Find<CheckBox>(dialog, "m_checkBoxMemoryCheck").Checked = false;
            Ui.Find<CheckBox>(dialog, "m_checkBoxZenvatoUpdates").Checked = false;
            Assert.False(Ui.Find<CheckBox>(dialog, "m_checkBoxSystemHardwareCheck").Checked);
            Assert.False(Ui.Find<CheckBox>(dialog, "m_checkBoxMemoryCheck").Enabled);
            var result = Ui.ShowModal(dialog, () => Ui.Find<Button>(dialog, "m_btnCancel").PerformClick());
            Assert.Equal(DialogResult.Cancel, result);
        }
        Assert.Equal(2, settings.CurrentItems.Count);
    }
}
