/*
 * Maps quote detail rows to and from the database for QuoteDetailDHO objects. It adds three
 * quote-only columns, CustomerRecordNumber, SalesTaxType and TaxAuthorityCode, to the invoice
 * detail handling in the base class. Each group-based override calls the base first and then
 * appends its own columns or parameters. So the SELECT column list, the reader column order, the
 * UPDATE column list and the update parameter order must stay in step with each other. WhereFilter
 * keeps queries to the quotes journal. Deleting by parent quote first gathers the matching detail
 * keys, deletes their children and then deletes the details. One lazily created instance is
 * reached through Instance.
 */
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	public class QuoteDetailDLO : InvoiceDetailDLO
	{
		// few static methods that give users convenient access to commonly used instances
		// and only instantiate the instance when needed.
		private static volatile QuoteDetailDLO s_DLO = null;

		/// <summary>
		/// Lock object used only by Instance, so that two threads cannot both create the singleton.
		/// </summary>
		private static object s_syncRoot = new object();

		// Ctors have to be protected to prevent outside users from creating their own.
		protected QuoteDetailDLO() : base()
		{
		}

		#region Overrides

		protected override string WhereFilter
		{
			get 
			{    
				// Produces a condition of the form "Journal" = N, where N is the numeric value of
				// JournalType.JrnlQuotes. Rows from any other journal are therefore left out of
				// queries that use this filter.
				return string.Format("\"{0}\" = {1}", ColumnNameFromEnum(PropertyEnums.QuoteDetailProperty.Journal), (uint)JournalType.JrnlQuotes);
			}
		}
	
		public override EntityDHO CreateDHO()
		{
			// The new DHO's constructor sets its journal to quotes, so rows created through this
			// DLO match WhereFilter.
			return new QuoteDetailDHO();
		}

		public override string ColumnNameFromEnum(Enum value)
		{
			// Stays null for any enum value without a case below, and that null is what the caller
			// gets back.
			string result = null;

			switch( ( PropertyEnums.QuoteDetailProperty ) value ) 
			{
				case PropertyEnums.QuoteDetailProperty.Amount:
					result = "Amount";
					break;
				case PropertyEnums.QuoteDetailProperty.DateCleared:
					result = "DateCleared";
					break;
				case PropertyEnums.QuoteDetailProperty.DistNumber:
					result = "DistNumber";
					break;
				case PropertyEnums.QuoteDetailProperty.GLAcntNumber:
					result = "GLAcntNumber";
					break;
				case PropertyEnums.QuoteDetailProperty.GUID:
					// The GUID property is stored in a column named rGUID, not GUID.
					result = "rGUID";
					break;
				case PropertyEnums.QuoteDetailProperty.IncludeinGL:
					result = "IncludeInGL";
					break;
				case PropertyEnums.QuoteDetailProperty.Journal:
					result = "Journal";
					break;
				case PropertyEnums.QuoteDetailProperty.PostOrder:
					result = "PostOrder";
					break;
				case PropertyEnums.QuoteDetailProperty.Revision:
					// Revision is stored in the LastUpdateCounter column.
					result = "LastUpdateCounter";
					break;
				case PropertyEnums.QuoteDetailProperty.RowDate:
					result = "RowDate";
					break;
				case PropertyEnums.QuoteDetailProperty.RowDescription:
					result = "RowDescription";
					break;
				case PropertyEnums.QuoteDetailProperty.RowNumber:
					result = "RowNumber";
					break;
				case PropertyEnums.QuoteDetailProperty.RowType:
					result = "RowType";
					break;
				case PropertyEnums.QuoteDetailProperty.CostRecordNumber:
					result = "CostRecordNumber";
					break;
				case PropertyEnums.QuoteDetailProperty.JobRecordNumber:
					result = "JobRecordNumber";
					break;
				case PropertyEnums.QuoteDetailProperty.PhaseRecordNumber:
					result = "PhaseRecordNumber";
					break;
				case PropertyEnums.QuoteDetailProperty.JournalRowEx:
					result = "JournalRowEx";
					break;
				case PropertyEnums.QuoteDetailProperty.LinkJournalRowEx:
					result = "LinkJournalRowEx";
					break;
				case PropertyEnums.QuoteDetailProperty.HasSerialNumbers:
					result = "HasSerialNumbers";
					break;
				case PropertyEnums.QuoteDetailProperty.IncludeInInvLedger:
					result = "IncludeInInvLedger";
					break;
				case PropertyEnums.QuoteDetailProperty.InvNumForThisTrx:
					result = "InvNumForThisTrx";
					break;
				case PropertyEnums.QuoteDetailProperty.ItemRecordNumber:
					result = "ItemRecordNumber";
					break;
				case PropertyEnums.QuoteDetailProperty.LinkToAnotherTrx:
					result = "LinkToAnotherTrx";
					break;
				case PropertyEnums.QuoteDetailProperty.LinkToOtherTrxIndex:
					result = "LinkToOtherTrxIndex";
					break;
				case PropertyEnums.QuoteDetailProperty.POCreated:
					result = "POCreated";
					break;
				case PropertyEnums.QuoteDetailProperty.Quantity:
					result = "Quantity";
					break;
				case PropertyEnums.QuoteDetailProperty.StockingQuantity:
					result = "StockingQuantity";
					break;
				case PropertyEnums.QuoteDetailProperty.StockingUnitCost:
					result = "StockingUnitCost";
					break;
				case PropertyEnums.QuoteDetailProperty.UnitCost:
					result = "UnitCost";
					break;
				case PropertyEnums.QuoteDetailProperty.UMGUID:
					result = "UMGUID";
					break;
				case PropertyEnums.QuoteDetailProperty.CustomerRecordNumber:
					result = "CustomerRecordNumber";
					break;
				case PropertyEnums.QuoteDetailProperty.SalesTaxType:
					result = "SalesTaxType";
					break;
				case PropertyEnums.QuoteDetailProperty.TaxAuthorityCode:
					result = "TaxAuthorityCode";
					break;
			}
        
			return result;
		}

		public override string ColumnNameFromProperty(string propertyName)
		{
			// Maps DHO property names, not enum values, to columns, and returns null for unknown
			// names. Several names differ from their columns: LinkToAnotherTrxIndex maps to
			// LinkToOtherTrxIndex, StockingUnitPrice to StockingUnitCost, UnitPrice to UnitCost,
			// UnitMeasureGuID to UMGUID, GUID to rGUID and Revision to LastUpdateCounter.
			string result = null;

			switch(propertyName) 
			{
				case nameof(QuoteDetailDHO.Amount):
					result = "Amount";
					break;
				case nameof(QuoteDetailDHO.DateCleared):
					result = "DateCleared";
					break;
				case nameof(QuoteDetailDHO.DistNumber):
					result = "DistNumber";
					break;
				case nameof(QuoteDetailDHO.GLAcntNumber):
					result = "GLAcntNumber";
					break;
				case nameof(QuoteDetailDHO.GUID):
					result = "rGUID";
					break;
				case nameof(QuoteDetailDHO.IncludeinGL):
					result = "IncludeInGL";
					break;
				case nameof(QuoteDetailDHO.Journal):
					result = "Journal";
					break;
				case nameof(QuoteDetailDHO.PostOrder):
					result = "PostOrder";
					break;
				case nameof(QuoteDetailDHO.Revision):
					result = "LastUpdateCounter";
					break;
				case nameof(QuoteDetailDHO.RowDate):
					result = "RowDate";
					break;
				case nameof(QuoteDetailDHO.RowDescription):
					result = "RowDescription";
					break;
				case nameof(QuoteDetailDHO.RowNumber):
					result = "RowNumber";
					break;
				case nameof(QuoteDetailDHO.RowType):
					result = "RowType";
					break;
				case nameof(QuoteDetailDHO.CostRecordNumber):
					result = "CostRecordNumber";
					break;
				case nameof(QuoteDetailDHO.JobRecordNumber):
					result = "JobRecordNumber";
					break;
				case nameof(QuoteDetailDHO.PhaseRecordNumber):
					result = "PhaseRecordNumber";
					break;
				case nameof(QuoteDetailDHO.JournalRowEx):
					result = "JournalRowEx";
					break;
				case nameof(QuoteDetailDHO.LinkJournalRowEx):
					result = "LinkJournalRowEx";
					break;
				case nameof(QuoteDetailDHO.HasSerialNumbers):
					result = "HasSerialNumbers";
					break;
				case nameof(QuoteDetailDHO.IncludeInInvLedger):
					result = "IncludeInInvLedger";
					break;
				case nameof(QuoteDetailDHO.InvNumForThisTrx):
					result = "InvNumForThisTrx";
					break;
				case nameof(QuoteDetailDHO.ItemRecordNumber):
					result = "ItemRecordNumber";
					break;
				case nameof(QuoteDetailDHO.LinkToAnotherTrx):
					result = "LinkToAnotherTrx";
					break;
				case nameof(QuoteDetailDHO.LinkToAnotherTrxIndex):
					result = "LinkToOtherTrxIndex";
					break;
				case nameof(QuoteDetailDHO.POCreated):
					result = "POCreated";
					break;
				case nameof(QuoteDetailDHO.Quantity):
					result = "Quantity";
					break;
				case nameof(QuoteDetailDHO.StockingQuantity):
					result = "StockingQuantity";
					break;
				case nameof(QuoteDetailDHO.StockingUnitPrice):
					result = "StockingUnitCost";
					break;
				case nameof(QuoteDetailDHO.UnitPrice):
					result = "UnitCost";
					break;
				case nameof(QuoteDetailDHO.UnitMeasureGuID):
					result = "UMGUID";
					break;
				case nameof(QuoteDetailDHO.CustomerRecordNumber):
					result = "CustomerRecordNumber";
					break;
				case nameof(QuoteDetailDHO.SalesTaxType):
					result = "SalesTaxType";
					break;
				case nameof(QuoteDetailDHO.TaxAuthorityCode):
					result = "TaxAuthorityCode";
					break;
			}
			return result;
		}

		/// <summary>
		/// Provides an accesspoint for subclasses of DLOs to add their own enity type arguments to the sql statement.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			// Throws InvalidCastException if the DHO passed in is not a QuoteDetailDHO.
			QuoteDetailDHO quoteDetailDHO = (QuoteDetailDHO)dho;
			IDbDataParameter parameter = command.CreateParameter();
			// Each case copies one DHO value into the parameter and sets its DbType, plus a size
			// or precision where the column needs one. A property with no case here falls to the
			// default and throws.
			switch((PropertyEnums.QuoteDetailProperty)sortOrder.Property)
			{
				case PropertyEnums.QuoteDetailProperty.Amount:
					parameter.Value			= quoteDetailDHO.Amount;
					parameter.DbType		= DbType.Decimal;
					// A precision of 39 with a scale of 19 leaves 20 digits before the decimal
					// point and 19 after it. The same pair is used for every decimal column in
					// this switch.
					parameter.Precision	= 39;
					parameter.Scale		= 19;
					break;			
				case PropertyEnums.QuoteDetailProperty.DateCleared:
					parameter.Value		= quoteDetailDHO.DateCleared;
					parameter.DbType		= DbType.Date;
					break;
				case PropertyEnums.QuoteDetailProperty.DistNumber:
					parameter.Value		= quoteDetailDHO.DistNumber;
					parameter.DbType		= DbType.Int16;
					break;
				case PropertyEnums.QuoteDetailProperty.GLAcntNumber:
					parameter.Value		= quoteDetailDHO.GLAcntNumber;
					parameter.DbType		= DbType.Int32;
					break;
				case PropertyEnums.QuoteDetailProperty.GUID:
					// Guid.ToByteArray always returns 16 bytes, which matches the fixed binary
					// size of 16.
					parameter.Value		= quoteDetailDHO.GUID.ToByteArray();
					parameter.DbType		= DbType.Binary;
					parameter.Size			= 16;
					break;
				case PropertyEnums.QuoteDetailProperty.Journal:
					parameter.Value		= quoteDetailDHO.Journal;
					parameter.DbType		= DbType.Int32;
					break;
				case PropertyEnums.QuoteDetailProperty.PostOrder:
					parameter.Value		= quoteDetailDHO.PostOrder;
					parameter.DbType		= DbType.UInt32;
					break;
				case PropertyEnums.QuoteDetailProperty.Revision:
					parameter.Value		= quoteDetailDHO.Revision;
					parameter.DbType		= DbType.UInt32;
					break;
				case PropertyEnums.QuoteDetailProperty.RowDate:
					parameter.Value		= quoteDetailDHO.RowDate;
					parameter.DbType		= DbType.Date;
					break;
				case PropertyEnums.QuoteDetailProperty.RowDescription:
					parameter.Value		= quoteDetailDHO.RowDescription;
					parameter.DbType		= DbType.String;
					// Sets the string parameter size to 160 for the row description.
					parameter.Size			= 160;
					break;
				case PropertyEnums.QuoteDetailProperty.RowNumber:
					parameter.Value		= quoteDetailDHO.RowNumber;
					parameter.DbType		= DbType.Int16;
					break;
				case PropertyEnums.QuoteDetailProperty.RowType:
					parameter.Value		= quoteDetailDHO.RowType;
					parameter.DbType		= DbType.Int32;
					break;
				case PropertyEnums.QuoteDetailProperty.CostRecordNumber:
					parameter.Value		= quoteDetailDHO.CostRecordNumber;
					parameter.DbType		= DbType.Int32;
					break;
				case PropertyEnums.QuoteDetailProperty.JobRecordNumber:
					parameter.Value		= quoteDetailDHO.JobRecordNumber;
					parameter.DbType		= DbType.Int32;
					break;
				case PropertyEnums.QuoteDetailProperty.PhaseRecordNumber:
					parameter.Value		= quoteDetailDHO.PhaseRecordNumber;
					parameter.DbType		= DbType.Int32;
					break;
				case PropertyEnums.QuoteDetailProperty.JournalRowEx:
					parameter.Value		= quoteDetailDHO.JournalRowEx;
					parameter.DbType		= DbType.Int32;
					break;
				case PropertyEnums.QuoteDetailProperty.LinkJournalRowEx:
					parameter.Value		= quoteDetailDHO.LinkJournalRowEx;
					parameter.DbType		= DbType.Int32;
					break;
				case PropertyEnums.QuoteDetailProperty.HasSerialNumbers:
					parameter.Value		= quoteDetailDHO.HasSerialNumbers;
					parameter.DbType		= DbType.Byte;
					break;
				case PropertyEnums.QuoteDetailProperty.InvNumForThisTrx:
					parameter.Value		= quoteDetailDHO.InvNumForThisTrx;
					parameter.DbType		= DbType.String;
					parameter.Size			= 20;
					break;
				case PropertyEnums.QuoteDetailProperty.ItemRecordNumber:
					parameter.Value		= quoteDetailDHO.ItemRecordNumber;
					parameter.DbType		= DbType.Int32;
					break;
				case PropertyEnums.QuoteDetailProperty.LinkToAnotherTrx:
					parameter.Value		= quoteDetailDHO.LinkToAnotherTrx;
					parameter.DbType		= DbType.UInt32;
					break;
				case PropertyEnums.QuoteDetailProperty.LinkToOtherTrxIndex:
					parameter.Value		= quoteDetailDHO.LinkToAnotherTrxIndex;
					parameter.DbType		= DbType.Int16;
					break;
				case PropertyEnums.QuoteDetailProperty.POCreated:
					parameter.Value		= quoteDetailDHO.POCreated;
					parameter.DbType		= DbType.Byte;
					break;
				case PropertyEnums.QuoteDetailProperty.Quantity:
					parameter.Value		= quoteDetailDHO.Quantity;
					parameter.DbType		= DbType.Decimal;
					parameter.Precision	= 39;
					parameter.Scale		= 19;
					break;
				case PropertyEnums.QuoteDetailProperty.StockingQuantity:
					parameter.Value		= quoteDetailDHO.StockingQuantity;
					parameter.DbType		= DbType.Decimal;
					parameter.Precision	= 39;
					parameter.Scale		= 19;
					break;
				case PropertyEnums.QuoteDetailProperty.StockingUnitCost:
					parameter.Value		= quoteDetailDHO.StockingUnitPrice;
					parameter.DbType		= DbType.Decimal;
					parameter.Precision	= 39;
					parameter.Scale		= 19;
					break;
				case PropertyEnums.QuoteDetailProperty.UnitCost:
					parameter.Value		= quoteDetailDHO.UnitPrice;
					parameter.DbType		= DbType.Decimal;
					parameter.Precision	= 39;
					parameter.Scale		= 19;
					break;
				case PropertyEnums.QuoteDetailProperty.UMGUID:
					parameter.Value		= quoteDetailDHO.UnitMeasureGuID.ToByteArray();
					parameter.DbType		= DbType.Binary;
					parameter.Size			= 16;
					break;
				case PropertyEnums.QuoteDetailProperty.CustomerRecordNumber:
					// Converts the uint to the Int32 the column type expects. In the default
					// unchecked context, a value above 2,147,483,647 comes out negative, for
					// example 4294967295 becomes -1.
					parameter.Value		= (int)quoteDetailDHO.CustomerRecordNumber;
					parameter.DbType		= DbType.Int32;
					break;
				case PropertyEnums.QuoteDetailProperty.SalesTaxType:
					parameter.Value		= quoteDetailDHO.SalesTaxType;
					parameter.DbType		= DbType.UInt16;
					break;
				case PropertyEnums.QuoteDetailProperty.TaxAuthorityCode:
					parameter.Value		= quoteDetailDHO.TaxAuthorityCode;
					parameter.DbType		= DbType.String;
					parameter.Size			= 8;
					break;
				default:
					// Raised for any property this switch does not list, so no parameter is added
					// to the command.
					throw new InvalidCastException("Unknown property given.");
			}
			// The name is set only after the switch succeeds, so nothing is added to the command
			// when the property is unknown. The parameter is returned so the caller can still
			// adjust it.
			parameter.ParameterName = parameterName;
			command.Parameters.Add(parameter);
			return parameter;
		}

		/// <summary>
		/// FillDHOFromReader: Used by all queries that take a dataReader as a return value. 
		/// Based on the groupNumber, the DLO will fill only the properties in the DHO for 
		/// that group since those are the only ones included in the query.
		/// </summary>
		protected override void	FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base class reads its own columns for this group first and moves currentColumn
			// past them. The reads below then start at the first column this class appended in
			// SelectFieldsForGroup.
			base.FillDHOFromReader(groupNumber,record,baseDHO,ref currentColumn);
    
			QuoteDetailDHO quoteDetailDHO = (QuoteDetailDHO)baseDHO;
        
			//fill DHO from given groupNumber sorted by alpha column order, not anything else. 
			if(groupNumber == 0) // QuoteDetailPropGroup1
			{
				// The three reads must follow the column order in SelectFieldsForGroup:
				// CustomerRecordNumber, SalesTaxType, TaxAuthorityCode. A stored negative Int32
				// wraps when cast to uint, for example -1 becomes 4294967295.
				quoteDetailDHO.CustomerRecordNumber		= (uint)GetInt32(record, currentColumn++);
				quoteDetailDHO.SalesTaxType				= GetUInt16(record, currentColumn++);
				quoteDetailDHO.TaxAuthorityCode		= GetString(record, currentColumn++);
				// Set after both the base and the quote columns have been filled, so it reflects
				// the fully loaded state.
				quoteDetailDHO.IsUnchanged = true;
			}
			else
			{
				// Any group other than 0 throws here, even after the base class has already filled
				// its part of the DHO.
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}

		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// If the base returns "A, B", a comma is added and the result becomes "A, B,
			// "CustomerRecordNumber", ...". If the base returns null or an empty string, no comma
			// is added and the list starts with CustomerRecordNumber.
			string value = base.SelectFieldsForGroup(groupNumber);
    
			if (value != null && value.Length > 0)
			{
				value += ", ";
			}
    
			//SelectFields sorted by alpha column order, not anything else. 
			if(groupNumber == 0) //QuoteDetailPropGroup1
			{
				// This order must match the reads in FillDHOFromReader, because columns are read
				// by position.
				value +=   "\"CustomerRecordNumber\", \"SalesTaxType\", \"TaxAuthorityCode\"";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
    
			return value;
		}

		/// <summary>
		/// Add desired WHERE Parameters to the given command for InsertForDHO
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// The base parameters are added first, then these three, in the order
			// CustomerRecordNumber, TaxAuthorityCode, SalesTaxType. isReusingCmd is passed through
			// to AddParameter unchanged.
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter paramToAdd;
			QuoteDetailDHO quoteDetailDHO = (Sage.Zenvato.DataAccess.QuoteDetailDHO)baseDHO;
			paramToAdd = AddParameter( command, isReusingCmd, ":CustomerRecordNumber", DbType.Int32, (int)quoteDetailDHO.CustomerRecordNumber);
			paramToAdd = AddParameter( command, isReusingCmd, ":TaxAuthorityCode", DbType.String, quoteDetailDHO.TaxAuthorityCode);
			// In the default unchecked context the ushort cast keeps only the low 16 bits, so
			// 65536 becomes 0.
			paramToAdd = AddParameter( command, isReusingCmd, ":SalesTaxType", DbType.UInt16, (ushort)quoteDetailDHO.SalesTaxType);
		}

		/// <summary>
		/// Add desired WHERE Parameters to the given command for UpdateForDHO
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			IDbDataParameter paramToAdd;
			QuoteDetailDHO quoteDetailDHO = (Sage.Zenvato.DataAccess.QuoteDetailDHO)baseDHO;
			// The parameters follow the order CustomerRecordNumber, TaxAuthorityCode,
			// SalesTaxType. That order must match the ? placeholders in GetUpdateColumnsForGroup,
			// because ? placeholders bind by position, not by name.
			if(groupNumber == 0) //QuoteDetailPropGroup1
			{
				paramToAdd	= AddParameter( command, isReusingCmd, ":CustomerRecordNumber", DbType.Int32, (int)quoteDetailDHO.CustomerRecordNumber);
				paramToAdd	= AddParameter( command, isReusingCmd, ":TaxAuthorityCode", DbType.String, quoteDetailDHO.TaxAuthorityCode);
				paramToAdd	= AddParameter( command, isReusingCmd, ":SalesTaxType", DbType.UInt16, (ushort)quoteDetailDHO.SalesTaxType);
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
		}

		/// <summary>
		/// GetUpdateColumnsForGroup: This method will return the string of column names to assign the current value, 
		/// for the given group. This string will be concatinated with base class group values and used
		/// in the UPDATE.
		/// </summary>
    
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string value = base.GetUpdateColumnsForGroup(groupNumber);
    
			// A separating comma is added only when the base has already produced columns. A null
			// or empty base result leaves this class's columns at the start of the list.
			if (value != null && value.Length > 0)
			{
				value += ", ";  
			}
    
			if(groupNumber == 0) //QuoteDetailPropGroup1
			{
				// The SET list is in a different order from SelectFieldsForGroup. It must stay in
				// the parameter order used by AddUpdateCommandParametersForDHO.
				value +=   "\"CustomerRecordNumber\" = ?, \"TaxAuthorityCode\" = ?, \"SalesTaxType\" = ?";
			}
			else
			{
				throw new ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
			}
    
			return value;
		}

		public override void ResolveParentRelationships( EntityDHO parent, EntityDHO child )
		{
			// Throws InvalidCastException if the child is not a QuoteDetailDHO.
			QuoteDetailDHO childDHO = ( QuoteDetailDHO ) child;
			if( parent is QuoteDHO )
			{
				QuoteDHO parentDHO = ( QuoteDHO ) parent;
				// The detail takes its parent quote's PostOrder. This is the same column
				// DeleteForQuoteParents filters on when deleting details for given quotes.
				childDHO.PostOrder = parentDHO.PostOrder;
			}
			else
			{
				base.ResolveParentRelationships(parent, child);
			}
		}

		public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			int result = 0;


			// An empty key list returns 0 without touching the database.
			if(parentKeys.Count > 0)
			{

				// Accepts QuoteDLO itself or any subclass of it. Any other parent DLO type throws
				// below.
				if(parentDLOType == typeof(QuoteDLO) || parentDLOType.IsSubclassOf(typeof(QuoteDLO)))
				{
					result = this.DeleteForQuoteParents(parentKeys, dbOperation);
				}
				else
				{
					throw new InvalidOperationException("Trying to delete quoteDetails for unknown parent type.");
				}
			}

			return result;
		}
		#endregion

		#region Delete stuff
    
		protected int DeleteForQuoteParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			// Collects the keys of the details to delete, so their own children can be removed
			// before the details themselves.
			Log.Debug(LogFile.LogCategory.Application, "Deleting quoteDetails for Quote parents");
			List<KeyInfoBase> detailsToDelete = new List<KeyInfoBase>();

			int count = 0;

			using (IDbCommand command = dbOperation.CreateCommand())
			{
				command.CommandType = CommandType.Text;

				StringBuilder whereClause = new StringBuilder();

				for(int i = 0; i < parentKeys.Count; ++i)
				{
					// Each parent key must be a KeyInfo<int>, or the cast throws. The key is then
					// cast to uint for the UInt32 parameter, so a negative key wraps to a large
					// positive value.
					KeyInfo<Int32> parentKey = (KeyInfo<int>)parentKeys[i];
					// For two keys the clause becomes " X=? OR ( X=?)", where X is the formatted
					// PostOrder identifier. Only the second and later terms are wrapped in
					// parentheses.
					if(i != 0)
					{
						whereClause.Append(" OR (");
					}

					// The parameters are named :wh0, :wh1 and so on, but the SQL uses ?. Binding
					// therefore depends on the order in which parameters are added, which is the
					// same order as the keys.
					string parameterName = string.Format(":wh{0}", i.ToString());
					whereClause.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("PostOrder"));
					AddParameter( command, false, parameterName, DbType.UInt32, (uint)parentKey.Key);

					if(i != 0)
					{
						whereClause.Append(")");
					}
				}

				//first retrieve the details that will be deleted as a result of this call
				command.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName), whereClause);
				// The SELECT runs on the same command and parameters that the DELETE reuses later.
				// This returns the primary keys of every matching detail before any row is
				// removed.
				using (IDataReader dataReader = command.ExecuteReader())
				{
					while (dataReader.Read())
					{
						// Builds each key from the PrimaryKeyColumnNames columns in the reader
						// row.
						KeyInfoBase key = GetKeyFromReader(dataReader);
						detailsToDelete.Add(key); 
					}
				}

				//Next do the Children, If we wait until after we delete the quotedetail this call will
				// pass an empty list into this method and won't delete any quotedetail details.
				count = this.DeleteChildrenOf(detailsToDelete, dbOperation);

				//Now do the actual delete
				command.CommandText = string.Format("DELETE FROM {0} WHERE {1}", DbManager.Instance.FormatTableName(TableName), whereClause);
				// The DELETE keeps the WHERE text and the parameters already attached to the
				// command, so it removes exactly the rows the SELECT returned matches for.
				Log.DebugFormat(LogFile.LogCategory.SQLTrace, "Deleting quoteDetails: {0}", Helpers.DumpCommandAndParameters(command));
				int rowCount = command.ExecuteNonQuery();

				// A changeset is captured only when at least one row was deleted and a recorder is
				// set.
				if ( rowCount > 0  && DbInstances.ChangesetRecorder != null)
				{
					DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
				}
            
				// The result adds child rows to detail rows. For example, 3 children deleted plus
				// 2 details deleted gives 5.
				count += rowCount;
			}
    
			Log.DebugFormat(LogFile.LogCategory.Application, "Deleted {0} quoteDetails.", count.ToString());
			return count;
		}
    
		#endregion

		#region Singleton

		public static QuoteDetailDLO Instance
		{
			get
			{				
				// The first check skips the lock once the instance exists. The second check,
				// inside the lock, stops a second instance from being created when two threads
				// both pass the first check.
				if(s_DLO == null)
				{
					lock(s_syncRoot)
					{
						if(s_DLO == null)
						{
							s_DLO = new QuoteDetailDLO();
						}
					}
				}			
				return s_DLO;
			}
		}

		#endregion
	};
}
