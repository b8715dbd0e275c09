/*
 * Holds SQL text pieces and small string builders used when composing queries: a date format, a
 * decimal type name, CASE expressions over a header alias HDR, index keywords and a
 * database-creation template. The helpers only format text, so callers must pass fragments that
 * are already valid SQL.
 */
using System;

namespace Sage.Zenvato.DataAccess
{
    public class SQL
    {
        // formats
        public const string FORMAT_DATE = "yyyy-MM-dd";

        // SQL types
        public const string TYPE_DEC2_DISP = "Decimal(16,2)";

        // Peregrine expressions
        public const string RECURRING_EXPRESSION = @"CAST(CASE WHEN HDR.RecurNumber=0 THEN 0 ELSE 1 END AS Bit)";

        /// <summary>
        /// Maps HDR.JrnlKey_Per to a period number by band: 5 stays 5, 20 becomes 6, 30 becomes 2
        /// plus NumMonthInYr read from General_GL where AcctgModule = 4, and 50 becomes 8.
        /// </summary>
        public const string TRX_PERIOD = @"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ";

        /// <summary>
        /// CreateTEMPDB fills {0} with the dictionary directory, and IF NOT EXISTS means a repeat
        /// call leaves an existing TEMPDB in place.
        /// </summary>
        public const string CREATE_TEMPDB = @"
                CREATE DATABASE IF NOT EXISTS TEMPDB
                DICTIONARY_PATH '{0}' V2_METADATA
                ";

        public const string DROP_INDEX = "DROP INDEX";
        public const string CREATE_INDEX = "CREATE INDEX";
        public const string CREATE_UNIQUE_INDEX = "CREATE UNIQUE INDEX";

        // Common helper functions
        public static string Cast(string field, string format)
        {
            // Arguments are inserted verbatim, so Cast("X", TYPE_DEC2_DISP) gives "CAST( X AS
            // Decimal(16,2))".
            return String.Format("CAST( {0} AS {1})", field, format);
        }

        public static string Round(string field, uint noOfDecimals)
        {
            // For example, Round("X", 2) gives "ROUND( X, 2)".
            return String.Format("ROUND( {0}, {1})", field, noOfDecimals);
        }

        public static string CreateTEMPDB(string directoryPath)
        {
            return String.Format(CREATE_TEMPDB, directoryPath);
        }
    }
}
