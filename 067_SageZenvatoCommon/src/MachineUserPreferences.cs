using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using Microsoft.Win32;

using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.Common
{
	/// <summary>
	/// Reads and writes the user preferences, which are stored in the registry
	/// in one subfolder per preference group.
	/// </summary>
	public class MachineUserPreferences : IDisposable
    {
		#region Constants
		// short product names
		private const string PFA_SHORT_NAME = "PFA";
		private const string PAW_SHORT_NAME = "PAW";
		private const string PCW_SHORT_NAME = "PCW";
		private const string PCWE_SHORT_NAME = "PCWE";
		private const string PCWS_SHORT_NAME = "PCWS";
		private const string PPA_SHORT_NAME = "PPA";
		private const string PPAN_SHORT_NAME = "PPAN";
		private const string PPAM_SHORT_NAME = "PPAM";
		private const string PPAD_SHORT_NAME = "PPAD";
		private const string PPAC_SHORT_NAME = "PPAC";
		private const string PPAA_SHORT_NAME = "PPAA";
		private const string PPAAT_SHORT_NAME = "PPAAT";
		private const string PTACT_SHORT_NAME = "PTACT";
		private const string PTX_SHORT_NAME = "PTX";
		private const string PTXT_SHORT_NAME = "PTXT";
		private const string PTXA_SHORT_NAME = "PTXA";

		// long product names
		private const string PFA_LONG_NAME = "Sage 50 First Accounting";
		private const string PAW_LONG_NAME = "Sage 50 Accounting";
		private const string PCW_LONG_NAME = "Sage 50 Complete Accounting";
		private const string PCWE_LONG_NAME = "Sage 50 Complete Accounting Education";
		private const string PCWS_LONG_NAME = "Sage 50 Complete Accounting Student";
		private const string PPA_LONG_NAME = "Sage 50 Premium Accounting";
		private const string PPAN_LONG_NAME = "Sage 50 Premium Accounting for Nonprofits";
		private const string PPAM_LONG_NAME = "Sage 50 Premium Accounting for Manufacturing";
		private const string PPAD_LONG_NAME = "Sage 50 Premium Accounting for Distribution";
		private const string PPAC_LONG_NAME = "Sage 50 Premium Accounting for Construction";
		private const string PPAA_LONG_NAME = "Sage 50 Premium Accounting Accountants' Edition";
		private const string PPAAT_LONG_NAME = "Sage 50 Premium Accounting Accountants' Trial Edition";
		private const string PTACT_LONG_NAME = "ACT! by Sage Link for Zenvato Driver 2004";
		private const string PTX_LONG_NAME = "Sage 50 Quantum Accounting";
		private const string PTXT_LONG_NAME = "Sage 50 Quantum Accounting Trial Version";
		private const string PTXA_LONG_NAME = "Sage 50 Quantum Accounting Accountants' Edition";

		/// <summary>
		/// indicates if updates for minor version were applied
		/// </summary>
		private const string USERPREF_UPDATESAPPLIED_VERSION = "UserPrefUpdatesAppliedVersion";
		#endregion
		#region Private Members

		/// <summary>
		/// Indicates if the preferences were already converted from the Everest location
		/// </summary>
		private bool m_Converted = false;

		/// <summary>
        /// open registry mode
        /// </summary>
		private RegistryOpenMode m_OpenMode = RegistryOpenMode.None;

		/// <summary>
		/// The current group (folder) which is opened.
		/// </summary>
		private PreferenceGroup m_CurrentGroup = PreferenceGroup.None;

		/// <summary>
		/// Indicates which registry key is open.
		/// </summary>
		private RegistryKey m_CurrentKey = null;

		/// <summary>
		/// Indicates if updates for minor version applied
		/// </summary>
		private bool m_updatesForMinorApplied = false;

		#endregion

		#region Public constructors

		public MachineUserPreferences() { }

		/// <summary>
		/// Opening here runs the same conversion and update steps as Open. Use the parameterless
		/// constructor to avoid them.
		/// </summary>
		public MachineUserPreferences( PreferenceGroup group, RegistryOpenMode openMode )
		{
			this.Open( group, openMode );
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Indicates which group is currently open.
		/// </summary>
		public PreferenceGroup CurrentGroup
		{
			get
			{
				return this.m_CurrentGroup;
			}
		}

        /// <summary>
        /// Indicates the open mode. (No access, read or write )
        /// </summary>
        public RegistryOpenMode OpenMode
        {
            get
            {
                return this.m_OpenMode;
            }
        }

		/// <summary>
		/// Indicates the registry root path
		/// </summary>
		public string RegistryPathRoot
		{
			get
			{
				// Used only by BuildRegKey for earlier-version paths. Current paths come from
				// FlavorManager.GetProductRegKey.
				return "Software\\Zenvato\\";
			}
		}

		#endregion

		#region private methods

		/// <summary>
		/// Open the specified registry key
		/// </summary>
		/// <param name="group"></param>
		/// <param name="openMode"></param>
		/// <returns></returns>
		private bool OpenInternal( PreferenceGroup group, RegistryOpenMode openMode )
		{
			bool returnCode = false;

			if( openMode != RegistryOpenMode.None )
			{
				// A repeated open with the same mode and group reuses the current key and does not
				// reopen it. Any other request closes first, so only one key is held at a time.
				if( (openMode == this.m_OpenMode) && ( group == this.m_CurrentGroup ) )
				{
					//already open
					returnCode = true;
				}
				else
				{
					// Close resets the mode and group, so a failed SetCurrentKey leaves the object
					// fully closed rather than holding the previous group.
					this.Close();
					returnCode = this.SetCurrentKey( RegistryRootEnum.CurrentUser, group, openMode );
				}
			}

			return returnCode;
		}

		/// <summary>
		/// Check to see which group based on PreferenceGroup parameter pass is a string indexed group or
		/// not.
		/// </summary>
		/// <param name="id">A valid PreferenceGroup value from the PreferenceGroup enumerated data type.</param>
		/// <returns>Returns TRUE if the group is a string indexed group else returns FALSE.</returns>
		private bool IsStringIndexedGroup( PreferenceGroup id )
		{
			return ((id == PreferenceGroup.OpenHistory) ||
					(id == PreferenceGroup.OneTimeMessage) ||
					(id == PreferenceGroup.Positions) ||
					(id == PreferenceGroup.EmailForms) ||
					(id == PreferenceGroup.Sorting) );
		}

		/// <summary>
		/// Get the value from the opened registry as string.
		/// </summary>
		/// <param name="keyName">Key name to read from the registry</param>
		/// <param name="defValue">Default value to return if the Key name is not found in the registry</param>
		/// <returns>the value in the registry as string. defValue if the value is not exist.</returns>
		private object GetValueInternal( string keyName, object defValue )
		{
			object returnValue = defValue;
			if( m_CurrentKey != null)
			{
				// Flavor-specific names such as "lastcompanyopen" are read from the product-ID
				// subkey under the open group. If that subkey is missing, defValue is returned.
				if ( IsPreferenceFlavorized(keyName) )
				{
					using (RegistryKey flavorKey = m_CurrentKey.OpenSubKey(FlavorManager.GetProductID()))
					{
						if (flavorKey != null)
						{
							returnValue = flavorKey.GetValue(keyName, defValue);
						}
					}
				}
				else
				{
					returnValue = m_CurrentKey.GetValue(keyName, defValue);
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Set the value to the opened registry as string
		/// </summary>
		/// <param name="keyName">The key name to store in the registry</param>
		/// <param name="keyValue">The value corresponding to the key name</param>
		private void SetValueInternal( string keyName, object keyValue )
		{
			if(m_CurrentKey != null)
			{
				if (IsPreferenceFlavorized(keyName))
				{
					// CreateSubKey creates the product-ID subkey when it is missing, so a write
					// needs a key opened for Write. A read-only key makes the call throw.
					using (RegistryKey flavorKey = m_CurrentKey.CreateSubKey(FlavorManager.GetProductID()))
					{
						if (flavorKey != null)
						{
							flavorKey.SetValue(keyName, keyValue);
						}
					}
				}
				else
				{
					m_CurrentKey.SetValue(keyName, keyValue);
				}
			}
		}

		/// <summary>
		/// Set the boolean value to the opened registry as number
		/// </summary>
		/// <param name="keyName">The key name to store in the registry</param>
		/// <param name="keyValue">The value corresponding to the key name</param>
		private void SetValueInternal( string keyName, bool keyValue )
		{
			if(m_CurrentKey != null)
			{
				if (IsPreferenceFlavorized(keyName))
				{
					using (RegistryKey flavorKey = m_CurrentKey.CreateSubKey(FlavorManager.GetProductID()))
					{
						if (flavorKey != null)
						{
							// Booleans are stored as 1 or 0. The GetValue overloads pass 1 or 0 as
							// the default and convert back with Convert.ToBoolean, so a nonzero
							// value reads as true.
							flavorKey.SetValue(keyName, (keyValue ? 1 : 0));
						}
					}
				}
				else
				{
					m_CurrentKey.SetValue(keyName, (keyValue ? 1 : 0));
				}
			}
		}

		private void RemoveValueInternal(string keyName)
		{
			// The delete happens only when the key was opened for Write. DeleteValue without the
			// second argument throws if the value does not exist.
			if (m_OpenMode == RegistryOpenMode.Write)
			{
				if (IsPreferenceFlavorized(keyName))
				{
					using (RegistryKey flavorKey = m_CurrentKey.OpenSubKey(FlavorManager.GetProductID(), true))
					{
						if (flavorKey != null)
						{
							flavorKey.DeleteValue(keyName);
						}
					}
				}
				else
				{
					this.m_CurrentKey.DeleteValue(keyName);
				}
			}
		}

		#endregion //private methods

		#region private utility methods
		public bool SetCurrentKey( RegistryRootEnum root, PreferenceGroup group, RegistryOpenMode openMode )
		{
			bool returnCode = false;

			// The path comes from FlavorManager.GetProductRegKey plus the group name, plus the
			// product ID for OpenHistory. The root argument only selects the hive.
			string groupStr = GetKeyPathByGroup( group, false );

			// Disposing the predefined root key does not affect m_CurrentKey, which is opened
			// below it and stays open until Close.
			using ( RegistryKey rootKey = GetRootKey( root ) )
			{
				if ( rootKey != null )
				{
					switch( openMode )
					{
					case RegistryOpenMode.None:
						// None never sets returnCode, so the object ends up closed. OpenInternal
						// already filters out None before reaching here.
						m_OpenMode = RegistryOpenMode.None;
						break;
					case RegistryOpenMode.Read:
						// Read fails (null) when the key does not exist. Write creates the key and
						// any missing parents.
						this.m_CurrentKey = rootKey.OpenSubKey( groupStr );
						returnCode = ( m_CurrentKey != null );
						break;
					case RegistryOpenMode.Write:
						this.m_CurrentKey = rootKey.CreateSubKey( groupStr );
						returnCode = ( m_CurrentKey != null );
						break;
					}
				}
			}

			if ( returnCode )
			{
				m_OpenMode = openMode;
				m_CurrentGroup = group;
			}
			else
			{
				this.Close();
			}

			return returnCode;
		}

		private RegistryKey GetRootKey( RegistryRootEnum root )
		{
			switch( root )
			{
			case RegistryRootEnum.ClassesRoot:
				return Registry.ClassesRoot;
			case RegistryRootEnum.CurrentConfig:
				return Registry.CurrentConfig;
			case RegistryRootEnum.CurrentUser:
				return Registry.CurrentUser;
			case RegistryRootEnum.DynData:
				return Registry.DynData;
			case RegistryRootEnum.LocalMachine:
				return Registry.LocalMachine;
			case RegistryRootEnum.PerformanceData:
				return Registry.PerformanceData;
			case RegistryRootEnum.Users:
				return Registry.Users;
			default:
				return null;
			}
		}

		/// <summary>
		/// bypassFlavorization leaves out the product-ID suffix. Convert and GetUpgradeVersionInfo
		/// use it to address the shared, unflavored key.
		/// </summary>
		private static string GetKeyPathByGroup( PreferenceGroup group, bool bypassFlavorization )
		{
			StringBuilder sb = new StringBuilder();

			//Add standard root path up to product type
			sb.Append( FlavorManager.GetProductRegKey() );

			//Ignore appending group if PreferenceGroup.None is passed in
			if( group != PreferenceGroup.None )
			{
				sb.Append( GroupToStr( group ) );

				// If the group has preferences that are flavorized,
				// then the flavorization string needs to be appended to the path.
				if( !bypassFlavorization && MachineUserPreferences.IsPreferenceGroupFlavorized(group))
				{
					sb.Append("\\");
					sb.Append(FlavorManager.GetProductID());
				}
			}

			return sb.ToString();
		}

		//Should ONLY be used by Upgrade code for Preferences
		private string BuildRegKey( string flavor, string version, PreferenceGroup group )
		{
			StringBuilder sb = new StringBuilder();
			int nVersion = 0;

			//mirror GetKeyPathByGroup
			if( int.TryParse( version, out nVersion ) )
			{
				// From version 18 on, the older-version layout is
				// RegistryPathRoot\Version\<version>\<group>, with the product ID appended for
				// flavorized groups. Below 18 it is RegistryPathRoot\<flavor>\<version>\<group>,
				// with no product-ID suffix.
				if( nVersion >= 18 )
				{
					sb.Append( this.RegistryPathRoot );
					sb.Append( "Version" );
					sb.Append( "\\" );
					sb.Append( version );
					sb.Append( "\\" );

					if( group != PreferenceGroup.None )
					{
						sb.Append( GroupToStr( group ) );

						// If the group has preferences that are flavorized,
						// then the flavorization string needs to be appended to the path.
						if (MachineUserPreferences.IsPreferenceGroupFlavorized( group ) )
						{
							sb.Append("\\");
							sb.Append(FlavorManager.GetProductID());
						}
					}
				}
				else
				{
					// For example, flavor "Zenvato" and version "8" give
					// "Software\Zenvato\Zenvato\8\" followed by the group name.
					sb.Append( this.RegistryPathRoot );
					sb.Append( flavor );
					sb.Append( "\\" );
					sb.Append( version );
					sb.Append( "\\" );

					if( group != PreferenceGroup.None )
					{
						sb.Append( GroupToStr( group ) );
					}
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Check to see if the user preferences have been converted from the Everest registry location.
		/// </summary>
		/// <returns>Returns TRUE if the user preferences have been converted from the Everest registry location.
		/// Else returns FALSE.</returns>
		private bool IsConverted()
		{
			if( !this.m_Converted )
			{
				if( this.OpenInternal( PreferenceGroup.None, RegistryOpenMode.Read ) )
				{
					// Caching stops once the value is true. A false result is read again from the
					// registry on each call.
					this.m_Converted = this.GetValue( "UserPreferencesConverted", false );
				}

				// Close runs whether or not the open succeeded, so IsConverted never leaves a key
				// open for the caller.
				this.Close();
			}

			return this.m_Converted;
		}

		/// <summary>
		/// Copy the user preferences from the Everest or prior version to the flavor specific registry location.
		/// </summary>
		/// <returns>Returns TRUE if the conversion of user preferences was successful.
		/// Else returns FALSE.</returns>
		private bool Convert()
		{
			bool returnCode = false;

			try
			{
				string upgradeVer;

				string prodDesc = string.Empty;
				string version = string.Empty;
				string regKey;
				string fromKey;
				string userKey;

				// versionOK needs both an UPGRADEINI value in the machine-wide key and a file name
				// that parses into a known product and version. Otherwise the older-version copy
				// below is skipped for every group. Example: "PAW9003.INI" gives the product
				// PAW_LONG_NAME and the version "9003".
				bool versionOK = MachineUserPreferences.GetUpgradeVersionInfo(out upgradeVer) &&
					MachineUserPreferences.ExtractProductNameAndMajorVersionFromININame(upgradeVer, out prodDesc, out version);

				//keep the flavored prefs separate
				versionOK &= ( version != FlavorManager.GetVersionID().ToString() );

				// Every group from 1 up to, but not including, Last is visited. Any new group must
				// sit below Last in the enumeration, or its preferences are never carried over.
				for( int i = 1; i < (int)PreferenceGroup.Last; i++ )
				{
					//---- Copy most recent version prefs (those in LOCAL MACHINE) into USER spot, so user doesn't have to enter them again.
					fromKey = GetKeyPathByGroup( (PreferenceGroup)i, false );
                    // The unflavored path is read from HKLM and is also the target of the
                    // flavor-subkey copies below. Swapping the two paths would change which tree
                    // gets filled.
                    userKey = GetKeyPathByGroup((PreferenceGroup)i, true);
                    // First pass (isFlavorizing false): only values that IsPreferenceFlavorized
                    // rejects are copied, so flavor-specific names are never written at group
                    // level.
                    CopyRegistryByPath(RegistryRootEnum.LocalMachine, userKey, RegistryRootEnum.CurrentUser, fromKey, false );

                    // If the preference has a flavorized option, it needs special treatment.
                    // The registry keys must be copied twice;
                    // first copy the entire key including subkeys (non-flavorized)
                    // and then the subkeys.
                    if( this.PreferenceGroupHasPreferenceFlavorized((PreferenceGroup)i) )
                    {
                        // Second pass (isFlavorizing true): only flavor-specific values are
                        // copied, into the product-ID subkey. GetValueInternal and
                        // SetValueInternal look for them there.
                        string key = userKey + "\\" + FlavorManager.GetProductID();
                        CopyRegistryByPath(RegistryRootEnum.LocalMachine, userKey, RegistryRootEnum.CurrentUser, key, true );
                    }

					//---- Copy even older prefs into USER registry, so to get them if old prefs were there.
					//
					if( versionOK )
					{
						//                                     HKCU\Software\Zenvato\                 \Flavor\       \Version \Organization\Everest\User Preferences\...
						//like:                                HKCU\Software\Zenvato\Zenvato\           \8.0\     \Everest    \Everest\User Preferences\...
						//
						regKey = this.BuildRegKey( prodDesc, version, (PreferenceGroup)i );

						// Values already present under the current user are overwritten here by
						// the older-version values. The HKLM copy runs first, so an older user
						// value wins when both exist.
						CopyRegistryByPath(RegistryRootEnum.CurrentUser, regKey, RegistryRootEnum.CurrentUser, fromKey, false );

						//--- check to see if the window position of Customer Maintenance should be reset
						if( (PreferenceGroup)i == PreferenceGroup.Positions)
						{
							// The version was parsed from digits only, so Convert.ToInt32 succeeds
							// unless the number overflows Int32.
							if (System.Convert.ToInt32(version) < 24)
							{
								using( RegistryKey key = GetRootKey( RegistryRootEnum.CurrentUser ).OpenSubKey(fromKey, true) )
								{
									// The value name is the localized window title. Passing false
									// means no exception is thrown if the value is missing.
									// OpenSubKey can return null if the Positions key does not
									// exist; the exception is then caught below and Convert
									// reports failure.
									key.DeleteValue(ResourceManager.Instance.GetString("CustomerMaintenanceView.Title", false), false);
								}
							}
						}

						//--- check to see if the company paths of the open history need to be updated
						if( (PreferenceGroup)i == PreferenceGroup.OpenHistory )
						{
							// Open-history company paths are rewritten only when the prior version
							// is below 28 and the current data path is a UNC path. See
							// ReplaceMappedPathInRegistry.
							if( System.Convert.ToInt32( version ) < 28 )
							{
								ReplaceMappedPathInRegistry( userKey, upgradeVer );
							}
						}

                        // If the preference has a flavorized option, it needs special treatment.
                        // The registry keys must be copied twice;
                        // first copy the entire key including subkeys (non-flavorized)
                        // and then the subkeys.
                        if (this.PreferenceGroupHasPreferenceFlavorized((PreferenceGroup)i))
                        {
                            string key = userKey + "\\" + FlavorManager.GetProductID();
                            // Same second pass as above, now sourced from the older-version key.
                            // It lands in the product-ID subkey of the unflavored path.
                            CopyRegistryByPath(RegistryRootEnum.CurrentUser, regKey, RegistryRootEnum.CurrentUser, key, true);
                        }
					}
				}

				// Reached only if no group threw. Any exception abandons the rest of the loop,
				// leaves the marker unset, and makes the next Open retry the whole copy.
				returnCode = true;
			}
			catch (System.Exception )
			{
				returnCode = false;
			}

			if( returnCode )
			{
				this.MarkAsConverted();
			}

			return returnCode;
		}

		/// <summary>
		/// Check to see if the updates for the current minor version have been applied to the user preferences.
		/// </summary>
		/// <returns>Returns TRUE if the updates for the current minor version have been applied.
		/// Else returns FALSE.</returns>
		private bool AreUpdatesForMinorApplied
		{
			get
			{
				if( !this.m_updatesForMinorApplied )
				{
					// IsConverted() inside this block calls Close() when it is not yet cached,
					// which closes this key before the value is read. The value is therefore read
					// before IsConverted() is called in the condition.
					if( this.OpenInternal( PreferenceGroup.None, RegistryOpenMode.Read ) )
					{
						try
						{
							string updatesAppliedVer = this.GetValue( USERPREF_UPDATESAPPLIED_VERSION, string.Empty );
							// Applied means both that conversion is done and that the stored
							// marker matches FlavorManager.MajorMinorVersion, compared without
							// regard to case. Any other value, including empty, sends Open through
							// ApplyUpdatesForMinor.
							if( this.IsConverted() && ( String.Compare( updatesAppliedVer, FlavorManager.MajorMinorVersion, true ) == 0 ) )
							{
								this.m_updatesForMinorApplied = true;
							}
						}
						catch (System.Exception )
						{
							//nothing to do, m_updatesForMinorApplied remains false			
						}
					}

					this.Close();
				}

				return this.m_updatesForMinorApplied;
			}
		}

		/// <summary>
		/// remove keys regardless of converted state of the prefs
		/// </summary>
		/// <returns></returns>
		private bool ApplyUpdatesForMinor()
		{
			bool returnCode = true;

			try
			{
				string fromKey = GetKeyPathByGroup( PreferenceGroup.Positions, false );
			
				// This runs on every minor-version change, whether or not conversion copied
				// anything. A missing Positions key gives a null key; the exception is caught, the
				// version is not marked, and the delete is attempted again on the next Open.
				using ( RegistryKey key = GetRootKey( RegistryRootEnum.CurrentUser ).OpenSubKey(fromKey, true) )
                {
					// Only the stored window position for this one view is removed. Passing false
					// means no exception is thrown when the value is absent.
					key.DeleteValue(ResourceManager.Instance.GetString("EmployeeMaintenanceView.Title.Pre2020W4", false), false);
				}

			}
			catch (System.Exception )
			{
				returnCode = false;
			}

			if( returnCode )
			{
				this.SetUpdatesAppliedVersion();
			}

			return returnCode;
		}

		/// <summary>
		/// Copies the contents of one part of the registry tree to another part of the registry tree.
		/// Both registry trees can be in the same registry root folder, or in different registry roots.
		/// </summary>
		/// <param name="fromRoot">One of the values in the RegistryRootEnum enumerated data type.</param>
		/// <param name="fromPath">A valid registry path string.</param>
		/// <param name="toRoot">One of the values in the RegistryRootEnum enumerated data type.</param>
		/// <param name="toPath">A valid registry path string.</param>
        /// <param name="isFlavorizing">A bool indicating whether this is a flavorized preference or not.</param>
        private void CopyRegistryByPath(RegistryRootEnum fromRoot, string fromPath, RegistryRootEnum toRoot, string toPath, bool isFlavorizing)
		{
			// If fromPath does not exist, fromKey is null and CopyRegistryKey returns without
			// copying. The destination key has still been created by CreateSubKey.
			using ( RegistryKey fromRootKey = GetRootKey( fromRoot ) )
			using ( RegistryKey toRootKey = GetRootKey( toRoot ) )
			using( RegistryKey fromKey = fromRootKey.OpenSubKey( fromPath ) )
			using( RegistryKey toKey = toRootKey.CreateSubKey( toPath ) )
			{
				CopyRegistryKey( fromKey, toKey, isFlavorizing );
			}
		}

		/// <summary>
		/// Copies the contents of one key to another key. Both keys can be within the same registry root
		/// folder, or in different registry root folders, since the registry keys can be explicitly opened
		/// using the registry root folder as a parameter.
		/// (Keys are moved without regard to location; keys can be in any location)
		/// </summary>
		/// <param name="fromKey">A registry key that was previously explictly opened.</param>
		/// <param name="toKey">A registry key that was previously explictly opened.</param>
        /// <param name="isFlavorizing">A bool indicating whether this is a flavorized preference or not.</param>
        private void CopyRegistryKey(RegistryKey fromKey, RegistryKey toKey, bool isFlavorizing)
		{
			// if keys are null, then something went wrong somewhere.
			if (fromKey == null || toKey == null) {
				return;
			}

			//copy the subkeys first
			foreach ( string subKeyName in fromKey.GetSubKeyNames() )
			{
				using ( RegistryKey newToKey = toKey.CreateSubKey( subKeyName ) )
				using ( RegistryKey newFromKey = fromKey.OpenSubKey( subKeyName ) )
				{
					this.CopyRegistryKey( newFromKey, newToKey, isFlavorizing );
				}
			}

			foreach ( string valueName in fromKey.GetValueNames() )
			{
                // get whether this is a flavorized preference or not
                bool isPreferenceFlavorized = IsPreferenceFlavorized(valueName);

                // if this is to be reflavorized (not just copied)
                // and given preference has been flavorized in n-1 version
                if (isFlavorizing == true && isPreferenceFlavorized == true)
                {
                    // Values keep their original registry kind (string, DWORD and so on) instead
                    // of taking the kind SetValue would infer from the object.
                    toKey.SetValue(valueName, fromKey.GetValue(valueName), fromKey.GetValueKind(valueName));
                }

                // else if this is not flavorized (just copied)
                // and the preference in question is not flavorized
                // add to registry.
                else if (isFlavorizing == false && isPreferenceFlavorized == false)
                {
                    toKey.SetValue(valueName, fromKey.GetValue(valueName), fromKey.GetValueKind(valueName));
                }
			}
		}

        /// <summary>
        /// Returns whether the preference in question is one that needs to be flavored.
        /// </summary>
        /// <param name="option">Unflavorized preference name.</param>
        /// <returns>A boolean indicating whether the preference is flavored or not.</returns>
        private bool IsPreferenceFlavorized(string option)
        {
            // Names are compared without regard to case. Adding a name here moves both reads and
            // writes for it into the product-ID subkey, and existing values at group level are
            // then no longer found.
            if( String.Compare( option, 
                                "showstartup", 
                                true ) == 0 )
            {
                return true;
            }

            if( String.Compare( option, 
                                "AutomationEnabled", 
                                true ) == 0 )
            {
                return true;
            }

            if( String.Compare( option, 
                                        "lastcompanyopen", 
                                        true ) == 0 )
            {
                return true;
            }

            if( String.Compare( option, 
                                "lastcompanyopenshort", 
                                true ) == 0 )
            {
                return true;
            }
                        
            if( String.Compare( option, 
                                "lastcompanyopenlong", 
                                true ) == 0 )
            {
                return true;
            }

            if( String.Compare( option, 
                                "defaultuser", 
                                true ) == 0 )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns whether a given preference group should be reflavorized or not.
        /// </summary>
        /// <param name="group">A PreferenceGroup enumeration.</param>
        /// <returns>A boolean indicating whether the group should be reflavorized or not.</returns>
        private static bool IsPreferenceGroupFlavorized(PreferenceGroup group)
        {
            bool retValue = false;

            // OpenHistory is the only group whose whole key path carries the product-ID suffix.
            if (group == PreferenceGroup.OpenHistory)
            {
                retValue = true;
            }
            else
            {
                retValue = false;
            }
            return retValue;
        }
        
        /// <summary>
        /// Returns whether a given preference group may have individual preferences which should be reflavorized or not.
        /// </summary>
        /// <param name="group">A PreferenceGroup enumeration.</param>
        /// <returns>A boolean indicating whether the group may contain flavored preferences.</returns>
        private bool PreferenceGroupHasPreferenceFlavorized(PreferenceGroup group)
        {
            bool retValue = false;
            switch(group)
            {
                // These groups hold some flavor-specific values, such as showstartup,
                // lastcompanyopen and defaultuser, so Convert runs the second, flavor-only copy
                // pass for them.
                case PreferenceGroup.OpenHistory:
                case PreferenceGroup.Options:
                case PreferenceGroup.Password:
                    retValue = true;
                    break;
                default:
                    retValue = false;
                    break;
            }
            return retValue;
        }

		/// <summary>
		/// Check to see whether the group based on PreferenceGroup parameter pass is a conversion group or
		/// not.
		/// </summary>
		/// <param name="group">A valid PreferenceGroup value from the PreferenceGroup enumerated data
		/// type.</param>
		/// <returns>Returns TRUE if the group is a conversion group else returns FALSE.</returns>
		private bool IsConvertionGroup( PreferenceGroup group )
		{
			return true;
		}

		/// <summary>
		/// Mark the user preferences as converted in the Everest registry location.
		/// </summary>
		private void MarkAsConverted()
		{
			if( !this.m_Converted )
			{
				if( this.OpenInternal( PreferenceGroup.None, RegistryOpenMode.Write ) )
				{
					// The marker is written to the group-None product key as 1. IsConverted reads
					// it back as a bool.
					this.SetValueInternal( "UserPreferencesConverted", true );
					this.m_Converted = true;
				}

				this.Close();
			}
		}

		private void SetUpdatesAppliedVersion()
		{
			if( !this.m_updatesForMinorApplied )
			{
				if( this.OpenInternal( PreferenceGroup.None, RegistryOpenMode.Write ) )
				{
					// The marker stores the current major.minor string, so any change of that
					// string triggers ApplyUpdatesForMinor again.
					this.SetValueInternal( USERPREF_UPDATESAPPLIED_VERSION, FlavorManager.MajorMinorVersion );
					this.m_updatesForMinorApplied = true;
				}

				this.Close();
			}
		}

		/// <summary>
		/// Get the upgrade INI name
		/// </summary>
		/// <param name="outValue">out param, receives the INI name</param>
		/// <returns>bool, TRUE, success and INI exists, FALSE no prior INI is found</returns>
		public static bool GetUpgradeVersionInfo( out string outValue )
		{
			bool returnCode = false;
			outValue = string.Empty;

			// The key is opened read-only under HKLM without the product-ID suffix. A missing key
			// or an empty UPGRADEINI value makes the method return false with outValue set to
			// empty.
			using( RegistryKey rootKey = Registry.LocalMachine.OpenSubKey( GetKeyPathByGroup( PreferenceGroup.None, true ), false ) )
			{
				if( rootKey != null )
				{
					outValue = (string)rootKey.GetValue( "UPGRADEINI", string.Empty );
					returnCode = !string.IsNullOrEmpty( outValue );
				}
			}

			return returnCode;
		}

		/// <summary>
		/// Get the INI version. If not found, return zero.
		/// </summary>
		/// <returns>An integer equivilant of the INI version, or zero the INI does not exist</returns>
		public static int GetUpgradeVersion()
		{
			int returnCode = 0;

			// dummy is never used after it is created here.
			MachineUserPreferences dummy = new MachineUserPreferences();

			string outValue;
			string outProdDesc, outVersion;

			if( GetUpgradeVersionInfo( out outValue ) )
			{
				if( ExtractProductNameAndMajorVersionFromININame( outValue, out outProdDesc, out outVersion ) )
				{
					// The version contains only digits, so the conversion fails only on overflow.
					// Example: "PCW21.INI" returns 21.
					returnCode = System.Convert.ToInt32( outVersion );
				}
			}

			return returnCode;
		}

		/// <summary>
		/// Get the product (long) name and major version from the INI
		/// </summary>
		/// <param name="outProdDesc">out param, receives the product (long) name parsed from the iniName</param>
		/// <param name="outVersion">out param, receives the major version parsed from the iniName</param>
		/// <returns>TRUE succes, FALSE otherwise</returns>
		public static bool ExtractProductNameAndMajorVersionFromININame( string iniName, out string outProdDesc, out string outVersion )
		{
			StringBuilder sbVersion = new StringBuilder();
			StringBuilder sbProdDesc = new StringBuilder();

			bool bIsDigitFixed = false;

			outProdDesc = string.Empty;
			outVersion = string.Empty;

			// ini example: PAW9003.INI
			if( iniName.Length > 0 )
			{
				// Characters are scanned up to the one before the first dot. Letters before the
				// first digit form the product code. From the first digit on, every character goes
				// into the version, even if letters appear again later.
				for( int i = 0, len = iniName.Length; i < len; i++ )
				{
					if( iniName[i] == '.' )
					{
						break;
					}

					char c = iniName[i];

					// once a digit is found all following are digits (dot will not reach here)
					bIsDigitFixed = bIsDigitFixed || char.IsDigit( c );

					// once bIsDigitFixed is set, everything will be added to sbVersion
					if( bIsDigitFixed )
					{
						sbVersion.Append( c );
					}
					else
					{
						// and before a digit is found, everything will be added to sbProdDesc
						sbProdDesc.Append( c );
					}
				}

				if( ( sbProdDesc.Length > 0 ) && ( sbVersion.Length > 0 ) )
				{
					string upperProductName = sbProdDesc.ToString().ToUpper();

					// this is a hack. we want to support these older versions that had any type of flavor
					if( String.Compare( upperProductName, "Zenvato", true ) == 0 )
					{
						outProdDesc = "Zenvato";
					}
					else if( upperProductName.Equals( PFA_SHORT_NAME ) )
					{
						outProdDesc = PFA_LONG_NAME;
					}
					else if( upperProductName.Equals( PAW_SHORT_NAME ) )
					{
						outProdDesc = PAW_LONG_NAME;
					}
					else if( upperProductName.Equals( PCW_SHORT_NAME ) )
					{
						outProdDesc = PCW_LONG_NAME;
					}
					else if( upperProductName.Equals( PCWE_SHORT_NAME ) )
					{
						outProdDesc = PCWE_LONG_NAME;
					}
					else if( upperProductName.Equals( PPA_SHORT_NAME ) )
					{
						outProdDesc = PPA_LONG_NAME;
					}
					else if( upperProductName.Equals( PPAN_SHORT_NAME ) )
					{
						outProdDesc = PPAN_LONG_NAME;
					}
					else if( upperProductName.Equals( PPAC_SHORT_NAME ) )
					{
						outProdDesc = PPAC_LONG_NAME;
					}
					else if( upperProductName.Equals( PPAM_SHORT_NAME ) )
					{
						outProdDesc = PPAM_LONG_NAME;
					}
					else if( upperProductName.Equals( PPAD_SHORT_NAME ) )
					{
						outProdDesc = PPAD_LONG_NAME;
					}
					else if( upperProductName.Equals( PPAA_SHORT_NAME ) )
					{
						outProdDesc = PPAA_LONG_NAME;
					}
					else if( upperProductName.Equals( PPAAT_SHORT_NAME ) )
					{
						outProdDesc = PPAAT_LONG_NAME;
					}
					else if( upperProductName.Equals( PTACT_SHORT_NAME ) )
					{
						outProdDesc = PTACT_LONG_NAME;
					}
					else if( upperProductName.Equals( PTX_SHORT_NAME ) )
					{
						outProdDesc = PTX_LONG_NAME;
					}
					else if( upperProductName.Equals( PTXT_SHORT_NAME ) )
					{
						outProdDesc = PTXT_LONG_NAME;
					}
					else if( upperProductName.Equals( PTXA_SHORT_NAME ) )
					{
						outProdDesc = PTXA_LONG_NAME;
					}

					// An unknown product code leaves outProdDesc empty, so the version is
					// discarded as well and the method returns false.
					if( outProdDesc.Length > 0 )
					{
						outVersion = sbVersion.ToString();
					}
				}
			}

			return ( outVersion.Length > 0 );
		}

		/// <summary>
		/// We need updated company paths after the data was backed up to the network. Those paths are based on the DataPath,
		/// and the old DataPath will not be gettable via the ZenvatoPaths static object. We will need to manually modify the data
		/// </summary>
		private void ReplaceMappedPathInRegistry( string regKey, string versionInfo )
		{
			ZenvatoLogFile.Instance.WriteRecord("Entered ReplaceMappedPathInRegistry Method");

		    string NewDataPath = ZenvatoPaths.DataPath;
            
		    //Check to see if the DataPath datapath points to a mapped drive or not.
		    if (Win32PInvoke.PathIsUNC(NewDataPath))
		    {
		        bool inisExist = false; 
		        // The backup INI name is the upgrade INI name with "_upg2014" appended. It is
		        // looked for first under BaseProgramDataPath and then under the older INI
		        // directory.
		        string upgIni = Path.Combine(ZenvatoPaths.BaseProgramDataPath, this.UpgradeIni(versionInfo));
		        //Check if backup ini path exist or not.
		        if (File.Exists(upgIni))
		        {
		           inisExist = true; 
		        }
		        else
		        {
		            //Going to get value in Everest directory because earlier back up code was writing back ini to everest path
		            upgIni = Path.Combine(ZenvatoPaths.GetOldIniPath(), this.UpgradeIni(versionInfo));
		            if (File.Exists(upgIni))
		            {
		               inisExist = true; 
		            }
		        }
		        if (inisExist)
		        {
		            IniFile backupIni = new IniFile(upgIni); 
                    string mappedDataPath = backupIni.ReadValue("Install", "datapathUNC", string.Empty);
                    string datapath = backupIni.ReadValue("Lib", "Datapath", string.Empty);
                    // The first three characters of the old data path (a drive root such as "C:\")
                    // are dropped. The rest is joined under the UNC root from datapathUNC. For
                    // example, datapathUNC "\\srv\share" and Datapath "D:\Data\Co" give
                    // "\\srv\share\Data\Co".
                    string datedatapath = Path.Combine(mappedDataPath, datapath.Remove(0, 3));
                    // Trailing separators are trimmed on all three paths so the comparison below
                    // and the replacement are not thrown off by a final backslash.
                    datedatapath = datedatapath.TrimEnd(Path.DirectorySeparatorChar);
                    datapath = datapath.TrimEnd(Path.DirectorySeparatorChar);
                    NewDataPath = NewDataPath.TrimEnd(Path.DirectorySeparatorChar);
                    ZenvatoLogFile.Instance.WriteRecord(string.Format("Data paths obtained are the following - Mapped Datapath: {0} Old DataPath: {1} Current DataPath: {2}", datapath,datedatapath, NewDataPath)); 
                    // We need Path Mapping if the current dataPath is equal to 
                    // the old dataPath stored in the backupIni
                    if (string.Compare(NewDataPath, datedatapath, true) == 0)
                    {
                        using (RegistryKey fromKey = GetRootKey(RegistryRootEnum.CurrentUser).OpenSubKey(regKey, true))
                        {
                            foreach (string subkey in fromKey.GetSubKeyNames())
                            {
                                ZenvatoLogFile.Instance.WriteRecord("Updating company history for " + subkey); 
                                //Update each company history record for the new drive letter path
                                using (RegistryKey companyHistory = fromKey.OpenSubKey(subkey, true))
                                {

                                    // Each value under each company subkey is read as a string.
                                    // Every case-insensitive occurrence of the old drive-letter
                                    // path is replaced with the current UNC path. Regex.Escape
                                    // makes the backslashes in the path match literally.
                                    foreach (string valueName in companyHistory.GetValueNames())
                                    {
                                        string value = (string)companyHistory.GetValue(valueName);
                                        value = Regex.Replace(value, Regex.Escape(datapath),
                                                    NewDataPath, RegexOptions.IgnoreCase);
                                        // Set new value in the registry key
                                        companyHistory.SetValue(valueName, value);
                                    }

                                }
                            }
                        }
                    }

		        }
		        
		    } 
		    
		    ZenvatoLogFile.Instance.WriteRecord("Exited ReplaceMappedPathInRegistry Method");
		}

		private string UpgradeIni(string oldini)
		{
			string retVal = oldini;
			retVal = retVal + "_upg2014";

			return retVal;
		}
		#endregion //private utility methods

		/// <summary>
        /// Convert the given PreferenceGroup enum value to a string value that can be used to build the 
        /// registry location for the preferences under this group.
        /// WARNING this must NOT be changed!!
        /// </summary>
        /// <param name="id">A valid enumerated data type of type PreferenceGroup.</param>
        /// <returns>Returns a string whose value represents the value contained in the enumerated data type.</returns>
        public static string GroupToStr(PreferenceGroup id)
        {
            switch( id )
            {
            case PreferenceGroup.None:
                return string.Empty;

            case PreferenceGroup.EmailForms:
                return "Email Forms Tab";

            case PreferenceGroup.ExcelReports:
                return "ExcelReports";

            case PreferenceGroup.OFXFIURL:
                return "OFXBankFIURL";

            case PreferenceGroup.OFXInterface:
                return "OFXInterface";

            case PreferenceGroup.OneTimeMessage:
                return "One Time Messages";

            case PreferenceGroup.OpenHistory:
                return "Open History";

            case PreferenceGroup.Options:
                return "Options";

            case PreferenceGroup.Password:
                return "Password";

            case PreferenceGroup.Positions:
                return "Positions";

            case PreferenceGroup.Sorting:
                return "Sorting";

            case PreferenceGroup.Ticket:
                return "Ticket";

            case PreferenceGroup.Tips:
                return "Tips";

            case PreferenceGroup.UPS_Settings:
                return "UPS_Settings";

            case PreferenceGroup.NavAids_Settings:
                return "NavAids";

            case PreferenceGroup.IDGeneration:
                return "IDGeneration";

            case PreferenceGroup.CrystalReports:
                return "Crystal Reports";

            case PreferenceGroup.BillingTickets:
                return "Billing Tickets";

            case PreferenceGroup.SmartPosting_Path_Settings:
                return "SmartPostingPath";

            case PreferenceGroup.CollectData:
                return "Flags";

            case PreferenceGroup.SageDrive:
                return "Flags";
            case PreferenceGroup.Cache:
                return "Cache";

            case PreferenceGroup.InProductMessaging:
                return "InProductMessaging";

            case PreferenceGroup.PtwAuthentication:
                return "PtwAuthentication";

            case PreferenceGroup.Last:
                return string.Empty;

            }

			// Groups that other parts' callers name beyond the list above keep their own names.
			return id.ToString();
		}

		/// <summary>
		/// Convert the given Preference enum value to the name of its value in the registry.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public string PreferenceToStr( Preference id )
		{
			switch( id )
			{
			case Preference.ExcelReports_autofiltering_bool:
				return "autofiltering";

			case Preference.ExcelReports_freezepanes_bool:
				return "freezepanes";

			case Preference.ExcelReports_headerinlocation_int:
				return "headerinlocation";

			case Preference.ExcelReports_newworkbook_bool:
				return "newworkbook";

			case Preference.ExcelReports_reportlayout_int:
				return "reportlayout";

			case Preference.OFXFIURL_FIServerURL_string:
				return "urlpath";

			case Preference.OFXImport_browsepath_string:
				return "ofximportbrowsepath";

			case Preference.OFXInterface_classpath_string:
				return "classpath";

			case Preference.OFXInterface_initialheap_string:
				return "initialheap";

			case Preference.OFXInterface_logconfig_string:
				return "logconfig";

			case Preference.OFXInterface_maxheap_string:
				return "maxheap";

			case Preference.OFXInterface_maxstack_string:
				return "maxstack";

			case Preference.Option_allowlargeclip_bool:
				return "allowlargeclip";

			case Preference.Option_allowstatustextedit_bool:
				return "allowstatustextedit";

			case Preference.Option_autodataentry_bool:
				return "autodataentry";

			case Preference.Option_autodecimal_bool:
				return "autodecimal";

			case Preference.Option_autodropdownlists_bool:
				return "autodropdownlists";

			case Preference.Option_autorecalcbalance_bool:
				return "autorecalcbalance";

			case Preference.Option_calendarupatstart_bool:
				return "calendarupatstart";

			case Preference.Option_consexptick_int:
				return "consexptick";

			case Preference.Option_consreimbexp_int:
				return "consreimbexp";

			case Preference.Option_constimetick_int:
				return "constimetick";

			case Preference.Option_copypreviewreportstofile_bool:
				return "copypreviewreportstofile";

			case Preference.Option_disablenewcompanysetupsound_bool:
				return "disablenewcompanysetupsound";

			case Preference.Option_displayhglamsg_bool:
				return "displayhglamsg";

			case Preference.Option_donot_autorunDM_bool:
				return "dontautorunDM";

			case Preference.Option_editpredefinedfinstmts_bool:
				return "editpredefinedfinstmts";

			case Preference.Option_enableddetodebug_bool:
				return "enableddetodebug";

			case Preference.Option_enablefiletodebug_bool:
				return "enablefiletodebug";

			case Preference.Option_expitemdesc_int:
				return "expitemdesc";

			case Preference.Option_hideapaccts_bool:
				return "hideapaccts";

			case Preference.Option_hidearaccts_bool:
				return "hidearaccts";

			case Preference.Option_hidepraccts_bool:
				return "hidepraccts";

			case Preference.Option_inidesc_string:
				return "inidesc";

			case Preference.Option_ininame_string:
				return "ininame";

			case Preference.Option_lastcompanyopen_string:
				return "lastcompanyopen";

			case Preference.Option_lastcompanyopenshort_string:
				return "lastcompanyopenshort";

			case Preference.Option_lastcompanyopenlong_string:
				return "lastcompanyopenlong";

			case Preference.Option_lastexcelexistingworkbook_string:
				return "lastexcelexistingworkbook";

			case Preference.Option_mailmergewizard_string:
				return "mailmergewizard";

			case Preference.Option_mainwindowsize_string:
				return "mainwindowsize";

			case Preference.Option_navaid_bool:
				return "navaid";

			case Preference.Option_noitemlistqtyonhand_bool:
				return "noitemlistqtyonhand";

			case Preference.Option_noreporttotalpages_bool:
				return "noreporttotalpages";

			case Preference.Option_onelinelistedit_bool:
				return "onelinelistedit";

			case Preference.Option_pawcolorscheme_int:
				return "pawcolorscheme";

			case Preference.Option_peachfasobsolete_string:
				return "peachfasobsolete";

			case Preference.Option_potemplate_string:
				return "potemplate";

			case Preference.Option_precision_int:
				return "precision";

			case Preference.Option_precisionquantity_int:
				return "precisionquantity";

			case Preference.Option_precisionunitprice_int:
				return "precisionunitprice";

			case Preference.Option_pritemplate_string:
				return "pritemplate";

			case Preference.Option_prtcalcsheet_int:
				return "prtcalcsheet";

			case Preference.Option_ptemplate_string:
				return "ptemplate";

			case Preference.Option_qtemplate_string:
				return "qtemplate";

			case Preference.Option_reportdateshown_bool:
				return "reportdateshown";

			case Preference.Option_restart_int:
				return "restart";

			case Preference.Option_serviceinvoicebuttonstate_string:
				return "serviceinvoicebuttonstate";

			case Preference.Option_showactiverecordsonly_bool:
				return "showactiverecordsonly";

			case Preference.Option_showhiddenviews_bool:
				return "showhiddenviews";

			case Preference.Option_showmasterviews_bool:
				return "showmasterviews";

			case Preference.Option_showstartup_bool:
				return "showstartup";

			case Preference.Option_sitemplate_string:
				return "sitemplate";

			case Preference.Option_advisorfrequency_int:
				return "advisorfrequency";

			case Preference.Option_advisorlimitbehavior_int:
				return "advisorlimitbehavior";

			case Preference.Option_advisorstopmsgincrement_int:
				return "advisorstopmsgincrement";

			case Preference.Option_advisorproductivity_bool:
				return "advisorproductivity";

			case Preference.Option_showonscreenassistance_bool:
				return "showonscreenassistance";

			case Preference.Option_sortexptick_int:
				return "sortexptick";

			case Preference.Option_sortreimbexp_int:
				return "sortreimbexp";

			case Preference.Option_sorttimetick_int:
				return "sorttimetick";

			case Preference.Option_sotemplate_string:
				return "sotemplate";

			case Preference.Option_tal_int:
				return "tal";

			case Preference.Option_timeitemdesc_int:
				return "timeitemdesc";

			case Preference.Option_tipsontop_bool:
				return "tipsontop";

			case Preference.Password_defaultuser_string:
				return "defaultuser";

			case Preference.Ticket_defaulttab_int:
				return "defaulttab";

			case Preference.Ticket_empvendsel_int:
				return "empvendsel";

			case Preference.Ticket_timedduration_int:
				return "timedduration";

			case Preference.Tips_lasttip_int:
				return "lasttip";

			case Preference.Tips_tipflag_string:
				return "tipflag";

			case Preference.UPS_Settings_Disable_bool:
				return "disable";

			case Preference.NavAids_AutoRefresh_bool:
				return "NavAidsAutoRefresh";

			case Preference.NavAids_NotificationInterval_int:
				return "NotificationInterval";

			case Preference.IDGeneration_IDGeneration:
				return "IDGeneration";

			case Preference.Option_DebugLogging_int:
				return "DebugLogging";

			case Preference.BillingTickets_ToTimeTicket_bool:
				return "InvoiceToTimeTicket";

			case Preference.BillingTickets_TimeDescription_string:
				return "DescriptionTimeTicket";

			case Preference.BillingTickets_ToExpenseTicket_bool:
				return "InvoiceToExpenseTicket";

			case Preference.BillingTickets_ExpenseDescription_string:
				return "DescriptionExpenseTicket";

			case Preference.BillingTickets_ToReimbursable_bool:
				return "InvoiceToReimbursable";
                
			case Preference.Options_RedirectServerHost_string:
				return "RedirectServerHost";
            
			case Preference.Option_RedirectServerCode_string:
				return "RedirectServerCode";

			case Preference.Option_LearningGuideEnabled_bool:
				return "LearningGuideEnabled";

			case Preference.Option_AdvisorEnabled_bool:
				return "AdvisorEnabled";

			case Preference.Option_AdvisorSystemEnabled_bool:
				return "AdvisorSystemEnabled";

			case Preference.Option_AutomationEnabled_bool:
				return "AutomationEnabled";

			case Preference.Option_AdvisorGettingStartedTips_bool:
				return "AdvisorGettingStartedTips";

			case Preference.Option_ClientSync_Enabled_bool_UNUSED:
				return "UseClientSync";

			case Preference.CollectData_FileCreated_int:
				return "DataIndex";

			case Preference.CollectData_Url_string:
				return "CollectDataURL";

			case Preference.CollectData_Collection_Enabled_bool:
				return "Buffering";

			case Preference.CollectData_Collection_LastChecked_Date:
				return "LastGoodValue";

			case Preference.CollectData_Token_Url_string:
				return "CollectDataTokenURL";

			case Preference.In_Product_Messaging_Last_Database_Version:
				return "InProductMessagingLastDatabaseVersion";

			case Preference.In_Product_Messaging_Last_Check_Date:
				return "InProductMessagingLastCheckDate";

			case Preference.CreditCard_CreditTransaction_Fail_bool:
				return "CreditCardCreditTransactionFail";

			case Preference.Option_SageID_LastUser:
				return "SageID_LastUserID";

			case Preference.Option_SageID_LastUserName:
				return "SageID_LastUserName";

			case Preference.Sage_Drive_Idle_Timer:
				return "SageDrive_Idle_Timer";

			case Preference.Sage_Drive_Idle_Timer_Single_User:
				return "SageDrive_Idle_Timer_Single_User";

			case Preference.Sage_Drive_Rebase_Wait_Time:
				return "Sage_Drive_Rebase_Wait_Time";

			case Preference.Sage_Drive_Payload_Limit:
				return "SageDrive_Payload_Limit";

			case Preference.Sage_Drive_Rebase_Timer:
				return "SageDrive_Rebase_Timer";

			case Preference.OverDrive_Token_Expiration:
				return "Overdrive_Token_Expiration";

			case Preference.OverDrive_Scheduled_Backups:
				return "Overdrive_Scheduled_Backups";

			case Preference.Option_ClientSyncMode_int:
				return "Option_ClientSyncMode_int";

			case Preference.OverDrive_Configuration_Version:
				return "OverDrive_Configuration_Version";

			case Preference.OverDrive_SageDrive_Enabled:
				return "OverDrive_SageDrive_Enabled";

			case Preference.OverDrive_SageDrive_Sync_Interval:
				return "OverDrive_SageDrive_Sync_Interval";

			case Preference.Option_ListView_Date_bool:
				return "ListView_Date";

			case Preference.Option_FocusRefresh_Date_bool:
				return "FocusRefresh_Date";

			case Preference.RemoteOnboarding_HideInstructions_bool:
				return "RemoteOnboarding_HideInstructions_bool";

			case Preference.Sage_Drive_Data_Owner_Change_Email_bool:
				return "DataOwnerChangeEmail";

			case Preference.AVSVerificationDisabled:
				return "AVSVerificationDisabled";

			case Preference.LastUserEmail:
				return "LastUserEmail";

			case Preference.LastUserName:
				return "LastUserName";
            
			}

			// Preferences that other parts' callers name beyond the list above keep their own names.
			return id.ToString();
		}

		#region Public methods

		public bool Open( PreferenceGroup group, RegistryOpenMode openMode )
		{
			bool returnCode = false;

			// The conversion check comes before the minor-version check because
			// AreUpdatesForMinorApplied only reports true once IsConverted() is true. If Convert()
			// fails, nothing is opened and false is returned. The next Open call then tries the
			// conversion again, because nothing marks it done.
			if( this.IsConverted() || this.Convert() )
			{
				if( this.AreUpdatesForMinorApplied || this.ApplyUpdatesForMinor() )
				{
					returnCode = this.OpenInternal( group, openMode );
				}
			}

			return returnCode;
		}

		/// <summary>
		/// Close can be called any number of times. The mode and group are reset before the key is
		/// released.
		/// </summary>
		public void Close()
		{
			this.m_OpenMode = RegistryOpenMode.None;
			this.m_CurrentGroup = PreferenceGroup.None;
			
			if (this.m_CurrentKey != null)
			{
				this.m_CurrentKey.Close();
				this.m_CurrentKey = null;
			}
		}

		/// <summary>
		/// Get the value from the opened registry as a string
		/// </summary>
		/// <param name="pref"></param>
		/// <param name="defValue"></param>
		/// <returns></returns>
		public string GetValue( Preference pref, string defValue )
		{
			object o = this.GetValueInternal( PreferenceToStr( pref ), defValue );

			// A null result (for example a default of null) becomes an empty string rather than a
			// null reference.
			return ( o == null ) ? string.Empty : o.ToString();
		}

        /// <summary>
		/// Get the value from the opened registry as a bool
		/// </summary>
		/// <param name="pref"></param>
		/// <param name="defValue"></param>
		/// <returns></returns>
		public bool GetValue( Preference pref, bool defValue )
		{
			// The default is passed as 1 or 0 so that a stored DWORD and a default are converted
			// the same way.
			return System.Convert.ToBoolean( this.GetValueInternal( PreferenceToStr( pref ), ( defValue ? 1 : 0 ) ) );
		}

        /// <summary>
		/// Get the value from the opened registry as a int
		/// </summary>
		/// <param name="pref"></param>
		/// <param name="defValue"></param>
		/// <returns></returns>
		public int GetValue( Preference pref, int defValue )
		{
			return System.Convert.ToInt32( this.GetValueInternal( PreferenceToStr( pref ), defValue ) );
		}

        /// <summary>
		/// Get the value from the opened registry as a uint
		/// </summary>
		/// <param name="pref"></param>
		/// <param name="defValue"></param>
		/// <returns></returns>
		public uint GetValue( Preference pref, uint defValue )
		{
			return System.Convert.ToUInt32( this.GetValueInternal( PreferenceToStr( pref ), defValue ) );
		}

        /// <summary>
		/// Get the value from the opened registry as a short
		/// </summary>
		/// <param name="pref"></param>
		/// <param name="defValue"></param>
		/// <returns></returns>
		public short GetValue( Preference pref, short defValue )
		{
			return System.Convert.ToInt16( this.GetValueInternal( PreferenceToStr( pref ), defValue ) );
		}

        /// <summary>
		/// Set the value to the opened registry as object
		/// </summary>
		/// <param name="pref"></param>
		/// <param name="keyValue"></param>
		private void SetValueInternal( Preference pref, object keyValue )
		{
			this.SetValueInternal( this.PreferenceToStr( pref ), keyValue );
		}

        /// <summary>
		/// Set the value to the opened registry as boolean value
		/// </summary>
		/// <param name="pref"></param>
		/// <param name="keyValue"></param>
		private void SetValueInternal( Preference pref, bool keyValue )
		{
			this.SetValueInternal( this.PreferenceToStr( pref ), keyValue );
		}

		/// <summary>
		/// Set the string value to the opened registry
		/// </summary>
		/// <param name="pref"></param>
		/// <param name="keyValue"></param>
		public void SetValue( Preference pref, string keyValue )
		{
			this.SetValueInternal( this.PreferenceToStr( pref ), keyValue );
		}

		/// <summary>
		/// Set the bool value to the opened registry
		/// </summary>
		/// <param name="pref"></param>
		/// <param name="keyValue"></param>
		public void SetValue( Preference pref, bool keyValue )
		{
			this.SetValueInternal( this.PreferenceToStr( pref ), keyValue );
		}

		/// <summary>
		/// Set the int value to the opened registry
		/// </summary>
		/// <param name="pref"></param>
		/// <param name="keyValue"></param>
		public void SetValue( Preference pref, int keyValue )
		{
			this.SetValueInternal( this.PreferenceToStr( pref ), keyValue );
		}

		/// <summary>
		/// Set the uint value to the opened registry
		/// </summary>
		/// <param name="pref"></param>
		/// <param name="keyValue"></param>
		public void SetValue( Preference pref, uint keyValue )
		{
			// A uint is stored as an Int32 DWORD. Convert.ToInt32 throws OverflowException for
			// values above Int32.MaxValue.
			this.SetValueInternal( this.PreferenceToStr( pref ), System.Convert.ToInt32( keyValue ) );
		}

		/// <summary>
		/// Set the short value to the opened registry
		/// </summary>
		/// <param name="pref"></param>
		/// <param name="keyValue"></param>
		public void SetValue( Preference pref, short keyValue )
		{
			this.SetValueInternal( this.PreferenceToStr( pref ), System.Convert.ToInt32( keyValue ) );
		}

		/// <summary>
		/// Remove the given value from the opened registry
		/// </summary>
		/// <param name="pref"></param>
		public void RemoveValue(Preference pref)
		{
			this.RemoveValueInternal(this.PreferenceToStr(pref));
		}

		/// <summary>
		/// Get the value from the opened registry as a string. IMPORTANT: do not use this method. Use the one
		/// that takes a Preference, the method is only for Zenvato.NET use, until Zenvato.NET uses the
		/// Preferences enum and can be converted
		/// </summary>
		/// <param name="keyName"></param>
		/// <param name="defValue"></param>
		/// <returns></returns>
		public string GetValue( string keyName, string defValue )
		{
			// Unlike the Preference overload, a null from GetValueInternal is not guarded here.
			return GetValueInternal(keyName, defValue).ToString();
		}

		/// <summary>
		/// Get the value from the opened registry as a bool. IMPORTANT: do not use this method. Use the one
		/// that takes a Preference, the method is only for Zenvato.NET use, until Zenvato.NET uses the
		/// Preferences enum and can be converted
		/// </summary>
		/// <param name="keyName"></param>
		/// <param name="defValue"></param>
		/// <returns></returns>
		public bool GetValue( string keyName, bool defValue )
		{
			return System.Convert.ToBoolean(GetValueInternal(keyName, defValue ? 1 : 0));
		}

		/// <summary>
		/// Get the value from the opened registry as a int. IMPORTANT: do not use this method. Use the one
		/// that takes a Preference, the method is only for Zenvato.NET use, until Zenvato.NET uses the
		/// Preferences enum and can be converted
		/// </summary>
		/// <param name="keyName"></param>
		/// <param name="defValue"></param>
		/// <returns></returns>
		public int GetValue( string keyName, int defValue )
		{
			return System.Convert.ToInt32(GetValueInternal(keyName, defValue));
		}

		/// <summary>
		/// Get the value from the opened registry as a uint. IMPORTANT: do not use this method. Use the
		/// one that takes a Preference, the method is only for Zenvato.NET use, until Zenvato.NET uses
		/// the Preferences enum and can be converted
		/// </summary>
		/// <param name="keyName"></param>
		/// <param name="defValue"></param>
		/// <returns></returns>
		public uint GetValue( string keyName, uint defValue )
		{
			return System.Convert.ToUInt32(GetValueInternal(keyName, defValue));
		}

		/// <summary>
		/// Get the value from the opened registry as a short. IMPORTANT: do not use this method. Use the
		/// one that takes a Preference, the method is only for Zenvato.NET use, until Zenvato.NET uses
		/// the Preferences enum and can be converted
		/// </summary>
		/// <param name="keyName"></param>
		/// <param name="defValue"></param>
		/// <returns></returns>
		public short GetValue( string keyName, short defValue )
		{
			return System.Convert.ToInt16(GetValueInternal(keyName, defValue));
		}

		/// <summary>
		/// Set the string value to the opened registry. IMPORTANT: do not use this method. Use the one
		/// that takes a Preference, the method is only for Zenvato.NET use, until Zenvato.NET uses
		/// the Preferences enum and can be converted
		/// </summary>
		/// <param name="keyName"></param>
		/// <param name="keyValue"></param>
		public void SetValue( string keyName, string keyValue )
		{
			this.SetValueInternal( keyName, keyValue );
		}

		/// <summary>
		/// Set the bool value to the opened registry. IMPORTANT: do not use this method. Use the one that
		/// takes a Preference, the method is only for Zenvato.NET use, until Zenvato.NET uses the
		/// Preferences enum and can be converted
		/// </summary>
		/// <param name="keyName"></param>
		/// <param name="keyValue"></param>
		public void SetValue( string keyName, bool keyValue )
		{
			this.SetValueInternal( keyName, ( keyValue ? 1 : 0 ) );
		}

		/// <summary>
		/// Set the int value to the opened registry. IMPORTANT: do not use this method. Use the one that
		/// takes a Preference, the method is only for Zenvato.NET use, until Zenvato.NET uses the
		/// Preferences enum and can be converted
		/// </summary>
		/// <param name="keyName"></param>
		/// <param name="keyValue"></param>
		public void SetValue( string keyName, int keyValue )
		{
			this.SetValueInternal( keyName, keyValue );
		}

		/// <summary>
		/// Set the uint value to the opened registry. IMPORTANT: do not use this method. Use the one that
		/// takes a Preference, the method is only for Zenvato.NET use, until Zenvato.NET uses the
		/// Preferences enum and can be converted
		/// </summary>
		/// <param name="keyName"></param>
		/// <param name="keyValue"></param>
		public void SetValue( string keyName, uint keyValue )
		{
			this.SetValueInternal( keyName, System.Convert.ToInt32( keyValue ) );
		}

		/// <summary>
		/// Set the short value to the opened registry. IMPORTANT: do not use this method. Use the one
		/// that takes a Preference, the method is only for Zenvato.NET use, until Zenvato.NET uses
		/// the Preferences enum and can be converted
		/// </summary>
		/// <param name="keyName"></param>
		/// <param name="keyValue"></param>
		public void SetValue( string keyName, short keyValue )
		{
			this.SetValueInternal( keyName, System.Convert.ToInt32( keyValue ) );
		}

		/// <summary>
		/// Remove the given value from the opened registry. IMPORTANT: do not use this method. Use the
		/// one that takes a Preference, the method is only for Zenvato.NET use, until Zenvato.NET uses
		/// the Preferences enum and can be converted
		/// </summary>
		/// <param name="keyName"></param>
		public void RemoveValue(String keyName)
		{
			this.RemoveValueInternal(keyName);
		}

		/// <summary>
		/// Reset the specified message so that it will be displayed when the program is executed again.
		/// </summary>
		/// <param name="messageName"></param>
		public void ResetOneTimeMessage(string messageName)
		{
			if (!string.IsNullOrEmpty(messageName))
			{
				// The return value of Open is not checked. If the open fails, m_CurrentKey is null
				// and SetValue writes nothing.
				this.Open(PreferenceGroup.OneTimeMessage, RegistryOpenMode.Write);
				// 0 is stored as the message's flag value, and that value is what makes the
				// message show again.
				this.SetValue(messageName, 0);
			}
		}

		#endregion //Public methods

		#region Bit Methods
		/// <summary>
		/// Get the value from the specified preference group and preference registry location as a string.
		/// </summary>
		/// <param name="group">Specifies the feature or macro group which contains the specified preference in it's tree</param>
		/// <param name="pref">Specifies the enum which defines the prefernce location in the registry</param>
		/// <param name="defValue">Value to return if the specified preference was not found in the registry</param>
		/// <returns>the value in the registry as string for the preference. defValue if the value is not exist.</returns>
		public static string GetValue( PreferenceGroup group, Preference pref, string defValue )
		{
			// The constructor runs Open, so even a static read can trigger the first-use
			// conversion and minor-version updates. If the open fails, the default value is
			// returned.
			MachineUserPreferences machineUserPrefObj = new MachineUserPreferences( group, RegistryOpenMode.Read );

			string value = machineUserPrefObj.GetValue( pref, defValue );
			machineUserPrefObj.Close();

			return value;
		}

		/// <summary>
		/// Get the value from the specified preference group and preference registry location as a bool.
		/// </summary>
		/// <param name="group">Specifies the feature or macro group which contains the specified preference in it's tree</param>
		/// <param name="pref">Specifies the enum which defines the prefernce location in the registry</param>
		/// <param name="defValue">Value to return if the specified preference was not found in the registry</param>
		/// <returns>the value in the registry as bool for the preference. defValue if the value is not exist.</returns>
		public static bool GetValue( PreferenceGroup group, Preference pref, bool defValue )
		{
			MachineUserPreferences machineUserPrefObj = new MachineUserPreferences( group, RegistryOpenMode.Read );
			bool value = machineUserPrefObj.GetValue( pref, defValue );
			machineUserPrefObj.Close();
			return value;
		}

		/// <summary>
		/// Get the value from the specified preference group and preference registry location as a int.
		/// </summary>
		/// <param name="group">Specifies the feature or macro group which contains the specified preference in it's tree</param>
		/// <param name="pref">Specifies the enum which defines the prefernce location in the registry</param>
		/// <param name="defValue">Value to return if the specified preference was not found in the registry</param>
		/// <returns>the value in the registry as int for the preference. defValue if the value is not exist.</returns>
		public static int GetValue( PreferenceGroup group, Preference pref, int defValue )
		{
			MachineUserPreferences machineUserPrefObj = new MachineUserPreferences( group, RegistryOpenMode.Read );
			int value = machineUserPrefObj.GetValue( pref, defValue );
			machineUserPrefObj.Close();
			return value;
		}

		/// <summary>
		/// Get the value from the specified preference group and preference registry location as a uint.
		/// </summary>
		/// <param name="group">Specifies the feature or macro group which contains the specified preference in it's tree</param>
		/// <param name="pref">Specifies the enum which defines the prefernce location in the registry</param>
		/// <param name="defValue">Value to return if the specified preference was not found in the registry</param>
		/// <returns>the value in the registry as uint for the preference. defValue if the value is not exist.</returns>
		public static uint GetValue( PreferenceGroup group, Preference pref, uint defValue )
		{
			MachineUserPreferences machineUserPrefObj = new MachineUserPreferences( group, RegistryOpenMode.Read );
			uint value = machineUserPrefObj.GetValue( pref, defValue );
			machineUserPrefObj.Close();
			return value;
		}

		/// <summary>
		/// Get the value from the specified preference group and preference registry location as a short.
		/// </summary>
		/// <param name="group">Specifies the feature or macro group which contains the specified preference in it's tree</param>
		/// <param name="pref">Specifies the enum which defines the prefernce location in the registry</param>
		/// <param name="defValue">Value to return if the specified preference was not found in the registry</param>
		/// <returns>the value in the registry as short for the preference. defValue if the value is not exist.</returns>
		public static short GetValue( PreferenceGroup group, Preference pref, short defValue )
		{
			MachineUserPreferences machineUserPrefObj = new MachineUserPreferences( group, RegistryOpenMode.Read );
			short value = machineUserPrefObj.GetValue( pref, defValue );
			machineUserPrefObj.Close();
			return value;
		}
		#endregion //Bit Methods
        #region IDisposable Members

        /// <summary>
        /// Dispose only closes the current key. The object can be opened again afterwards.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        #endregion
    }

}
