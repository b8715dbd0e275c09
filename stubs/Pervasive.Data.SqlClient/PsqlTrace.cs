// Stands in for PsqlTrace of the database engine's ADO.NET provider Pervasive.Data.SqlClient. The program only
// names the type to find the provider's assembly and read its file version (AssemblyInfo.cs), so the stand-in
// traces nothing.
namespace Pervasive.Data.SqlClient
{
    public sealed class PsqlTrace
    {
    }
}
