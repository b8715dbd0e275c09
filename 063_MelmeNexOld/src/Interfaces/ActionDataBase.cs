#region Using Directives
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using MelmeNex.Old.Utilities;
using MelmeNex.Old.Interfaces;

#endregion

namespace MelmeNex.Old.Interfaces
{
	public abstract class ActionDataBase : IActionData, ICloneable
	{
		/// <summary>
		/// Kept out of the XML, so Clone and every serialized form drop the window identification.
		/// </summary>
		[XmlIgnore]
		public IWindowIdentification WindowIdentification { get; set; }

		public string Name { get; set; }
		public string Description { get; set; }
		#region ICloneable Members

		/// <summary>
		/// Default clone method to support simple rule actions like callrulemethod and modifyrulecondition. All derived ActionData 
		/// classes should implement their own copy constructors to copy any instance specific data.
		/// </summary>
		public virtual object Clone()
		{
			object retVal = null;

			try
			{
				// Copy the action data by serializing then deserializing into a new copy of the action data
				string xmlObject = null;
				// Uses the runtime type, so a derived class round-trips through its own public
				// read/write properties.
				XmlSerializer xmlSerial = new XmlSerializer(this.GetType());
				using (StringWriter writer = new StringWriter())
				{
					xmlSerial.Serialize(writer, this);
					xmlObject = writer.ToString();
				}

				using (XmlReader xmlReader = new XmlTextReader(new StringReader(xmlObject)))
				{
					retVal = xmlSerial.Deserialize(xmlReader);
				}
			}
			catch (Exception e)
			{
				string errMsg = string.Format("Could not clone {0} due to {1}", this.GetType().Name, e.Message);
				IPALogger.Instance.WriteEvent(LogFile.RecordType.Error, errMsg);
			}

			return retVal;
		}

		#endregion
	}
}
