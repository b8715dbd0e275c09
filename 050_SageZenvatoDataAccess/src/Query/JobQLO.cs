/*
 * Maps JobQueryProperty values to columns of the Jobs table and of the Customers table joined to
 * it, for building job list queries. The one shared instance is reached through Instance.
 * ColumnNameFromEnum gives the bare column name for a property. AliasDictionary combines each bare
 * name with the JOB or CUST alias on first use and caches the result, and FullColumnNameFromEnum
 * reads from that cache. AppendFromClause and AppendJoinClause write the FROM and join text into
 * the caller's StringBuilder. The join condition comes from two dictionary entries that share a
 * bare column name but carry different aliases.
 */
#region Using directives

using Sage.Zenvato.Common.Query;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Text;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes.QueryEnums;

using Sage.DALRONO.RALNONO.Framework.DataAccess;

#endregion Using directives

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Class to mapping job into sqlquery
    /// </summary>
    public class JobQLO : BaseQLO
    {
        #region constants

        /// <summary>
        /// Table names pass through DbManager.Instance.FormatTableName before use. The aliases are
        /// combined with every column name in AliasDictionary, so they must match the aliases
        /// written by AppendFromClause and AppendJoinClause.
        /// </summary>
        private const string JOBS_TABLE = "Jobs";
        private const string CUSTOMER_TABLE = "Customers";
        private const string JOB_ALIAS = "JOB";
        private const string CUSTOMER_ALIAS = "CUST";

        #endregion
        #region Construction

        /// <summary>
        /// Singleton support
        /// </summary>
        private static JobQLO s_instance;
        /// <summary>
        /// Private, so instances come only from Instance.
        /// </summary>
        private JobQLO()
        {
        }

        public static JobQLO Instance
        {
            // Creates the instance on the first read and returns that same object on every later
            // read.
            get
            {
                //check null
                if (s_instance == null)
                {
                    s_instance = new JobQLO();
                }

                return s_instance;
            }
        }

        #endregion Construction
        /// <summary>
        /// Names JobQueryProperty as the enum type that the casts in ColumnNameFromEnum and
        /// FullColumnNameFromEnum expect.
        /// </summary>
        public override System.Type ListViewEnumType
        {
            get { return typeof(JobQueryProperty); }
        }

        /// <summary>
        /// Populate a dictionary that will be ued for full column name mapping
        /// </summary>
        public override Dictionary<Enum, string> AliasDictionary
        {
            // Built on the first read and kept in m_aliasDictionary, so later reads return the
            // same dictionary. Dictionary.Add throws on a repeated key, so each property may be
            // added here only once.
            get
            {
                if (m_aliasDictionary == null)
                {
                    m_aliasDictionary = new Dictionary<Enum, string>();

                    #region Job table columns

                    // Each entry pairs a property with its bare name from ColumnNameFromEnum,
                    // combined with the JOB alias.
                    m_aliasDictionary.Add(JobQueryProperty.JobID, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(JobQueryProperty.JobID)));
                    m_aliasDictionary.Add(JobQueryProperty.JobDescription, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(JobQueryProperty.JobDescription)));
                    m_aliasDictionary.Add(JobQueryProperty.JobType, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(JobQueryProperty.JobType)));
                    m_aliasDictionary.Add(JobQueryProperty.Supervisor, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(JobQueryProperty.Supervisor)));
                    m_aliasDictionary.Add(JobQueryProperty.StartDate, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(JobQueryProperty.StartDate)));
                    m_aliasDictionary.Add(JobQueryProperty.EndDate, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(JobQueryProperty.EndDate)));
                    m_aliasDictionary.Add(JobQueryProperty.CustomField0, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(JobQueryProperty.CustomField0)));
                    m_aliasDictionary.Add(JobQueryProperty.CustomField1, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(JobQueryProperty.CustomField1)));
                    m_aliasDictionary.Add(JobQueryProperty.CustomField2, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(JobQueryProperty.CustomField2)));
                    m_aliasDictionary.Add(JobQueryProperty.CustomField3, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(JobQueryProperty.CustomField3)));
                    m_aliasDictionary.Add(JobQueryProperty.CustomField4, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(JobQueryProperty.CustomField4)));
                    // This is the job-side CustomerRecordNumber. CustomerRecordNumberIn below maps
                    // to the same bare name under CUST, and the two entries form the join
                    // condition in AppendJoinClause.
                    m_aliasDictionary.Add(JobQueryProperty.CustomerRecordNumber, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(JobQueryProperty.CustomerRecordNumber)));
                    m_aliasDictionary.Add(JobQueryProperty.JobIsInactive, BuildColumnName(JOB_ALIAS, ColumnNameFromEnum(JobQueryProperty.JobIsInactive)));

                    #endregion

                    #region CUST table columns

                    // These two are qualified with CUST, so they refer to the joined Customers row
                    // rather than the job row.
                    m_aliasDictionary.Add(JobQueryProperty.CustomerID, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(JobQueryProperty.CustomerID)));
                    m_aliasDictionary.Add(JobQueryProperty.CustomerRecordNumberIn, BuildColumnName(CUSTOMER_ALIAS, ColumnNameFromEnum(JobQueryProperty.CustomerRecordNumberIn)));

                    #endregion
                }
				
                return m_aliasDictionary;
            }
        }


        /// <summary>
        /// The returned value used as the key value in the AliasDictionary
        /// </summary>
        /// <param name="value">JobQueryProperty to translate</param>
        /// <returns>Column name for the property</returns>
        internal override string ColumnNameFromEnum(Enum value)
        {
            // Stays null for any JobQueryProperty value the switch does not list, and that null is
            // what the caller receives.
            string returnValue = null;

            switch ((JobQueryProperty)value)
            {
                #region standard

                case JobQueryProperty.JobID:
                    returnValue = "JobID";
                    break;

                case JobQueryProperty.JobDescription:
                    returnValue = "JobDescription";
                    break;

                case JobQueryProperty.CustomerID:
                    returnValue = "CustomerID";
                    break;

                case JobQueryProperty.JobType:
                    returnValue = "JobType";
                    break;

                case JobQueryProperty.Supervisor:
                    returnValue = "Supervisor";
                    break;

                case JobQueryProperty.StartDate:
                    returnValue = "StartDate";
                    break;

                case JobQueryProperty.EndDate:
                    returnValue = "EndDate";
                    break;

                case JobQueryProperty.CustomField0:
                    returnValue = "CustomField0";
                    break;

                case JobQueryProperty.CustomField1:
                    returnValue = "CustomField1";
                    break;

                case JobQueryProperty.CustomField2:
                    returnValue = "CustomField2";
                    break;

                case JobQueryProperty.CustomField3:
                    returnValue = "CustomField3";
                    break;

                case JobQueryProperty.CustomField4:
                    returnValue = "CustomField4";
                    break;

                case JobQueryProperty.CustomerRecordNumber:
                    returnValue = "CustomerRecordNumber";
                    break;

                // Gives the same bare name as CustomerRecordNumber. Only the alias applied in
                // AliasDictionary tells the two apart.
                case JobQueryProperty.CustomerRecordNumberIn:
                    returnValue = "CustomerRecordNumber";
                    break;

                case JobQueryProperty.JobIsInactive:
                    returnValue = "JobIsInactive";
                    break;

                #endregion
            }

            return returnValue;
        }

        /// <summary>
        /// This differs from ColumnNamFromEnum in that it always includes the table name.
        /// This is used to avoid ambiguous column names when columns with the same column
        /// name are referenced in multiple tables. This method returns the fully qualified column
        /// name that is stored in the AliasDictionary and can be used to set the full property name
        /// on the query filter setting.
        /// </summary>
        /// <param name="value">JobQueryProperty to translate</param>
        /// <returns>Full column name stored in the AliasDicitionary</returns>
        public override string FullColumnNameFromEnum(Enum value)
        {
            string returnValue = null;
            // Reading AliasDictionary below builds the dictionary if this is its first use.
            JobQueryProperty toConvert = (JobQueryProperty)value;

            try
            {
                // A property without an entry raises KeyNotFoundException. The catch turns that
                // into a null return.
                returnValue = AliasDictionary[toConvert];
            }
            catch (KeyNotFoundException)
            {
            }

            return returnValue;
        }

        /// <summary>
        /// Get the from statement for the query
        /// </summary>
        /// <param name="sql"></param>
        protected override void AppendFromClause(StringBuilder sql)
        {
            // Fills SQL_FROM_ALIAS with the formatted Jobs table name and the JOB alias, so the
            // JOB-qualified names in AliasDictionary resolve against this table.
            sql.Append(String.Format(SQL_FROM_ALIAS,
                DbManager.Instance.FormatTableName(JOBS_TABLE), JOB_ALIAS));
        }

        /// <summary>
        /// Get the join statement for the query
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="settings"></param>
        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
        {
            // Arguments go in this order: Customers table, CUST alias, the CUST-qualified
            // CustomerRecordNumber (via CustomerRecordNumberIn), then the JOB-qualified
            // CustomerRecordNumber. The condition matches each job to its customer row.
            sql.Append(String.Format(LEFT_JOIN_STATEMENT, DbManager.Instance.FormatTableName(CUSTOMER_TABLE), CUSTOMER_ALIAS,
                FullColumnNameFromEnum(JobQueryProperty.CustomerRecordNumberIn), FullColumnNameFromEnum(JobQueryProperty.CustomerRecordNumber)));
        }
    }
}
