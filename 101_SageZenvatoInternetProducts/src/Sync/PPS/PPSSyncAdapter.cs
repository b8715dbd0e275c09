/*
 * A COM-exposed adapter that holds no state and passes each IPPSSyncAdapter call unchanged to
 * PPSSyncTool.CurrentInstance, returning its result. The ref parameters of GetVersion and DataOut
 * carry that instance's output back to the COM caller. CurrentInstance has to be set before any of
 * these calls.
 */
using System;
using System.Runtime.InteropServices;

using Sage.Zenvato.InternetProducts.SyncUtils;

namespace Sage.Zenvato.InternetProducts.Sync.PPS
{
	[Guid("F558F4F4-DB36-4C8E-9D4E-F85AC5F528DB")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("Zenvato.SyncAdapter")]
	[ComDefaultInterface(typeof(IPPSSyncAdapter))]
	public class PPSSyncAdapter : IPPSSyncAdapter
	{
		#region IPPSSyncAdapter Members

		public bool GetVersion(string strType, string strUserDefined, ref int lVersion)
		{
			return PPSSyncTool.CurrentInstance.GetVersion(strType, strUserDefined, ref lVersion);			
		}

		public bool DataOut(string strType, string strCompanyId, string strUserDefined, ref string strData)
		{
			return PPSSyncTool.CurrentInstance.DataOut(strType, strCompanyId, strUserDefined, ref strData);
		}

		public bool DataIn(string strType, string strCompanyId, string strUserDefined, string strData)
		{
			return PPSSyncTool.CurrentInstance.DataIn(strType, strCompanyId, strUserDefined, strData);
		}

		#endregion

	}
}
