/*
 * Maps address entities to rows of the Address table for the framework's DLO base class. It
 * translates property enums and names to column names and builds typed parameters for inserts,
 * updates and the optimistic-concurrency where clause. It also refills an AddressDHO from a reader
 * in a fixed column order. SelectFieldsForGroup and FillDHOFromReader must agree column for
 * column, and the update methods must add values in the order their ? placeholders appear.
 * Deleting for vendor or customer parents first collects the matching address keys to delete their
 * children, then deletes the addresses. One lazily created instance is shared through Instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;


namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Most group-aware overrides accept only group 0 and throw ApplicationException for any other
	/// group number, so this entity is read and written as one column group.
	/// </summary>
	public class AddressDLO : ZenvatoDLO
	{
		/// <summary>
		/// The constructor is protected, so outside code gets the shared object through Instance
		/// rather than creating its own.
		/// </summary>
		protected AddressDLO()
		{
		}

		public override string TableName
		{
			get { return "Address"; }
		}

		/// <summary>
		/// The counter column named here is also compared in GetWhereClause and raised on every
		/// insert and update.
		/// </summary>
		public override string RevisionColumnNames
		{
			get { return "LastUpdateCounter"; }
		}

		/// <summary>
		/// Supplies the empty AddressDHO that the base class fills through FillDHOFromReader.
		/// </summary>
		public override EntityDHO CreateDHO()
		{
			return new AddressDHO();
		}

		/// <summary>
		/// Returns null for any property without a case, so callers must handle an unmapped
		/// property. Some names differ from their columns: SlotNumber maps to AddressTypeNumber,
		/// Description to AddressTypeDesc and SalesTaxCode to TaxCode.
		/// </summary>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;
			switch ((AddressProperty)value)
			{
				case AddressProperty.RecordNumber:
					columnName = "AddressRecordNumber";
					break;
				case AddressProperty.Guid:
					columnName = "GUID";
					break;
				case AddressProperty.CustomerRecordNumber:
					columnName = "CustomerRecordNumber";
					break;
				case AddressProperty.VendorRecordNumber:
					columnName = "VendorRecordNumber";
					break;
				case AddressProperty.SlotNumber:
					columnName = "AddressTypeNumber";
					break;
				case AddressProperty.Description:
					columnName = "AddressTypeDesc";
					break;
				case AddressProperty.AddressData_Name:
					columnName = "Name";
					break;
				case AddressProperty.AddressData_Address1:
					columnName = "AddressLine1";
					break;
				case AddressProperty.AddressData_Address2:
					columnName = "AddressLine2";
					break;
				case AddressProperty.AddressData_City:
					columnName = "City";
					break;
				case AddressProperty.AddressData_State:
					columnName = "State";
					break;
				case AddressProperty.AddressData_Zip:
					columnName = "Zip";
					break;
				case AddressProperty.AddressData_Country:
					columnName = "Country";
					break;
				case AddressProperty.SalesTaxCode:
					columnName = "TaxCode";
					break;
				case AddressProperty.Revision:
					columnName = "LastUpdateCounter";
					break;
				default:
					break;
			}

			return columnName;
		}

		/// <summary>
		/// Same mapping as ColumnNameFromEnum but keyed by the property's name, so a column rename
		/// has to be made in both switches. An unknown name or a name with different casing gives
		/// null.
		/// </summary>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;
			switch (propertyName)
			{
				case "RecordNumber":
					columnName = "AddressRecordNumber";
					break;
				case "Guid":
					columnName = "GUID";
					break;
				case "CustomerRecordNumber":
					columnName = "CustomerRecordNumber";
					break;
				case "VendorRecordNumber":
					columnName = "VendorRecordNumber";
					break;
				case "SlotNumber":
					columnName = "AddressTypeNumber";
					break;
				case "Description":
					columnName = "AddressTypeDesc";
					break;
				case "AddressData_Name":
					columnName = "Name";
					break;
				case "AddressData_Address1":
					columnName = "AddressLine1";
					break;
				case "AddressData_Address2":
					columnName = "AddressLine2";
					break;
				case "AddressData_City":
					columnName = "City";
					break;
				case "AddressData_State":
					columnName = "State";
					break;
				case "AddressData_Zip":
					columnName = "Zip";
					break;
				case "AddressData_Country":
					columnName = "Country";
					break;
				case "SalesTaxCode":
					columnName = "TaxCode";
					break;
				case "Revision":
					columnName = "LastUpdateCounter";
					break;
				default:
					break;
			}

			return columnName;
		}

		/// <summary>
		/// Builds one typed parameter holding the DHO's current value for the property named by the
		/// sort order, names it and appends it to the command before returning it.
		/// </summary>
		protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
		{
			// Throws InvalidCastException if the DHO is not an AddressDHO.
			var zenvatoDho = (AddressDHO) dho;

			IDbDataParameter param = command.CreateParameter();
			switch ((AddressProperty)sortOrder.Property)
			{
					case AddressProperty.RecordNumber:
						param.Value = zenvatoDho.RecordNumber;
						param.DbType = DbType.Int32;
						break;

					case AddressProperty.Guid:
						// The Guid is sent as its 16-byte array form with a fixed binary size of
						// 16.
						param.Value = zenvatoDho.Guid.ToByteArray();
						param.DbType = DbType.Binary;
						param.Size = 16;
						break;

			        // The record numbers, slot number and revision are sent with DbType.UInt32.
			        case AddressProperty.CustomerRecordNumber:
			            param.Value = zenvatoDho.CustomerRecordNumber;
			            param.DbType = DbType.UInt32;
			            break;

			        case AddressProperty.VendorRecordNumber:
			            param.Value = zenvatoDho.VendorRecordNumber;
			            param.DbType = DbType.UInt32;
			            break;

			        case AddressProperty.SlotNumber:
			            param.Value = zenvatoDho.SlotNumber;
			            param.DbType = DbType.UInt32;
			            break;

			        // For string parameters, Size sets the largest length in characters, for
			        // example 2 for State and 50 for each address line.
			        case AddressProperty.Description:
			            param.Value = zenvatoDho.Description;
			            param.DbType = DbType.String;
			            param.Size = 20;
			            break;

			        case AddressProperty.AddressData_Name:
			            param.Value = zenvatoDho.AddressData.Name;
			            param.DbType = DbType.String;
			            param.Size = 39;
			            break;

			        case AddressProperty.AddressData_Address1:
			            param.Value = zenvatoDho.AddressData.Address1;
			            param.DbType = DbType.String;
			            param.Size = 50;
			            break;

			        case AddressProperty.AddressData_Address2:
			            param.Value = zenvatoDho.AddressData.Address2;
			            param.DbType = DbType.String;
			            param.Size = 50;
			            break;

			        case AddressProperty.AddressData_City:
			            param.Value = zenvatoDho.AddressData.City;
			            param.DbType = DbType.String;
			            param.Size = 20;
			            break;

			        case AddressProperty.AddressData_State:
			            param.Value = zenvatoDho.AddressData.State;
			            param.DbType = DbType.String;
			            param.Size = 2;
			            break;

			        case AddressProperty.AddressData_Zip:
			            param.Value = zenvatoDho.AddressData.Zip;
			            param.DbType = DbType.String;
			            param.Size = 12;
			            break;

			        case AddressProperty.AddressData_Country:
			            param.Value = zenvatoDho.AddressData.Country;
			            param.DbType = DbType.String;
			            param.Size = 15;
			            break;

			        case AddressProperty.SalesTaxCode:
			            param.Value = zenvatoDho.SalesTaxCode;
			            param.DbType = DbType.String;
			            param.Size = 8;
			            break;

			        case AddressProperty.Revision:
			            param.Value = zenvatoDho.Revision;
			            param.DbType = DbType.UInt32;
			            break;
                    default:
                        // Any property not listed above, such as one added to AddressProperty
                        // later, stops the call here instead of sending an untyped parameter.
                        throw new InvalidCastException("Unknown property given.");
			}

			param.ParameterName = parameterName;

			command.Parameters.Add(param);
			return param;
		}


		/// <summary>
		/// Three key shapes are recognised: the (vendor, customer, slot) triple, the int record
		/// number and the Guid. The triple's column order must match the ordinals read back in
		/// GetKeyFromReader.
		/// </summary>
		protected override string[] LookupKeyColumnNames(KeyInfoBase key)
		{
			string[] columnNames = null;

			if (key is KeyInfo<int, int, uint>)
			{
				columnNames = new string[] { "VendorRecordNumber", "CustomerRecordNumber", "AddressTypeNumber" };
			}
			else if (key is KeyInfo<int>)
			{
				columnNames = new string[] { "AddressRecordNumber" };
			}
			else if (key is KeyInfo<Guid>)
			{
				columnNames = new string[] { "GUID" };
			}
			else
			{
				// An unrecognised key type is logged before the exception so the failure is
				// visible in the DLO log category.
				Log.Error(LogFile.LogCategory.DLO, "Bad key type given for Address");
				throw new ArgumentException("Unknown key type", "key");
			}
			return columnNames;
		}

		protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
		{
			KeyInfoBase key = null;
			if (keyInfoType is KeyInfo<int,int,uint>)
			{
				// Ordinals 0, 1 and 2 follow the column order from LookupKeyColumnNames. The two
				// record numbers are stored as unsigned values and narrowed to int for the key.
				int vendorRecordNumber = (int)GetUInt32(reader, 0);
				int customerRecordNumber = (int)GetUInt32(reader, 1);
				uint slotNumber = GetUInt32(reader, 2);

				key = new KeyInfo<int, int, uint>(vendorRecordNumber, customerRecordNumber, slotNumber);
			}
			else
			{
				// Every other key type is read by the base class.
				key = base.GetKeyFromReader(reader, keyInfoType);
			}
			return key;
		}

		protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
		{
			// The base class runs first, and this override only adds identity handling for
			// inserts.
			base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

			if ( operation == DbOperationType.Insert )
			{
				AddressDHO zenvatoDho = (AddressDHO) dho;
				// Only a group 0 insert of a newly added DHO takes the generated record number.
				// The value comes from the command's first parameter and is converted with
				// Convert.ToInt32.
				if ( groupNumber == 0 && zenvatoDho.IsAdded )
				{
					// Glue on the identity
					IDbDataParameter param = command.Parameters[0] as IDbDataParameter;
					if ( param != null )
					{
						zenvatoDho.RecordNumber = Convert.ToInt32(param.Value);
					}
				}
			}
		}


		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base class reads its own columns first and advances currentColumn, so the reads
			// below start where the base class stopped.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			var zenvatoDho = (AddressDHO) baseDHO;
			// Fifteen columns are read in exactly the order listed by SelectFieldsForGroup, from
			// AddressRecordNumber to LastUpdateCounter. Changing either list without the other
			// shifts every later field. The two record numbers are read as unsigned and cast to
			// int, and the counter goes into MyRevision rather than a plain property.
			if ( groupNumber == 0 )
			{
				
				// RecordNumber
				zenvatoDho.RecordNumber = GetInt32(record, currentColumn++);

				// Guid
				zenvatoDho.Guid = GetGuid(record, currentColumn++);

				// CustomerRecordNumber
				zenvatoDho.CustomerRecordNumber = (int) GetUInt32(record, currentColumn++);

				// VendorRecordNumber
				zenvatoDho.VendorRecordNumber = (int) GetUInt32(record, currentColumn++);
				
				// SlotNumber
				zenvatoDho.SlotNumber = GetUInt32(record, currentColumn++);

				// Description
				zenvatoDho.Description = GetString(record, currentColumn++);

				// AddressData_Name
				zenvatoDho.AddressData.Name = GetString(record, currentColumn++);
				
				// AddressData_Address1
				zenvatoDho.AddressData.Address1 = GetString(record, currentColumn++);
				

				// AddressData_Address2
				zenvatoDho.AddressData.Address2 = GetString(record, currentColumn++);
				
				// AddressData_City
				zenvatoDho.AddressData.City = GetString(record, currentColumn++);
				
				// AddressData_State
				zenvatoDho.AddressData.State = GetString(record, currentColumn++);
				
				// AddressData_Zip
				zenvatoDho.AddressData.Zip = GetString(record, currentColumn++);
				
				// AddressData_Country
				zenvatoDho.AddressData.Country = GetString(record, currentColumn++);
				
				// SalesTaxCode
				zenvatoDho.SalesTaxCode = GetString(record, currentColumn++);

				// Revision
				zenvatoDho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);

				// Marks the freshly loaded object as unchanged so that filling it from the
				// database does not count as an edit.
				zenvatoDho.IsUnchanged = true;
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
        }


		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// A comma separator is added only when the base class returned columns. For example,
			// an empty base result gives a list that starts directly with "AddressRecordNumber".
			string columnNames = base.SelectFieldsForGroup(groupNumber);
			if ( columnNames != null && columnNames.Length > 0 )
			{
				columnNames += ", ";
			}

			if ( groupNumber == 0 )
			{
				// Identifiers are double-quoted. The order here defines the column positions that
				// FillDHOFromReader consumes.
				columnNames += @"""AddressRecordNumber"", ""GUID"", ""CustomerRecordNumber"", ""VendorRecordNumber"", ""AddressTypeNumber"", ""AddressTypeDesc"", ""Name"", ""AddressLine1"", ""AddressLine2"", ""City"", ""State"", ""Zip"", ""Country"", ""TaxCode"", ""LastUpdateCounter""";
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}

			return columnNames;
		}

		/// <summary>
		/// Adds insert values after the base class parameters. Each value goes under a
		/// colon-prefixed name that matches its column.
		/// </summary>
		protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter param;

			// The stored counter starts one above the DHO's revision, so a DHO at revision 0 is
			// inserted with LastUpdateCounter 1. AddressRecordNumber is an output parameter with a
			// placeholder value of 0.
			var zenvatoDho = (AddressDHO) baseDHO;

			// RecordNumber
			param = EntityDLO.AddParameter(command, isReusingCmd, ":AddressRecordNumber", DbType.UInt32, 0);
			// Marks the record number as an output so the database can return the generated
			// identity, which PostExecuteCommand copies back.
			param.Direction = ParameterDirection.Output;

            // CustomerRecordNumber
            param = EntityDLO.AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.UInt32, (uint)zenvatoDho.CustomerRecordNumber);

            // VendorRecordNumber
            param = EntityDLO.AddParameter(command, isReusingCmd, ":VendorRecordNumber", DbType.UInt32, (uint)zenvatoDho.VendorRecordNumber);

			// SlotNumber
            param = EntityDLO.AddParameter(command, isReusingCmd, ":AddressTypeNumber", DbType.UInt32, zenvatoDho.SlotNumber);
			
			// Description
            param = EntityDLO.AddParameter(command, isReusingCmd, ":AddressTypeDesc", DbType.String, zenvatoDho.Description);
			
			// AddressData_Name
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Name", DbType.String, zenvatoDho.AddressData.Name);
			
			// AddressData_Address1
            param = EntityDLO.AddParameter(command, isReusingCmd, ":AddressLine1", DbType.String, zenvatoDho.AddressData.Address1);
			
			// AddressData_Address2
            param = EntityDLO.AddParameter(command, isReusingCmd, ":AddressLine2", DbType.String, zenvatoDho.AddressData.Address2);
			
			// AddressData_City
            param = EntityDLO.AddParameter(command, isReusingCmd, ":City", DbType.String, zenvatoDho.AddressData.City);
			
			// AddressData_State
            param = EntityDLO.AddParameter(command, isReusingCmd, ":State", DbType.String, zenvatoDho.AddressData.State);
			
			// AddressData_Zip
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Zip", DbType.String, zenvatoDho.AddressData.Zip);
			
			// AddressData_Country
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Country", DbType.String, zenvatoDho.AddressData.Country);

			// Guid
            param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", zenvatoDho.Guid);

			// SalesTaxCode
            param = EntityDLO.AddParameter(command, isReusingCmd, ":TaxCode", DbType.String, zenvatoDho.SalesTaxCode);

			// Revision
			param = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, zenvatoDho.MyRevision.RevisionNumber + 1);
        }

		/// <summary>
		/// Adds the SET values in the same order as the ? placeholders in GetUpdateColumnsForGroup,
		/// from CustomerRecordNumber through GUID, TaxCode and the counter. The placeholders are
		/// positional, so the order matters.
		/// </summary>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			IDbDataParameter param;

			var zenvatoDho = (AddressDHO) baseDHO;

			// The counter value added for group 0 is the DHO's current revision. The SQL adds 1 to
			// it, so revision 7 writes 8.
			if ( groupNumber == 0 )
			{
	            // CustomerRecordNumber
	            param = EntityDLO.AddParameter(command, isReusingCmd, ":CustomerRecordNumber", DbType.UInt32, (uint)zenvatoDho.CustomerRecordNumber);
	
	            // VendorRecordNumber
	            param = EntityDLO.AddParameter(command, isReusingCmd, ":VendorRecordNumber", DbType.UInt32, (uint)zenvatoDho.VendorRecordNumber);
	
				// SlotNumber
	            param = EntityDLO.AddParameter(command, isReusingCmd, ":AddressTypeNumber", DbType.UInt32, zenvatoDho.SlotNumber);
				
				// Description
	            param = EntityDLO.AddParameter(command, isReusingCmd, ":AddressTypeDesc", DbType.String, zenvatoDho.Description);
				
				// AddressData_Name
	            param = EntityDLO.AddParameter(command, isReusingCmd, ":Name", DbType.String, zenvatoDho.AddressData.Name);
				
				// AddressData_Address1
	            param = EntityDLO.AddParameter(command, isReusingCmd, ":AddressLine1", DbType.String, zenvatoDho.AddressData.Address1);
				
				// AddressData_Address2
	            param = EntityDLO.AddParameter(command, isReusingCmd, ":AddressLine2", DbType.String, zenvatoDho.AddressData.Address2);
				
				// AddressData_City
	            param = EntityDLO.AddParameter(command, isReusingCmd, ":City", DbType.String, zenvatoDho.AddressData.City);
				
				// AddressData_State
	            param = EntityDLO.AddParameter(command, isReusingCmd, ":State", DbType.String, zenvatoDho.AddressData.State);
				
				// AddressData_Zip
	            param = EntityDLO.AddParameter(command, isReusingCmd, ":Zip", DbType.String, zenvatoDho.AddressData.Zip);
				
				// AddressData_Country
	            param = EntityDLO.AddParameter(command, isReusingCmd, ":Country", DbType.String, zenvatoDho.AddressData.Country);

				// Guid
		        param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", zenvatoDho.Guid);
	
				// SalesTaxCode
	            param = EntityDLO.AddParameter(command, isReusingCmd, ":TaxCode", DbType.String, zenvatoDho.SalesTaxCode);
	
				// Revision
				param = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, zenvatoDho.MyRevision.RevisionNumber);
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}
	   }

		/// <summary>
		/// Adds the where values in the order of GetWhereClause: the Guid first, then the expected
		/// counter. Both follow any parameters the base class adds for its own part of the clause.
		/// </summary>
		protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			// Guid
			IDbDataParameter param;
			
			var zenvatoDho = (AddressDHO) baseDHO;

			param = EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhGUID", zenvatoDho.Guid);

			// For a later group the expected counter is one higher, matching the revision+1 that
			// the group 0 update writes. For example, revision 7 gives 7 for group 0 and 8 for
			// group 1.
			uint revNumber = zenvatoDho.MyRevision.RevisionNumber;
			if ( 0 < groupNumber )
			{
				revNumber++;
			}
			EntityDLO.AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revNumber);
		}


		/// <summary>
		/// Builds the SET list for group 0. The counter is assigned from its parameter plus one,
		/// which raises the stored revision on every successful update.
		/// </summary>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string columns = base.GetUpdateColumnsForGroup(groupNumber);
			// Like SelectFieldsForGroup, a separator is added only after a non-empty base list.
			if ( columns != null && columns.Length > 0 )
			{
				columns += ", ";
			}

			if ( groupNumber == 0 )
			{
				columns += @"""CustomerRecordNumber"" = ?, ""VendorRecordNumber"" = ?, ""AddressTypeNumber"" = ?, ""AddressTypeDesc"" = ?, ""Name"" = ?, ""AddressLine1"" = ?, ""AddressLine2"" = ?, ""City"" = ?, ""State"" = ?, ""Zip"" = ?, ""Country"" = ?, ""GUID"" = ?, ""TaxCode"" = ?, ""LastUpdateCounter"" = ?+1";
			}
			else
			{
				throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
			}

			return columns;
		}

		/// <summary>
		/// Limits updates to the row with the DHO's Guid and the revision it was read at. If
		/// another writer has already raised the counter, no row matches.
		/// </summary>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();
			string pkWhereClause = @"""GUID"" = ? AND ""LastUpdateCounter"" = ?";
			// With no base clause the key test stands alone. Otherwise both parts are wrapped, for
			// example "(base) AND ("GUID" = ? AND "LastUpdateCounter" = ?)", so an OR in the base
			// clause cannot bind across them.
			if ( whereClause == null || whereClause.Length == 0 )
			{
				whereClause = pkWhereClause;
			}
			else
			{
				whereClause = String.Format("({0}) AND ({1})", whereClause, pkWhereClause);
			}

			return whereClause;
		}

		/// <summary>
		/// Copies a parent's record number into the matching foreign key of the address. Parents
		/// that are neither vendors nor customers are passed to the base class.
		/// </summary>
		public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
		{
			var addressDho = (AddressDHO) child;
			if ( parent is VendorDHO )
			{
				var vendorDho = parent as VendorDHO;
				addressDho.VendorRecordNumber = vendorDho.RecordNumber;
			}
			else if ( parent is CustomerDHO )
			{
				var customerDho = parent as CustomerDHO;
				addressDho.CustomerRecordNumber = customerDho.RecordNumber;
			}
			else
			{
				base.ResolveParentRelationships(parent, child);
			}
		}

		/// <summary>
		/// An empty key list returns 0 without touching the database. Subclasses of VendorDLO and
		/// CustomerDLO are routed like the classes themselves, and any other parent DLO type
		/// throws.
		/// </summary>
		public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			int deleted = 0;
			if ( parentKeys.Count > 0 )
			{
				if ( parentDLOType == typeof(VendorDLO) || parentDLOType.IsSubclassOf(typeof(VendorDLO)) )
				{
					deleted = DeleteForVendorParents(parentKeys, dbOperation);
				}
				else if ( parentDLOType == typeof(CustomerDLO) || parentDLOType.IsSubclassOf(typeof(CustomerDLO)) )
				{
					deleted = DeleteForCustomerParents(parentKeys, dbOperation);
				}
				else
				{
					throw new InvalidOperationException("Trying to delete addresses for unknown parent type.");
				}
			}

			return deleted;
		}

		/// <summary>
		/// This will delete the addresses for all the vendors whose record number is contained in parentKeys.
		/// This should only be called by the VendorDLO.
		/// </summary>
		/// <param name="parentKeys">A list of the vendor record number keys.</param>
		/// <param name="dbOperation">The DbOperationContext</param>
		protected int DeleteForVendorParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			// Each key must be a KeyInfo<int>, or the cast throws. The where clause ORs one test
			// per key, bound to parameters :wh0, :wh1 and so on, so two keys give "id=? OR (
			// id=?)" with the identifier formatted by FormatIdentifier.
			Log.Debug(LogFile.LogCategory.DLO, "Deleting addresses for Vendor parents");

			List<KeyInfoBase> keysToDelete = new List<KeyInfoBase>();
			int deleted = 0;
			// One command carries both the key SELECT and the DELETE, so the parameters bound in
			// the loop serve both statements.
			using (IDbCommand command = dbOperation.CreateCommand())
			{
				command.CommandType = CommandType.Text;
	
				StringBuilder whereClauseBuilder = new StringBuilder();
				for (int i = 0; i < parentKeys.Count; i++)
				{
					var key = (KeyInfo<int>) parentKeys[i];
					if (i != 0)
					{
						whereClauseBuilder.Append(" OR (");
					}
	
					string paramName = String.Format(":wh{0}", i.ToString());
					whereClauseBuilder.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("VendorRecordNumber"));
					EntityDLO.AddParameter(command, false, paramName, DbType.UInt32, (uint) key.Key);
	
					if (i != 0)
					{
						whereClauseBuilder.Append(")");
					}
				}
	
				// Collects the primary keys of every matching address first, so that their child
				// rows can be removed before the addresses themselves.
				command.CommandText = String.Format("SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName), whereClauseBuilder);
				// The reader is closed by its using block before DeleteChildrenOf runs and before
				// the command is executed again.
				using (IDataReader reader = command.ExecuteReader())
				{
					while(reader.Read())
					{
						KeyInfoBase key = GetKeyFromReader(reader);
						keysToDelete.Add(key);
					}
				}
	
				// Delete children
				deleted = DeleteChildrenOf(keysToDelete, dbOperation);
	
				// Now delete ourselves, using the where clause we already built up above.
				command.CommandText = String.Format("DELETE FROM {0} WHERE {1}", DbManager.Instance.FormatTableName(TableName), whereClauseBuilder);
				// The command and its parameters are logged before execution, so the final DELETE
				// can be traced in the execution log.
				Log.DebugFormat(LogFile.LogCategory.Execution, "Deleting addresses: {0}", Helpers.DumpCommandAndParameters(command));
				int singleDeleted = command.ExecuteNonQuery();
				// A changeset is captured only when rows were actually deleted and a recorder is
				// configured.
				if ( singleDeleted > 0 && DbInstances.ChangesetRecorder != null )
				{
					DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
				}
				// The result counts both the child rows and the address rows removed.
				deleted += singleDeleted;
			}

			Log.DebugFormat(LogFile.LogCategory.DLO, "Deleted {0} addresses.", deleted.ToString());
			return deleted;
		}


		/// <summary>
		/// This will delete the addresses for all the customers whose record number is contained in parentKeys.
		/// This should only be called by the CustomerDLO.
		/// </summary>
		/// <param name="parentKeys">A list of the customer record number keys.</param>
		/// <param name="dbOperation">The DbOperationContext</param>
		protected int DeleteForCustomerParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
		{
			// Mirrors DeleteForVendorParents, but matches keys against CustomerRecordNumber. Each
			// key must be a KeyInfo<int>.
			Log.Debug(LogFile.LogCategory.DLO, "Deleting addresses for Customer parents");

			List<KeyInfoBase> keysToDelete = new List<KeyInfoBase>();
			int deleted = 0;
			using (IDbCommand command = dbOperation.CreateCommand())
			{
				command.CommandType = CommandType.Text;
	
				// Builds the same OR chain of :whN parameters, one per customer key.
				StringBuilder whereClauseBuilder = new StringBuilder();
				for (int i = 0; i < parentKeys.Count; i++)
				{
					var key = (KeyInfo<int>) parentKeys[i];
					if (i != 0)
					{
						whereClauseBuilder.Append(" OR (");
					}
	
					string paramName = String.Format(":wh{0}", i.ToString());
					whereClauseBuilder.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("CustomerRecordNumber"));
					EntityDLO.AddParameter(command, false, paramName, DbType.UInt32, (uint) key.Key);
	
					if (i != 0)
					{
						whereClauseBuilder.Append(")");
					}
				}
	
				// Selects the primary keys of the matching addresses so their children can be
				// deleted first.
				command.CommandText = String.Format("SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName), whereClauseBuilder);
				using (IDataReader reader = command.ExecuteReader())
				{
					while(reader.Read())
					{
						KeyInfoBase key = GetKeyFromReader(reader);
						keysToDelete.Add(key);
					}
				}
	
				// Delete children
				deleted = DeleteChildrenOf(keysToDelete, dbOperation);
	
				// Now delete ourselves, using the where clause we already built up above.
				command.CommandText = String.Format("DELETE FROM {0} WHERE {1}", DbManager.Instance.FormatTableName(TableName), whereClauseBuilder);
				Log.DebugFormat(LogFile.LogCategory.Execution, "Deleting addresses: {0}", Helpers.DumpCommandAndParameters(command));
				// The DELETE reuses the where clause text and the parameters bound for the SELECT.
				int singleDeleted = command.ExecuteNonQuery();
				if ( singleDeleted > 0 && DbInstances.ChangesetRecorder != null )
				{
					DbInstances.ChangesetRecorder.CaptureChangeset(command, TableName, dbOperation);
				}
				// The total includes rows removed by DeleteChildrenOf.
				deleted += singleDeleted;
			}

			Log.DebugFormat(LogFile.LogCategory.DLO, "Deleted {0} addresses.", deleted.ToString());
			return deleted;
		}

		//lock this so that only one instance of the DLO will ever be created.
		private static readonly object s_syncRoot = new object();
		/// <summary>
		/// Uses double-checked locking: the outer test skips the lock once the instance exists, and
		/// the inner test stops two threads that both passed the outer test from each creating an
		/// instance.
		/// </summary>
		public static AddressDLO Instance
		{
            get
            {
            	if ( s_DLO == null )
            	{
	                lock ( s_syncRoot )
	                {
	                    if (s_DLO == null)
	                    {
	                        s_DLO = new AddressDLO();
	                    }
	                }
				}

				return s_DLO;
            }
		}

		/// <summary>
		/// Declared volatile so a thread that sees a non-null value outside the lock also sees the
		/// fully constructed object.
		/// </summary>
		private static volatile AddressDLO s_DLO;
	}
}
