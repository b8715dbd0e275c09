#pragma warning disable 1591

namespace Sage.Zenvato.DataAccess {
    
    
    /// <summary>
    /// EmployeeDHO is a data hold object class.</summary>
    [System.Serializable()]
    public class EmployeeDHO : MaintenanceDHO {
        
        //------------------Read/Write data members-------------------
        /// <summary>
        /// Address1 backing data member.</summary>
        private string m_address1 = string.Empty;
        
        /// <summary>
        /// Address2 backing data member.</summary>
        private string m_address2 = string.Empty;
        
        /// <summary>
        /// BillingRate backing data member.</summary>
        private decimal m_billingRate;
        
        /// <summary>
        /// BirthDate backing data member.</summary>
        private System.Nullable<System.DateTime> m_birthDate;
        
        /// <summary>
        /// cDirectDepositAccount backing data member.</summary>
        private EmployeeDirectDepositAccountData[] m_cDirectDepositAccount = null;
        
        /// <summary>
        /// City backing data member.</summary>
        private string m_city = string.Empty;
        
        /// <summary>
        /// Country backing data member.</summary>
        private string m_country = string.Empty;
        
        /// <summary>
        /// CustomFields backing data member.</summary>
        private System.String[] m_customFields = null;
        
        /// <summary>
        /// DefaultHour backing data member.</summary>
        private decimal m_defaultHour;
        
        /// <summary>
        /// Department backing data member.</summary>
        private string m_department = string.Empty;
        
        /// <summary>
        /// DEPFSAStatus backing data member.</summary>
        private int m_depFSAStatus;
        
        /// <summary>
        /// DirectdepositActive backing data member.</summary>
        private bool m_directdepositActive;
        
        /// <summary>
        /// Division backing data member.</summary>
        private string m_division = string.Empty;
        
        /// <summary>
        /// Email backing data member.</summary>
        private string m_email = string.Empty;
        
        /// <summary>
        /// EmailHome backing data member.</summary>
        private string m_emailHome = string.Empty;
        
        /// <summary>
        /// EmergencyContactName backing data member.</summary>
        private string m_emergencyContactName = string.Empty;
        
        /// <summary>
        /// EmergencyContactPhone1 backing data member.</summary>
        private string m_emergencyContactPhone1 = string.Empty;
        
        /// <summary>
        /// EmergencyContactPhone2 backing data member.</summary>
        private string m_emergencyContactPhone2 = string.Empty;
        
        /// <summary>
        /// EmergencyContactRelationship backing data member.</summary>
        private string m_emergencyContactRelationship = string.Empty;
        
        /// <summary>
        /// EmployeeName backing data member.</summary>
        private string m_employeeName = string.Empty;
        
        /// <summary>
        /// EmploymentStatus backing data member.</summary>
        private short m_employmentStatus;
        
        /// <summary>
        /// EthnicOrigin backing data member.</summary>
        private short m_ethnicOrigin;
        
        /// <summary>
        /// ETimeBadgeNum backing data member.</summary>
        private string m_eTimeBadgeNum = string.Empty;
        
        /// <summary>
        /// ETimeDept backing data member.</summary>
        private string m_eTimeDept = string.Empty;
        
        /// <summary>
        /// ETimeEmpID backing data member.</summary>
        private string m_eTimeEmpID = string.Empty;
        
        /// <summary>
        /// ETimeHomeTimeClock backing data member.</summary>
        private string m_eTimeHomeTimeClock = string.Empty;
        
        /// <summary>
        /// ETimePayClass backing data member.</summary>
        private string m_eTimePayClass = string.Empty;
        
        /// <summary>
        /// ETimeProfile backing data member.</summary>
        private string m_eTimeProfile = string.Empty;
        
        /// <summary>
        /// Extra401k backing data member.</summary>
        private decimal m_extra401k;
        
        /// <summary>
        /// Extra403b backing data member.</summary>
        private decimal m_extra403b;
        
        /// <summary>
        /// Extra408k backing data member.</summary>
        private decimal m_extra408k;
        
        /// <summary>
        /// Extra457b backing data member.</summary>
        private decimal m_extra457b;
        
        /// <summary>
        /// ExtraADOPTFSA backing data member.</summary>
        private decimal m_extraADOPTFSA;
        
        /// <summary>
        /// ExtraDEPFSA backing data member.</summary>
        private decimal m_extraDEPFSA;
        
        /// <summary>
        /// ExtraDEPJOINTFSA backing data member.</summary>
        private decimal m_extraDEPJOINTFSA;
        
        /// <summary>
        /// ExtraFIT backing data member.</summary>
        private decimal m_extraFIT;
        
        /// <summary>
        /// ExtraIRA backing data member.</summary>
        private decimal m_extraIRA;
        
        /// <summary>
        /// ExtraLIT backing data member.</summary>
        private decimal m_extraLIT;
        
        /// <summary>
        /// ExtraMEDFSA backing data member.</summary>
        private decimal m_extraMEDFSA;
        
        /// <summary>
        /// ExtraR401k backing data member.</summary>
        private decimal m_extraR401k;
        
        /// <summary>
        /// ExtraR403b backing data member.</summary>
        private decimal m_extraR403b;
        
        /// <summary>
        /// ExtraRIRA backing data member.</summary>
        private decimal m_extraRIRA;
        
        /// <summary>
        /// ExtraSickTimeAccrualMethod backing data member.</summary>
        private int m_extraSickTimeAccrualMethod;
        
        /// <summary>
        /// ExtraSimple backing data member.</summary>
        private decimal m_extraSimple;
        
        /// <summary>
        /// ExtraSIT backing data member.</summary>
        private decimal m_extraSIT;

        /// <summary>
        /// Not Used buffer backing data member.</summary>
        private string m_unusedBuffer2 = string.Empty;

        /// <summary>
        /// ExtraVacationAccrualMethod backing data member.</summary>
        private int m_extraVacationAccrualMethod;
        
        /// <summary>
        /// FedAllowances backing data member.</summary>
        private ushort m_fedAllowances;
        
        /// <summary>
        /// FedfilingStatus backing data member.</summary>
        private ushort m_fedfilingStatus;
        
        /// <summary>
        /// FirstName backing data member.</summary>
        private string m_firstName = string.Empty;
        
        /// <summary>
        /// Gender backing data member.</summary>
        private Sage.Zenvato.DataTypes.GenderType m_gender;
        
        /// <summary>
        /// Key identifier - GUID.</summary>
        private System.Guid m_guid;
        
        /// <summary>
        /// HireDate backing data member.</summary>
        private System.Nullable<System.DateTime> m_hireDate;
        
        /// <summary>
        /// HourlyEmpType backing data member.</summary>
        private Sage.Zenvato.DataTypes.HourlyPayTypes m_hourlyEmpType;
        
        /// <summary>
        /// I9ReverificationDate backing data member.</summary>
        private System.Nullable<System.DateTime> m_i9ReverificationDate;
        
        /// <summary>
        /// I9VerificationStatus backing data member.</summary>
        private short m_i9VerificationStatus;
        
        /// <summary>
        /// User-defined name. May be used to store the value of an indexed field (alternate key) to retrieve the record using <see cref="Sage.SBD.ACS.Framework.DataAccess.GenericRelationalDataAccess.RetrieveDHOIndexed">RetrieveDHOIndexed</see>. 
        /// Data member corresponds to ID property - use maximum length of 32.</summary>
        private string m_id = string.Empty;
        
        /// <summary>
        /// Inactive backing data member.</summary>
        private bool m_inactive;
        
        /// <summary>
        /// IsEmployee backing data member.</summary>
        private bool m_isEmployee;
        
        /// <summary>
        /// IsMedInsAvail backing data member.</summary>
        private bool m_isMedInsAvail;
        
        /// <summary>
        /// IsSalesRep backing data member.</summary>
        private bool m_isSalesRep;
        
        /// <summary>
        /// IsW2viaEmail backing data member.</summary>
        private bool m_isW2viaEmail;
        
        /// <summary>
        /// JobCode backing data member.</summary>
        private string m_jobCode = string.Empty;
        
        /// <summary>
        /// JobTitle backing data member.</summary>
        private string m_jobTitle = string.Empty;
        
