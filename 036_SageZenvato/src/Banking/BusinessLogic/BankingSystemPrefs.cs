/*
 * Gives the shared cloud preference base class its Banking Cloud settings. Each override returns
 * one fixed value: the preference key names for the organization id, company id, admin email and
 * access signing key, plus the cloud system label, log category and preference category. No state
 * or behaviour is added beyond these values.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.BankingCloud.Client.Interfaces;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.Banking.BusinessLogic
{
  /// <summary>
  /// Stores Banking System Preferences information.
  /// </summary>
  public class BankingSystemPrefs : CloudSystemPreferences, IKeyStorage
	{
    /// <summary>
    /// The overrides below return these strings, so changing one changes the key name the base
    /// class is given for that setting.
    /// </summary>
    private const string ORGANIZATION_KEY = "BankingCloudOrganizationId";
    private const string COMPANY_KEY = "BankingCloudCompanyId";
    private const string ADMIN_EMAIL_KEY = "BankingCloudAdminEmail";
    private const string ACCESS_SIGNING_KEY = "BankingCloudAccessProviderKey";
    private const string CLOUD_SYSTEM = "Banking Cloud";

    public BankingSystemPrefs()
      : base()
    {
    }

    protected override string OrganizationKey => ORGANIZATION_KEY;

    protected override string CompanyKey => COMPANY_KEY;

    protected override string AdminEmailKey => ADMIN_EMAIL_KEY;

    protected override string AccessSigningKey => ACCESS_SIGNING_KEY;

    protected override LogFile.LogCategory LogFileCategory => LogFile.LogCategory.BankingCloud;

    protected override string CloudSystem => CLOUD_SYSTEM;

    protected override SystemPreferenceCategoryType CategoryType => SystemPreferenceCategoryType.BankingCloud;

  }
}
