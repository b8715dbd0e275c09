// Stands in for PsqlException of the database engine's ADO.NET provider Pervasive.Data.SqlClient. PostgreSQL
// errors are given the engine's message text, which is what the program reads to tell them apart (the
// "(Btrieve Error n)" status at the end of the message, or the engine's wording): a duplicate key is status 5,
// a row lock that can't be had status 84, a table lock status 85, too many connections status 161 (user count
// reached), an unknown database status 11; an unknown table, a refused login and a refused connection get the
// engine's words. Connections wait at most two seconds for a lock (PsqlConnection), as the engine does not
// queue lock requests.
using System;
using System.Data.Common;
using System.Net.Sockets;
using Npgsql;

namespace Pervasive.Data.SqlClient
{
    [Serializable]
    public sealed class PsqlException : DbException
    {
        private const string Prefix = "[LNA][PSQL][SQL Engine]";

        private PsqlException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>The engine-worded exception for a failure of the PostgreSQL client; others pass unchanged.</summary>
        internal static Exception From(Exception e)
        {
            return From(e, null);
        }

        /// <summary>As From(e), knowing the command text: a lock that timed out on a table statement
        /// (LOCK, CREATE, ALTER, DROP) is the table's, on any other statement the row's.</summary>
        internal static Exception From(Exception e, string sql)
        {
            if (e is PsqlException)
                return e;
            PostgresException pg = e as PostgresException;
            if (pg != null)
                return new PsqlException(Prefix + Text(pg, sql), e);
            for (Exception inner = e; inner != null; inner = inner.InnerException)
            {
                SocketException se = inner as SocketException;
                if (se != null && se.SocketErrorCode == SocketError.ConnectionRefused)
                    return new PsqlException(Prefix + "No connection could be made because the target machine actively refused it. " + se.Message, e);
            }
            if (e is NpgsqlException)
                return new PsqlException(Prefix + e.Message, e);
            return e;
        }

        private static string Text(PostgresException pg, string sql)
        {
            switch (pg.SqlState)
            {
                case "23505":
                    return "[Data Record Manager]The record has a key field containing a duplicate value(Btrieve Error 5): " + pg.MessageText;
                case "42P01":
                    return "No such table or object: " + pg.MessageText;
                case "28P01":
                case "28000":
                    return "Invalid user authorization specification: " + pg.MessageText;
                case "55P03":
                    string verb = (sql ?? string.Empty).TrimStart().Split(' ', '\t', '\r', '\n')[0].ToUpperInvariant();
                    bool table = pg.MessageText.IndexOf("lock on relation", StringComparison.OrdinalIgnoreCase) >= 0
                        || verb == "LOCK" || verb == "CREATE" || verb == "ALTER" || verb == "DROP";
                    return !table
                        ? "[Data Record Manager]The record or page is locked(Btrieve Error 84): " + pg.MessageText
                        : "[Data Record Manager]The file is locked(Btrieve Error 85): " + pg.MessageText;
                case "53300":
                    return "[Data Record Manager]The maximum number of user count licenses has been reached(Btrieve Error 161): " + pg.MessageText;
                case "3D000":
                    return "[Data Record Manager]The specified database name is invalid(Btrieve Error 11): " + pg.MessageText;
                default:
                    return pg.MessageText;
            }
        }
    }
}
