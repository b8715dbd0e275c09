/*
 * DatabaseException subtype for a database version problem, passing only a message to the base.
 */
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataTypes
{
    public class DatabaseVersionException : DatabaseException
    {
        public DatabaseVersionException(string message)
            : base(message)
        {
        }
    }
}
