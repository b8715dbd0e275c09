/*
 * Maps user tax table objects onto the "TaxTable" database table through overrides of its base
 * class. The class names the table and its revision column, turns properties and enum members into
 * column names, and lists the columns to select. It reads each row back into a UserTaxTableDHO,
 * and it binds values for inserts, updates and the update where clause. Only property group 0
 * exists; other group numbers raise an ApplicationException when reading, selecting or updating.
 * Three pairs must stay in step: the select list with the reader's column order, the update column
 * list with the update parameters, and the where clause with the where parameters. Rows are
 * matched by GUID and LastUpdateCounter, and each insert or update stores the counter one higher
 * than the DHO's revision.
 */
namespace Sage.Zenvato.DataAccess
{
    using System;
    using System.Data;
    using Sage.Zenvato.DataTypes.PropertyEnums;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;

    /// <summary>
    /// Contains logic to retrieve and persist Sage.Zenvato.Business.Data.Tax objects in a Zenvato PSQL database.
    /// </summary>
    public class UserTaxTableDLO : MaintenanceDLO
    {
        #region Constants
        /// <summary>
        /// Longest ID accepted by ValidateKeyLengths. The ID parameter in AppendValueParameter is
        /// given the same size, 8, so the two values must change together.
        /// </summary>
        private const uint LENGTH_ID = 8;
        #endregion

        #region Static Members

        /// <summary>
        /// Returns a single instance of this DLO.
        /// </summary>
        public static UserTaxTableDLO Instance
        {
            get
            {
                // Double-checked locking. The unlocked test skips the lock once the instance
                // exists. The second test inside the lock stops two threads that both saw null
                // from each creating an instance. The field is volatile so a thread reading it
                // outside the lock sees a fully constructed object.
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            // Created only while holding the lock, so this property creates at
                            // most one instance.
                            s_DLO = new UserTaxTableDLO();
                        }
                    }
                }