        /// <summary>
        /// LastName backing data member.</summary>
        private string m_lastName = string.Empty;
        
        /// <summary>
        /// LastSickAccrualDate backing data member.</summary>
        private System.Nullable<System.DateTime> m_lastSickAccrualDate;
        
        /// <summary>
        /// LastVacationAccrualDate backing data member.</summary>
        private System.Nullable<System.DateTime> m_lastVacationAccrualDate;
        
        /// <summary>
        /// LocalAllowances backing data member.</summary>
        private ushort m_localAllowances;
        
        /// <summary>
        /// LocalFilingStatus backing data member.</summary>
        private ushort m_localFilingStatus;
        
        /// <summary>
        /// Location backing data member.</summary>
        private string m_location = string.Empty;
        
        /// <summary>
        /// MaritalStatus backing data member.</summary>
        private short m_maritalStatus;
        
        /// <summary>
        /// MI backing data member.</summary>
        private string m_MI = string.Empty;
        
        /// <summary>
        /// NextReviewDate backing data member.</summary>
        private System.Nullable<System.DateTime> m_nextReviewDate;
        
        /// <summary>
        /// NickName backing data member.</summary>
        private string m_nickName = string.Empty;
        
        /// <summary>
        /// PayFrequency backing data member.</summary>
        private Sage.Zenvato.DataTypes.PayFrequencyType m_payFrequency;
        
        /// <summary>
        /// PayStatus backing data member.</summary>
        private Sage.Zenvato.DataTypes.WageTypes m_payStatus;
        
        /// <summary>
        /// PhoneMobile backing data member.</summary>
        private string m_phoneMobile = string.Empty;
        
        /// <summary>
        /// PhoneNumber backing data member.</summary>
        private string m_phoneNumber = string.Empty;
        
        /// <summary>
        /// PhoneWork backing data member.</summary>
        private string m_phoneWork = string.Empty;
        
        /// <summary>
        /// PhotoGuid backing data member.</summary>
        private System.Guid m_photoGuid;

        /// <summary>
        /// Not Used buffer backing data member.</summary>
        private string m_unusedBuffer1 = string.Empty;

        /// <summary>
        /// SSN backing data member.</summary>
        private string m_ssn = string.Empty;

        /// <summary>
        /// Concatenates record number and revision number to produce a unique value.</summary>
        private int m_recordNumber;
        
        /// <summary>
        /// RehireDate backing data member.</summary>
        private System.Nullable<System.DateTime> m_rehireDate;
        
        /// <summary>
        /// Retirement backing data member.</summary>
        private bool m_retirement;
        
        /// <summary>
        /// SickAmount backing data member.</summary>
        private decimal m_sickAmount;
        
        /// <summary>
        /// SickTimeAccrualCap backing data member.</summary>
        private decimal m_sickTimeAccrualCap;
        
        /// <summary>
        /// State backing data member.</summary>
        private string m_state = string.Empty;
        
        /// <summary>
        /// StateAllowances backing data member.</summary>
        private ushort m_stateAllowances;
        
        /// <summary>
        /// StateFilingstatus backing data member.</summary>
        private ushort m_stateFilingstatus;
        
        /// <summary>
        /// Statutory backing data member.</summary>
        private bool m_statutory;

        /// <summary>
        /// Suffix backing data member.</summary>
        private string m_suffix = string.Empty;

        /// <summary>
        /// SupervisorGuid backing data member.</summary>
        private System.Guid m_supervisorGuid;
        
        /// <summary>
        /// TaxLocality backing data member.</summary>
        private string m_taxLocality = string.Empty;
        
        /// <summary>
        /// TaxState backing data member.</summary>
        private string m_taxState = string.Empty;
        
        /// <summary>
        /// TerminationDate backing data member.</summary>
        private System.Nullable<System.DateTime> m_terminationDate;
        
        /// <summary>
        /// Type backing data member.</summary>
        private string m_type = string.Empty;
        
        /// <summary>
        /// Uses401k backing data member.</summary>
        private byte m_uses401k;
        
        /// <summary>
        /// Uses403b backing data member.</summary>
        private byte m_uses403b;
        
        /// <summary>
        /// Uses408k backing data member.</summary>
        private byte m_uses408k;
        
        /// <summary>
        /// Uses457b backing data member.</summary>
        private byte m_uses457b;
        
        /// <summary>
        /// UsesIRA backing data member.</summary>
        private byte m_usesIRA;
        
        /// <summary>
        /// UsesR401k backing data member.</summary>
        private byte m_usesR401k;
        
        /// <summary>
        /// UsesR403b backing data member.</summary>
        private byte m_usesR403b;
        
        /// <summary>
        /// UsesRIRA backing data member.</summary>
        private byte m_usesRIRA;
        
        /// <summary>
        /// UsesSimple backing data member.</summary>
        private byte m_usesSimple;
        
        /// <summary>
        /// VacationAccrualCap backing data member.</summary>
        private decimal m_vacationAccrualCap;
        
        /// <summary>
        /// VacationAmount backing data member.</summary>
        private decimal m_vacationAmount;
        
        /// <summary>
        /// ZIP backing data member.</summary>
        private string m_ZIP = string.Empty;
        
        /// <summary>
        /// StateDependents backing data member.</summary>
        private int m_stateDependents;
        
        /// <summary>
        /// LocalDependents backing data member.</summary>
        private int m_localDependents;
        
        /// <summary>
        /// FedUseHigherWH backing data member.</summary>
        private bool m_fedUseHigherWH;
        
        /// <summary>
        /// FedDependentAmt backing data member.</summary>
        private decimal m_fedDependentAmt;
        
        /// <summary>
        /// FedOtherIncomeAmt backing data member.</summary>
        private decimal m_fedOtherIncomeAmt;
        
        /// <summary>
        /// FedDeductionAmt backing data member.</summary>
        private decimal m_fedDeductionAmt;
        
        /// <summary>
        /// BasedOnTaxDate backing data member.</summary>
        private int m_basedOnTaxDate;
        
        /// <summary>
        /// ERMID backing data member.</summary>
        private System.Guid m_ERMID;
        
        /// <summary>
        /// SyncPriteBex backing data member.</summary>
        private bool m_syncPriteBex;
        
        /// <summary>
        /// ExpansionBuffer backing data member.</summary>
        private string m_expansionBuffer = string.Empty;

        //-------------Read only data members-------------------
        /// <summary>
        /// Backing data member for EarningSummaryList collection type.            
        /// Data member corresponds to EarningSummaryList property.</summary>
        private Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList m_earningSummary = null;
        
        /// <summary>
        /// Backing data member for EmployeeReviewList collection type.            
        /// Data member corresponds to EmployeeReviewList property.</summary>
        private Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList m_employeeReview = null;
        
        /// <summary>
        /// Backing data member for EmployeeReviewer collection type.            
        /// Data member corresponds to EmployeeReviewer property.</summary>
        private EmployeeReviewDHO m_employeeReviewer = null;
        
        /// <summary>
        /// Backing data member for PayInfos collection type.            
        /// Data member corresponds to PayInfos property.</summary>
        private Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList m_payInfos = null;
        
        /// <summary>
        /// Backing data member for PayrollFields collection type.            
        /// Data member corresponds to PayrollFields property.</summary>
        private Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList m_payrollFields = null;
        
        /// <summary>
        /// Backing data member for RaiseHistoryList collection type.            
        /// Data member corresponds to RaiseHistoryList property.</summary>
        private Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList m_raiseHistory = null;
        
        /// <summary>
        /// Backing data member for Supervisor collection type.            
        /// Data member corresponds to Supervisor property.</summary>
        private EmployeeDHO m_supervisor = null;
        
        /// <summary>
        /// Backing data member for SpecialFields collection type.            
        /// Data member corresponds to SpecialFields property.</summary>
        private Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList m_specialFields = null;

        //------------------Constants-------------------
        public const int NUMBER_OF_CUSTOM_FIELDS = 5;
        public const int NUMBER_OF_DIRECT_DEPOSIT_ACCOUNTS = 4;
        public const byte NO_CATCH_UP = 0;
        public const byte CATCH_UP = 1;
        public const byte SUPER_CATCH_UP = 2;

