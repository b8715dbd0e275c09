/*
 * Reads and writes string and boolean settings in an ini file through the Win32 private-profile
 * functions. BaseConfigFile holds the file path and the typed helpers, and ConfigFile points that
 * path at config.ini and wraps fixed keys in the PEP and TRIAL sections. Booleans are written as
 * TRUE or FALSE and read back ignoring case, where TRUE or 1 counts as true. A write first creates
 * the file if it is missing. A read returns the caller's default when the file is absent.
 */
namespace Sage.Zenvato.Common
{
    using System;
    using System.IO;
    using System.Text;
    using Microsoft.Win32;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.InterOp.Managed;

    /// <summary>
    /// Settings in config.ini directly under ZenvatoPaths.DataPath. No separator is added, so
    /// DataPath must end with one.
    /// </summary>
    public class ConfigFile: BaseConfigFile
	{
        private const string csConfigFileName					= "config.ini";
        private const string csConfigFilePEPSection				= "PEP";
        private const string csConfigFilePEPDontShowValue       = "DontShowPEPInvites";
        private const string csConfigFilePEPCollectValue        = "CollectPEPData";
        private const string csConfigFileLastUploadDateKey      = "LastUploadDate";
        private const string csConfigFileConvertedFromQuickbooksKey = "ConvertedFromQuickbooks";
        private const string csConfigFileIndustrySelectedKey    = "IndustrySelected";
        private const string csConfigFileIndustrySelectedValue  = "Quickbooks conversion";
        private const string csConfigFileQBVersionKey           = "QBVersion";

        private const string csConfigFileTrialSection               = "TRIAL";
        private const string csConfigFileTrialCampaignDontShow      = "bShowTrialCampaign";
        private const string csConfigFileTrialbIsCanceled           = "bIsCanceled";

		public ConfigFile():base()
		{
			m_sConfigIniFile = ZenvatoPaths.DataPath + csConfigFileName;
		}


        public void SetPEPConvertedFromQuickbooks( string sSection, string sVersion )
        {
            string sSectionValue;
            // The three keys go under the encrypted form of sSection, not the plain name, so any
            // reader must encrypt the section name the same way to find them.
            sSectionValue = Encryption.EncodeAndEncrypt( sSection, EncryptionLevel.Standard, InterOpEncyptionString.InterOpGetEPW(13, 11) );

            SetBoolValue( sSectionValue, csConfigFileConvertedFromQuickbooksKey, true );
            SetStringValue( sSectionValue, csConfigFileQBVersionKey, sVersion );
            // IndustrySelected is always set to the fixed text "Quickbooks conversion".
            SetStringValue( sSectionValue, csConfigFileIndustrySelectedKey, csConfigFileIndustrySelectedValue );
        }

        public void SetPEPCollectData( bool bShow )
        {
            SetBoolValue( csConfigFilePEPSection, csConfigFilePEPCollectValue, bShow );
        }

        public bool GetPEPCollectData()
        {
            // Reads false when the file or key is missing.
            return GetBoolValue( csConfigFilePEPSection, csConfigFilePEPCollectValue, false );
        }


        public void SetTrialCampaignData( bool bShow )
        {
            // Stores the flag as passed under the bShowTrialCampaign key.
            SetBoolValue( csConfigFileTrialSection, csConfigFileTrialCampaignDontShow, bShow );
        }

        public bool GetTrialCampaignData()
        {
            // Unlike the other flags, this one reads true when the file or key is missing.
            return GetBoolValue( csConfigFileTrialSection, csConfigFileTrialCampaignDontShow, true );
        }

        public void SetTrialIsCanceled( bool bIsCanceled )
        {
            SetBoolValue( csConfigFileTrialSection, csConfigFileTrialbIsCanceled, bIsCanceled );
        }

        public bool GetTrialIsCanceled()
        {
            // Reads false when the file or key is missing.
            return GetBoolValue( csConfigFileTrialSection, csConfigFileTrialbIsCanceled, false );
        }

	}

    public class BaseConfigFile
    {
        /// <summary>
        /// Set by the derived constructor; every helper reads and writes this one file.
        /// </summary>
        protected string m_sConfigIniFile;

        protected void SetStringValue(string sSection, string sKey, string sValue )
        {
            // Necessary because of an apparent limitation in Win32 (Regsvr32. Yuk.)
            if ( !File.Exists( m_sConfigIniFile ) )
            {
                // Creates an empty file and closes the handle at once, so the profile write can
                // open it.
                File.CreateText( m_sConfigIniFile ).Close();
            }

            DALRONO.RALNONO.Framework.Common.Win32.WritePrivateProfileString(sSection, sKey, sValue, m_sConfigIniFile);
        }

        protected void SetBoolValue(string sSection, string sKey, bool bValue )
        {
            string sVal;
            if ( bValue )
                sVal = "TRUE";
            else
                sVal = "FALSE";

            SetStringValue(sSection, sKey, sVal );
        }

        protected string GetStringValue(string sSection, string sKey, string sDefault )
        {
            string sVal = sDefault;

            if (File .Exists(m_sConfigIniFile ))
            {
                // Values longer than the 255-character buffer come back truncated.
                StringBuilder sb = new StringBuilder(255);
                // Passing sDefault makes a missing key or section return the default instead of an
                // empty string.
                DALRONO.RALNONO.Framework.Common.Win32.GetPrivateProfileString(sSection, sKey, sDefault, sb, 255, m_sConfigIniFile);
                sVal = sb.ToString();
            }

            return sVal;
        }

        protected bool GetBoolValue(string sSection, string sKey, bool bDefault )
        {
            string sDefault;
            if ( bDefault )
                sDefault = "TRUE";
            else
                sDefault = "FALSE";

            string sVal = GetStringValue( sSection, sKey, sDefault );
            // Upper-casing lets "true" or "True" match. For example, "1" reads as true, while
            // "yes" or an empty value reads as false.
            sVal = sVal.ToUpper();
            return (sVal == "TRUE" || sVal == "1");
        }

    }
}
