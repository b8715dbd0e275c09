namespace Sage.Zenvato.DataAccess {
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Text;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.Zenvato.Common;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.DataTypes.PropertyEnums;

    /// <summary>
    /// Maps system preferences to the SystemPreference table keyed by Name. It builds the select,
    /// insert and update text with positional parameters, and supports only the Default group.
    /// </summary>
    public class SystemPreferenceDLO : ZenvatoDLO {
	    /// <summary>
	    /// Protected so that callers go through Instance, which hands out a single shared object.
	    /// </summary>
	    protected SystemPreferenceDLO() {
	    }

        public override string TableName {
            get { return "SystemPreference"; }
        }

        public override string PrimaryKeyColumnNames {
            get { return "Name"; }
        }

        /// <summary>
        /// Create a new DHO for the record type.
        /// </summary>
        /// <returns>
        /// An uninitialized record type specific DHO.
        /// </returns>
        public override EntityDHO CreateDHO() {
            return new SystemPreferenceDHO();
        }

        public override KeyInfoBase GetKeyFromReader(IDataRecord reader) {
            // The key is taken from column 0, so the select must put Name first when the base
            // class adds no leading columns.
            string _name = EntityDLO.GetString(reader, 0);
            
            return new KeyInfo<string>(_name);
        }


        /// <summary>
        /// Get the column in database schema that corresponds to the property contained in value.
        /// </summary>
        /// <param name="value">The enumeration of the property to compare.</param>
        /// <returns>
        /// The name of the column that corresponds to the property found in value.
        /// </returns>
        /// <remarks>The enumeration (value) will be of type PropertyEnums. See the
        /// DataTypes assembly for the enumerations.
        /// </remarks>
        public override string ColumnNameFromEnum(Enum value) {
            string _columnName = null;

            // Intentionally unlocalized.
            switch ((SystemPreferenceProperty)(Object)value) {
                case SystemPreferenceProperty.Name :
                    _columnName = "Name";
                    break;
                case SystemPreferenceProperty.Category :
                    _columnName = "Category";
                    break;
                case SystemPreferenceProperty.Number :
                    _columnName = "Number";
                    break;
                case SystemPreferenceProperty.DateTime :
                    _columnName = "DateTime";
                    break;
                case SystemPreferenceProperty.Text :
                    _columnName = "Text";
                    break;
            }
            return _columnName;
        }

        /// <summary>
        /// Get the column name in database schema that corresponds to supplied property name.
        /// </summary>
        /// <param name="propertyName">The property name to compare.</param>
        /// <returns>
        /// The name of the column that corresponds to the property found in value.
        /// </returns>
        /// <remarks>The enumeration (value) will be of type PropertyEnums. See the
        /// DataTypes assembly for the enumerations.
        /// </remarks>
        public override string ColumnNameFromProperty(string propertyName) {
            string columnName = null;
            // Property names map to identical column names. Any name not listed returns null.
            switch (propertyName) {
                case "Name" :
                    columnName = "Name";
                    break;
                case "Category" :
                    columnName = "Category";
                    break;
                case "Number" :
                    columnName = "Number";
                    break;
                case "DateTime" :
                    columnName = "DateTime";
                    break;
                case "Text" :
                    columnName = "Text";
                    break;
            }
            return columnName;
        }

        protected override IDbDataParameter AppendValueParameter(IDbCommand command,
                                                                 string parameterName,
                                                                 PropertySortOrder sortOrder,
                                                                 EntityDHO dho) {
            SystemPreferenceDHO _specializedDHO = (SystemPreferenceDHO)dho;
            
            IDbDataParameter SearchValueParam = command.CreateParameter();
            // Only the five known properties are accepted. Any other sort property throws, so a
            // search never runs with an unbound parameter.
            switch ((SystemPreferenceProperty)sortOrder.Property) {
                case SystemPreferenceProperty.Name :
                    SearchValueParam.Value = _specializedDHO.Name;
                    SearchValueParam.DbType = DbType.String;
                    // The size limit matches LENGTH_NAME (32), the same limit enforced by
                    // ValidateKeyLengths.
                    SearchValueParam.Size = (Int32)SystemPreferenceDLO.LENGTH_NAME;
                    break;
                case SystemPreferenceProperty.Category :
                    SearchValueParam.Value = _specializedDHO.Category;
                    SearchValueParam.DbType = DbType.Int32;
                    break;
                case SystemPreferenceProperty.Number :
                    SearchValueParam.Value = _specializedDHO.Number;
                    SearchValueParam.DbType = DbType.Int32;
                    break;
                case SystemPreferenceProperty.DateTime :
                    SearchValueParam.Value = _specializedDHO.DateTime;
                    SearchValueParam.DbType = DbType.DateTime;
                    break;
                case SystemPreferenceProperty.Text :
                    SearchValueParam.Value = _specializedDHO.Text;
                    SearchValueParam.DbType = DbType.String;
                    // Text parameters are sized to LENGTH_TEXT (4096).
                    SearchValueParam.Size = (Int32)SystemPreferenceDLO.LENGTH_TEXT;
                    break;
                default :
                    throw new InvalidCastException("Unknown property given.");
            }
            // The parameter name is set after the switch, so the default branch throws before
            // anything is added to the command.
            SearchValueParam.ParameterName = parameterName;
            command.Parameters.Add(SearchValueParam);

            return SearchValueParam;
        }

        /// <summary>
        /// Get the column names that comprise a key.
        /// </summary>
        /// <param name="key">The key for which to get column names.</param>
        /// <returns>
        /// An array of strings containing the column names that comprise the key.
        /// </returns>
        /// <remarks>
        /// This method can not be null otherwise the query operation will not complete
        /// properly.
        /// </remarks>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key) {
            string[] columnNames = null;
            if (key is KeyInfo<string>) {
                columnNames = new string[1] {"Name"};
            } else {
                Log.Error(LogFile.LogCategory.DataValidation, "Bad key type given for SystemPreference");
                throw new ArgumentException("Unknown key type", "key");
            }
            return columnNames;
        }

        /// <summary>
        /// Validate the supplied key against storage field length limitations.
        /// </summary>
        /// <param name="key">Key object to validate.</param>
        /// <returns>
        /// True if the key is valid for persistence otherwise false.
        /// </returns>
        protected override bool ValidateKeyLengths(KeyInfoBase key) {
            bool isValid = true;
            // Throws ArgumentException for any key that is not a KeyInfo<string>, so this method
            // never returns false for a wrong key type; only a string key reaches the length
            // check.
            string[] keyColumnNames = LookupKeyColumnNames(key);

            for (int i = 0; i < keyColumnNames.Length; i ++) {
                string @columnName = keyColumnNames[i];
                if (@columnName == "Name") {
                    // A Name longer than LENGTH_NAME (32) fails validation. For example, a
                    // 33-character name returns false, and a 32-character name passes.
                    isValid = (key.KeyValue(i) as String).Length <= LENGTH_NAME;
                }
                // Stops at the first column that fails, so isValid reports the first rejected
                // column rather than the last one checked.
                if (!isValid) {
                    break;
                }
            }
            return isValid;
        }


        protected override void FillDHOFromReader(int groupNumber,
                                                  IDataRecord record,
                                                  EntityDHO baseDHO,
                                                  ref int currentColumn) {
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);

            SystemPreferenceDHO dho = (SystemPreferenceDHO)baseDHO;

            if (groupNumber == (int)SystemPreferenceGroup.Default) {
                // currentColumn is shared by ref with the base class, which has already advanced
                // it past its own columns. Each read here moves it one column further, so the next
                // reader starts after Text.
                dho.Name = EntityDLO.GetString(record, currentColumn ++);
                dho.Category = EntityDLO.GetInt32(record, currentColumn ++);
                dho.Number = EntityDLO.GetInt32(record, currentColumn ++);
                // DateTime is read as nullable, so a database NULL stays null on the DHO instead
                // of being turned into a default date.
                dho.DateTime = EntityDLO.GetNullableDateTime(record, currentColumn ++);
                dho.Text = EntityDLO.GetString(record, currentColumn ++);
                // Marks the freshly loaded DHO as matching the database, so a record that is read
                // but not edited is not treated as changed.
                dho.IsUnchanged = true;
            } else {
                // Only the Default group is stored for system preferences. Any other group number
                // is rejected here and in the select and update builders alike.
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                                                              groupNumber.ToString(),
                                                              this.GetType().Name));
            }
        }


        protected override string SelectFieldsForGroup(int groupNumber) {
            string fields = base.SelectFieldsForGroup(groupNumber);

            if (fields != null && fields.Length != 0) {
                // The separator is added only when the base class already produced fields, so the
                // list never starts with a stray comma.
                fields += ", ";
            }

            if (groupNumber == (int)SystemPreferenceGroup.Default) {
                // The order here must match the reads in FillDHOFromReader: Name, Category,
                // Number, DateTime, Text. Reordering one without the other loads values into the
                // wrong properties.
                fields += "\"Name\", \"Category\", \"Number\", \"DateTime\", \"Text\"";
            } else {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                                                              groupNumber.ToString(),
                                                              this.GetType().Name));
            }

            return fields;
        }


        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO,
                                                                 IDbCommand command,
                                                                 DbOperationContext dbOperation,
                                                                 bool isReusingCmd) {
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            SystemPreferenceDHO dho = (SystemPreferenceDHO)baseDHO;
            // Insert parameters follow the same Name, Category, Number, DateTime, Text order used
            // elsewhere. isReusingCmd is passed through so a reused command gets its values
            // refreshed instead of new parameters.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Name", DbType.String, dho.Name);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Category", DbType.Int32, dho.Category);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Number", DbType.Int32, dho.Number);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":DateTime", DbType.DateTime, dho.DateTime);
            param = EntityDLO.AddParameter(command, isReusingCmd, ":Text", DbType.String, dho.Text);
        }


        protected override void AddUpdateCommandParametersForDHO(int groupNumber,
                                                                 EntityDHO baseDHO,
                                                                 IDbCommand command,
                                                                 DbOperationContext dbOperation,
                                                                 bool isReusingCmd) {
            base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            SystemPreferenceDHO dho = (SystemPreferenceDHO)baseDHO;
            SystemPreferenceGroup specializedGroup = (SystemPreferenceGroup)groupNumber;

            if (specializedGroup == SystemPreferenceGroup.Default) {
                // Parameter order matches the SET list in GetUpdateColumnsForGroup. With
                // positional "?" markers, names do not decide the binding, so order does.
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Name", DbType.String, dho.Name);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Category", DbType.Int32, dho.Category);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Number", DbType.Int32, dho.Number);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":DateTime", DbType.DateTime, dho.DateTime);
                param = EntityDLO.AddParameter(command, isReusingCmd, ":Text", DbType.String, dho.Text);
            } else {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                                                              groupNumber.ToString(),
                                                              this.GetType().Name));
            }
        }


        protected override void AddUpdateWhereParametersForDHO(int groupNumber,
                                                               EntityDHO baseDHO,
                                                               IDbCommand command,
                                                               DbOperationContext dbOperation,
                                                               bool isReusingCmd) {
            base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter param;
            SystemPreferenceDHO dho = (SystemPreferenceDHO)baseDHO;

            // Added after the SET parameters because the WHERE clause comes after them in the
            // statement. It binds the "Name = ?" marker from GetWhereClause.
            param = EntityDLO.AddParameter(command, isReusingCmd, ":WhName", DbType.String, dho.Name);
        }


        protected override string GetUpdateColumnsForGroup(int groupNumber) {
            string columns = base.GetUpdateColumnsForGroup(groupNumber);

            if (columns != null && columns.Length != 0) {
                columns += ", ";
            }

            if (groupNumber == (int)SystemPreferenceGroup.Default) {
                // The "?" placeholders are positional. AddUpdateCommandParametersForDHO must add
                // its five values in this same order, and after any base parameters, for each
                // value to land in the right column.
                columns += "\"Name\" = ?, \"Category\" = ?, \"Number\" = ?, \"DateTime\" = ?, \"Text\" = ?";
            } else {
                throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
                                                              groupNumber.ToString(),
                                                              this.GetType().Name));
            }

            return columns;
        }


        protected override string GetWhereClause() {
            string whereClause = base.GetWhereClause();
            // Name is the only primary key column, matching PrimaryKeyColumnNames and
            // LookupKeyColumnNames.
            string primaryKeys = "\"Name\" = ?";

            if (whereClause == null || whereClause.Length == 0) {
                whereClause = primaryKeys;
            } else {
                // Any base condition is kept and ANDed with the key match, with both sides in
                // parentheses so an OR in the base clause cannot bind loosely.
                whereClause = String.Format("({0}) AND ({1})", whereClause, primaryKeys);
            }

            return whereClause;
        }

        /// <summary>
        /// Maximum stored length of a preference name. It is used both for key validation and for
        /// the parameter size.
        /// </summary>
        private const uint LENGTH_NAME = 32;
        private const uint LENGTH_TEXT = 4096;
        public static SystemPreferenceDLO Instance {
            get {
                // Double-checked locking. The volatile field lets the first check skip the lock
                // once the instance exists, and the second check inside the lock stops two threads
                // from each creating one.
                if (s_DLO == null) {
                    lock (s_syncRoot) {
                        if (s_DLO == null) {
                            s_DLO = new SystemPreferenceDLO();
                        }
                    }
                }
                return s_DLO;
            }
        }
        private static object s_syncRoot = new object();
        private static volatile SystemPreferenceDLO s_DLO;
    }

    [Serializable]
    public abstract class TicketDHO : ZenvatoDHO
    {
        public TicketDHO() {
        }

        /// <summary>
        /// Key accessors.
        /// </summary>
        public override KeyInfoBase Key
        {
            // The key is built from Guid, whose getter assigns a new Guid on first read when none
            // is set. Reading Key on a fresh ticket therefore fixes its identity.
            get { return new KeyInfo<Guid>(this.Guid); }
        }

        /// <summary><para>This number uniquely identifies an item on the Activity Line ( Table).</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        public uint ActLineItemIdent {
            [DebuggerStepThrough()]
            get {
                return this.m_actLineItemIdent;
            }
            [DebuggerStepThrough()]
            set {
                this.m_actLineItemIdent = value;
            }
        }

        /// <summary><para>Determines if this ticket has been used on a payroll&#xA;reecord or not.</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        public bool AlreadyUsedInPayroll {
            [DebuggerStepThrough()]
            get {
                return this.m_alreadyUsedInPayroll;
            }
            [DebuggerStepThrough()]
            set {
                this.m_alreadyUsedInPayroll = value;
            }
        }

        /// <summary><para>Indicates if the ticket has
        /// already been used.</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        public uint AlreadyUsedInSales {
            [DebuggerStepThrough()]
            get {
                return this.m_alreadyUsedInSales;
            }
            [DebuggerStepThrough()]
            set {
                this.m_alreadyUsedInSales = value;
            }
        }

        /// <summary>Represents the total amount to be billed for this ticket.</summary>
        public decimal BillAmount {
            [DebuggerStepThrough()]
            get {
                return this.m_billAmount;
            }
            [DebuggerStepThrough()]
            set {
                this.m_billAmount = value;
            }
        }

        /// <summary><para> This attribute is used to store the resolved bill rate.</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        public decimal BillRateUnitPrice {
            [DebuggerStepThrough()]
            get {
                return this.m_billRateUnitPrice;
            }
            [DebuggerStepThrough()]
            set {
                this.m_billRateUnitPrice = value;
            }
        }

        /// <summary>Represents the current billing
        /// status of the ticket.</summary>
        public Sage.Zenvato.DataTypes.TicketBillingStatus BillStatus {
            [DebuggerStepThrough()]
            get {
                return this.m_billStatus;
            }
            [DebuggerStepThrough()]
            set {
                this.m_billStatus = value;
            }
        }

        /// <summary>Represents the number of units to be
        /// billed for this ticket.</summary>
        public Sage.Zenvato.DataTypes.TicketBillingType BillType {
            [DebuggerStepThrough()]
            get {
                return this.m_billType;
            }
            [DebuggerStepThrough()]
            set {
                this.m_billType = value;
            }
        }

        /// <summary><para>This is highly recommended for use when trying to find a
        /// ticket. This could also be the main description of the time
        /// ticket.</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        public string CharMemo {
            [DebuggerStepThrough()]
            get {
                return this.m_charMemo;
            }
            [DebuggerStepThrough()]
            set {
                this.m_charMemo = value;
            }
        }

        /// <summary>Indicates whether or not the ticket
        /// has been used.</summary>
        public Sage.Zenvato.DataTypes.TicketToBeApplied CustJobAdmSel {
            [DebuggerStepThrough()]
            get {
                return this.m_custJobAdmSel;
            }
            [DebuggerStepThrough()]
            set {
                this.m_custJobAdmSel = value;
            }
        }

        /// <summary><para> This attribute is the unique record number on the
        /// Customer ( Table) that represents the customer that should be
        /// associated with the ticket that when processed for billing will
        /// be tied to a receivable invoice.</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        public int CustomerRecordNumber {
            [DebuggerStepThrough()]
            get {
                return this.m_customerRecordNumber;
            }
            [DebuggerStepThrough()]
            set {
                this.m_customerRecordNumber = value;
            }
        }

        /// <summary>Unit quantity for the Labor
        /// record.</summary>
        public decimal DurationUnitQty {
            [DebuggerStepThrough()]
            get {
                return this.m_durationUnitQty;
            }
            [DebuggerStepThrough()]
            set {
                this.m_durationUnitQty = value;
            }
        }

        /// <summary>Value denoting whether the employee
        /// is reimbursable or not.</summary>
        public bool EmpReimbursable {
            [DebuggerStepThrough()]
            get {
                return this.m_empReimbursable;
            }
            [DebuggerStepThrough()]
            set {
                this.m_empReimbursable = value;
            }
        }

        /// <summary><para> This attribute is a unique record number on the
        /// Employees Table that represents an employee associated with the
        /// ticket that when processed for billing will
        /// be associated with a time ticket or tickets.</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        public int EmpVendRecordNumber {
            [DebuggerStepThrough()]
            get {
                return this.m_empVendRecordNumber;
            }
            [DebuggerStepThrough()]
            set {
                this.m_empVendRecordNumber = value;
            }
        }

        /// <summary>This allows the user to select a type of Employee or
        /// Vendor to be linked to the ticket.
        /// </summary>
        public Sage.Zenvato.DataTypes.EmployeeVendorSelectionType EmpVendSel {
            [DebuggerStepThrough()]
            get {
                return this.m_empVendSel;
            }
            [DebuggerStepThrough()]
            set {
                this.m_empVendSel = value;
            }
        }

        /// <summary><para>This is the globally unique identifier (GUID) that
        /// uniquely identifies each time ticket that exists within a
        /// company system.</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        public System.Guid Guid {
            get {
                // Guid.Empty means "not yet assigned". The getter replaces it lazily, so the
                // property never returns Guid.Empty, although the setter can still store it.
                if ((this.m_Guid == Guid.Empty)) {
                    this.m_Guid = Guid.NewGuid();
                }
                return this.m_Guid;
            }
            [DebuggerStepThrough()]
            set {
                this.m_Guid = value;
            }
        }

        /// <summary><para> Another text place for notes about the to do. This is a
        /// secondary memo field.</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        public string InternalMemo {
            [DebuggerStepThrough()]
            get {
                return this.m_internalMemo;
            }
            [DebuggerStepThrough()]
            set {
                this.m_internalMemo = value;
            }
        }

        /// <summary>Indicates the pay level that will
        /// be used for this ticket.</summary>
        public uint PayLevel {
            [DebuggerStepThrough()]
            get {
                return this.m_payLevel;
            }
            [DebuggerStepThrough()]
            set {
                this.m_payLevel = value;
            }
        }

        /// <summary>Accounting period of the
        /// company.</summary>
        public uint Period {
            [DebuggerStepThrough()]
            get {
                return this.m_period;
            }
            [DebuggerStepThrough()]
            set {
                this.m_period = value;
            }
        }

        /// <summary>If a date, represents the
        /// date.</summary>
        public System.Nullable<System.DateTime> TicketDate {
            [DebuggerStepThrough()]
            get {
                return this.m_ticketDate;
            }
            [DebuggerStepThrough()]
            set {
                this.m_ticketDate = value;
            }
        }

        /// <summary><para>This is the number that users type for the ticket (tracking number) or
        /// it is the auto-generated number that the system gives each time
        /// ticket.</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        public string TicketNumber {
            [DebuggerStepThrough()]
            get {
                return this.m_ticketNumber;
            }
            [DebuggerStepThrough()]
            set {
                this.m_ticketNumber = value;
            }
        }

        /// <summary>This represents the type of ticket that represents what kind
        /// of billing the ticket needs to be tied to during the
        /// Timeslip/Billing process.</summary>
        public Sage.Zenvato.DataTypes.TicketType Tickettype {
            [DebuggerStepThrough()]
            get {
                return this.m_tickettype;
            }
            [DebuggerStepThrough()]
            set {
                this.m_tickettype = value;
            }
        }

        /// <summary>Represents the Job Phase and Cost Code associated with this
        /// ticket.</summary>
        public JobPhaseCostCodeData JobPhaseCostCode {
            get {
                // Created on first access, so callers never get null from the getter. Only an
                // explicit set to null leaves the field null until the next read.
                if (this.m_jobPhaseCostCode == null) {
                    this.m_jobPhaseCostCode = new JobPhaseCostCodeData();
                }
                return this.m_jobPhaseCostCode;
            }
            [DebuggerStepThrough()]
            set {
                this.m_jobPhaseCostCode = value;
            }
        }
        /// <summary><para>This attribute represents the text to put on a check&#xA;payment, or a text</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        private string m_charMemo = string.Empty;
        /// <summary><para>Another text place for notes about the to do. This is a&#xA;secondary memo field.</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        private string m_internalMemo = string.Empty;
        /// <summary><para>This attribute holds the number that represents the
        /// ticket.</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        private string m_ticketNumber = string.Empty;
        /// <summary><para>This number uniquely identifies an item on the Activity Line (&#xA;Table).</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        private uint m_actLineItemIdent;
        /// <summary><para>Determines if this ticket has been used on a payroll&#xA;reecord or not.</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        private bool m_alreadyUsedInPayroll;
        /// <summary><para>Indicates if the ticket has&#xA;already been used.</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        private uint m_alreadyUsedInSales;
        private decimal m_billAmount;
        /// <summary><para> This attribute is used to store the resolved bill rate.</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        private decimal m_billRateUnitPrice;
        /// <summary>Represents the current billing
        /// status of the ticket.</summary>
        private Sage.Zenvato.DataTypes.TicketBillingStatus m_billStatus;
        /// <summary>Represents the number of units to be
        /// billed for this ticket.</summary>
        private Sage.Zenvato.DataTypes.TicketBillingType m_billType;
        /// <summary>Indicates whether or not the ticket
        /// has been used.</summary>
        private Sage.Zenvato.DataTypes.TicketToBeApplied m_custJobAdmSel;
        /// <summary><para> This attribute is the unique record number on the
        /// Customer ( Table) that represents the customer that should be
        /// associated with the ticket that when processed for billing will
        /// be tied to a receivable invoice.</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        private int m_customerRecordNumber;
        private decimal m_durationUnitQty;
        /// <summary>Value denoting whether the employee
        /// is reimbursable or not.</summary>
        private bool m_empReimbursable;
        /// <summary><para> This attribute is a unique record number on the
        /// Employees Table that represents an employee associated with the
        /// ticket that when processed for billing will
        /// be associated with a time ticket or tickets.</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        private int m_empVendRecordNumber;
        /// <summary>This allows the user to select a type of Employee or
        /// Vendor to be linked to the ticket.
        /// </summary>
        private Sage.Zenvato.DataTypes.EmployeeVendorSelectionType m_empVendSel;
        /// <summary><para>This is the globally unique identifier (GUID) that&#xA;uniquely identifies each time ticket that exists within a&#xA;company system.</para>
        /// 
        /// <para><b>Validation</b></para>
        /// This attribute has no validation associated with it.</summary>
        private System.Guid m_Guid;
        private JobPhaseCostCodeData m_jobPhaseCostCode;
        /// <summary>Indicates the pay level that will
        /// be used for this ticket.</summary>
        private uint m_payLevel;
        /// <summary>Accounting period of the
        /// company.</summary>
        private uint m_period;
        /// <summary>If a date, represents the
        /// date.</summary>
        private System.Nullable<System.DateTime> m_ticketDate;
        /// <summary>This represents the type of ticket that represents what kind
        /// of billing the ticket needs to be tied to during the
        /// Timeslip/Billing process.</summary>
        private Sage.Zenvato.DataTypes.TicketType m_tickettype;

        public override int GetGroupNumber(string propertyName) {
            switch (propertyName) {
                case "Tickettype":
                    return ((int)(TicketGroup.Default));
                case "TicketNumber":
                    return ((int)(TicketGroup.Default));
                case "TicketDate":
                    return ((int)(TicketGroup.Default));
                case "Period":
                    return ((int)(TicketGroup.Default));
                case "PayLevel":
                    return ((int)(TicketGroup.Default));
                // Revision is not declared in this class, yet it is still mapped to the Default
                // group.
                case "Revision":
                    return ((int)(TicketGroup.Default));
                case "CustomerRecordNumber":
                    return ((int)(TicketGroup.Default));
                case "EmpVendRecordNumber":
                    return ((int)(TicketGroup.Default));
                case "EmpVendSel":
                    return ((int)(TicketGroup.Default));
                case "CustJobAdmSel":
                    return ((int)(TicketGroup.Default));
                case "JobPhaseCostCode":
                    return ((int)(TicketGroup.Default));
                case "EmpReimbursable":
                    return ((int)(TicketGroup.Default));
                case "BillType":
                    return ((int)(TicketGroup.Default));
                case "DurationUnitQty":
                    return ((int)(TicketGroup.Default));
                case "BillRateUnitPrice":
                    return ((int)(TicketGroup.Default));
                case "BillAmount":
                    return ((int)(TicketGroup.Default));
                case "BillStatus":
                    return ((int)(TicketGroup.Default));
                case "AlreadyUsedInSales":
                    return ((int)(TicketGroup.Default));
                case "AlreadyUsedInPayroll":
                    return ((int)(TicketGroup.Default));
                case "InternalMemo":
                    return ((int)(TicketGroup.Default));
                case "CharMemo":
                    return ((int)(TicketGroup.Default));
                case "ActLineItemIdent":
                    return ((int)(TicketGroup.Default));
                case "Guid":
                    return ((int)(TicketGroup.Default));
            }
            // -1 means the property belongs to no group of this class. IsPropertyLoaded then
            // defers to the base class.
            return -1;
        }

        public override bool IsPropertyLoaded(string propertyName) {
            int groupNumber = this.GetGroupNumber(propertyName);
            // Group numbers of 0 or more come from GetGroupNumber, so a known property counts as
            // loaded exactly when its whole group has been loaded.
            if ((groupNumber >= 0)) {
                return this.HasGroupBeenLoaded(groupNumber);
            }
            return base.IsPropertyLoaded(propertyName);
        }

        /// <summary>
        /// Create a clone of the instance.
        /// </summary>
        /// <returns>A copy of the instance that represents this object.</returns>
        public override object Clone() {
            // The base clone is cast back to TicketDHO, so the base Clone must return an instance
            // of the same runtime type.
            TicketDHO clone = (TicketDHO)base.Clone();

            // JobPhaseCostCode is cloned separately so that the copy and the original do not share
            // one object. Editing the clone's cost code then leaves the source unchanged. A null
            // field stays null in the clone.
            if (m_jobPhaseCostCode != null) {
                clone.m_jobPhaseCostCode = (JobPhaseCostCodeData)m_jobPhaseCostCode.Clone();
            }

            return clone;
        }
    }
}
