/*
 * Query data that names one token of the shared ApplicationDataService, with optional string
 * parameters. The token list and classification are read from that service each time, not stored
 * here.
 */
#region Using Directives
using System;
using System.Xml.Serialization;


#endregion

namespace MelmeNex.Old.Interfaces
{
	/// <summary>
	/// A basic IActionData type defining the data of an AppResource.
	/// </summary>
	[Serializable]
	public class ApplicationData : ActionDataBase, IQueryData
	{
		private const uint SCHEMA_VERSION				= 2;

		public ApplicationData()
		{
			// PrepareQueryData rejects an empty token, so this default must be replaced before
			// evaluation.
			Token = String.Empty;
			Parameters = null;
		}
		#region IActionData Members
		public uint Version
		{
			get { return SCHEMA_VERSION; }
			set
			{
				// XmlSerializer calls this setter, so serialized data carrying any version other
				// than 2 fails to deserialize.
				if (value != SCHEMA_VERSION)
				{
                    throw new IncompatibleVersionException(Version);
				}
			}
		}
		#endregion
		public string Token { get; set; }
		[XmlIgnore]
		public string[] AvailableTokens
		{
			get
			{
				return ApplicationDataService.Instance.Tokens;
			}
		}

		public string Classification
		{
			get { return ApplicationDataService.Instance.Classification; }
			// Setter discards its value.
			set { }
		}

		public SerializableDictionary<string, string> Parameters { get; set; }
	}
}
