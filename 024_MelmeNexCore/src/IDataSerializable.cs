using System;
using System.Xml;
 
namespace MelmeNex.Core
{
	/// <summary>
	/// This interface should be used for all objects that implement serialization of an IServiceData object.
	/// </summary>
	/// <remarks>
	/// If you implement IRuleService, you'll want to also implement this as well.
	/// </remarks>
	public interface IDataSerializable
	{
      /// <summary>
      /// Writes to a writer the caller supplies; the caller keeps control of that writer.
      /// </summary>
      void SerializeActionData(System.Xml.XmlWriter writer, object actionData);

	  /// <summary>
	  /// The caller passes the target type, so one service can restore more than one data type.
	  /// </summary>
	  object DeserializeActionData(string xmlObject, Type targetType);
	}
}
