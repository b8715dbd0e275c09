using System.Collections.Generic;

namespace Sage.Zenvato.UI.Advisor
{
    /// <summary>
    /// This class extends ActionData by adding ZenvatoSQLAction specific members
    /// </summary>
    public class ZenvatoSQLData : MelmeNex.Old.Interfaces.ActionDataBase, MelmeNex.Old.Interfaces.IQueryData
    {
        public ZenvatoSQLData()
            :base()
        {
            // Starts non-null so callers can add tokens without checking, though BuildQuery and
            // Validate still allow null.
            ParameterTokens = new List<string>();
        }

        /// <summary>
        /// Both stored procedure kinds skip the placeholder count check in Validate; Scalar and
        /// Reader return a value, NonQuery returns the affected row count.
        /// </summary>
        public enum SqlExecutionType
        {
            Scalar,
            NonQuery,
            StoredProcedure,
            ScalarStoredProcedure,
            Reader
        };
        public string SQL { get; set;}
        public string ConnectionName { get; set; }

        /// <summary>
        /// The type of execution method to use when running the sql
        /// </summary>
        public SqlExecutionType SqlType { get; set; }
        public List<string> ParameterTokens { get; set; }

        #region IQueryData Members
        /// <summary>
        /// Classification is always "ZenvatoSQLAction"
        /// </summary>
        public string Classification
        {
            get { return ZenvatoSQLService.Instance.Classification; }
            // The setter ignores its value so that deserialized data cannot change the
            // classification.
            set { }
        }

        #endregion
    }
}
