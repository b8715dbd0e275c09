/*
 * Packages six arrays, given once at construction, as a read-only COM object. Each one is read by
 * index through its own method and sized through its own Length property. The names pair each
 * service list with a date list. The code does not tie their lengths together, though, so each
 * Length reports only its own array.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.PawWebLib
{
    [
    Guid(COMInterfaceDefs.ObsInfoGuid),
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(IObsoleteInfo))
    ]
    public class ObsoleteInfo : IObsoleteInfo
    {
        /// <summary>
        /// Array references are stored as given; nothing checks for null or equal lengths, and
        /// nothing here can replace them later.
        /// </summary>
        public ObsoleteInfo(
                string[] varObsoleteWarningServices,
                DateTime[] varObsoleteWarningDates,
                string[] varObsoleteServices,
                DateTime[] varObsoleteDates,
                string[] varRetiredWarningServices,
                DateTime[] varRetiredWarningDates
            )
        {
            m_ObsoleteWarningServices = varObsoleteWarningServices;
            m_ObsoleteWarningDates = varObsoleteWarningDates;
            m_ObsoleteServices = varObsoleteServices;
            m_ObsoleteDates = varObsoleteDates;
            m_RetiredWarningServices = varRetiredWarningServices;
            m_RetiredWarningDates = varRetiredWarningDates;
        }

        #region IObsoleteInfo Members

        /// <summary>
        /// An index outside 0 to Length - 1 throws IndexOutOfRangeException; for example, index 3
        /// on a three-element array throws.
        /// </summary>
        public string ObsoleteWarningServices(int index)
        {
            return m_ObsoleteWarningServices[index];
        }

        public DateTime ObsoleteWarningDates(int index)
        {
            return m_ObsoleteWarningDates[index];
        }

        public string ObsoleteServices(int index)
        {
            return m_ObsoleteServices[index];
        }

        public DateTime ObsoleteDates(int index)
        {
            return m_ObsoleteDates[index];
        }

        public string RetiredWarningServices(int index)
        {
            return m_RetiredWarningServices[index];
        }

        public DateTime RetiredWarningDates(int index)
        {
            return m_RetiredWarningDates[index];
        }

        /// <summary>
        /// Callers should size each list with its own Length property, not with its partner's,
        /// since matching lengths are never enforced.
        /// </summary>
        public int ObsoleteWarningServicesLength
        {
            get { return m_ObsoleteWarningServices.Length; }
        }

        public int ObsoleteWarningDatesLength
        {
            get { return m_ObsoleteWarningDates.Length; }
        }

        public int ObsoleteServicesLength
        {
            get { return m_ObsoleteServices.Length; }
        }

        public int ObsoleteDatesLength
        {
            get { return m_ObsoleteDates.Length; }
        }

        public int RetiredWarningServicesLength
        {
            get { return m_RetiredWarningServices.Length; }
        }

        public int RetiredWarningDatesLength
        {
            get { return m_RetiredWarningDates.Length; }
        }

        private string[] m_ObsoleteWarningServices;
        private DateTime[] m_ObsoleteWarningDates;
        private string[] m_ObsoleteServices;
        private DateTime[] m_ObsoleteDates;
        private string[] m_RetiredWarningServices;
        private DateTime[] m_RetiredWarningDates;
        #endregion

    }
}
