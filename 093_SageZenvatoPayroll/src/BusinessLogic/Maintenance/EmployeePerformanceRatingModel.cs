/*
 * Holds one performance rating text paired with an integer index; both are set in the constructor
 * and stay writable through properties, with no validation.
 */
namespace Sage.Zenvato.Payroll.BusinessLogic.Maintenance
{
    /// <summary>
    /// Implements a data model containing employee performance rating options.
    /// </summary>
    public class EmployeePerformanceRatingModel
    {
        #region Members

        /// <summary>
        /// May be null or empty; the constructor and the setter store whatever string they receive.
        /// </summary>
        private string m_rating;
        private int m_index;

        #endregion Members

        #region Construction

        public EmployeePerformanceRatingModel(string rating, int index)
        {
            m_rating = rating;
            m_index = index;
        }

        #endregion Construction

        #region Properties

        public string Rating
        {
            get { return m_rating; }
            set { m_rating = value; }
        }

        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }

        #endregion Properties
    }
}
