using System.Data;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// The command-first form of the framework's parameter helpers that EnvironmentSessionDLO calls
    /// (cmd.AddParameter(name, type, value) and cmd.AddParameter(isReusingCmd, name, type, value)).
    /// </summary>
    internal static class DbCommandExtensions
    {
        public static IDbDataParameter AddParameter(this IDbCommand command, string parameterName, DbType type, object value)
        {
            return EntityDLO.AddParameter(command, parameterName, type, value);
        }

        public static IDbDataParameter AddParameter(this IDbCommand command, bool isReusingCmd, string parameterName, DbType type, object value)
        {
            return EntityDLO.AddParameter(command, isReusingCmd, parameterName, type, value);
        }
    }
}
