/*
 * Holds a display name paired with an employee Guid, both readable and writable through properties
 * with no validation.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Payroll.BusinessLogic.Maintenance
{
    internal class EmployeeMaintenanceSupervisorModel
    {
        #region Constructors

        /// <summary>
        /// Stores both arguments as given, so a null name stays null here.
        /// </summary>
        public EmployeeMaintenanceSupervisorModel(String name, Guid employeeGuid)
        {
            m_name = name;
            m_employeeGuid = employeeGuid;
        }

        /// <summary>
        /// Starts with an empty name and Guid.Empty, so a default instance never holds null.
        /// </summary>
        public EmployeeMaintenanceSupervisorModel()
        {
            m_name = String.Empty;
            m_employeeGuid = Guid.Empty;
        }
        #endregion

        #region Public Properties

        public String Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public Guid EmployeeGuid
        {
            get { return m_employeeGuid; }
            set
            {
                m_employeeGuid = value;
            }
        }
        #endregion

        #region Member Variables

        private String m_name;
        private Guid m_employeeGuid;
        #endregion

    }
}
