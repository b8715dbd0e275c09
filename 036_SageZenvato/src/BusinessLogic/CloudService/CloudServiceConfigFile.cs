using System;
using System.IO;
using System.Collections.Generic;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.BusinessLogic.CloudService
{
  /// <summary>
  /// Each setting is read from csconfig.ini once per area. It is then cached for the singleton's
  /// life, so later edits to the file are not seen.
  /// </summary>
  public class CloudServiceConfigFile : ConfigFile
  {
    /// <summary>
    /// file name for the configuration settings
    /// </summary>
    private const string CONFIG_FILENAME = "csconfig.ini";

    /// <summary>
    /// Configuration settings
    /// </summary>
    private const string ADMIN_REQUIRED_ROLE_KEY = "AdminRequiredRole";
    private const string EMAIL_ENFORCED_KEY = "EmailEnforced";
    private const string EXPIRY_ONLYCE_KEY = "ExpiryOnlyCE";
    private const string ALA_SUPPORT_KEY = "ALASupport";
    private const string OTHER_AREA = "Other";

    /// <summary>
    /// Default values
    /// </summary>
    private static readonly CloudServiceModel.CloudRole AdminRequiredRoleDefault = CloudServiceModel.CloudRole.CloudOwner;
    private static readonly bool EmailEnforcedDefault = false;
    private static readonly bool ExpiryOnlyCEDefault = false;
    private Nullable<bool> m_AlaSupport = null;

    /// <summary>
    /// Holds referene to singleton.
    /// </summary>
    private static CloudServiceConfigFile ms_instance = null;

    /// <summary>
    /// Gets the singleton instance.
    /// </summary>
    public static CloudServiceConfigFile Instance
    {
      get
      {
        // Created on first access, and then reused for every later call.
        if (null == ms_instance)
        {
          ms_instance = new CloudServiceConfigFile();
        }

        return ms_instance;
      }
    }

    private Dictionary<string, CloudServiceModel.CloudRole> m_adminRequiredRoleByArea
      = new Dictionary<string, CloudServiceModel.CloudRole>();
    private Dictionary<string, bool> m_emailEnforcedByArea
      = new Dictionary<string, bool>();
    private Dictionary<string, bool> m_expiryOnlyCEbyArea
      = new Dictionary<string, bool>();


    /// <summary>
    /// Private constructor. Callers should use the Instance property.
    /// </summary>
    private CloudServiceConfigFile()
    {
      // The file path is fixed here, at construction.
      m_sConfigIniFile = Path.Combine(Win32.GetLongPathName(ZenvatoPaths.DataPath), CONFIG_FILENAME);
    }

    /// <summary>
    /// Gets the adminRequiredRole value.
    /// </summary>
    /// <param name="area">The area to query.</param>
    /// <returns>The cached or persisted adminRequiredRole.</returns>
    internal CloudServiceModel.CloudRole AdminRequiredRole(string area)
    {
      // A null area makes ContainsKey throw ArgumentNullException. Otherwise each area is read
      // once.
      if (!m_adminRequiredRoleByArea.ContainsKey(area))
      {
        try
        {
          // The role is stored as integer text, so the default is passed as CloudOwner's numeric
          // value. Any read or parse failure caches the default. An integer with no matching
          // CloudRole member is still cast and cached as is.
          string defaultValue = ((int)AdminRequiredRoleDefault).ToString();
          m_adminRequiredRoleByArea[area] 
            = (CloudServiceModel.CloudRole)(Convert.ToInt32(GetStringValue(area, ADMIN_REQUIRED_ROLE_KEY, defaultValue)));
        }
        catch
        {
          m_adminRequiredRoleByArea[area] = AdminRequiredRoleDefault;
        }
      }
      return m_adminRequiredRoleByArea[area];
    }

    /// <summary>
    /// Determines if Account load ALA config setting eanbled.
    /// </summary>
    /// <returns>Whether or not is enabled.</returns>
    public bool IsALASupportEnabled()
    {
      // ALA support is read from the "Other" section for every caller. The nullable field lets a
      // false result stay cached.
      if (!this.m_AlaSupport.HasValue)
      {
        try
        {
          m_AlaSupport = GetBoolValue(OTHER_AREA, ALA_SUPPORT_KEY, false);
        }
        catch
        {
          m_AlaSupport = false;
        }
      }
      return m_AlaSupport.Value;
    }

    /// <summary>
    /// Gets the emailEnforced value.
    /// </summary>
    /// <param name="area">The area to query.</param>
    /// <returns>The cached or persisted emailEnforced.</returns>
    internal bool IsEmailEnforced(string area)
    {
      // A failed read caches false for that area, so it is not retried.
      if (!m_emailEnforcedByArea.ContainsKey(area))
      {
        try
        {
          m_emailEnforcedByArea[area] = GetBoolValue(area, EMAIL_ENFORCED_KEY, EmailEnforcedDefault);
        }
        catch
        {
          m_emailEnforcedByArea[area] = EmailEnforcedDefault;
        }
      }
      return m_emailEnforcedByArea[area];
    }

    /// <summary>
    /// Gets the expiryOnlyCE value.
    /// </summary>
    /// <param name="area">The area to query.</param>
    /// <returns>The cached or persisted expiryOnlyCE.</returns>
    public bool ExpiryOnlyCE(string area)
    {
      // A failed read caches false for that area, so it is not retried.
      if (!m_expiryOnlyCEbyArea.ContainsKey(area))
      {
        try
        {
          m_expiryOnlyCEbyArea[area] = GetBoolValue(area, EXPIRY_ONLYCE_KEY, ExpiryOnlyCEDefault);
        }
        catch
        {
          m_expiryOnlyCEbyArea[area] = ExpiryOnlyCEDefault;
        }
      }

      return m_expiryOnlyCEbyArea[area];
    }
  }
}
