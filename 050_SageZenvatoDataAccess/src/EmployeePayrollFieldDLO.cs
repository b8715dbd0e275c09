/*
 * Maps rows of the EmployeePayrollField table to and from EmployeePayrollFieldDHO objects, filling
 * in the table-specific parts of the framework's data-access base class. The base class drives
 * each operation. This class supplies the table, key and revision column names, the
 * property-to-column mapping, the select and update column lists, command parameters and
 * reader-to-DHO filling, and it supports only group 0. Three pairs must stay in step: the column
 * order in SelectFieldsForGroup and the read order in FillDHOFromReader, the placeholder order in
 * the update and where clauses and the order parameters are added, and the first insert parameter
 * and the record number read back in PostExecuteCommand. Updates match both the GUID and
 * LastUpdateCounter, so a stale revision changes no row.
 */
using System;
using System.Collections;
using System.Data;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using System.Collections.Generic;

namespace Sage.Zenvato.DataAccess {

/// <summary>
/// Data-layer object for EmployeePayrollField rows; the constructor is protected, so callers
/// outside a subclass obtain the shared object through Instance.
/// </summary>
public class EmployeePayrollFieldDLO : ZenvatoDLO {

    /// <summary>
    /// Lock object that guards the one-time creation of s_DLO in Instance.
    /// </summary>
    private static object s_syncRoot = new object();
    /// <summary>
    /// Marked volatile so the unlocked first check in Instance sees either null or a fully
    /// constructed object.
    /// </summary>
    private static volatile EmployeePayrollFieldDLO s_DLO = null;


    protected EmployeePayrollFieldDLO() {
    }

    public override string TableName {
        get { return "EmployeePayrollField"; }
    }

    /// <summary>
    /// The GUID column is the primary key, although RecordNumber is also accepted as a lookup key
    /// by LookupKeyColumnNames.
    /// </summary>
    public override string PrimaryKeyColumnNames {
        get { return "EmpPayrollFieldGUID"; }
    }

    /// <summary>
    /// This revision column is compared in GetWhereClause and incremented on every update.
    /// </summary>
    public override string RevisionColumnNames {
        get { return "LastUpdateCounter";}
    }

    public override EntityDHO CreateDHO() {
        return new EmployeePayrollFieldDHO();
    }

    /// <summary>
    /// Returns null for any enum value not listed. Most properties map to a column of the same
    /// name; the exceptions are Guid to EmpPayrollFieldGUID, Revision to LastUpdateCounter and
    /// ContraAccountRecordNumber to ContraAcctRecNumber.
    /// </summary>
    public override string ColumnNameFromEnum(Enum value) {
        string result = null;

        switch(((EmployeePayrollFieldProperty)value)) {
            case EmployeePayrollFieldProperty.RecordNumber:
                result = "RecordNumber";
                break;
            case EmployeePayrollFieldProperty.Guid:
                result = "EmpPayrollFieldGUID";
                break;
            case EmployeePayrollFieldProperty.Revision:
                result = "LastUpdateCounter";
                break;
            case EmployeePayrollFieldProperty.EmployeeRecordNumber:
                result = "EmployeeRecordNumber";
                break;
            case EmployeePayrollFieldProperty.FieldNumber:
                result = "FieldNumber";
                break;
            case EmployeePayrollFieldProperty.UseCustom:
                result = "UseCustom";
                break;
            case EmployeePayrollFieldProperty.AccountRecordNumber:
                result = "AccountRecordNumber";
                break;
            case EmployeePayrollFieldProperty.Calculateable:
                result = "Calculateable";
                break;
            case EmployeePayrollFieldProperty.CalculationName:
                result = "CalculationName";
                break;
            case EmployeePayrollFieldProperty.DefaultAmount:
                result = "DefaultAmount";
                break;
            case EmployeePayrollFieldProperty.ContraAccountRecordNumber:
                result = "ContraAcctRecNumber";
                break;

        }
        return result;
    }

