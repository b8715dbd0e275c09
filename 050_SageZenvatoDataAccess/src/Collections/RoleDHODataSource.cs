/*
 * Loads RoleDHO rows: all roles, or only those assigned to the user in UserGuid, where Guid.Empty
 * means all. LoadKeys builds a raw SELECT of role GUIDs, and AppendWhereCondition reads the user's
 * role GUIDs from UserRoles to turn them into an OR list. GetDataRange then loads full objects for
 * given keys. GetAllData reaches the same user scope through the DLO child relationship named
 * permissGuid instead of SQL text.
 */
using System;
using System.Collections;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.DataAccess.Collections
{
	public class RoleDHODataSource : DHODataSource
	{
		#region Local methods

        /// <summary>
        /// Any non-empty value scopes LoadKeys and GetAllData to that user from their next call on.
        /// </summary>
        private Guid m_UserGuid = Guid.Empty;
        
        public Guid UserGuid
{
    get { return m_UserGuid; }
    set { m_UserGuid = value; }
}

		/// <summary>
		/// When the user has no roles, no role key is loaded.
		/// </summary>
		public override void LoadKeys(IList keys, EntityFilter filter)
		{
			// The filter argument is not applied; the only narrowing is what AppendWhereCondition
			// adds to the command text before execution.
			IDbCommand command = Operation.CreateCommand();
			
			command.CommandText = String.Format(
						@"SELECT GUID FROM Roles");

			AppendWhereCondition(command);

			try
			{
				Operation.Open();

				using (IDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						// Each GUID is appended as a one-part Guid key; entries already in the
						// caller's list are kept.
						Guid GUID = RoleDLO.GetGuid(reader, 0);
						keys.Add(new KeyInfo<Guid>(GUID));
					}
				}
			}
			finally
			{
				ReleaseOperation();
			}
		}

		/// <summary>
		/// Loads all requested keys in one LoadRange call, with the operation released in finally
		/// even on failure.
		/// </summary>
		public override IEnumerable GetDataRange(ICollection keys)
		{
			ICollection dataValues = null;

			try
			{
				Operation.Open();
				dataValues = RoleDLO.Instance.LoadRange(keys, Operation);
			}
			finally
			{
				ReleaseOperation();
			}

			return dataValues;
		}

		public override IEnumerable GetAllData(EntitySortOrder filter)
		{
            ICollection dataValues = null;
			try
			{
				Operation.Open();
                // With a user set, roles come from RoleDLO's children keyed on permissGuid;
                // otherwise LoadAll applies the filter to every role.
                if (m_UserGuid != Guid.Empty)
                {
                    KeyInfoBase parentKey = null;
                    String[] relationshipNames = null;
                    //lets build us a parent KeyInfoBase
                    parentKey = new KeyInfo<Guid>(m_UserGuid);
                    relationshipNames = new String[1] { "permissGuid" };
                    //here's all the children
                    dataValues = RoleDLO.Instance.LoadChildrenOf(parentKey, relationshipNames, Operation);
                }
                else
                {
                    dataValues = RoleDLO.Instance.LoadAll(filter, Operation);
                }
			}
			finally
			{
				ReleaseOperation();
			}

			return dataValues;
		}
        /// <summary>
        /// Reads the user's role GUIDs through its own operation context and appends one positional
        /// GUID test per role. Example: two assigned roles turn "SELECT GUID FROM Roles" into
        /// "SELECT GUID FROM Roles WHERE (GUID = ? OR GUID = ?)", with two parameters added in
        /// placeholder order.
        /// </summary>
        private void AppendWhereCondition(IDbCommand command)
        {
            //if we're looking for ALL roles
            if (m_UserGuid == Guid.Empty)
                return;
            //We need to get a list of Roles assigned to us
            using (DbOperationContext context = DbManager.Instance.GetOperationContext(true))
            {
                IDbCommand lcommand = context.CreateCommand();
                lcommand.CommandText = "SELECT roleGuid FROM UserRoles WHERE permissGuid = ?";
                lcommand.CommandType = CommandType.Text;
                KeyInfoBase key = new KeyInfo<Guid>(m_UserGuid);
                IDbDataParameter[] parameters;

                // Builds the user-key parameter through RoleDLO, then renames it to :permissGuid
                // for the UserRoles query.
                if (RoleDLO.Instance.CreateDbParametersForKey(key, out parameters))
                {
                    parameters[0].ParameterName = ":permissGuid";
                    lcommand.Parameters.Add(parameters[0]);
                    CommandBehavior behavior = CommandBehavior.SingleResult;
                    using (IDataReader reader = lcommand.ExecuteReader(behavior))
                    {
                        bool bFirstTime = true;
                        while (reader.Read())
                        {
                            if (bFirstTime)
                            {
                                command.CommandText += " WHERE (GUID = ?";
                                bFirstTime = false;
                            }
                            else
                            {
                                command.CommandText += " OR GUID = ?";
                            }
                            Guid guid = RoleDLO.GetGuid(reader,0);
                            // All parameters share the name :p, and each is added right after its
                            // ? so their order matches the text.
                            RoleDLO.AddGuidParameter(command,":p",guid);
                        }
                        // Closes the parenthesis if at least one role was found; with none, no role matches.
                        if (!bFirstTime)
                        {
                            command.CommandText += ")";
                        }
                        else
                        {
                            command.CommandText += " WHERE 1 = 0";
                        }
                    }
                }
            }
        }
		#endregion

		#region Abstract methods

		protected const int s_DefaultPageSize = 20;

		#endregion

		#region Construction and Destruction

		public RoleDHODataSource()
			: this(false)
		{
		}

		public RoleDHODataSource(bool async)
			: base(async)
		{
		}

		#endregion

		#region Abstract properties

		protected override Type ItemType
		{
			get { return typeof(RoleDHO); }
		}

		protected override EntityDLO DLO
		{
			get { return RoleDLO.Instance; }
		}

		#endregion
	}
}
