/*
 * Holds an XML node string, with the result and error of adding it; the constructor sets only the
 * XML.
 */
using System;
using System.Runtime.InteropServices;


namespace Sage.Zenvato.InternetProducts.SyncUtils
{
	[ComVisible(false)]
	public class AddNodeArgs
	{
		public AddNodeArgs(string sXml)
		{				
			m_sXml = sXml;
		}

		public string m_sXml = string.Empty;
		public Exception m_AddNodeError;
		public bool m_result;
	}
}
