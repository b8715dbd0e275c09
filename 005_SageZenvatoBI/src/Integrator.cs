using System;

namespace Sage.Zenvato.BI
{
	/// <summary>
	/// Business Intelligence Integrator class.
	/// </summary>
	public abstract class Integrator
	{
		#region Launcher-related Classes
		/// <summary>
		/// Launcher components associated with the BI assembly.
		/// </summary>
		public abstract class LauncherType
		{
			/// <summary>
			/// Launches BI Report Manager (Security) dialog.
			/// </summary>
			/// <returns>Integer value, -1 if failure occured while executing, 0 for successful execution.</returns>																												
			public abstract int LaunchReportManager();

			/// <summary>
			/// Launches BI Security Manager dialog.
			/// </summary>
			/// <param name="BypassSecurityAdmiPassword">Boolean value, determines if Security Administration password
			/// should be bypassed to load Security dialog</param>
			/// <returns>Integer value, -1 if failure occured while executing, 0 for successful execution.</returns>																												
			public abstract int LaunchSecurityManager(bool BypassSecurityAdmiPassword);

			/// <summary>
			/// Launches BI License Manager dialog.
			/// </summary>
			/// <returns>Integer value, -1 if failure occured while executing, 0 for successful execution.</returns>																												
			public abstract int LaunchLicenseManager();

			/// <summary>
			/// Launches the BI report viewer with report ID.
			/// </summary>
			/// <param name="reportID">Report ID</param>
			/// <returns>Integer value, -1 if failure occured while executing, 0 for successful execution.</returns>																																																										
			public abstract int LaunchReport(long reportID);

			/// <summary>
			/// Launches Super Admin UI.
			/// </summary>
			/// <returns>Integer value, -1 if failure occured while executing, 0 for successful execution.</returns>																																																										
			public abstract int LaunchAdministratorTool();


			/// <summary>
			/// To override security manager title
			/// </summary>
			public abstract string OverrideSecurityManagerTitle { get; set; }
		}

		/// <summary>
		/// Launcher used to open the BI components.
		/// </summary>
		public abstract LauncherType Launcher { get; }
		#endregion

		#region Database-related Classes
		/// <summary>
		/// Database details used to join the database used by Sage BI module.
		/// </summary>
		public abstract class DatabaseConnectionDetailsType
		{
			/// <summary>
			/// Write-only property to set the Database catalog used to access Sage BI tables
			/// </summary>
			public abstract string Catalog { set; }

			/// <summary>
			/// Write-only property to set the Database server used to access Sage BI tables
			/// </summary>
			public abstract string Server { set; }

			/// <summary>
			/// Write-only property to set the Username to access Sage BI tables
			/// </summary>
			public abstract string UserName { set; }

			/// <summary>
			/// Write-only property to set the Password to access Sage BI tables
			/// </summary>
			public abstract string Password { set; }
		}

		/// <summary>
		/// Database connection details used by the BI module.
		/// </summary>
		public abstract DatabaseConnectionDetailsType DatabaseConnectionDetails { get; }
		#endregion

		#region System User-related Classes
		/// <summary>
		/// Database details used to generate the System User to access Sage BI tables.
		/// </summary>
		public abstract class SystemUserType
		{
			/// <summary>
			/// Write-oonly property to set the Username used to access Sage BI tables
			/// </summary>
			public abstract string User { set; }
		}

		/// <summary>
		/// System user used to access the BI tables.
		/// </summary>
		public abstract SystemUserType SystemUser { get; }
		#endregion

		#region Class Methods
		/// <summary>
		/// Creates an instance of the class connecting to the BI library.
		/// </summary>
		/// <returns>
		/// An instance to the virtual class connecting to the BI object
		/// </returns>
		public static Integrator CreateInstance()
		{
			// The concrete subclass comes from IntegratorHelper; Integrator itself is abstract and
			// cannot be created directly.
			return IntegratorHelper.CreateSuperClass<Integrator>();
		}

		/// <summary>
		/// Loads the BI performance extensions.
		/// </summary>
		public abstract void LoadLicenseIntegrationLibrary();

		/// <summary>
		/// Sync user with saved security credentials
		/// </summary>
		/// <param name="userList">list of users to update BI with</param>
		/// <param name="adminList">list of users who should be set as administrator</param>
		/// <param name="passwordDefault">default password users will be set to</param>
		/// <param name="tenantCode">sync with this tenant code</param>
		/// <returns>true if successfull, false if it had errors</returns>
		public abstract bool SyncUsers(string[] userList, string[] adminList, string passwordDefault, string tenantCode);

		/// <summary>
		/// Adds a new session variable, it can also override system variables
		/// </summary>
		/// <param name="name">Name of session variable</param>
		/// <param name="value">Value assigned to the session variable</param>
		/// <param name="includeInSystemVariables">If true, the setting will override existing system variables</param>
		public abstract void AddSessionVariable(String name, String value, Boolean includeInSystemVariables);


		/// <summary>
		/// To set Tenant Code
		/// </summary>
		public abstract string TenantCode { set; get; }

		#endregion
	}
}
