using System;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    /// <summary>
    /// Serializable, so QuerySettings and any subclass fields must be serializable too.
    /// </summary>
    [Serializable]
    public abstract class QueryManager
    {
        #region Constructors

        protected QueryManager(QuerySettings settings)
        {
            m_settings = settings;
        }
        #endregion

        #region Protected Members
        /// <summary>
        /// The settings are passed whole to the executor on each run; replacing them through
        /// Settings changes the next run.
        /// </summary>
        protected QuerySettings m_settings;
        #endregion

        #region Protected methods
        /// <summary>
        /// Create a <see cref="QueryExecutor"/> that executes the query that the <see cref="QueryManager"/> would like to process.
        /// </summary>
        /// <remarks>
        /// Implementing the <see cref="Executor"/> property allows overriding the *Command referenced
        /// in the query without having to re-implemente the whole <see cref="QueryManager"/>. A good
        /// example of this is in where a strategy is needed to determine a field's value depending on a value in another database
        /// over which the strategy must make reference.
        /// </remarks>
        protected abstract QueryExecutor Executor { get; }
        #endregion

        #region Public methods
        public abstract DataSet Execute();
        #endregion

        #region Properties
        /// <summary>
        /// The settings that determines how this query should function.
        /// </summary>
        public QuerySettings Settings
        {
            get { return m_settings; }
            set { m_settings = value; }
        }
       
        #endregion

        #region Internal/Public methods (needed in unit test)
        /// <summary>
        /// Uses the <see cref="QueryExecutor"/> within this <see cref="QueryManager"/> to execute
        /// the query <see cref="QuerySettings"/>
        /// </summary>
        /// <returns><see cref="DataSet"/> that represents the results of the query</returns>
        /// <remarks>
        /// This method should not be called from anywhere but unit tests
        /// </remarks>
        public virtual DataSet Execute(DbOperationContext dbOperation)
        {
            // Runs with the caller's operation context, so it joins whatever transaction that
            // context holds.
            return Executor.Execute(m_settings, dbOperation);
        }
        #endregion
    }
}