    /// <summary>
    /// Same mapping as ColumnNameFromEnum but keyed by property name. The string switch is
    /// case-sensitive, so "guid" or an unknown name returns null rather than throwing.
    /// </summary>
    public override string ColumnNameFromProperty(string propertyName) {
        string result = null;

        switch(propertyName) {
            case "RecordNumber":
                result = "RecordNumber";
                break;
            case "Guid":
                result = "EmpPayrollFieldGUID";
                break;
            case "Revision":
                result = "LastUpdateCounter";
                break;
            case "EmployeeRecordNumber":
                result = "EmployeeRecordNumber";
                break;
            case "FieldNumber":
                result = "FieldNumber";
                break;
            case "UseCustom":
                result = "UseCustom";
                break;
            case "AccountRecordNumber":
                result = "AccountRecordNumber";
                break;
            case "Calculateable":
                result = "Calculateable";
                break;
            case "CalculationName":
                result = "CalculationName";
                break;
            case "DefaultAmount":
                result = "DefaultAmount";
                break;
            case "ContraAccountRecordNumber":
                result = "ContraAcctRecNumber";
                break;
        }
        return result;    
    }



    /// <summary>
    /// Builds one typed parameter from the DHO's value for the property named in sortOrder, adds it
    /// to the command under parameterName and returns it; dho must be an EmployeePayrollFieldDHO or
    /// the cast throws.
    /// </summary>
    protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho) {
        EmployeePayrollFieldDHO localDho = (EmployeePayrollFieldDHO) dho;
        IDbDataParameter parameter = command.CreateParameter();

        switch((EmployeePayrollFieldProperty)sortOrder.Property) {
            case EmployeePayrollFieldProperty.RecordNumber:
                parameter.Value = localDho.RecordNumber;
                parameter.DbType = DbType.Int32;
                break;

            case EmployeePayrollFieldProperty.Guid:
                // The GUID travels as its 16-byte array form, matching the binary key column.
                parameter.Value = localDho.Guid.ToByteArray();
                parameter.DbType = DbType.Binary;
                parameter.Size = 16;
                break;

            case EmployeePayrollFieldProperty.Revision:
                parameter.Value = localDho.Revision;
                parameter.DbType = DbType.Int32;
                break;

            case EmployeePayrollFieldProperty.EmployeeRecordNumber:
                parameter.Value = localDho.EmployeeRecordNumber;
                parameter.DbType = DbType.Int32;
                break;

            case EmployeePayrollFieldProperty.FieldNumber:
                parameter.Value = localDho.FieldNumber;
                parameter.DbType = DbType.Int32;
                break;

            case EmployeePayrollFieldProperty.UseCustom:
                parameter.Value = localDho.UseCustom;
                // Boolean flags are stored as single-byte columns, as in the insert and update
                // parameters.
                parameter.DbType = DbType.Byte;
                break;

            case EmployeePayrollFieldProperty.AccountRecordNumber:
                parameter.Value = localDho.AccountRecordNumber;
                // Account record numbers are sent unsigned here, the same type used by the insert
                // and update parameters for this column.
                parameter.DbType = DbType.UInt32;
                break;

            case EmployeePayrollFieldProperty.Calculateable:
                parameter.Value = localDho.Calculateable;
                parameter.DbType = DbType.Byte;
                break;

            case EmployeePayrollFieldProperty.CalculationName:
                parameter.Value = localDho.CalculationName;
                parameter.DbType = DbType.String;
                parameter.Size = 30;
                break;

            case EmployeePayrollFieldProperty.DefaultAmount:
                parameter.Value = localDho.DefaultAmount;
                parameter.DbType = DbType.Decimal;
                // Precision 39 with scale 19 leaves 20 digits before the decimal point, the same
                // settings used for DefaultAmount on insert and update.
                parameter.Precision = 39;
                parameter.Scale = 19;
                break;

            case EmployeePayrollFieldProperty.ContraAccountRecordNumber:
                parameter.Value = localDho.ContraAccountRecordNumber;
                parameter.DbType = DbType.UInt32;
                break;

            default:
                // Any property without a case here, including one the enum has but this switch
                // omits, ends the call with this exception before a parameter is added.
                throw new System.InvalidCastException("Unknown property given.");
        }
        

        // Name and registration are done once after the switch so every case shares them.
        parameter.ParameterName = parameterName;
        command.Parameters.Add(parameter);

        return parameter;
    }

