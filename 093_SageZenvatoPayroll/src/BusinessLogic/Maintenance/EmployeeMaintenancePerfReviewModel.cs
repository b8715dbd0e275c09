using System;
using System.Linq;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic.Maintenance
{
    /// <summary>
    /// Builds the review grid for one employee: one row per saved review plus a trailing row for
    /// entering a new review.
    /// </summary>
    internal class EmployeeMaintenancePerfReviewModel
    {
        #region Constructors

        public EmployeeMaintenancePerfReviewModel(Employee employee)
        {
            m_employee = employee;
            InitializePerfReviewTable();
        }

        #endregion

        #region Public Properties

        public Employee Employee
        {
            get { return m_employee; }
        }

        public DateTime NextReviewDate
        {
            get
            {
                // With no next review date set, the current time is returned, so the value changes
                // from call to call.
                return m_employee.NextReviewDate == null ? DateTime.Now : m_employee.NextReviewDate.Value;
            }
        }

        public DataView GridDataSource
        {
            get { return GetGridDataSource(); }
        }

        #endregion

        #region Protected Methods

        protected void InitializePerfReviewTable()
        {
            m_perfReviewTable = new DataTable("PerformanceReview");
            m_perfReviewTable.Columns.Add("ReviewGuid", typeof(String));
            m_perfReviewTable.Columns.Add("Date", typeof(DateTime));
            m_perfReviewTable.Columns.Add("Rating", typeof(String));
            m_perfReviewTable.Columns.Add("Reviewer", typeof(String));
            m_perfReviewTable.Columns.Add("Notes", typeof(String));
            m_perfReviewTable.Columns.Add("Attachments", typeof(string));
            m_perfReviewTable.Columns.Add("AttachmentCount", typeof(int));
            // OnTop marks the row kind: 0 for a saved review, 1 for the blank new-review row.
            m_perfReviewTable.Columns.Add("OnTop", typeof(int));
        }

        /// <summary>
        /// Refreshes the review list before reading it, so rows reflect the stored reviews at the
        /// time of the call.
        /// </summary>
        protected DataView GetGridDataSource()
        {
            m_employee.EmployeeReviewList.Refresh();

            foreach (EmployeeReview review in (KeyedDataList)m_employee.EmployeeReviewList)
            {
                // load the guid into a string
                String reviewGuid = review.Guid.ToString();

                // add supervisor name to list
                String strReviewerName = String.Empty;
                // An empty reviewer guid means no reviewer was chosen, and the name stays empty.
                if (review.ReviewerGuid != Guid.Empty) // if reviewer guid == guid.empty, supervisor option was 'none'
                {
                    try
                    {
                        // If the reviewer can't be loaded, the row still appears with a blank
                        // reviewer name.
                        Employee reviewerEmployee = new Employee(new KeyInfo<Guid>(review.ReviewerGuid));
                        strReviewerName = reviewerEmployee.EmployeeName;
                    }
                    catch (RecordNotFoundException)
                    {
                        // the record is not found, either because it is deleted or the user does not have permission to see it
                    }
                }

                // see if attachment bundle has any items, load into grid data
                AttachmentBundle bundle = new AttachmentBundle();
                // The bundle from Get replaces the one just constructed, so counts come from the
                // stored attachments.
                bundle = AttachmentBundle.Get(review.Guid);
                
                // Link text depends on the count: 3 attachments shows "View/edit", 0 shows "Add".
                string attachments = bundle.Attachments.Count > 0 ? "View/edit" : "Add";

                // if there is a rating
                string rating = review.Rating != -1 ? PRDefaults.Instance.ReviewRatingDescriptions[review.Rating] : String.Empty;

                // Values must follow the column order set in InitializePerfReviewTable, and a
                // rating of -1 means no rating.
                object[] row = new object[] { reviewGuid, // guid kept in the grid as a hidden column
                                            review.ReviewDate, 
                                            rating, 
                                            strReviewerName,
                                            review.Notes,
                                            attachments,
                                            bundle.Attachments.Count,
                                            0 //normal row
                                            };
                m_perfReviewTable.Rows.Add(row);
            }

            // blank row for new employee review
            AddRowForNewReview();

            return m_perfReviewTable.DefaultView;
        }

        protected void AddRowForNewReview()
        {
            // add supervisor 
            String strSupervisorName = String.Empty;
            // The new review defaults its reviewer to the employee's current supervisor, when one
            // is set.
            if (m_employee.SupervisorGuid != Guid.Empty)
            {
                try
                {
                    Employee supervisorEmployee = new Employee(new KeyInfo<Guid>(m_employee.SupervisorGuid));
                    strSupervisorName = supervisorEmployee.EmployeeName;
                }
                catch (RecordNotFoundException)
                {
                    // the record is not found, either because it is deleted or the user does not have permission to see it
                }
            }

            // Gets a fresh guid so it can't match any saved review's guid.
            object[] row = new object[] { Guid.NewGuid().ToString(),
                                        DateTime.Now,
                                        null, // null rating
                                        strSupervisorName,
                                        String.Empty, // notes
                                        "Add", //attachments
                                        0, // zero attachments
                                        1 // 1 indicates add row
            };

            m_perfReviewTable.Rows.Add(row);
        }
        #endregion

        #region Member Variables

        private Employee m_employee;
        private DataTable m_perfReviewTable;
        #endregion
    }
}
