/*
 * COM-visible date picker. ShowCalendarEx opens frmCalendar at the mouse cursor, seeded with
 * CurrentDate. On OK it copies the chosen date back and stores a month/day/year string in
 * CurrentDateFormatted; on cancel both properties stay unchanged.
 */
using System;
using System.Runtime.InteropServices;
using Sage.Zenvato.InternetProducts.PawWebLib.Forms;

namespace Sage.Zenvato.InternetProducts.PawWebLib
{
    /// <summary>
    /// Implementation of IptCalendar
    /// </summary>
    [ProgId("InternetProducts33.ptCalendar")]
    [Guid(COMInterfaceDefs.ptCalendarGuid)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IptCalendar))]
    public class ptCalendar : IptCalendar
    {
        /// <summary>
        /// This defaults to the moment the object was created, including the time of day.
        /// CurrentDateFormatted stays empty until the first OK.
        /// </summary>
        private DateTime m_CurrentDate = DateTime.Now;
        private string m_CurrentDateFormatted = String.Empty;

        public DateTime CurrentDate
        {
            get { return m_CurrentDate; }
            set { m_CurrentDate = value; }
        }

        public string CurrentDateFormatted
        {
            get { return m_CurrentDateFormatted; }
            set { m_CurrentDateFormatted = value; }
        }

        public bool ShowCalendar()
        {
            // Same as ShowCalendarEx with the fixed caption "Sage 50".
            return ShowCalendarEx("Sage 50");
        }

        public bool ShowCalendarEx(string Caption)
        {
            bool bRetVal = false;

            using (frmCalendar calendar = new frmCalendar())
            {
                calendar.Text = Caption;
                calendar.CurrentDate = CurrentDate;
                calendar.Location = System.Windows.Forms.Cursor.Position;

                bRetVal = calendar.ShowDialog() == System.Windows.Forms.DialogResult.OK;
                if (bRetVal == true)
                {
                    CurrentDate = calendar.CurrentDate;
                    // In a .NET custom format, "/" is the current culture's date separator, so the
                    // result uses that separator. The month and day are always padded to two
                    // digits and the year to four.
                    CurrentDateFormatted = CurrentDate.ToString("MM/dd/yyyy");
                }
            }
            return bRetVal;
        }
    }
}