        //-----------------------------------------------------
        public EmployeeDHO() {
        }

        /// <summary>
        /// Returns <see cref="Sage.SBD.ACS.Framework.DataTypes.KeyInfoBase">KeyInfoBase</see> with key value for this dho.</summary>
        public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key {
            get {
                // A new KeyInfo is built on every call. Reading Key on a new record also assigns
                // its Guid through the getter.
                return new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<System.Guid>(this.Guid);
            }
        }

        //------------------Read/write properties-------------------        
        /// <summary>
        /// Address1 DHO property.
        /// Data member corresponds to Address1 property.</summary>        
         public string Address1 {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_address1;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_address1 = value; 
            }
        }
        
        /// <summary>
        /// Address2 DHO property.
        /// Data member corresponds to Address2 property.</summary>        
         public string Address2 {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_address2;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_address2 = value; 
            }
        }
        
        /// <summary>
        /// BillingRate DHO property.
        /// Data member corresponds to BillingRate property.</summary>        
         public decimal BillingRate {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_billingRate;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_billingRate = value; 
            }
        }
        
        /// <summary>
        /// BirthDate DHO property.
        /// Data member corresponds to BirthDate property.</summary>        
         public System.Nullable<System.DateTime> BirthDate {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_birthDate;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_birthDate = value; 
            }
        }
        
        /// <summary>
        /// City DHO property.
        /// Data member corresponds to City property.</summary>        
         public string City {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_city;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_city = value; 
            }
        }
        
        /// <summary>
        /// Country DHO property.
        /// Data member corresponds to Country property.</summary>        
         public string Country {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_country;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_country = value; 
            }
        }
        
        /// <summary>
        /// CustomFields array DHO property.
        /// Data member corresponds to CustomFields property.</summary>        
        public string[] CustomFields {
            get {
                // The array is built only on first read and holds NUMBER_OF_CUSTOM_FIELDS empty
                // strings, so callers never meet null entries. Setting the property to null makes
                // the next read build a fresh set of five empty strings.
                if (m_customFields == null) {
                    m_customFields = new System.String[ NUMBER_OF_CUSTOM_FIELDS ];
                    // Initialize each array item
                    for(int i=0; i < NUMBER_OF_CUSTOM_FIELDS; i++) {
                        m_customFields[i] = string.Empty;
                    }
                }
                return m_customFields;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                // The setter takes an array of any length. Code that counts on exactly
                // NUMBER_OF_CUSTOM_FIELDS entries must not pass a shorter one.
                m_customFields = value; 
            }
        }
        
        /// <summary>
        /// DefaultHour DHO property.
        /// Data member corresponds to DefaultHour property.</summary>        
         public decimal DefaultHour {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_defaultHour;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_defaultHour = value; 
            }
        }
        
        /// <summary>
        /// Department DHO property.
        /// Data member corresponds to Department property.</summary>        
         public string Department {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_department;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_department = value; 
            }
        }
        
        /// <summary>
        /// DEPFSAStatus DHO property.
        /// Data member corresponds to DEPFSAStatus property.</summary>        
         public int DEPFSAStatus {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_depFSAStatus;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_depFSAStatus = value; 
            }
        }
        
        /// <summary>
        /// DirectdepositActive DHO property.        /// Returns true if direct deposits are active for this employee, otherwise false.        /// Setting this property to true or false enables or disables direct deposits for this employee.        /// Data member corresponds to DirectdepositActive property.</summary>               
         public bool DirectdepositActive {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_directdepositActive;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_directdepositActive = value; 
            }
        }
        
        /// <summary>
        /// Division DHO property.
        /// Data member corresponds to Division property.</summary>        
         public string Division {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_division;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_division = value; 
            }
        }
        
        /// <summary>
        /// Email DHO property.
        /// Data member corresponds to Email property.</summary>        
         public string Email {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_email;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_email = value; 
            }
        }
        
        /// <summary>
        /// EmailHome DHO property.
        /// Data member corresponds to EmailHome property.</summary>        
         public string EmailHome {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_emailHome;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_emailHome = value; 
            }
        }
        
        /// <summary>
        /// EmergencyContactName DHO property.
        /// Data member corresponds to EmergencyContactName property.</summary>        
         public string EmergencyContactName {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_emergencyContactName;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_emergencyContactName = value; 
            }
        }
        
        /// <summary>
        /// EmergencyContactPhone1 DHO property.
        /// Data member corresponds to EmergencyContactPhone1 property.</summary>        
         public string EmergencyContactPhone1 {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_emergencyContactPhone1;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_emergencyContactPhone1 = value; 
            }
        }
        
        /// <summary>
        /// EmergencyContactPhone2 DHO property.
        /// Data member corresponds to EmergencyContactPhone2 property.</summary>        
         public string EmergencyContactPhone2 {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_emergencyContactPhone2;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_emergencyContactPhone2 = value; 
            }
        }
        
        /// <summary>
        /// EmergencyContactRelationship DHO property.
        /// Data member corresponds to EmergencyContactRelationship property.</summary>        
         public string EmergencyContactRelationship {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_emergencyContactRelationship;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_emergencyContactRelationship = value; 
            }
        }
        
        /// <summary>
        /// EmployeeName DHO property.
        /// Data member corresponds to EmployeeName property.</summary>        
         public string EmployeeName {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_employeeName;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_employeeName = value; 
            }
        }
        
        /// <summary>
        /// EmploymentStatus DHO property.
        /// Data member corresponds to EmploymentStatus property.</summary>        
         public short EmploymentStatus {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_employmentStatus;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_employmentStatus = value; 
            }
        }
        
        /// <summary>
        /// EthnicOrigin DHO property.
        /// Data member corresponds to EthnicOrigin property.</summary>        
         public short EthnicOrigin {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_ethnicOrigin;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_ethnicOrigin = value; 
            }
        }
        
        /// <summary>
        /// ETimeBadgeNum DHO property.
        /// Data member corresponds to ETimeBadgeNum property.</summary>        
         public string ETimeBadgeNum {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_eTimeBadgeNum;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_eTimeBadgeNum = value; 
            }
        }
        
        /// <summary>
        /// ETimeDept DHO property.
        /// Data member corresponds to ETimeDept property.</summary>        
         public string ETimeDept {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_eTimeDept;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_eTimeDept = value; 
            }
        }
        
        /// <summary>
        /// ETimeEmpID DHO property.
        /// Data member corresponds to ETimeEmpID property.</summary>        
         public string ETimeEmpID {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_eTimeEmpID;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_eTimeEmpID = value; 
            }
        }
        
        /// <summary>
        /// ETimeHomeTimeClock DHO property.
        /// Data member corresponds to ETimeHomeTimeClock property.</summary>        
         public string ETimeHomeTimeClock {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_eTimeHomeTimeClock;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_eTimeHomeTimeClock = value; 
            }
        }
        
        /// <summary>
        /// ETimePayClass DHO property.
        /// Data member corresponds to ETimePayClass property.</summary>        
         public string ETimePayClass {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_eTimePayClass;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_eTimePayClass = value; 
            }
        }
        
        /// <summary>
        /// ETimeProfile DHO property.
        /// Data member corresponds to ETimeProfile property.</summary>        
         public string ETimeProfile {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_eTimeProfile;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_eTimeProfile = value; 
            }
        }
        
        /// <summary>
        /// Extra401k DHO property.
        /// Data member corresponds to Extra401k property.</summary>        
         public decimal Extra401k {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extra401k;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extra401k = value; 
            }
        }
        
        /// <summary>
        /// Extra403b DHO property.
        /// Data member corresponds to Extra403b property.</summary>        
         public decimal Extra403b {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extra403b;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extra403b = value; 
            }
        }
        
        /// <summary>
        /// Extra408k DHO property.
        /// Data member corresponds to Extra408k property.</summary>        
         public decimal Extra408k {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extra408k;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extra408k = value; 
            }
        }
        
        /// <summary>
        /// Extra457b DHO property.
        /// Data member corresponds to Extra457b property.</summary>        
         public decimal Extra457b {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extra457b;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extra457b = value; 
            }
        }
        
        /// <summary>
        /// ExtraADOPTFSA DHO property.
        /// Data member corresponds to ExtraADOPTFSA property.</summary>        
         public decimal ExtraADOPTFSA {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extraADOPTFSA;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extraADOPTFSA = value; 
            }
        }
        
        /// <summary>
        /// ExtraDEPFSA DHO property.
        /// Data member corresponds to ExtraDEPFSA property.</summary>        
         public decimal ExtraDEPFSA {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extraDEPFSA;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extraDEPFSA = value; 
            }
        }
        
        /// <summary>
        /// ExtraDEPJOINTFSA DHO property.
        /// Data member corresponds to ExtraDEPJOINTFSA property.</summary>        
         public decimal ExtraDEPJOINTFSA {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extraDEPJOINTFSA;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extraDEPJOINTFSA = value; 
            }
        }
        
        /// <summary>
        /// ExtraFIT DHO property.
        /// Data member corresponds to ExtraFIT property.</summary>        
         public decimal ExtraFIT {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extraFIT;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extraFIT = value; 
            }
        }
        
        /// <summary>
        /// ExtraIRA DHO property.
        /// Data member corresponds to ExtraIRA property.</summary>        
         public decimal ExtraIRA {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extraIRA;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extraIRA = value; 
            }
        }
        
        /// <summary>
        /// ExtraLIT DHO property.
        /// Data member corresponds to ExtraLIT property.</summary>        
         public decimal ExtraLIT {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extraLIT;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extraLIT = value; 
            }
        }
        
        /// <summary>
        /// ExtraMEDFSA DHO property.
        /// Data member corresponds to ExtraMEDFSA property.</summary>        
         public decimal ExtraMEDFSA {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extraMEDFSA;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extraMEDFSA = value; 
            }
        }
        
        /// <summary>
        /// ExtraR401k DHO property.
        /// Data member corresponds to ExtraR401k property.</summary>        
         public decimal ExtraR401k {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extraR401k;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extraR401k = value; 
            }
        }
        
        /// <summary>
        /// ExtraR403b DHO property.
        /// Data member corresponds to ExtraR403b property.</summary>        
         public decimal ExtraR403b {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extraR403b;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extraR403b = value; 
            }
        }
        
        /// <summary>
        /// ExtraRIRA DHO property.
        /// Data member corresponds to ExtraRIRA property.</summary>        
         public decimal ExtraRIRA {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extraRIRA;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extraRIRA = value; 
            }
        }
        
        /// <summary>
        /// ExtraSickTimeAccrualMethod DHO property.
        /// Data member corresponds to ExtraSickTimeAccrualMethod property.</summary>        
         public int ExtraSickTimeAccrualMethod {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extraSickTimeAccrualMethod;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extraSickTimeAccrualMethod = value; 
            }
        }
        
        /// <summary>
        /// ExtraSimple DHO property.
        /// Data member corresponds to ExtraSimple property.</summary>        
         public decimal ExtraSimple {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extraSimple;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extraSimple = value; 
            }
        }
        
        /// <summary>
        /// ExtraSIT DHO property.
        /// Data member corresponds to ExtraSIT property.</summary>        
         public decimal ExtraSIT {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extraSIT;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extraSIT = value; 
            }
        }

        /// <summary>
        /// Unused buffer DHO property.
        /// Data member corresponds to UnusedBuffer2 property.</summary>        
        public string UnusedBuffer2 {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_unusedBuffer2;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_unusedBuffer2 = value; 
            }
        }

        /// <summary>
        /// ExtraVacationAccrualMethod DHO property.
        /// Data member corresponds to ExtraVacationAccrualMethod property.</summary>        
         public int ExtraVacationAccrualMethod {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_extraVacationAccrualMethod;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_extraVacationAccrualMethod = value; 
            }
        }
        
        /// <summary>
        /// FedAllowances DHO property.
        /// Data member corresponds to FedAllowances property.</summary>        
         public ushort FedAllowances {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_fedAllowances;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_fedAllowances = value; 
            }
        }
        
        /// <summary>
        /// FedfilingStatus DHO property.
        /// Data member corresponds to FedfilingStatus property.</summary>        
         public ushort FedfilingStatus {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_fedfilingStatus;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_fedfilingStatus = value; 
            }
        }
        
        /// <summary>
        /// FirstName DHO property.
        /// Data member corresponds to FirstName property.</summary>        
         public string FirstName {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_firstName;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_firstName = value; 
            }
        }
        
        /// <summary>
        /// Gender DHO property.
        /// Data member corresponds to Gender property.</summary>        
         public Sage.Zenvato.DataTypes.GenderType Gender {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_gender;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_gender = value; 
            }
        }
        
        /// <summary>
        /// Guid DHO property - unique system key.        /// \remark Corresponds to Guid property.
        /// Data member corresponds to Guid property.</summary>        
         public override System.Guid Guid {
            get {
                // Reading Guid on a record with an empty key makes and stores a new one. From then
                // on that value is the record's identity, and Key and related list sources may see
                // it. A record never read this way keeps Guid.Empty in its field until Guid is
                // read or set.
                if (m_guid == System.Guid.Empty) {
                    m_guid = System.Guid.NewGuid();
                }
                return m_guid;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                // The setter stores any value, Guid.Empty included. The next read then replaces
                // Guid.Empty with a newly generated key.
                m_guid = value; 
            }
        }
        
        /// <summary>
        /// HireDate DHO property.
        /// Data member corresponds to HireDate property.</summary>        
         public System.Nullable<System.DateTime> HireDate {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_hireDate;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_hireDate = value; 
            }
        }
        
        /// <summary>
        /// HourlyEmpType DHO property.
        /// Data member corresponds to HourlyEmpType property.</summary>        
         public Sage.Zenvato.DataTypes.HourlyPayTypes HourlyEmpType {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_hourlyEmpType;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_hourlyEmpType = value; 
            }
        }
        
        /// <summary>
        /// I9ReverificationDate DHO property.
        /// Data member corresponds to I9ReverificationDate property.</summary>        
         public System.Nullable<System.DateTime> I9ReverificationDate {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_i9ReverificationDate;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_i9ReverificationDate = value; 
            }
        }
        
        /// <summary>
        /// I9VerificationStatus DHO property.
        /// Data member corresponds to I9VerificationStatus property.</summary>        
         public short I9VerificationStatus {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_i9VerificationStatus;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_i9VerificationStatus = value; 
            }
        }
        
        /// <summary>
        /// User-defined name. May be used to store the value of an indexed field (alternate key) to retrieve the record using GenericRelationalDataAccess.RetrieveDHOIndexed, for example. Maximum length of 32.        /// \remark Corresponds to ID property.
        /// Data member corresponds to ID property.</summary>        
         public override string ID {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_id;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_id = value; 
            }
        }
        
        /// <summary>
        /// Inactive DHO property.
        /// Data member corresponds to Inactive property.</summary>        
         public bool Inactive {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_inactive;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_inactive = value; 
            }
        }
        
        /// <summary>
        /// IsEmployee DHO property.
        /// Data member corresponds to IsEmployee property.</summary>        
         public bool IsEmployee {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_isEmployee;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_isEmployee = value; 
            }
        }
        
        /// <summary>
        /// IsMedInsAvail DHO property.
        /// Data member corresponds to IsMedInsAvail property.</summary>        
         public bool IsMedInsAvail {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_isMedInsAvail;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_isMedInsAvail = value; 
            }
        }
        
        /// <summary>
        /// IsSalesRep DHO property.
        /// Data member corresponds to IsSalesRep property.</summary>        
         public bool IsSalesRep {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_isSalesRep;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_isSalesRep = value; 
            }
        }
        
        /// <summary>
        /// IsW2viaEmail DHO property.
        /// Data member corresponds to IsW2viaEmail property.</summary>        
         public bool IsW2viaEmail {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_isW2viaEmail;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_isW2viaEmail = value; 
            }
        }
        
        /// <summary>
        /// JobCode DHO property.
        /// Data member corresponds to JobCode property.</summary>        
         public string JobCode {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_jobCode;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_jobCode = value; 
            }
        }
        
        /// <summary>
        /// JobTitle DHO property.
        /// Data member corresponds to JobTitle property.</summary>        
         public string JobTitle {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_jobTitle;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_jobTitle = value; 
            }
        }
        
        /// <summary>
        /// LastName DHO property.
        /// Data member corresponds to LastName property.</summary>        
         public string LastName {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_lastName;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_lastName = value; 
            }
        }
        
        /// <summary>
        /// LastSickAccrualDate DHO property.
        /// Data member corresponds to LastSickAccrualDate property.</summary>        
         public System.Nullable<System.DateTime> LastSickAccrualDate {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_lastSickAccrualDate;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_lastSickAccrualDate = value; 
            }
        }
        
        /// <summary>
        /// LastVacationAccrualDate DHO property.
        /// Data member corresponds to LastVacationAccrualDate property.</summary>        
         public System.Nullable<System.DateTime> LastVacationAccrualDate {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_lastVacationAccrualDate;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_lastVacationAccrualDate = value; 
            }
        }
        
        /// <summary>
        /// LocalAllowances DHO property.
        /// Data member corresponds to LocalAllowances property.</summary>        
         public ushort LocalAllowances {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_localAllowances;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_localAllowances = value; 
            }
        }
        
        /// <summary>
        /// LocalFilingStatus DHO property.
        /// Data member corresponds to LocalFilingStatus property.</summary>        
         public ushort LocalFilingStatus {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_localFilingStatus;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_localFilingStatus = value; 
            }
        }
        
        /// <summary>
        /// Location DHO property.
        /// Data member corresponds to Location property.</summary>        
         public string Location {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_location;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_location = value; 
            }
        }
        
        /// <summary>
        /// MaritalStatus DHO property.
        /// Data member corresponds to MaritalStatus property.</summary>        
         public short MaritalStatus {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_maritalStatus;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_maritalStatus = value; 
            }
        }
        
        /// <summary>
        /// MI DHO property.
        /// Data member corresponds to MI property.</summary>        
         public string MI {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_MI;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_MI = value; 
            }
        }
        
        /// <summary>
        /// NextReviewDate DHO property.
        /// Data member corresponds to NextReviewDate property.</summary>        
         public System.Nullable<System.DateTime> NextReviewDate {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_nextReviewDate;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_nextReviewDate = value; 
            }
        }
        
        /// <summary>
        /// NickName DHO property.
        /// Data member corresponds to NickName property.</summary>        
         public string NickName {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_nickName;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_nickName = value; 
            }
        }
        
        /// <summary>
        /// PayFrequency DHO property.
        /// Data member corresponds to PayFrequency property.</summary>        
         public Sage.Zenvato.DataTypes.PayFrequencyType PayFrequency {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_payFrequency;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_payFrequency = value; 
            }
        }
        
        /// <summary>
        /// PayStatus DHO property.
        /// Data member corresponds to PayStatus property.</summary>        
         public Sage.Zenvato.DataTypes.WageTypes PayStatus {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_payStatus;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_payStatus = value; 
            }
        }
        
        /// <summary>
        /// PhoneMobile DHO property.
        /// Data member corresponds to PhoneMobile property.</summary>        
         public string PhoneMobile {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_phoneMobile;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_phoneMobile = value; 
            }
        }
        
        /// <summary>
        /// PhoneNumber DHO property.
        /// Data member corresponds to PhoneNumber property.</summary>        
         public string PhoneNumber {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_phoneNumber;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_phoneNumber = value; 
            }
        }
        
        /// <summary>
        /// PhoneWork DHO property.
        /// Data member corresponds to PhoneWork property.</summary>        
         public string PhoneWork {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_phoneWork;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_phoneWork = value; 
            }
        }
        
        /// <summary>
        /// PhotoGuid DHO property.
        /// Data member corresponds to PhotoGuid property.</summary>        
         public System.Guid PhotoGuid {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_photoGuid;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_photoGuid = value; 
            }
        }

        /// <summary>
        /// Not Used buffer DHO property.
        /// Data member corresponds to UnusedBuffer1 property.</summary>        
        public string UnusedBuffer1 {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_unusedBuffer1;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_unusedBuffer1 = value; 
            }
        }

        /// <summary>
        /// SSN DHO property.
        /// Data member corresponds to SSN property.</summary>        
        public string SSN {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_ssn;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_ssn = value; 
            }
        }

        /// <summary>
        /// Concatenates record number and revision number to produce a unique value.        /// Data member corresponds to RecordNumber property.</summary>        
         public int RecordNumber {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_recordNumber;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_recordNumber = value; 
            }
        }
        
        /// <summary>
        /// RehireDate DHO property.
        /// Data member corresponds to RehireDate property.</summary>        
         public System.Nullable<System.DateTime> RehireDate {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_rehireDate;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_rehireDate = value; 
            }
        }
        
        /// <summary>
        /// Retirement DHO property.
        /// Data member corresponds to Retirement property.</summary>        
         public bool Retirement {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_retirement;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_retirement = value; 
            }
        }
        
        /// <summary>
        /// SickAmount DHO property.
        /// Data member corresponds to SickAmount property.</summary>        
         public decimal SickAmount {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_sickAmount;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_sickAmount = value; 
            }
        }
        
        /// <summary>
        /// SickTimeAccrualCap DHO property.
        /// Data member corresponds to SickTimeAccrualCap property.</summary>        
         public decimal SickTimeAccrualCap {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_sickTimeAccrualCap;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_sickTimeAccrualCap = value; 
            }
        }
        
        /// <summary>
        /// State DHO property.
        /// Data member corresponds to State property.</summary>        
         public string State {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_state;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_state = value; 
            }
        }
        
        /// <summary>
        /// StateAllowances DHO property.
        /// Data member corresponds to StateAllowances property.</summary>        
         public ushort StateAllowances {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_stateAllowances;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_stateAllowances = value; 
            }
        }
        
        /// <summary>
        /// StateFilingstatus DHO property.
        /// Data member corresponds to StateFilingstatus property.</summary>        
         public ushort StateFilingstatus {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_stateFilingstatus;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_stateFilingstatus = value; 
            }
        }
        
        /// <summary>
        /// Statutory DHO property.
        /// Data member corresponds to Statutory property.</summary>        
         public bool Statutory {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_statutory;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_statutory = value; 
            }
        }

        /// <summary>
        /// Suffix DHO property.
        /// Data member corresponds to Suffix property.</summary>        
        public string Suffix {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_suffix;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_suffix = value; 
            }
        }

        /// <summary>
        /// SupervisorGuid DHO property.
        /// Data member corresponds to SupervisorGuid property.</summary>        
         public System.Guid SupervisorGuid {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_supervisorGuid;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_supervisorGuid = value; 
            }
        }
        
        /// <summary>
        /// TaxLocality DHO property.
        /// Data member corresponds to TaxLocality property.</summary>        
         public string TaxLocality {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_taxLocality;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_taxLocality = value; 
            }
        }
        
        /// <summary>
        /// TaxState DHO property.
        /// Data member corresponds to TaxState property.</summary>        
         public string TaxState {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_taxState;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_taxState = value; 
            }
        }
        
        /// <summary>
        /// TerminationDate DHO property.
        /// Data member corresponds to TerminationDate property.</summary>        
         public System.Nullable<System.DateTime> TerminationDate {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_terminationDate;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_terminationDate = value; 
            }
        }
        
        /// <summary>
        /// Type DHO property.
        /// Data member corresponds to Type property.</summary>        
         public string Type {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_type;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_type = value; 
            }
        }
        
        /// <summary>
        /// Uses401k DHO property.
        /// Data member corresponds to Uses401k property.</summary>        
         public byte Uses401k {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_uses401k;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_uses401k = value; 
            }
        }
        
        /// <summary>
        /// Uses403b DHO property.
        /// Data member corresponds to Uses403b property.</summary>        
         public byte Uses403b {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_uses403b;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_uses403b = value; 
            }
        }
        
        /// <summary>
        /// Uses408k DHO property.
        /// Data member corresponds to Uses408k property.</summary>        
         public byte Uses408k {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_uses408k;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_uses408k = value; 
            }
        }
        
        /// <summary>
        /// Uses457b DHO property.
        /// Data member corresponds to Uses457b property.</summary>        
         public byte Uses457b {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_uses457b;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_uses457b = value; 
            }
        }
        
        /// <summary>
        /// UsesIRA DHO property.
        /// Data member corresponds to UsesIRA property.</summary>        
         public byte UsesIRA {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_usesIRA;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_usesIRA = value; 
            }
        }
        
        /// <summary>
        /// UsesR401k DHO property.
        /// Data member corresponds to UsesR401k property.</summary>        
         public byte UsesR401k {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_usesR401k;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_usesR401k = value; 
            }
        }
        
        /// <summary>
        /// UsesR403b DHO property.
        /// Data member corresponds to UsesR403b property.</summary>        
         public byte UsesR403b {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_usesR403b;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_usesR403b = value; 
            }
        }
        
        /// <summary>
        /// UsesRIRA DHO property.
        /// Data member corresponds to UsesRIRA property.</summary>        
         public byte UsesRIRA {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_usesRIRA;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_usesRIRA = value; 
            }
        }
        
        /// <summary>
        /// UsesSimple DHO property.
        /// Data member corresponds to UsesSimple property.</summary>        
         public byte UsesSimple {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_usesSimple;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_usesSimple = value; 
            }
        }
        
        /// <summary>
        /// VacationAccrualCap DHO property.
        /// Data member corresponds to VacationAccrualCap property.</summary>        
         public decimal VacationAccrualCap {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_vacationAccrualCap;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_vacationAccrualCap = value; 
            }
        }
        
        /// <summary>
        /// VacationAmount DHO property.
        /// Data member corresponds to VacationAmount property.</summary>        
         public decimal VacationAmount {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_vacationAmount;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_vacationAmount = value; 
            }
        }
        
        /// <summary>
        /// ZIP DHO property.
        /// Data member corresponds to ZIP property.</summary>        
         public string ZIP {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_ZIP;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_ZIP = value; 
            }
        }

        /// <summary>
        /// StateDependents DHO property.
        /// Data member corresponds to StateDependents property.</summary>        
        public int StateDependents {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_stateDependents;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_stateDependents = value; 
            }
        }

        /// <summary>
        /// LocalDependents DHO property.
        /// Data member corresponds to LocalDependents property.</summary>        
        public int LocalDependents {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_localDependents;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_localDependents = value; 
            }
        }

        /// <summary>
        /// FedUseHigherWH DHO property.
        /// Data member corresponds to FedUseHigherWH property.</summary>        
        public bool FedUseHigherWH {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_fedUseHigherWH;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_fedUseHigherWH = value; 
            }
        }

        /// <summary>
        /// FedDependentAmt DHO property.
        /// Data member corresponds to FedDependentAmt property.</summary>        
        public decimal FedDependentAmt {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_fedDependentAmt;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_fedDependentAmt = value; 
            }
        }

        /// <summary>
        /// FedOtherIncomeAmt DHO property.
        /// Data member corresponds to FedOtherIncomeAmt property.</summary>        
        public decimal FedOtherIncomeAmt {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_fedOtherIncomeAmt;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_fedOtherIncomeAmt = value; 
            }
        }

        /// <summary>
        /// FedDeductionAmt DHO property.
        /// Data member corresponds to FedDeductionAmt property.</summary>        
        public decimal FedDeductionAmt {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_fedDeductionAmt;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_fedDeductionAmt = value; 
            }
        }

        /// <summary>
        /// BasedOnTaxDate DHO property.
        /// Data member corresponds to BasedOnTaxDate property.</summary>        
        public int BasedOnTaxDate {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_basedOnTaxDate;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_basedOnTaxDate = value; 
            }
        }

        /// <summary>
        /// ERMID DHO property.
        /// Data member corresponds to ERMID property.</summary>        
        public System.Guid ERMID {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_ERMID;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_ERMID = value; 
            }
        }

        /// <summary>
        /// SyncPriteBex DHO property.
        /// Data member corresponds to SyncPriteBex property.</summary>        
        public bool SyncPriteBex {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_syncPriteBex;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set
            {
                m_syncPriteBex = value; 
            }
        }

        /// <summary>
        /// Expansion Buffer values.        /// \remark Corresponds to Buffer.
        /// Data member corresponds to Buffer property.</summary>        
         public string ExpansionBuffer {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return m_expansionBuffer;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_expansionBuffer = value; 
            }
        }
        
        /// <summary>
        /// DHO sub-DHO cDirectDepositAccount array property.
        /// Data member corresponds to cDirectDepositAccount property.</summary>        
        public EmployeeDirectDepositAccountData[] CDirectDepositAccount {
            get {
                // On first read this fills all NUMBER_OF_DIRECT_DEPOSIT_ACCOUNTS slots (four) with
                // new empty entries, so indexing 0 through 3 never hits null. Setting null makes
                // the next read rebuild four fresh entries.
                if (m_cDirectDepositAccount == null) {
                    m_cDirectDepositAccount = new EmployeeDirectDepositAccountData[ NUMBER_OF_DIRECT_DEPOSIT_ACCOUNTS ];
                    for(int i=0; i < NUMBER_OF_DIRECT_DEPOSIT_ACCOUNTS; i++) {
                        m_cDirectDepositAccount[i] = new EmployeeDirectDepositAccountData();
                    }
                }
                return m_cDirectDepositAccount;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                // The setter keeps whatever array it is given, with no check on its length or its
                // entries.
                m_cDirectDepositAccount = value; 
            }
        }
        
        /// <summary>
        /// Referenced collection contained in EarningSummaryList</summary>        
        public bool HasEarningSummaryListBeenLoaded {
            get {
                // This says only whether the list object exists. Reading EarningSummaryList
                // creates it, so this turns true after the first read whatever the list holds.
                return m_earningSummary != null;
            }
        }
        
        /// <summary>
        /// Collection of EarningSummary objects related to this object.        /// If this collection has not already been loaded into memory then an attempt        /// is made to load the list from the database. The collection contains read-only data.</summary>        
         public Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList EarningSummaryList {
            get {
                if (m_earningSummary == null) {
                    // The list object is created on first read, and its data source is bound to
                    // this record. Loading then depends on that data source.
                    m_earningSummary = new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(new Sage.Zenvato.DataAccess.Collections.EarningSummaryDHODataSource(this));
                }
                return m_earningSummary;
            }
        }
        
        /// <summary>
        /// Referenced collection contained in EmployeeReviewList</summary>        
        public bool HasEmployeeReviewListBeenLoaded {
            get {
                // This turns true as soon as EmployeeReviewList has been read once.
                return m_employeeReview != null;
            }
        }
        
        /// <summary>
        /// Collection of EmployeeReview objects related to this object.        /// If this collection has not already been loaded into memory then an attempt        /// is made to load the list from the database. The collection contains read-only data.</summary>        
         public Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList EmployeeReviewList {
            get {
                if (m_employeeReview == null) {
                    // The list is created lazily on first read, with a data source tied to this
                    // record.
                    m_employeeReview = new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(new Sage.Zenvato.DataAccess.Collections.EmployeeReviewDHODataSource(this));
                }
                return m_employeeReview;
            }
        }
        
        /// <summary>
        /// Referenced object contained in EmployeeReviewer</summary>        
        public bool HasEmployeeReviewerBeenLoaded {
            get {
                // This is true after EmployeeReviewer is read or set. Reading it with nothing set
                // creates an empty reviewer, so after that this returns true even though no
                // reviewer was loaded.
                return m_employeeReviewer != null;
            }
        }
        
        /// <summary>
        /// EmployeeReviewer object referenced by this object.        /// If no referenced object has been set, an empty one is created. This reference contains read-only data        /// that is loaded based on the identification property <see cref="Sage.Zenvato.DataAccess.EmployeeReviewDHO.ID">ID</see>.</summary>        
         public EmployeeReviewDHO EmployeeReviewer {
            get {
                if (m_employeeReviewer == null) {
                    // An empty EmployeeReviewDHO is made rather than returning null. Callers
                    // cannot tell "no reviewer" apart from "not loaded" by checking for null.
                    m_employeeReviewer = new EmployeeReviewDHO();
                }
                return m_employeeReviewer;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_employeeReviewer = value; 
            }
        }
        
        /// <summary>
        /// Referenced collection contained in PayInfos</summary>        
        public bool HasPayInfosBeenLoaded {
            get {
                // This turns true once PayInfos has been read.
                return m_payInfos != null;
            }
        }
        
        /// <summary>
        /// Collection of EmployeePayInfo objects related to this object.        /// If this collection has not already been loaded into memory then an attempt        /// is made to load the list from the database. The collection contains read-only data.</summary>        
         public Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList PayInfos {
            get {
                if (m_payInfos == null) {
                    // The list is created lazily on first read, with a data source tied to this
                    // record.
                    m_payInfos = new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(new Sage.Zenvato.DataAccess.Collections.EmployeePayInfoDHODataSource(this));
                }
                return m_payInfos;
            }
        }
        
        /// <summary>
        /// Referenced collection contained in PayrollFields</summary>        
        public bool HasPayrollFieldsBeenLoaded {
            get {
                // This turns true once PayrollFields has been read.
                return m_payrollFields != null;
            }
        }
        
        /// <summary>
        /// Collection of EmployeePayrollField objects related to this object.        /// If this collection has not already been loaded into memory then an attempt        /// is made to load the list from the database. The collection contains read-only data.</summary>        
         public Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList PayrollFields {
            get {
                if (m_payrollFields == null) {
                    // The list is created lazily on first read, with a data source tied to this
                    // record.
                    m_payrollFields = new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(new Sage.Zenvato.DataAccess.Collections.EmployeePayrollFieldDHODataSource(this));
                }
                return m_payrollFields;
            }
        }
        
        /// <summary>
        /// Referenced collection contained in RaiseHistoryList</summary>        
        public bool HasRaiseHistoryListBeenLoaded {
            get {
                // This turns true once RaiseHistoryList has been read.
                return m_raiseHistory != null;
            }
        }
        
        /// <summary>
        /// Collection of RaiseHistory objects related to this object.        /// If this collection has not already been loaded into memory then an attempt        /// is made to load the list from the database. The collection contains read-only data.</summary>        
         public Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList RaiseHistoryList {
            get {
                if (m_raiseHistory == null) {
                    // The list is created lazily on first read, with a data source tied to this
                    // record.
                    m_raiseHistory = new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(new Sage.Zenvato.DataAccess.Collections.RaiseHistoryDHODataSource(this));
                }
                return m_raiseHistory;
            }
        }
        
        /// <summary>
        /// Referenced object contained in Supervisor</summary>        
        public bool HasSupervisorBeenLoaded {
            get {
                // This is true after Supervisor is read or set. Reading it with nothing set
                // creates an empty EmployeeDHO and makes this true.
                return m_supervisor != null;
            }
        }
        
        /// <summary>
        /// Employee object referenced by this object.        /// If no referenced object has been set, an empty one is created. This reference contains read-only data.</summary>        
         public EmployeeDHO Supervisor {
            get {
                if (m_supervisor == null) {
                    // This returns a blank employee rather than null. Reading that blank
                    // employee's Guid gives it a newly generated key, which is not SupervisorGuid.
                    m_supervisor = new EmployeeDHO();
                }
                return m_supervisor;
            }
            [System.Diagnostics.DebuggerStepThrough()]
            set {
                m_supervisor = value; 
            }
        }
        
        /// <summary>
        /// Referenced collection contained in SpecialFields</summary>        
        public bool HasSpecialFieldsBeenLoaded {
            get {
                // This turns true once SpecialFields has been read.
                return m_specialFields != null;
            }
        }
        
        /// <summary>
        /// Collection of PRSpecialFields objects related to this object.        /// If this collection has not already been loaded into memory then an attempt        /// is made to load the list from the database. The collection contains read-only data.</summary>        
         public Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList SpecialFields {
            get {
                if (m_specialFields == null) {
                    // The list is created lazily on first read, with a data source tied to this
                    // record.
                    m_specialFields = new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(new Sage.Zenvato.DataAccess.Collections.PRSpecialFieldsDHODataSource(this));
                }
                return m_specialFields;
            }
        }
        
        //------------------ Methods for object manipulation -------------------
        /// <summary>
        /// Returns group number given property name.</summary>
        /// <param name="propertyName">Property for which to find group number.</param>
        /// <returns>Group number, or -1 if the property is not known.</returns>
        /// <remarks>This method is intended for internal use only.</remarks>
        public override int GetGroupNumber(string propertyName) {
            // Names are matched exactly and case-sensitively. Every known name maps to group 0, so
            // all properties load together as one group. A property added to this class needs a
            // case here, or it falls through to -1.
            switch (propertyName) { 
                  case "Address1":
                      return 0;
                  case "Address2":
                      return 0;
                  case "BillingRate":
                      return 0;
                  case "BirthDate":
                      return 0;
                  case "CDirectDepositAccount":
                      return 0;
                  case "City":
                      return 0;
                  case "Country":
                      return 0;
                  case "CustomFields":
                      return 0;
                  case "DefaultHour":
                      return 0;
                  case "Department":
                      return 0;
                  case "DEPFSAStatus":
                      return 0;
                  case "DirectdepositActive":
                      return 0;
                  case "Division":
                      return 0;
                  case "EarningSummaryList":
                      return 0;
                  case "Email":
                      return 0;
                  case "EmailHome":
                      return 0;
                  case "EmergencyContactName":
                      return 0;
                  case "EmergencyContactPhone1":
                      return 0;
                  case "EmergencyContactPhone2":
                      return 0;
                  case "EmergencyContactRelationship":
                      return 0;
                  case "EmployeeName":
                      return 0;
                  case "EmployeeReviewList":
                      return 0;
                  case "EmployeeReviewer":
                      return 0;
                  case "EmploymentStatus":
                      return 0;
                  case "EthnicOrigin":
                      return 0;
                  case "ETimeBadgeNum":
                      return 0;
                  case "ETimeDept":
                      return 0;
                  case "ETimeEmpID":
                      return 0;
                  case "ETimeHomeTimeClock":
                      return 0;
                  case "ETimePayClass":
                      return 0;
                  case "ETimeProfile":
                      return 0;
                  case "Extra401k":
                      return 0;
                  case "Extra403b":
                      return 0;
                  case "Extra408k":
                      return 0;
                  case "Extra457b":
                      return 0;
                  case "ExtraADOPTFSA":
                      return 0;
                  case "ExtraDEPFSA":
                      return 0;
                  case "ExtraDEPJOINTFSA":
                      return 0;
                  case "ExtraFIT":
                      return 0;
                  case "ExtraIRA":
                      return 0;
                  case "ExtraLIT":
                      return 0;
                  case "ExtraMEDFSA":
                      return 0;
                  case "ExtraR401k":
                      return 0;
                  case "ExtraR403b":
                      return 0;
                  case "ExtraRIRA":
                      return 0;
                  case "ExtraSickTimeAccrualMethod":
                      return 0;
                  case "ExtraSimple":
                      return 0;
                  case "ExtraSIT":
                      return 0;
                  case "UnusedBuffer2":
                      return 0;
                  case "ExtraVacationAccrualMethod":
                      return 0;
                  case "FedAllowances":
                      return 0;
                  case "FedfilingStatus":
                      return 0;
                  case "FirstName":
                      return 0;
                  case "Gender":
                      return 0;
                  case "Guid":
                      return 0;
                  case "HireDate":
                      return 0;
                  case "HourlyEmpType":
                      return 0;
                  case "I9ReverificationDate":
                      return 0;
                  case "I9VerificationStatus":
                      return 0;
                  case "ID":
                      return 0;
                  case "Inactive":
                      return 0;
                  case "IsEmployee":
                      return 0;
                  case "IsMedInsAvail":
                      return 0;
                  case "IsSalesRep":
                      return 0;
                  case "IsW2viaEmail":
                      return 0;
                  case "JobCode":
                      return 0;
                  case "JobTitle":
                      return 0;
                  case "LastName":
                      return 0;
                  case "LastSickAccrualDate":
                      return 0;
                  case "LastVacationAccrualDate":
                      return 0;
                  case "LocalAllowances":
                      return 0;
                  case "LocalFilingStatus":
                      return 0;
                  case "Location":
                      return 0;
                  case "MaritalStatus":
                      return 0;
                  case "MI":
                      return 0;
                  case "NextReviewDate":
                      return 0;
                  case "NickName":
                      return 0;
                  case "PayFrequency":
                      return 0;
                  case "PayInfos":
                      return 0;
                  case "PayrollFields":
                      return 0;
                  case "PayStatus":
                      return 0;
                  case "PhoneMobile":
                      return 0;
                  case "PhoneNumber":
                      return 0;
                  case "PhoneWork":
                      return 0;
                  case "PhotoGuid":
                      return 0;
                  case "RaiseHistoryList":
                      return 0;
                  case "RecordNumber":
                      return 0;
                  case "RehireDate":
                      return 0;
                  case "Retirement":
                      return 0;
                  // "Revision" has no property in this class but is still mapped to group 0. It
                  // must stay listed so that it keeps counting as part of this record's group.
                  case "Revision":
                      return 0;
                  case "SickAmount":
                      return 0;
                  case "SickTimeAccrualCap":
                      return 0;
                  case "UnusedBuffer1":
                      return 0;
                  case "SSN":
                      return 0;
                  case "State":
                      return 0;
                  case "StateAllowances":
                      return 0;
                  case "StateFilingstatus":
                      return 0;
                  case "Statutory":
                      return 0;
                  case "Suffix":
                      return 0;
                  case "Supervisor":
                      return 0;
                  case "SupervisorGuid":
                      return 0;
                  case "TaxLocality":
                      return 0;
                  case "TaxState":
                      return 0;
                  case "TerminationDate":
                      return 0;
                  case "Type":
                      return 0;
                  case "Uses401k":
                      return 0;
                  case "Uses403b":
                      return 0;
                  case "Uses408k":
                      return 0;
                  case "Uses457b":
                      return 0;
                  case "UsesIRA":
                      return 0;
                  case "UsesR401k":
                      return 0;
                  case "UsesR403b":
                      return 0;
                  case "UsesRIRA":
                      return 0;
                  case "UsesSimple":
                      return 0;
                  case "VacationAccrualCap":
                      return 0;
                  case "VacationAmount":
                      return 0;
                  case "ZIP":
                      return 0;
                  case "StateDependents":
                      return 0;
                  case "LocalDependents":
                      return 0;
                  case "FedUseHigherWH":
                      return 0;
                  case "FedDependentAmt":
                      return 0;
                  case "FedOtherIncomeAmt":
                      return 0;
                  case "FedDeductionAmt":
                      return 0;
                  case "BasedOnTaxDate":
                      return 0;
                  case "ERMID":
                      return 0;
                  case "SyncPriteBex":
                      return 0;
                  case "ExpansionBuffer":
                      return 0;
                  case "SpecialFields":
                      return 0;
            } // end switch
            // -1 marks a name that is not in this class's groups. IsPropertyLoaded then passes
            // such a name to the base class.
            return -1;
        }
        
        /// <summary>
        /// Returns true if the property group holding the named property has been loaded.
        /// Properties without a group of this object are checked by the base class.</summary>
        /// <param name="propertyName">Property to check.</param>
        /// <returns>true if the property has been loaded.</returns>
        public override bool IsPropertyLoaded(string propertyName) {
            int groupNumber = GetGroupNumber(propertyName);
            // Any name known here is reported loaded exactly when group 0 has been loaded,
            // whatever its own value is.
            if (groupNumber >= 0)
                return this.HasGroupBeenLoaded(groupNumber);
            else return base.IsPropertyLoaded(propertyName);
        }
        
        /// <summary>
        /// Clones object.</summary>
        /// <returns>Deep copy.</returns>
        public override object Clone() {
                // base.Clone is taken first, so the copy starts with every field of this record.
                // The steps below then replace only the array, list and object references, so that
                // the copy and the source do not share them. Value fields and strings need no
                // extra step: they are values, or they are immutable.
                EmployeeDHO newDHO = (EmployeeDHO)base.Clone();               
                // Create cloned objects for array and collection properties
                if (m_cDirectDepositAccount != null) {
                    // Each of the four direct deposit entries is cloned one by one. Copying only
                    // the array would leave both records editing the same entry objects.
                    newDHO.m_cDirectDepositAccount = Sage.DALRONO.RALNONO.Framework.Common.Helpers.DeepCopyArrayUsingClone<EmployeeDirectDepositAccountData>(m_cDirectDepositAccount);
                }
                if (m_customFields != null) {
                    // Cloning a string array copies only its references. That is enough here,
                    // because strings cannot be changed in place.
                    newDHO.m_customFields = (System.String[])m_customFields.Clone();
                }
                // A related list is copied only if it has already been read on this record. A list
                // that was never read stays null in the copy, and the copy builds its own on first
                // use.
                if (m_earningSummary != null) {
                    Sage.Zenvato.DataAccess.Collections.EarningSummaryDHODataSource newEarningSummaryDS;
                    newEarningSummaryDS = new Sage.Zenvato.DataAccess.Collections.EarningSummaryDHODataSource(this, false);
                    newDHO.m_earningSummary = new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(newEarningSummaryDS);
                    // The copy gets its own list object filled from the source list. Adding or
                    // removing items in one record's list does not change the other's.
                    newDHO.m_earningSummary.CopyFrom(m_earningSummary);
                }
                if (m_employeeReview != null) {
                    Sage.Zenvato.DataAccess.Collections.EmployeeReviewDHODataSource newEmployeeReviewDS;
                    newEmployeeReviewDS = new Sage.Zenvato.DataAccess.Collections.EmployeeReviewDHODataSource(this, false);
                    newDHO.m_employeeReview = new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(newEmployeeReviewDS);
                    newDHO.m_employeeReview.CopyFrom(m_employeeReview);
                }
                if (m_employeeReviewer != null) {
                    // The reviewer is copied only if it has been read or set. An untouched
                    // reviewer stays null in the copy, so reading it there gives a fresh empty
                    // one.
                    newDHO.m_employeeReviewer = (EmployeeReviewDHO)m_employeeReviewer.Clone();
                }
                if (m_payInfos != null) {
                    Sage.Zenvato.DataAccess.Collections.EmployeePayInfoDHODataSource newPayInfoDS;
                    newPayInfoDS = new Sage.Zenvato.DataAccess.Collections.EmployeePayInfoDHODataSource(this, false);
                    newDHO.m_payInfos = new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(newPayInfoDS);
                    newDHO.m_payInfos.CopyFrom(m_payInfos);
                }
                if (m_payrollFields != null) {
                    Sage.Zenvato.DataAccess.Collections.EmployeePayrollFieldDHODataSource newPayrollFieldDS;
                    newPayrollFieldDS = new Sage.Zenvato.DataAccess.Collections.EmployeePayrollFieldDHODataSource(this, false);
                    newDHO.m_payrollFields = new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(newPayrollFieldDS);
                    newDHO.m_payrollFields.CopyFrom(m_payrollFields);
                }
                if (m_raiseHistory != null) {
                    Sage.Zenvato.DataAccess.Collections.RaiseHistoryDHODataSource newRaiseHistoryDS;
                    newRaiseHistoryDS = new Sage.Zenvato.DataAccess.Collections.RaiseHistoryDHODataSource(this, false);
                    newDHO.m_raiseHistory = new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(newRaiseHistoryDS);
                    newDHO.m_raiseHistory.CopyFrom(m_raiseHistory);
                }
                if (m_supervisor != null) {
                    // This clones the supervisor with this same method. A supervisor whose own
                    // supervisor or lists are loaded brings those along too, so the copy goes as
                    // deep as the chain that has been loaded.
                    newDHO.m_supervisor = (EmployeeDHO)m_supervisor.Clone();
                }
                if (m_specialFields != null) {
                    Sage.Zenvato.DataAccess.Collections.PRSpecialFieldsDHODataSource newSpecialFieldDS;
                    newSpecialFieldDS = new Sage.Zenvato.DataAccess.Collections.PRSpecialFieldsDHODataSource(this, false);
                    newDHO.m_specialFields = new Sage.DALRONO.RALNONO.Framework.DataAccess.Collections.EntityDHOList(newSpecialFieldDS);
                    newDHO.m_specialFields.CopyFrom(m_specialFields);
                }
            return newDHO;
        }
    }
}

#pragma warning restore 1591