                return s_DLO;
            }
        }

        /// <summary>
        /// The data layer object singleton.
        /// </summary>
        private static volatile UserTaxTableDLO s_DLO;

        /// <summary>
        /// For thread synchronization.
        /// </summary>
        private static object s_syncRoot = new Object();
        #endregion

        #region Constructors

        /// <summary>
        /// Protected constructor to prevent direct instantiation of this class.
        /// </summary>
        protected UserTaxTableDLO()
            : base()
        {
        }
        #endregion

        #region EntityDLO Implementations

        /// <summary>
        /// Default table name for the “UserTaxTableDLO” DLO type.
        /// </summary>
        public override string TableName
        {
            // The table holding these records; every column name used in this class belongs to it.
            get { return "TaxTable"; }
        }

        /// <summary>
        /// Specifies what column(s) are used to store the 'revision number' in the database table.
        /// </summary>
        public override string RevisionColumnNames
        {
            // The revision column matched in GetWhereClause and raised by one on every insert and
            // update.
            get { return "LastUpdateCounter"; }
        }

        /// <summary>
        /// Create a new MaintenanceDHO object.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            // Returns an empty DHO for FillDHOFromReader to fill. Its Guid property generates a
            // new value the first time it is read while still empty.
            return new UserTaxTableDHO();
        }

        /// <summary>
        /// Converts an enum member to its matching database column name.
        /// </summary>
        /// <param name="value">An enum member which is used to lookup a corresponding database column name.</param>
        public override string ColumnNameFromEnum(Enum value)
        {
            string column = null;
            // The enum arrives typed as Enum, so it is cast through object to UserTaxTableProperty
            // before the switch.
            UserTaxTableProperty enumProperty = (UserTaxTableProperty)(Object)value;

            // Each listed member maps to one column. Residence is split into its Locality and
            // State columns, and Classification is stored in "FormulaClass". A member not listed
            // leaves column null, and null is what the caller receives.
            switch (enumProperty)
            {
                case UserTaxTableProperty.FilingStatus:
                    {
                        column = "FilingStatus";
                        break;
                    }
                case UserTaxTableProperty.Formula:
                    {
                        column = "Formula";
                        break;
                    }
                case UserTaxTableProperty.GovernmentType:
                    {
                        column = "GovernmentType";
                        break;
                    }
                case UserTaxTableProperty.Guid:
                    {
                        column = "GUID";
                        break;
                    }
                case UserTaxTableProperty.Id:
                    {
                        column = "ID";
                        break;
                    }
                case UserTaxTableProperty.Revision:
                    {
                        column = "LastUpdateCounter";
                        break;
                    }
                case UserTaxTableProperty.Name:
                    {
                        column = "Name";
                        break;
                    }
                case UserTaxTableProperty.ResidenceLocality:
                    {
                        column = "Locality";
                        break;
                    }
                case UserTaxTableProperty.ResidenceState:
                    {
                        column = "State";
                        break;
                    }
                case UserTaxTableProperty.TaxReport:
                    {
                        column = "TaxReport";
                        break;
                    }
                case UserTaxTableProperty.TaxType:
                    {
                        column = "TaxType";
                        break;
                    }
                case UserTaxTableProperty.Classification:
                    {
                        column = "FormulaClass";
                        break;
                    }
            }

            return column;
        }

        /// <summary>
        /// Converts a property name to its matching database column name.
        /// </summary>
        /// <param name="propertyName">A property name standard based in the DHO class that is converted to a correlating database column name.</param>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string column = null;

            // Names here follow the DHO's property names, except that the two parts of Residence
            // are addressed as "Residence_Locality" and "Residence_State". An unmatched name
            // returns null rather than throwing.
            switch (propertyName)
            {
                case "FilingStatus":
                    {
                        column = "FilingStatus";
                        break;
                    }
                case "Formula":
                    {
                        column = "Formula";
                        break;
                    }
                case "GovernmentType":
                    {
                        column = "GovernmentType";
                        break;
                    }
                case "Guid":
                    {
                        column = "GUID";
                        break;
                    }
                case "ID":
                    {
                        column = "ID";
                        break;
                    }
                case "Revision":
                    {
                        column = "LastUpdateCounter";
                        break;
                    }
                case "Name":
                    {
                        column = "Name";
                        break;
                    }
                case "Residence_Locality":
                    {
                        column = "Locality";
                        break;
                    }
                case "Residence_State":
                    {
                        column = "State";
                        break;
                    }
                case "TaxReport":
                    {
                        column = "TaxReport";
                        break;
                    }
                case "TaxType":
                    {
                        column = "TaxType";
                        break;
                    }
                case "Classification":
                    {
                        column = "FormulaClass";
                        break;
                    }
            }

            return column;
        }

        /// <summary>
        /// Adds the Sort Order to the command.
        /// </summary>
        /// <param name="command">The command to which the parameters are being added.</param>
        /// <param name="parameterName">Name given to the parameter being created.</param>
        /// <param name="sortOrder">The PropertySortOrder of the DLO.</param>
        /// <param name="dho">The DHO.</param>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {
            // The DHO is cast without a check, so a DHO of any other type throws
            // InvalidCastException before any parameter is created.
            UserTaxTableDHO dhoConcrete = (UserTaxTableDHO)dho;
            IDbDataParameter parameter = command.CreateParameter();

            // Picks the value, DbType and, for strings and the Guid, a Size for the property named
            // by the sort order. The sizes are 2000 for Formula, 8 for ID and Locality, 30 for
            // Name, 2 for State and 16 for GUID.
            switch ((UserTaxTableProperty)sortOrder.Property)
            {
                case UserTaxTableProperty.FilingStatus:
                    {
                        parameter.Value = dhoConcrete.FilingStatus;
                        parameter.DbType = System.Data.DbType.Int16;
                        break;
                    }
                case UserTaxTableProperty.Formula:
                    {
                        parameter.Value = dhoConcrete.Formula;
                        parameter.DbType = System.Data.DbType.String;
                        parameter.Size = 2000;
                        break;
                    }
                case UserTaxTableProperty.GovernmentType:
                    {
                        parameter.Value = dhoConcrete.GovernmentType;
                        parameter.DbType = System.Data.DbType.Int16;
                        break;
                    }
                case UserTaxTableProperty.Guid:
                    {
                        // The Guid is sent as its 16-byte array form to match the Size of 16.
                        // Reading Guid on a DHO whose value is still empty assigns a new one
                        // first.
                        parameter.Value = dhoConcrete.Guid.ToByteArray();
                        parameter.DbType = System.Data.DbType.Binary;
                        parameter.Size = 16;
                        break;
                    }
                case UserTaxTableProperty.Id:
                    {
                        parameter.Value = dhoConcrete.ID;
                        parameter.DbType = System.Data.DbType.String;
                        // Same limit as LENGTH_ID, which ValidateKeyLengths enforces on string
                        // keys.
                        parameter.Size = 8;
                        break;
                    }
                case UserTaxTableProperty.Revision:
                    {
                        parameter.Value = dhoConcrete.Revision;
                        parameter.DbType = System.Data.DbType.UInt32;
                        break;
                    }
                case UserTaxTableProperty.Name:
                    {
                        parameter.Value = dhoConcrete.Name;
                        parameter.DbType = System.Data.DbType.String;
                        parameter.Size = 30;
                        break;
                    }
                case UserTaxTableProperty.ResidenceLocality:
                    {
                        // Residence's getter creates an empty ResidenceCodeData when none is set,
                        // so this line does not dereference null, even on a fresh DHO.
                        parameter.Value = dhoConcrete.Residence.Locality;
                        parameter.DbType = System.Data.DbType.String;
                        parameter.Size = 8;
                        break;
                    }
                case UserTaxTableProperty.ResidenceState:
                    {
                        parameter.Value = dhoConcrete.Residence.State;
                        parameter.DbType = System.Data.DbType.String;
                        parameter.Size = 2;
                        break;
                    }
                case UserTaxTableProperty.TaxReport:
                    {
                        // The boolean is bound as DbType.Byte, the same one-byte form that
                        // FillDHOFromReader reads back through GetBooleanByte.
                        parameter.Value = dhoConcrete.TaxReport;
                        parameter.DbType = System.Data.DbType.Byte;
                        break;
                    }
                case UserTaxTableProperty.TaxType:
                    {
                        parameter.Value = dhoConcrete.TaxType;
                        parameter.DbType = System.Data.DbType.Byte;
                        break;
                    }
                case UserTaxTableProperty.Classification:
                    {
                        // The enum is passed as is with DbType.UInt32. The insert and update paths
                        // instead cast it to UInt32 before binding.
                        parameter.Value = dhoConcrete.Classification;
                        parameter.DbType = System.Data.DbType.UInt32;
                        break;
                    }
                default:
                    {
                        // A property without a case above ends here, and the command is left
                        // without a new parameter.
                        throw new InvalidCastException("Unknown property given.");
                    }
            }

            // The parameter is named and added only after the switch succeeds, so a thrown
            // exception leaves the command's parameter list untouched.
            parameter.ParameterName = parameterName;
            command.Parameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// Lookup key column names for UserTaxTable.
        /// </summary>
        /// <param name="key">UserTaxTable hash key.</param>
        /// <returns>UserTaxTable Key Columns.</returns>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] keyCols = null;

            // A Guid key selects the "GUID" column and a string key the "ID" column. Each key type
            // yields exactly one column, and ValidateKeyLengths relies on that when it indexes key
            // values by column position.
            if (key is KeyInfo<System.Guid>)
            {
                keyCols = new string[]{
                    "GUID"
                    };
            }
            else if (key is KeyInfo<System.String>)
            {
                keyCols = new string[]{
                    "ID"
                    };
            }
            else
            {
                // The error is logged before the throw, so a bad key type is recorded even if the
                // caller catches the ArgumentException.
                Log.Error(LogFile.LogCategory.DataAccess, "Bad key type given for UserTaxTable");
                throw new ArgumentException("Unknown key type", "key");
            }

            return keyCols;
        }

        /// <summary>
        /// This function provides additional value restriction checks on the key
        /// </summary>
        /// <param name="key">KeyInfoBase value </param>
        /// <returns></returns>
        protected override bool ValidateKeyLengths(KeyInfoBase key)
        {
            // Starts true, so a key whose columns include no ID, such as a Guid key, is reported
            // valid.
            bool isValid = true;

            // Key types that LookupKeyColumnNames rejects throw from there, so the loop below only
            // ever sees Guid and string keys.
            string[] keyCols = LookupKeyColumnNames(key);
            for (int i = 0; i < keyCols.Length; ++i)
            {
                string column = keyCols[i];
                // Only the ID column has a length limit. For example, the string key "ABCDEFGH" (8
                // characters) passes, while "ABCDEFGHI" (9) sets isValid to false.
                if (column == "ID")
                {
                    isValid = ((key.KeyValue(i) as string).Length <= LENGTH_ID);
                }

                // Stops at the first failing column; with one key column the loop runs once either
                // way.
                if (!isValid)
                {
                    break;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Fills the DHO with data from the fields in the given DataRecord.
        /// </summary>
        /// <param name="groupNumber">DHOProperty group containing column names and values to be filled in.</param>
        /// <param name="record">The DataRecord from which to read the data.</param>
        /// <param name="baseDHO">The DHO to fill.</param>
        /// <param name="currentColumn">The column in the given DataRecord from which to start reading.</param>
        protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
        {
            // The base class reads its own columns first and advances currentColumn past them, so
            // the reads below start at this table's first column.
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            UserTaxTableDHO dhoConcrete = (UserTaxTableDHO)baseDHO;

            // The reads below follow the exact column order of SelectFieldsForGroup. That order is
            // three scalars, 15 GrossMoreThan values, GUID, ID, LastUpdateCounter, Name, 15
            // PlusPercent values, State, Locality, TaxReport, TaxType, 15 Withhold values and
            // FormulaClass, 57 columns in all. Adding or moving a column in one place but not the
            // other shifts every later value.
            if (groupNumber == 0)
            {
                dhoConcrete.FilingStatus = GetInt16(record, currentColumn++);
                dhoConcrete.Formula = GetString(record, currentColumn++);
                dhoConcrete.GovernmentType = GetInt16(record, currentColumn++);
                // GrossMoreThan's getter allocates 15 elements when no array exists, so indexes 0
                // to 14 fit unless a shorter array was assigned earlier. PlusPercent and Withhold
                // below behave the same way.
                for (int i = 0; i < 15; i++)
                {
                    dhoConcrete.GrossMoreThan[i] = GetDecimal(record, currentColumn++);
                }
                dhoConcrete.Guid = GetGuid(record, currentColumn++);
                dhoConcrete.ID = GetString(record, currentColumn++);
                // This revision is compared by the update where clause, and the insert and update
                // parameters compute the next counter from it.
                dhoConcrete.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
                dhoConcrete.Name = GetString(record, currentColumn++);
                for (int i = 0; i < 15; i++)
                {
                    dhoConcrete.PlusPercent[i] = GetDecimal(record, currentColumn++);
                }
                dhoConcrete.Residence.State = GetString(record, currentColumn++);
                dhoConcrete.Residence.Locality = GetString(record, currentColumn++);
                dhoConcrete.TaxReport = GetBooleanByte(record, currentColumn++);
                // The stored byte is cast straight to TaxType; enum casts do not check range, so a
                // value with no named member still converts.
                dhoConcrete.TaxType = (Sage.Zenvato.DataTypes.TaxType)GetByte(record, currentColumn++);
                for (int i = 0; i < 15; i++)
                {
                    dhoConcrete.Withhold[i] = GetDecimal(record, currentColumn++);
                }
                dhoConcrete.Classification = (Sage.Zenvato.DataTypes.FormulaClassification)GetUInt32(record, currentColumn++);

                // Set only after every field has been assigned, so the flag reflects the row just
                // read rather than the assignments made while filling.
                dhoConcrete.IsUnchanged = true;
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));
            }
        }

        /// <summary>
        /// Returns a list of database columns to be retrieved for the given property group number,
        /// using this format: "column1, column2, ...".
        /// </summary>
        /// <param name="groupNumber">DHOProperty group for which to return column names.</param>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            // Base columns come first, and ", " is added only when the base returned some, so the
            // list never starts with a stray comma.
            string select = base.SelectFieldsForGroup(groupNumber);
            if (select != null && select.Length > 0)
            {
                select += ", ";
            }

            if (groupNumber == 0)
            {
                // Each name is double-quoted as a delimited identifier. FillDHOFromReader reads
                // these columns by position in exactly this order.
                select += "\"FilingStatus\", \"Formula\", \"GovernmentType\", \"GrossMoreThan0\", \"GrossMoreThan1\", \"GrossMoreThan2\", \"GrossMoreThan3\", \"GrossMoreThan4\", \"GrossMoreThan5\", \"GrossMoreThan6\", \"GrossMoreThan7\", \"GrossMoreThan8\", \"GrossMoreThan9\", \"GrossMoreThan10\", \"GrossMoreThan11\", \"GrossMoreThan12\", \"GrossMoreThan13\", \"GrossMoreThan14\", \"GUID\", \"ID\", \"LastUpdateCounter\", \"Name\", \"PlusPercent0\", \"PlusPercent1\", \"PlusPercent2\", \"PlusPercent3\", \"PlusPercent4\", \"PlusPercent5\", \"PlusPercent6\", \"PlusPercent7\", \"PlusPercent8\", \"PlusPercent9\", \"PlusPercent10\", \"PlusPercent11\", \"PlusPercent12\", \"PlusPercent13\", \"PlusPercent14\", \"State\", \"Locality\", \"TaxReport\", \"TaxType\", \"Withhold0\", \"Withhold1\", \"Withhold2\", \"Withhold3\", \"Withhold4\", \"Withhold5\", \"Withhold6\", \"Withhold7\", \"Withhold8\", \"Withhold9\", \"Withhold10\", \"Withhold11\", \"Withhold12\", \"Withhold13\", \"Withhold14\", \"FormulaClass\"";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));
            }

            return select;
        }

        /// <summary>
        /// Adds insert parameters for the DHO to the command.
        /// </summary>
        /// <param name="baseDHO">A DHO containing data to add as command parameters.</param>
        /// <param name="command">The command to which the parameters are being added.</param>
        /// <param name="dbOperation">The DbOperationContext for the undo/redo framework.</param>
        /// <param name="isReusingCmd">Is the same cached DmlClass object being reused</param>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Base parameters are added before this table's own, so any the base class supplies
            // come first on the command.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter;

            UserTaxTableDHO taxTableDHO = (UserTaxTableDHO)baseDHO;

            // Insert has no group check, so every column is bound on each insert. The parameters
            // carry ":" names.
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ID", DbType.String, taxTableDHO.ID);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Name", DbType.String, taxTableDHO.Name);
            parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", taxTableDHO.Guid);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":GovernmentType", DbType.Int16, taxTableDHO.GovernmentType);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":FilingStatus", DbType.Int16, taxTableDHO.FilingStatus);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":TaxReport", DbType.Byte, taxTableDHO.TaxReport);
            // Each array adds 15 parameters with suffixes 0 to 14, matching the numbered columns,
            // and each decimal parameter gets precision 39 and scale 19.
            for (int i = 0; i <= 14; i++)
            {
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":GrossMoreThan{0}", i), DbType.Decimal, taxTableDHO.GrossMoreThan[i]);
                parameter.Precision = 39;
                parameter.Scale = 19;
            }

            for (int i = 0; i <= 14; i++)
            {
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":Withhold{0}", i), DbType.Decimal, taxTableDHO.Withhold[i]);
                parameter.Precision = 39;
                parameter.Scale = 19;
            }

            for (int i = 0; i <= 14; i++)
            {
                parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":PlusPercent{0}", i), DbType.Decimal, taxTableDHO.PlusPercent[i]);
                parameter.Precision = 39;
                parameter.Scale = 19;
            }
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Formula", DbType.String, taxTableDHO.Formula);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":State", DbType.String, taxTableDHO.Residence.State);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Locality", DbType.String, taxTableDHO.Residence.Locality);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":TaxType", DbType.Byte, (byte)taxTableDHO.TaxType);
            // The inserted counter is one above the DHO's revision; a DHO at revision 0 is stored
            // with LastUpdateCounter 1.
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, taxTableDHO.MyRevision.RevisionNumber + 1);
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":FormulaClass", DbType.UInt32, (UInt32)taxTableDHO.Classification);
        }

        /// <summary>
        /// Adds update parameters for the given property group to the command.
        /// </summary>
        /// <param name="groupNumber">DHOProperty group containing the properties for which to add parameters, or 0 for all groups.</param>
        /// <param name="baseDHO">A DHO containing data to add as command parameters.</param>
        /// <param name="command">The command to which the parameters are being added.</param>
        /// <param name="dbOperation">The DbOperationContext for the undo/redo framework.</param>
        /// <param name="isReusingCmd">Is the same cached DmlClass object being reused.</param>
        protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Base parameters go first, matching GetUpdateColumnsForGroup, which puts the base
            // columns ahead of this table's.
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter;

            UserTaxTableDHO taxTableDHO = (UserTaxTableDHO)baseDHO;

            // The "?" markers in GetUpdateColumnsForGroup carry no names, so these values must be
            // added in the same sequence. That sequence is ID, Name, GUID, GovernmentType,
            // FilingStatus, TaxReport, then the GrossMoreThan, Withhold and PlusPercent arrays,
            // then Formula, State, Locality, TaxType, LastUpdateCounter and FormulaClass.
            if (groupNumber == 0)
            {
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":ID", DbType.String, taxTableDHO.ID);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Name", DbType.String, taxTableDHO.Name);
                parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":GUID", taxTableDHO.Guid);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":GovernmentType", DbType.Int16, taxTableDHO.GovernmentType);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":FilingStatus", DbType.Int16, taxTableDHO.FilingStatus);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":TaxReport", DbType.Byte, taxTableDHO.TaxReport);
                for (int i = 0; i <= 14; i++)
                {
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":GrossMoreThan{0}", i), DbType.Decimal, taxTableDHO.GrossMoreThan[i]);
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                }

                for (int i = 0; i <= 14; i++)
                {
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":Withhold{0}", i), DbType.Decimal, taxTableDHO.Withhold[i]);
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                }

                for (int i = 0; i <= 14; i++)
                {
                    parameter = EntityDLO.AddParameter(command, isReusingCmd, string.Format(":PlusPercent{0}", i), DbType.Decimal, taxTableDHO.PlusPercent[i]);
                    parameter.Precision = 39;
                    parameter.Scale = 19;
                }
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Formula", DbType.String, taxTableDHO.Formula);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":State", DbType.String, taxTableDHO.Residence.State);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":Locality", DbType.String, taxTableDHO.Residence.Locality);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":TaxType", DbType.Byte, (byte)taxTableDHO.TaxType);
                // Unlike the insert, the revision is passed unchanged, because the update column
                // list adds one in SQL; revision 4 is stored as 5.
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, taxTableDHO.MyRevision.RevisionNumber);
                parameter = EntityDLO.AddParameter(command, isReusingCmd, ":FormulaClass", DbType.UInt32, (UInt32)taxTableDHO.Classification);
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));
            }
        }

        /// <summary>
        /// Adds where clause parameters for the given property group to the command.
        /// </summary>
        /// <param name="groupNumber">DHOProperty group containing the parameters to add, or 0 for all groups.</param>
        /// <param name="baseDHO">A DHO from which to add parameter values.</param>
        /// <param name="command">The command to which the parameters are being added.</param>
        /// <param name="dbOperation">The DbOperationContext for the undo/redo framework.</param>
        /// <param name="isReusingCmd">Is the same cached DmlClass object being reused.</param>
        protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
        {
            // Any base where parameters precede these two, matching the base clause's place at the
            // front of GetWhereClause.
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
            IDbDataParameter parameter;
            UserTaxTableDHO taxTableDHO = (UserTaxTableDHO)baseDHO;
            // These two values fill the markers of GetWhereClause in order, GUID then
            // LastUpdateCounter. A row is therefore updated only if its counter still equals the
            // revision this DHO was loaded with.
            parameter = EntityDLO.AddGuidParameter(command, isReusingCmd, ":WhGUID", taxTableDHO.Guid);
            UInt32 revision = taxTableDHO.MyRevision.RevisionNumber;
            // For group 0 the expected counter is the DHO's revision itself, for example 4. For
            // any higher group number it is one more, 5.
            if (groupNumber > 0)
            {
                ++revision;
            }
            parameter = EntityDLO.AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, revision);
        }


        /// <summary>
        /// Returns a list of database columns to be retrieved for the given DHOProperty group
        /// using this format: "column1 = ?, column2 = ?, ...".
        /// </summary>
        /// <param name="groupNumber">DHOProperty group for which to return the column names.</param>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            string columns = base.GetUpdateColumnsForGroup(groupNumber);
            if (columns != null && columns.Length > 0)
            {
                columns += ", ";
            }

            if (groupNumber == 0)
            {
                // "LastUpdateCounter" = ?+1 has the database add one to the bound revision. Any
                // base columns precede this list, separated by ", ".
                columns += "\"ID\" = ?, \"Name\" = ?, \"GUID\" = ?, \"GovernmentType\" = ?, \"FilingStatus\" = ?, \"TaxReport\" = ?, \"GrossMoreThan0\" = ?, \"GrossMoreThan1\" = ?, \"GrossMoreThan2\" = ?, \"GrossMoreThan3\" = ?, \"GrossMoreThan4\" = ?, \"GrossMoreThan5\" = ?, \"GrossMoreThan6\" = ?, \"GrossMoreThan7\" = ?, \"GrossMoreThan8\" = ?, \"GrossMoreThan9\" = ?, \"GrossMoreThan10\" = ?, \"GrossMoreThan11\" = ?, \"GrossMoreThan12\" = ?, \"GrossMoreThan13\" = ?, \"GrossMoreThan14\" = ?, \"Withhold0\" = ?, \"Withhold1\" = ?, \"Withhold2\" = ?, \"Withhold3\" = ?, \"Withhold4\" = ?, \"Withhold5\" = ?, \"Withhold6\" = ?, \"Withhold7\" = ?, \"Withhold8\" = ?, \"Withhold9\" = ?, \"Withhold10\" = ?, \"Withhold11\" = ?, \"Withhold12\" = ?, \"Withhold13\" = ?, \"Withhold14\" = ?, \"PlusPercent0\" = ?, \"PlusPercent1\" = ?, \"PlusPercent2\" = ?, \"PlusPercent3\" = ?, \"PlusPercent4\" = ?, \"PlusPercent5\" = ?, \"PlusPercent6\" = ?, \"PlusPercent7\" = ?, \"PlusPercent8\" = ?, \"PlusPercent9\" = ?, \"PlusPercent10\" = ?, \"PlusPercent11\" = ?, \"PlusPercent12\" = ?, \"PlusPercent13\" = ?, \"PlusPercent14\" = ?, \"Formula\" = ?, \"State\" = ?, \"Locality\" = ?, \"TaxType\" = ?, \"LastUpdateCounter\" = ?+1, \"FormulaClass\" = ?";
            }
            else
            {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                    groupNumber.ToString(), GetType().Name));
            }

            return columns;
        }

        /// <summary>
        /// Returns the where clause for the UserTaxTableDLO.
        /// </summary>
        protected override String GetWhereClause()
        {
            string whereClause = base.GetWhereClause();
            // The two markers are filled by :WhGUID and :WhLastUpdateCounter from
            // AddUpdateWhereParametersForDHO, in that order.
            string strWC = @"""GUID"" = ? AND ""LastUpdateCounter"" = ?";
            if (strWC != null && strWC.Length > 0)
            {
                // With no base clause this clause is used alone. Otherwise both are parenthesised
                // and joined with AND, for example "(base) AND ("GUID" = ? AND "LastUpdateCounter"
                // = ?)", so an OR inside the base clause cannot loosen the match.
                if (whereClause == null || whereClause.Length == 0)
                {
                    whereClause = strWC;
                }
                else
                {
                    whereClause = string.Format("({0}) AND ({1})", whereClause, strWC);
                }
            }
            return whereClause;
        }

        #endregion

        #region Implemented Abstract Properties

        /// <summary>
        /// Returns null since there is no explicit inactive column.
        /// </summary>
        protected override string InactiveColumnName
        {
            get
            {
                return null;
            }
        }

        #endregion

    }
}