    /// <summary>
    /// Chooses the lookup column from the key's generic type: KeyInfo&lt;int&gt; means RecordNumber
    /// and KeyInfo&lt;Guid&gt; means the GUID column. Any other key type is logged and rejected
    /// with ArgumentException.
    /// </summary>
    protected override string[] LookupKeyColumnNames(KeyInfoBase key) {
        string[] result = null;
        if(key is KeyInfo<int>) {
            result = new string[] {"RecordNumber"};
        }
        else if(key is KeyInfo<Guid>) {
            result = new string[] { "EmpPayrollFieldGUID" };
        }
        else {
            Log.Error(LogFile.LogCategory.Database, "Bad key type given for EmployeePayrollField");
            throw new System.ArgumentException("Unknown key type", "key");
        }


        return result;
    }

    /// <summary>
    /// Updates the given DHO with information after we have executed a database command.
    /// Typically this is used to add identity column information for new entities.
    /// </summary>
    /// <param name="groupNumber">The group number of data this update deals with.</param>
    /// <param name="operation">The database operation being performed (Select, Create, Update, Delete, etc.)</param>
    /// <param name="dho">The DHO to update.</param>
    /// <param name="command">The command that was executed against the database.</param>
    /// <param name="dbOperation">The database operation context we are operating in.</param>
    protected override void PostExecuteCommand(EntityDLO.DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command) {
        // The base handling runs first, and then only inserts get the extra step below.
        base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

        if(operation == DbOperationType.Insert) {
            EmployeePayrollFieldDHO localDho = (EmployeePayrollFieldDHO)dho;
            // Only group 0 inserts of DHOs still flagged as added take the record number from the
            // database.
            if(groupNumber == 0 && localDho.IsAdded) {
                // Update the DHO with the record number that was assigned
                IDbDataParameter otherParm = ((IList)command.Parameters)[0] as IDbDataParameter;
                if (otherParm != null) {
                    // Convert.ToInt32 accepts the boxed value of the unsigned output parameter and
                    // stores it in the DHO's int field.
                    localDho.RecordNumber = Convert.ToInt32(otherParm.Value);
                }
            }
        }
    }

