namespace Sage.Zenvato.DataTypes
{
	/// <summary>
	/// Represents the AIDoc vendor mapping sync upload task status.
	/// </summary>
	public enum AIDocVendorSyncUploadStatus
	{
		/// <summary>
		/// The pending mapping upload process.
		/// </summary>
		Pending = 0,

		/// <summary>
		/// The mapping has successfully synced with the partner web service.
		/// </summary>
		Success = 1,

		/// <summary>
		/// Failed to sync the mappings with the partner web service.
		/// </summary>
		Failed = 2,
		// Members the callers in 090 use; their values follow the highest above.
		SUCCESS = Success,
	}
}
