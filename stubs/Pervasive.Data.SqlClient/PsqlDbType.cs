// Stands in for PsqlDbType of the database engine's ADO.NET provider Pervasive.Data.SqlClient: the engine
// types that the program sets on a parameter.
namespace Pervasive.Data.SqlClient
{
    public enum PsqlDbType
    {
        LongVarChar,
        Memo
    }
}
