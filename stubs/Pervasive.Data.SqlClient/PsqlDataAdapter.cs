// Stands in for PsqlDataAdapter of the database engine's ADO.NET provider Pervasive.Data.SqlClient: the
// framework's adapter over PsqlCommand.
using System.Data.Common;

namespace Pervasive.Data.SqlClient
{
    public sealed class PsqlDataAdapter : DbDataAdapter
    {
        public PsqlDataAdapter()
        {
        }

        public PsqlDataAdapter(PsqlCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }
    }
}
