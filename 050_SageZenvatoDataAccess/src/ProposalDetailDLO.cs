/*
 * Maps proposal detail rows between the database and ProposalDetailDHO objects, extending the
 * order-detail mapping with three more columns: CustomerRecordNumber, SalesTaxType and
 * TaxAuthorityCode. A single shared instance is reached through Instance, and WhereFilter supplies
 * a fixed condition on the JournalRowEx column. For load group 0 the base builds its part first
 * and this class appends its own, so the SELECT list, the reader, the update parameters and the
 * UPDATE SET list all place these columns after the base's, and their orders must stay matched.
 * Deleting for parent proposals first collects the matching detail keys and removes their
 * children, then deletes the detail rows themselves.
 */
namespace Sage.Zenvato.DataAccess
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Text;

	using Sage.DALRONO.RALNONO.Framework.Common;
	using Sage.DALRONO.RALNONO.Framework.DataAccess;
	using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;

	using TProperty = Sage.Zenvato.DataTypes.PropertyEnums.ProposalDetailProperty;
	//--------------------------------------------------------------------------------
	/// <summary>
	///		ProposalDetailDLO Class.
	/// </summary>
	//--------------------------------------------------------------------------------
	public class ProposalDetailDLO : OrderDetailDLO
	{
		#region Constructors

		/// <summary>
		/// Protected, so outside code goes through Instance while subclasses can still call it.
		/// </summary>
		protected ProposalDetailDLO() : base()
		{
		}

		#endregion // Constructors

		#region Public Class Properties

		//--------------------------------------------------------------------------------
		/// <summary>
		///		The instance of this DLO.
		/// </summary>
		//--------------------------------------------------------------------------------
		public static ProposalDetailDLO Instance
		{
			get
			{
				// Double-checked locking. The unlocked test skips the lock once the instance
				// exists. The second test inside the lock stops two threads that both saw null
				// from each creating an instance. s_DLO is volatile so the published reference is
				// read fresh.
				if (s_DLO == null)
				{
					lock (s_syncRoot)
					{
						if (s_DLO == null)
							s_DLO = new ProposalDetailDLO();
					}
				}

				return s_DLO;
			}
		}

		#endregion // Public Class Properties

		#region Public Properties

		//--------------------------------------------------------------------------------
		/// <summary>
		///		The where filter for this object that will permanently apply to all
		///		operations in this DLO.
		/// </summary>
		//--------------------------------------------------------------------------------
		protected override string WhereFilter
		{
			// Wraps the column name in double quotes and compares it to the literal 28. Because
			// ColumnNameFromEnum returns "JournalRowEx" for that property, the result is
			// "JournalRowEx" = 28.
			get { return string.Format(@"""{0}"" = {1}", ColumnNameFromEnum(TProperty.JournalRowEx), 28); }
		}

		#endregion // Public Properties

		#region Public Methods

		//--------------------------------------------------------------------------------
		/// <summary>
		///		Create a DHO that this DLO supports.
		/// </summary>
		//--------------------------------------------------------------------------------
		public override EntityDHO CreateDHO()
		{
			// Returns a new, empty ProposalDetailDHO on each call; the other methods in this class
			// cast the EntityDHO they receive back to this type.
			return new ProposalDetailDHO();
		}


		//--------------------------------------------------------------------------------
		/// <summary>
		///		Get a column name from the default enum for this DLO.
		/// </summary>
		//--------------------------------------------------------------------------------
		public override string ColumnNameFromEnum(Enum value)
		{
			// Stays null for any enum value not listed, so an unmapped property yields null rather
			// than an exception.
			string retValue = null;

			// Boxing through object is what allows the Enum parameter to be cast to TProperty.
			switch ((TProperty)(object)value)
			{
			// Most property names equal their column name, but several differ: GUID maps to rGUID,
			// Revision to LastUpdateCounter, UnitPrice to UnitCost, StockingUnitPrice to
			// StockingUnitCost and UnitMeasureGuid to UMGUID.
			case TProperty.Amount:                            retValue = "Amount"; break;
			case TProperty.DateCleared:                       retValue = "DateCleared"; break;
			case TProperty.DistNumber:                        retValue = "DistNumber"; break;
			case TProperty.GLAcntNumber:                      retValue = "GLAcntNumber"; break;
			case TProperty.GUID:                              retValue = "rGUID"; break;
			case TProperty.IncludeinGL:                       retValue = "IncludeInGL"; break;
			case TProperty.Journal:                           retValue = "Journal"; break;
			case TProperty.PostOrder:                         retValue = "PostOrder"; break;
			case TProperty.Revision:                          retValue = "LastUpdateCounter"; break;
			case TProperty.RowDate:                           retValue = "RowDate"; break;
			case TProperty.RowDescription:                    retValue = "RowDescription"; break;
			case TProperty.RowNumber:                         retValue = "RowNumber"; break;
			case TProperty.RowType:                           retValue = "RowType"; break;
			case TProperty.CostRecordNumber:                  retValue = "CostRecordNumber"; break;
			case TProperty.JobRecordNumber:                   retValue = "JobRecordNumber"; break;
			case TProperty.PhaseRecordNumber:                 retValue = "PhaseRecordNumber"; break;
			case TProperty.JournalRowEx:                      retValue = "JournalRowEx"; break;
			case TProperty.LinkJournalRowEx:                  retValue = "LinkJournalRowEx"; break;
			case TProperty.AmountReceived:                    retValue = "AmountReceived"; break;
			case TProperty.ItemRecordNumber:                  retValue = "ItemRecordNumber"; break;
			case TProperty.POCreated:                         retValue = "POCreated"; break;
			case TProperty.QtyReceived:                       retValue = "QtyReceived"; break;
			case TProperty.Quantity:                          retValue = "Quantity"; break;
			case TProperty.StockingQtyReceived:               retValue = "StockingQtyReceived"; break;
			case TProperty.StockingQuantity:                  retValue = "StockingQuantity"; break;
			case TProperty.StockingUnitPrice:                 retValue = "StockingUnitCost"; break;
			case TProperty.UnitPrice:                         retValue = "UnitCost"; break;
			case TProperty.UnitMeasureGuid:                   retValue = "UMGUID"; break;
			case TProperty.CustomerRecordNumber:              retValue = "CustomerRecordNumber"; break;
			case TProperty.SalesTaxType:                      retValue = "SalesTaxType"; break;
			case TProperty.TaxAuthorityCode:                  retValue = "TaxAuthorityCode"; break;
			}
			
			return retValue;
		}

		/// <summary>
		/// Same mapping as ColumnNameFromEnum, keyed by the property-name string, so the two tables
		/// must be changed together. Matching is case-sensitive: "IncludeinGL" matches but
		/// "IncludeInGL" does not, and any unknown name returns null.
		/// </summary>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string retValue = null;

			switch (propertyName)
			{
			case "Amount":                            retValue = "Amount"; break;
			case "DateCleared":                       retValue = "DateCleared"; break;
			case "DistNumber":                        retValue = "DistNumber"; break;
			case "GLAcntNumber":                      retValue = "GLAcntNumber"; break;
			case "GUID":                              retValue = "rGUID"; break;
			case "IncludeinGL":                       retValue = "IncludeInGL"; break;
			case "Journal":                           retValue = "Journal"; break;
			case "PostOrder":                         retValue = "PostOrder"; break;
			case "Revision":                          retValue = "LastUpdateCounter"; break;
			case "RowDate":                           retValue = "RowDate"; break;
			case "RowDescription":                    retValue = "RowDescription"; break;
			case "RowNumber":                         retValue = "RowNumber"; break;
			case "RowType":                           retValue = "RowType"; break;
			case "CostRecordNumber":                  retValue = "CostRecordNumber"; break;
			case "JobRecordNumber":                   retValue = "JobRecordNumber"; break;
			case "PhaseRecordNumber":                 retValue = "PhaseRecordNumber"; break;
			case "JournalRowEx":                      retValue = "JournalRowEx"; break;
			case "LinkJournalRowEx":                  retValue = "LinkJournalRowEx"; break;
			case "AmountReceived":                    retValue = "AmountReceived"; break;
			case "ItemRecordNumber":                  retValue = "ItemRecordNumber"; break;
			case "POCreated":                         retValue = "POCreated"; break;
			case "QtyReceived":                       retValue = "QtyReceived"; break;
			case "Quantity":                          retValue = "Quantity"; break;
			case "StockingQtyReceived":               retValue = "StockingQtyReceived"; break;
			case "StockingQuantity":                  retValue = "StockingQuantity"; break;
			case "StockingUnitPrice":                 retValue = "StockingUnitCost"; break;
			case "UnitPrice":                         retValue = "UnitCost"; break;
			case "UnitMeasureGuid":                   retValue = "UMGUID"; break;
			case "CustomerRecordNumber":              retValue = "CustomerRecordNumber"; break;
			case "SalesTaxType":                      retValue = "SalesTaxType"; break;
			case "TaxAuthorityCode":                  retValue = "TaxAuthorityCode"; break;
			}
						
			return retValue;
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		///		Append a command parameter with the specified value.
		/// </summary>
		//--------------------------------------------------------------------------------
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			// The cast throws InvalidCastException if a DHO of any other type is passed.
			ProposalDetailDHO proposaldetailDHO = (ProposalDetailDHO)dho;
			IDbDataParameter dataParameter = command.CreateParameter();

			// Each case copies one property into the parameter and sets its database type.
			// Decimals use precision 39 and scale 19, GUIDs are sent as byte arrays, and strings
			// get a size limit (160 for RowDescription, 8 for TaxAuthorityCode).
			switch ((TProperty)sortOrder.Property)
			{
			case TProperty.Amount:
				dataParameter.Value = proposaldetailDHO.Amount;
				dataParameter.DbType = DbType.Decimal;
				dataParameter.Precision = 39;
				dataParameter.Scale = 19;
				break;
			case TProperty.DateCleared:
				dataParameter.Value = proposaldetailDHO.DateCleared;
				dataParameter.DbType = DbType.Date;
				break;
			case TProperty.DistNumber:
				dataParameter.Value = proposaldetailDHO.DistNumber;
				dataParameter.DbType = DbType.Int16;
				break;
			case TProperty.GLAcntNumber:
				dataParameter.Value = proposaldetailDHO.GLAcntNumber;
				dataParameter.DbType = DbType.Int32;
				break;
			case TProperty.GUID:
				// Guid.ToByteArray always yields 16 bytes, matching the Size set below.
				dataParameter.Value = proposaldetailDHO.GUID.ToByteArray();
				dataParameter.DbType = DbType.Binary;
				dataParameter.Size = 16;
				break;
			case TProperty.Journal:
				dataParameter.Value = proposaldetailDHO.Journal;
				dataParameter.DbType = DbType.Int32;
				break;
			case TProperty.PostOrder:
				dataParameter.Value = proposaldetailDHO.PostOrder;
				dataParameter.DbType = DbType.UInt32;
				break;
			case TProperty.Revision:
				dataParameter.Value = proposaldetailDHO.Revision;
				dataParameter.DbType = DbType.UInt32;
				break;
			case TProperty.RowDate:
				dataParameter.Value = proposaldetailDHO.RowDate;
				dataParameter.DbType = DbType.Date;
				break;
			case TProperty.RowDescription:
				dataParameter.Value = proposaldetailDHO.RowDescription;
				dataParameter.DbType = DbType.String;
				dataParameter.Size = 160;
				break;
			case TProperty.RowNumber:
				dataParameter.Value = proposaldetailDHO.RowNumber;
				dataParameter.DbType = DbType.Int16;
				break;
			case TProperty.RowType:
				dataParameter.Value = proposaldetailDHO.RowType;
				dataParameter.DbType = DbType.Int32;
				break;
			case TProperty.CostRecordNumber:
				dataParameter.Value = proposaldetailDHO.CostRecordNumber;
				dataParameter.DbType = DbType.Int32;
				break;
			case TProperty.JobRecordNumber:
				dataParameter.Value = proposaldetailDHO.JobRecordNumber;
				dataParameter.DbType = DbType.Int32;
				break;
			case TProperty.PhaseRecordNumber:
				dataParameter.Value = proposaldetailDHO.PhaseRecordNumber;
				dataParameter.DbType = DbType.Int32;
				break;
			case TProperty.JournalRowEx:
				dataParameter.Value = proposaldetailDHO.JournalRowEx;
				dataParameter.DbType = DbType.Int32;
				break;
			case TProperty.LinkJournalRowEx:
				dataParameter.Value = proposaldetailDHO.LinkJournalRowEx;
				dataParameter.DbType = DbType.Int32;
				break;
			case TProperty.AmountReceived:
				dataParameter.Value = proposaldetailDHO.AmountReceived;
				dataParameter.DbType = DbType.Decimal;
				dataParameter.Precision = 39;
				dataParameter.Scale = 19;
				break;
			case TProperty.ItemRecordNumber:
				dataParameter.Value = proposaldetailDHO.ItemRecordNumber;
				dataParameter.DbType = DbType.Int32;
				break;
			case TProperty.POCreated:
				dataParameter.Value = proposaldetailDHO.POCreated;
				dataParameter.DbType = DbType.Byte;
				break;
			case TProperty.QtyReceived:
				dataParameter.Value = proposaldetailDHO.QtyReceived;
				dataParameter.DbType = DbType.Decimal;
				dataParameter.Precision = 39;
				dataParameter.Scale = 19;
				break;
			case TProperty.Quantity:
				dataParameter.Value = proposaldetailDHO.Quantity;
				dataParameter.DbType = DbType.Decimal;
				dataParameter.Precision = 39;
				dataParameter.Scale = 19;
				break;
			case TProperty.StockingQtyReceived:
				dataParameter.Value = proposaldetailDHO.StockingQtyReceived;
				dataParameter.DbType = DbType.Decimal;
				dataParameter.Precision = 39;
				dataParameter.Scale = 19;
				break;
			case TProperty.StockingQuantity:
				dataParameter.Value = proposaldetailDHO.StockingQuantity;
				dataParameter.DbType = DbType.Decimal;
				dataParameter.Precision = 39;
				dataParameter.Scale = 19;
				break;
			case TProperty.StockingUnitPrice:
				dataParameter.Value = proposaldetailDHO.StockingUnitPrice;
				dataParameter.DbType = DbType.Decimal;
				dataParameter.Precision = 39;
				dataParameter.Scale = 19;
				break;
			case TProperty.UnitPrice:
				dataParameter.Value = proposaldetailDHO.UnitPrice;
				dataParameter.DbType = DbType.Decimal;
				dataParameter.Precision = 39;
				dataParameter.Scale = 19;
				break;
			case TProperty.UnitMeasureGuid:
				dataParameter.Value = proposaldetailDHO.UnitMeasureGuid.ToByteArray();
				dataParameter.DbType = DbType.Binary;
				dataParameter.Size = 16;
				break;
			case TProperty.CustomerRecordNumber:
				// The uint property is cast to int to fit the Int32 type; FillDHOFromReader casts
				// the value read back to uint, so the bit pattern round-trips.
				dataParameter.Value = (int)proposaldetailDHO.CustomerRecordNumber;
				dataParameter.DbType = DbType.Int32;
				break;
			case TProperty.SalesTaxType:
				dataParameter.Value = proposaldetailDHO.SalesTaxType;
				dataParameter.DbType = DbType.UInt16;
				break;
			case TProperty.TaxAuthorityCode:
				dataParameter.Value = proposaldetailDHO.TaxAuthorityCode;
				dataParameter.DbType = DbType.String;
				dataParameter.Size = 8;
				break;
			// IncludeinGL and anything unmapped fall here, so they cannot be
			// used as sort or value properties even though they have column names.
			default:
				throw new InvalidCastException("Unknown property given.");
			}

			// Name and registration happen only after the switch, so an unknown property throws
			// before anything is added to the command.
			dataParameter.ParameterName = parameterName;
			command.Parameters.Add(dataParameter);
			return dataParameter;
		}

		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base reads its columns first and advances currentColumn. The three reads below
			// continue from that position in the order SelectFieldsForGroup appends them:
			// CustomerRecordNumber, SalesTaxType, TaxAuthorityCode.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            ProposalDetailDHO proposaldetailDHO = (ProposalDetailDHO)baseDHO;

			if (groupNumber == 0)
			{
				// Read as Int32 and cast to uint, the inverse of the int cast used when writing
				// parameters.
				proposaldetailDHO.CustomerRecordNumber = (uint)EntityDLO.GetInt32(record, currentColumn++);
				proposaldetailDHO.SalesTaxType = EntityDLO.GetUInt16(record, currentColumn++);
				proposaldetailDHO.TaxAuthorityCode = EntityDLO.GetString(record, currentColumn++);
			
				// Set only after every column has been read, so the values just assigned leave the
				// object flagged unchanged.
				proposaldetailDHO.IsUnchanged = true;
			}
			else
			{
				// Only group 0 exists for this class; any other number throws, here and in every
				// other group-based override below.
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		///		Get the SELECT fields string for the specified group.
		/// </summary>
		//--------------------------------------------------------------------------------
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			string fields = base.SelectFieldsForGroup(groupNumber);

			// The comma is added only when the base returned fields, so an empty base result does
			// not leave the list starting with ", ".
			if (string.IsNullOrEmpty(fields) == false)
				fields += ", ";

			if (groupNumber == 0)
			{
				// This order fixes the column positions that FillDHOFromReader reads after the
				// base's columns.
				fields += @"""CustomerRecordNumber"", ""SalesTaxType"", ""TaxAuthorityCode""";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
			
			return fields;
		}

		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            ProposalDetailDHO proposaldetailDHO = (ProposalDetailDHO)baseDHO;
			IDbDataParameter dataParameter;

			// Appended after the base's insert parameters, in the order CustomerRecordNumber,
			// TaxAuthorityCode, SalesTaxType, which is not the SELECT order. The uint-to-int cast
			// matches the update path.
			dataParameter = AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.Int32, (int)proposaldetailDHO.CustomerRecordNumber);
			dataParameter = AddParameter(command, isReusingCmd, ":TaxAuthorityCode", DbType.String, proposaldetailDHO.TaxAuthorityCode);
			dataParameter = AddParameter(command, isReusingCmd, ":SalesTaxType", DbType.UInt16, proposaldetailDHO.SalesTaxType);
		}
		
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            ProposalDetailDHO proposaldetailDHO = (ProposalDetailDHO)baseDHO;
			IDbDataParameter dataParameter;

			if (groupNumber == 0)
			{
				// The SET list uses ? placeholders, so these three must be added in the same order
				// as the columns in GetUpdateColumnsForGroup: CustomerRecordNumber,
				// TaxAuthorityCode, SalesTaxType.
				dataParameter = AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.Int32, (int)proposaldetailDHO.CustomerRecordNumber);
				dataParameter = AddParameter(command, isReusingCmd, ":TaxAuthorityCode", DbType.String, proposaldetailDHO.TaxAuthorityCode);
				dataParameter = AddParameter(command, isReusingCmd, ":SalesTaxType", DbType.UInt16, proposaldetailDHO.SalesTaxType);
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
		}
		
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string columns = base.GetUpdateColumnsForGroup(groupNumber);

			if (string.IsNullOrEmpty(columns) == false)
				columns += ", ";

			if (groupNumber == 0)
			{
				// Example: if the base returned "A" = ?, the result reads "A" = ?,
				// "CustomerRecordNumber" = ?, "TaxAuthorityCode" = ?, "SalesTaxType" = ?.
				// Reordering here requires reordering the parameters in
				// AddUpdateCommandParametersForDHO too.
				columns += @"""CustomerRecordNumber"" = ?, ""TaxAuthorityCode"" = ?, ""SalesTaxType"" = ?";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}

			return columns;
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		///		Sets all the child relationships.
		/// </summary>
		/// <param name="parent">Parent DHO.</param>
		/// <param name="child">Child DHO.</param>
		//--------------------------------------------------------------------------------
		public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
		{
			ProposalDetailDHO proposaldetailDHO = (ProposalDetailDHO)child;

			// Only a ProposalDHO parent is handled here: the detail takes the parent's PostOrder,
			// the same column DeleteForProposalParents matches on. Any other parent type goes to
			// the base.
			if (parent is ProposalDHO)
			{
				ProposalDHO proposalDHO = (parent as ProposalDHO);
				proposaldetailDHO.PostOrder = proposalDHO.PostOrder;
			}
			else
				base.ResolveParentRelationships(parent, child);
		}

		//--------------------------------------------------------------------------------
		/// <summary>
		///		Deletes all children for the parents with the specified
		///		primary keys.
		/// </summary>
		//--------------------------------------------------------------------------------
		#region DeleteForParents - Ref. c4c18084-8143-4b01-a35d-5ed04fcab757
		public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			int rowsAffected = 0;

			// An empty key list returns 0 straight away, before the parent type is checked and
			// without touching the database.
			if (parentKeys.Count > 0)
			{
                // Accepts ProposalDLO itself or any subclass of it; any other parent DLO type
                // throws InvalidOperationException.
                if (parentDLOType == typeof(ProposalDLO) || parentDLOType.IsSubclassOf(typeof(ProposalDLO)))
                {
					rowsAffected = DeleteForProposalParents(parentKeys, dbOperation);
                }
                else
                {
                    throw new InvalidOperationException(@"Trying to delete proposalDetails for unknown parent type.");
                }
			}

			return rowsAffected;
		}
		#endregion // DeleteForParents - Ref. c4c18084-8143-4b01-a35d-5ed04fcab757

		protected int DeleteForProposalParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			Log.Debug(LogFile.LogCategory.PTDAL, "Deleting proposalDetails for Proposal parents");

			List<KeyInfoBase> proposaldetailKeys = new List<KeyInfoBase>();
			int rowsAffected = 0;

			// One command serves both the key SELECT and the DELETE, so the parameters bound in
			// the loop below apply to both statements.
			using (IDbCommand command = dbOperation.CreateCommand())
			{
				command.CommandType = CommandType.Text;

				StringBuilder whereClause = new StringBuilder();

				for (int i = 0; i < parentKeys.Count; i++)
				{
					// Each parent key must be a KeyInfo<int>, or the cast throws. Its value is
					// bound as UInt32 against the PostOrder column.
					KeyInfo<int> parentKey = (KeyInfo<int>)parentKeys[i];

					// Terms after the first are wrapped in " OR (" and ")". For three keys, with X
					// as PostOrder formatted by DbManager, the clause reads " X=? OR ( X=?) OR (
					// X=?)".
					if (i != 0)
						whereClause.Append(@" OR (");

					// Names run :wh0, :wh1 and so on, but the clause itself uses ? markers, so the
					// values bind in loop order.
					string paramName = string.Format(@":wh{0}", i.ToString());

					whereClause.AppendFormat(@" {0}=?", DbManager.Instance.FormatIdentifier("PostOrder"));
					AddParameter(command, false, paramName, DbType.UInt32, (uint)parentKey.Key);

					if (i != 0)
						whereClause.Append(@")");
				}

				// The primary keys of the matching detail rows are read first so that their own
				// children can be removed before the detail rows disappear.
				command.CommandText = string.Format(@"SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName), whereClause.ToString());

				using (IDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						KeyInfoBase key = GetKeyFromReader(reader);
						proposaldetailKeys.Add(key);
					}
				}

				// Children are deleted before the DELETE below, and rowsAffected starts with the
				// count returned for them.
				rowsAffected = DeleteChildrenOf(proposaldetailKeys, dbOperation);

				// Reuses the same WHERE clause text and the parameters already on the command from
				// the SELECT.
				command.CommandText = string.Format(@"DELETE FROM {0} WHERE {1}", DbManager.Instance.FormatTableName(TableName), whereClause.ToString());

				Log.DebugFormat(LogFile.LogCategory.DAL, "Deleting proposalDetails: {0}", Helpers.DumpCommandAndParameters(command));
				int result = command.ExecuteNonQuery();

				// A changeset is captured only when at least one row was deleted and a recorder is
				// configured.
				if ((result > 0) && (DbInstances.ChangesetRecorder != null))
					DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);

				// The total returned is child rows deleted plus detail rows deleted.
				rowsAffected += result;
			}

			Log.DebugFormat(LogFile.LogCategory.PTDAL, "Deleted {0} proposalDetails.", rowsAffected.ToString());

			return rowsAffected;
		}

		#endregion // Public Methods

		#region Private Data Members

		/// <summary>
		/// Lock object used only during the first creation of the singleton in Instance.
		/// </summary>
		private static object s_syncRoot = new object();
		// Singleton Member.
		private static volatile ProposalDetailDLO s_DLO;

		#endregion // Private Data Members
	}
}
