/*
 * Maps the Employee table to EmployeeDHO objects for the framework's data-access base classes. It
 * names the table, key, revision and inactive columns, and turns property enums and property-name
 * strings into column names. It also supplies the column lists and parameters from which the base
 * class builds select, insert and update statements. Reads and writes depend on one fixed column
 * order: SelectFieldsForGroup and FillDHOFromReader walk the same sequence, and the update
 * parameters follow the "?" markers of GetUpdateColumnsForGroup one for one. LastUpdateCounter is
 * written as the loaded revision plus one, and the group-0 update's WHERE clause checks it against
 * the loaded revision. Deleting or detaching employees first turns their keys into record numbers
 * or GUIDs, then hands these to child data-access singletons and clears SupervisorGUID on
 * employees that point at them.
 */
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;



namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Holds no instance state; the only fields are the static singleton reference and its lock, so
    /// the one object from Instance can serve every caller. Most members are overrides that the
    /// MaintenanceDLO chain calls while selecting, inserting, updating or cascading deletes. Each
    /// cast of an incoming EntityDHO to EmployeeDHO assumes the base passes objects made by
    /// CreateDHO. Any other DHO type fails at the cast with InvalidCastException before a value is
    /// read or a parameter is added.
    /// </summary>
    public class EmployeeDLO : MaintenanceDLO
    {
        #region Protected constructor

        /// <summary>
        /// Protected so that outside code cannot create instances; Instance calls it once, under
        /// s_syncRoot. A subclass can still chain to it, and ClearAssociationsForParents accepts
        /// such subclasses as employee parents.
        /// </summary>
        protected EmployeeDLO() { }

        #endregion Protected constructor

        #region EntityDLO property overrides

        /// <summary>
        /// The name is passed through DbManager.Instance.FormatTableName in the child lookups and
        /// in the supervisor update. SaveDirectDepositInfo instead puts it into its SQL inside
        /// literal double quotes. The raw string therefore has to work both ways, as formatted by
        /// the framework and as a plain quoted identifier.
        /// </summary>
        public override string TableName
        {
            get { return "Employee"; }
        }

        /// <summary>
        /// A single-column key. It is the same EmployeeGUID string that GetWhereClause compares,
        /// that a KeyInfo&lt;Guid&gt; key resolves to in LookupKeyColumnNames, and that the review,
        /// special-field and supervisor lookups select.
        /// </summary>
        public override string PrimaryKeyColumnNames
        {
            get { return "EmployeeGUID"; }
        }

        /// <summary>
        /// The column behind optimistic concurrency. FillDHOFromReader reads it into
        /// MyRevision.RevisionNumber. Insert and update both store the revision plus one, and
        /// GetWhereClause matches on it, so a row changed by someone else since loading is no
        /// longer found by the update.
        /// </summary>
        public override string RevisionColumnNames
        {
            get { return "LastUpdateCounter"; }
        }

        // IBusinessDLO member overrides
        protected override string InactiveColumnName
        {
            // The byte flag column for inactive employees. It is also the first of the two columns
            // behind a KeyInfo<bool, string> key, and GetKeyFromReader reads it back through
            // GetBooleanByte at reader column 0.
            get { return "EmployeeIsInactive"; }
        }

        /// <summary>
        /// The factory the base uses for rows it loads. Every (EmployeeDHO) cast in this class
        /// depends on the DHOs passed back in having come from here or being EmployeeDHO objects
        /// created elsewhere.
        /// </summary>
        public override EntityDHO CreateDHO()
        {
            return new EmployeeDHO();
        }

        /// <summary>
        /// Looks the property up in a switch. Any value without a case, such as a member added to
        /// EmployeeProperty later, falls through and returns null instead of throwing. Most
        /// properties map to a column of the same name, but several do not, such as FirstName to
        /// Employee_FirstName, RecordNumber to EmpRecordNumber and Revision to LastUpdateCounter.
        /// LookupKeyColumnNames and ValidateKeyLengths take their column names from this method, so
        /// changing an entry also changes how keys are matched and validated.
        /// </summary>
        public override string ColumnNameFromEnum(Enum value)
        {
            // Null is what callers receive for any unmatched enum value, because no case
            // overwrites it.
            string columnName = null;

            switch ((PropertyEnums.EmployeeProperty)value)
            {
                // For each renamed column below, the string must match, character for character,
                // the names in SelectFieldsForGroup, in GetUpdateColumnsForGroup and in the insert
                // parameter names. Otherwise a lookup by property would name a column that the
                // rest of the class does not read or write.
                case PropertyEnums.EmployeeProperty.Address1: columnName = "Address1"; break;
                case PropertyEnums.EmployeeProperty.Address2: columnName = "Address2"; break;
                case PropertyEnums.EmployeeProperty.BillingRate: columnName = "BillingRate"; break;
                case PropertyEnums.EmployeeProperty.BirthDate: columnName = "BirthDate"; break;
                case PropertyEnums.EmployeeProperty.City: columnName = "City"; break;
                case PropertyEnums.EmployeeProperty.Country: columnName = "Country"; break;
                case PropertyEnums.EmployeeProperty.DefaultHour: columnName = "DefaultHour"; break;
                case PropertyEnums.EmployeeProperty.Department: columnName = "Department"; break;
                case PropertyEnums.EmployeeProperty.DEPFSAStatus: columnName = "DEPFSAStatus"; break;
                case PropertyEnums.EmployeeProperty.DirectDepositActive: columnName = "DirectDepositActive"; break;
                case PropertyEnums.EmployeeProperty.Division: columnName = "Division"; break;
                case PropertyEnums.EmployeeProperty.Email: columnName = "Email"; break;
                case PropertyEnums.EmployeeProperty.EmailHome: columnName = "EmailHome"; break;
                // The emergency contact properties map to shortened column names: EmergencyName,
                // EmergencyPhone1, EmergencyPhone2 and EmergencyRel. The select list, update list
                // and insert parameters use the same short forms.
                case PropertyEnums.EmployeeProperty.EmergencyContactName: columnName = "EmergencyName"; break;
                case PropertyEnums.EmployeeProperty.EmergencyContactPhone1: columnName = "EmergencyPhone1"; break;
                case PropertyEnums.EmployeeProperty.EmergencyContactPhone2: columnName = "EmergencyPhone2"; break;
                case PropertyEnums.EmployeeProperty.EmergencyContactRelationship: columnName = "EmergencyRel"; break;
                case PropertyEnums.EmployeeProperty.EmployeeName: columnName = "EmployeeName"; break;
                case PropertyEnums.EmployeeProperty.EmploymentStatus: columnName = "EmploymentStatus"; break;
                case PropertyEnums.EmployeeProperty.EthnicOrigin: columnName = "EthnicOrigin"; break;
                // The ETime properties map to columns starting with a lower-case "eTime". The
                // insert and update parameter names and the select list keep that case.
                case PropertyEnums.EmployeeProperty.ETimeBadgeNum: columnName = "eTimeBadgeNum"; break;
                case PropertyEnums.EmployeeProperty.ETimeDept: columnName = "eTimeDept"; break;
                case PropertyEnums.EmployeeProperty.ETimeEmpID: columnName = "eTimeEmpID"; break;
                case PropertyEnums.EmployeeProperty.ETimeHomeTimeClock: columnName = "eTimeHomeTimeClock"; break;
                case PropertyEnums.EmployeeProperty.ETimePayClass: columnName = "eTimePayClass"; break;
                case PropertyEnums.EmployeeProperty.ETimeProfile: columnName = "eTimeProfile"; break;
                case PropertyEnums.EmployeeProperty.Extra401k: columnName = "Extra401k"; break;
                case PropertyEnums.EmployeeProperty.Extra403b: columnName = "Extra403b"; break;
                case PropertyEnums.EmployeeProperty.Extra408k: columnName = "Extra408k"; break;
                case PropertyEnums.EmployeeProperty.Extra457b: columnName = "Extra457b"; break;
                case PropertyEnums.EmployeeProperty.ExtraADOPTFSA: columnName = "ExtraADOPTFSA"; break;
                case PropertyEnums.EmployeeProperty.ExtraDEPFSA: columnName = "ExtraDEPFSA"; break;
                case PropertyEnums.EmployeeProperty.ExtraDEPJOINTFSA: columnName = "ExtraDEPJOINTFSA"; break;
                case PropertyEnums.EmployeeProperty.ExtraFIT: columnName = "ExtraFIT"; break;
                case PropertyEnums.EmployeeProperty.ExtraIRA: columnName = "ExtraIRA"; break;
                case PropertyEnums.EmployeeProperty.ExtraLIT: columnName = "ExtraLIT"; break;
                case PropertyEnums.EmployeeProperty.ExtraMEDFSA: columnName = "ExtraMEDFSA"; break;
                case PropertyEnums.EmployeeProperty.ExtraR401k: columnName = "ExtraR401k"; break;
                case PropertyEnums.EmployeeProperty.ExtraR403b: columnName = "ExtraR403b"; break;
                case PropertyEnums.EmployeeProperty.ExtraRIRA: columnName = "ExtraRIRA"; break;
                // The two accrual-method properties map to abbreviated columns,
                // ExtSickAccrualMethod here and ExtVacAccrualMethod a few cases further on. They
                // are bound as Int32 values in every write path.
                case PropertyEnums.EmployeeProperty.ExtraSickTimeAccrualMethod: columnName = "ExtSickAccrualMethod"; break;
                case PropertyEnums.EmployeeProperty.ExtraSimple: columnName = "ExtraSimple"; break;
                case PropertyEnums.EmployeeProperty.ExtraSIT: columnName = "ExtraSIT"; break;
                // The mixed-case "UNUSED_buffer2" is the column name as used everywhere in this
                // class. Despite the name, the column is selected, inserted and updated like any
                // other.
                case PropertyEnums.EmployeeProperty.UnusedBuffer2: columnName = "UNUSED_buffer2"; break;
                case PropertyEnums.EmployeeProperty.ExtraVacationAccrualMethod: columnName = "ExtVacAccrualMethod"; break;
                case PropertyEnums.EmployeeProperty.FedAllowances: columnName = "FedAllowances"; break;
                case PropertyEnums.EmployeeProperty.FedfilingStatus: columnName = "FedFilingStatus"; break;
                // The name parts carry an Employee_ prefix in the table: FirstName, LastName, MI
                // (as Employee_MiddleInit) and Suffix.
                case PropertyEnums.EmployeeProperty.FirstName: columnName = "Employee_FirstName"; break;
                case PropertyEnums.EmployeeProperty.Gender: columnName = "Gender"; break;
                // The same string as PrimaryKeyColumnNames. LookupKeyColumnNames uses it for
                // KeyInfo<Guid> keys.
                case PropertyEnums.EmployeeProperty.Guid: columnName = "EmployeeGUID"; break;
                case PropertyEnums.EmployeeProperty.HireDate: columnName = "HireDate"; break;
                case PropertyEnums.EmployeeProperty.HourlyEmpType: columnName = "HourlyEmpType"; break;
                case PropertyEnums.EmployeeProperty.I9ReverificationDate: columnName = "I9ReverificationDate"; break;
                case PropertyEnums.EmployeeProperty.I9VerificationStatus: columnName = "I9VerificationStatus"; break;
                // ValidateKeyLengths finds the ID column by comparing each lookup column against
                // this return value. The string must therefore stay distinct from every other
                // column name, or the 20-character check would run on another column's key value.
                case PropertyEnums.EmployeeProperty.ID: columnName = "EmployeeID"; break;
                // The same string as InactiveColumnName, and the first column of the composite
                // (inactive, ID) key.
                case PropertyEnums.EmployeeProperty.Inactive: columnName = "EmployeeIsInactive"; break;
                case PropertyEnums.EmployeeProperty.IsEmployee: columnName = "IsEmployee"; break;
                case PropertyEnums.EmployeeProperty.IsMedInsAvail: columnName = "IsMedInsAvail"; break;
                case PropertyEnums.EmployeeProperty.IsSalesRep: columnName = "IsSalesRep"; break;
                case PropertyEnums.EmployeeProperty.IsW2viaEmail: columnName = "IsW2viaEmail"; break;
                case PropertyEnums.EmployeeProperty.JobCode: columnName = "JobCode"; break;
                case PropertyEnums.EmployeeProperty.JobTitle: columnName = "JobTitle"; break;
                case PropertyEnums.EmployeeProperty.LastName: columnName = "Employee_LastName"; break;
                case PropertyEnums.EmployeeProperty.LastSickAccrualDate: columnName = "LastSickAccrualDate"; break;
                case PropertyEnums.EmployeeProperty.LastVacationAccrualDate: columnName = "LastVacAccrualDate"; break;
                case PropertyEnums.EmployeeProperty.LocalAllowances: columnName = "LocalAllowances"; break;
                case PropertyEnums.EmployeeProperty.LocalFilingStatus: columnName = "LocalFilingStatus"; break;
                case PropertyEnums.EmployeeProperty.Location: columnName = "Location"; break;
                case PropertyEnums.EmployeeProperty.MaritalStatus: columnName = "MaritalStatus"; break;
                case PropertyEnums.EmployeeProperty.MI: columnName = "Employee_MiddleInit"; break;
                case PropertyEnums.EmployeeProperty.NextReviewDate: columnName = "NextReviewDate"; break;
                case PropertyEnums.EmployeeProperty.NickName: columnName = "NickName"; break;
                case PropertyEnums.EmployeeProperty.PayFrequency: columnName = "PayFrequency"; break;
                case PropertyEnums.EmployeeProperty.PayStatus: columnName = "PayStatus"; break;
                case PropertyEnums.EmployeeProperty.PhoneMobile: columnName = "PhoneMobile"; break;
                case PropertyEnums.EmployeeProperty.PhoneNumber: columnName = "PhoneNumber"; break;
                case PropertyEnums.EmployeeProperty.PhoneWork: columnName = "PhoneWork"; break;
                case PropertyEnums.EmployeeProperty.PhotoGuid: columnName = "PhotoGUID"; break;
                // The record number column is EmpRecordNumber. DeleteChildrenOf also selects it
                // for the four children that are keyed by record number, and the insert fills it
                // through an output parameter.
                case PropertyEnums.EmployeeProperty.RecordNumber: columnName = "EmpRecordNumber"; break;
                case PropertyEnums.EmployeeProperty.RehireDate: columnName = "RehireDate"; break;
                case PropertyEnums.EmployeeProperty.Retirement: columnName = "Retirement"; break;
                // The same string as RevisionColumnNames, so sorting or filtering on Revision
                // targets the concurrency counter.
                case PropertyEnums.EmployeeProperty.Revision: columnName = "LastUpdateCounter"; break;
                case PropertyEnums.EmployeeProperty.SickAmount: columnName = "SickAmount"; break;
                case PropertyEnums.EmployeeProperty.SickTimeAccrualCap: columnName = "SickTimeAccrualCap"; break;
                case PropertyEnums.EmployeeProperty.UnusedBuffer1: columnName = "UNUSED_buffer1"; break;
                case PropertyEnums.EmployeeProperty.SSN: columnName = "EmployeeSSN"; break;
                case PropertyEnums.EmployeeProperty.State: columnName = "State"; break;
                case PropertyEnums.EmployeeProperty.StateAllowances: columnName = "StateAllowances"; break;
                case PropertyEnums.EmployeeProperty.StateFilingstatus: columnName = "StateFilingStatus"; break;
                case PropertyEnums.EmployeeProperty.Statutory: columnName = "Statutory"; break;
                case PropertyEnums.EmployeeProperty.Suffix: columnName = "Employee_Suffix"; break;
                case PropertyEnums.EmployeeProperty.SupervisorGuid: columnName = "SupervisorGUID"; break;
                case PropertyEnums.EmployeeProperty.TaxLocality: columnName = "TaxLocality"; break;
                case PropertyEnums.EmployeeProperty.TaxState: columnName = "TaxState"; break;
                case PropertyEnums.EmployeeProperty.TerminationDate: columnName = "TerminationDate"; break;
                case PropertyEnums.EmployeeProperty.Type: columnName = "Type"; break;
                case PropertyEnums.EmployeeProperty.Uses401k: columnName = "Uses401k"; break;
                case PropertyEnums.EmployeeProperty.Uses403b: columnName = "Uses403b"; break;
                case PropertyEnums.EmployeeProperty.Uses408k: columnName = "Uses408k"; break;
                case PropertyEnums.EmployeeProperty.Uses457b: columnName = "Uses457b"; break;
                case PropertyEnums.EmployeeProperty.UsesIRA: columnName = "UsesIRA"; break;
                case PropertyEnums.EmployeeProperty.UsesR401k: columnName = "UsesR401k"; break;
                case PropertyEnums.EmployeeProperty.UsesR403b: columnName = "UsesR403b"; break;
                case PropertyEnums.EmployeeProperty.UsesRIRA: columnName = "UsesRIRA"; break;
                // The column spells SIMPLE in upper case, and the insert and update parameter
                // names match that spelling.
                case PropertyEnums.EmployeeProperty.UsesSimple: columnName = "UsesSIMPLE"; break;
                case PropertyEnums.EmployeeProperty.VacationAccrualCap: columnName = "VacationAccrualCap"; break;
                case PropertyEnums.EmployeeProperty.VacationAmount: columnName = "VacationAmount"; break;
                case PropertyEnums.EmployeeProperty.ZIP: columnName = "ZIP"; break;
                case PropertyEnums.EmployeeProperty.StateDependents: columnName = "StateDependents"; break;
                case PropertyEnums.EmployeeProperty.LocalDependents: columnName = "LocalDependents"; break;
                case PropertyEnums.EmployeeProperty.FedUseHigherWH: columnName = "FedUseHigherWH"; break;
                case PropertyEnums.EmployeeProperty.FedDependentAmt: columnName = "FedDependentAmt"; break;
                case PropertyEnums.EmployeeProperty.FedOtherIncomeAmt: columnName = "FedOtherIncomeAmt"; break;
                case PropertyEnums.EmployeeProperty.FedDeductionAmt: columnName = "FedDeductionAmt"; break;
                case PropertyEnums.EmployeeProperty.BasedOnTaxDate: columnName = "BasedOnTaxDate"; break;
                case PropertyEnums.EmployeeProperty.ERMID: columnName = "ERMID"; break;

				// The last two entries; both are also the last names in the select and update
				// lists.
				case PropertyEnums.EmployeeProperty.SyncPriteBex: columnName = "SyncPriteBex"; break;
				case PropertyEnums.EmployeeProperty.ExpansionBuffer: columnName = "ExpansionBuffer"; break;
            }

            // Either the matched column name or null for a property without a case.
            return columnName;
        }

        /// <summary>
        /// C# string switches compare ordinally and with case, so a property name must match a key
        /// exactly. The keys follow the EmployeeDHO property spellings, such as
        /// DirectdepositActive, FedfilingStatus and StateFilingstatus, some of which differ in case
        /// from the enum member names. Unknown names, including the custom-field and direct-deposit
        /// properties that have no single column, return null. The column strings are the same as
        /// in ColumnNameFromEnum, so a rename has to be made in both tables.
        /// </summary>
        public override string ColumnNameFromProperty(string propertyName)
        {
            string columnName = null;

            // A null propertyName matches no case and returns null; a C# switch on a null string
            // does not throw.
            switch (propertyName)
            {
                case "Address1": columnName = "Address1"; break;
                case "Address2": columnName = "Address2"; break;
                case "BillingRate": columnName = "BillingRate"; break;
                case "BirthDate": columnName = "BirthDate"; break;
                case "City": columnName = "City"; break;
                case "Country": columnName = "Country"; break;
                case "DefaultHour": columnName = "DefaultHour"; break;
                case "Department": columnName = "Department"; break;
                case "DEPFSAStatus": columnName = "DEPFSAStatus"; break;
                // The lower-case d matches the DHO property dho.DirectdepositActive. The enum
                // member is spelled DirectDepositActive, so the two maps use different keys for
                // the same column.
                case "DirectdepositActive": columnName = "DirectDepositActive"; break;
                case "Division": columnName = "Division"; break;
                case "Email": columnName = "Email"; break;
                case "EmailHome": columnName = "EmailHome"; break;
                case "EmergencyContactName": columnName = "EmergencyName"; break;
                case "EmergencyContactPhone1": columnName = "EmergencyPhone1"; break;
                case "EmergencyContactPhone2": columnName = "EmergencyPhone2"; break;
                case "EmergencyContactRelationship": columnName = "EmergencyRel"; break;
                case "EmployeeName": columnName = "EmployeeName"; break;
                case "EmploymentStatus": columnName = "EmploymentStatus"; break;
                case "EthnicOrigin": columnName = "EthnicOrigin"; break;
                case "ETimeBadgeNum": columnName = "eTimeBadgeNum"; break;
                case "ETimeDept": columnName = "eTimeDept"; break;
                case "ETimeEmpID": columnName = "eTimeEmpID"; break;
                case "ETimeHomeTimeClock": columnName = "eTimeHomeTimeClock"; break;
                case "ETimePayClass": columnName = "eTimePayClass"; break;
                case "ETimeProfile": columnName = "eTimeProfile"; break;
                case "Extra401k": columnName = "Extra401k"; break;
                case "Extra403b": columnName = "Extra403b"; break;
                case "Extra408k": columnName = "Extra408k"; break;
                case "Extra457b": columnName = "Extra457b"; break;
                case "ExtraADOPTFSA": columnName = "ExtraADOPTFSA"; break;
                case "ExtraDEPFSA": columnName = "ExtraDEPFSA"; break;
                case "ExtraDEPJOINTFSA": columnName = "ExtraDEPJOINTFSA"; break;
                case "ExtraFIT": columnName = "ExtraFIT"; break;
                case "ExtraIRA": columnName = "ExtraIRA"; break;
                case "ExtraLIT": columnName = "ExtraLIT"; break;
                case "ExtraMEDFSA": columnName = "ExtraMEDFSA"; break;
                case "ExtraR401k": columnName = "ExtraR401k"; break;
                case "ExtraR403b": columnName = "ExtraR403b"; break;
                case "ExtraRIRA": columnName = "ExtraRIRA"; break;
                case "ExtraSickTimeAccrualMethod": columnName = "ExtSickAccrualMethod"; break;
                case "ExtraSimple": columnName = "ExtraSimple"; break;
                case "ExtraSIT": columnName = "ExtraSIT"; break;
                case "UnusedBuffer2": columnName = "UNUSED_buffer2"; break;
                case "ExtraVacationAccrualMethod": columnName = "ExtVacAccrualMethod"; break;
                case "FedAllowances": columnName = "FedAllowances"; break;
                // FedfilingStatus, with a lower-case f, follows the DHO property name, while the
                // column is FedFilingStatus.
                case "FedfilingStatus": columnName = "FedFilingStatus"; break;
                case "FirstName": columnName = "Employee_FirstName"; break;
                case "Gender": columnName = "Gender"; break;
                case "Guid": columnName = "EmployeeGUID"; break;
                case "HireDate": columnName = "HireDate"; break;
                case "HourlyEmpType": columnName = "HourlyEmpType"; break;
                case "I9ReverificationDate": columnName = "I9ReverificationDate"; break;
                case "I9VerificationStatus": columnName = "I9VerificationStatus"; break;
                case "ID": columnName = "EmployeeID"; break;
                case "Inactive": columnName = "EmployeeIsInactive"; break;
                case "IsEmployee": columnName = "IsEmployee"; break;
                case "IsMedInsAvail": columnName = "IsMedInsAvail"; break;
                case "IsSalesRep": columnName = "IsSalesRep"; break;
                case "IsW2viaEmail": columnName = "IsW2viaEmail"; break;
                case "JobCode": columnName = "JobCode"; break;
                case "JobTitle": columnName = "JobTitle"; break;
                case "LastName": columnName = "Employee_LastName"; break;
                case "LastSickAccrualDate": columnName = "LastSickAccrualDate"; break;
                case "LastVacationAccrualDate": columnName = "LastVacAccrualDate"; break;
                case "LocalAllowances": columnName = "LocalAllowances"; break;
                case "LocalFilingStatus": columnName = "LocalFilingStatus"; break;
                case "Location": columnName = "Location"; break;
                case "MaritalStatus": columnName = "MaritalStatus"; break;
                case "MI": columnName = "Employee_MiddleInit"; break;
                case "NextReviewDate": columnName = "NextReviewDate"; break;
                case "NickName": columnName = "NickName"; break;
                case "PayFrequency": columnName = "PayFrequency"; break;
                case "PayStatus": columnName = "PayStatus"; break;
                case "PhoneMobile": columnName = "PhoneMobile"; break;
                case "PhoneNumber": columnName = "PhoneNumber"; break;
                case "PhoneWork": columnName = "PhoneWork"; break;
                case "PhotoGuid": columnName = "PhotoGUID"; break;
                case "RecordNumber": columnName = "EmpRecordNumber"; break;
                case "RehireDate": columnName = "RehireDate"; break;
                case "Retirement": columnName = "Retirement"; break;
                case "Revision": columnName = "LastUpdateCounter"; break;
                case "SickAmount": columnName = "SickAmount"; break;
                case "SickTimeAccrualCap": columnName = "SickTimeAccrualCap"; break;
                case "UnusedBuffer1": columnName = "UNUSED_buffer1"; break;
                case "SSN": columnName = "EmployeeSSN"; break;
                case "State": columnName = "State"; break;
                case "StateAllowances": columnName = "StateAllowances"; break;
                // StateFilingstatus follows the DHO spelling, and the column is StateFilingStatus.
                case "StateFilingstatus": columnName = "StateFilingStatus"; break;
                case "Statutory": columnName = "Statutory"; break;
                case "Suffix": columnName = "Employee_Suffix"; break;
                case "SupervisorGuid": columnName = "SupervisorGUID"; break;
                case "TaxLocality": columnName = "TaxLocality"; break;
                case "TaxState": columnName = "TaxState"; break;
                case "TerminationDate": columnName = "TerminationDate"; break;
                case "Type": columnName = "Type"; break;
                case "Uses401k": columnName = "Uses401k"; break;
                case "Uses403b": columnName = "Uses403b"; break;
                case "Uses408k": columnName = "Uses408k"; break;
                case "Uses457b": columnName = "Uses457b"; break;
                case "UsesIRA": columnName = "UsesIRA"; break;
                case "UsesR401k": columnName = "UsesR401k"; break;
                case "UsesR403b": columnName = "UsesR403b"; break;
                case "UsesRIRA": columnName = "UsesRIRA"; break;
                case "UsesSimple": columnName = "UsesSIMPLE"; break;
                case "VacationAccrualCap": columnName = "VacationAccrualCap"; break;
                case "VacationAmount": columnName = "VacationAmount"; break;
                case "ZIP": columnName = "ZIP"; break;
                case "StateDependents": columnName = "StateDependents"; break;
                case "LocalDependents": columnName = "LocalDependents"; break;
                case "FedUseHigherWH": columnName = "FedUseHigherWH"; break;
                case "FedDependentAmt": columnName = "FedDependentAmt"; break;
                case "FedOtherIncomeAmt": columnName = "FedOtherIncomeAmt"; break;
                case "FedDeductionAmt": columnName = "FedDeductionAmt"; break;
                case "BasedOnTaxDate": columnName = "BasedOnTaxDate"; break;
                case "ERMID": columnName = "ERMID"; break;
				case "SyncPriteBex": columnName = "SyncPriteBex"; break;
				case "ExpansionBuffer": columnName = "ExpansionBuffer"; break;
            }

            // Null when no key matched.
            return columnName;
        }

        /// <summary>
        /// Builds one parameter that holds the DHO's current value of the property named by
        /// sortOrder.Property, typed for that column, then names it, adds it to the command and
        /// returns it. Strings get a fixed Size (Email 64, State 2, ExpansionBuffer 624), decimals
        /// get precision 39 and scale 19, GUIDs are sent as 16-byte arrays, and dates use
        /// DbType.Date. A property without a case throws InvalidCastException before anything is
        /// added to the command.
        /// </summary>
        protected override IDbDataParameter AppendValueParameter(IDbCommand command, string parameterName, PropertySortOrder sortOrder, EntityDHO dho)
        {         
            // Throws InvalidCastException if dho is not an EmployeeDHO; nothing has been added to
            // the command at that point.
            EmployeeDHO employeeDHO = (EmployeeDHO)dho;
            // CreateParameter only creates the parameter; it joins command.Parameters at the Add
            // after the switch. A throw from the default case therefore leaves the command's
            // parameter list unchanged.
            IDbDataParameter parameter = command.CreateParameter();

            switch ((PropertyEnums.EmployeeProperty)sortOrder.Property)
            {
                // String cases set DbType.String and a Size per column. The sizes belong to this
                // path only, because the insert and update calls set no Size on their string
                // parameters.
                case PropertyEnums.EmployeeProperty.Address1:
                    parameter.Value = employeeDHO.Address1; parameter.DbType = DbType.String; parameter.Size = 50; break;
                case PropertyEnums.EmployeeProperty.Address2:
                    parameter.Value = employeeDHO.Address2; parameter.DbType = DbType.String; parameter.Size = 50; break;
                case PropertyEnums.EmployeeProperty.BillingRate:
                    // Precision 39 with scale 19 allows 20 digits before the decimal point and 19
                    // after. The insert and update paths use the same pair for every decimal
                    // column, while SaveDirectDepositInfo binds the percentage with 23 and 9.
                    parameter.Value = employeeDHO.BillingRate; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.BirthDate:
                    parameter.Value = employeeDHO.BirthDate; parameter.DbType = DbType.Date; break;
                case PropertyEnums.EmployeeProperty.City:
                    parameter.Value = employeeDHO.City; parameter.DbType = DbType.String; parameter.Size = 20; break;
                case PropertyEnums.EmployeeProperty.Country:
                    parameter.Value = employeeDHO.Country; parameter.DbType = DbType.String; parameter.Size = 15; break;
                case PropertyEnums.EmployeeProperty.DefaultHour:
                    parameter.Value = employeeDHO.DefaultHour; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.Department:
                    parameter.Value = employeeDHO.Department; parameter.DbType = DbType.String; parameter.Size = 50; break;
                case PropertyEnums.EmployeeProperty.DEPFSAStatus:
                    parameter.Value = employeeDHO.DEPFSAStatus; parameter.DbType = DbType.Int32; break;
                case PropertyEnums.EmployeeProperty.DirectDepositActive:
                    // Flags stored in byte columns go out as DbType.Byte with the DHO's value.
                    // FillDHOFromReader reads the same columns back with GetBooleanByte.
                    parameter.Value = employeeDHO.DirectdepositActive; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.Division:
                    parameter.Value = employeeDHO.Division; parameter.DbType = DbType.String; parameter.Size = 50; break;
                case PropertyEnums.EmployeeProperty.Email:
                    parameter.Value = employeeDHO.Email; parameter.DbType = DbType.String; parameter.Size = 64; break;
                case PropertyEnums.EmployeeProperty.EmailHome:
                    parameter.Value = employeeDHO.EmailHome; parameter.DbType = DbType.String; parameter.Size = 64; break;
                case PropertyEnums.EmployeeProperty.EmergencyContactName:
                    parameter.Value = employeeDHO.EmergencyContactName; parameter.DbType = DbType.String; parameter.Size = 15; break;
                case PropertyEnums.EmployeeProperty.EmergencyContactPhone1:
                    parameter.Value = employeeDHO.EmergencyContactPhone1; parameter.DbType = DbType.String; parameter.Size = 20; break;
                case PropertyEnums.EmployeeProperty.EmergencyContactPhone2:
                    parameter.Value = employeeDHO.EmergencyContactPhone2; parameter.DbType = DbType.String; parameter.Size = 20; break;
                case PropertyEnums.EmployeeProperty.EmergencyContactRelationship:
                    parameter.Value = employeeDHO.EmergencyContactRelationship; parameter.DbType = DbType.String; parameter.Size = 15; break;
                case PropertyEnums.EmployeeProperty.EmployeeName:
                    parameter.Value = employeeDHO.EmployeeName; parameter.DbType = DbType.String; parameter.Size = 45; break;
                case PropertyEnums.EmployeeProperty.EmploymentStatus:
                    // Employment status, ethnic origin, hourly type, I-9 status and marital status
                    // are bound as signed 16-bit values, the same type the insert and update paths
                    // use for them.
                    parameter.Value = employeeDHO.EmploymentStatus; parameter.DbType = DbType.Int16; break;
                case PropertyEnums.EmployeeProperty.EthnicOrigin:
                    parameter.Value = employeeDHO.EthnicOrigin; parameter.DbType = DbType.Int16; break;
                case PropertyEnums.EmployeeProperty.ETimeBadgeNum:
                    // The short time-clock string columns get small sizes: 9 for the badge number
                    // and 7 for the employee ID.
                    parameter.Value = employeeDHO.ETimeBadgeNum; parameter.DbType = DbType.String; parameter.Size = 9; break;
                case PropertyEnums.EmployeeProperty.ETimeDept:
                    parameter.Value = employeeDHO.ETimeDept; parameter.DbType = DbType.String; parameter.Size = 20; break;
                case PropertyEnums.EmployeeProperty.ETimeEmpID:
                    parameter.Value = employeeDHO.ETimeEmpID; parameter.DbType = DbType.String; parameter.Size = 7; break;
                case PropertyEnums.EmployeeProperty.ETimeHomeTimeClock:
                    parameter.Value = employeeDHO.ETimeHomeTimeClock; parameter.DbType = DbType.String; parameter.Size = 15; break;
                case PropertyEnums.EmployeeProperty.ETimePayClass:
                    parameter.Value = employeeDHO.ETimePayClass; parameter.DbType = DbType.String; parameter.Size = 15; break;
                case PropertyEnums.EmployeeProperty.ETimeProfile:
                    parameter.Value = employeeDHO.ETimeProfile; parameter.DbType = DbType.String; parameter.Size = 15; break;
                case PropertyEnums.EmployeeProperty.Extra401k:
                    parameter.Value = employeeDHO.Extra401k; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.Extra403b:
                    parameter.Value = employeeDHO.Extra403b; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.Extra408k:
                    parameter.Value = employeeDHO.Extra408k; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.Extra457b:
                    parameter.Value = employeeDHO.Extra457b; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.ExtraADOPTFSA:
                    parameter.Value = employeeDHO.ExtraADOPTFSA; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.ExtraDEPFSA:
                    parameter.Value = employeeDHO.ExtraDEPFSA; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.ExtraDEPJOINTFSA:
                    parameter.Value = employeeDHO.ExtraDEPJOINTFSA; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.ExtraFIT:
                    parameter.Value = employeeDHO.ExtraFIT; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.ExtraIRA:
                    parameter.Value = employeeDHO.ExtraIRA; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.ExtraLIT:
                    parameter.Value = employeeDHO.ExtraLIT; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.ExtraMEDFSA:
                    parameter.Value = employeeDHO.ExtraMEDFSA; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.ExtraR401k:
                    parameter.Value = employeeDHO.ExtraR401k; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.ExtraR403b:
                    parameter.Value = employeeDHO.ExtraR403b; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.ExtraRIRA:
                    parameter.Value = employeeDHO.ExtraRIRA; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.ExtraSickTimeAccrualMethod:
                    // The accrual methods are 32-bit integers here, as they are in the insert and
                    // update parameters and in FillDHOFromReader.
                    parameter.Value = employeeDHO.ExtraSickTimeAccrualMethod; parameter.DbType = DbType.Int32; break;
                case PropertyEnums.EmployeeProperty.ExtraSimple:
                    parameter.Value = employeeDHO.ExtraSimple; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.ExtraSIT:
                    parameter.Value = employeeDHO.ExtraSIT; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.UnusedBuffer2:
                    // UnusedBuffer2 is sized 99 characters, while UnusedBuffer1 further down is
                    // sized 9.
                    parameter.Value = employeeDHO.UnusedBuffer2; parameter.DbType = DbType.String; parameter.Size = 99; break;
                case PropertyEnums.EmployeeProperty.ExtraVacationAccrualMethod:
                    parameter.Value = employeeDHO.ExtraVacationAccrualMethod; parameter.DbType = DbType.Int32; break;
                case PropertyEnums.EmployeeProperty.FedAllowances:
                    // Filing statuses and allowance counts are bound as unsigned 16-bit values,
                    // matching the GetUInt16 reads in FillDHOFromReader and the UInt16 insert and
                    // update parameters.
                    parameter.Value = employeeDHO.FedAllowances; parameter.DbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.FedfilingStatus:
                    parameter.Value = employeeDHO.FedfilingStatus; parameter.DbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.FirstName:
                    parameter.Value = employeeDHO.FirstName; parameter.DbType = DbType.String; parameter.Size = 15; break;
                case PropertyEnums.EmployeeProperty.Gender:
                    parameter.Value = employeeDHO.Gender; parameter.DbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.Guid:
                    // GUID columns are sent as their 16 bytes (DbType.Binary), as AddGuidParameter stores them.
                    parameter.Value = employeeDHO.Guid.ToByteArray(); parameter.DbType = DbType.Binary; parameter.Size = 16; break;
                case PropertyEnums.EmployeeProperty.HireDate:
                    parameter.Value = employeeDHO.HireDate; parameter.DbType = DbType.Date; break;
                case PropertyEnums.EmployeeProperty.HourlyEmpType:
                    parameter.Value = employeeDHO.HourlyEmpType; parameter.DbType = DbType.Int16; break;
                case PropertyEnums.EmployeeProperty.I9ReverificationDate:
                    parameter.Value = employeeDHO.I9ReverificationDate; parameter.DbType = DbType.Date; break;
                case PropertyEnums.EmployeeProperty.I9VerificationStatus:
                    parameter.Value = employeeDHO.I9VerificationStatus; parameter.DbType = DbType.Int16; break;
                case PropertyEnums.EmployeeProperty.ID:
                    // The ID size of 20 matches LENGTH_EMPLOYEE_ID, the limit ValidateKeyLengths
                    // enforces for EmployeeID keys.
                    parameter.Value = employeeDHO.ID; parameter.DbType = DbType.String; parameter.Size = 20; break;
                case PropertyEnums.EmployeeProperty.Inactive:
                    parameter.Value = employeeDHO.Inactive; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.IsEmployee:
                    parameter.Value = employeeDHO.IsEmployee; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.IsMedInsAvail:
                    parameter.Value = employeeDHO.IsMedInsAvail; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.IsSalesRep:
                    parameter.Value = employeeDHO.IsSalesRep; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.IsW2viaEmail:
                    parameter.Value = employeeDHO.IsW2viaEmail; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.JobCode:
                    parameter.Value = employeeDHO.JobCode; parameter.DbType = DbType.String; parameter.Size = 20; break;
                case PropertyEnums.EmployeeProperty.JobTitle:
                    parameter.Value = employeeDHO.JobTitle; parameter.DbType = DbType.String; parameter.Size = 40; break;
                case PropertyEnums.EmployeeProperty.LastName:
                    parameter.Value = employeeDHO.LastName; parameter.DbType = DbType.String; parameter.Size = 20; break;
                case PropertyEnums.EmployeeProperty.LastSickAccrualDate:
                    parameter.Value = employeeDHO.LastSickAccrualDate; parameter.DbType = DbType.Date; break;
                case PropertyEnums.EmployeeProperty.LastVacationAccrualDate:
                    parameter.Value = employeeDHO.LastVacationAccrualDate; parameter.DbType = DbType.Date; break;
                case PropertyEnums.EmployeeProperty.LocalAllowances:
                    parameter.Value = employeeDHO.LocalAllowances; parameter.DbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.LocalFilingStatus:
                    parameter.Value = employeeDHO.LocalFilingStatus; parameter.DbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.Location:
                    parameter.Value = employeeDHO.Location; parameter.DbType = DbType.String; parameter.Size = 50; break;
                case PropertyEnums.EmployeeProperty.MaritalStatus:
                    parameter.Value = employeeDHO.MaritalStatus; parameter.DbType = DbType.Int16; break;
                case PropertyEnums.EmployeeProperty.MI:
                    // The middle initial is a one-character string.
                    parameter.Value = employeeDHO.MI; parameter.DbType = DbType.String; parameter.Size = 1; break;
                case PropertyEnums.EmployeeProperty.NextReviewDate:
                    parameter.Value = employeeDHO.NextReviewDate; parameter.DbType = DbType.Date; break;
                case PropertyEnums.EmployeeProperty.NickName:
                    parameter.Value = employeeDHO.NickName; parameter.DbType = DbType.String; parameter.Size = 15; break;
                case PropertyEnums.EmployeeProperty.PayFrequency:
                    parameter.Value = employeeDHO.PayFrequency; parameter.DbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.PayStatus:
                    parameter.Value = employeeDHO.PayStatus; parameter.DbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.PhoneMobile:
                    parameter.Value = employeeDHO.PhoneMobile; parameter.DbType = DbType.String; parameter.Size = 20; break;
                case PropertyEnums.EmployeeProperty.PhoneNumber:
                    parameter.Value = employeeDHO.PhoneNumber; parameter.DbType = DbType.String; parameter.Size = 20; break;
                case PropertyEnums.EmployeeProperty.PhoneWork:
                    parameter.Value = employeeDHO.PhoneWork; parameter.DbType = DbType.String; parameter.Size = 20; break;
                case PropertyEnums.EmployeeProperty.PhotoGuid:
                    // PhotoGuid, SupervisorGuid and ERMID use the same 16-byte form as Guid, in
                    // line with how the insert and update paths bind them through
                    // AddGuidParameter.
                    parameter.Value = employeeDHO.PhotoGuid.ToByteArray(); parameter.DbType = DbType.Binary; parameter.Size = 16; break;
                case PropertyEnums.EmployeeProperty.RecordNumber:
                    // Bound as Int32 here, the same type FillDHOFromReader reads it as and
                    // PostExecuteCommand converts the output value to.
                    parameter.Value = employeeDHO.RecordNumber; parameter.DbType = DbType.Int32; break;
                case PropertyEnums.EmployeeProperty.RehireDate:
                    parameter.Value = employeeDHO.RehireDate; parameter.DbType = DbType.Date; break;
                case PropertyEnums.EmployeeProperty.Retirement:
                    parameter.Value = employeeDHO.Retirement; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.Revision:
                    // The revision is bound as an unsigned 32-bit value, the type used for
                    // LastUpdateCounter in the insert, update and WHERE parameters.
                    parameter.Value = employeeDHO.Revision; parameter.DbType = DbType.UInt32; break;
                case PropertyEnums.EmployeeProperty.SickAmount:
                    parameter.Value = employeeDHO.SickAmount; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.SickTimeAccrualCap:
                    parameter.Value = employeeDHO.SickTimeAccrualCap; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.UnusedBuffer1:
                    parameter.Value = employeeDHO.UnusedBuffer1; parameter.DbType = DbType.String; parameter.Size = 9; break;
                case PropertyEnums.EmployeeProperty.SSN:
                    parameter.Value = employeeDHO.SSN; parameter.DbType = DbType.String; parameter.Size = 24; break;
                case PropertyEnums.EmployeeProperty.State:
                    // State and TaxState are both two-character strings.
                    parameter.Value = employeeDHO.State; parameter.DbType = DbType.String; parameter.Size = 2; break;
                case PropertyEnums.EmployeeProperty.StateAllowances:
                    parameter.Value = employeeDHO.StateAllowances; parameter.DbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.StateFilingstatus:
                    parameter.Value = employeeDHO.StateFilingstatus; parameter.DbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.Statutory:
                    parameter.Value = employeeDHO.Statutory; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.Suffix:
                    parameter.Value = employeeDHO.Suffix; parameter.DbType = DbType.String; parameter.Size = 4; break;
                case PropertyEnums.EmployeeProperty.SupervisorGuid:
                    parameter.Value = employeeDHO.SupervisorGuid.ToByteArray(); parameter.DbType = DbType.Binary; parameter.Size = 16; break;
                case PropertyEnums.EmployeeProperty.TaxLocality:
                    parameter.Value = employeeDHO.TaxLocality; parameter.DbType = DbType.String; parameter.Size = 8; break;
                case PropertyEnums.EmployeeProperty.TaxState:
                    parameter.Value = employeeDHO.TaxState; parameter.DbType = DbType.String; parameter.Size = 2; break;
                case PropertyEnums.EmployeeProperty.TerminationDate:
                    parameter.Value = employeeDHO.TerminationDate; parameter.DbType = DbType.Date; break;
                case PropertyEnums.EmployeeProperty.Type:
                    parameter.Value = employeeDHO.Type; parameter.DbType = DbType.String; parameter.Size = 8; break;
                case PropertyEnums.EmployeeProperty.Uses401k:
                    parameter.Value = employeeDHO.Uses401k; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.Uses403b:
                    parameter.Value = employeeDHO.Uses403b; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.Uses408k:
                    parameter.Value = employeeDHO.Uses408k; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.Uses457b:
                    parameter.Value = employeeDHO.Uses457b; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.UsesIRA:
                    parameter.Value = employeeDHO.UsesIRA; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.UsesR401k:
                    parameter.Value = employeeDHO.UsesR401k; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.UsesR403b:
                    parameter.Value = employeeDHO.UsesR403b; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.UsesRIRA:
                    parameter.Value = employeeDHO.UsesRIRA; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.UsesSimple:
                    parameter.Value = employeeDHO.UsesSimple; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.VacationAccrualCap:
                    parameter.Value = employeeDHO.VacationAccrualCap; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.VacationAmount:
                    parameter.Value = employeeDHO.VacationAmount; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.ZIP:
                    parameter.Value = employeeDHO.ZIP; parameter.DbType = DbType.String; parameter.Size = 12; break;
                case PropertyEnums.EmployeeProperty.StateDependents:
                    parameter.Value = employeeDHO.StateDependents; parameter.DbType = DbType.Int32; break;
                case PropertyEnums.EmployeeProperty.LocalDependents:
                    parameter.Value = employeeDHO.LocalDependents; parameter.DbType = DbType.Int32; break;
                case PropertyEnums.EmployeeProperty.FedUseHigherWH:
                    parameter.Value = employeeDHO.FedUseHigherWH; parameter.DbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.FedDependentAmt:
                    parameter.Value = employeeDHO.FedDependentAmt; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.FedOtherIncomeAmt:
                    parameter.Value = employeeDHO.FedOtherIncomeAmt; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.FedDeductionAmt:
                    parameter.Value = employeeDHO.FedDeductionAmt; parameter.DbType = DbType.Decimal; parameter.Precision = 39; parameter.Scale = 19; break;
                case PropertyEnums.EmployeeProperty.BasedOnTaxDate:
                    // BasedOnTaxDate is an Int32 column in every path here, despite its name, and
                    // is read with GetInt32.
                    parameter.Value = employeeDHO.BasedOnTaxDate;  parameter.DbType = DbType.Int32; break;
                case PropertyEnums.EmployeeProperty.ERMID:
                    // ERMID is a GUID column and is bound like the other GUIDs as its 16 bytes.
                    parameter.Value = employeeDHO.ERMID.ToByteArray(); parameter.DbType = DbType.Binary; parameter.Size = 16; break;
                case PropertyEnums.EmployeeProperty.SyncPriteBex:
                    // SyncPriteBex is a byte flag; FillDHOFromReader reads it with GetBooleanByte.
                    parameter.Value = employeeDHO.SyncPriteBex; parameter.DbType = DbType.Byte; break;
				case PropertyEnums.EmployeeProperty.ExpansionBuffer:
					// ExpansionBuffer has the largest size set here, 624 characters.
					parameter.Value = employeeDHO.ExpansionBuffer; parameter.DbType = DbType.String; parameter.Size = 624; break;
                // Any property without a case throws here, including a member added to
                // EmployeeProperty later. Adding a column means adding a case here as well as
                // entries in both name maps, TypeFromEnum, the select and update lists, the fill
                // code and both parameter methods.
                default:
                    throw new InvalidCastException("Unknown property given.");
            }

            // The name is set only after a case has matched, so every property gets the caller's
            // parameterName.
            parameter.ParameterName = parameterName;
            // Add appends at the end of command.Parameters, so the position of this parameter
            // follows the order in which the caller makes its calls.
            command.Parameters.Add(parameter);

            // Returned so the caller can change the parameter further after it has been added.
            return parameter;
        }

        /// <summary>
        /// Picks key columns by the runtime key type. A (bool, string) key means the inactive flag
        /// plus EmployeeID, an int key means EmpRecordNumber, a string key means EmployeeID and a
        /// Guid key means EmployeeGUID. The array order is the order ValidateKeyLengths pairs with
        /// key.KeyValue(index) and the order GetKeyFromReader reads values back, so the inactive
        /// column must stay first in the composite case. Any other key type is logged and rejected
        /// with ArgumentException.
        /// </summary>
        protected override string[] LookupKeyColumnNames(KeyInfoBase key)
        {
            string[] columns = null;
            
            // Example: a KeyInfo<bool, string> holding (false, "E100") yields {
            // "EmployeeIsInactive", "EmployeeID" }, taken from ColumnNameFromEnum rather than
            // written out.
            if (key is KeyInfo<bool, string>)
            {
                columns = new string[] 
                {
                    ColumnNameFromEnum(PropertyEnums.EmployeeProperty.Inactive),
                    ColumnNameFromEnum(PropertyEnums.EmployeeProperty.ID)
                };
            }
            else if (key is KeyInfo<int>)
            {
                // Record-number keys use EmpRecordNumber, the column the insert fills through its
                // output parameter.
                columns = new string[]
                {
                    ColumnNameFromEnum(PropertyEnums.EmployeeProperty.RecordNumber)
                };
            }
            else if (key is KeyInfo<string>)
            {
                columns = new string[] 
                {
                    ColumnNameFromEnum(PropertyEnums.EmployeeProperty.ID)
                };
            }
            else if (key is KeyInfo<Guid>)
            {
                columns = new string[]
                {
                    ColumnNameFromEnum(PropertyEnums.EmployeeProperty.Guid)
                };
            }
            else
            {
                // The error is logged under the Database category before the throw, so it is
                // recorded even when a caller catches the ArgumentException.
                Log.Error(LogFile.LogCategory.Database, "Bad key type given for Employee");
                throw new ArgumentException("Unknown key type", "key");
            }

            return columns;
        }

        /// <summary>
        /// Walks the lookup columns in step with the key's values and checks only the EmployeeID
        /// column, so record-number, GUID and inactive-flag values always pass. An ID must be at
        /// most LENGTH_EMPLOYEE_ID characters: "E100" (4) passes, and a 21-character ID returns
        /// false. The loop stops at the first failure. An unsupported key type throws from
        /// LookupKeyColumnNames before any check runs.
        /// </summary>
        protected override bool ValidateKeyLengths(KeyInfoBase key)
        {
            bool lengthOK = true;

            // The same column list the lookup uses, so index keyColumn refers to the same position
            // in the column array and in the key's values.
            string[] lookupColumns = LookupKeyColumnNames(key);

            for (int keyColumn = 0; keyColumn < lookupColumns.Length; keyColumn++)
            {
                string lookupColumn = lookupColumns[keyColumn];

                // Compared against ColumnNameFromEnum's string for ID, so this check follows any
                // rename made there.
                if (lookupColumn == ColumnNameFromEnum(PropertyEnums.EmployeeProperty.ID))
                {
                    // For the (bool, string) key, the ID is at index 1, so KeyValue(1) is checked.
                    // The int Length is compared with a uint constant, and C# widens both to long
                    // for the comparison.
                    lengthOK = (key.KeyValue(keyColumn) as string).Length <= LENGTH_EMPLOYEE_ID;
                }

                // lengthOK changes only on ID columns, so other columns never end the loop.
                if (! lengthOK)
                    break;
            }

            return lengthOK;
        }

        /// <summary>
        /// Builds only the composite (inactive, ID) key here. It reads the byte flag from reader
        /// column 0 and the ID string from column 1, the same order LookupKeyColumnNames gives for
        /// that key type. Int, string and Guid keys, and any other type, are left to the base
        /// implementation.
        /// </summary>
        protected override KeyInfoBase GetKeyFromReader(IDataRecord reader, KeyInfoBase keyInfoType)
        {
            KeyInfoBase key = null;

            if (keyInfoType is KeyInfo<bool, string>)
            {
                // GetBooleanByte turns the stored byte into a bool, as FillDHOFromReader does for
                // the same column.
                bool inactive = GetBooleanByte(reader, 0);
                string id = GetString(reader, 1);
                key = new KeyInfo<bool, string>(inactive, id);
            }
            else
            {
                key = base.GetKeyFromReader(reader, keyInfoType);
            }

            return key;
        }

        /// <summary>
        /// Runs the base handling first, then, for inserts only, copies the record number returned
        /// by the statement back into the DHO. This is how a new employee gets the EmpRecordNumber
        /// that record-number keys and DeleteChildrenOf depend on. The selects run by
        /// DeleteChildrenOf and ClearAssociationsOf also pass through here with a null DHO; the
        /// Insert test keeps them away from the cast.
        /// </summary>
        protected override void PostExecuteCommand(DbOperationType operation, EntityDHO dho, int groupNumber, DbOperationContext dbOperation, IDbCommand command)
        {
            base.PostExecuteCommand(operation, dho, groupNumber, dbOperation, command);

            if (operation == DbOperationType.Insert)
            {
                EmployeeDHO insertedEmployee = (EmployeeDHO)dho;

                // Group 0 is the only group this class handles, and IsAdded limits the write-back
                // to DHOs that the framework marks as added.
                if (groupNumber == 0 && insertedEmployee.IsAdded)
                {
                    // this is the parent record, save the new EmployeeNumber back to the DHO
                    IDbDataParameter parameter = (command.Parameters[0] as IDbDataParameter);

                    // Parameter 0 is taken to be the :EmpRecordNumber output that
                    // AddInsertCommandParametersForDHO adds first among its own parameters. This
                    // holds only while nothing ahead of it on the command takes index 0, so the
                    // insert parameters must keep that order. If the first parameter is not an
                    // IDbDataParameter, RecordNumber keeps its old value.
                    if (parameter != null)
                    {
                        // Convert.ToInt32 accepts whatever numeric type the provider returns for
                        // the UInt32 output. A value above Int32.MaxValue throws
                        // OverflowException, and DBNull throws InvalidCastException.
                        insertedEmployee.RecordNumber = Convert.ToInt32(parameter.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Lets the base read its own columns first, which moves currentColumn forward by ref. Each
        /// group-0 getter then takes the next ordinal through currentColumn++. The order must match
        /// SelectFieldsForGroup exactly; adding, dropping or moving a name in one but not the other
        /// moves every later field onto the wrong column. Example, with Address1 at offset 0:
        /// BirthDate is at 3, the four direct-deposit accounts fill offsets 4 to 35 (eight each),
        /// and City lands at 36. Afterwards currentColumn points just past ExpansionBuffer.
        /// </summary>
        protected override void FillDHOFromReader(Int32 groupNumber, IDataRecord record, EntityDHO baseDHO, ref Int32 currentColumn)
        {
            base.FillDHOFromReader(groupNumber, record, baseDHO, ref currentColumn);
            EmployeeDHO dho = (EmployeeDHO)baseDHO;

            // Any other group throws, but only after base.FillDHOFromReader has already consumed
            // its columns.
            if (groupNumber == 0)
            {
                dho.Address1 = GetString(record, currentColumn++);
                dho.Address2 = GetString(record, currentColumn++);
                dho.BillingRate = GetDecimal(record, currentColumn++);
                dho.BirthDate = GetNullableDateTime(record, currentColumn++);
                // The select list names four account column sets, so the loop count must be four
                // for the reads to stay aligned. Each pass reads eight columns in the list's
                // order: type, account, routing, pre-note status, pre-note GUID, pre-note date,
                // amount/percent and allocation method. The loop writes into existing
                // CDirectDepositAccount entries and does not create them.
                for (Int32 i = 0; i < ZenvatoConstants.kEmployeeDirectDepositAccounts; i++)
                {
                    dho.CDirectDepositAccount[i].AccountType = GetUInt16(record, currentColumn++);
                    dho.CDirectDepositAccount[i].AccountNumber = GetString(record, currentColumn++);
                    dho.CDirectDepositAccount[i].RoutingNumber = GetString(record, currentColumn++); 
                    dho.CDirectDepositAccount[i].PreNoteStatus = GetUInt16(record, currentColumn++);
                    // The pre-note GUID of each account is read like the other GUID columns,
                    // through GetGuid.
                    dho.CDirectDepositAccount[i].Guid = GetGuid(record, currentColumn++);
                    dho.CDirectDepositAccount[i].PreNoteStatusDate = GetNullableDateTime(record, currentColumn++);
                    dho.CDirectDepositAccount[i].AmountPercentToDistribute = GetDecimal(record, currentColumn++);
                    dho.CDirectDepositAccount[i].AllocationMethod = GetUInt32(record, currentColumn++);
                }
                dho.City = GetString(record, currentColumn++);
                dho.Country = GetString(record, currentColumn++);
                // The select list has CustomField1 to CustomField5, so this loop must run five
                // times to stay aligned. The insert and update parameter loops use the same
                // constant, as 1-based names over a 0-based array.
                for (Int32 i = 0; i < ZenvatoConstants.kEmployeeCustomFields; i++)
                {
                    dho.CustomFields[i] = GetString(record, currentColumn++);
                }
                dho.DefaultHour = GetDecimal(record, currentColumn++);
                dho.Department = GetString(record, currentColumn++);
                dho.DEPFSAStatus = GetInt32(record, currentColumn++);
                // Byte flags become bools through GetBooleanByte; the Uses… columns further down
                // are kept as raw bytes instead.
                dho.DirectdepositActive = GetBooleanByte(record, currentColumn++);
                dho.Division = GetString(record, currentColumn++);
                dho.Email = GetString(record, currentColumn++);
                dho.EmailHome = GetString(record, currentColumn++);
                dho.EmergencyContactName = GetString(record, currentColumn++);
                dho.EmergencyContactPhone1 = GetString(record, currentColumn++);
                dho.EmergencyContactPhone2 = GetString(record, currentColumn++);
                dho.EmergencyContactRelationship = GetString(record, currentColumn++);
                dho.EmployeeName = GetString(record, currentColumn++);
                dho.EmploymentStatus = GetInt16(record, currentColumn++);
                dho.EthnicOrigin = GetInt16(record, currentColumn++);
                dho.ETimeBadgeNum = GetString(record, currentColumn++);
                dho.ETimeDept = GetString(record, currentColumn++);
                dho.ETimeEmpID = GetString(record, currentColumn++);
                dho.ETimeHomeTimeClock = GetString(record, currentColumn++);
                dho.ETimePayClass = GetString(record, currentColumn++);
                dho.ETimeProfile = GetString(record, currentColumn++);
                dho.Extra401k = GetDecimal(record, currentColumn++);
                dho.Extra403b = GetDecimal(record, currentColumn++);
                dho.Extra408k = GetDecimal(record, currentColumn++);
                dho.Extra457b = GetDecimal(record, currentColumn++);
                dho.ExtraADOPTFSA = GetDecimal(record, currentColumn++);
                dho.ExtraDEPFSA = GetDecimal(record, currentColumn++);
                dho.ExtraDEPJOINTFSA = GetDecimal(record, currentColumn++);
                dho.ExtraFIT = GetDecimal(record, currentColumn++);
                dho.ExtraIRA = GetDecimal(record, currentColumn++);
                dho.ExtraLIT = GetDecimal(record, currentColumn++);
                dho.ExtraMEDFSA = GetDecimal(record, currentColumn++);
                dho.ExtraR401k = GetDecimal(record, currentColumn++);
                dho.ExtraR403b = GetDecimal(record, currentColumn++);
                dho.ExtraRIRA = GetDecimal(record, currentColumn++);
                dho.ExtraSickTimeAccrualMethod = GetInt32(record, currentColumn++);
                dho.ExtraSimple = GetDecimal(record, currentColumn++);
                dho.ExtraSIT = GetDecimal(record, currentColumn++);
                dho.UnusedBuffer2 = GetString(record, currentColumn++);
                dho.ExtraVacationAccrualMethod = GetInt32(record, currentColumn++);
                dho.FedAllowances = GetUInt16(record, currentColumn++);
                dho.FedfilingStatus = GetUInt16(record, currentColumn++);
                dho.FirstName = GetString(record, currentColumn++);
                // Numeric columns are cast straight to enums with no range check, here and for
                // HourlyEmpType, PayFrequency and PayStatus. A stored number with no named member
                // becomes an enum value without a name, not an error.
                dho.Gender = (GenderType)GetUInt16(record, currentColumn++);
                // The row's own key. The update WHERE clause and the supervisor update compare
                // against this value.
                dho.Guid = GetGuid(record, currentColumn++);
                dho.HireDate = GetNullableDateTime(record, currentColumn++);
                dho.HourlyEmpType = (HourlyPayTypes)GetInt16(record, currentColumn++);
                dho.I9ReverificationDate = GetNullableDateTime(record, currentColumn++);
                dho.I9VerificationStatus = GetInt16(record, currentColumn++);
                // The ID is read as a string with no length check; ValidateKeyLengths applies the
                // 20-character limit only to lookup keys.
                dho.ID = GetString(record, currentColumn++);
                dho.Inactive = GetBooleanByte(record, currentColumn++);
                dho.IsEmployee = GetBooleanByte(record, currentColumn++);
                dho.IsMedInsAvail = GetBooleanByte(record, currentColumn++);
                dho.IsSalesRep = GetBooleanByte(record, currentColumn++);
                dho.IsW2viaEmail = GetBooleanByte(record, currentColumn++);
                dho.JobCode = GetString(record, currentColumn++);
                dho.JobTitle = GetString(record, currentColumn++);
                dho.LastName = GetString(record, currentColumn++);
                dho.LastSickAccrualDate = GetNullableDateTime(record, currentColumn++);
                dho.LastVacationAccrualDate = GetNullableDateTime(record, currentColumn++);
                dho.LocalAllowances = GetUInt16(record, currentColumn++);
                dho.LocalFilingStatus = GetUInt16(record, currentColumn++);
                dho.Location = GetString(record, currentColumn++);
                dho.MaritalStatus = GetInt16(record, currentColumn++);
                dho.MI = GetString(record, currentColumn++);
                dho.NextReviewDate = GetNullableDateTime(record, currentColumn++);
                dho.NickName = GetString(record, currentColumn++);
                dho.PayFrequency = (PayFrequencyType)GetUInt16(record, currentColumn++);
                dho.PayStatus = (WageTypes)GetUInt16(record, currentColumn++);
                dho.PhoneMobile = GetString(record, currentColumn++);
                dho.PhoneNumber = GetString(record, currentColumn++);
                dho.PhoneWork = GetString(record, currentColumn++);
                dho.PhotoGuid = GetGuid(record, currentColumn++);
                // Loaded rows get their record number from this column, and new rows get it from
                // PostExecuteCommand after the insert.
                dho.RecordNumber = GetInt32(record, currentColumn++);
                dho.RehireDate = GetNullableDateTime(record, currentColumn++);
                dho.Retirement = GetBooleanByte(record, currentColumn++);
                // The revision goes into MyRevision rather than a plain property. Both
                // update-parameter methods read it from there, so this is the value the next
                // update is checked against.
                dho.MyRevision.RevisionNumber = GetUInt32(record, currentColumn++);
                dho.SickAmount = GetDecimal(record, currentColumn++);
                dho.SickTimeAccrualCap = GetDecimal(record, currentColumn++);
                dho.UnusedBuffer1 = GetString(record, currentColumn++);
                dho.SSN = GetString(record, currentColumn++);
                dho.State = GetString(record, currentColumn++);
                dho.StateAllowances = GetUInt16(record, currentColumn++);
                dho.StateFilingstatus = GetUInt16(record, currentColumn++);
                dho.Statutory = GetBooleanByte(record, currentColumn++);
                dho.Suffix = GetString(record, currentColumn++);
                dho.SupervisorGuid = GetGuid(record, currentColumn++);
                dho.TaxLocality = GetString(record, currentColumn++);
                dho.TaxState = GetString(record, currentColumn++);
                dho.TerminationDate = GetNullableDateTime(record, currentColumn++);
                dho.Type = GetString(record, currentColumn++);
                // The nine Uses… columns are read with GetByte and kept as bytes, unlike the flags
                // read with GetBooleanByte.
                dho.Uses401k = GetByte(record, currentColumn++);
                dho.Uses403b = GetByte(record, currentColumn++);
                dho.Uses408k = GetByte(record, currentColumn++);
                dho.Uses457b = GetByte(record, currentColumn++);
                dho.UsesIRA = GetByte(record, currentColumn++);
                dho.UsesR401k = GetByte(record, currentColumn++);
                dho.UsesR403b = GetByte(record, currentColumn++);
                dho.UsesRIRA = GetByte(record, currentColumn++);
                dho.UsesSimple = GetByte(record, currentColumn++);
                dho.VacationAccrualCap = GetDecimal(record, currentColumn++);
                dho.VacationAmount = GetDecimal(record, currentColumn++);
                dho.ZIP = GetString(record, currentColumn++);
                dho.StateDependents = GetInt32(record, currentColumn++);
                dho.LocalDependents = GetInt32(record, currentColumn++);
                dho.FedUseHigherWH = GetBooleanByte(record, currentColumn++);
                dho.FedDependentAmt = GetDecimal(record, currentColumn++);
                dho.FedOtherIncomeAmt = GetDecimal(record, currentColumn++);
                dho.FedDeductionAmt = GetDecimal(record, currentColumn++);
                dho.BasedOnTaxDate = GetInt32(record, currentColumn++);
                // ERMID is the last GUID column in the row.
                dho.ERMID = GetGuid(record, currentColumn++);
				dho.SyncPriteBex = GetBooleanByte(record, currentColumn++);
				dho.ExpansionBuffer = GetString(record, currentColumn++);
                // Set after every assignment above, so the object counts as unchanged even if its
                // setters marked fields as edited.
                dho.IsUnchanged = true;
            }
            else
            {
                // By this point base.FillDHOFromReader has already read its columns.
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }

        /// <summary>
        /// Puts the base's select fields first and adds a comma only when the base returned
        /// something, so with an empty base list the result begins with "Address1". The quoted
        /// names use the table's spelling (Employee_FirstName, EmpRecordNumber, LastUpdateCounter),
        /// not property names. They must appear in exactly the order FillDHOFromReader reads them.
        /// Any group other than 0 throws.
        /// </summary>
        protected override String SelectFieldsForGroup(Int32 groupNumber)
        {
            String selectFields = base.SelectFieldsForGroup(groupNumber);
            // A null or empty base list skips the comma. Appending to a null string in C# gives
            // just the appended text, so the += below still works.
            if (selectFields != null && selectFields.Length > 0) selectFields += ", ";

            if (groupNumber == 0)
            {
                // The direct-deposit block has eight columns for each of accounts 1 to 4, and the
                // custom fields are CustomField1 to CustomField5. Both counts must match the loop
                // constants in FillDHOFromReader and in the insert and update parameter loops.
                selectFields += "\"Address1\", \"Address2\", \"BillingRate\", \"BirthDate\", \"DirDepAcntType1\", \"DirDepBankAcnt1\", \"DirDepRoutingNum1\", \"DirDepPreNoteStat1\", \"DepPreNoteGUID1\", \"PreNoteStatDate1\", \"AmtPercentDist1\", \"AllocationMethod1\", \"DirDepAcntType2\", \"DirDepBankAcnt2\", \"DirDepRoutingNum2\", \"DirDepPreNoteStat2\", \"DepPreNoteGUID2\", \"PreNoteStatDate2\", \"AmtPercentDist2\", \"AllocationMethod2\", \"DirDepAcntType3\", \"DirDepBankAcnt3\", \"DirDepRoutingNum3\", \"DirDepPreNoteStat3\", \"DepPreNoteGUID3\", \"PreNoteStatDate3\", \"AmtPercentDist3\", \"AllocationMethod3\", \"DirDepAcntType4\", \"DirDepBankAcnt4\", \"DirDepRoutingNum4\", \"DirDepPreNoteStat4\", \"DepPreNoteGUID4\", \"PreNoteStatDate4\", \"AmtPercentDist4\", \"AllocationMethod4\", \"City\", \"Country\", \"CustomField1\", \"CustomField2\", \"CustomField3\", \"CustomField4\", \"CustomField5\", \"DefaultHour\", \"Department\", \"DEPFSAStatus\", \"DirectDepositActive\", \"Division\", \"Email\", \"EmailHome\", \"EmergencyName\", \"EmergencyPhone1\", \"EmergencyPhone2\", \"EmergencyRel\", \"EmployeeName\", \"EmploymentStatus\", \"EthnicOrigin\", \"eTimeBadgeNum\", \"eTimeDept\", \"eTimeEmpID\", \"eTimeHomeTimeClock\", \"eTimePayClass\", \"eTimeProfile\", \"Extra401k\", \"Extra403b\", \"Extra408k\", \"Extra457b\", \"ExtraADOPTFSA\", \"ExtraDEPFSA\", \"ExtraDEPJOINTFSA\", \"ExtraFIT\", \"ExtraIRA\", \"ExtraLIT\", \"ExtraMEDFSA\", \"ExtraR401k\", \"ExtraR403b\", \"ExtraRIRA\", \"ExtSickAccrualMethod\", \"ExtraSimple\", \"ExtraSIT\", \"UNUSED_buffer2\", \"ExtVacAccrualMethod\", \"FedAllowances\", \"FedFilingStatus\", \"Employee_FirstName\", \"Gender\", \"EmployeeGUID\", \"HireDate\", \"HourlyEmpType\", \"I9ReverificationDate\", \"I9VerificationStatus\", \"EmployeeID\", \"EmployeeIsInactive\", \"IsEmployee\", \"IsMedInsAvail\", \"IsSalesRep\", \"IsW2viaEmail\", \"JobCode\", \"JobTitle\", \"Employee_LastName\", \"LastSickAccrualDate\", \"LastVacAccrualDate\", \"LocalAllowances\", \"LocalFilingStatus\", \"Location\", \"MaritalStatus\", \"Employee_MiddleInit\", \"NextReviewDate\", \"NickName\", \"PayFrequency\", \"PayStatus\", \"PhoneMobile\", \"PhoneNumber\", \"PhoneWork\", \"PhotoGUID\", \"EmpRecordNumber\", \"RehireDate\", \"Retirement\", \"LastUpdateCounter\", \"SickAmount\", \"SickTimeAccrualCap\", \"UNUSED_buffer1\", \"EmployeeSSN\", \"State\", \"StateAllowances\", \"StateFilingStatus\", \"Statutory\", \"Employee_Suffix\", \"SupervisorGUID\", \"TaxLocality\", \"TaxState\", \"TerminationDate\", \"Type\", \"Uses401k\", \"Uses403b\", \"Uses408k\", \"Uses457b\", \"UsesIRA\", \"UsesR401k\", \"UsesR403b\", \"UsesRIRA\", \"UsesSIMPLE\", \"VacationAccrualCap\", \"VacationAmount\", \"ZIP\", \"StateDependents\", \"LocalDependents\", \"FedUseHigherWH\", \"FedDependentAmt\", \"FedOtherIncomeAmt\", \"FedDeductionAmt\", \"BasedOnTaxDate\", \"ERMID\", \"SyncPriteBex\", \"ExpansionBuffer\"";
            }
            else
            {
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }

            return selectFields;
        }

        /// <summary>
        /// Adds one parameter per employee column after whatever the base adds. The order is the
        /// record-number output first, then the same column sequence as GetUpdateColumnsForGroup. A
        /// new column has to go in the same place here and in the update list, because "?" markers
        /// bind by position.
        /// </summary>
        protected override void AddInsertCommandParametersForDHO(EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, Boolean isReusingCmd)
        {
            // Base parameters come first, so this class's parameters follow them on the command.
            base.AddInsertCommandParametersForDHO(baseDHO, command, dbOperation, isReusingCmd);

            IDbDataParameter parameter;
            
            // add parameters for the field values
            EmployeeDHO dho = (EmployeeDHO)baseDHO;

            // An output parameter seeded with 0 that receives the new record number.
            // PostExecuteCommand reads it back as command.Parameters[0], so it must stay the first
            // parameter this method adds.
            parameter = AddParameter( command, isReusingCmd, ":EmpRecordNumber", DbType.UInt32, 0 );
            parameter.Direction = ParameterDirection.Output;
            // These string parameters carry no Size, unlike AppendValueParameter's, so their
            // length limits are not set on the parameter.
            parameter = AddParameter( command, isReusingCmd, ":EmployeeID", DbType.String, dho.ID);
            // GUID columns go through AddGuidParameter rather than AddParameter, as do
            // SupervisorGUID, PhotoGUID, ERMID and each account's pre-note GUID.
            parameter = AddGuidParameter( command, isReusingCmd, ":EmployeeGUID", dho.Guid );
            parameter = AddParameter( command, isReusingCmd, ":EmployeeName", DbType.String, dho.EmployeeName );
            parameter = AddParameter( command, isReusingCmd, ":Address1", DbType.String, dho.Address1 );
            parameter = AddParameter( command, isReusingCmd, ":Address2", DbType.String, dho.Address2 );
            parameter = AddParameter( command, isReusingCmd, ":City", DbType.String, dho.City );
            parameter = AddParameter( command, isReusingCmd, ":State", DbType.String, dho.State );
            parameter = AddParameter( command, isReusingCmd, ":ZIP", DbType.String, dho.ZIP );
            parameter = AddParameter( command, isReusingCmd, ":Country", DbType.String, dho.Country );
            parameter = AddParameter( command, isReusingCmd, ":EmployeeSSN", DbType.String, dho.SSN );
            // Bool flags are bound with DbType.Byte; FillDHOFromReader reads them back with
            // GetBooleanByte.
            parameter = AddParameter( command, isReusingCmd, ":EmployeeIsInactive", DbType.Byte, dho.Inactive );
            parameter = AddParameter( command, isReusingCmd, ":Type", DbType.String, dho.Type );
            // Custom fields are numbered from 1 in parameter names and from 0 in the array. So i =
            // 1 binds CustomFields[0] to :CustomField1, and i = 5 binds CustomFields[4] to
            // :CustomField5.
            for (Int32 i = 1; i <= ZenvatoConstants.kEmployeeCustomFields; i++)
            {
                parameter = AddParameter( command, isReusingCmd, String.Format( ":CustomField{0}", i), DbType.String, dho.CustomFields[i-1] );
            }
            parameter = AddParameter( command, isReusingCmd, ":Retirement", DbType.Byte, dho.Retirement );
            // Enum properties are cast to their column's integer type before binding:
            // PayFrequency, PayStatus and Gender to UInt16, HourlyEmpType to Int16. The parameter
            // then holds a plain number.
            parameter = AddParameter( command, isReusingCmd, ":PayFrequency", DbType.UInt16, (UInt16)dho.PayFrequency );
            parameter = AddParameter( command, isReusingCmd, ":Statutory", DbType.Byte, dho.Statutory );
            parameter = AddParameter( command, isReusingCmd, ":TaxState", DbType.String, dho.TaxState );
            parameter = AddParameter( command, isReusingCmd, ":TaxLocality", DbType.String, dho.TaxLocality );
            parameter = AddParameter( command, isReusingCmd, ":StateFilingStatus", DbType.UInt16, dho.StateFilingstatus );
            parameter = AddParameter( command, isReusingCmd, ":LocalFilingStatus", DbType.UInt16, dho.LocalFilingStatus );
            parameter = AddParameter( command, isReusingCmd, ":FedFilingStatus", DbType.UInt16, dho.FedfilingStatus );
            parameter = AddParameter( command, isReusingCmd, ":FedAllowances", DbType.UInt16, dho.FedAllowances );
            parameter = AddParameter( command, isReusingCmd, ":StateAllowances", DbType.UInt16, dho.StateAllowances );
            parameter = AddParameter( command, isReusingCmd, ":LocalAllowances", DbType.UInt16, dho.LocalAllowances );
            parameter = AddParameter( command, isReusingCmd, ":ExtraFIT", DbType.Decimal, dho.ExtraFIT );
            // Precision and scale are set on the parameter AddParameter returns; the same two
            // lines follow every decimal parameter in this method.
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":ExtraSIT", DbType.Decimal, dho.ExtraSIT );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":ExtraLIT", DbType.Decimal, dho.ExtraLIT );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":PayStatus", DbType.UInt16, (UInt16)dho.PayStatus );
            // Dates are bound from the DHO's date properties, which FillDHOFromReader fills with
            // GetNullableDateTime.
            parameter = AddParameter( command, isReusingCmd, ":HireDate", DbType.Date, dho.HireDate );
            parameter = AddParameter( command, isReusingCmd, ":TerminationDate", DbType.Date, dho.TerminationDate );
            parameter = AddParameter( command, isReusingCmd, ":PhoneNumber", DbType.String, dho.PhoneNumber );
            parameter = AddParameter( command, isReusingCmd, ":IsSalesRep", DbType.Byte, dho.IsSalesRep );
            parameter = AddParameter( command, isReusingCmd, ":IsEmployee", DbType.Byte, dho.IsEmployee );
            parameter = AddParameter( command, isReusingCmd, ":HourlyEmpType", DbType.Int16, (Int16)dho.HourlyEmpType );
            parameter = AddParameter( command, isReusingCmd, ":DefaultHour", DbType.Decimal, dho.DefaultHour );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":BillingRate", DbType.Decimal, dho.BillingRate );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":eTimeEmpID", DbType.String, dho.ETimeEmpID );
            parameter = AddParameter( command, isReusingCmd, ":eTimeBadgeNum", DbType.String, dho.ETimeBadgeNum );
            parameter = AddParameter( command, isReusingCmd, ":eTimeDept", DbType.String, dho.ETimeDept );
            parameter = AddParameter( command, isReusingCmd, ":eTimePayClass", DbType.String, dho.ETimePayClass );
            parameter = AddParameter( command, isReusingCmd, ":eTimeHomeTimeClock", DbType.String, dho.ETimeHomeTimeClock );
            parameter = AddParameter( command, isReusingCmd, ":eTimeProfile", DbType.String, dho.ETimeProfile );
            // The UNUSED_buffer columns are written like any other string column, in the positions
            // the update list gives them.
            parameter = AddParameter( command, isReusingCmd, ":UNUSED_buffer1", DbType.String, dho.UnusedBuffer1 );
            parameter = AddParameter( command, isReusingCmd, ":Extra401k", DbType.Decimal, dho.Extra401k );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":UNUSED_buffer2", DbType.String, dho.UnusedBuffer2 );
            parameter = AddParameter( command, isReusingCmd, ":Email", DbType.String, dho.Email );
            parameter = AddParameter( command, isReusingCmd, ":DirectDepositActive", DbType.Byte, dho.DirectdepositActive );
            // Accounts are numbered from 1 in names and from 0 in CDirectDepositAccount. For i = 2
            // the eight parameters :DirDepAcntType2 to :AllocationMethod2 all come from
            // CDirectDepositAccount[1], in the same order as the select and update lists.
            for (Int32 i = 1; i <= ZenvatoConstants.kEmployeeDirectDepositAccounts; i++)
            {
                parameter = AddParameter( command, isReusingCmd, String.Format( ":DirDepAcntType{0}", i), DbType.UInt16, dho.CDirectDepositAccount[i-1].AccountType );
                parameter = AddParameter( command, isReusingCmd, String.Format( ":DirDepBankAcnt{0}", i), DbType.String, dho.CDirectDepositAccount[i-1].AccountNumber );
                parameter = AddParameter( command, isReusingCmd, String.Format( ":DirDepRoutingNum{0}", i), DbType.String, dho.CDirectDepositAccount[i-1].RoutingNumber );
                parameter = AddParameter( command, isReusingCmd, String.Format( ":DirDepPreNoteStat{0}", i), DbType.UInt16, dho.CDirectDepositAccount[i-1].PreNoteStatus );
                // Each account's pre-note GUID uses AddGuidParameter, like the employee's own
                // GUID.
                parameter = AddGuidParameter( command, isReusingCmd, String.Format( ":DepPreNoteGUID{0}", i), dho.CDirectDepositAccount[i-1].Guid );
                parameter = AddParameter( command, isReusingCmd, String.Format( ":PreNoteStatDate{0}", i), DbType.Date, dho.CDirectDepositAccount[i-1].PreNoteStatusDate );
                // The per-account amount/percent uses precision 39 and scale 19 on this path,
                // while SaveDirectDepositInfo binds the same columns with 23 and 9.
                parameter = AddParameter( command, isReusingCmd, String.Format( ":AmtPercentDist{0}", i), DbType.Decimal, dho.CDirectDepositAccount[i-1].AmountPercentToDistribute );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, String.Format( ":AllocationMethod{0}", i), DbType.UInt32, dho.CDirectDepositAccount[i-1].AllocationMethod );
            }
            parameter = AddParameter( command, isReusingCmd, ":Employee_LastName", DbType.String, dho.LastName );
            parameter = AddParameter( command, isReusingCmd, ":Employee_FirstName", DbType.String, dho.FirstName );
            parameter = AddParameter( command, isReusingCmd, ":Employee_MiddleInit", DbType.String, dho.MI );
            // The insert stores one more than the DHO's revision, so a DHO at revision 0 is
            // written with counter 1. In the default unchecked context, UInt32.MaxValue + 1 wraps
            // to 0. The update path reaches the same +1 in SQL instead.
            parameter = AddParameter( command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber + 1);
            parameter = AddParameter( command, isReusingCmd, ":Employee_Suffix", DbType.String, dho.Suffix );
            parameter = AddParameter( command, isReusingCmd, ":BirthDate", DbType.Date, dho.BirthDate );
            parameter = AddParameter( command, isReusingCmd, ":Gender", DbType.UInt16, (UInt16)dho.Gender );
            parameter = AddParameter( command, isReusingCmd, ":IsMedInsAvail", DbType.Byte, dho.IsMedInsAvail );
            parameter = AddParameter( command, isReusingCmd, ":RehireDate", DbType.Date, dho.RehireDate );
            parameter = AddParameter( command, isReusingCmd, ":IsW2viaEmail", DbType.Byte, dho.IsW2viaEmail );
            parameter = AddParameter( command, isReusingCmd, ":ExtraSimple", DbType.Decimal, dho.ExtraSimple );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":ExtraR401k", DbType.Decimal, dho.ExtraR401k );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":ExtraIRA", DbType.Decimal, dho.ExtraIRA );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":ExtraRIRA", DbType.Decimal, dho.ExtraRIRA );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":Extra403b", DbType.Decimal, dho.Extra403b );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":ExtraR403b", DbType.Decimal, dho.ExtraR403b );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":Extra457b", DbType.Decimal, dho.Extra457b );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":Extra408k", DbType.Decimal, dho.Extra408k );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":Uses401k", DbType.Byte, dho.Uses401k );
            parameter = AddParameter( command, isReusingCmd, ":UsesSIMPLE", DbType.Byte, dho.UsesSimple );
            parameter = AddParameter( command, isReusingCmd, ":UsesR401k", DbType.Byte, dho.UsesR401k );
            parameter = AddParameter( command, isReusingCmd, ":UsesIRA", DbType.Byte, dho.UsesIRA );
            parameter = AddParameter( command, isReusingCmd, ":UsesRIRA", DbType.Byte, dho.UsesRIRA );
            parameter = AddParameter( command, isReusingCmd, ":Uses403b", DbType.Byte, dho.Uses403b );
            parameter = AddParameter( command, isReusingCmd, ":UsesR403b", DbType.Byte, dho.UsesR403b );
            parameter = AddParameter( command, isReusingCmd, ":Uses457b", DbType.Byte, dho.Uses457b );
            parameter = AddParameter( command, isReusingCmd, ":Uses408k", DbType.Byte, dho.Uses408k );
            parameter = AddParameter( command, isReusingCmd, ":VacationAmount", DbType.Decimal, dho.VacationAmount );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":SickAmount", DbType.Decimal, dho.SickAmount );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":ExtVacAccrualMethod", DbType.Int32, dho.ExtraVacationAccrualMethod );
            parameter = AddParameter( command, isReusingCmd, ":ExtSickAccrualMethod", DbType.Int32, dho.ExtraSickTimeAccrualMethod );
            parameter = AddParameter( command, isReusingCmd, ":ExtraMEDFSA", DbType.Decimal, dho.ExtraMEDFSA );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":ExtraDEPJOINTFSA", DbType.Decimal, dho.ExtraDEPJOINTFSA );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":ExtraDEPFSA", DbType.Decimal, dho.ExtraDEPFSA );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":ExtraADOPTFSA", DbType.Decimal, dho.ExtraADOPTFSA );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":LastVacAccrualDate", DbType.Date, dho.LastVacationAccrualDate );
            parameter = AddParameter( command, isReusingCmd, ":LastSickAccrualDate", DbType.Date, dho.LastSickAccrualDate );
            parameter = AddParameter( command, isReusingCmd, ":DEPFSAStatus", DbType.Int32, dho.DEPFSAStatus );
            parameter = AddParameter( command, isReusingCmd, ":VacationAccrualCap", DbType.Decimal, dho.VacationAccrualCap );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":SickTimeAccrualCap", DbType.Decimal, dho.SickTimeAccrualCap );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":NickName", DbType.String, dho.NickName );
            parameter = AddParameter( command, isReusingCmd, ":PhoneWork", DbType.String, dho.PhoneWork );
            parameter = AddParameter( command, isReusingCmd, ":PhoneMobile", DbType.String, dho.PhoneMobile );
            parameter = AddParameter( command, isReusingCmd, ":EmailHome", DbType.String, dho.EmailHome );
            parameter = AddParameter( command, isReusingCmd, ":EthnicOrigin", DbType.Int16, dho.EthnicOrigin );
            parameter = AddParameter( command, isReusingCmd, ":MaritalStatus", DbType.Int16, dho.MaritalStatus );
            parameter = AddParameter( command, isReusingCmd, ":EmergencyName", DbType.String, dho.EmergencyContactName );
            parameter = AddParameter( command, isReusingCmd, ":EmergencyRel", DbType.String, dho.EmergencyContactRelationship );
            parameter = AddParameter( command, isReusingCmd, ":EmergencyPhone1", DbType.String, dho.EmergencyContactPhone1 );
            parameter = AddParameter( command, isReusingCmd, ":EmergencyPhone2", DbType.String, dho.EmergencyContactPhone2 );
            parameter = AddParameter( command, isReusingCmd, ":EmploymentStatus", DbType.Int16, dho.EmploymentStatus );
            parameter = AddParameter( command, isReusingCmd, ":JobTitle", DbType.String, dho.JobTitle );
            parameter = AddParameter( command, isReusingCmd, ":JobCode", DbType.String, dho.JobCode );
            parameter = AddGuidParameter( command, isReusingCmd, ":SupervisorGUID", dho.SupervisorGuid );
            parameter = AddParameter( command, isReusingCmd, ":Division", DbType.String, dho.Division );
            parameter = AddParameter( command, isReusingCmd, ":Location", DbType.String, dho.Location );
            parameter = AddParameter( command, isReusingCmd, ":Department", DbType.String, dho.Department );
            parameter = AddParameter( command, isReusingCmd, ":I9VerificationStatus", DbType.Int16, dho.I9VerificationStatus );
            parameter = AddParameter( command, isReusingCmd, ":I9ReverificationDate", DbType.Date, dho.I9ReverificationDate );
            parameter = AddParameter( command, isReusingCmd, ":NextReviewDate", DbType.Date, dho.NextReviewDate );
            parameter = AddGuidParameter( command, isReusingCmd, ":PhotoGUID", dho.PhotoGuid );
            parameter = AddParameter( command, isReusingCmd, ":StateDependents", DbType.Int32, dho.StateDependents );
            parameter = AddParameter( command, isReusingCmd, ":LocalDependents", DbType.Int32, dho.LocalDependents );
            parameter = AddParameter( command, isReusingCmd, ":FedUseHigherWH", DbType.Byte, dho.FedUseHigherWH );
            parameter = AddParameter( command, isReusingCmd, ":FedDependentAmt", DbType.Decimal, dho.FedDependentAmt );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":FedOtherIncomeAmt", DbType.Decimal, dho.FedOtherIncomeAmt );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":FedDeductionAmt", DbType.Decimal, dho.FedDeductionAmt );
            parameter.Precision = 39; parameter.Scale = 19;
            parameter = AddParameter( command, isReusingCmd, ":BasedOnTaxDate", DbType.Int32, dho.BasedOnTaxDate );
            // ERMID, SyncPriteBex and ExpansionBuffer come last, matching their place at the end
            // of the update list.
            parameter = AddGuidParameter( command, isReusingCmd, ":ERMID", dho.ERMID );
            parameter = AddParameter(command, isReusingCmd, ":SyncPriteBex", DbType.Byte, dho.SyncPriteBex);
			parameter = AddParameter(command, isReusingCmd, ":ExpansionBuffer", DbType.String, dho.ExpansionBuffer);
        }

        /// <summary>
        /// Binds the SET values for group 0 in exactly the order of the "?" markers in
        /// GetUpdateColumnsForGroup. The markers bind by position, so the ":name" strings only
        /// label the parameters. The base's parameters come first, matching the base assignments
        /// that GetUpdateColumnsForGroup puts ahead of this class's list. The WHERE values are
        /// added separately by AddUpdateWhereParametersForDHO. Other groups throw.
        /// </summary>
        protected override void AddUpdateCommandParametersForDHO(Int32 groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, Boolean isReusingCmd)
        {
            // The base adds its SET parameters before any of these, in the same order as its
            // columns at the front of the SET list.
            base.AddUpdateCommandParametersForDHO( groupNumber, baseDHO, command, dbOperation, isReusingCmd );

            IDbDataParameter parameter;
            
            EmployeeDHO dho = (EmployeeDHO)baseDHO;

            // Only group 0 carries employee columns; any other group throws below after the base
            // has added its parameters.
            if ( groupNumber == 0 )
            {
                // add parameters for the field values
                parameter = AddParameter( command, isReusingCmd, ":EmployeeID", DbType.String, dho.ID);
                // EmployeeGUID is also written in the SET list with the DHO's own GUID, the same
                // value the WHERE clause matches on.
                parameter = AddGuidParameter( command, isReusingCmd, ":EmployeeGUID", dho.Guid );
                parameter = AddParameter( command, isReusingCmd, ":EmployeeName", DbType.String, dho.EmployeeName );
                parameter = AddParameter( command, isReusingCmd, ":Address1", DbType.String, dho.Address1 );
                parameter = AddParameter( command, isReusingCmd, ":Address2", DbType.String, dho.Address2 );
                parameter = AddParameter( command, isReusingCmd, ":City", DbType.String, dho.City );
                parameter = AddParameter( command, isReusingCmd, ":State", DbType.String, dho.State );
                parameter = AddParameter( command, isReusingCmd, ":ZIP", DbType.String, dho.ZIP );
                parameter = AddParameter( command, isReusingCmd, ":Country", DbType.String, dho.Country );
                parameter = AddParameter( command, isReusingCmd, ":EmployeeSSN", DbType.String, dho.SSN );
                parameter = AddParameter( command, isReusingCmd, ":EmployeeIsInactive", DbType.Byte, dho.Inactive );
                parameter = AddParameter( command, isReusingCmd, ":Type", DbType.String, dho.Type );
                // The same 1-based names over the 0-based CustomFields array as in the insert.
                for (Int32 i = 1; i <= ZenvatoConstants.kEmployeeCustomFields; i++)
                {
                    parameter = AddParameter( command, isReusingCmd, String.Format( ":CustomField{0}", i), DbType.String, dho.CustomFields[i-1] );
                }
                parameter = AddParameter( command, isReusingCmd, ":Retirement", DbType.Byte, dho.Retirement );
                parameter = AddParameter( command, isReusingCmd, ":PayFrequency", DbType.UInt16, (UInt16)dho.PayFrequency );
                parameter = AddParameter( command, isReusingCmd, ":Statutory", DbType.Byte, dho.Statutory );
                parameter = AddParameter( command, isReusingCmd, ":TaxState", DbType.String, dho.TaxState );
                parameter = AddParameter( command, isReusingCmd, ":TaxLocality", DbType.String, dho.TaxLocality );
                parameter = AddParameter( command, isReusingCmd, ":StateFilingStatus", DbType.UInt16, dho.StateFilingstatus );
                parameter = AddParameter( command, isReusingCmd, ":LocalFilingStatus", DbType.UInt16, dho.LocalFilingStatus );
                parameter = AddParameter( command, isReusingCmd, ":FedFilingStatus", DbType.UInt16, dho.FedfilingStatus );
                parameter = AddParameter( command, isReusingCmd, ":FedAllowances", DbType.UInt16, dho.FedAllowances );
                parameter = AddParameter( command, isReusingCmd, ":StateAllowances", DbType.UInt16, dho.StateAllowances );
                parameter = AddParameter( command, isReusingCmd, ":LocalAllowances", DbType.UInt16, dho.LocalAllowances );
                parameter = AddParameter( command, isReusingCmd, ":ExtraFIT", DbType.Decimal, dho.ExtraFIT );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":ExtraSIT", DbType.Decimal, dho.ExtraSIT );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":ExtraLIT", DbType.Decimal, dho.ExtraLIT );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":PayStatus", DbType.UInt16, (UInt16)dho.PayStatus );
                parameter = AddParameter( command, isReusingCmd, ":HireDate", DbType.Date, dho.HireDate );
                parameter = AddParameter( command, isReusingCmd, ":TerminationDate", DbType.Date, dho.TerminationDate );
                parameter = AddParameter( command, isReusingCmd, ":PhoneNumber", DbType.String, dho.PhoneNumber );
                parameter = AddParameter( command, isReusingCmd, ":IsSalesRep", DbType.Byte, dho.IsSalesRep );
                parameter = AddParameter( command, isReusingCmd, ":IsEmployee", DbType.Byte, dho.IsEmployee );
                parameter = AddParameter( command, isReusingCmd, ":HourlyEmpType", DbType.Int16, (Int16)dho.HourlyEmpType );
                parameter = AddParameter( command, isReusingCmd, ":DefaultHour", DbType.Decimal, dho.DefaultHour );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":BillingRate", DbType.Decimal, dho.BillingRate );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":eTimeEmpID", DbType.String, dho.ETimeEmpID );
                parameter = AddParameter( command, isReusingCmd, ":eTimeBadgeNum", DbType.String, dho.ETimeBadgeNum );
                parameter = AddParameter( command, isReusingCmd, ":eTimeDept", DbType.String, dho.ETimeDept );
                parameter = AddParameter( command, isReusingCmd, ":eTimePayClass", DbType.String, dho.ETimePayClass );
                parameter = AddParameter( command, isReusingCmd, ":eTimeHomeTimeClock", DbType.String, dho.ETimeHomeTimeClock );
                parameter = AddParameter( command, isReusingCmd, ":eTimeProfile", DbType.String, dho.ETimeProfile );
                parameter = AddParameter( command, isReusingCmd, ":UNUSED_buffer1", DbType.String, dho.UnusedBuffer1 );
                parameter = AddParameter( command, isReusingCmd, ":Extra401k", DbType.Decimal, dho.Extra401k );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":UNUSED_buffer2", DbType.String, dho.UnusedBuffer2 );
                parameter = AddParameter( command, isReusingCmd, ":Email", DbType.String, dho.Email );
                parameter = AddParameter( command, isReusingCmd, ":DirectDepositActive", DbType.Byte, dho.DirectdepositActive );
                // The same eight parameters per account as the insert, in the order of the DirDep…
                // block in the update list.
                for (Int32 i = 1; i <= ZenvatoConstants.kEmployeeDirectDepositAccounts; i++)
                {
                    parameter = AddParameter( command, isReusingCmd, String.Format( ":DirDepAcntType{0}", i), DbType.UInt16, dho.CDirectDepositAccount[i-1].AccountType );
                    parameter = AddParameter( command, isReusingCmd, String.Format( ":DirDepBankAcnt{0}", i), DbType.String, dho.CDirectDepositAccount[i-1].AccountNumber );
                    parameter = AddParameter( command, isReusingCmd, String.Format( ":DirDepRoutingNum{0}", i), DbType.String, dho.CDirectDepositAccount[i-1].RoutingNumber );
                    parameter = AddParameter( command, isReusingCmd, String.Format( ":DirDepPreNoteStat{0}", i), DbType.UInt16, dho.CDirectDepositAccount[i-1].PreNoteStatus );
                    parameter = AddGuidParameter( command, isReusingCmd, String.Format( ":DepPreNoteGUID{0}", i), dho.CDirectDepositAccount[i-1].Guid );
                    parameter = AddParameter( command, isReusingCmd, String.Format( ":PreNoteStatDate{0}", i), DbType.Date, dho.CDirectDepositAccount[i-1].PreNoteStatusDate );
                    parameter = AddParameter( command, isReusingCmd, String.Format( ":AmtPercentDist{0}", i), DbType.Decimal, dho.CDirectDepositAccount[i-1].AmountPercentToDistribute );
                    parameter.Precision = 39; parameter.Scale = 19;
                    parameter = AddParameter( command, isReusingCmd, String.Format( ":AllocationMethod{0}", i), DbType.UInt32, dho.CDirectDepositAccount[i-1].AllocationMethod );
                }
                parameter = AddParameter( command, isReusingCmd, ":Employee_LastName", DbType.String, dho.LastName );
                parameter = AddParameter( command, isReusingCmd, ":Employee_FirstName", DbType.String, dho.FirstName );
                parameter = AddParameter( command, isReusingCmd, ":Employee_MiddleInit", DbType.String, dho.MI );
                // The unchanged revision is bound here because the SQL adds one itself
                // ("LastUpdateCounter" = ?+1). For example, revision 7 is sent and 8 is stored,
                // the same value the insert would have written. Adding 1 here as well would store
                // 9.
                parameter = AddParameter( command, isReusingCmd, ":LastUpdateCounter", DbType.UInt32, dho.MyRevision.RevisionNumber);
                parameter = AddParameter( command, isReusingCmd, ":Employee_Suffix", DbType.String, dho.Suffix );
                parameter = AddParameter( command, isReusingCmd, ":BirthDate", DbType.Date, dho.BirthDate );
                parameter = AddParameter( command, isReusingCmd, ":Gender", DbType.UInt16, (UInt16)dho.Gender );
                parameter = AddParameter( command, isReusingCmd, ":IsMedInsAvail", DbType.Byte, dho.IsMedInsAvail );
                parameter = AddParameter( command, isReusingCmd, ":RehireDate", DbType.Date, dho.RehireDate );
                parameter = AddParameter( command, isReusingCmd, ":IsW2viaEmail", DbType.Byte, dho.IsW2viaEmail );
                parameter = AddParameter( command, isReusingCmd, ":ExtraSimple", DbType.Decimal, dho.ExtraSimple );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":ExtraR401k", DbType.Decimal, dho.ExtraR401k );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":ExtraIRA", DbType.Decimal, dho.ExtraIRA );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":ExtraRIRA", DbType.Decimal, dho.ExtraRIRA );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":Extra403b", DbType.Decimal, dho.Extra403b );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":ExtraR403b", DbType.Decimal, dho.ExtraR403b );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":Extra457b", DbType.Decimal, dho.Extra457b );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":Extra408k", DbType.Decimal, dho.Extra408k );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":Uses401k", DbType.Byte, dho.Uses401k );
                parameter = AddParameter( command, isReusingCmd, ":UsesSIMPLE", DbType.Byte, dho.UsesSimple );
                parameter = AddParameter( command, isReusingCmd, ":UsesR401k", DbType.Byte, dho.UsesR401k );
                parameter = AddParameter( command, isReusingCmd, ":UsesIRA", DbType.Byte, dho.UsesIRA );
                parameter = AddParameter( command, isReusingCmd, ":UsesRIRA", DbType.Byte, dho.UsesRIRA );
                parameter = AddParameter( command, isReusingCmd, ":Uses403b", DbType.Byte, dho.Uses403b );
                parameter = AddParameter( command, isReusingCmd, ":UsesR403b", DbType.Byte, dho.UsesR403b );
                parameter = AddParameter( command, isReusingCmd, ":Uses457b", DbType.Byte, dho.Uses457b );
                parameter = AddParameter( command, isReusingCmd, ":Uses408k", DbType.Byte, dho.Uses408k );
                parameter = AddParameter( command, isReusingCmd, ":VacationAmount", DbType.Decimal, dho.VacationAmount );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":SickAmount", DbType.Decimal, dho.SickAmount );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":ExtVacAccrualMethod", DbType.Int32, dho.ExtraVacationAccrualMethod );
                parameter = AddParameter( command, isReusingCmd, ":ExtSickAccrualMethod", DbType.Int32, dho.ExtraSickTimeAccrualMethod );
                parameter = AddParameter( command, isReusingCmd, ":ExtraMEDFSA", DbType.Decimal, dho.ExtraMEDFSA );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":ExtraDEPJOINTFSA", DbType.Decimal, dho.ExtraDEPJOINTFSA );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":ExtraDEPFSA", DbType.Decimal, dho.ExtraDEPFSA );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":ExtraADOPTFSA", DbType.Decimal, dho.ExtraADOPTFSA );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":LastVacAccrualDate", DbType.Date, dho.LastVacationAccrualDate );
                parameter = AddParameter( command, isReusingCmd, ":LastSickAccrualDate", DbType.Date, dho.LastSickAccrualDate );
                parameter = AddParameter( command, isReusingCmd, ":DEPFSAStatus", DbType.Int32, dho.DEPFSAStatus );
                parameter = AddParameter( command, isReusingCmd, ":VacationAccrualCap", DbType.Decimal, dho.VacationAccrualCap );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":SickTimeAccrualCap", DbType.Decimal, dho.SickTimeAccrualCap );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":NickName", DbType.String, dho.NickName );
                parameter = AddParameter( command, isReusingCmd, ":PhoneWork", DbType.String, dho.PhoneWork );
                parameter = AddParameter( command, isReusingCmd, ":PhoneMobile", DbType.String, dho.PhoneMobile );
                parameter = AddParameter( command, isReusingCmd, ":EmailHome", DbType.String, dho.EmailHome );
                parameter = AddParameter( command, isReusingCmd, ":EthnicOrigin", DbType.Int16, dho.EthnicOrigin );
                parameter = AddParameter( command, isReusingCmd, ":MaritalStatus", DbType.Int16, dho.MaritalStatus );
                parameter = AddParameter( command, isReusingCmd, ":EmergencyName", DbType.String, dho.EmergencyContactName );
                parameter = AddParameter( command, isReusingCmd, ":EmergencyRel", DbType.String, dho.EmergencyContactRelationship );
                parameter = AddParameter( command, isReusingCmd, ":EmergencyPhone1", DbType.String, dho.EmergencyContactPhone1 );
                parameter = AddParameter( command, isReusingCmd, ":EmergencyPhone2", DbType.String, dho.EmergencyContactPhone2 );
                parameter = AddParameter( command, isReusingCmd, ":EmploymentStatus", DbType.Int16, dho.EmploymentStatus );
                parameter = AddParameter( command, isReusingCmd, ":JobTitle", DbType.String, dho.JobTitle );
                parameter = AddParameter( command, isReusingCmd, ":JobCode", DbType.String, dho.JobCode );
                parameter = AddGuidParameter( command, isReusingCmd, ":SupervisorGUID", dho.SupervisorGuid );
                parameter = AddParameter( command, isReusingCmd, ":Division", DbType.String, dho.Division );
                parameter = AddParameter( command, isReusingCmd, ":Location", DbType.String, dho.Location );
                parameter = AddParameter( command, isReusingCmd, ":Department", DbType.String, dho.Department );
                parameter = AddParameter( command, isReusingCmd, ":I9VerificationStatus", DbType.Int16, dho.I9VerificationStatus );
                parameter = AddParameter( command, isReusingCmd, ":I9ReverificationDate", DbType.Date, dho.I9ReverificationDate );
                parameter = AddParameter( command, isReusingCmd, ":NextReviewDate", DbType.Date, dho.NextReviewDate );
                parameter = AddGuidParameter( command, isReusingCmd, ":PhotoGUID", dho.PhotoGuid );
                parameter = AddParameter( command, isReusingCmd, ":StateDependents", DbType.Int32, dho.StateDependents );
                parameter = AddParameter( command, isReusingCmd, ":LocalDependents", DbType.Int32, dho.LocalDependents );
                parameter = AddParameter( command, isReusingCmd, ":FedUseHigherWH", DbType.Byte, dho.FedUseHigherWH );
                parameter = AddParameter( command, isReusingCmd, ":FedDependentAmt", DbType.Decimal, dho.FedDependentAmt );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":FedOtherIncomeAmt", DbType.Decimal, dho.FedOtherIncomeAmt );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":FedDeductionAmt", DbType.Decimal, dho.FedDeductionAmt );
                parameter.Precision = 39; parameter.Scale = 19;
                parameter = AddParameter( command, isReusingCmd, ":BasedOnTaxDate", DbType.Int32, dho.BasedOnTaxDate );
                parameter = AddGuidParameter( command, isReusingCmd, ":ERMID", dho.ERMID );
                parameter = AddParameter(command, isReusingCmd, ":SyncPriteBex", DbType.Byte, dho.SyncPriteBex);
				// The last SET value, matching the final "ExpansionBuffer" = ? in the update list;
				// any parameter added after it would bind to the WHERE markers.
				parameter = AddParameter(command, isReusingCmd, ":ExpansionBuffer", DbType.String, dho.ExpansionBuffer);
            }
            else
            {
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }
        }

        /// <summary>
        /// Supplies the two values for GetWhereClause's EmployeeGUID/LastUpdateCounter condition,
        /// after the base's WHERE parameters, in the same order GetWhereClause places the base
        /// condition first. An update matches the row only if its stored counter still equals the
        /// expected revision. Once another save has raised the counter, no row matches and the
        /// affected count is 0.
        /// </summary>
        protected override void AddUpdateWhereParametersForDHO(Int32 groupNumber, EntityDHO baseDHO, IDbCommand command, DbOperationContext dbOperation, Boolean isReusingCmd)
        {
            base.AddUpdateWhereParametersForDHO( groupNumber, baseDHO, command, dbOperation, isReusingCmd );
            
            // add parameters for the keys
            EmployeeDHO dho = (EmployeeDHO)baseDHO;

            IDbDataParameter parameter;
            // The key value, from the DHO as loaded or assigned, is bound before the counter,
            // matching the order in the WHERE text.
            parameter = AddGuidParameter( command, isReusingCmd, ":WhEmployeeGUID", dho.Guid );
            
            // Group 0 expects the revision the DHO was loaded with. Later groups expect one more,
            // the counter the group-0 "?+1" has already written: loaded at 7, group 0 stores 8,
            // and a later group matches on 8.
            UInt32 expectedRevision = dho.MyRevision.RevisionNumber;
            if ( groupNumber > 0 ) expectedRevision = expectedRevision + 1;
            parameter = AddParameter( command, isReusingCmd, ":WhLastUpdateCounter", DbType.UInt32, expectedRevision );
        }

        /// <summary>
        /// Builds the SET list with the base assignments first, then a comma, then this class's
        /// columns. Each column is "= ?", except LastUpdateCounter, which is set to its bound value
        /// plus one. The order of names here is the binding order for
        /// AddUpdateCommandParametersForDHO, so adding or moving a column means the same change
        /// there. Any group other than 0 throws.
        /// </summary>
        protected override String GetUpdateColumnsForGroup(Int32 groupNumber)
        {
            String updateColumns = base.GetUpdateColumnsForGroup(groupNumber);
            // A null or empty base list gets no comma, so the SET list then starts at
            // "EmployeeID".
            if (updateColumns != null && updateColumns.Length > 0) updateColumns += ", ";

            if (groupNumber == 0)
            {
                // CustomField1 to 5 and the DirDep… block for accounts 1 to 4 match the fixed
                // counts used by the parameter loops. "LastUpdateCounter" = ?+1 is the only
                // assignment that is not a plain placeholder.
                updateColumns += "\"EmployeeID\" = ?, \"EmployeeGUID\" = ?, \"EmployeeName\" = ?, \"Address1\" = ?, \"Address2\" = ?, \"City\" = ?, \"State\" = ?, \"ZIP\" = ?, \"Country\" = ?, \"EmployeeSSN\" = ?, \"EmployeeIsInactive\" = ?, \"Type\" = ?, \"CustomField1\" = ?, \"CustomField2\" = ?, \"CustomField3\" = ?, \"CustomField4\" = ?, \"CustomField5\" = ?, \"Retirement\" = ?, \"PayFrequency\" = ?, \"Statutory\" = ?, \"TaxState\" = ?, \"TaxLocality\" = ?, \"StateFilingStatus\" = ?, \"LocalFilingStatus\" = ?, \"FedFilingStatus\" = ?, \"FedAllowances\" = ?, \"StateAllowances\" = ?, \"LocalAllowances\" = ?, \"ExtraFIT\" = ?, \"ExtraSIT\" = ?, \"ExtraLIT\" = ?, \"PayStatus\" = ?, \"HireDate\" = ?, \"TerminationDate\" = ?, \"PhoneNumber\" = ?, \"IsSalesRep\" = ?, \"IsEmployee\" = ?, \"HourlyEmpType\" = ?, \"DefaultHour\" = ?, \"BillingRate\" = ?, \"eTimeEmpID\" = ?, \"eTimeBadgeNum\" = ?, \"eTimeDept\" = ?, \"eTimePayClass\" = ?, \"eTimeHomeTimeClock\" = ?, \"eTimeProfile\" = ?, \"UNUSED_buffer1\" = ?, \"Extra401k\" = ?, \"UNUSED_buffer2\" = ?, \"Email\" = ?, \"DirectDepositActive\" = ?, \"DirDepAcntType1\" = ?, \"DirDepBankAcnt1\" = ?, \"DirDepRoutingNum1\" = ?, \"DirDepPreNoteStat1\" = ?, \"DepPreNoteGUID1\" = ?, \"PreNoteStatDate1\" = ?, \"AmtPercentDist1\" = ?, \"AllocationMethod1\" = ?, \"DirDepAcntType2\" = ?, \"DirDepBankAcnt2\" = ?, \"DirDepRoutingNum2\" = ?, \"DirDepPreNoteStat2\" = ?, \"DepPreNoteGUID2\" = ?, \"PreNoteStatDate2\" = ?, \"AmtPercentDist2\" = ?, \"AllocationMethod2\" = ?, \"DirDepAcntType3\" = ?, \"DirDepBankAcnt3\" = ?, \"DirDepRoutingNum3\" = ?, \"DirDepPreNoteStat3\" = ?, \"DepPreNoteGUID3\" = ?, \"PreNoteStatDate3\" = ?, \"AmtPercentDist3\" = ?, \"AllocationMethod3\" = ?, \"DirDepAcntType4\" = ?, \"DirDepBankAcnt4\" = ?, \"DirDepRoutingNum4\" = ?, \"DirDepPreNoteStat4\" = ?, \"DepPreNoteGUID4\" = ?, \"PreNoteStatDate4\" = ?, \"AmtPercentDist4\" = ?, \"AllocationMethod4\" = ?, \"Employee_LastName\" = ?, \"Employee_FirstName\" = ?, \"Employee_MiddleInit\" = ?, \"LastUpdateCounter\" = ?+1, \"Employee_Suffix\" = ?, \"BirthDate\" = ?, \"Gender\" = ?, \"IsMedInsAvail\" = ?, \"RehireDate\" = ?, \"IsW2viaEmail\" = ?, \"ExtraSimple\" = ?, \"ExtraR401k\" = ?, \"ExtraIRA\" = ?, \"ExtraRIRA\" = ?, \"Extra403b\" = ?, \"ExtraR403b\" = ?, \"Extra457b\" = ?, \"Extra408k\" = ?, \"Uses401k\" = ?, \"UsesSIMPLE\" = ?, \"UsesR401k\" = ?, \"UsesIRA\" = ?, \"UsesRIRA\" = ?, \"Uses403b\" = ?, \"UsesR403b\" = ?, \"Uses457b\" = ?, \"Uses408k\" = ?, \"VacationAmount\" = ?, \"SickAmount\" = ?, \"ExtVacAccrualMethod\" = ?, \"ExtSickAccrualMethod\" = ?, \"ExtraMEDFSA\" = ?, \"ExtraDEPJOINTFSA\" = ?, \"ExtraDEPFSA\" = ?, \"ExtraADOPTFSA\" = ?, \"LastVacAccrualDate\" = ?, \"LastSickAccrualDate\" = ?, \"DEPFSAStatus\" = ?, \"VacationAccrualCap\" = ?, \"SickTimeAccrualCap\" = ?, \"NickName\" = ?, \"PhoneWork\" = ?, \"PhoneMobile\" = ?, \"EmailHome\" = ?, \"EthnicOrigin\" = ?, \"MaritalStatus\" = ?, \"EmergencyName\" = ?, \"EmergencyRel\" = ?, \"EmergencyPhone1\" = ?, \"EmergencyPhone2\" = ?, \"EmploymentStatus\" = ?, \"JobTitle\" = ?, \"JobCode\" = ?, \"SupervisorGUID\" = ?, \"Division\" = ?, \"Location\" = ?, \"Department\" = ?, \"I9VerificationStatus\" = ?, \"I9ReverificationDate\" = ?, \"NextReviewDate\" = ?, \"PhotoGUID\" = ?, \"StateDependents\" = ?, \"LocalDependents\" = ?, \"FedUseHigherWH\" = ?, \"FedDependentAmt\" = ?, \"FedOtherIncomeAmt\" = ?, \"FedDeductionAmt\" = ?, \"BasedOnTaxDate\" = ?, \"ERMID\" = ?, \"SyncPriteBex\" = ?, \"ExpansionBuffer\" = ?";
            }
            else
            {
                throw new ApplicationException(String.Format("Group {0} is not supported by {1}.", groupNumber.ToString(), this.GetType().Name));
            }

            return updateColumns;
        }

        /// <summary>
        /// When the base supplies a condition, both parts are wrapped in parentheses so an OR
        /// inside the base clause cannot bind across this AND. For example, base "A = ? OR B = ?"
        /// becomes "(A = ? OR B = ?) AND (\"EmployeeGUID\" = ? AND \"LastUpdateCounter\" = ?)".
        /// With no base condition the employee pair stands alone. The marker order, base first and
        /// then GUID and counter, is the order AddUpdateWhereParametersForDHO binds.
        /// </summary>
        protected override String GetWhereClause()
        {
            String whereClause = base.GetWhereClause();
            String myWhere = "\"EmployeeGUID\" = ? AND \"LastUpdateCounter\" = ?";

            if (whereClause != null && whereClause.Length > 0)
                whereClause = String.Format("({0}) AND ({1})", whereClause, myWhere);
            else
                whereClause = myWhere;

            return whereClause;
        }

        /// <summary>
        /// For a batch of employee keys, deletes the rows of six child data-access objects and
        /// returns the sum of the row counts they report. Each block first selects from the
        /// Employee table the column that child is keyed by. That is EmpRecordNumber for earning
        /// summaries, pay info, payroll fields and raise history, and EmployeeGUID for reviews and
        /// special fields. It then passes those values and this DLO's type to the child's
        /// DeleteForParents. An empty key list queries nothing and returns 0; the Employee rows
        /// themselves are not deleted here.
        /// </summary>
        public override Int32 DeleteChildrenOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Int32 rowsAffected = 0;

            // No keys means no selects and no child calls, so nothing is written.
            if (parentKeys.Count > 0)
            {
                Log.Debug(LogFile.LogCategory.Database, "Deleting children of Employee parents");

                #region Children

                // employeeEarningSummary
                {
                    // Record numbers are wrapped as KeyInfo<Int32> because this child is matched
                    // on EmpRecordNumber, not on GUIDs.
                    List<KeyInfoBase> recordIDs = new List<KeyInfoBase>();
                    using (IDbCommand command = dbOperation.CreateCommand())
                    {
                        StringBuilder sql = new StringBuilder();
                        // This select turns the caller's parent keys into the record numbers of
                        // those employees. The WHERE text is appended below from the keys
                        // themselves.
                        sql.AppendFormat("SELECT \"EmpRecordNumber\" FROM {0}", DbManager.Instance.FormatTableName(this.TableName));
                        command.CommandType = CommandType.Text;

                        // prevKey ends as the last key and is what AppendEndOfWhereClause
                        // receives. first is passed by ref so AppendKeyToWhereClause can change
                        // it, and AppendStartOfWhereClause runs only while first is still true.
                        KeyInfoBase prevKey = null;
                        bool first = true;

                        foreach (KeyInfoBase key in parentKeys)
                        {
                            prevKey = key;
                            if (first)
                            {
                                AppendStartOfWhereClause(sql, key);
                            }
                            AppendKeyToWhereClause(sql, false, key, command, ref first);
                        }
                        AppendEndOfWhereClause(sql, prevKey);
                        command.CommandText = sql.ToString();

                        // The select is bracketed with DbOperationType.Select and no DHO. This
                        // class's PostExecuteCommand acts only on inserts, so only the base
                        // handling runs for it.
                        PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                        // The using blocks dispose the reader and command before the child runs
                        // its own statements on the same dbOperation, so no reader is left open on
                        // that context during the child delete.
                        using (IDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                KeyInfo<Int32> keyInfo = new KeyInfo<Int32>(GetInt32(reader, 0));

                                recordIDs.Add(keyInfo);
                            }
                        }
                        PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                    }

                    // A block whose select found no rows skips its child call.
                    if (recordIDs.Count > 0)
                    {
                        // this.GetType() tells the child which parent DLO the keys came from; an
                        // instance of a subclass passes its own type.
                        rowsAffected += EarningSummaryDLO.Instance.DeleteForParents( this.GetType(), recordIDs, dbOperation );
                    }
                }

                // employeeReviews
                {
                    // Reviews are matched on EmployeeGUID, so this block collects KeyInfo<Guid>
                    // values from the same kind of select.
                    List<KeyInfoBase> recordIDs = new List<KeyInfoBase>();
                    using (IDbCommand command = dbOperation.CreateCommand())
                    {
                        StringBuilder sql = new StringBuilder();
                        sql.AppendFormat("SELECT \"EmployeeGUID\" FROM {0}", DbManager.Instance.FormatTableName(this.TableName));
                        command.CommandType = CommandType.Text;

                        KeyInfoBase prevKey = null;
                        bool first = true;

                        foreach (KeyInfoBase key in parentKeys)
                        {
                            prevKey = key;
                            if (first)
                            {
                                AppendStartOfWhereClause(sql, key);
                            }
                            AppendKeyToWhereClause(sql, false, key, command, ref first);
                        }
                        AppendEndOfWhereClause(sql, prevKey);
                        command.CommandText = sql.ToString();

                        PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                        using (IDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                KeyInfo<Guid> keyInfo = new KeyInfo<Guid>(GetGuid(reader, 0));

                                recordIDs.Add(keyInfo);
                            }
                        }
                        PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                    }

                    if (recordIDs.Count > 0)
                    {
                        rowsAffected += EmployeeReviewDLO.Instance.DeleteForParents( this.GetType(), recordIDs, dbOperation );
                    }
                }

                // employeePayInfo
                {
                    // Pay info is keyed by record number, so this block repeats the
                    // EmpRecordNumber select for EmployeePayInfoDLO.
                    List<KeyInfoBase> recordIDs = new List<KeyInfoBase>();
                    using (IDbCommand command = dbOperation.CreateCommand())
                    {
                        StringBuilder sql = new StringBuilder();
                        sql.AppendFormat("SELECT \"EmpRecordNumber\" FROM {0}", DbManager.Instance.FormatTableName(this.TableName));
                        command.CommandType = CommandType.Text;

                        KeyInfoBase prevKey = null;
                        bool first = true;

                        foreach (KeyInfoBase key in parentKeys)
                        {
                            prevKey = key;
                            if (first)
                            {
                                AppendStartOfWhereClause(sql, key);
                            }
                            AppendKeyToWhereClause(sql, false, key, command, ref first);
                        }
                        AppendEndOfWhereClause(sql, prevKey);
                        command.CommandText = sql.ToString();

                        PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                        using (IDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                KeyInfo<Int32> keyInfo = new KeyInfo<Int32>(GetInt32(reader, 0));

                                recordIDs.Add(keyInfo);
                            }
                        }
                        PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                    }

                    if (recordIDs.Count > 0)
                    {
                        rowsAffected += EmployeePayInfoDLO.Instance.DeleteForParents( this.GetType(), recordIDs, dbOperation );
                    }
                }

                // employeePayrollFields
                {
                    // Payroll fields also use record numbers; the select runs again for this child
                    // rather than reusing an earlier list.
                    List<KeyInfoBase> recordIDs = new List<KeyInfoBase>();
                    using (IDbCommand command = dbOperation.CreateCommand())
                    {
                        StringBuilder sql = new StringBuilder();
                        sql.AppendFormat("SELECT \"EmpRecordNumber\" FROM {0}", DbManager.Instance.FormatTableName(this.TableName));
                        command.CommandType = CommandType.Text;

                        KeyInfoBase prevKey = null;
                        bool first = true;

                        foreach (KeyInfoBase key in parentKeys)
                        {
                            prevKey = key;
                            if (first)
                            {
                                AppendStartOfWhereClause(sql, key);
                            }
                            AppendKeyToWhereClause(sql, false, key, command, ref first);
                        }
                        AppendEndOfWhereClause(sql, prevKey);
                        command.CommandText = sql.ToString();

                        PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                        using (IDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                KeyInfo<Int32> keyInfo = new KeyInfo<Int32>(GetInt32(reader, 0));

                                recordIDs.Add(keyInfo);
                            }
                        }
                        PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                    }

                    if (recordIDs.Count > 0)
                    {
                        rowsAffected += EmployeePayrollFieldDLO.Instance.DeleteForParents( this.GetType(), recordIDs, dbOperation );
                    }
                }

                // employeeRaiseHistory
                {
                    // Raise history is keyed by record number as well and goes to RaiseHistoryDLO.
                    List<KeyInfoBase> recordIDs = new List<KeyInfoBase>();
                    using (IDbCommand command = dbOperation.CreateCommand())
                    {
                        StringBuilder sql = new StringBuilder();
                        sql.AppendFormat("SELECT \"EmpRecordNumber\" FROM {0}", DbManager.Instance.FormatTableName(this.TableName));
                        command.CommandType = CommandType.Text;

                        KeyInfoBase prevKey = null;
                        bool first = true;

                        foreach (KeyInfoBase key in parentKeys)
                        {
                            prevKey = key;
                            if (first)
                            {
                                AppendStartOfWhereClause(sql, key);
                            }
                            AppendKeyToWhereClause(sql, false, key, command, ref first);
                        }
                        AppendEndOfWhereClause(sql, prevKey);
                        command.CommandText = sql.ToString();

                        PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                        using (IDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                KeyInfo<Int32> keyInfo = new KeyInfo<Int32>(GetInt32(reader, 0));

                                recordIDs.Add(keyInfo);
                            }
                        }
                        PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                    }

                    if (recordIDs.Count > 0)
                    {
                        rowsAffected += RaiseHistoryDLO.Instance.DeleteForParents( this.GetType(), recordIDs, dbOperation );
                    }
                }

                {
                    // Special fields are matched on EmployeeGUID. Despite its name, the list holds
                    // the employees' GUID keys, which are passed to PRSpecialFieldsDLO.
                    List<KeyInfoBase> employeeSpecialFields = new List<KeyInfoBase>();
                    using (IDbCommand command = dbOperation.CreateCommand())
                    {
                        StringBuilder sql = new StringBuilder();
                        sql.AppendFormat("SELECT \"EmployeeGUID\" FROM {0}", DbManager.Instance.FormatTableName(this.TableName));
                        command.CommandType = CommandType.Text;

                        KeyInfoBase prevKey = null;
                        bool first = true;

                        foreach (KeyInfoBase key in parentKeys)
                        {
                            prevKey = key;
                            if (first)
                            {
                                AppendStartOfWhereClause(sql, key);
                            }
                            AppendKeyToWhereClause(sql, false, key, command, ref first);
                        }
                        AppendEndOfWhereClause(sql, prevKey);
                        command.CommandText = sql.ToString();

                        PreExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                        using (IDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                KeyInfo<Guid> keyInfo = new KeyInfo<Guid>(GetGuid(reader, 0));

                                employeeSpecialFields.Add(keyInfo);
                            }
                        }
                        PostExecuteCommand(DbOperationType.Select, null, 0, dbOperation, command);
                    }

                    if (employeeSpecialFields.Count > 0)
                    {
                        rowsAffected += PRSpecialFieldsDLO.Instance.DeleteForParents(this.GetType(), employeeSpecialFields, dbOperation);
                    }
                }

                #endregion
            }

            // The total over all six children, or 0 when no keys were given or no child reported
            // rows.
            return rowsAffected;
        }


        /// <summary>
        /// Detaches records that refer to these employees without being owned by them, instead of
        /// deleting them. The parent keys are turned into EmployeeGUIDs twice: once for
        /// EmployeeReviewDLO.ClearAssociationsForParents, and once for this class's own
        /// ClearAssociationsForParents, which clears SupervisorGUID on every employee whose
        /// supervisor is one of these parents. Both selects run under
        /// DbOperationType.ClearAssociationsOf. An empty key list returns 0 without queries.
        /// </summary>
        public override Int32 ClearAssociationsOf(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Int32 rowsAffected = 0;

            if (parentKeys.Count > 0)
            {
                Log.Debug(LogFile.LogCategory.Database, "Clear foreign keys of Employee");
                
                // A new list is made for each block, so each target gets only its own keys.
                List<KeyInfoBase> recordIDs;

                #region Associations

                // employeeReviews
                {
                    recordIDs = new List<KeyInfoBase>();
                    using (IDbCommand command = dbOperation.CreateCommand())
                    {
                        StringBuilder sql = new StringBuilder();
                        sql.AppendFormat("SELECT \"EmployeeGUID\" FROM {0}", DbManager.Instance.FormatTableName(this.TableName));
                        command.CommandType = CommandType.Text;

                        KeyInfoBase prevKey = null;
                        bool first = true;

                        foreach (KeyInfoBase key in parentKeys)
                        {
                            prevKey = key;
                            if (first)
                            {
                                AppendStartOfWhereClause(sql, key);
                            }
                            AppendKeyToWhereClause(sql, false, key, command, ref first);
                        }
                        AppendEndOfWhereClause(sql, prevKey);
                        command.CommandText = sql.ToString();

                        // The operation type passed to Pre/PostExecuteCommand is
                        // ClearAssociationsOf, unlike the Select used by DeleteChildrenOf; the
                        // insert-only override here ignores it.
                        PreExecuteCommand(DbOperationType.ClearAssociationsOf, null, 0, dbOperation, command);
                        using (IDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                KeyInfo<Guid> keyInfo = new KeyInfo<Guid>(GetGuid(reader, 0));

                                recordIDs.Add(keyInfo);
                            }
                        }
                        PostExecuteCommand(DbOperationType.ClearAssociationsOf, null, 0, dbOperation, command);
                    }

                    if (recordIDs.Count > 0)
                    {
                        rowsAffected += EmployeeReviewDLO.Instance.ClearAssociationsForParents( this.GetType(), recordIDs, dbOperation );
                    }
                }

                // employee
                {
                    recordIDs = new List<KeyInfoBase>();
                    using (IDbCommand command = dbOperation.CreateCommand())
                    {
                        StringBuilder sql = new StringBuilder();
                        sql.AppendFormat("SELECT \"EmployeeGUID\" FROM {0}", DbManager.Instance.FormatTableName(this.TableName));
                        command.CommandType = CommandType.Text;

                        KeyInfoBase prevKey = null;
                        bool first = true;

                        foreach (KeyInfoBase key in parentKeys)
                        {
                            prevKey = key;
                            if (first)
                            {
                                AppendStartOfWhereClause(sql, key);
                            }
                            AppendKeyToWhereClause(sql, false, key, command, ref first);
                        }
                        AppendEndOfWhereClause(sql, prevKey);
                        command.CommandText = sql.ToString();

                        PreExecuteCommand(DbOperationType.ClearAssociationsOf, null, 0, dbOperation, command);
                        using (IDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                KeyInfo<Guid> keyInfo = new KeyInfo<Guid>(GetGuid(reader, 0));

                                recordIDs.Add(keyInfo);
                            }
                        }
                        PostExecuteCommand(DbOperationType.ClearAssociationsOf, null, 0, dbOperation, command);
                    }

                    if (recordIDs.Count > 0)
                    {
                        // Goes through Instance, the same singleton, with this.GetType(), so
                        // ClearAssociationsForParents sees an EmployeeDLO type and runs the
                        // supervisor update. An employee recorded as its own supervisor is matched
                        // too.
                        rowsAffected += Instance.ClearAssociationsForParents( this.GetType(), recordIDs, dbOperation);
                    }
                }

                #endregion
            }

            return rowsAffected;
        }

        /// <summary>
        /// Acts only when the parent DLO type is EmployeeDLO or a subclass of it. Any other parent
        /// type, or an empty key list, returns 0 without touching the database. For employee
        /// parents the keys must be KeyInfo&lt;Guid&gt;, because the supervisor method casts each
        /// one to that type.
        /// </summary>
        public override Int32 ClearAssociationsForParents(Type parentDLOType, List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Int32 rowsAffected = 0;

            if ( parentKeys.Count > 0 )
            {
                if (parentDLOType == typeof(EmployeeDLO) || parentDLOType.IsSubclassOf(typeof(EmployeeDLO)))
                {
                    rowsAffected = ClearAssociationsForEmployee_m_supervisor_Parents( parentKeys, dbOperation );
                }
            }
            
            return rowsAffected;
        }

        /// <summary>
        /// Issues one UPDATE over the Employee table. It sets SupervisorGUID to the framework's
        /// null value for a GUID field wherever SupervisorGUID equals one of the parent keys, and
        /// returns the row count. Parameters are added in SQL order, the SET value first and then
        /// one per key, because "?" markers bind by position. A key of another type throws
        /// InvalidCastException before anything runs. At least one key is required, as
        /// ClearAssociationsForParents checks, because the WHERE text is built only from the keys.
        /// </summary>
        protected Int32 ClearAssociationsForEmployee_m_supervisor_Parents(List<KeyInfoBase> parentKeys, DbOperationContext dbOperation)
        {
            Log.Debug(LogFile.LogCategory.Database, "Clearing employees's non-owned associations for Employee parents");

            Int32 rowsAffected = 0;
            using (IDbCommand command = dbOperation.CreateCommand())
            {
                command.CommandType = CommandType.Text;

                #region Generate Update Set Clause

                StringBuilder setSql = new StringBuilder();

                String setSqlParameterName = ":set";
                setSql.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("SupervisorGUID"));
                // The value comes from GetNullValueForDbField, keyed by the Guid property's name,
                // so the cleared column holds whatever that method gives as the null GUID. :set is
                // added before any WHERE parameter, matching its place in the statement.
                EntityDLO.AddGuidParameter(command, false, setSqlParameterName, EntityDLO.GetNullValueForDbField( PropertyEnums.EmployeeProperty.Guid.ToString(), false ));

                #endregion

                #region build non-owning DLO's Where Clause

                StringBuilder whereSql = new StringBuilder();

                // Example with two keys: the WHERE text becomes ` SupervisorGUID=? OR (
                // SupervisorGUID=?)`, with the identifier as FormatIdentifier writes it, and the
                // parameters are :set, :wh0, :wh1. The first key is not wrapped; each later one
                // follows an OR inside parentheses.
                for (Int32 keyIndex = 0; keyIndex < parentKeys.Count; keyIndex++)
                {
                    KeyInfo<Guid> keyInfo = (KeyInfo<Guid>)parentKeys[keyIndex];

                    if (keyIndex > 0)
                    {
                        whereSql.Append(" OR (");
                    }

                    // :wh0, :wh1 and so on only need to differ from each other; binding follows
                    // the order of the AddGuidParameter calls.
                    String whereSqlParameterName = string.Format(":wh{0}", keyIndex.ToString());
                    whereSql.AppendFormat(" {0}=?", DbManager.Instance.FormatIdentifier("SupervisorGUID"));
                    EntityDLO.AddGuidParameter(command, false, whereSqlParameterName, keyInfo.Key);

                    if (keyIndex > 0)
                    {
                        whereSql.Append(")");
                    }
                }
                #endregion

                command.CommandText = String.Format("UPDATE {0} SET {1} WHERE {2}",
                                                    DbManager.Instance.FormatTableName(this.TableName),
                                                    setSql,
                                                    whereSql);

                // Logs the full command and its parameters at debug level before running it.
                Log.DebugFormat(LogFile.LogCategory.General, "Clearing FK's for employees: {0}", Helpers.DumpCommandAndParameters(command));
                // ExecuteNonQuery returns the number of updated employees, which is added to the
                // total and logged below.
                rowsAffected += command.ExecuteNonQuery();
            }
            Log.DebugFormat(LogFile.LogCategory.Database, "Cleared {0} employees's foreign keys.", rowsAffected.ToString());

            return rowsAffected;
        }

        #endregion

        /// <summary>
        /// Double-checked locking. The first null test skips the lock on every access once the
        /// object exists, and the second test inside the lock stops two threads that both saw null
        /// from creating two objects. s_DLO is volatile, so a thread taking the fast path sees the
        /// reference only after construction has finished.
        /// </summary>
        public static EmployeeDLO Instance
        {
            get
            {
                if (s_DLO == null)
                {
                    lock (s_syncRoot)
                    {
                        if (s_DLO == null)
                        {
                            s_DLO = new EmployeeDLO();
                        }
                    }
                }

                return s_DLO;
            }
        }

        // Builds add-on where clause for employees
        public override void AppendWhereClause(IDbCommand command, StringBuilder whereText, EntitySortOrder filter, EntityDHO dho, Boolean isForEnumerator, Boolean isMovingForward)
        {
            // Adds a sales-rep condition when filter is a SalesRepFilter; any other filter gets
            // only the base text. Comparing whereText's length before and after the base call
            // shows whether the base wrote anything; only then is the new condition joined as "
            // AND ( ... )". Only writes " IsSalesRep = ? " and Exclude writes " IsEmployee = ?".
            // In both cases one unnamed UInt16 parameter with value 1 is appended, so the byte
            // flag is tested for 1. Example: base "X = ?" with Only becomes "X = ? AND (
            // IsSalesRep = ?  )".
            Int32 prevWhereLength = whereText.Length;
            base.AppendWhereClause(command, whereText, filter, dho, isForEnumerator, isMovingForward);
            // True when the base added no text, in which case the sales-rep condition starts the
            // clause without AND.
            Boolean first = (prevWhereLength == whereText.Length);

            SalesRepFilter salesRepFilter = filter as SalesRepFilter;
            if ( salesRepFilter != null )
            {
                Boolean needCloseParen = false;

                if (! first)
                {
                    whereText.Append(" AND (");
                    needCloseParen = true;
                }

                first = false;

                if ( salesRepFilter.FilterType == SalesRepFilter.SalesRepFilterType.Only )
                {
                    whereText.AppendFormat(" IsSalesRep = ? ");
                }
                else if ( salesRepFilter.FilterType == SalesRepFilter.SalesRepFilterType.Exclude )
                {
                    whereText.AppendFormat(" IsEmployee = ?");
                }

                // Created with CreateParameter and given no name, so it binds purely by its
                // position after any parameters the base added.
                IDbDataParameter parameter = command.CreateParameter();
                parameter.DbType = DbType.UInt16;
                parameter.Value = 1;
                command.Parameters.Add(parameter);

                if (needCloseParen)
                {
                    whereText.Append(" )");
                }
            }
        }

        /// <summary>
        /// Gives the DbType for a property's column, defaulting to AnsiStringFixedLength for any
        /// property without a case, such as BirthDate, Gender or Extra403b. The table is kept apart
        /// from the types chosen in AppendValueParameter, so changing a column's type means editing
        /// both switches.
        /// </summary>
        protected override DbType TypeFromEnum(Enum value)
        {
            // The default covers every property not listed below; only the properties listed get
            // their own type.
            DbType dbType = DbType.AnsiStringFixedLength;

            switch ((PropertyEnums.EmployeeProperty)value)
            {
                case PropertyEnums.EmployeeProperty.Address1: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.Address2: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.BillingRate: dbType = DbType.Decimal; break;
                case PropertyEnums.EmployeeProperty.City: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.Country: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.DefaultHour: dbType = DbType.Decimal; break;
                case PropertyEnums.EmployeeProperty.DirectDepositActive: dbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.Email: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.EmployeeName: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.ETimeBadgeNum: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.ETimeDept: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.ETimeEmpID: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.ETimeHomeTimeClock: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.ETimePayClass: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.ETimeProfile: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.Extra401k: dbType = DbType.Decimal; break;
                case PropertyEnums.EmployeeProperty.ExtraFIT: dbType = DbType.Decimal; break;
                case PropertyEnums.EmployeeProperty.ExtraLIT: dbType = DbType.Decimal; break;
                case PropertyEnums.EmployeeProperty.ExtraSIT: dbType = DbType.Decimal; break;
                case PropertyEnums.EmployeeProperty.FedAllowances: dbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.FedfilingStatus: dbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.FirstName: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.Guid: dbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.HireDate: dbType = DbType.Date; break;
                case PropertyEnums.EmployeeProperty.HourlyEmpType: dbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.ID: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.Inactive: dbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.IsEmployee: dbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.IsSalesRep: dbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.LastName: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.LocalAllowances: dbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.LocalFilingStatus: dbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.MI: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.PayFrequency: dbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.PayStatus: dbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.PhoneNumber: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.RecordNumber: dbType = DbType.UInt32; break;
                case PropertyEnums.EmployeeProperty.Retirement: dbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.Revision: dbType = DbType.UInt32; break;
                case PropertyEnums.EmployeeProperty.UnusedBuffer1: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.UnusedBuffer2: dbType = DbType.String; break;
				case PropertyEnums.EmployeeProperty.ExpansionBuffer: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.SSN: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.State: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.StateAllowances: dbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.StateFilingstatus: dbType = DbType.UInt16; break;
                case PropertyEnums.EmployeeProperty.Statutory: dbType = DbType.Byte; break;
                case PropertyEnums.EmployeeProperty.TaxLocality: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.TaxState: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.TerminationDate: dbType = DbType.Date; break;
                case PropertyEnums.EmployeeProperty.Type: dbType = DbType.String; break;
                case PropertyEnums.EmployeeProperty.ZIP: dbType = DbType.String; break;
            }

            return dbType;
        }

        /// <summary>
        /// Writes one direct-deposit slot to the Employee row with its own UPDATE, outside the DHO
        /// update path and without any LastUpdateCounter check, so it neither reads nor raises the
        /// revision. index is 0-based and becomes the column suffix: index 0 updates
        /// DirDepAcntType1 to AllocationMethod1, and index 3 updates the …4 columns, the last set
        /// in the select list. Returns true only when exactly one row matched employeeGUID; an
        /// unknown GUID gives false.
        /// </summary>
        public bool SaveDirectDepositInfo(EmployeeDirectDepositAccountData data, Int32 index, Guid employeeGUID)
        {
            // The operation context is disposed when the method leaves, whether by the return or
            // by an exception from ExecuteNonQuery.
            using (DbOperationContext dbOperation = GetDbOperationContext(true))
            {
                IDbCommand command = dbOperation.CreateCommand();

                // The "?" markers are positional: the eight SET values come first and the employee
                // GUID last, the order the AddParameter calls follow. Parameter names omit the
                // slot number because only their position matters. Example: index 1 gives
                // DirDepAcntType2 … AllocationMethod2 in the SET list.
                String sql = String.Format
                    (
                       "Update \"{0}\" Set DirDepAcntType{1} = ?, DirDepBankAcnt{1} = ?, DirDepRoutingNum{1} = ?, DirDepPreNoteStat{1} = ?, DepPreNoteGUID{1} = ?, PreNoteStatDate{1} = ?, AmtPercentDist{1} = ?, AllocationMethod{1} = ? WHERE EmployeeGUID = ?"
                       , TableName
                       , index + 1
                    ); 

                IDbDataParameter parameter;
                
                // These are the EntityDLO overloads that take no isReusingCmd flag, each adding
                // one parameter in marker order.
                parameter = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, ":DirDepAcntType", DbType.UInt16, data.AccountType);
                parameter = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, ":DirDepBankAcnt", DbType.String, data.AccountNumber);
                parameter = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, ":DirDepRoutingNum", DbType.String, data.RoutingNumber);
                parameter = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, ":DirDepPreNoteStat", DbType.UInt16, data.PreNoteStatus);
                parameter = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddGuidParameter(command, ":DepPreNoteGUID", data.Guid);
                parameter = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, ":PreNoteStatDate", DbType.Date, data.PreNoteStatusDate);
                parameter = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, ":AmtPercentDist", DbType.Decimal, data.AmountPercentToDistribute);
                // Precision 23 and scale 9 apply only on this path; the insert and update bind the
                // same columns with 39 and 19.
                parameter.Precision = 23; parameter.Scale = 9;
                parameter = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddParameter(command, ":AllocationMethod", DbType.UInt32, data.AllocationMethod);
                parameter = Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO.AddGuidParameter(command, ":EmployeeGUID", employeeGUID);

                command.CommandText = sql;
                command.CommandType = CommandType.Text;
                // recs counts the updated rows; both 0 and more than 1 make the result false.
                Int32 recs = command.ExecuteNonQuery();
                return (recs == 1);
            }
        }

        #region Private Data Members

        /// <summary>
        /// The lock object used by Instance. It is private and static, so no outside code can lock
        /// on it.
        /// </summary>
        private static object s_syncRoot = new Object();
        /// <summary>
        /// The maximum EmployeeID length checked by ValidateKeyLengths, equal to the Size 20 that
        /// AppendValueParameter gives the ID parameter. It is declared uint and compared with an
        /// int string length.
        /// </summary>
        private const uint LENGTH_EMPLOYEE_ID = 20;

        // Here's the singleton object. You only get ONE of these...
        private static volatile EmployeeDLO s_DLO = null;

        #endregion Private Data Members
    }
}