    /// <summary>
    /// Reads one row into the DHO, advancing currentColumn past each column it consumes. Because it
    /// is passed by ref, the caller and the base class agree on where the next reader sits.
    /// </summary>
    protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn) {
        base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
        EmployeePayrollFieldDHO dho = (EmployeePayrollFieldDHO)baseDHO;

        if(groupNumber == 0) {
            // These twelve reads must follow the exact column order listed in
            // SelectFieldsForGroup; swapping either side shifts every later value.
            dho.RecordNumber = GetInt32(record, currentColumn++);
            dho.Guid = GetGuid(record, currentColumn++);
            // The DHO keeps the revision unsigned while the column is read as Int32, so the value
            // is cast.
            dho.MyRevision.RevisionNumber = (uint)GetInt32(record, currentColumn++);
            dho.EmployeeRecordNumber = GetInt32(record, currentColumn++);
            dho.FieldNumber = GetInt32(record, currentColumn++);
            dho.UseCustom = GetBooleanByte(record, currentColumn++);
            // Account numbers are read as unsigned and cast back to the DHO's int fields; the
            // contra account at the end is handled the same way.
            dho.AccountRecordNumber = (int)GetUInt32(record, currentColumn++);
            dho.Calculateable = GetBooleanByte(record, currentColumn++);
            dho.CalculationName = GetString(record, currentColumn++);
            dho.DefaultAmount = GetDecimal(record, currentColumn++);
            dho.FieldsForGross.Bits = GetBinaryData(record, currentColumn++, 40);
            dho.ContraAccountRecordNumber = (int)GetUInt32(record, currentColumn++);
            // Marks the freshly loaded object as unchanged so loading alone does not make it look
            // modified.
            dho.IsUnchanged = true;
        }
        else {
            // Every group other than 0 is rejected here and in the select, update and
            // update-column methods.
            throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
        }
    }

    /// <summary>
    /// Appends this table's quoted columns to the base list, with ", " between them only when the
    /// base returned text. A null from the base is harmless because string concatenation treats
    /// null as empty.
    /// </summary>
    protected override string SelectFieldsForGroup(int groupNumber) {
        string result = base.SelectFieldsForGroup(groupNumber);
        if ((result != null) && result.Length > 0) result += ", ";

        if(groupNumber == 0) {
            result += "\"RecordNumber\", \"EmpPayrollFieldGUID\", \"LastUpdateCounter\", \"EmployeeRecordNumber\", \"FieldNumber\", \"UseCustom\", \"AccountRecordNumber\", \"Calculateable\", \"CalculationName\", \"DefaultAmount\", \"FieldsForGross\", \"ContraAcctRecNumber\"";
        }
        else {
            throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
        }

        return result;
    }

    /// <summary>
    /// Adds insert parameters in column order. LastUpdateCounter is written as the current revision
    /// plus one, so a new DHO at revision 0 is stored with counter 1.
    /// </summary>
    protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd) {
        base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
        IDbDataParameter parm;
        EmployeePayrollFieldDHO dho = (EmployeePayrollFieldDHO)baseDHO;
        // Output parameter with a placeholder value of 0; the database fills it, and
        // PostExecuteCommand copies it into the DHO.
        parm = AddParameter(command, isReusingCmd, ":RecordNumber", DbType.UInt32, 0);
            // Two statements share this line: the direction of :RecordNumber is set to Output, and
            // then the GUID parameter is added.
            parm.Direction = System.Data.ParameterDirection.Output;parm = AddGuidParameter(command, isReusingCmd, ":EmpPayrollFieldGUID", dho.Guid);
        parm = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.Int32, (int)dho.MyRevision.RevisionNumber + 1);
        parm = AddParameter(command, isReusingCmd, ":EmployeeRecordNumber", DbType.Int32, dho.EmployeeRecordNumber);
        parm = AddParameter(command, isReusingCmd, ":FieldNumber", DbType.Int32, dho.FieldNumber);
        parm = AddParameter(command, isReusingCmd, ":UseCustom", DbType.Byte, dho.UseCustom);
        // The DHO's int account numbers are cast to uint to match the unsigned parameter type.
        parm = AddParameter(command, isReusingCmd, ":AccountRecordNumber", DbType.UInt32, (uint)dho.AccountRecordNumber);
        parm = AddParameter(command, isReusingCmd, ":Calculateable", DbType.Byte, dho.Calculateable);
        parm = AddParameter(command, isReusingCmd, ":CalculationName", DbType.String, dho.CalculationName);
        parm = AddParameter(command, isReusingCmd, ":DefaultAmount", DbType.Decimal, dho.DefaultAmount);
        // Precision and scale are applied to the decimal parameter just returned by AddParameter.
        parm.Precision = 39;
        parm.Scale = 19;
        parm = AddBinaryParameter(command, isReusingCmd, ":FieldsForGross", dho.FieldsForGross.Bits);
        parm = AddParameter(command, isReusingCmd, ":ContraAcctRecNumber", DbType.UInt32, (uint)dho.ContraAccountRecordNumber);
    }

    /// <summary>
    /// Adds group 0 update values in the same order as the bare ? placeholders in
    /// GetUpdateColumnsForGroup. The placeholders carry no names, so order alone binds them. The
    /// revision parameter is the current number, and the SQL "?+1" stores one more, for example 5
    /// becomes 6.
    /// </summary>
    protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd) {
        base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
        IDbDataParameter parm;
        EmployeePayrollFieldDHO dho = (EmployeePayrollFieldDHO)baseDHO;


        if(groupNumber == 0) {
            parm = AddGuidParameter(command, isReusingCmd, ":EmpPayrollFieldGUID", dho.Guid);
        parm = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.Int32, (int)dho.MyRevision.RevisionNumber);
        parm = AddParameter(command, isReusingCmd, ":EmployeeRecordNumber", DbType.Int32, dho.EmployeeRecordNumber);
        parm = AddParameter(command, isReusingCmd, ":FieldNumber", DbType.Int32, dho.FieldNumber);
        parm = AddParameter(command, isReusingCmd, ":UseCustom", DbType.Byte, dho.UseCustom);
        parm = AddParameter(command, isReusingCmd, ":AccountRecordNumber", DbType.UInt32, (uint)dho.AccountRecordNumber);
        parm = AddParameter(command, isReusingCmd, ":Calculateable", DbType.Byte, dho.Calculateable);
        parm = AddParameter(command, isReusingCmd, ":CalculationName", DbType.String, dho.CalculationName);
        parm = AddParameter(command, isReusingCmd, ":DefaultAmount", DbType.Decimal, dho.DefaultAmount);
        parm.Precision = 39;
        parm.Scale = 19;
        parm = AddBinaryParameter(command, isReusingCmd, ":FieldsForGross", dho.FieldsForGross.Bits);
        parm = AddParameter(command, isReusingCmd, ":ContraAcctRecNumber", DbType.UInt32, (uint)dho.ContraAccountRecordNumber);
        }
        else {
            throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
        }
    }

    /// <summary>
    /// Supplies the two where-clause values in the order GetWhereClause expects: the row's GUID and
    /// the revision it must still have.
    /// </summary>
    protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd) {
        base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
        IDbDataParameter parm;
        EmployeePayrollFieldDHO dho = (EmployeePayrollFieldDHO)baseDHO;

        parm = AddGuidParameter(command, isReusingCmd, ":WhEmpPayrollFieldGUID", dho.Guid);
        uint ucCheckAgainstRevision = dho.MyRevision.RevisionNumber;
        // For group 0 the check uses the DHO's revision unchanged, so revision 5 matches only a
        // row whose counter is 5; any higher group checks one above it.
        if(groupNumber > 0) ucCheckAgainstRevision++;
        parm = AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, ucCheckAgainstRevision);
    }

    /// <summary>
    /// Produces the SET list for group 0 with the base's columns in front, separated by ", " when
    /// the base returned text. The revision column assigns its parameter plus one rather than the
    /// raw value.
    /// </summary>
    protected override string GetUpdateColumnsForGroup(int groupNumber) {
        string result = base.GetUpdateColumnsForGroup(groupNumber);
        if ((result != null) && result.Length > 0) result += ", ";

        if(groupNumber == 0) {
            result += "\"EmpPayrollFieldGUID\" = ?, \"LastUpdateCounter\" = ?+1, \"EmployeeRecordNumber\" = ?, \"FieldNumber\" = ?, \"UseCustom\" = ?, \"AccountRecordNumber\" = ?, \"Calculateable\" = ?, \"CalculationName\" = ?, \"DefaultAmount\" = ?, \"FieldsForGross\" = ?, \"ContraAcctRecNumber\" = ?";
        }
        else {
            throw new System.ApplicationException(string.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), GetType().Name));
        }
        return result;
    }

    /// <summary>
    /// Combines the base clause with the GUID and revision test. With an empty base it is the test
    /// alone; with a base clause X it becomes "(X) AND (&lt;test&gt;)". A row whose counter has
    /// moved on no longer matches.
    /// </summary>
    protected override string GetWhereClause() {
        string myWhereClause = base.GetWhereClause();
        string revisionWhere = "\"EmpPayrollFieldGUID\" = ? AND \"LastUpdateCounter\" = ?";

        if (myWhereClause == null || myWhereClause.Length == 0) {
            myWhereClause = revisionWhere;
        }
        else {
            myWhereClause = string.Format("({0}) AND ({1})", myWhereClause, revisionWhere);
        }

        return myWhereClause;
    }
    /// <summary>
    /// When the parent is an EmployeeDHO, the child takes the employee's RecordNumber as its
    /// EmployeeRecordNumber and returns; any other parent type goes to the base class.
    /// </summary>
    public override void ResolveParentRelationships(EntityDHO parent, EntityDHO child) {
        EmployeePayrollFieldDHO dho = (EmployeePayrollFieldDHO)child;
        if (parent is Sage.Zenvato.DataAccess.EmployeeDHO) {
            Sage.Zenvato.DataAccess.EmployeeDHO localParent = parent as Sage.Zenvato.DataAccess.EmployeeDHO;
            dho.EmployeeRecordNumber = localParent.RecordNumber;
            return;
        }
        base.ResolveParentRelationships(parent, child);
    }

    /// <summary>
    /// An empty key list deletes nothing and returns 0 without checking the parent type. Otherwise
    /// only EmployeeDLO and its subclasses are handled; any other type throws
    /// InvalidOperationException.
    /// </summary>
    public override int DeleteForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation) {
        int numDeleted = 0;
        if (parentKeys.Count > 0) {
            if (parentDLOType == typeof(Sage.Zenvato.DataAccess.EmployeeDLO) || parentDLOType.IsSubclassOf(typeof(Sage.Zenvato.DataAccess.EmployeeDLO))) {
                numDeleted = DeleteForEmployeeParents(parentKeys, dbOperation);
            }
            else {
                throw new System.InvalidOperationException("Trying to delete employeePayrollFields for unknown parent type.");
            }
        }
        return numDeleted;
    }

    /// <summary>
    /// Deletes every row belonging to the given employees. It builds a WHERE with one placeholder
    /// per key, reads the primary keys of the matching rows, deletes their children first, and then
    /// deletes the rows themselves with the same clause and parameters. It returns the children
    /// deleted plus the rows removed.
    /// </summary>
    protected int DeleteForEmployeeParents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation) {
        Log.Debug(LogFile.LogCategory.Database, "Deleting employeePayrollFields for Employee parents");
        List<KeyInfoBase> deletingItems = new List<KeyInfoBase>();
        int numDeleted = 0;

        using (IDbCommand deleteCommand = dbOperation.CreateCommand()) {
            deleteCommand.CommandType = CommandType.Text;
            System.Text.StringBuilder parentInWhereClause = new System.Text.StringBuilder();
            for (int idx = 0; idx < parentKeys.Count; idx++)
            {
                // Each parent key must be a KeyInfo<int>; any other key type makes this cast throw
                // before any SQL runs.
                KeyInfo<int> localKey = (KeyInfo<int>)parentKeys[idx];
                // For three keys with the formatted column written as C, the clause becomes " C=?
                // OR ( C=?) OR ( C=?)": the first term stands alone, and each later term is
                // wrapped in parentheses after OR.
                if (idx != 0)
                {
                    parentInWhereClause.Append(" OR (");
                }
                string keyParamName = string.Format(":wh{0}", idx.ToString());
                parentInWhereClause.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("EmployeeRecordNumber"));
                // The parameters are named :wh0, :wh1 and so on, added once, and reused unchanged
                // by both the SELECT and the DELETE on this command.
                AddParameter(deleteCommand, false, keyParamName, DbType.Int32, localKey.Key);
                if (idx != 0)
                {
                    parentInWhereClause.Append(")");
                }
            }

            // The primary keys are selected before anything is deleted so that DeleteChildrenOf
            // can remove dependent rows while these rows still exist. The using block closes the
            // reader before the command is reused.
            deleteCommand.CommandText = string.Format("SELECT {0} FROM {1} WHERE {2}", PrimaryKeyColumnNames, DbManager.Instance.FormatTableName(TableName), parentInWhereClause);
            using (System.Data.IDataReader myReader = deleteCommand.ExecuteReader()) {
                while(myReader.Read()) {
                    KeyInfoBase key = GetKeyFromReader(myReader);
                    deletingItems.Add(key);
                }
            }

            // Children removed here count toward the returned total along with the rows deleted
            // below.
            numDeleted = DeleteChildrenOf(deletingItems, dbOperation);

            deleteCommand.CommandText = string.Format("DELETE FROM {0} WHERE {1}", DbManager.Instance.FormatTableName(TableName), parentInWhereClause);
            Log.DebugFormat(LogFile.LogCategory.SQL, "Deleting employeePayrollFields: {0}", Helpers.DumpCommandAndParameters(deleteCommand));
            int iRecordsAffected = deleteCommand.ExecuteNonQuery();
            // A changeset is captured only when rows were actually removed and a recorder is
            // configured.
            if (iRecordsAffected > 0 && DbInstances.ChangesetRecorder != null) DbInstances.ChangesetRecorder.CaptureChangeset(deleteCommand, TableName, dbOperation);
            numDeleted += iRecordsAffected;
        }

        Log.DebugFormat(LogFile.LogCategory.Database, "Deleted {0} employeePayrollFields.", numDeleted.ToString());
        return numDeleted;
    }

    /// <summary>
    /// Returns a single instance of this class.
    /// </summary>
    public static EmployeePayrollFieldDLO Instance {
        // Uses double-checked locking: the outer test skips the lock once the object exists, and
        // the inner test stops two threads that both saw null from each creating an instance.
        get {
            if(s_DLO == null) {
                lock(s_syncRoot) {
                    if(s_DLO == null) {
                        s_DLO = new EmployeePayrollFieldDLO();
                    }
                }
            }

            return s_DLO;
        }
    }
}

}
