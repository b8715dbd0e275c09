using System;
using System.Xml;

namespace Sage.Zenvato.InternetProducts.SyncUtils
{
	/// <summary>
	/// Class to encapsulate the management info on an element
	/// </summary>
	internal class KeyInfo
	{
		private XmlDocument m_oXML;

		/// <summary>
		/// Invalid XML leaves the object uninitialized instead of throwing, and every property then
		/// returns its default.
		/// </summary>
		public void LoadXml(string sXml)
		{
			try
			{
				m_oXML = new XmlDocument();
				m_oXML.LoadXml(sXml);
			}
			catch (Exception)
			{
				m_oXML = null;
			}

		}

		/// <summary>
		/// Whether the class has been initialized, ie. has its Xml been loaded
		/// </summary>
		public bool isInitialized
		{
			get { return m_oXML != null; }
		}

		/// <summary>
		/// Whether this element can be Smart synced.
		/// </summary>
		public bool isSmartSyncElement
		{
			get { return !string.IsNullOrEmpty(XmlIdentity); }
		}

		/// <summary>
		/// The type of the Element
		/// </summary>
		public int EntityType
		{
			get
			{
				int lType = -1;

				if (isInitialized)
				{
					XmlNode oResult = m_oXML.SelectSingleNode("RESULT/EntityType");
					if (oResult != null)
					{
						// A non-numeric EntityType throws a FormatException from this getter; -1
						// only means the node is missing or nothing is loaded.
						lType = int.Parse(oResult.InnerText);
					}
				}

				return lType;
			}
		}

		/// <summary>
		/// The Server Key
		/// </summary>
		public string ServerKey
		{
			get
			{
				string sKey = string.Empty;

				if (isInitialized)
				{
					XmlNode oResult = m_oXML.SelectSingleNode("RESULT/ServerKey");
					if (oResult != null)
					{
						sKey = oResult.InnerText;
					}
				}

				return sKey;
			}
		}

		/// <summary>
		/// The Local Key 
		/// </summary>
		public string LocalKey
		{
			get
			{
				string sKey = string.Empty;

				if (isInitialized)
				{
					XmlNode oResult = m_oXML.SelectSingleNode("RESULT/LocalKey");
					if (oResult != null)
					{
						sKey = oResult.InnerText;
					}
				}

				return sKey;
			}
		}

		/// <summary>
		/// The uniuqe ID of the logged action for the element
		/// </summary>
		public string LogName
		{
			get
			{
				string sLog = string.Empty;

				if (isInitialized)
				{
					XmlNode oResult = m_oXML.SelectSingleNode("RESULT/LogName");
					if (oResult != null)
					{
						sLog = oResult.InnerText;
					}
				}

				return sLog;
			}
		}

		/// <summary>
		///  The XML that identifies the element for Smart Sync
		/// </summary>
		public string XmlIdentity
		{
			get
			{
				string sIdent = string.Empty;

				if (isInitialized)
				{
					try
					{
						XmlNode oResult = m_oXML.SelectSingleNode("RESULT/IDENTITY");
						if (oResult != null)
						{
							// Takes the inner markup of IDENTITY, so an empty element gives an
							// empty string and the record does not count as Smart Sync.
							sIdent = oResult.InnerXml;
						}
					}
					catch
					{ }
				}

				return sIdent;
			}
		}
	}
}
