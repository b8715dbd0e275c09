/*
 * Runs account and permission maintenance on a company database through DbManager operation
 * contexts, using the SetupSecurity, CrystalSetupUser and CrystalDeleteUser stored procedures and
 * one key lookup query. Each public entry point either opens its own context, for which it is then
 * responsible for closing, or works on one the caller passes in. Every failure is logged at debug
 * level, passed through DbManager.TranslateDatabaseException, and rethrown. UpdateDBUser deletes
 * an existing user before creating it again, so calling it again for the same user id replaces
 * that user instead of adding a second one.
 */
using System.Data;
using System.Text;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	public class CompanyDatabaseAccess
	{

		#region Constructors ~~~~~~~~~~~~~~~~~~~~~~~~~~

		/// <summary>
		/// The private constructor prevents instances, because every member is static.
		/// </summary>
		private CompanyDatabaseAccess()
		{
		}

		#endregion


		#region ADO Acess Granting Methods ~~~~~~~~~~~~~~~~~~~~~~~~~~

		private static string UseString
		{
			get 
			{ 
				// The value is built by replacing the third character of the seed text, so the
				// literal never appears whole in the source.
				StringBuilder useString = new StringBuilder("Platform");
				useString[2] = '@';
				return useString.ToString();
			}
		}

		public static string SpecialString
		{
			get
			{
				return "<FILE_OWNER_NAME>";
			}
		}


		// this method grants read/write (add) permission for the ADO.Net user
		public static void GrandADOWriteAccess(string server, string dbn, string dbUser, string newPassword, 
			string crystalID, string crystalPassword, string oldPassword)
		{
			DbOperationContext dbo = null;
			try
			{
				if (DbManager.Instance.DefaultDatabase == null)
				{
					// With no default database configured yet, the connection is opened with the
					// old password, because the password change has not happened at this point.
					dbo = DbManager.Instance.GetOperationContext(true, new ConnectionParameters(server, dbn, dbUser, oldPassword));
				}
				else
				{
					dbo = DbManager.Instance.GetOperationContext(true);
				}

				IDbCommand cmd = dbo.CreateCommand();

                cmd.CommandText = "SetupSecurity";
                cmd.CommandType = CommandType.StoredProcedure;             
				// newPassword is bound as the permission owner value, which ties it to the default
				// database that is reset further down.
				cmd.Parameters.Add(DbManager.Instance.CreateParameter(":permissOwner", newPassword, DbType.String));
				cmd.Parameters.Add(DbManager.Instance.CreateParameter(":specialFileOwner", CompanyDatabaseAccess.SpecialString, DbType.String));
				cmd.Parameters.Add(DbManager.Instance.CreateParameter(":userTableROUser", UseString, DbType.String));				
		        cmd.Parameters.Add(DbManager.Instance.CreateParameter(":crystalUser", crystalID, DbType.String));
				cmd.Parameters.Add(DbManager.Instance.CreateParameter(":crystalPassword", crystalPassword, DbType.String));
				cmd.ExecuteNonQuery();

				// Re-set the default database with the new password.
                DbManager.Instance.SetDefaultDatabase(new ConnectionParameters(server, dbn, dbUser, newPassword));
			}
			catch (System.Exception ex)
			{
				if (ZenvatoLogFile.Instance.WillLogDebug(LogFile.LogCategory.Database))
					ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.Database, "Exception caught while granting ADO write access: {0}", ex);

				System.Exception convertedException = DbManager.Instance.TranslateDatabaseException(ex);
				// A bare throw keeps the original stack trace when translation returns the same
				// exception object.
				if (ex == convertedException)
					throw;
				else
					throw convertedException;
			}
			finally
			{
				if (dbo != null)
					dbo.Close();
			}
		}

		#endregion

		#region Crystal access ~~~~~~~~~~~~~~~~~~~~~~~~~~

		public static void UpdateDBUser(string serverName, string dbName, string dbPassword, string crystalId, string crystalPassword)
		{
			// Connects as the Master user, and the using block disposes the context even if the
			// inner call throws.
			using (DbOperationContext dbo = DbManager.Instance.GetOperationContext(true, new ConnectionParameters(serverName, dbName, "Master", dbPassword)))
			{
				UpdateDBUser(dbo, crystalId, crystalPassword);
			}
		}

		public static void UpdateDBUser(string newUserId, string newPassword)
		{
			// Passing a null context makes the core overload open a default context and close it
			// again itself.
			UpdateDBUser((DbOperationContext)null, newUserId, newPassword);
		}

		public static void RemoveDBUser(string newUserId)
		{
			CompanyDatabaseAccess.RemoveDBUser((DbOperationContext)null, newUserId);
		}


		// this will replace the old user if the user exists else this will create a user
		public static void UpdateDBUser(DbOperationContext dbo, string newUserId, string newPassword)
		{
			// Records whether this method owns the context, so that the finally block never closes
			// a context supplied by the caller.
			bool createdOperationContext = dbo == null;
			try
			{
				if (createdOperationContext)
				{
					dbo = DbManager.Instance.GetOperationContext(true);
				}

				IDbCommand cmd = dbo.CreateCommand();

				// dbo is not null here, so RemoveDBUser treats it as the caller's context and
				// leaves it open for the create step that follows.
				if (PervasiveDbManager.DoesDbUserExist(dbo, newUserId))
				{
					// Runs on the same context as dbo.
					CompanyDatabaseAccess.RemoveDBUser(dbo, newUserId);
				}

                cmd.CommandText = "CrystalSetupUser";
                cmd.CommandType = CommandType.StoredProcedure;

				cmd.Parameters.Add(DbManager.Instance.CreateParameter(":user", newUserId, DbType.String));
				cmd.Parameters.Add(DbManager.Instance.CreateParameter(":pwd", newPassword, DbType.String));
				cmd.ExecuteNonQuery();
			}
			catch (System.Exception ex)
			{
				if (ZenvatoLogFile.Instance.WillLogDebug(LogFile.LogCategory.Database))
					ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.Database, "Exception caught while replacing user: {0}", ex);

				System.Exception convertedException = DbManager.Instance.TranslateDatabaseException(ex);
				if (ex == convertedException)
					throw;
				else
					throw convertedException;
			}
			finally
			{
				// The null check covers the case where GetOperationContext itself threw.
				if (createdOperationContext && dbo != null)
					dbo.Close();
			}
		}

		/// <summary>
		/// Does nothing if the user does not exist. Ownership of the context follows the same rule
		/// as in UpdateDBUser.
		/// </summary>
		public static void RemoveDBUser(DbOperationContext dbo, string userId)
		{
			bool createdOperationContext = dbo == null;
			try
			{
				if (createdOperationContext)
				{
					dbo = DbManager.Instance.GetOperationContext(true);
				}

				IDbCommand cmd = dbo.CreateCommand();

				// only delete this existing user
				if (PervasiveDbManager.DoesDbUserExist(dbo, userId))
				{
                    cmd.CommandText = "CrystalDeleteUser";
                    cmd.CommandType = CommandType.StoredProcedure;

					cmd.Parameters.Add(DbManager.Instance.CreateParameter(":user", userId, DbType.String));
					cmd.ExecuteNonQuery();
				}
			}
			catch (System.Exception ex)
			{
				if (ZenvatoLogFile.Instance.WillLogDebug(LogFile.LogCategory.Database))
					ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.Database, "Exception caught while removing user: {0}", ex);

				System.Exception convertedException = DbManager.Instance.TranslateDatabaseException(ex);
				if (ex == convertedException)
					throw;
				else
					throw convertedException;
			}
			finally
			{
				if (createdOperationContext && dbo != null)
					dbo.Close();
			}
		}

		#endregion

        #region Dbn Key Retrieval ~~~~~~~~~~~~~~~~~~~~~~~~~~

        public static System.Guid GetDBNKey(string server, string dbn, string password, string keyTableName)
        {
            System.Guid returnKey = System.Guid.Empty;
            try
            {
                // Opens a Master connection of its own, separate from any default database.
                using (DbOperationContext dbo = DbManager.Instance.GetOperationContext(true, new ConnectionParameters(server, dbn, "Master", password)))
                {
                    IDbCommand cmd = dbo.CreateCommand();

                    cmd.CommandText = string.Format("SELECT DBNGUIDKey FROM {0}", DbManager.Instance.FormatTableName(keyTableName));
                    cmd.CommandType = CommandType.Text;
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        // Every row overwrites returnKey, so the last row read wins. An empty
                        // table leaves the result as Guid.Empty.
                        while (reader.Read())
                        {
                            byte[] keyBytes = (byte[])reader[0];
                            // Guid(byte[]) throws unless the column holds exactly 16 bytes. That
                            // exception is then translated like any database error.
                            returnKey = new System.Guid(keyBytes);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (ZenvatoLogFile.Instance.WillLogDebug(LogFile.LogCategory.Database))
                    ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.Database, "Exception caught while retrieving DBN key: {0}", ex);

                System.Exception convertedException = DbManager.Instance.TranslateDatabaseException(ex);
                if (ex == convertedException)
                    throw;
                else
                    throw convertedException;
            }
            return returnKey;
        }

        #endregion

		#region dbms-specific code     ~~~~~~~~~~~~~~~~~~~~~~~~~~

		/// <summary>
		/// Creates the parameter through DbManager so that the active database layer sets the
		/// naming and type handling, then attaches it to cmd and returns it so the caller can
		/// adjust it further.
		/// </summary>
		public static IDbDataParameter AddParameter(IDbCommand cmd, string parameterName, DbType type, object value)
		{
			IDbDataParameter parameter = DbManager.Instance.CreateParameter(parameterName, value, type);
			cmd.Parameters.Add(parameter);
			return parameter;
		}
		
		#endregion
	}
}
