using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;

namespace Sage.Zenvato.DataAccess
{
	using Sage.DALRONO.RALNONO.Framework.Common;
	using Sage.DALRONO.RALNONO.Framework.DataAccess;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;

	using Sage.Zenvato.DataTypes;
    using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
	using System.ComponentModel;

	/// <summary>
	/// Provides database access to the Contacts table.
	/// </summary>
    [Localizable(false)]
    public class ContactDLO : ZenvatoDLO
    {
        /// <summary>
        /// Holds the single shared instance. It is volatile for the unlocked read in Instance.
        /// </summary>
        private static volatile ContactDLO s_DLO = null;

        private static object s_syncRoot = new object();

        protected override string DefaultOrderByColumns
        {
            get
            {
                // The default order is by last name, then by first name.
                return ColumnNameFromEnum(PropertyEnums.ContactProperty.LastName) + ", " + ColumnNameFromEnum(PropertyEnums.ContactProperty.FirstName) + " ASC";
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        protected ContactDLO()
		{
		}

		public override string TableName
		{
			get { return "Contacts"; }
		}

		public override string RevisionColumnNames
		{
			get { return "LastUpdateCounter"; }
		}

        /// <summary>
        /// Create a new ContactDHO.
        /// This method will be called to ensure that the proper type is always used.
        /// </summary>
        /// <returns>The new ContactDHO with no data loaded.</returns>
        public override EntityDHO CreateDHO()
		{
			return (new ContactDHO());
		}

		/// <summary>
		/// Get the column name that corresponds to the given ContactProperty.
		/// </summary>
		/// <param name="value">The ContactProperty to map.</param>
		/// <returns>The corresponding column name.</returns>
		public override string ColumnNameFromEnum(Enum value)
		{
			string columnName = null;

			// Casting to ContactProperty does not validate the value. Values with no case fall
			// through and return null.
			switch ((PropertyEnums.ContactProperty)value)
			{
									case (PropertyEnums.ContactProperty.AddressRecordNumber):
						columnName = "AddressRecordNumber";
						break;
										case (PropertyEnums.ContactProperty.CompanyName):
						columnName = "CompanyName";
						break;
										case (PropertyEnums.ContactProperty.CustomerRecord):
						columnName = "CustomerRecord";
						break;
										case (PropertyEnums.ContactProperty.Email):
						columnName = "Email";
						break;
										case (PropertyEnums.ContactProperty.Fax):
						columnName = "Fax";
						break;
										case (PropertyEnums.ContactProperty.FirstName):
						columnName = "FirstName";
						break;
										case (PropertyEnums.ContactProperty.Gender):
						columnName = "Gender";
						break;
										case (PropertyEnums.ContactProperty.Guid):
						columnName = "Guid";
						break;
										case (PropertyEnums.ContactProperty.IsDefaultShipTo):
						columnName = "IsDefaultShipTo";
						break;
										case (PropertyEnums.ContactProperty.IsPrimaryContact):
						columnName = "IsPrimaryContact";
						break;
										case (PropertyEnums.ContactProperty.LastName):
						columnName = "LastName";
						break;
										case (PropertyEnums.ContactProperty.MiddleInitial):
						columnName = "MiddleInitial";
						break;
										case (PropertyEnums.ContactProperty.NameToUseOnForms):
						columnName = "NameToUseOnForms";
						break;
										case (PropertyEnums.ContactProperty.Notes):
						columnName = "Notes";
						break;
										case (PropertyEnums.ContactProperty.Prefix):
						columnName = "Prefix";
						break;
										case (PropertyEnums.ContactProperty.RecordNumber):
						columnName = "RecordNumber";
						break;
										case (PropertyEnums.ContactProperty.Revision):
						// The Revision property is stored in the LastUpdateCounter column, which
						// is also this table's revision column.
						columnName = "LastUpdateCounter";
						break;
										case (PropertyEnums.ContactProperty.Suffix):
						columnName = "Suffix";
						break;
										case (PropertyEnums.ContactProperty.Telephone1):
						columnName = "Telephone1";
						break;
										case (PropertyEnums.ContactProperty.Telephone2):
						columnName = "Telephone2";
						break;
										case (PropertyEnums.ContactProperty.Title):
						columnName = "Title";
						break;
										case (PropertyEnums.ContactProperty.LastSavedAt):
						columnName = "LastSavedAt";
						break;
							}

			return (columnName);
		}

		/// <summary>
		/// Get the column name that corresponds to the given ContactProperty.
		/// </summary>
		/// <param name="propertyName">The ContactProperty to map.</param>
		/// <returns>The corresponding column name.</returns>
		public override string ColumnNameFromProperty(string propertyName)
		{
			string columnName = null;

			// Matching is case-sensitive. Unknown names return null.
			switch (propertyName)
			{
									case ("AddressRecordNumber"):
						columnName = "AddressRecordNumber";
						break;
										case ("CompanyName"):
						columnName = "CompanyName";
						break;
										case ("CustomerRecord"):
						columnName = "CustomerRecord";
						break;
										case ("Email"):
						columnName = "Email";
						break;
										case ("Fax"):
						columnName = "Fax";
						break;
										case ("FirstName"):
						columnName = "FirstName";
						break;
										case ("Gender"):
						columnName = "Gender";
						break;
										case ("Guid"):
						columnName = "Guid";
						break;
										case ("IsDefaultShipTo"):
						columnName = "IsDefaultShipTo";
						break;
										case ("IsPrimaryContact"):
						columnName = "IsPrimaryContact";
						break;
										case ("LastName"):
						columnName = "LastName";
						break;
										case ("MiddleInitial"):
						columnName = "MiddleInitial";
						break;
										case ("NameToUseOnForms"):
						columnName = "NameToUseOnForms";
						break;
										case ("Notes"):
						columnName = "Notes";
						break;
										case ("Prefix"):
						columnName = "Prefix";
						break;
										case ("RecordNumber"):
						columnName = "RecordNumber";
						break;
										case ("Revision"):
						// Revision maps to LastUpdateCounter, the same mapping ColumnNameFromEnum
						// uses.
						columnName = "LastUpdateCounter";
						break;
										case ("Suffix"):
						columnName = "Suffix";
						break;
										case ("Telephone1"):
						columnName = "Telephone1";
						break;
										case ("Telephone2"):
						columnName = "Telephone2";
						break;
										case ("Title"):
						columnName = "Title";
						break;
										case ("LastSavedAt"):
						columnName = "LastSavedAt";
						break;
							}

			return (columnName);
		}

		/// <summary>
		/// Insert a command parameter into the given command.  The column name, parameter name and sort order are used to 
        /// define the parameter.
		/// </summary>
        /// <param name="command">The command to add the parameter to.</param>
        /// <param name="parameterName">The name that should be used as a place hold for the parameter in the command text.</param>
		/// <param name="sortOrder">The sort order information indentifies the property.</param>
        /// <param name="dho">The DHO that holds the parameter's value.</param>
        /// <returns>The created parameter.</returns>
        /// <remarks>
        /// Call CreateParametersForFindWhereCommand to create the given
        /// list of parameters for a SELECT command's WHERE clause. 
        /// Subclasses can override this method to add column specific parameter management.
        /// </remarks>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, 
					 PropertySortOrder sortOrder, EntityDHO dho)
		{
			// Non-contact DHOs throw InvalidCastException here.
			ContactDHO theDHO = (ContactDHO)dho;

			IDbDataParameter valueParam = command.CreateParameter();
			// Each property gets a DbType and, for text, a maximum Size. Properties not listed
			// throw rather than producing an untyped parameter.
			switch ((PropertyEnums.ContactProperty)sortOrder.Property)
			{
									case (PropertyEnums.ContactProperty.AddressRecordNumber):
						valueParam.Value = theDHO.AddressRecordNumber;
						valueParam.DbType = DbType.Int32;
						break;
										case (PropertyEnums.ContactProperty.CompanyName):
						valueParam.Value = theDHO.CompanyName;
						valueParam.DbType = DbType.String;
                        valueParam.Size = 39;
						break;
										case (PropertyEnums.ContactProperty.CustomerRecord):
						valueParam.Value = theDHO.CustomerRecord;
						valueParam.DbType = DbType.Int32;
						break;
										case (PropertyEnums.ContactProperty.Email):
						valueParam.Value = theDHO.Email;
						valueParam.DbType = DbType.String;
                        valueParam.Size = 64;
						break;
										case (PropertyEnums.ContactProperty.Fax):
						valueParam.Value = theDHO.Fax;
						valueParam.DbType = DbType.String;
                        valueParam.Size = 20;
						break;
										case (PropertyEnums.ContactProperty.FirstName):
						valueParam.Value = theDHO.FirstName;
						valueParam.DbType = DbType.String;
                        valueParam.Size = 15;
						break;
										case (PropertyEnums.ContactProperty.Gender):
						valueParam.Value = theDHO.Gender;
						valueParam.DbType = DbType.UInt16;
						break;
										case (PropertyEnums.ContactProperty.Guid):
						valueParam.Value = theDHO.Guid.ToByteArray();
						valueParam.DbType = DbType.Binary;
                        valueParam.Size = 16;
						break;
										case (PropertyEnums.ContactProperty.IsDefaultShipTo):
						valueParam.Value = theDHO.IsDefaultShipTo;
						valueParam.DbType = DbType.Byte;
						break;
										case (PropertyEnums.ContactProperty.IsPrimaryContact):
						valueParam.Value = theDHO.IsPrimaryContact;
						valueParam.DbType = DbType.Byte;
						break;
										case (PropertyEnums.ContactProperty.LastName):
						valueParam.Value = theDHO.LastName;
						valueParam.DbType = DbType.String;
                        valueParam.Size = 20;
						break;
										case (PropertyEnums.ContactProperty.MiddleInitial):
						valueParam.Value = theDHO.MiddleInitial;
						valueParam.DbType = DbType.String;
                        valueParam.Size = 1;
						break;
										case (PropertyEnums.ContactProperty.NameToUseOnForms):
						valueParam.Value = theDHO.NameToUseOnForms;
						valueParam.DbType = DbType.UInt16;
						break;
										case (PropertyEnums.ContactProperty.Notes):
						valueParam.Value = theDHO.Notes;
						valueParam.DbType = DbType.String;
                        valueParam.Size = 255;
						break;
										case (PropertyEnums.ContactProperty.Prefix):
						valueParam.Value = theDHO.Prefix;
						valueParam.DbType = DbType.String;
                        valueParam.Size = 4;
						break;
										case (PropertyEnums.ContactProperty.RecordNumber):
						valueParam.Value = theDHO.RecordNumber;
						valueParam.DbType = DbType.Int32;
						break;
										case (PropertyEnums.ContactProperty.Revision):
						valueParam.Value = theDHO.Revision;
						valueParam.DbType = DbType.UInt32;
						break;
										case (PropertyEnums.ContactProperty.Suffix):
						valueParam.Value = theDHO.Suffix;
						valueParam.DbType = DbType.String;
                        valueParam.Size = 4;
						break;
										case (PropertyEnums.ContactProperty.Telephone1):
						valueParam.Value = theDHO.Telephone1;
						valueParam.DbType = DbType.String;
                        valueParam.Size = 20;
						break;
										case (PropertyEnums.ContactProperty.Telephone2):
						valueParam.Value = theDHO.Telephone2;
						valueParam.DbType = DbType.String;
                        valueParam.Size = 20;
						break;
										case (PropertyEnums.ContactProperty.Title):
						valueParam.Value = theDHO.Title;
						valueParam.DbType = DbType.String;
                        valueParam.Size = 30;
						break;
										case (PropertyEnums.ContactProperty.LastSavedAt):
						valueParam.Value = theDHO.LastSavedAt;
						valueParam.DbType = DbType.DateTime;
						break;
							default:
					throw (new InvalidCastException("Unknown property given."));
			}
			valueParam.ParameterName = parameterName;
			command.Parameters.Add(valueParam);
			return (valueParam);
		}

        /// <summary>
        /// Helper method that gets the list of columns needed for the given key.
        /// </summary>
        /// <param name="key">The key that needs to know the columns.</param>
        /// <returns>The list of columns for the WHERE clause.</returns>
        /// <remarks>The returned strings follow the same order as the key's values array.</remarks>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] columns = null;

            // A KeyInfo<int> identifies a contact by RecordNumber, and a KeyInfo<Guid> by Guid.
            // Any other key is logged and rejected.
            if (key is KeyInfo<int>)
            {
                columns = new string[] { "RecordNumber" };
            }
			else if (key is KeyInfo<Guid>)
			{
				columns = new string[] { "Guid" };
			}
			else
            {
                Log.Error(LogFile.LogCategory.User, "Bad key type given for Contact");
                throw (new ArgumentException("Unknown key type", "key"));
            }
            return (columns);
        }

