/*
 * Maps VendorInsuranceDHO objects to the "Vendor Insurance" table for the framework's EntityDLO
 * pipeline. It names the table and its columns, builds SELECT column lists and insert and update
 * parameters, and reads rows back into DHOs. Only property group 0 is supported; each group-based
 * override throws for any other group. Updates use optimistic concurrency: the WHERE clause
 * matches on both GUID and LastUpdateCounter, and the SET clause writes the counter plus one. One
 * shared instance is exposed through Instance, and DeleteForParents removes the insurance rows of
 * deleted vendors after first deleting their children.
 */
using System;
using System.Data;
using System.Text;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// VendorInsuranceDLO class
	/// </summary>
	public class VendorInsuranceDLO : ZenvatoDLO
	{
		#region Fields
		/// <summary>
		/// Declared volatile so that the unlocked read in Instance sees a fully constructed object.
		/// </summary>
		private static volatile VendorInsuranceDLO s_DLO;
		private static object s_syncRoot = new object();
		#endregion Fields

		#region Constructors
		/// <summary>
		/// Protected, so outside code goes through Instance while subclasses can still construct.
		/// </summary>
		protected VendorInsuranceDLO()
		{

		}
		#endregion Constructors
		
		#region Properties
		public override string TableName
		{
			get
			{
				// The name contains a space, so the SQL built in this class passes it through
				// DbManager's FormatTableName rather than using it bare.
				return "Vendor Insurance";
			}
		}

		public override string RevisionColumnNames
		{
			get
			{
				// ColumnNameFromEnum returns this same column for Revision, and the update and
				// where SQL below hard-code it too, so renaming it means changing all of them.
				return "LastUpdateCounter";
			}
		}
		#endregion Properties

		#region Methods
		
		public override EntityDHO CreateDHO()
		{
			return new VendorInsuranceDHO();
		}

		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;
			// Casts to VendorInsuranceProperty. Any value without a case leaves columnName null,
			// and the caller receives null. Property and column names differ for Guid, Notes,
			// CompanyName and Revision.
			switch ((VendorInsuranceProperty)value)
			{
				case VendorInsuranceProperty.ExpirationDate:
					columnName = "ExpirationDate";
					break;
				case VendorInsuranceProperty.Guid:
					columnName = "GUID";
					break;
				case VendorInsuranceProperty.Notes:
					columnName = "InsuranceNotes";
					break;
				case VendorInsuranceProperty.InsuranceType:
					columnName = "InsuranceType";
					break;
				case VendorInsuranceProperty.CompanyName:
					columnName = "InsurCompanyName";
					break;
				case VendorInsuranceProperty.PolicyNum:
					columnName = "PolicyNum";
					break;
				case VendorInsuranceProperty.Revision:
					columnName = "LastUpdateCounter";
					break;
				case VendorInsuranceProperty.VendorRecordNumber:
					columnName = "VendorRecordNumber";
					break;
			}
			return columnName;
		}


		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;
			// Uses the same mapping as ColumnNameFromEnum but is keyed by the property name's
			// text; an unknown name returns null. The two switches must stay in step.
			switch (propertyName)
			{
				case "ExpirationDate":
					columnName = "ExpirationDate";
					break;
				case "Guid":
					columnName = "GUID";
					break;
				case "Notes":
					columnName = "InsuranceNotes";
					break;
				case "InsuranceType":
					columnName = "InsuranceType";
					break;
				case "CompanyName":
					columnName = "InsurCompanyName";
					break;
				case "PolicyNum":
					columnName = "PolicyNum";
					break;
				case "Revision":
					columnName = "LastUpdateCounter";
					break;
				case "VendorRecordNumber":
					columnName = "VendorRecordNumber";
					break;
			}
			return columnName;
		}


		protected override IDbDataParameter AppendValueParameter(
			IDbCommand command,
			string parameterName,
			Sage.DALRONO.RALNONO.Framework.Common.PropertySortOrder sortOrder,
			EntityDHO dho)
		{
			// The DHO is cast directly, so passing any other DHO type throws InvalidCastException.
			VendorInsuranceDHO myDHO = (VendorInsuranceDHO)dho;
			IDbDataParameter parameter = command.CreateParameter();

			// Sets the value and DbType, plus a size for the GUID and strings: 16 bytes for the
			// GUID, and 255, 30 and 25 characters for notes, company name and policy number. An
			// unlisted property throws before the parameter is named or added to the command.
			switch ((VendorInsuranceProperty) sortOrder.Property)
			{
				case VendorInsuranceProperty.ExpirationDate:
					parameter.Value = myDHO.ExpirationDate;
					parameter.DbType = DbType.Date;
					break;
				case VendorInsuranceProperty.Guid:
					// The binary column receives the 16 bytes produced by Guid.ToByteArray.
					parameter.Value = myDHO.Guid.ToByteArray();
					parameter.DbType = DbType.Binary;
					parameter.Size = 16;
					break;
				case VendorInsuranceProperty.Notes:
					parameter.Value = myDHO.Notes;
					parameter.DbType = DbType.String;
					parameter.Size = 255;
					break;
				case VendorInsuranceProperty.InsuranceType:
					parameter.Value = myDHO.InsuranceType;
					parameter.DbType = DbType.UInt32;
					break;
				case VendorInsuranceProperty.CompanyName:
					parameter.Value = myDHO.CompanyName;
					parameter.DbType = DbType.String;
					parameter.Size = 30;
					break;
				case VendorInsuranceProperty.PolicyNum:
					parameter.Value = myDHO.PolicyNum;
					parameter.DbType = DbType.String;
					parameter.Size = 25;
					break;
				case VendorInsuranceProperty.Revision:
					parameter.Value = myDHO.Revision;
					parameter.DbType = DbType.UInt32;
					break;
				case VendorInsuranceProperty.VendorRecordNumber:
					parameter.Value = myDHO.VendorRecordNumber;
					parameter.DbType = DbType.UInt32;
					break;						
				default:
					throw new InvalidCastException("Unknown property given.");
			}
			
			parameter.ParameterName = parameterName;
			
			command.Parameters.Add(parameter);
			return parameter;
		}

		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] columns = null;
			// Two key shapes are accepted. The composite (vendor record number, insurance type)
			// key gives two columns in that order, and the GUID key gives one. Any other key is
			// logged and rejected with ArgumentException.
			if (key is KeyInfo<int, VendorInsuranceType>)
			{
				columns = new string[] { ColumnNameFromEnum(VendorInsuranceProperty.VendorRecordNumber), 
										ColumnNameFromEnum(VendorInsuranceProperty.InsuranceType) };
			}
			else if (key is KeyInfo<Guid>)
			{
				columns = new string[] { ColumnNameFromEnum(VendorInsuranceProperty.Guid) };
			}
			else
			{
				Log.Error(LogFile.LogCategory.Database,
					"Bad key type given for VendorInsurance");
				throw new ArgumentException( "Unknown key type", "key" );
			}
			return columns;
		}

		protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
		{
			KeyInfoBase key = null;
			if (keyInfoType is KeyInfo<int, VendorInsuranceType>)
			{
				// A composite key is read from the first two reader columns, so the producing
				// query must select VendorRecordNumber and then InsuranceType first. Other key
				// types are left to the base class.
				int vendorRecordNumber =
					(int)Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.GetUInt32(reader, 0);
				VendorInsuranceType vendorInsuranceType = (VendorInsuranceType)
					Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.GetUInt32(reader, 1);
				key = new KeyInfo<int, VendorInsuranceType>(vendorRecordNumber, vendorInsuranceType);
			}
			else
			{
				key = base.GetKeyFromReader(reader, keyInfoType);
			}
			
			return key;
		}
	
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base fills its own columns first and advances currentColumn, so this class's
			// reads begin after them.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
			VendorInsuranceDHO dho = (VendorInsuranceDHO)baseDHO;
			
			if (groupNumber == 0)
			{
				// Reads in exactly the order SelectFieldsForGroup lists the columns, with the
				// counter going into MyRevision. Reordering either list misaligns every field
				// after the change.
				dho.ExpirationDate = GetNullableDateTime(record, currentColumn++);
				dho.Guid = GetGuid(record, currentColumn++);
				dho.Notes = GetString(record, currentColumn++);
				dho.InsuranceType = (VendorInsuranceType)GetUInt32(record, currentColumn++);
				dho.CompanyName = GetString(record, currentColumn++);
				dho.PolicyNum = GetString(record, currentColumn++);
				dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
				dho.VendorRecordNumber = (int)GetUInt32(record, currentColumn++);
				// Flags the DHO as unchanged once all of its fields have been loaded.
				dho.IsUnchanged = true;					
				return;
			}
				
			throw  new ApplicationException( string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name) );
		}

		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// The base's columns come first. A comma separator is added only when the base
			// returned some; otherwise the list starts directly with ExpirationDate.
			string fields = base.SelectFieldsForGroup(groupNumber);
				
			if (fields != null && fields.Length > 0)
			{
				fields += ", ";
			}

			if (groupNumber == 0)
			{
				// This column order is the order FillDHOFromReader reads in, so the two must
				// change together.
				fields += "\"ExpirationDate\", \"GUID\", \"InsuranceNotes\", \"InsuranceType\", \"InsurCompanyName\", \"PolicyNum\", \"LastUpdateCounter\", \"VendorRecordNumber\"";
			}
			else
			{
				throw new ApplicationException( string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name) );
			}

			return fields;	
		}


		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			// Unlike the update path, insert takes no group, so all eight values are always added.
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
			
			IDbDataParameter parameter;
			VendorInsuranceDHO dho = (VendorInsuranceDHO)baseDHO;
			
			// The record number and insurance type are cast to uint and sent as unsigned 32-bit
			// values.
			parameter =  Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, isReusingCmd, ":VendorRecordNumber",  DbType.UInt32, (uint)dho.VendorRecordNumber);
			parameter =  Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, isReusingCmd, ":InsuranceType",  DbType.UInt32, (uint)dho.InsuranceType);
			parameter =  Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", dho.Guid);
			parameter =  Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, isReusingCmd, ":ExpirationDate",  DbType.Date, dho.ExpirationDate);
			parameter =  Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, isReusingCmd, ":InsurCompanyName",  DbType.String, dho.CompanyName);
			parameter =  Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, isReusingCmd, ":PolicyNum",  DbType.String, dho.PolicyNum);
			parameter =  Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, isReusingCmd, ":InsuranceNotes",  DbType.String, dho.Notes);
			// A new row gets the DHO's revision plus one, so a DHO at revision 0 is inserted with
			// counter 1.
			parameter =  Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter",  DbType.UInt32, (dho.MyRevision.RevisionNumber + 1));
		}

		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter parameter;
			VendorInsuranceDHO dho = (VendorInsuranceDHO)baseDHO;
				
			if (groupNumber == 0)
			{
				// The SQL from GetUpdateColumnsForGroup uses unnamed ? markers, so these eight
				// calls must stay in the same order as its column list.
				parameter =  Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, isReusingCmd, ":VendorRecordNumber",  DbType.UInt32, (uint)dho.VendorRecordNumber);
				parameter =  Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, isReusingCmd, ":InsuranceType",  DbType.UInt32, (uint)dho.InsuranceType);
				parameter =  Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", dho.Guid);
				parameter =  Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, isReusingCmd, ":ExpirationDate",  DbType.Date, dho.ExpirationDate);
				parameter =  Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, isReusingCmd, ":InsurCompanyName",  DbType.String, dho.CompanyName);
				parameter =  Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, isReusingCmd, ":PolicyNum",  DbType.String, dho.PolicyNum);
				parameter =  Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, isReusingCmd, ":InsuranceNotes",  DbType.String, dho.Notes);
				// The current revision is passed and the SQL adds one, so a row read at counter 4
				// is written back as 5.
				parameter =  Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter",  DbType.UInt32, dho.MyRevision.RevisionNumber);
					return;
			}
			
			throw  new ApplicationException( string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name) );
		}
	
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			
			IDbDataParameter parameter;
			VendorInsuranceDHO dho = (VendorInsuranceDHO)baseDHO;
			
			// These parameters follow any base where parameters, matching GetWhereClause, which
			// puts the GUID and counter conditions after the base clause.
			parameter =  Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhGUID", dho.Guid);
				
			uint rev = dho.MyRevision.RevisionNumber;
			// For group 0, the only group the other overrides accept, the comparison uses the
			// counter the DHO was read with. A higher group would compare against that value plus
			// one.
			if (groupNumber > 0)
			{
				rev++;
			}
			
			Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, rev);
		}

	
		protected override string GetUpdateColumnsForGroup( int groupNumber )
		{
			string columns = base.GetUpdateColumnsForGroup(groupNumber);
				
			if (columns != null && columns.Length > 0)
			{
				columns += ", ";
			}

			if (groupNumber == 0)
			{
				// The database sets the counter to its bound value plus one, so each successful
				// update advances it.
				columns += "\"VendorRecordNumber\" = ?, \"InsuranceType\" = ?, \"GUID\" = ?, \"ExpirationDate\" = ?, \"InsurCompanyName\" = ?, \"PolicyNum\" = ?, \"InsuranceNotes\" = ?, \"LastUpdateCounter\" = ?+1";
			}
			else
			{
				throw  new ApplicationException( string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name) );
			}

			return columns;
		}
		
		protected override string GetWhereClause()
		{
			string sql = base.GetWhereClause();
			
			// Because both GUID and counter must match, an update touches no row if another writer
			// has changed the counter since this DHO was read.
			string revisionWhere = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
			if (sql == null || sql.Length == 0)
			{
				sql = revisionWhere;
			}
			else
			{
				// For example, a base clause X becomes "(X) AND ("GUID" = ? AND
				// "LastUpdateCounter" = ?)". When there is no base clause, only the revision
				// condition is used.
				sql = string.Format("({0}) AND ({1})", sql, revisionWhere);
			}
			return sql;
		}

		public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
		{
			VendorInsuranceDHO dho = (VendorInsuranceDHO)child;
			
			// A vendor parent passes its RecordNumber down as the foreign key; any other parent
			// type is handled by the base class.
			if (parent is VendorDHO)
			{
				VendorDHO vendorParent = (parent as VendorDHO);
				dho.VendorRecordNumber = vendorParent.RecordNumber;
				return;
			} 
				
			base.ResolveParentRelationships(parent, child);
		}
		
		public override int DeleteForParents(Type parentDLOType, System.Collections.Generic.List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			int deleted = 0;
			
			// An empty key list returns 0 without touching the database or checking the parent
			// type. With keys present, a non-vendor parent type throws InvalidOperationException.
			if (parentKeys.Count > 0)
			{
				if (parentDLOType == typeof(VendorDLO) || 
				    	parentDLOType.IsSubclassOf(typeof(VendorDLO)))
				{
					deleted = DeleteForVendorParents(parentKeys, dbOperation);
				}
				else 
				{
					throw new InvalidOperationException("Trying to delete vendorInsurances for unknown parent type.");
				}
			}
			
			return deleted;
		}
		
		/// <summary>
		/// Works in three steps on one command: select the primary keys of the matching insurance
		/// rows, delete their children through DeleteChildrenOf, then delete the rows themselves
		/// with the same WHERE clause and parameters. The result is the child deletions plus the
		/// rows deleted here.
		/// </summary>
		protected int DeleteForVendorParents(System.Collections.Generic.List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			Log.Debug(LogFile.LogCategory.Database, "Deleting vendorInsurances for Vendor parents");
			
			System.Collections.Generic.List<KeyInfoBase> vendorInsuranceDeleteKeys = new System.Collections.Generic.List<KeyInfoBase>();

			int deleted = 0;
			
			using (IDbCommand cmd = dbOperation.CreateCommand())
			{
				cmd.CommandType = CommandType.Text;
				
				StringBuilder whereClause = new StringBuilder();
				
				for (int index = 0; index < parentKeys.Count; index++)
				{
					// Each parent key must be a KeyInfo<int>; any other key type makes this cast
					// throw InvalidCastException.
					KeyInfo<int> parentKey = (KeyInfo<int>)parentKeys[index];
					// Builds one condition per parent and wraps every one after the first in OR (
					// ... ). Three keys yield " col=? OR ( col=?) OR ( col=?)" bound to :wh0, :wh1
					// and :wh2.
					if (index > 0)
					{
						whereClause.Append(" OR (");
					}
					string parameterName = string.Format(":wh{0}", index.ToString());
					whereClause.AppendFormat(" {0}=?", Sage.DALRONO.RALNONO.Framework.DataAccess.DbManager.Instance.FormatIdentifier(ColumnNameFromEnum(VendorInsuranceProperty.VendorRecordNumber)));
					// Each parameter is added once and serves both the SELECT and the later
					// DELETE, because both statements share this clause.
					Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(cmd, false, parameterName, DbType.UInt32, (uint)parentKey.Key);
					if (index > 0)
					{
						whereClause.Append(")");
					}
				}

				
				// The key columns come from the base class's PrimaryKeyColumnNames, and each row
				// read is turned back into a key by GetKeyFromReader.
				cmd.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames, Sage.DALRONO.RALNONO.Framework.DataAccess.DbManager.Instance.FormatTableName(TableName), whereClause);
				
				// The using block disposes the reader before the same command is executed again
				// for the DELETE.
				using (IDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						KeyInfoBase keyInfo = GetKeyFromReader(reader);
						vendorInsuranceDeleteKeys.Add(keyInfo);
					}
				}
				
				// Child rows are removed before the insurance rows that own them.
				deleted = DeleteChildrenOf( vendorInsuranceDeleteKeys, dbOperation );
					
				cmd.CommandText = string.Format("DELETE FROM {0} WHERE {1}", Sage.DALRONO.RALNONO.Framework.DataAccess.DbManager.Instance.FormatTableName(TableName), whereClause);

				Log.DebugFormat(LogFile.LogCategory.Trace, "Deleting vendorInsurances: {0}", Helpers.DumpCommandAndParameters(cmd));

				int deletedByDB = cmd.ExecuteNonQuery();
				
				// A changeset is captured only when the database reports deleted rows and a
				// recorder is configured.
				if (deletedByDB > 0 && DbInstances.ChangesetRecorder != null)
				{
					DbInstances.ChangesetRecorder.CaptureChangeset(cmd, TableName, dbOperation);
				}

				deleted += deletedByDB;
				
			}
			Log.DebugFormat(LogFile.LogCategory.Database, "Deleted {0} vendorInsurances.", deleted.ToString());
			return deleted;
		}

		#endregion Methods

		#region Singleton Members
	
		/// <summary>
		/// Singleton DLO instance
		/// </summary>
		public static VendorInsuranceDLO Instance
		{
			get
			{
				// Once the instance exists, this unlocked check returns it without taking the
				// lock.
				if( s_DLO == null )
				{
					// wait if somebody else is creating an instance
					lock( s_syncRoot )
					{
						// check again - maybe that somebody else created an instance while we waited
						if( s_DLO == null )
						{
							s_DLO = new VendorInsuranceDLO( );
						}
					}
				}
				return s_DLO;
			}
		}
		#endregion Singleton Members
	}
}
