using System;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic
{
	/// <summary>
	/// Arguments for the ListCapacityChanged event of a list data source.
	/// </summary>
	public class CapacityChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets or sets the capacity needed by the list.
		/// </summary>
		public int CapacityNeeded { get; set; }
	}
}
