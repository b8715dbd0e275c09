using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Xml;
using Sage.Zenvato.InternetProducts.SyncUtils;

namespace Sage.Zenvato.InternetProducts.Sync.PPS
{
	/// <summary>
	/// The thing exported to synadapters is related to the specific implementation
	/// in the adapter.  JobPhaseCostsCodeKeyAdapter is simply an implementation of the
	/// adapter interface for handling the export of JobPhaseCostsCodeKey records.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IExportAdapter))]
	internal class JobPhaseCostsCodeKeyAdapter : IExportAdapter
	{
		public JobPhaseCostsCodeKeyAdapter()
		{
		}

		private StringDictionary		m_colNodes = new StringDictionary();
		private Exception				m_AddNodeError;

		/// <summary>
		/// Maps the GUID to the ID from the root's GUID and ID children. Both are stored
		/// upper-case, and braces are trimmed from the GUID, so "{ab-1}" is stored as "AB-1". A
		/// duplicate GUID or a missing node makes it return false and keeps the error in
		/// AddNodeError.
		/// </summary>
		public bool AddNode(string sXml)
		{
			bool result = false;
			m_AddNodeError = null;
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(sXml);
				string sID = doc.SelectSingleNode("//" + doc.FirstChild.Name + "/ID").InnerText.ToUpper();
				string sGuid = doc.SelectSingleNode("//" + doc.FirstChild.Name + "/GUID").InnerText.ToUpper();
				sGuid = sGuid.TrimEnd('}').TrimStart('{');
				

				m_colNodes.Add(sGuid, sID);
				result = true;
			}
			catch (Exception ex)
			{
				m_AddNodeError = ex;
				result = false;
			}
			return result;
		}

		public Exception AddNodeError
		{
			get {return m_AddNodeError; }
			internal set{ m_AddNodeError = value; }
		}

		/// <summary>
		/// Looks up the GUID upper-cased with braces trimmed, the same form AddNode stores.
		/// Returns false with an empty ID when it is not found or the GUID is null.
		/// </summary>
		public bool GetIDFromGuid(string guid, out string ID)
		{
			bool result = false;
			ID = "";
			try
			{
				string sKey = guid.ToUpper().TrimEnd('}').TrimStart('{');
				if (m_colNodes.ContainsKey(sKey))
				{
					ID = m_colNodes[sKey];
					result = true;
				}
			}
			catch
			{
				result = false;
			}
			return result;
		}
	}

}
