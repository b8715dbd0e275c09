/*
 * Hands out account numbers from a numeric range in steps of 10, beginning one step above the
 * minimum.
 */
namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Account number range
    /// </summary>
    public class ZenvatoAccountRange
    {
        #region Constants

        private static readonly int NEXT_INCREMENT_FOR_ACCOUNT = 10;
        
        #endregion

        #region Members

        private int m_minValue;
        private int m_maxValue;        
        private int m_currentValue;
        
        #endregion

        #region Properties

        public int CurrentValue
        {
            get { return m_currentValue; }
            set { m_currentValue = value; }
        }

        public int MaxValue
        {
            get { return m_maxValue; }
            set { m_maxValue = value; }
        }

        public int MinValue
        {
            get { return m_minValue; }
            set { m_minValue = value; }
        }
        
        #endregion

        #region Functions

        /// <summary>
        /// The step is added before the value is returned, so the first value is MinValue + 10: a
        /// range built with 1000 and 1999 yields 1010, then 1020, and so on.
        /// </summary>
        public int GetNextValue()
        { 
            m_currentValue += NEXT_INCREMENT_FOR_ACCOUNT;
            return m_currentValue;
        }

        public ZenvatoAccountRange(int minVal, int maxVal)
        {
            m_minValue = minVal;
            m_maxValue = maxVal;
            // Starting at the minimum means GetNextValue never returns the minimum itself unless
            // CurrentValue is set lower.
            m_currentValue = minVal;
        }
        
        #endregion

    }
}