        /// <summary>
        /// Called after the given operation is executed on the database.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="dho">The DHO operated on.</param>
        /// <param name="groupNumber">The group number executed on.</param>
        /// <param name="dbOperation">The operation context being executed.</param>
        /// <param name="command">The DbCommand used to do the operation.</param>
        /// <remarks>The database transaction is not complete when this
        /// method is called.</remarks>
        protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

            if (operation == DbOperationType.Insert)
            {
                // Get the new record number out of the command 
                ContactDHO theDHO = (ContactDHO)dho;
                // Only a freshly added DHO takes the generated number, and only group 0 performs
                // the insert that produces it.
                if (groupNumber == 0 && theDHO.IsAdded)
                {
                    // This relies on the RecordNumber output parameter sitting at index 0.
                    // Anything added ahead of it in the collection would be read as the record
                    // number instead. A missing or non-IDbDataParameter entry is skipped.
                    IDbDataParameter recNumParam = command.Parameters[0] as IDbDataParameter;
                    if (recNumParam != null)
                    {
                        // Convert.ToInt32 throws if the returned value is DBNull or does not fit
                        // in an Int32.
                        theDHO.RecordNumber = System.Convert.ToInt32(recNumParam.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Fill the given DHO from the data record.
        /// </summary>
        /// <param name="groupNumber">The group number being loaded.</param>
        /// <param name="record">The data record to pull data from.</param>
        /// <param name="baseDHO">The DHO to fill with data.</param>
        /// <param name="currentColumn">The current column in the record that
        /// is being processed.</param>
		protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
		{
			// The base reads its own columns first and advances currentColumn past them, so the
			// reads below start at this class's first column.
			base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

			ContactDHO theDHO = (ContactDHO)baseDHO;
			if (groupNumber == 0)
			{
				// Process regular columns
				theDHO.AddressRecordNumber = GetInt32(record, currentColumn++);
				theDHO.CompanyName = GetString(record, currentColumn++);
				theDHO.CustomerRecord = GetInt32(record, currentColumn++);
				theDHO.Email = GetString(record, currentColumn++);
				theDHO.Fax = GetString(record, currentColumn++);
				theDHO.FirstName = GetString(record, currentColumn++);
				// The stored number is cast straight to the enum without a range check, so unknown
				// stored values pass through unchanged.
				theDHO.Gender = (GenderType)(GetUInt16(record, currentColumn++));
				theDHO.Guid = GetGuid(record, currentColumn++);
				theDHO.IsDefaultShipTo = GetBooleanByte(record, currentColumn++);
				theDHO.IsPrimaryContact = GetBooleanByte(record, currentColumn++);
				theDHO.LastName = GetString(record, currentColumn++);
				theDHO.MiddleInitial = GetString(record, currentColumn++);
				theDHO.NameToUseOnForms = (NameToUseOnFormsType)(GetUInt16(record, currentColumn++));
				theDHO.Notes = GetString(record, currentColumn++);
				theDHO.Prefix = GetString(record, currentColumn++);
				theDHO.RecordNumber = GetInt32(record, currentColumn++);
				// The revision is loaded into MyRevision. It is the value later sent as the
				// expected counter on update.
				theDHO.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
				theDHO.Suffix = GetString(record, currentColumn++);
				theDHO.Telephone1 = GetString(record, currentColumn++);
				theDHO.Telephone2 = GetString(record, currentColumn++);
				theDHO.Title = GetString(record, currentColumn++);
				theDHO.LastSavedAt = GetDateTime(record, currentColumn++);

				// Filling from the database must not count as an edit, so the DHO is marked
				// unchanged after all properties are set.
				theDHO.IsUnchanged = true;
			}
            else
            {
                // Only group 0 exists for contacts. Any other group number is rejected here, in
                // the select list and in the update clause alike.
                throw (new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(),
                    this.GetType().Name)));
            }
        }

        /// <summary>
        /// Build the select fields SQL text for the given group.
        /// </summary>
        /// <param name="groupNumber">The group to build the list for.</param>
        /// <returns>The comma delimited list of columns.</returns>
		protected override string SelectFieldsForGroup(int groupNumber)
		{
			// Any columns contributed by the base come first, which is why the reader calls the
			// base fill before reading these columns.
			string fieldClause = base.SelectFieldsForGroup(groupNumber);
			if (!string.IsNullOrEmpty(fieldClause))
			{
				fieldClause += ", ";
			}

			if (groupNumber == 0)
			{
				// The column order here is the order FillDHOFromReader consumes with
				// currentColumn++. Adding, removing or moving a column means changing both places
				// together, or values land in the wrong properties.
				fieldClause += "\"AddressRecordNumber\", \"CompanyName\", \"CustomerRecord\", \"Email\", \"Fax\", \"FirstName\", \"Gender\", \"Guid\", \"IsDefaultShipTo\", \"IsPrimaryContact\", \"LastName\", \"MiddleInitial\", \"NameToUseOnForms\", \"Notes\", \"Prefix\", \"RecordNumber\", \"LastUpdateCounter\", \"Suffix\", \"Telephone1\", \"Telephone2\", \"Title\", \"LastSavedAt\"";
			}
            else
            {
                throw (new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(),
                    this.GetType().Name)));
            }
			return (fieldClause);
		}

