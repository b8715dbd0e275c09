/*
 * Orders ExpensePayrollBenefit rows for a wizard page's list. The constructor records the column,
 * the page and the direction. Compare uses the column and page to choose which property to
 * compare, then flips the sign for descending order.
 */
using System;
using System.Collections;
using System.Windows.Forms; // For SortOrder
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.Payroll.BusinessLogic;
using Sage.Zenvato.UI;


namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>
    /// This sorts the entries in the Employee Expense List by the chosen column.
    /// </summary>

    internal class GLAccoutSortHelper : IComparer
    {
        public GLAccoutSortHelper(int columnIndex, SortOrder sortOrder, PayrollWizardPageIDs pageID)
        {
            m_columnIndex = columnIndex;
            m_pageID = pageID;

            // SortOrder.None matches neither branch, so the modifier keeps whatever value it
            // already had.
            if (sortOrder == SortOrder.Descending)
            {
                sortOrderModifier = -1;
            }
            else if (sortOrder == SortOrder.Ascending)
            {
                sortOrderModifier = 1;
            }
        }

        #region IComparer Members

        /// <summary>
        /// Both arguments must be ExpensePayrollBenefit or the casts throw; any column and page
        /// pair not matched below leaves the result at 0, so the rows count as equal.
        /// </summary>
        public int Compare(Object x, Object y)
        {
            ExpensePayrollBenefit expense1 = (ExpensePayrollBenefit)x;
            ExpensePayrollBenefit expense2 = (ExpensePayrollBenefit)y;

            int returnVal = 0;

            // It is the responsibility of the wizard page
            // to inform this helper which list is being sorted.

            if (m_columnIndex == 0)
            {
                // Sort by name

                returnVal = expense1.Name.CompareTo(expense2.Name);
            }
            else if (m_pageID == PayrollWizardPageIDs.GLAcctEmployee)
            {
                if (m_columnIndex == 1)
                {
                    returnVal = expense1.GLAccount.CompareTo(expense2.GLAccount);
                }
            }
            else if (m_pageID == PayrollWizardPageIDs.GLAcctCompany)
            {
                if (m_columnIndex == 1)
                {
                    returnVal = expense1.ExpenseAccount.CompareTo(expense2.ExpenseAccount);
                }
                else if (m_columnIndex == 2)
                {
                    returnVal = expense1.LiabilityAccount.CompareTo(expense2.LiabilityAccount);
                }
            }

            // When descending, a CompareTo result of -1 becomes 1, so x is placed after y.
            return (returnVal * sortOrderModifier);
        }

        #endregion

        #region -- Private Member Variables -----------------------------------

        private int m_columnIndex = 0;
        PayrollWizardPageIDs m_pageID;
        /// <summary>
        /// Static, so every instance shares one direction, and the last constructor to set it wins.
        /// </summary>
        private static int sortOrderModifier = 1;

        #endregion
    }
}
