using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.PawWebLib
{
	/// <summary>
	/// ptCalendar interface used to Show the Calendar control as a popup modal dialog.
	/// </summary>
	[Guid(COMInterfaceDefs.IptCalendarGuid)]
	public interface IptCalendar
	{
		/// <summary>
		/// Date type Property that gets and sets the Current Date Selection
		/// </summary>
		DateTime CurrentDate {[DispId(1)] get;[DispId(2)] set;}  

		/// <summary>
		/// String type Property that gets and sets the Current Date Selection as a formatted string
		/// </summary>
		String CurrentDateFormatted {[DispId(3)] get;[DispId(4)] set;}  

        /// <summary>
        /// This function opens the Microsft Calendar control in the Modal dialog
        /// </summary>
        [DispId(5)]
        Boolean ShowCalendar();

        /// <summary>
        /// This function is an Extension of the ShowCalendar function to display a caption above the calendar in the modal dialog 
        /// </summary>
        [DispId(6)]
        Boolean ShowCalendarEx(String Caption);
        
	}

}
