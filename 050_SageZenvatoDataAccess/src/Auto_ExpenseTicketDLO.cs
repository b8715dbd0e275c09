using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Data;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess {
   /// <summary>
   /// This class contains the implementation of a Data Logic Object to manage Expense Ticket.
   /// </summary>
   public class ExpenseTicketDLO : TicketDLO {
      /// <summary>
      /// The field is volatile for the double-checked lock in Instance. Without it, a thread could
      /// see a reference to an object that is not yet fully constructed.
      /// </summary>
      private static volatile ExpenseTicketDLO s_DLO;
      static object s_syncRoot = new object();

      /// <summary>
      /// Overridden to return additional criteria to limit the results to just Expense Tickets
      /// (excludes Time Tickets).
      /// </summary>
      protected override String WhereFilter { get { return String.Format("\"{0}\" != {1}", 
            ColumnNameFromEnum(PropertyEnums.ExpenseTicketProperty.TicketType),
            (ushort)0); } }

      /// <summary>
      /// A Guid key looks up by GUID, and a string key by TicketNumber. Any other key type is
      /// logged and rejected.
      /// </summary>
      protected override String[] LookupKeyColumnNames(KeyInfoBase key)
      {
         String[] keyFields = null;
         if (key is KeyInfo<Guid>)
         {
            keyFields = new String[] { "GUID" };
         }
         else
         if (key is KeyInfo<string>)
         {
            keyFields = new String[] { "TicketNumber" };
         }
         else
         {
            // The error is logged before throwing, so the bad key type is recorded even if the
            // caller swallows the exception.
            Log.Error(LogFile.LogCategory.SqlCommand, "Bad key type given for ExpenseTicket");
            throw new ArgumentException("Unknown key type", "key");
         }
         return keyFields;
      }

      /// <summary>
      /// Gets a singleton instance of this class.
      /// </summary>
      public static ExpenseTicketDLO Instance {
         get {
            // The outer check skips the lock after first creation. The inner check prevents a
            // second instance when two threads race past the outer one.
            if (s_DLO == null) {
               lock (s_syncRoot) {
                  if (s_DLO == null) {
                     s_DLO = new ExpenseTicketDLO();
                  }
               }
            }

            return s_DLO;
         }
      }

      /// <summary>
      /// Protected Constructor.
      /// @see ExpenseTicketDLO::Instance
      /// </summary>
      protected ExpenseTicketDLO()
      {
      }

      /// <summary>
      /// Creates a new DHO object for the class ExpenseTicketDHO.
      /// This method overrides EntityDLO.CreateDHO.
      /// </summary>
      /// <returns>Returns a newly created DHO object.</returns>
      /// <seealso cref="EntityDLO::CreateDHO"/>
      public override EntityDHO CreateDHO()
      {
         return new ExpenseTicketDHO();
      }

      /// <summary>
      /// This method returns a native database column name corresponding to the specified property.
      /// This method overrides TicketDLO.ColumnNameFromEnum.
      /// </summary>
      /// <param name="value">Specifies a property whose database column name is to be found. Should be one of the PropertyEnums.ExpenseTicketProperty enum values.</param>
      /// <returns>Returns the database column name corresponding to the specified property.</returns>
      /// <seealso cref="TicketDLO::ColumnNameFromEnum(Enum)"/>
      public override string ColumnNameFromEnum(Enum value)
      {
         // An enum value without a case leaves this null, and the caller receives null rather than
         // an exception.
         String columnName = null;
         switch ((PropertyEnums.ExpenseTicketProperty)value) {
            case PropertyEnums.ExpenseTicketProperty.ActLineItemIdent:
               columnName = "ActLineItemIdent";
               break;
            case PropertyEnums.ExpenseTicketProperty.AlreadyUsedInPayroll:
               columnName = "AlreadyUsedInPayroll";
               break;
            case PropertyEnums.ExpenseTicketProperty.AlreadyUsedInSales:
               columnName = "AlreadyUsedInSales";
               break;
            case PropertyEnums.ExpenseTicketProperty.BillAmount:
               columnName = "BillAmount";
               break;
            case PropertyEnums.ExpenseTicketProperty.BillRateUnitPrice:
               columnName = "BillRateUnitPrice";
               break;
            case PropertyEnums.ExpenseTicketProperty.BillStatus:
               columnName = "BillStatus";
               break;
            case PropertyEnums.ExpenseTicketProperty.BillType:
               columnName = "BillType";
               break;
            case PropertyEnums.ExpenseTicketProperty.CharMemo:
               columnName = "CharMemo";
               break;
            case PropertyEnums.ExpenseTicketProperty.CustJobAdmSel:
               columnName = "CustJobAdmSel";
               break;
            case PropertyEnums.ExpenseTicketProperty.CustomerRecordNumber:
               columnName = "CustomerRecordNumber";
               break;
            case PropertyEnums.ExpenseTicketProperty.DurationUnitQty:
               columnName = "DurationUnitQty";
               break;
            case PropertyEnums.ExpenseTicketProperty.EmpReimbursable:
               columnName = "EmpReimbursable";
               break;
            case PropertyEnums.ExpenseTicketProperty.EmpVendRecordNumber:
               columnName = "EmpVendRecordNumber";
               break;
            case PropertyEnums.ExpenseTicketProperty.EmpVendSel:
               columnName = "EmpVendSel";
               break;
            case PropertyEnums.ExpenseTicketProperty.Guid:
               columnName = "GUID";
               break;
            case PropertyEnums.ExpenseTicketProperty.InternalMemo:
               columnName = "InternalMemo";
               break;
            case PropertyEnums.ExpenseTicketProperty.CostRecordNumber:
               columnName = "CostRecordNumber";
               break;
            case PropertyEnums.ExpenseTicketProperty.PhaseRecordNumber:
               columnName = "PhaseRecordNumber";
               break;
            case PropertyEnums.ExpenseTicketProperty.ProjectRecordNumber:
               columnName = "ProjectRecordNumber";
               break;
            case PropertyEnums.ExpenseTicketProperty.PayLevel:
               columnName = "PayLevel";
               break;
            case PropertyEnums.ExpenseTicketProperty.Period:
               columnName = "Period";
               break;
            case PropertyEnums.ExpenseTicketProperty.LastUpdateCounter:
               columnName = "LastUpdateCounter";
               break;
            case PropertyEnums.ExpenseTicketProperty.TicketDate:
               columnName = "TicketDate";
               break;
            case PropertyEnums.ExpenseTicketProperty.TicketNumber:
               columnName = "TicketNumber";
               break;
            case PropertyEnums.ExpenseTicketProperty.TicketType:
               columnName = "TicketType";
               break;
         }
         return columnName;
      }

      /// <summary>
      /// This method returns a native database column name corresponding to the specified property.
      /// This method overrides TicketDLO.ColumnNameFromProperty.
      /// </summary>
      /// <param name="propertyName">Specifies a property name whose database column name is to be found.</param>
      /// <returns>Returns the database column name corresponding to the specified property.</returns>
      /// <seealso cref="TicketDLO::ColumnNameFromProperty(String)"/>
      public override string ColumnNameFromProperty(string propertyName)
      {
         String columnName = null;
         // The match is an exact, case-sensitive string comparison. An unknown name returns null.
         switch (propertyName) {
            case "ActLineItemIdent":
               columnName = "ActLineItemIdent";
               break;
            case "AlreadyUsedInPayroll":
               columnName = "AlreadyUsedInPayroll";
               break;
            case "AlreadyUsedInSales":
               columnName = "AlreadyUsedInSales";
               break;
            case "BillAmount":
               columnName = "BillAmount";
               break;
            case "BillRateUnitPrice":
               columnName = "BillRateUnitPrice";
               break;
            case "BillStatus":
               columnName = "BillStatus";
               break;
            case "BillType":
               columnName = "BillType";
               break;
            case "CharMemo":
               columnName = "CharMemo";
               break;
            case "CustJobAdmSel":
               columnName = "CustJobAdmSel";
               break;
            case "CustomerRecordNumber":
               columnName = "CustomerRecordNumber";
               break;
            case "DurationUnitQty":
               columnName = "DurationUnitQty";
               break;
            case "EmpReimbursable":
               columnName = "EmpReimbursable";
               break;
            case "EmpVendRecordNumber":
               columnName = "EmpVendRecordNumber";
               break;
            case "EmpVendSel":
               columnName = "EmpVendSel";
               break;
            case "Guid":
               columnName = "GUID";
               break;
            case "InternalMemo":
               columnName = "InternalMemo";
               break;
            // The three JobPhaseCostCode_ names map one part of the combined job/phase/cost code
            // to its own record-number column.
            case "JobPhaseCostCode_CostCodeNumber":
               columnName = "CostRecordNumber";
               break;
            case "JobPhaseCostCode_PhaseNumber":
               columnName = "PhaseRecordNumber";
               break;
            case "JobPhaseCostCode_JobNumber":
               columnName = "ProjectRecordNumber";
               break;
            case "PayLevel":
               columnName = "PayLevel";
               break;
            case "Period":
               columnName = "Period";
               break;
            // The Revision property is stored in the LastUpdateCounter column.
            case "Revision":
               columnName = "LastUpdateCounter";
               break;
            case "TicketDate":
               columnName = "TicketDate";
               break;
            case "TicketNumber":
               columnName = "TicketNumber";
               break;
            // The key must be spelled exactly "Tickettype" to match; "TicketType" falls through
            // and returns null.
            case "Tickettype":
               columnName = "TicketType";
               break;
         }
         return columnName;
      }

      /// <summary>
      /// Adds a value parameter to the given command.
      /// This method overrides TicketDLO.AppendValueParameter.
      /// </summary>
      /// <param name="command">The command to use when appending the parameter.</param>
      /// <param name="parameterName">The name of the parameter to append.</param>
      /// <param name="sortOrder">Specifies the field name to create.</param>
      /// <param name="dho">The DHO containing the value to append.</param>
      /// <exception cref="System.InvalidCastException">This method will throw an exception while casting between different type of objects.</exception>
      /// <seealso cref="TicketDLO::AppendValueParameter"/>
      protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
      {
         // The cast throws InvalidCastException if the DHO is not an ExpenseTicketDHO.
         ExpenseTicketDHO ExpenseTicketDHO = (ExpenseTicketDHO)dho;
         IDbDataParameter parameter = command.CreateParameter();
         switch ((PropertyEnums.ExpenseTicketProperty)sortOrder.Property) {
            case PropertyEnums.ExpenseTicketProperty.ActLineItemIdent:
               parameter.Value = ExpenseTicketDHO.ActLineItemIdent;
               parameter.DbType = DbType.Int32;
               break;
            case PropertyEnums.ExpenseTicketProperty.AlreadyUsedInPayroll:
               parameter.Value = ExpenseTicketDHO.AlreadyUsedInPayroll;
               parameter.DbType = DbType.Byte;
               break;
            case PropertyEnums.ExpenseTicketProperty.AlreadyUsedInSales:
               parameter.Value = ExpenseTicketDHO.AlreadyUsedInSales;
               parameter.DbType = DbType.Int32;
               break;
            case PropertyEnums.ExpenseTicketProperty.BillAmount:
               parameter.Value = ExpenseTicketDHO.BillAmount;
               parameter.DbType = DbType.Decimal;
               // Precision 39 with scale 19 leaves 20 digits before the decimal point and 19 after
               // it.
               parameter.Precision = 39;
               parameter.Scale = 19;
               break;
            case PropertyEnums.ExpenseTicketProperty.BillRateUnitPrice:
               parameter.Value = ExpenseTicketDHO.BillRateUnitPrice;
               parameter.DbType = DbType.Decimal;
               parameter.Precision = 39;
               parameter.Scale = 19;
               break;
            case PropertyEnums.ExpenseTicketProperty.BillStatus:
               parameter.Value = ExpenseTicketDHO.BillStatus;
               parameter.DbType = DbType.UInt16;
               break;
            case PropertyEnums.ExpenseTicketProperty.BillType:
               parameter.Value = ExpenseTicketDHO.BillType;
               parameter.DbType = DbType.UInt16;
               break;
            case PropertyEnums.ExpenseTicketProperty.CharMemo:
               parameter.Value = ExpenseTicketDHO.CharMemo;
               parameter.DbType = DbType.String;
               parameter.Size = 2000;
               break;
            case PropertyEnums.ExpenseTicketProperty.CustJobAdmSel:
               parameter.Value = ExpenseTicketDHO.CustJobAdmSel;
               parameter.DbType = DbType.UInt16;
               break;
            case PropertyEnums.ExpenseTicketProperty.CustomerRecordNumber:
               parameter.Value = ExpenseTicketDHO.CustomerRecordNumber;
               parameter.DbType = DbType.Int32;
               break;
            case PropertyEnums.ExpenseTicketProperty.DurationUnitQty:
               parameter.Value = ExpenseTicketDHO.DurationUnitQty;
               parameter.DbType = DbType.Decimal;
               parameter.Precision = 39;
               parameter.Scale = 19;
               break;
            case PropertyEnums.ExpenseTicketProperty.EmpReimbursable:
               parameter.Value = ExpenseTicketDHO.EmpReimbursable;
               parameter.DbType = DbType.Byte;
               break;
            case PropertyEnums.ExpenseTicketProperty.EmpVendRecordNumber:
               parameter.Value = ExpenseTicketDHO.EmpVendRecordNumber;
               parameter.DbType = DbType.Int32;
               break;
            case PropertyEnums.ExpenseTicketProperty.EmpVendSel:
               parameter.Value = ExpenseTicketDHO.EmpVendSel;
               parameter.DbType = DbType.UInt16;
               break;
            case PropertyEnums.ExpenseTicketProperty.Guid:
               parameter.Value = ExpenseTicketDHO.Guid.ToByteArray();
               parameter.DbType = DbType.Binary;
               parameter.Size = 16;
               break;
            case PropertyEnums.ExpenseTicketProperty.InternalMemo:
               parameter.Value = ExpenseTicketDHO.InternalMemo;
               parameter.DbType = DbType.String;
               parameter.Size = 160;
               break;
            case PropertyEnums.ExpenseTicketProperty.CostRecordNumber:
               // The three record-number cases read from JobPhaseCostCode, so that object must be
               // set on the DHO.
               parameter.Value = ExpenseTicketDHO.JobPhaseCostCode.CostCodeNumber;
               parameter.DbType = DbType.Int32;
               break;
            case PropertyEnums.ExpenseTicketProperty.PhaseRecordNumber:
               parameter.Value = ExpenseTicketDHO.JobPhaseCostCode.PhaseNumber;
               parameter.DbType = DbType.Int32;
               break;
            case PropertyEnums.ExpenseTicketProperty.ProjectRecordNumber:
               parameter.Value = ExpenseTicketDHO.JobPhaseCostCode.JobNumber;
               parameter.DbType = DbType.Int32;
               break;
            case PropertyEnums.ExpenseTicketProperty.PayLevel:
               parameter.Value = ExpenseTicketDHO.PayLevel;
               parameter.DbType = DbType.UInt16;
               break;
            case PropertyEnums.ExpenseTicketProperty.Period:
               parameter.Value = ExpenseTicketDHO.Period;
               parameter.DbType = DbType.UInt16;
               break;
            case PropertyEnums.ExpenseTicketProperty.LastUpdateCounter:
               // The LastUpdateCounter property is fed from the DHO's Revision.
               parameter.Value = ExpenseTicketDHO.Revision;
               parameter.DbType = DbType.UInt32;
               break;
            case PropertyEnums.ExpenseTicketProperty.TicketDate:
               parameter.Value = ExpenseTicketDHO.TicketDate;
               parameter.DbType = DbType.Date;
               break;
            case PropertyEnums.ExpenseTicketProperty.TicketNumber:
               parameter.Value = ExpenseTicketDHO.TicketNumber;
               parameter.DbType = DbType.String;
               parameter.Size = 20;
               break;
            case PropertyEnums.ExpenseTicketProperty.TicketType:
               // TicketType is fed from the DHO property spelled Tickettype.
               parameter.Value = ExpenseTicketDHO.Tickettype;
               parameter.DbType = DbType.UInt16;
               break;
            // An unlisted property throws before the parameter is named or added, so the command
            // is left unchanged.
            default:
               throw new InvalidCastException("Unknown property given.");
         }
         // The name is set and the parameter is added only after a known property has filled in
         // its value and type.
         parameter.ParameterName = parameterName;
         command.Parameters.Add(parameter);
         return parameter;
      }
   }

   /// <summary>
   /// This class contains the implementation of a DHO to manage AI Doc Transaction.
   /// </summary>
   [Serializable()]
   public class AIDocTransactionDHO : ZenvatoDHO {
      
      private Guid m_guid;
      private Guid m_orchestrationId;
      private Guid m_journalGuid;
      private short m_status;
      /// <summary>
      /// FileName starts as an empty string rather than null, so a new DHO binds an empty string to
      /// :FileName.
      /// </summary>
      private string m_fileName = string.Empty;

      /// <summary>
      /// Creates an instance of AIDocTransaction.
      /// </summary>
      public AIDocTransactionDHO() { }

      /// <summary>
      /// Gets a key object that identifies this DHO.
      /// This property overrides EntityDHO.Key.
      /// </summary>
      /// <seealso cref="EntityDHO::Key"/>
      public override KeyInfoBase Key { get { return new KeyInfo<Guid>(Guid); } }

      /// <summary>
      /// Gets or sets member values.
      /// </summary>
      public Guid Guid {
         // Reading the property mutates the DHO: the first read of an empty GUID generates one and
         // keeps it. Later reads, including Key, return the same value. Loading a row overwrites
         // it with the stored GUID.
         get {
             // We know that we have an empty GUID if we are here and
             // we will need to generate a new GUID.
             if (m_guid == System.Guid.Empty)
             {
                m_guid = System.Guid.NewGuid();                 
             }
             return m_guid;
         }
         set { m_guid = value; }
      }

      /// <summary>
      /// Gets or sets member values.
      /// </summary>
      public Guid OrchestrationId {
         get { return m_orchestrationId; }
         set { m_orchestrationId = value; }
      }

      /// <summary>
      /// Gets or sets member values.
      /// </summary>
      public Guid JournalGuid {
         get { return m_journalGuid; }
         set { m_journalGuid = value; }
      }

      /// <summary>
      /// Gets or sets member values.
      /// </summary>
      public short Status {
         get { return m_status; }
         set { m_status = value; }
      }

      /// <summary>
      /// Gets or sets member values.
      /// </summary>
      public string FileName {
         get { return m_fileName; }
         set { m_fileName = value; }
      }

      /// <summary>
      /// Gets the group that the specified property belongs to.
      /// This method overrides ZenvatoDHO.GetGroupNumber.
      /// </summary>
      /// <param name="propertyName">The property to test.</param>
      /// <returns>
      /// Returns the group that the specified property belongs to; or -1 if the property is invalid.
      /// If the property belongs to the base class, then the result of the base class is returned.
      /// If the specified property is an extended property,
      /// then the result of the extended property's DHO is returned.
      /// </returns>
      /// <seealso cref="ZenvatoDHO::GetGroupNumber"/>
      public override int GetGroupNumber(string propertyName)
      {
         // All six properties, Revision included, belong to group 0, the only group this DHO has.
         // Any other name gives -1.
         if (propertyName == "Guid" || propertyName == "OrchestrationId" || propertyName == "JournalGuid" || propertyName == "Status" || propertyName == "FileName" || propertyName == "Revision") return 0;

         return -1;
      }

      /// <summary>
      /// This method returns whether a property's value has been loaded
      /// for this DHO.
      /// This method overrides ZenvatoDHO.IsPropertyLoaded.
      /// </summary>
      /// <param name="propertyName">The property to check.</param>
      /// <returns>
      /// Returns true iff the value has been loaded; otherwise returns false.
      /// If the property belongs to the base class, then the result of the base class is returned.
      /// If the specified property is an extended property,
      /// then the result of the extended property's DHO is returned.
      /// </returns>
      /// <seealso cref="ZenvatoDHO::IsPropertyLoaded(String)"/>
      public override bool IsPropertyLoaded(string propertyName)
      {
         // A name outside group 0 gives -1 and is passed to the base class to decide.
         int group = GetGroupNumber(propertyName);

         if (group >= 0) return HasGroupBeenLoaded(group);

         return base.IsPropertyLoaded(propertyName);
      }


      /// <summary>
      /// This method makes a copy of itself and returns it.
      /// This method overrides ZenvatoDHO.Clone.
      /// </summary>
      /// <returns>Returns a copy of DHO.</returns>
      /// <seealso cref="ZenvatoDHO::Clone"/>
      public override object Clone()
      {
         // The copy adds nothing beyond what the base Clone produces.
         AIDocTransactionDHO clone = (AIDocTransactionDHO)base.Clone();

         return clone;
      }
   }

   /// <summary>
   /// This class contains the implementation of a Data Logic Object to manage AI Doc Transaction.
   /// </summary>
   public class AIDocTransactionDLO : ZenvatoDLO {
      /// <summary>
      /// This is the lock object for the double-checked creation in Instance.
      /// </summary>
      static object s_syncRoot = new object();

      /// <summary>
      /// Protected Constructor.
      /// @see AIDocTransactionDLO::Instance
      /// </summary>
      protected AIDocTransactionDLO() { }

      /// <summary>
      /// Get the name of the table associated with this DLO.
      /// This property overrides EntityDLO.TableName.
      /// </summary>
      /// <seealso cref="EntityDLO::TableName"/>
      public override String TableName { get { return "AIDocTransaction"; } }
       

      /// <summary>
      /// Gets the revision column name. This corresponds to the table named by TableName.
      /// This property overrides EntityDLO.RevisionColumnNames.
      /// </summary>
      /// <seealso cref="EntityDLO::RevisionColumnNames"/>
      public override String RevisionColumnNames { get { return "LastUpdateCounter"; } }

      /// <summary>
      /// Creates a new DHO object for the class AIDocTransactionDHO.
      /// This method overrides EntityDLO.CreateDHO.
      /// </summary>
      /// <returns>Returns a newly created DHO object.</returns>
      /// <seealso cref="EntityDLO::CreateDHO"/>
      public override EntityDHO CreateDHO()
      {
         return new AIDocTransactionDHO();
      }

      /// <summary>
      /// This method returns a native database column name corresponding to the specified property.
      /// This method overrides ZenvatoDLO.ColumnNameFromEnum.
      /// </summary>
      /// <param name="value">Specifies a property whose database column name is to be found. Should be one of the PropertyEnums.AIDocTransactionProperty enum values.</param>
      /// <returns>Returns the database column name corresponding to the specified property.</returns>
      /// <seealso cref="ZenvatoDLO::ColumnNameFromEnum(Enum)"/>
      public override String ColumnNameFromEnum(Enum value)
      {
         String columnName = null;
         switch ((PropertyEnums.AIDocTransactionProperty)value) {
            case PropertyEnums.AIDocTransactionProperty.Guid:
               columnName = "GUID";
               break;
            case PropertyEnums.AIDocTransactionProperty.OrchestrationId:
               columnName = "OrchestrationId";
               break;
            case PropertyEnums.AIDocTransactionProperty.JournalGuid:
               // The JournalGuid property is stored in the Journal_GUID column.
               columnName = "Journal_GUID";
               break;
            case PropertyEnums.AIDocTransactionProperty.Status:
               columnName = "Status";
               break;
            case PropertyEnums.AIDocTransactionProperty.FileName:
               columnName = "FileName";
               break;
            case PropertyEnums.AIDocTransactionProperty.Revision:
               columnName = "LastUpdateCounter";
               break;
         }
         return columnName;
      }

      /// <summary>
      /// This method returns a native database column name corresponding to the specified property.
      /// This method overrides ZenvatoDLO.ColumnNameFromProperty.
      /// </summary>
      /// <param name="propertyName">Specifies a property name whose database column name is to be found.</param>
      /// <returns>Returns the database column name corresponding to the specified property.</returns>
      /// <seealso cref="ZenvatoDLO::ColumnNameFromProperty(String)"/>
      public override String ColumnNameFromProperty(String propertyName)
      {
         String columnName = null;
         switch (propertyName) {
            case "Guid":
               columnName = "GUID";
               break;
            case "OrchestrationId":
               columnName = "OrchestrationId";
               break;
            case "JournalGuid":
               columnName = "Journal_GUID";
               break;
            case "Status":
               columnName = "Status";
               break;
            case "FileName":
               columnName = "FileName";
               break;
            case "Revision":
               columnName = "LastUpdateCounter";
               break;
         }
         return columnName;
      }

      /// <summary>
      /// Adds a value parameter to the given command.
      /// This method overrides ZenvatoDLO.AppendValueParameter.
      /// </summary>
      /// <param name="command">The command to use when appending the parameter.</param>
      /// <param name="parameterName">The name of the parameter to append.</param>
      /// <param name="sortOrder">Specifies the field name to create.</param>
      /// <param name="dho">The DHO containing the value to append.</param>
      /// <exception cref="System.InvalidCastException">This method will throw an exception while casting between different type of objects.</exception>
      /// <seealso cref="ZenvatoDLO::AppendValueParameter"/>
      protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
      {
         // The cast throws InvalidCastException if the DHO is not an AIDocTransactionDHO.
         AIDocTransactionDHO AIDocTransactionDHO = (AIDocTransactionDHO)dho;
         IDbDataParameter parameter = command.CreateParameter();
         switch ((PropertyEnums.AIDocTransactionProperty)sortOrder.Property) {
            case PropertyEnums.AIDocTransactionProperty.Guid:
               parameter.Value = AIDocTransactionDHO.Guid.ToByteArray();
               parameter.DbType = DbType.Binary;
               parameter.Size = 16;
               break;
            case PropertyEnums.AIDocTransactionProperty.OrchestrationId:
               parameter.Value = AIDocTransactionDHO.OrchestrationId.ToByteArray();
               parameter.DbType = DbType.Binary;
               parameter.Size = 16;
               break;
            case PropertyEnums.AIDocTransactionProperty.JournalGuid:
               parameter.Value = AIDocTransactionDHO.JournalGuid.ToByteArray();
               parameter.DbType = DbType.Binary;
               parameter.Size = 16;
               break;
            case PropertyEnums.AIDocTransactionProperty.Status:
               parameter.Value = AIDocTransactionDHO.Status;
               parameter.DbType = DbType.Int16;
               break;
            case PropertyEnums.AIDocTransactionProperty.FileName:
               parameter.Value = AIDocTransactionDHO.FileName;
               parameter.DbType = DbType.String;
               // FileName values are bound with a size of 255.
               parameter.Size = 255;
               break;
            case PropertyEnums.AIDocTransactionProperty.Revision:
               parameter.Value = AIDocTransactionDHO.Revision;
               parameter.DbType = DbType.UInt32;
               break;
            // As with ExpenseTicketDLO, an unknown property throws before anything is added to the
            // command.
            default:
               throw new InvalidCastException("Unknown property given.");
         }
         parameter.ParameterName = parameterName;
         command.Parameters.Add(parameter);
         return parameter;
      }

      /// <summary>
      /// Return the key column names for looking up the record for a key.
      /// This method overrides ZenvatoDLO.LookupKeyColumnNames.
      /// </summary>
      /// <param name="key">The key whose records are requested.</param>
      /// <returns>Returns a string array of key column names.</returns>
      /// <exception cref="ArgumentException">This method will throw an exception if the key is unknown.</exception>
      /// <seealso cref="ZenvatoDLO::LookupKeyColumnNames(KeyInfoBase)"/>
      protected override String[] LookupKeyColumnNames(KeyInfoBase key)
      {
         // Only GUID keys are accepted for this table. A KeyInfo of any other type, including int
         // or string, throws.
         String[] keyFields = null;
         if (key is KeyInfo<Guid>) {
            keyFields = new String[] { "GUID" };
         }
         else {
            Log.Error(LogFile.LogCategory.SqlCommand, "Bad key type given for AIDocTransaction");
            throw new ArgumentException("Unknown key type", "key");
         }
         return keyFields;
      }

      /// <summary>
      /// This method loads the specified group into the specified DHO.
      /// This method overrides ZenvatoDLO.FillDHOFromReader.
      /// </summary>
      /// <param name="groupNumber">Specifies the group to load.</param>
      /// <param name="record">Specifies the data record to get field values from.</param>
      /// <param name="baseDHO">Specifies the DHO to load values into.</param>
      /// <param name="currentColumn">The current column to use to get field values.
      ///         After the method is done, this will point at the next column.</param>
      /// <exception cref="ApplicationException">This method will throw an exception if the specified group is not supported.</exception>
      /// <seealso cref="ZenvatoDLO::FillDHOFromReader(Int32, IDataRecord, EntityDHO, Int32&)"/>
      protected override void FillDHOFromReader(int groupNumber, IDataRecord record, EntityDHO baseDHO, ref int currentColumn)
      {
         // The base class reads its own columns first and advances currentColumn past them.
         // Reading this class's columns starts after that.
         base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
         AIDocTransactionDHO dho = (AIDocTransactionDHO)baseDHO;
         // Group 0 is the only group, and every other number throws.
         if (groupNumber == 0)
         {
            // These reads are positional. They must follow the column order in
            // SelectFieldsForGroup exactly: GUID, OrchestrationId, Journal_GUID, Status, FileName,
            // LastUpdateCounter.
            dho.Guid = GetGuid(record, currentColumn++);
            dho.OrchestrationId = GetGuid(record, currentColumn++);
            dho.JournalGuid = GetGuid(record, currentColumn++);
            dho.Status = GetInt16(record, currentColumn++);
            dho.FileName = GetString(record, currentColumn++);
            dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
            // The DHO is marked unchanged after loading, so the values just read are not treated
            // as edits.
            dho.IsUnchanged = true;
         } else {
            throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
               groupNumber.ToString(), GetType().Name));
         }
      }

      /// <summary>
      /// This method builds a list of fields for a SELECT statement for the specified group.
      /// This method overrides ZenvatoDLO.SelectFieldsForGroup.
      /// </summary>
      /// <param name="groupNumber">Specifies the group to build the SELECT statement for.</param>
      /// <returns>Returns the generated fields list as a string.</returns>
      /// <seealso cref="ZenvatoDLO::SelectFieldsForGroup(Int32)"/>
      protected override string SelectFieldsForGroup(int groupNumber)
      {
         // The base columns come first in the SELECT list, matching the order in which
         // FillDHOFromReader consumes them.
         string fields = base.SelectFieldsForGroup(groupNumber);

         // The separator is added only when the base returned columns, so an empty base gives no
         // leading comma.
         if (!string.IsNullOrEmpty(fields)) fields += ", ";
         if (groupNumber == 0)
         {
            // This order is relied on by FillDHOFromReader and must change together with it.
            fields += "\"GUID\", \"OrchestrationId\", \"Journal_GUID\", \"Status\", \"FileName\", \"LastUpdateCounter\"";
         }
         else
         {
            throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
               groupNumber.ToString(), GetType().Name));
         }
         return fields;
      }

      /// <summary>
      /// This method adds the parameters for the INSERT statement for the specified DHO.
      /// This method overrides ZenvatoDLO.AddInsertCommandParametersForDHO.
      /// </summary>
      /// <param name="baseDHO">Specifies the DHO to insert.</param>
      /// <param name="command">The command to add parameters to.</param>
      /// <param name="dbOperation">Contains the context information for this UPDATE.</param>
      /// <param name="isReusingCmd">Specifies whether the given command was reused from
      ///       a command with the same text.</param>
      /// <seealso cref="ZenvatoDLO::AddInsertCommandParametersForDHO(EntityDHO, IDbCommand, DbOperationContext, Boolean)"/>
      protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
      {
         base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);
         IDbDataParameter parameter;
         AIDocTransactionDHO dho = (AIDocTransactionDHO)baseDHO;
         // Reading dho.Guid here assigns a fresh GUID if none was set, so a new record is inserted
         // with a generated key.
         parameter = AddGuidParameter(command, isReusingCmd, ":GUID", dho.Guid);
         parameter = AddGuidParameter(command, isReusingCmd, ":OrchestrationId", dho.OrchestrationId);
         parameter = AddGuidParameter(command, isReusingCmd, ":Journal_GUID", dho.JournalGuid);
         parameter = AddParameter(command, isReusingCmd, ":Status", DbType.Int16, dho.Status);
         parameter = AddParameter(command, isReusingCmd, ":FileName", DbType.String, dho.FileName);
         // An insert stores the in-memory revision plus one, because no "?+1" runs on insert. A
         // new DHO at revision 0 is written with counter 1.
         parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber + 1);
      }

      /// <summary>
      /// This method adds the parameters for the UPDATE statement for the specified DHO.
      /// This method overrides ZenvatoDLO.AddUpdateCommandParametersForDHO.
      /// </summary>
      /// <param name="groupNumber">Specifies the group to update.</param>
      /// <param name="baseDHO">Specifies the DHO to update.</param>
      /// <param name="command">The command to add parameters to.</param>
      /// <param name="dbOperation">Contains the context information for this UPDATE.</param>
      /// <param name="isReusingCmd">Specifies whether the given command was reused from
      ///       a command with the same text.</param>
      /// <seealso cref="ZenvatoDLO::AddUpdateCommandParametersForDHO(Int32, EntityDHO, IDbCommand, DbOperationContext, Boolean)"/>
      protected override void AddUpdateCommandParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
      {
         base.AddUpdateCommandParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
         IDbDataParameter parameter;
         AIDocTransactionDHO dho = (AIDocTransactionDHO)baseDHO;
         // Only group 0 can be updated. The base parameters are already added when this check
         // runs.
         if (groupNumber == 0) {
            parameter = AddGuidParameter(command, isReusingCmd, ":GUID", dho.Guid);
            parameter = AddGuidParameter(command, isReusingCmd, ":OrchestrationId", dho.OrchestrationId);
            parameter = AddGuidParameter(command, isReusingCmd, ":Journal_GUID", dho.JournalGuid);
            parameter = AddParameter(command, isReusingCmd, ":Status", DbType.Int16, dho.Status);
            parameter = AddParameter(command, isReusingCmd, ":FileName", DbType.String, dho.FileName);
            // This passes the revision that was read, not an incremented one, because the SET
            // clause appends "+1" to this placeholder.
            parameter = AddParameter(command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber);
         } else {
            throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
               groupNumber.ToString(), GetType().Name));
         }
      }

      /// <summary>
      /// This method adds the parameters for the WHERE clause in an UPDATE statement for the specified DHO.
      /// This method overrides ZenvatoDLO.AddUpdateWhereParametersForDHO.
      /// </summary>
      /// <param name="groupNumber">Specifies the group to update.</param>
      /// <param name="baseDHO">Specifies the DHO for whose record the UPDATE is being constructed.</param>
      /// <param name="command">The command to add parameters to.</param>
      /// <param name="dbOperation">Contains the context information for this UPDATE.</param>
      /// <param name="isReusingCmd">Specifies whether the given command was reused from
      ///       a command with the same text.</param>
      /// <seealso cref="ZenvatoDLO::AddUpdateWhereParametersForDHO(Int32, EntityDHO, IDbCommand, DbOperationContext, Boolean)"/>
      protected override void AddUpdateWhereParametersForDHO(int groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, bool isReusingCmd)
      {
         base.AddUpdateWhereParametersForDHO(groupNumber, baseDHO, command, dbOperation, isReusingCmd);
         IDbDataParameter parameter;
         AIDocTransactionDHO dho = (AIDocTransactionDHO)baseDHO;
         // The GUID must be added before the counter to line up with the positional "GUID = ? AND
         // LastUpdateCounter = ?" in GetWhereClause.
         parameter = AddGuidParameter(command, isReusingCmd, ":WhGUID", dho.Guid);
         uint whereLastUpdateCounter = dho.MyRevision.RevisionNumber;
         // Group 0 is compared against the stored revision as it is. Any later group expects the
         // counter to be one higher already, because updating an earlier group in the same save
         // has raised it. For example, with revision 7, group 0 matches 7 and group 1 would match
         // 8.
         if (0 < groupNumber) whereLastUpdateCounter += 1;
         parameter = AddParameter(command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, whereLastUpdateCounter);
      }

      /// <summary>
      /// This method builds the list of fields for an UPDATE statement for the specified group only.
      /// This method overrides ZenvatoDLO.GetUpdateColumnsForGroup.
      /// </summary>
      /// <param name="groupNumber">Specifies the group to build the UPDATE statement for.</param>
      /// <returns>Returns the group columns part of an UPDATE statement, such as "Col=?, Col2='xyz'".</returns>
      /// <seealso cref="ZenvatoDLO::GetUpdateColumnsForGroup(Int32)"/>
      protected override string GetUpdateColumnsForGroup(int groupNumber)
      {
         // The base SET columns come first. A separator follows only if the base returned
         // something.
         string fields = base.GetUpdateColumnsForGroup(groupNumber);

         if (!string.IsNullOrEmpty(fields)) fields += ", ";
         if (groupNumber == 0)
         {
            // The counter parameter carries the revision that was read, and the database adds one
            // itself. Together with the WHERE clause on the counter, a row changed by someone else
            // since it was read matches nothing. For example, a DHO read at 7 writes 8, but only
            // if the row still holds 7.
            fields += "\"GUID\" = ?, \"OrchestrationId\" = ?, \"Journal_GUID\" = ?, \"Status\" = ?, \"FileName\" = ?, \"LastUpdateCounter\" = ?+1";
         }
         else
         {
            throw new ApplicationException(string.Format("Group {0} is not supported by {1}.",
               groupNumber.ToString(), GetType().Name));
         }
         return fields;
      }

      /// <summary>
      /// This method returns the base WHERE clause for the current query/update.
      /// This method overrides ZenvatoDLO.GetWhereClause.
      /// </summary>
      /// <returns>Returns the base WHERE clause for the current query or update.  The caller must qualify this clause.</returns>
      /// <seealso cref="ZenvatoDLO::GetWhereClause()"/>
      protected override string GetWhereClause()
      {
         string baseClause = base.GetWhereClause();
         // The placeholders are positional "?". AddUpdateWhereParametersForDHO must therefore add
         // :WhGUID before :WhLastUpdateCounter, in the same order as these columns.
         string clause = "\"GUID\" = ? AND \"LastUpdateCounter\" = ?";
         if (string.IsNullOrEmpty(baseClause)) {
            baseClause = clause;
         } else {
            // The base clause is wrapped in parentheses so that any OR inside it cannot bind
            // across the added AND.
            baseClause = string.Format("({0}) AND ({1})", baseClause, clause);
         }
         return baseClause;
      }

      /// <summary>
      /// The field is volatile so that a thread skipping the lock sees a fully constructed
      /// instance.
      /// </summary>
      private static volatile AIDocTransactionDLO s_DLO;

      /// <summary>
      /// Gets a singleton instance of this class.
      /// </summary>
      public static AIDocTransactionDLO Instance {
         get {
            // The first check avoids taking the lock once the instance exists. The second check,
            // inside the lock, stops two threads that both saw null from creating two instances.
            if (s_DLO == null) {
               lock (s_syncRoot) {
                  if (s_DLO == null) {
                     s_DLO = new AIDocTransactionDLO();
                  }
               }
            }

            return s_DLO;
         }
      }
   }

   /// <summary>
   /// This class contains the implementation of a DHO to manage AI Doc Vendor Sync.
   /// </summary>
   [Serializable()]
   public class AIDocVendorSyncDHO : ZenvatoDHO {
      
      private int m_recordNumber;
      private Guid m_vendorGuid;
      private short m_lastUploadStatus;

      /// <summary>
      /// Creates an instance of AIDocVendorSync.
      /// </summary>
      public AIDocVendorSyncDHO() { }

      /// <summary>
      /// Gets a key object that identifies this DHO.
      /// This property overrides EntityDHO.Key.
      /// </summary>
      /// <seealso cref="EntityDHO::Key"/>
      public override KeyInfoBase Key { get { return new KeyInfo<int>(RecordNumber); } }

      /// <summary>
      /// Gets or sets member values.
      /// </summary>
      public int RecordNumber {
         get { return m_recordNumber; }
         set { m_recordNumber = value; }
      }

      /// <summary>
      /// Gets or sets member values.
      /// </summary>
      public Guid VendorGuid {
         get { return m_vendorGuid; }
         set { m_vendorGuid = value; }
      }

      /// <summary>
      /// Gets or sets member values.
      /// </summary>
      public short LastUploadStatus {
         get { return m_lastUploadStatus; }
         set { m_lastUploadStatus = value; }
      }

      /// <summary>
      /// Gets the group that the specified property belongs to.
      /// This method overrides ZenvatoDHO.GetGroupNumber.
      /// </summary>
      /// <param name="propertyName">The property to test.</param>
      /// <returns>
      /// Returns the group that the specified property belongs to; or -1 if the property is invalid.
      /// If the property belongs to the base class, then the result of the base class is returned.
      /// If the specified property is an extended property,
      /// then the result of the extended property's DHO is returned.
      /// </returns>
      /// <seealso cref="ZenvatoDHO::GetGroupNumber"/>
      public override int GetGroupNumber(string propertyName)
      {
         // All four properties, Revision included, belong to group 0. Any other name gives -1,
         // which defers to the base class.
         if (propertyName == "RecordNumber" || propertyName == "VendorGuid" || propertyName == "LastUploadStatus" || propertyName == "Revision") return 0;

         return -1;
      }

      /// <summary>
      /// This method returns whether a property's value has been loaded
      /// for this DHO.
      /// This method overrides ZenvatoDHO.IsPropertyLoaded.
      /// </summary>
      /// <param name="propertyName">The property to check.</param>
      /// <returns>
      /// Returns true iff the value has been loaded; otherwise returns false.
      /// If the property belongs to the base class, then the result of the base class is returned.
      /// If the specified property is an extended property,
      /// then the result of the extended property's DHO is returned.
      /// </returns>
      /// <seealso cref="ZenvatoDHO::IsPropertyLoaded(String)"/>
      public override bool IsPropertyLoaded(string propertyName)
      {
         int group = GetGroupNumber(propertyName);

         if (group >= 0) return HasGroupBeenLoaded(group);

         return base.IsPropertyLoaded(propertyName);
      }


      /// <summary>
      /// This method makes a copy of itself and returns it.
      /// This method overrides ZenvatoDHO.Clone.
      /// </summary>
      /// <returns>Returns a copy of DHO.</returns>
      /// <seealso cref="ZenvatoDHO::Clone"/>
      public override object Clone()
      {
         AIDocVendorSyncDHO clone = (AIDocVendorSyncDHO)base.Clone();

         return clone;
      }
   }
}
