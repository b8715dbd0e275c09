/*
 * Runs the query text from RelatedRecordQuerySettings with one positional "?" parameter for each
 * relation, bound in index order, and returns the rows in a new DataSet. The supplied context is
 * opened before the command is built and closed afterwards, even if filling fails.
 */
using System.Data;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query 
{
	public class RelatedRecordQueryExecutor : QueryExecutor
	{
		public override DataSet Execute(QuerySettings settings, DbOperationContext dbOperation)
		{
			RelatedRecordQuerySettings relatedSettings = settings as RelatedRecordQuerySettings;

			if (relatedSettings == null)
			{
				throw new System.ArgumentException("RelatedRecordQueryExecutor Execute method must receive a RelatedRecordQuerySettings type parameter.");
			}

			try	
			{
				dbOperation.Open ();

				using (IDbCommand dbCommand = dbOperation.CreateCommand())
				{
					dbCommand.CommandText = relatedSettings.QueryString;

					// The query text must hold NumberOfRelations placeholders, in the order of the
					// foreign-key values.
					for(int i = 0; i < relatedSettings.NumberOfRelations; i++)
					{
						if (relatedSettings.ParameterType == DbType.Guid)
						{
							// Guid keys go through the Guid-specific helper, so each value must be
							// a boxed Guid or the cast throws.
							EntityDLO.AddGuidParameter(dbCommand, "?", (System.Guid)relatedSettings.GetForeignKeyColumnValue(i));
						}
						else
						{
							EntityDLO.AddParameter(
								dbCommand,
								"?",
								relatedSettings.ParameterType,
								relatedSettings.GetForeignKeyColumnValue(i));
						}
					}
					// Here the dbOperation will be responsible of building the
					// adapter depending on the type of adapter that the 
					// current database allows the ado.net framework to create
					IDbDataAdapter dbAdapter = dbOperation.CreateDataAdapter(dbCommand);
					DataSet outputData = new DataSet();
					dbOperation.FillDataAdapter(dbAdapter, outputData);

					return outputData;
				}
			}
			finally
			{
				dbOperation.Close ();
			}
		}
	}
}
