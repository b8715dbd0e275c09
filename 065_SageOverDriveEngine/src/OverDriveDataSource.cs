/*
 * Holds the per-data-source settings that are read from and written to JSON with Newtonsoft.Json.
 * OverDriveDataSource maps each property to a camel-case JSON key through JsonProperty and nests a
 * list of BackupSchedule entries. BackupSchedule has no attributes, so its JSON keys are the
 * property names themselves. Neither class has logic: any key missing from the JSON leaves the C#
 * default, meaning null lists and strings, false flags, zero counts and DateTime.MinValue.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Sage.OverDrive.Engine
{
	/// <summary>
	/// One timed job: Interval is how often it runs and StartTime is when it starts. Newtonsoft
	/// writes TimeSpan as a "d.hh:mm:ss"-style string.
	/// </summary>
	public class BackupSchedule
	{
		public string Id { get; set; }
		public string Description { get; set; }
        public TimeSpan Interval { get; set; }
        public DateTime StartTime { get; set; }
		public string Executable { get; set; }         //What will be executed
        public string Arguments { get; set; }          //The arguments to be passed when executed         
    }


    /// <summary>
    /// The storage layout is set by the JsonProperty names, not by the C# names, so renaming a
    /// property here does not change the stored key. Changing a JSON key stops older saved files
    /// from filling that property.
    /// </summary>
    public class OverDriveDataSource
    {
        [JsonProperty("identifier")]
        public string Identifier { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

		[JsonProperty("path")]
		public string Path { get; set; }

        [JsonProperty("dbName")]
        public string DbName { get; set; }

		[JsonProperty("dbServer")]
		public string DbServer { get; set; }

		[JsonProperty("useDataSync")]
        public bool UseDataSync { get; set; }

		[JsonProperty("dataSyncConnectivityAdapter")]
		public string DataSyncConnectivityAdapter { get; set; }

		[JsonProperty("useBackup")]
		public bool UseBackup { get; set; }

		[JsonProperty("backupConnectivityAdapter")]
		public string BackupConnectivityAdapter { get; set; }

		/// <summary>
		/// Together with DataRefreshStart, this gives the refresh timing. It has no effect unless
		/// the caller reads both values.
		/// </summary>
		[JsonProperty("dataRefreshInterval")]
		public TimeSpan DataRefreshInterval { get; set; }

        [JsonProperty("dataRefreshStart")]
        public DateTime DataRefreshStart { get; set; }

		[JsonProperty("scheduledBackups")]
		public List<BackupSchedule> ScheduledBackups { get; set; }

        [JsonProperty("userName")]
        public string UserName { get; set; }

        /// <summary>
        /// The value is kept exactly as it appears in the JSON text. Nothing here encodes or hides
        /// it.
        /// </summary>
        [JsonProperty("password")]
        public string Password { get; set; }

        [JsonProperty("useCompanyNameInBackup")]
        public bool UseCompanyNameInBackup { get; set; }

        [JsonProperty("backupArchiveCompanies")]
        public bool BackupArchiveCompanies { get; set; }

        [JsonProperty("backupAttachments")]
        public bool BackupAttachments { get; set; }

        [JsonProperty("logoutPriorToBackup")]
        public bool LogoutPriorToBackup { get; set; }

        [JsonProperty("toNotificationAddress")]
        public List<string> ToNotificationAddress { get; set; }

        [JsonProperty("ccNotificationAddress")]
        public List<string> CcNotificationAddress { get; set; }

        [JsonProperty("isRoleEnabled")]
        public bool IsRoleEnabled { get; set; }

		[JsonProperty("revenueAccounts")]
		public List<Guid> RevenueAccounts { get; set; }

		/// <summary>
		/// The JSON key is singular while the property name is plural. Keep both as they are so
		/// existing files still load.
		/// </summary>
		[JsonProperty("revenueBudget")]
		public List<Guid> RevenueBudgets { get; set; }

		[JsonProperty("expenseAccounts")]
		public List<Guid> ExpenseAccounts { get; set; }

		[JsonProperty("expenseBudget")]
		public List<Guid> ExpenseBudgets { get; set; }

		/// <summary>
		/// The Last*Count values are plain ints that start at 0 when the key is missing. A caller
		/// can only tell "never recorded" apart from a real zero by some other means, such as
		/// LastFullResetDate still being DateTime.MinValue.
		/// </summary>
		[JsonProperty("lastPayableTransactionCount")]
		public int LastPayableTransactionCount { get; set; }

		[JsonProperty("lastReceivableTransactionCount")]
		public int LastReceivableTransactionCount { get; set; }

		[JsonProperty("lastPayableAccountCount")]
		public int LastPayableAccountCount { get; set; }

		[JsonProperty("lastReceivableAccountCount")]
		public int LastReceivableAccountCount { get; set; }

		[JsonProperty("lastExpenseCount")]
		public int LastExpenseCount { get; set; }

		[JsonProperty("lastRevenueCount")]
		public int LastRevenueCount { get; set; }

		[JsonProperty("lastFullResetDate")]
		public DateTime LastFullResetDate { get; set; }

		[JsonProperty("requiresHardReset")]
		public bool RequiresHardReset { get; set; }
	}
}
