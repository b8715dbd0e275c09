/*
 * Holds one employment status text paired with an integer index; both are set in the constructor
 * and stay writable through properties, with no checks on either value.
 */
namespace Sage.Zenvato.Payroll.BusinessLogic.Maintenance
{
    /// <summary>
    /// Implements the model containing employee employment statuses.
    /// </summary>
    public class EmployeeEmploymentStatusModel 
    {
        #region Members

        private string m_status;
        /// <summary>
        /// Not checked for range or uniqueness; any int, including a negative one, is stored as
        /// given.
        /// </summary>
        private int m_index;

        #endregion Members

        #region Construction

        public EmployeeEmploymentStatusModel(string status, int index)
        {
            m_status = status;
            m_index = index;
        }

        #endregion Construction

        #region Properties

        public string Status
        {
            get { return m_status; }
            set { m_status = value; }
        }

        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }

        #endregion Properties
    }
}
