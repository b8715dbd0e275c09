using System.Collections.Generic;
using MelmeNex.Core;

namespace MelmeNex.Data
{
    /// <summary>
    /// How a statement is run and what Execute returns for it.
    /// </summary>
    public enum SqlExecutionType
    {
        /// <summary>The number of rows changed (a boxed int).</summary>
        ExecuteNonQuery,
        /// <summary>The first column of the first row.</summary>
        ExecuteScalar,
        /// <summary>An open IDataReader; disposing it closes its connection.</summary>
        ExecuteReader,
        /// <summary>A filled DataTable.</summary>
        ExecuteDataTable
    }

    /// <summary>
    /// Runs SQL against the advisor's database. Parameters bind by name to ":name", "@name" or
    /// "$name" placeholders; parameters whose name the statement does not hold fill its "?"
    /// placeholders in list order.
    /// </summary>
    public interface ISQLDataAccess
    {
        object Execute(string sql, IList<Parameter> parameters, SqlExecutionType executionType);
    }

    /// <summary>
    /// A prepared SQL query of a query service: its text and how to run it.
    /// </summary>
    public class SQLServiceData : ServiceData_Base
    {
        public string SQL { get; set; }

        public SqlExecutionType SqlType { get; set; }
    }
}
