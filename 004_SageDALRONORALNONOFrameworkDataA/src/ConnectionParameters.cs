/*
 * Carries server, database, credentials, a connection string and a pool lifetime for one database
 * connection. The four-argument constructor chains to the two-argument one, then replaces its
 * empty user and password.
 */
using System;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess
{
	/// <summary>
	/// Holds the information needed to connect to a database.
	/// </summary>
	public class ConnectionParameters
	{
		#region Constructors

		public ConnectionParameters(string server, string database, string user, string password)
			: this(server, database)
		{
			User = user;
			Password = password;
		}

		public ConnectionParameters(string server, string database)
		{
			// Server and database names are upper-cased, so "main" is stored as "MAIN". A null
			// argument throws here. User, password and connection string start empty, and LifeTime
			// starts at 1.
			Server = server.ToUpper();
			Database = database.ToUpper();
			User = String.Empty;
			Password = String.Empty;
			ConnectionString = String.Empty;
			LifeTime = MINIMUM_POOL_LIFETIME;
		}

		#endregion

		#region Public Properties

		public string Server { get; set; }

		public string ServerIPAddress { get; set; }

		public virtual string Database { get; private set; }

		public virtual string User { get; set; }

		public virtual string Password { get; set; }

		public virtual string ConnectionString { get; set; }

		public virtual ushort LifeTime { get; set; }

		#endregion

		#region Constants
		private const ushort MINIMUM_POOL_LIFETIME = 1;
		private const ushort INFINITE_POOL_LIFETIME = 0;
		#endregion
	}
}
