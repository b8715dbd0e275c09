using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
	/// <summary>
	/// Enumeration of Smart Posting Status object properties.
	/// </summary>
	[Serializable]
	public enum SmartPostingStatusProperty
	{
		/// <summary>
		/// Members take default values from zero, so RecordNumber is 0 and LastUpdateCounter is 11.
		/// </summary>
		RecordNumber,
		CompanyID,
		FolderCreationTime,
		CompanyPath,
		Status,
		LastScanTime,
		InsertTime,
		ErrorCount,
		ErrorJournal,
		CountToPost,
		CountPosted,
		LastUpdateCounter
	}
}
