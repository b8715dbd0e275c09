using System;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess
{
	#region MaintenanceDHO

	/// <summary>
	/// This is the base class for Maintenance objects that have a GUID
	/// </summary>
	[Serializable]
	public abstract class MaintenanceDHO : ZenvatoDHO
	{
		/// <summary>
		/// Constructor
		/// </summary>
		protected MaintenanceDHO()
			: base()
		{ }

		/// <summary>
		/// ID of the Maintenance object
		/// </summary>
		public abstract string ID { get; set;}

		/// <summary>
		/// Primary key of the Maintenance object.
		/// </summary>
		public abstract Guid Guid { get; set;}

	}//end MaintenanceDHO


	#endregion MaintenanceDHO
}
