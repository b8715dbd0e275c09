/*
 * Declares the COM interface for a today view, returning summary register XML for a date, reading
 * and writing per-user preferences by ID, and holding a settable date.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.PawWebLib
{
	[Guid(COMInterfaceDefs.IPTTodayGuid)]
	public interface IPTToday
	{
		[DispId(1)]
		String GetSummaryRegisterXML(DateTime dtCurDate);

		[DispId(2)]
		Object GetCurrentUserPreference(String strID, Object varDefault);

		[DispId(3)]
		void SetCurrentUserPreference(String strID, Object value);

		[DispId(4)]
		DateTime PTTodayDate
		{
			get;
			set;
		}
	};

}
