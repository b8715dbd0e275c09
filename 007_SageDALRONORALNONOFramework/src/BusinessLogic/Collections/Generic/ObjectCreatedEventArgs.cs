using System;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic
{
	/// <summary>
	/// Arguements for the DataSource.ListObjectCreated event handler for the ListEntitySource type.
	/// </summary>
	public class ObjectCreatedEventArgs : EventArgs
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="createdObject"></param>
		public ObjectCreatedEventArgs(object createdObject)
		{
			// DesiredIndex and ActualIndex both start at 0. A source that needs them must set them
			// itself.
			this.DataSourceObject = createdObject;
		}

		/// <summary>
		/// Gets or sets the object that was created by the data source.
		/// </summary>
		public object DataSourceObject { get; set; }

		/// <summary>
		/// Gets the computed index for the item that was returned by the Source object's GetDataForIndex implementation.
		/// </summary>
		/// <remarks>
		/// In some cases, the object returned from the GetDataForIndex process may be different than the item that was actually
		/// requested.  For example, if the list is disabled (in some special purpose UI's), the GetDataForIndex may return a
		/// blank item.  The Source object can set the DesiredIndex to a valid value, and retrieve the actual Object in the
		/// ActualIndex value.
		/// </remarks>
		public int DesiredIndex { get; set; }

		/// <summary>
		/// Gets the computed index for the item that was returned by the Source object's GetDataForIndex implementation.
		/// </summary>
		/// <remarks>
		/// In some cases, the object returned from the GetDataForIndex process may be different than the item that was actually
		/// requested.  For example, if the list is disabled (in some special purpose UI's), the GetDataForIndex may return a
		/// blank item.  The Source object can set the DesiredIndex to a valid value, and retrieve the actual Object in the
		/// ActualIndex value.
		/// </remarks>
		public int ActualIndex { get; set; }
	}
}
