/*
 * Reads and writes keys of one .INI file through the Win32 private-profile functions; the file's
 * path is fixed at construction.
 */
namespace Sage.Zenvato.Common
{
	using System;
    using System.Text;

    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.Common.Collections;

	/// <summary>
	/// Reads and writes values of an .INI file.
	/// </summary>
	public class IniFile
	{
		public IniFile(string path)
		{
			m_iniPath = path;
		}

		#region Public Methods

		public bool WriteValue(string Section, string Key, string Value)
		{
			// A zero API result throws below, so this method never returns false.
			bool bSuccess = DALRONO.RALNONO.Framework.Common.Win32.WritePrivateProfileString(Section, Key, Value, m_iniPath) != 0;

			if (!bSuccess)
			{
				throw new System.Exception("Failed writing to ini file: " + m_iniPath);
			}

			return bSuccess;
		}

		public string ReadValue(string Section, string Key, string defaultValue)
		{
			StringBuilder sb = new StringBuilder(255);

			// Values longer than the 255-character buffer come back truncated, and a missing key
			// yields defaultValue.
			DALRONO.RALNONO.Framework.Common.Win32.GetPrivateProfileString(Section, Key, defaultValue, sb, 255, m_iniPath);

			return sb.ToString();
		}

		public bool GetSection(string Section)
		{
			StringBuilder sb = new StringBuilder(255);

			// A null key makes the API list the section's key names, so a non-empty result means
			// the section exists and holds at least one key.
			DALRONO.RALNONO.Framework.Common.Win32.GetPrivateProfileString(Section, (string)null, "", sb, 255, m_iniPath);

			string sLength = sb.ToString();

			return sLength.Length > 0;
		}


		#endregion

		#region Private Data Members
		
		private string m_iniPath;	// Path to where .INI file is located 
		#endregion


	}
}
