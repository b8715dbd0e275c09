// The stand-in's own version: the program refuses a provider whose file version is below 3.5.0.1818.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.0.0")]
[assembly: AssemblyTitle("Pervasive.Data.SqlClient stand-in over PostgreSQL")]
