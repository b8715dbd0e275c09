using System;

namespace MelmeNex.Core
{
	/// <summary>
	/// Describes a batch of container data used by many forms of execution
	/// </summary>
	public interface IServiceData : ICloneable
	{
		/// <summary>
		/// Name and Description are the data's fields; clones must copy them too.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// The detailed description for a particular Service Data Item.
		/// For Action Data Items, this may be displayed under the Action/Query tab within the Windows Browser.
		/// </summary>
		string Description { get; set; }
		
	}
}
