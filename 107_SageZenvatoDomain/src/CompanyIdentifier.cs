using System;

namespace Sage.Zenvato.Domain
{
    /// <summary>
    /// Includes keyed company information.
    /// </summary>
    public class CompanyIdentifier
    {
        /// <summary>
        /// The identifying information for a company.
        /// </summary>
        /// <returns>returns CompanyGuid value</returns>
        public Guid Guid { get; private set; }

        /// <summary>
        /// Name of the company's database (which represents the company).
        /// </summary>
        /// <returns>retuns DBName value</returns>
        public string DbName { get; private set; }

        /// <summary>
        /// The full path including the file name for this company in the registry.
        /// </summary>
        /// <returns>returns Path value</returns>
        public string Path { get; private set; }
                
        /// <summary>
        /// The name of the company database.
        /// </summary>
        /// <returns>returns CompanyName value</returns>
        public string CompanyName { get; private set; }

        /// <summary>
        /// Name of the SQL server.
        /// </summary>
        /// <returns>returns ServerName</returns>
        public string ServerName { get; private set; }

        /// <summary>
        /// Returns the version of the CompanyIdentifier in the format Year.Major.Minor. SchemaVersion does not update alongside the version of this assembly
        /// </summary>
        /// <returns>returns SchemaVersion Value</returns>
        public string SchemaVersion{ get; set;}

        /// <summary>
        /// Builds an identifier from the company's registry data; SchemaVersion is set separately
        /// by the caller.
        /// </summary>
        public CompanyIdentifier(Guid guid, string dbn, string path, string name, string server)
        {
            Guid = guid;
            DbName = dbn;
            Path = path;
            CompanyName = name;
            ServerName = server;
        }

        // this one is for remote company identifiers (not on registry),
        //     it does not support GetDatabaseList, since there is no
        //     way to get the server without the registry
        public CompanyIdentifier(string server, string dbn, string path)
        {
            // Guid is left as Guid.Empty and CompanyName as null for identifiers built this way.
            ServerName = server;
            DbName = dbn;
            Path = path;
        }
    }
}
