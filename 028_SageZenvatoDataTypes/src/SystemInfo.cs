using System;
using Microsoft.Win32;

namespace Sage.Zenvato.DataTypes
{
	/// <summary>
	/// Summary description for SystemInfo.
	/// </summary>
	public sealed class SystemInfo
	{
		#region SystemInfo() constructor
		/// <summary>
		/// The private constructor keeps this class static-only; every member reads the registry on
		/// each call, so nothing is cached.
		/// </summary>
		private SystemInfo()
		{
			//	No constructor.
		} // SystemInfo
		#endregion SystemInfo() constructor

		#region CommonDocFolder
		/// <summary>
		/// Gets the Common Documents folder from the registry, reduced to its first two path parts.
		/// The usual value is c:\Documents and Settings\All Users\Documents,
		/// but this certainly could be changed.
		/// </summary>
		static string GetDocSettingsFolder ()
		{
			using ( RegistryKey keyLocal = Registry.LocalMachine.OpenSubKey ( "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders" ) )
			{
				// An absent key or value makes keyLocal or keyPath null here, so this path has no
				// fallback, unlike the other readers below.
				string keyPath = ( string ) keyLocal.GetValue ( "Common Documents" );

				string[] tokens = keyPath.Split ( "\\".ToCharArray () );
				// Keeps only the drive and first folder, so "c:\Documents and Settings\All
				// Users\Documents" becomes "c:\Documents and Settings"; a path with a single part
				// has no tokens[1] and throws.
				keyPath = tokens [ 0 ] + "\\" + tokens [ 1 ];

				return keyPath;
			}
		}

		/// <summary>
		/// Gets the CommonDocFolder implemented as a static property.
		/// </summary>
		public static string CommonDocFolder
		{
			get { return GetDocSettingsFolder (); }
		}
		#endregion CommonDocFolder

		#region ComputerName
		static string GetComputerName ()
		{
			string computerName = "PTComputer";
			string pathName = string.Empty;

			// Reads ControlSet001 directly rather than the current control set.
			using ( RegistryKey keyLocal = Registry.LocalMachine.OpenSubKey ( "SYSTEM\\ControlSet001\\Control\\ComputerName\\ComputerName" ) )
			{
				if ( keyLocal != null )
				{
					// The fallback name is used both when the value is missing and when the key
					// cannot be opened.
					pathName = ( string ) keyLocal.GetValue ( "ComputerName", computerName );
				}
				else
				{
					pathName = computerName;
				}

				return pathName;
			}
		}

		/// <summary>
		/// Gets the computer name implemented as a static property.
		/// </summary>
		public static string ComputerName
		{
			get { return GetComputerName (); }
		}
		#endregion ComputerName

		#region BiosDate
		static string GetBiosDate ()
		{
			string DefBiosDate = "1/1/2007";
			string pathName = string.Empty;

			using ( RegistryKey keyLocal = Registry.LocalMachine.OpenSubKey ( "HARDWARE\\DESCRIPTION\\System" ) )
			{
				if ( keyLocal != null )
				{
					// The date is returned as the raw registry string, with no parsing; the
					// fallback has the same text form.
					pathName = ( string ) keyLocal.GetValue ( "SystemBiosDate", DefBiosDate );
				}
				else
				{
					pathName = DefBiosDate;
				}

				return pathName;
			}
		}

		/// <summary>
		/// This is the same value as MSInfo32 SystemBiosDate
		/// </summary>
		public static string BiosDate
		{
			get { return GetBiosDate (); }
		}
		#endregion BiosDate

		#region ProcessorName
		static string GetProcessorName ()
		{
			string pathName = "PT - Intel(R) Pentium(R) D CPU 2.80GHz";
			string QPathName = string.Empty;

			using ( RegistryKey keyLocal = Registry.LocalMachine.OpenSubKey ( "HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0" ) )
			{
				if ( keyLocal != null )
				{
					// The fallback processor string is returned when the key or value is absent,
					// so callers always get a non-null name.
					QPathName = ( string ) keyLocal.GetValue ( "ProcessorNameString", pathName );
				}
				else
				{
					QPathName = pathName;
				}

				return QPathName;
			}
		}

		/// <summary>
		/// implemented as a static
		/// </summary>
		public static string ProcessorName
		{
			get { return GetProcessorName (); }
		}
		#endregion ProcessorName

		#region ProcessorSpeed
		static string GetProcessorSpeed ()
		{
			string sErrSpeed = "3000";
			string iSpeed = string.Empty;

			using ( RegistryKey keyLocal = Registry.LocalMachine.OpenSubKey ( "HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0" ) )
			{
				if ( keyLocal != null )
				{
					// The speed round-trips through Int32 so a DWORD value and the string fallback
					// both come out as decimal text, e.g. "3000".
					iSpeed = Convert.ToInt32 ( keyLocal.GetValue ( "~MHz", sErrSpeed ) ).ToString ();
				}
				else
				{
					iSpeed = sErrSpeed;
				}

				return iSpeed;
			}
		}

		/// <summary>
		/// implemented as a static
		/// </summary>
		public static string ProcessorSpeed
		{
			get { return GetProcessorSpeed (); }
		}
		#endregion ProcessorSpeed

	} // class SystemInfo
} // namespace Sage.Zenvato.DataTypes
