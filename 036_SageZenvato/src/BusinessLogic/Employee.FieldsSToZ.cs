/*
 * Exposes employee record fields (payroll, tax, retirement-plan and leave values) as properties
 * that read from and write to the data holder returned by MyDHO. Each setter does nothing when the
 * value is unchanged, and otherwise wraps the write in PrePropertySet and PostPropertySet calls
 * keyed by the property name. The related Supervisor and SpecialFields objects are built lazily on
 * first access and cached in fields. The lifecycle overrides (save, accept, reject, delete,
 * validate, reset) cascade to related objects only when the matching Has...BeenLoaded flag on
 * MyDHO is set, so objects that were never loaded are not touched.
 */
namespace Sage.Zenvato.BusinessLogic {
  using System;
  using System.Diagnostics;

  using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
  using Sage.DALRONO.RALNONO.Framework.Common;
  using Sage.DALRONO.RALNONO.Framework.DataAccess;
  using Sage.DALRONO.RALNONO.Framework.DataTypes;
  using Sage.Zenvato.DataAccess;
  using Sage.Zenvato.DataTypes;
  using Sage.Zenvato.BusinessLogic.Collections;

  #region class documentation
  /// <summary>
  /// Represents the Employee record.
  /// </summary>
  #endregion
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(EmployeeDLO))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
  [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(EmployeeFactory))]
  public partial class Employee : MaintenanceBusinessObject, IRecordNumberSupport, IIDCreatable, IKeyedData<KeyInfo<Guid>> {
    /// <summary>
    /// Serves as the template for the plain setters below: the current value is read back through
    /// the getter and compared with the new one, so assigning an equal value raises no
    /// PrePropertySet or PostPropertySet call.
    /// </summary>
    public decimal SickAmount {
      [DebuggerStepThrough]
      get {
        return MyDHO.SickAmount;
      }
      set {
        if (SickAmount != value) {
          // PrePropertySet receives the old value, read before the data holder is changed, along
          // with the new one.
          PrePropertySet("SickAmount", SickAmount, value);

          try {
            MyDHO.SickAmount = value;
          }
          finally {
            // This runs in a finally block, so PostPropertySet is still called with the new value
            // when the assignment to the data holder throws; the exception then continues to the
            // caller.
            PostPropertySet("SickAmount", value);
          }
        }
      }
    }

    public decimal SickTimeAccrualCap {
      [DebuggerStepThrough]
      get {
        return MyDHO.SickTimeAccrualCap;
      }
      set {
        if (SickTimeAccrualCap != value) {
          PrePropertySet("SickTimeAccrualCap", SickTimeAccrualCap, value);

          try {
            MyDHO.SickTimeAccrualCap = value;
          }
          finally {
            PostPropertySet("SickTimeAccrualCap", value);
          }
        }
      }
    }

    /// <summary>
    /// The 9-character limit is declared only by the attribute; this setter does no length check
    /// and stores longer strings as given.
    /// </summary>
    [ValidateStringLength(MaxLength = 9)]
    public string UnusedBuffer1 {
      [DebuggerStepThrough]
      get {
        return MyDHO.UnusedBuffer1;
      }
      set {
        if (UnusedBuffer1 != value) {
          PrePropertySet("UnusedBuffer1", UnusedBuffer1, value);

          try {
            MyDHO.UnusedBuffer1 = value;
          }
          finally {
            PostPropertySet("UnusedBuffer1", value);
          }
        }
      }
    }

    /// <summary>
    /// The limit of 24 comes from the attribute; like every string setter here, this one does not
    /// trim or check the length of the value.
    /// </summary>
    [ValidateStringLength(MaxLength = 24)]
    public string SSN {
      [DebuggerStepThrough]
      get {
        return MyDHO.SSN;
      }
      set {
        if (SSN != value) {
          PrePropertySet("SSN", SSN, value);

          try {
            MyDHO.SSN = value;
          }
          finally {
            PostPropertySet("SSN", value);
          }
        }
      }
    }

    [ValidateStringLength(MaxLength = 2)]
    public string State {
      [DebuggerStepThrough]
      get {
        return MyDHO.State;
      }
      set {
        if (State != value) {
          PrePropertySet("State", State, value);

          try {
            MyDHO.State = value;
          }
          finally {
            PostPropertySet("State", value);
          }
        }
      }
    }

    /// <summary>
    /// As a ushort, this value can only range from 0 to 65535, and negative values cannot be
    /// assigned.
    /// </summary>
    public ushort StateAllowances {
      [DebuggerStepThrough]
      get {
        return MyDHO.StateAllowances;
      }
      set {
        if (StateAllowances != value) {
          PrePropertySet("StateAllowances", StateAllowances, value);

          try {
            MyDHO.StateAllowances = value;
          }
          finally {
            PostPropertySet("StateAllowances", value);
          }
        }
      }
    }

    public ushort StateFilingstatus {
      [DebuggerStepThrough]
      get {
        return MyDHO.StateFilingstatus;
      }
      set {
        if (StateFilingstatus != value) {
          PrePropertySet("StateFilingstatus", StateFilingstatus, value);

          try {
            MyDHO.StateFilingstatus = value;
          }
          finally {
            PostPropertySet("StateFilingstatus", value);
          }
        }
      }
    }

    /// <summary>
    /// Compared as a bool, so setting true while it is already true does nothing.
    /// </summary>
    public bool Statutory {
      [DebuggerStepThrough]
      get {
        return MyDHO.Statutory;
      }
      set {
        if (Statutory != value) {
          PrePropertySet("Statutory", Statutory, value);

          try {
            MyDHO.Statutory = value;
          }
          finally {
            PostPropertySet("Statutory", value);
          }
        }
      }
    }

    /// <summary>
    /// On the first read with a non-empty SupervisorGuid, the referenced employee is loaded by key
    /// and cached in m_supervisor. If no record exists, the catch clears SupervisorGuid through its
    /// public setter, which raises the usual property-change calls and leaves m_supervisor null.
    /// Because the guid is now empty, later reads return null without trying again. When the guid
    /// is empty from the start, nothing is loaded and PropertyInitialized is not called.
    /// </summary>
    private Employee Supervisor {
      get {
        if (m_supervisor == null && SupervisorGuid != Guid.Empty) {
          try {
            m_supervisor = new Employee(new KeyInfo<Guid>(SupervisorGuid));
          } catch (RecordNotFoundException) {
            SupervisorGuid = Guid.Empty;
          }

          // Reached after either a successful load or a cleared guid, so the property counts as
          // initialized in both cases.
          PropertyInitialized("Supervisor");
        }

        return m_supervisor;
      }
    }

    /// <summary>
    /// Changing this guid does not clear a Supervisor already cached in m_supervisor. Only
    /// DetachFromWrappers resets that cache.
    /// </summary>
    public Guid SupervisorGuid {
      [DebuggerStepThrough]
      get {
        return MyDHO.SupervisorGuid;
      }
      set {
        if (SupervisorGuid != value) {
          PrePropertySet("SupervisorGuid", SupervisorGuid, value);

          try {
            MyDHO.SupervisorGuid = value;
          }
          finally {
            PostPropertySet("SupervisorGuid", value);
          }
        }
      }
    }

    [ValidateStringLength(MaxLength = 8)]
    public string TaxLocality {
      [DebuggerStepThrough]
      get {
        return MyDHO.TaxLocality;
      }
      set {
        if (TaxLocality != value) {
          PrePropertySet("TaxLocality", TaxLocality, value);

          try {
            MyDHO.TaxLocality = value;
          }
          finally {
            PostPropertySet("TaxLocality", value);
          }
        }
      }
    }

    [ValidateStringLength(MaxLength = 2)]
    public string TaxState {
      [DebuggerStepThrough]
      get {
        return MyDHO.TaxState;
      }
      set {
        if (TaxState != value) {
          PrePropertySet("TaxState", TaxState, value);

          try {
            MyDHO.TaxState = value;
          }
          finally {
            PostPropertySet("TaxState", value);
          }
        }
      }
    }

    /// <summary>
    /// Uses lifted nullable comparison: null compared with null counts as equal and causes no
    /// notification, while null compared with any date counts as a change.
    /// </summary>
    public DateTime? TerminationDate {
      [DebuggerStepThrough]
      get {
        return MyDHO.TerminationDate;
      }
      set {
        if (TerminationDate != value) {
          PrePropertySet("TerminationDate", TerminationDate, value);

          try {
            MyDHO.TerminationDate = value;
          }
          finally {
            PostPropertySet("TerminationDate", value);
          }
        }
      }
    }

    /// <summary>
    /// The value is trimmed before the comparison, so assigning "  AB " when "AB" is stored counts
    /// as no change. A null value skips the trim and is compared and stored as null.
    /// </summary>
    [ValidateStringLength(MaxLength = 8)]
    public string Type {
      [DebuggerStepThrough]
      get {
        return MyDHO.Type;
      }
      set {
        if (value != null) {
          value = value.Trim();
        }
        // Both the comparison and the stored value use the trimmed string, so the 8-character
        // limit applies to the value without its surrounding spaces.
        if (Type != value) {
          PrePropertySet("Type", Type, value);

          try {
            MyDHO.Type = value;
          }
          finally {
            PostPropertySet("Type", value);
          }
        }
      }
    }

    /// <summary>
    /// Stored as a byte (0 to 255) and not as a bool, so values other than 0 and 1 are kept
    /// unchanged. The Uses... properties that follow share this type.
    /// </summary>
    public byte Uses401k {
      [DebuggerStepThrough]
      get {
        return MyDHO.Uses401k;
      }
      set {
        if (Uses401k != value) {
          PrePropertySet("Uses401k", Uses401k, value);

          try {
            MyDHO.Uses401k = value;
          }
          finally {
            PostPropertySet("Uses401k", value);
          }
        }
      }
    }

    public byte Uses403b {
      [DebuggerStepThrough]
      get {
        return MyDHO.Uses403b;
      }
      set {
        if (Uses403b != value) {
          PrePropertySet("Uses403b", Uses403b, value);

          try {
            MyDHO.Uses403b = value;
          }
          finally {
            PostPropertySet("Uses403b", value);
          }
        }
      }
    }

    public byte Uses408k {
      [DebuggerStepThrough]
      get {
        return MyDHO.Uses408k;
      }
      set {
        if (Uses408k != value) {
          PrePropertySet("Uses408k", Uses408k, value);

          try {
            MyDHO.Uses408k = value;
          }
          finally {
            PostPropertySet("Uses408k", value);
          }
        }
      }
    }

    public byte Uses457b {
      [DebuggerStepThrough]
      get {
        return MyDHO.Uses457b;
      }
      set {
        if (Uses457b != value) {
          PrePropertySet("Uses457b", Uses457b, value);

          try {
            MyDHO.Uses457b = value;
          }
          finally {
            PostPropertySet("Uses457b", value);
          }
        }
      }
    }

    public byte UsesIRA {
      [DebuggerStepThrough]
      get {
        return MyDHO.UsesIRA;
      }
      set {
        if (UsesIRA != value) {
          PrePropertySet("UsesIRA", UsesIRA, value);

          try {
            MyDHO.UsesIRA = value;
          }
          finally {
            PostPropertySet("UsesIRA", value);
          }
        }
      }
    }

    public byte UsesR401k {
      [DebuggerStepThrough]
      get {
        return MyDHO.UsesR401k;
      }
      set {
        if (UsesR401k != value) {
          PrePropertySet("UsesR401k", UsesR401k, value);

          try {
            MyDHO.UsesR401k = value;
          }
          finally {
            PostPropertySet("UsesR401k", value);
          }
        }
      }
    }

    public byte UsesR403b {
      [DebuggerStepThrough]
      get {
        return MyDHO.UsesR403b;
      }
      set {
        if (UsesR403b != value) {
          PrePropertySet("UsesR403b", UsesR403b, value);

          try {
            MyDHO.UsesR403b = value;
          }
          finally {
            PostPropertySet("UsesR403b", value);
          }
        }
      }
    }

    public byte UsesRIRA {
      [DebuggerStepThrough]
      get {
        return MyDHO.UsesRIRA;
      }
      set {
        if (UsesRIRA != value) {
          PrePropertySet("UsesRIRA", UsesRIRA, value);

          try {
            MyDHO.UsesRIRA = value;
          }
          finally {
            PostPropertySet("UsesRIRA", value);
          }
        }
      }
    }

    public byte UsesSimple {
      [DebuggerStepThrough]
      get {
        return MyDHO.UsesSimple;
      }
      set {
        if (UsesSimple != value) {
          PrePropertySet("UsesSimple", UsesSimple, value);

          try {
            MyDHO.UsesSimple = value;
          }
          finally {
            PostPropertySet("UsesSimple", value);
          }
        }
      }
    }

    /// <summary>
    /// Decimal comparison uses numeric equality, so 5.0m and 5.00m count as equal and setting one
    /// when the other is stored does nothing.
    /// </summary>
    public decimal VacationAccrualCap {
      [DebuggerStepThrough]
      get {
        return MyDHO.VacationAccrualCap;
      }
      set {
        if (VacationAccrualCap != value) {
          PrePropertySet("VacationAccrualCap", VacationAccrualCap, value);

          try {
            MyDHO.VacationAccrualCap = value;
          }
          finally {
            PostPropertySet("VacationAccrualCap", value);
          }
        }
      }
    }

    public decimal VacationAmount {
      [DebuggerStepThrough]
      get {
        return MyDHO.VacationAmount;
      }
      set {
        if (VacationAmount != value) {
          PrePropertySet("VacationAmount", VacationAmount, value);

          try {
            MyDHO.VacationAmount = value;
          }
          finally {
            PostPropertySet("VacationAmount", value);
          }
        }
      }
    }

    /// <summary>
    /// Trimmed like Type: for example " 12345 " is stored as "12345", and assigning it when "12345"
    /// is already stored raises no notifications.
    /// </summary>
    [ValidateStringLength(MaxLength = 12)]
    public string ZIP {
      [DebuggerStepThrough]
      get {
        return MyDHO.ZIP;
      }
      set {
        if (value != null) {
          value = value.Trim();
        }
        if (ZIP != value) {
          PrePropertySet("ZIP", ZIP, value);

          try {
            MyDHO.ZIP = value;
          }
          finally {
            PostPropertySet("ZIP", value);
          }
        }
      }
    }

    /// <summary>
    /// A plain int: negative values are accepted here without any range check.
    /// </summary>
    public int StateDependents {
      [DebuggerStepThrough]
      get {
        return MyDHO.StateDependents;
      }
      set {
        if (StateDependents != value) {
          PrePropertySet("StateDependents", StateDependents, value);

          try {
            MyDHO.StateDependents = value;
          }
          finally {
            PostPropertySet("StateDependents", value);
          }
        }
      }
    }

    public int LocalDependents {
      [DebuggerStepThrough]
      get {
        return MyDHO.LocalDependents;
      }
      set {
        if (LocalDependents != value) {
          PrePropertySet("LocalDependents", LocalDependents, value);

          try {
            MyDHO.LocalDependents = value;
          }
          finally {
            PostPropertySet("LocalDependents", value);
          }
        }
      }
    }

    public bool FedUseHigherWH {
      [DebuggerStepThrough]
      get {
        return MyDHO.FedUseHigherWH;
      }
      set {
        if (FedUseHigherWH != value) {
          PrePropertySet("FedUseHigherWH", FedUseHigherWH, value);

          try {
            MyDHO.FedUseHigherWH = value;
          }
          finally {
            PostPropertySet("FedUseHigherWH", value);
          }
        }
      }
    }

    public decimal FedDependentAmt {
      [DebuggerStepThrough]
      get {
        return MyDHO.FedDependentAmt;
      }
      set {
        if (FedDependentAmt != value) {
          PrePropertySet("FedDependentAmt", FedDependentAmt, value);

          try {
            MyDHO.FedDependentAmt = value;
          }
          finally {
            PostPropertySet("FedDependentAmt", value);
          }
        }
      }
    }

    public decimal FedOtherIncomeAmt {
      [DebuggerStepThrough]
      get {
        return MyDHO.FedOtherIncomeAmt;
      }
      set {
        if (FedOtherIncomeAmt != value) {
          PrePropertySet("FedOtherIncomeAmt", FedOtherIncomeAmt, value);

          try {
            MyDHO.FedOtherIncomeAmt = value;
          }
          finally {
            PostPropertySet("FedOtherIncomeAmt", value);
          }
        }
      }
    }

    public decimal FedDeductionAmt {
      [DebuggerStepThrough]
      get {
        return MyDHO.FedDeductionAmt;
      }
      set {
        if (FedDeductionAmt != value) {
          PrePropertySet("FedDeductionAmt", FedDeductionAmt, value);

          try {
            MyDHO.FedDeductionAmt = value;
          }
          finally {
            PostPropertySet("FedDeductionAmt", value);
          }
        }
      }
    }

    /// <summary>
    /// Stored as an int, not a DateTime, and passed through unchanged.
    /// </summary>
    public int BasedOnTaxDate {
      [DebuggerStepThrough]
      get {
        return MyDHO.BasedOnTaxDate;
      }
      set {
        if (BasedOnTaxDate != value) {
          PrePropertySet("BasedOnTaxDate", BasedOnTaxDate, value);

          try {
            MyDHO.BasedOnTaxDate = value;
          }
          finally {
            PostPropertySet("BasedOnTaxDate", value);
          }
        }
      }
    }

    public Guid ERMID {
      [DebuggerStepThrough]
      get {
        return MyDHO.ERMID;
      }
      set {
        if (ERMID != value) {
          PrePropertySet("ERMID", ERMID, value);

          try {
            MyDHO.ERMID = value;
          }
          finally {
            PostPropertySet("ERMID", value);
          }
        }
      }
    }

    public bool SyncPriteBex {
      [DebuggerStepThrough]
      get {
        return MyDHO.SyncPriteBex;
      }
      set {
        if (SyncPriteBex != value) {
          PrePropertySet("SyncPriteBex", SyncPriteBex, value);

          try {
            MyDHO.SyncPriteBex = value;
          }
          finally {
            PostPropertySet("SyncPriteBex", value);
          }
        }
      }
    }

    /// <summary>
    /// This attribute allows 624 characters, far more than any other string field in this class.
    /// </summary>
    [ValidateStringLength(MaxLength = 624)]
    public string ExpansionBuffer {
      [DebuggerStepThrough]
      get {
        return MyDHO.ExpansionBuffer;
      }
      set {
        if (ExpansionBuffer != value) {
          PrePropertySet("ExpansionBuffer", ExpansionBuffer, value);

          try {
            MyDHO.ExpansionBuffer = value;
          }
          finally {
            PostPropertySet("ExpansionBuffer", value);
          }
        }
      }
    }

    /// <summary>
    /// Built once, on first access, around the list held in MyDHO.SpecialFields. SetParentInfo
    /// links the list back to this employee under the property name.
    /// </summary>
    public PRSpecialFieldsList SpecialFields {
      get {
        if (m_specialFields == null) {
          m_specialFields = new PRSpecialFieldsList(MyDHO.SpecialFields);
          m_specialFields.SetParentInfo(this, "SpecialFields");
          // Rows are loaded only for a record that already exists and whose list has no data
          // loaded yet. A new record has no stored rows, and data that is already loaded is not
          // read again.
          if (!IsAdded && !MyDHO.SpecialFields.HasAnyDataBeenLoaded) {
            m_specialFields.LoadAll();
          }
          PropertyInitialized("SpecialFields");
        }

        return m_specialFields;
      }
    }

    #region IIDCreatable interface

    /// <summary>
    /// Part of IIDCreatable: the ID of this record type may be up to 20 characters long. The value
    /// is fixed and does not depend on the instance.
    /// </summary>
    public int MaxIDLength {
      get {
        return 20;
      }
    }
    #endregion

    #region Entity overrides

    /// <summary>
    /// Supplies the employee-specific data holder the base class uses to store the fields behind
    /// the properties above.
    /// </summary>
    protected override EntityDHO CreateDHO() {
      return new EmployeeDHO();
    }

    /// <summary>
    /// Persists the current state of the object to it's data source.
    /// </summary>
    /// <param name="dbOperation">Pass a DbOperationContext defining the context of the save see the definition of the DbOperationContext class
    /// for possible values</param>
    protected override void PerformSave(DbOperationContext dbOperation) {
      // The employee row is saved through the base class first, then each loaded child collection
      // is saved. Only six related objects are saved here; EmployeeReviewer and Supervisor have
      // load flags but are not saved by this method.
      base.PerformSave(dbOperation);

      if (MyDHO.HasEarningSummaryListBeenLoaded) {
        EarningSummaryList.Save();
      }

      if (MyDHO.HasEmployeeReviewListBeenLoaded) {
        EmployeeReviewList.Save();
      }

      if (MyDHO.HasPayInfosBeenLoaded) {
        PayInfos.Save();
      }

      if (MyDHO.HasPayrollFieldsBeenLoaded) {
        PayrollFields.Save();
      }

      if (MyDHO.HasRaiseHistoryListBeenLoaded) {
        RaiseHistoryList.Save();
      }

      if (MyDHO.HasSpecialFieldsBeenLoaded) {
        SpecialFields.Save();
      }
    }

    /// <summary>
    /// The base reject runs first. The child reject calls below run only while the record is still
    /// new (IsAdded); for a record that already exists, only the base reject applies.
    /// </summary>
    public override void RejectChanges() {
      base.RejectChanges();

      if (IsAdded) { //If the object has not yet been added to its datasource
                     //Reset all its values to rejected state/ new state
        MyDHO.RecordNumber = 0;

        if (MyDHO.HasEarningSummaryListBeenLoaded) {
          EarningSummaryList.RejectChanges();
        }

        if (MyDHO.HasEmployeeReviewListBeenLoaded) {
          EmployeeReviewList.RejectChanges();
        }

        if (MyDHO.HasEmployeeReviewerBeenLoaded) {
          EmployeeReviewer.RejectChanges();
        }

        if (MyDHO.HasPayInfosBeenLoaded) {
          PayInfos.RejectChanges();
        }

        if (MyDHO.HasPayrollFieldsBeenLoaded) {
          PayrollFields.RejectChanges();
        }

        if (MyDHO.HasRaiseHistoryListBeenLoaded) {
          RaiseHistoryList.RejectChanges();
        }

        if (MyDHO.HasSupervisorBeenLoaded) {
          Supervisor.RejectChanges();
        }

        if (MyDHO.HasSpecialFieldsBeenLoaded) {
          SpecialFields.RejectChanges();
        }
      }
    }

    /// <summary>
    /// The accept runs in this order: prepare, push the current state, accept every loaded child,
    /// pop the saved state, and finally run the base accept.
    /// </summary>
    public override void AcceptChanges() {
      PrepareToAcceptChanges();

      DHO.PushCurrentState(); // Archive current state so we don't reset any values/lose anything.

      if (MyDHO.HasEarningSummaryListBeenLoaded) {
        EarningSummaryList.AcceptChanges();
      }

      if (MyDHO.HasEmployeeReviewListBeenLoaded) {
        EmployeeReviewList.AcceptChanges();
      }

      if (MyDHO.HasEmployeeReviewerBeenLoaded) {
        EmployeeReviewer.AcceptChanges();
      }

      if (MyDHO.HasPayInfosBeenLoaded) {
        PayInfos.AcceptChanges();
      }

      if (MyDHO.HasPayrollFieldsBeenLoaded) {
        PayrollFields.AcceptChanges();
      }

      if (MyDHO.HasRaiseHistoryListBeenLoaded) {
        RaiseHistoryList.AcceptChanges();
      }

      if (MyDHO.HasSupervisorBeenLoaded) {
        Supervisor.AcceptChanges();
      }

      if (MyDHO.HasSpecialFieldsBeenLoaded) {
        SpecialFields.AcceptChanges();
      }

      // This pop must match the push above; it runs only after every loaded child has accepted its
      // changes.
      DHO.PopSavedState();

      base.AcceptChanges();
    }

    /// <summary>
    /// Loaded children are marked as deleted before the employee itself, which is the reverse of
    /// PerformSave, where the employee is saved before its children.
    /// </summary>
    public override void MarkAsDeleted() {
      if (MyDHO.HasEarningSummaryListBeenLoaded) {
        EarningSummaryList.MarkAsDeleted();
      }

      if (MyDHO.HasEmployeeReviewListBeenLoaded) {
        EmployeeReviewList.MarkAsDeleted();
      }

      if (MyDHO.HasEmployeeReviewerBeenLoaded) {
        EmployeeReviewer.MarkAsDeleted();
      }

      if (MyDHO.HasPayInfosBeenLoaded) {
        PayInfos.MarkAsDeleted();
      }

      if (MyDHO.HasPayrollFieldsBeenLoaded) {
        PayrollFields.MarkAsDeleted();
      }

      if (MyDHO.HasRaiseHistoryListBeenLoaded) {
        RaiseHistoryList.MarkAsDeleted();
      }

      // Marks the cached supervisor as deleted too, because it counts as a loaded related object.
      if (MyDHO.HasSupervisorBeenLoaded) {
        Supervisor.MarkAsDeleted();
      }

      if (MyDHO.HasSpecialFieldsBeenLoaded) {
        SpecialFields.MarkAsDeleted();
      }

      base.MarkAsDeleted();
    }

    /// <summary>
    /// The checks stop at the first failure because each one depends on retVal. For example, if the
    /// base passes and EarningSummaryList fails, the six checks after it are skipped and
    /// problemList holds only the problems found so far. An object that was never loaded is not
    /// validated.
    /// </summary>
    protected override bool ValidateCompositeObjects(ValidationProblemList problemList) {
      Log.Debug(LogFile.LogCategory.Validation, "Validating entire Employee");

      // The employee's own fields are checked first, through the base class; if they fail, no
      // related object is validated.
      bool retVal = base.ValidateCompositeObjects(problemList);

      if (retVal && MyDHO.HasEarningSummaryListBeenLoaded) {
        retVal = EarningSummaryList.Validate(problemList);
      }

      if (retVal && MyDHO.HasEmployeeReviewListBeenLoaded) {
        retVal = EmployeeReviewList.Validate(problemList);
      }

      if (retVal && MyDHO.HasEmployeeReviewerBeenLoaded) {
        retVal = EmployeeReviewer.Validate(problemList);
      }

      if (retVal && MyDHO.HasPayInfosBeenLoaded) {
        retVal = PayInfos.Validate(problemList);
      }

      if (retVal && MyDHO.HasPayrollFieldsBeenLoaded) {
        retVal = PayrollFields.Validate(problemList);
      }

      if (retVal && MyDHO.HasRaiseHistoryListBeenLoaded) {
        retVal = RaiseHistoryList.Validate(problemList);
      }

      if (retVal && MyDHO.HasSupervisorBeenLoaded) {
        retVal = Supervisor.Validate(problemList);
      }

      if (retVal && MyDHO.HasSpecialFieldsBeenLoaded) {
        retVal = SpecialFields.Validate(problemList);
      }

      return retVal;
    }

    /// <summary>
    /// Clears all nine cached wrapper fields, so the next access to a lazy property such as
    /// Supervisor or SpecialFields builds a new wrapper from the current data holder instead of
    /// reusing an old one.
    /// </summary>
    private void DetachFromWrappers() {
      this.m_cDirectDepositAccount = null;
      this.m_customFields = null;
      this.m_employeeReview = null;
      this.m_employeeReviewer = null;
      this.m_payInfos = null;
      this.m_payrollFields = null;
      this.m_raiseHistory = null;
      this.m_supervisor = null;
      this.m_specialFields = null;
    }

    /// <summary>
    /// The caches are cleared before the base attaches the new data holder, so no wrapper is left
    /// pointing at the previous one.
    /// </summary>
    protected override void AttachToDataSource(EntityDHO dho) {
      this.DetachFromWrappers();

      base.AttachToDataSource(dho);
    }

    /// <summary>
    /// Clears the same caches when detaching, so no wrapper keeps a reference to the data holder
    /// being released.
    /// </summary>
    protected override void DetachFromDataSource() {
      this.DetachFromWrappers();

      base.DetachFromDataSource();
    }

    /// <summary>
    /// After the base reset, the record's Guid, ID and record number are cleared so it looks like a
    /// new, unsaved employee. Each loaded related object is then reset as added in the same way.
    /// </summary>
    protected override void ResetAsAddedInternal() {
      base.ResetAsAddedInternal();

      // Both blocks check DHO for null, so an object without a data holder is only reset by the
      // base class.
      if (DHO != null) {
        MyDHO.Guid = new Guid();
        MyDHO.ID = string.Empty;
        MyDHO.RecordNumber = 0;
      }

      if (DHO != null) {//Reset the embedded objects also
        if (MyDHO.HasEarningSummaryListBeenLoaded) {
          EarningSummaryList.ResetAsAdded();
        }

        if (MyDHO.HasEmployeeReviewListBeenLoaded) {
          EmployeeReviewList.ResetAsAdded();
        }

        if (MyDHO.HasEmployeeReviewerBeenLoaded) {
          EmployeeReviewer.ResetAsAdded();
        }

        if (MyDHO.HasPayInfosBeenLoaded) {
          PayInfos.ResetAsAdded();
        }

        if (MyDHO.HasPayrollFieldsBeenLoaded) {
          PayrollFields.ResetAsAdded();
        }

        if (MyDHO.HasRaiseHistoryListBeenLoaded) {
          RaiseHistoryList.ResetAsAdded();
        }

        if (MyDHO.HasSupervisorBeenLoaded) {
          Supervisor.ResetAsAdded();
        }

        if (MyDHO.HasSpecialFieldsBeenLoaded) {
          SpecialFields.ResetAsAdded();
        }
      }
    }
    #endregion
  }
}