        /// <summary>
        /// Add a command parameter for the given DHO's insert operation for group 0.
        /// </summary>
        /// <param name="baseDHO">The DHO being written to disk.</param>
        /// <param name="command">The command to add the parameter to.</param>
        /// <param name="dbOperation">The operation being executed.</param>
        /// <param name="isReusingCmd">True if the command is being reused, false otherwise.</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, 
													 DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

			ContactDHO theDHO = (ContactDHO)baseDHO;

			IDbDataParameter param;
			
			// The record number is produced by the database and returned through this output
			// parameter. The 0 is only a placeholder value. PostExecuteCommand reads it back.
			param = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
			param.Direction = ParameterDirection.Output;
			param = AddGuidParameter(command, isReusingCmd, ":Guid", theDHO.Guid);
			param = AddParameter(command, isReusingCmd, ":LastName", DbType.String, theDHO.LastName);
			param = AddParameter(command, isReusingCmd, ":FirstName", DbType.String, theDHO.FirstName);
			param = AddParameter(command, isReusingCmd, ":MiddleInitial", DbType.String, theDHO.MiddleInitial);
			param = AddParameter(command, isReusingCmd, ":Prefix", DbType.String, theDHO.Prefix);
			param = AddParameter(command, isReusingCmd, ":Suffix", DbType.String, theDHO.Suffix);
			param = AddParameter(command, isReusingCmd, ":Gender", DbType.UInt16, theDHO.Gender);
			param = AddParameter(command, isReusingCmd, ":Title", DbType.String, theDHO.Title);
			param = AddParameter(command, isReusingCmd, ":CompanyName", DbType.String, theDHO.CompanyName);
			param = AddParameter(command, isReusingCmd, ":Telephone1", DbType.String, theDHO.Telephone1);
			param = AddParameter(command, isReusingCmd, ":Telephone2", DbType.String, theDHO.Telephone2);
			param = AddParameter(command, isReusingCmd, ":Fax", DbType.String, theDHO.Fax);
			param = AddParameter(command, isReusingCmd, ":Email", DbType.String, theDHO.Email);
			param = AddParameter(command, isReusingCmd, ":Notes", DbType.String, theDHO.Notes);
			param = AddParameter(command, isReusingCmd, ":AddressRecordNumber", DbType.Int32, theDHO.AddressRecordNumber);
			param = AddParameter(command, isReusingCmd, ":CustomerRecord", DbType.Int32, theDHO.CustomerRecord);
			// A new row starts at the DHO's revision plus one, which is the same value an update
			// would leave behind, so the stored counter always moves forward on every write. For
			// example, a fresh DHO at revision 0 is inserted with LastUpdateCounter 1.
			param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, theDHO.MyRevision.RevisionNumber + 1);
			param = AddParameter(command, isReusingCmd, ":IsPrimaryContact", DbType.Byte, theDHO.IsPrimaryContact);
			param = AddParameter(command, isReusingCmd, ":IsDefaultShipTo", DbType.Byte, theDHO.IsDefaultShipTo);
			param = AddParameter(command, isReusingCmd, ":NameToUseOnForms", DbType.UInt16, theDHO.NameToUseOnForms);
			param = AddParameter(command, isReusingCmd, ":LastSavedAt", DbType.DateTime, theDHO.LastSavedAt);
		}

        /// <summary>
        /// Add a command parameter for the given DHO's update operation for a specific group.
        /// </summary>
        /// <param name="groupNumber">The group to add the parameter to.</param>
        /// <param name="baseDHO">The DHO being written to disk.</param>
        /// <param name="command">The command to add the parameter to.</param>
        /// <param name="dbOperation">The operation being executed.</param>
        /// <param name="isReusingCmd">True if the command is being reused, false otherwise.</param>
		protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, 
								  IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

			ContactDHO theDHO = (ContactDHO)baseDHO;

			if (groupNumber == 0)
			{
				IDbDataParameter param;
				
				param = AddGuidParameter(command, isReusingCmd, ":Guid", theDHO.Guid);
				param = AddParameter(command, isReusingCmd, ":LastName", DbType.String, theDHO.LastName);
				param = AddParameter(command, isReusingCmd, ":FirstName", DbType.String, theDHO.FirstName);
				param = AddParameter(command, isReusingCmd, ":MiddleInitial", DbType.String, theDHO.MiddleInitial);
				param = AddParameter(command, isReusingCmd, ":Prefix", DbType.String, theDHO.Prefix);
				param = AddParameter(command, isReusingCmd, ":Suffix", DbType.String, theDHO.Suffix);
				param = AddParameter(command, isReusingCmd, ":Gender", DbType.UInt16, theDHO.Gender);
				param = AddParameter(command, isReusingCmd, ":Title", DbType.String, theDHO.Title);
				param = AddParameter(command, isReusingCmd, ":CompanyName", DbType.String, theDHO.CompanyName);
				param = AddParameter(command, isReusingCmd, ":Telephone1", DbType.String, theDHO.Telephone1);
				param = AddParameter(command, isReusingCmd, ":Telephone2", DbType.String, theDHO.Telephone2);
				param = AddParameter(command, isReusingCmd, ":Fax", DbType.String, theDHO.Fax);
				param = AddParameter(command, isReusingCmd, ":Email", DbType.String, theDHO.Email);
				param = AddParameter(command, isReusingCmd, ":Notes", DbType.String, theDHO.Notes);
				param = AddParameter(command, isReusingCmd, ":AddressRecordNumber", DbType.Int32, theDHO.AddressRecordNumber);
				param = AddParameter(command, isReusingCmd, ":CustomerRecord", DbType.Int32, theDHO.CustomerRecord);
				// This value feeds the "LastUpdateCounter" = ?+1 placeholder, so the database
				// stores one more than the DHO holds. The WHERE clause checks the unchanged value.
				// For example, with revision 7 the row must still hold 7 and is written back as 8.
				// If another writer has already moved it to 8, no row matches.
				param = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, theDHO.MyRevision.RevisionNumber);
				param = AddParameter(command, isReusingCmd, ":IsPrimaryContact", DbType.Byte, theDHO.IsPrimaryContact);
				param = AddParameter(command, isReusingCmd, ":IsDefaultShipTo", DbType.Byte, theDHO.IsDefaultShipTo);
				param = AddParameter(command, isReusingCmd, ":NameToUseOnForms", DbType.UInt16, theDHO.NameToUseOnForms);
				param = AddParameter(command, isReusingCmd, ":LastSavedAt", DbType.DateTime, theDHO.LastSavedAt);
			}
            else
            {
                throw (new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(),
                    this.GetType().Name)));
            }
		}

        /// <summary>
        /// Add the update where parameters for the given group.
        /// </summary>
        /// <param name="groupNumber">The group to add the parameters to.</param>
        /// <param name="baseDHO">The DHO to process.</param>
        /// <param name="command">The command to add the parameters to.</param>
        /// <param name="dbOperation">The operation being executed.</param>
        /// <param name="isReusingCmd">True if the command is being reused, false otherwise.</param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, 
												  IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
		{
			base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
			ContactDHO theDHO = (ContactDHO)baseDHO;

			IDbDataParameter param;
			param = AddGuidParameter(command, isReusingCmd, ":WhGuid", theDHO.Guid);
			// The expected counter is the revision the DHO was read at. For groups after 0, the
			// group 0 update in the same save has already raised the stored counter by one through
			// ?+1, so the expected value is one higher. For example, revision 7 is matched as 8.
			uint rev = theDHO.MyRevision.RevisionNumber;
			if (groupNumber > 0)
			{
				rev++;
			}
			param = AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, rev);
		}

        /// <summary>
        /// Build the column update clause for the given group, with parameters.
        /// </summary>
        /// <param name="groupNumber">The group to build the clause for.</param>
        /// <returns>A comma-delimited list of column=value pairs.</returns>
		protected override string GetUpdateColumnsForGroup(int groupNumber)
		{
			string fieldClause = base.GetUpdateColumnsForGroup(groupNumber);
			if (!string.IsNullOrEmpty(fieldClause))
			{
				fieldClause += ", ";
			}

			if (groupNumber == 0)
			{
				// The placeholders are positional. Their order must match exactly the order in
				// which AddUpdateCommandParametersForDHO adds parameters, from Guid through
				// LastSavedAt. Reordering either list silently writes values into the wrong
				// columns.
				fieldClause += "\"Guid\" = ?, \"LastName\" = ?, \"FirstName\" = ?, \"MiddleInitial\" = ?, \"Prefix\" = ?, \"Suffix\" = ?, \"Gender\" = ?, \"Title\" = ?, \"CompanyName\" = ?, \"Telephone1\" = ?, \"Telephone2\" = ?, \"Fax\" = ?, \"Email\" = ?, \"Notes\" = ?, \"AddressRecordNumber\" = ?, \"CustomerRecord\" = ?, \"LastUpdateCounter\" = ?+1, \"IsPrimaryContact\" = ?, \"IsDefaultShipTo\" = ?, \"NameToUseOnForms\" = ?, \"LastSavedAt\" = ?";
			}
            else
            {
                throw (new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(),
                    this.GetType().Name)));
            }

			return (fieldClause);
		}

        /// <summary>
        /// Build the WHERE clause of the update command for this DLO.
        /// </summary>
        /// <returns>The update WHERE clause</returns>
		protected override string GetWhereClause()
		{
			string whereClause = base.GetWhereClause();

			// Build the where clause based on the following.
			string idWhere = "\"Guid\" = ? AND \"LastUpdateCounter\" = ?";

			// If there already is a where clause, append to it.
			if (!string.IsNullOrEmpty(whereClause))
			{
				// Any base condition is kept, and both parts are parenthesised so an OR inside
				// either one cannot escape the AND.
				whereClause = string.Format("({0}) AND ({1})", whereClause, idWhere);
			}
			else
			{
				whereClause = idWhere;
			}

			return (whereClause);
		}

        /// <summary>
        /// Resolve the parent relationship between the parent and child.
        /// </summary>
        /// <param name="parent">The parent to use.</param>
        /// <param name="child">The child to update.</param>
        public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child)
        {
            // A child that is not a ContactDHO throws InvalidCastException here, before the parent
            // is examined.
            ContactDHO theChild = (ContactDHO)child;
            // A contact under a customer takes that customer's record number as its CustomerRecord
            // link. Other parents are left to the base.
            if (parent is CustomerDHO)
            {
                CustomerDHO theParent = parent as CustomerDHO;
                theChild.CustomerRecord = theParent.RecordNumber;
            }
            else
            {
                base.ResolveParentRelationships(parent, child);
            }
        }

        /// <summary>
        /// Delete the children of parents.
        /// </summary>
        /// <param name="parentDLOType">The type of parent.</param>
        /// <param name="parentKeys">The keys of the parents to delete.</param>
        /// <param name="dbOperation">The operation context.</param>
        /// <returns>The number of records deleted.</returns>
        public override int DeleteForParents(Type parentDLOType, System.Collections.Generic.List<KeyInfoBase> parentKeys, 
			DbOperationContext dbOperation)
        {
            int recordsAffected = 0;
            // An empty key list returns 0 without touching the database. It also skips the
            // parent-type check, so an unsupported parent type is not reported in that case.
            if (parentKeys.Count > 0)
            {
                // Subclasses of CustomerDLO are handled the same way as CustomerDLO itself. Any
                // other parent type is an error when there are keys to process.
                if (parentDLOType == typeof(CustomerDLO) || parentDLOType.IsSubclassOf(typeof(CustomerDLO)))
                {
                    recordsAffected = DeleteForCustomerParents(parentKeys, dbOperation);
                }
                else
                {
                    throw (new InvalidOperationException("Trying to delete contacts for unknown parent type."));
                }
            }
            return (recordsAffected);
        }

        /// <summary>
        /// Delete the children of customer parents.
        /// </summary>
        /// <param name="parentKeys">The keys of the parents to delete.</param>
        /// <param name="dbOperation">The operation context.</param>
        /// <returns>The number of records deleted.</returns>
        protected int DeleteForCustomerParents(System.Collections.Generic.List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.User, "Deleting contacts for Customer parents");

            List<KeyInfoBase> deletedKeys = new List<KeyInfoBase>();
            int recordsAffected = 0;

            using (IDbCommand command = dbOperation.CreateCommand())
            {
                command.CommandType = CommandType.Text;

                StringBuilder whereClause = new StringBuilder();
                // Each key adds one CustomerRecord test, and every test after the first is OR'ed
                // on in parentheses. For example, three keys give " CustomerRecord=? OR (
                // CustomerRecord=?) OR ( CustomerRecord=?)", bound to :wh0, :wh1 and :wh2 in that
                // order.
                for (int i = 0; i < parentKeys.Count; i++)
                {
                    // Customer parents are expected to carry integer record-number keys. Any other
                    // key type throws InvalidCastException from this cast.
                    KeyInfo<int> parentKeyInfo = (KeyInfo<int>)parentKeys[i];
                    if (i != 0)
                    {
                        whereClause.Append(" OR (");
                    }
                    string wPName = string.Format(":wh{0}", i.ToString());
                    whereClause.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("CustomerRecord"));
                    AddParameter(command, false, wPName, DbType.Int32, parentKeyInfo.Key);
                    if (i != 0)
                    {
                        whereClause.Append(")");
                    }
                }

                // The keys of the matching contacts are collected before anything is deleted, so
                // that their own children can be removed while the contact rows still exist.
                command.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}",
                    PrimaryKeyColumnNames,
                    DbManager.Instance.FormatTableName(TableName),
                    whereClause);

                // The reader is closed before the same command is reused, since the command cannot
                // run a second statement while its reader is open.
                using (IDataReader sqlReader = command.ExecuteReader())
                {
                    while (sqlReader.Read())
                    {
                        KeyInfoBase key = GetKeyFromReader(sqlReader);
                        deletedKeys.Add(key);
                    }
                }

                // Children go first, then the contacts themselves. The returned total counts both.
                recordsAffected = DeleteChildrenOf(deletedKeys, dbOperation);

                // The same WHERE text and the same bound :wh parameters are reused, so the DELETE
                // hits exactly the rows the SELECT found.
                command.CommandText = string.Format("DELETE FROM {0} WHERE {1}",
                    DbManager.Instance.FormatTableName(TableName),
                    whereClause);

                Log.DebugFormat(LogFile.LogCategory.Text, "Deleting contacts: {0}", Helpers.DumpCommandAndParameters(command));
                int rowsAffected = command.ExecuteNonQuery();
                // A changeset is recorded only when rows were actually removed and a recorder is
                // configured.
                if (rowsAffected > 0 && DbInstances.ChangesetRecorder != null) 
                {
                    DbInstances.ChangesetRecorder.CaptureChangeset( command, TableName, dbOperation );
                }

                recordsAffected += rowsAffected;
            }

            Log.DebugFormat(LogFile.LogCategory.User, "Deleted {0} contacts.", recordsAffected.ToString());

            return (recordsAffected);
        }

        /// <summary>
        /// Get a "static" instance of this DLO to work with.
        /// </summary>
        /// <remarks>
        /// Note: The Instance property implements the singleton pattern for this DLO.
        /// You should never do this:
        ///    ContactDLO myDLOInstance = new ContactDLO();
        /// Application code should always use the static Instance property:
        ///    ContactDLO myDLOInstance = ContactDLO.Instance;
        /// </remarks>
        public static ContactDLO Instance
        {
            get
            {
                // Double-checked locking. The volatile field lets the unlocked first check see a
                // fully constructed instance, and the second check inside the lock stops two
                // threads from both creating one.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new ContactDLO();
                        }
                    }
                }

                return (s_DLO);
            }
        }
	}
}
