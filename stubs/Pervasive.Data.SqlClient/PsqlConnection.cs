// Stands in for the database engine's ADO.NET provider Pervasive.Data.SqlClient (a vendor assembly no
// registry serves). Only what 112 (the warm-start preloader) calls: it creates a connection to page the
// provider in and drops it. The full stand-in over PostgreSQL belongs to the data-access issue (050); when
// it lands, it replaces this folder.
namespace Pervasive.Data.SqlClient
{
    public sealed class PsqlConnection : System.IDisposable
    {
        public void Dispose()
        {
        }
    }
}
