namespace Sage.Zenvato.Common
{
	using Sage.DALRONO.RALNONO.Framework.DataTypes;

	/// <summary>
	/// This class uses to query the records from Database by active status
	/// </summary>
	public class SageDriveActiveQuerySettings : QuerySettings
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SageDriveActiveQuerySettings" /> class.
		/// </summary>
		public SageDriveActiveQuerySettings()
		{
		}
	}

	/// <summary>
	/// This class uses to query the records from Database by DataSetID
	/// </summary>
	public class SageDriveDataSetIDQuerySettings : QuerySettings
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SageDriveDataSetIDQuerySettings" /> class.
		/// </summary>
		public SageDriveDataSetIDQuerySettings()
		{
		}
	}
}
