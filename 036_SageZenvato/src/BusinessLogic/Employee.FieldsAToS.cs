namespace Sage.Zenvato.BusinessLogic {
  using System;
  using System.Diagnostics;

  using Sage.Zenvato.DataAccess;
  using Sage.Zenvato.DataTypes;

  // The wrappers of the employee record's fields that Employee.FieldsSToZ.cs does not hold (the generated
  // file starts at SickAmount): each compares, announces the change and stores it in the DHO.
  public partial class Employee {
    public string Address1 {
      [DebuggerStepThrough]
      get {
        return MyDHO.Address1;
      }
      set {
        if (Address1 != value) {
          PrePropertySet("Address1", Address1, value);

          try {
            MyDHO.Address1 = value;
          }
          finally {
            PostPropertySet("Address1", value);
          }
        }
      }
    }

    public string Address2 {
      [DebuggerStepThrough]
      get {
        return MyDHO.Address2;
      }
      set {
        if (Address2 != value) {
          PrePropertySet("Address2", Address2, value);

          try {
            MyDHO.Address2 = value;
          }
          finally {
            PostPropertySet("Address2", value);
          }
        }
      }
    }

    public decimal BillingRate {
      [DebuggerStepThrough]
      get {
        return MyDHO.BillingRate;
      }
      set {
        if (BillingRate != value) {
          PrePropertySet("BillingRate", BillingRate, value);

          try {
            MyDHO.BillingRate = value;
          }
          finally {
            PostPropertySet("BillingRate", value);
          }
        }
      }
    }

    public System.Nullable<System.DateTime> BirthDate {
      [DebuggerStepThrough]
      get {
        return MyDHO.BirthDate;
      }
      set {
        if (BirthDate != value) {
          PrePropertySet("BirthDate", BirthDate, value);

          try {
            MyDHO.BirthDate = value;
          }
          finally {
            PostPropertySet("BirthDate", value);
          }
        }
      }
    }

    public string City {
      [DebuggerStepThrough]
      get {
        return MyDHO.City;
      }
      set {
        if (City != value) {
          PrePropertySet("City", City, value);

          try {
            MyDHO.City = value;
          }
          finally {
            PostPropertySet("City", value);
          }
        }
      }
    }

    public string Country {
      [DebuggerStepThrough]
      get {
        return MyDHO.Country;
      }
      set {
        if (Country != value) {
          PrePropertySet("Country", Country, value);

          try {
            MyDHO.Country = value;
          }
          finally {
            PostPropertySet("Country", value);
          }
        }
      }
    }

    public decimal DefaultHour {
      [DebuggerStepThrough]
      get {
        return MyDHO.DefaultHour;
      }
      set {
        if (DefaultHour != value) {
          PrePropertySet("DefaultHour", DefaultHour, value);

          try {
            MyDHO.DefaultHour = value;
          }
          finally {
            PostPropertySet("DefaultHour", value);
          }
        }
      }
    }

    public string Department {
      [DebuggerStepThrough]
      get {
        return MyDHO.Department;
      }
      set {
        if (Department != value) {
          PrePropertySet("Department", Department, value);

          try {
            MyDHO.Department = value;
          }
          finally {
            PostPropertySet("Department", value);
          }
        }
      }
    }

    public int DEPFSAStatus {
      [DebuggerStepThrough]
      get {
        return MyDHO.DEPFSAStatus;
      }
      set {
        if (DEPFSAStatus != value) {
          PrePropertySet("DEPFSAStatus", DEPFSAStatus, value);

          try {
            MyDHO.DEPFSAStatus = value;
          }
          finally {
            PostPropertySet("DEPFSAStatus", value);
          }
        }
      }
    }

    public bool DirectdepositActive {
      [DebuggerStepThrough]
      get {
        return MyDHO.DirectdepositActive;
      }
      set {
        if (DirectdepositActive != value) {
          PrePropertySet("DirectdepositActive", DirectdepositActive, value);

          try {
            MyDHO.DirectdepositActive = value;
          }
          finally {
            PostPropertySet("DirectdepositActive", value);
          }
        }
      }
    }

    public string Division {
      [DebuggerStepThrough]
      get {
        return MyDHO.Division;
      }
      set {
        if (Division != value) {
          PrePropertySet("Division", Division, value);

          try {
            MyDHO.Division = value;
          }
          finally {
            PostPropertySet("Division", value);
          }
        }
      }
    }

    public string Email {
      [DebuggerStepThrough]
      get {
        return MyDHO.Email;
      }
      set {
        if (Email != value) {
          PrePropertySet("Email", Email, value);

          try {
            MyDHO.Email = value;
          }
          finally {
            PostPropertySet("Email", value);
          }
        }
      }
    }

    public string EmailHome {
      [DebuggerStepThrough]
      get {
        return MyDHO.EmailHome;
      }
      set {
        if (EmailHome != value) {
          PrePropertySet("EmailHome", EmailHome, value);

          try {
            MyDHO.EmailHome = value;
          }
          finally {
            PostPropertySet("EmailHome", value);
          }
        }
      }
    }

    public string EmergencyContactName {
      [DebuggerStepThrough]
      get {
        return MyDHO.EmergencyContactName;
      }
      set {
        if (EmergencyContactName != value) {
          PrePropertySet("EmergencyContactName", EmergencyContactName, value);

          try {
            MyDHO.EmergencyContactName = value;
          }
          finally {
            PostPropertySet("EmergencyContactName", value);
          }
        }
      }
    }

    public string EmergencyContactPhone1 {
      [DebuggerStepThrough]
      get {
        return MyDHO.EmergencyContactPhone1;
      }
      set {
        if (EmergencyContactPhone1 != value) {
          PrePropertySet("EmergencyContactPhone1", EmergencyContactPhone1, value);

          try {
            MyDHO.EmergencyContactPhone1 = value;
          }
          finally {
            PostPropertySet("EmergencyContactPhone1", value);
          }
        }
      }
    }

    public string EmergencyContactPhone2 {
      [DebuggerStepThrough]
      get {
        return MyDHO.EmergencyContactPhone2;
      }
      set {
        if (EmergencyContactPhone2 != value) {
          PrePropertySet("EmergencyContactPhone2", EmergencyContactPhone2, value);

          try {
            MyDHO.EmergencyContactPhone2 = value;
          }
          finally {
            PostPropertySet("EmergencyContactPhone2", value);
          }
        }
      }
    }

    public string EmergencyContactRelationship {
      [DebuggerStepThrough]
      get {
        return MyDHO.EmergencyContactRelationship;
      }
      set {
        if (EmergencyContactRelationship != value) {
          PrePropertySet("EmergencyContactRelationship", EmergencyContactRelationship, value);

          try {
            MyDHO.EmergencyContactRelationship = value;
          }
          finally {
            PostPropertySet("EmergencyContactRelationship", value);
          }
        }
      }
    }

    public string EmployeeName {
      [DebuggerStepThrough]
      get {
        return MyDHO.EmployeeName;
      }
      set {
        if (EmployeeName != value) {
          PrePropertySet("EmployeeName", EmployeeName, value);

          try {
            MyDHO.EmployeeName = value;
          }
          finally {
            PostPropertySet("EmployeeName", value);
          }
        }
      }
    }

    public short EmploymentStatus {
      [DebuggerStepThrough]
      get {
        return MyDHO.EmploymentStatus;
      }
      set {
        if (EmploymentStatus != value) {
          PrePropertySet("EmploymentStatus", EmploymentStatus, value);

          try {
            MyDHO.EmploymentStatus = value;
          }
          finally {
            PostPropertySet("EmploymentStatus", value);
          }
        }
      }
    }

    public short EthnicOrigin {
      [DebuggerStepThrough]
      get {
        return MyDHO.EthnicOrigin;
      }
      set {
        if (EthnicOrigin != value) {
          PrePropertySet("EthnicOrigin", EthnicOrigin, value);

          try {
            MyDHO.EthnicOrigin = value;
          }
          finally {
            PostPropertySet("EthnicOrigin", value);
          }
        }
      }
    }

    public string ETimeBadgeNum {
      [DebuggerStepThrough]
      get {
        return MyDHO.ETimeBadgeNum;
      }
      set {
        if (ETimeBadgeNum != value) {
          PrePropertySet("ETimeBadgeNum", ETimeBadgeNum, value);

          try {
            MyDHO.ETimeBadgeNum = value;
          }
          finally {
            PostPropertySet("ETimeBadgeNum", value);
          }
        }
      }
    }

    public string ETimeDept {
      [DebuggerStepThrough]
      get {
        return MyDHO.ETimeDept;
      }
      set {
        if (ETimeDept != value) {
          PrePropertySet("ETimeDept", ETimeDept, value);

          try {
            MyDHO.ETimeDept = value;
          }
          finally {
            PostPropertySet("ETimeDept", value);
          }
        }
      }
    }

    public string ETimeEmpID {
      [DebuggerStepThrough]
      get {
        return MyDHO.ETimeEmpID;
      }
      set {
        if (ETimeEmpID != value) {
          PrePropertySet("ETimeEmpID", ETimeEmpID, value);

          try {
            MyDHO.ETimeEmpID = value;
          }
          finally {
            PostPropertySet("ETimeEmpID", value);
          }
        }
      }
    }

    public string ETimeHomeTimeClock {
      [DebuggerStepThrough]
      get {
        return MyDHO.ETimeHomeTimeClock;
      }
      set {
        if (ETimeHomeTimeClock != value) {
          PrePropertySet("ETimeHomeTimeClock", ETimeHomeTimeClock, value);

          try {
            MyDHO.ETimeHomeTimeClock = value;
          }
          finally {
            PostPropertySet("ETimeHomeTimeClock", value);
          }
        }
      }
    }

    public string ETimePayClass {
      [DebuggerStepThrough]
      get {
        return MyDHO.ETimePayClass;
      }
      set {
        if (ETimePayClass != value) {
          PrePropertySet("ETimePayClass", ETimePayClass, value);

          try {
            MyDHO.ETimePayClass = value;
          }
          finally {
            PostPropertySet("ETimePayClass", value);
          }
        }
      }
    }

    public string ETimeProfile {
      [DebuggerStepThrough]
      get {
        return MyDHO.ETimeProfile;
      }
      set {
        if (ETimeProfile != value) {
          PrePropertySet("ETimeProfile", ETimeProfile, value);

          try {
            MyDHO.ETimeProfile = value;
          }
          finally {
            PostPropertySet("ETimeProfile", value);
          }
        }
      }
    }

    public decimal Extra401k {
      [DebuggerStepThrough]
      get {
        return MyDHO.Extra401k;
      }
      set {
        if (Extra401k != value) {
          PrePropertySet("Extra401k", Extra401k, value);

          try {
            MyDHO.Extra401k = value;
          }
          finally {
            PostPropertySet("Extra401k", value);
          }
        }
      }
    }

    public decimal Extra403b {
      [DebuggerStepThrough]
      get {
        return MyDHO.Extra403b;
      }
      set {
        if (Extra403b != value) {
          PrePropertySet("Extra403b", Extra403b, value);

          try {
            MyDHO.Extra403b = value;
          }
          finally {
            PostPropertySet("Extra403b", value);
          }
        }
      }
    }

    public decimal Extra408k {
      [DebuggerStepThrough]
      get {
        return MyDHO.Extra408k;
      }
      set {
        if (Extra408k != value) {
          PrePropertySet("Extra408k", Extra408k, value);

          try {
            MyDHO.Extra408k = value;
          }
          finally {
            PostPropertySet("Extra408k", value);
          }
        }
      }
    }

    public decimal Extra457b {
      [DebuggerStepThrough]
      get {
        return MyDHO.Extra457b;
      }
      set {
        if (Extra457b != value) {
          PrePropertySet("Extra457b", Extra457b, value);

          try {
            MyDHO.Extra457b = value;
          }
          finally {
            PostPropertySet("Extra457b", value);
          }
        }
      }
    }

    public decimal ExtraADOPTFSA {
      [DebuggerStepThrough]
      get {
        return MyDHO.ExtraADOPTFSA;
      }
      set {
        if (ExtraADOPTFSA != value) {
          PrePropertySet("ExtraADOPTFSA", ExtraADOPTFSA, value);

          try {
            MyDHO.ExtraADOPTFSA = value;
          }
          finally {
            PostPropertySet("ExtraADOPTFSA", value);
          }
        }
      }
    }

    public decimal ExtraDEPFSA {
      [DebuggerStepThrough]
      get {
        return MyDHO.ExtraDEPFSA;
      }
      set {
        if (ExtraDEPFSA != value) {
          PrePropertySet("ExtraDEPFSA", ExtraDEPFSA, value);

          try {
            MyDHO.ExtraDEPFSA = value;
          }
          finally {
            PostPropertySet("ExtraDEPFSA", value);
          }
        }
      }
    }

    public decimal ExtraDEPJOINTFSA {
      [DebuggerStepThrough]
      get {
        return MyDHO.ExtraDEPJOINTFSA;
      }
      set {
        if (ExtraDEPJOINTFSA != value) {
          PrePropertySet("ExtraDEPJOINTFSA", ExtraDEPJOINTFSA, value);

          try {
            MyDHO.ExtraDEPJOINTFSA = value;
          }
          finally {
            PostPropertySet("ExtraDEPJOINTFSA", value);
          }
        }
      }
    }

    public decimal ExtraFIT {
      [DebuggerStepThrough]
      get {
        return MyDHO.ExtraFIT;
      }
      set {
        if (ExtraFIT != value) {
          PrePropertySet("ExtraFIT", ExtraFIT, value);

          try {
            MyDHO.ExtraFIT = value;
          }
          finally {
            PostPropertySet("ExtraFIT", value);
          }
        }
      }
    }

    public decimal ExtraIRA {
      [DebuggerStepThrough]
      get {
        return MyDHO.ExtraIRA;
      }
      set {
        if (ExtraIRA != value) {
          PrePropertySet("ExtraIRA", ExtraIRA, value);

          try {
            MyDHO.ExtraIRA = value;
          }
          finally {
            PostPropertySet("ExtraIRA", value);
          }
        }
      }
    }

    public decimal ExtraLIT {
      [DebuggerStepThrough]
      get {
        return MyDHO.ExtraLIT;
      }
      set {
        if (ExtraLIT != value) {
          PrePropertySet("ExtraLIT", ExtraLIT, value);

          try {
            MyDHO.ExtraLIT = value;
          }
          finally {
            PostPropertySet("ExtraLIT", value);
          }
        }
      }
    }

    public decimal ExtraMEDFSA {
      [DebuggerStepThrough]
      get {
        return MyDHO.ExtraMEDFSA;
      }
      set {
        if (ExtraMEDFSA != value) {
          PrePropertySet("ExtraMEDFSA", ExtraMEDFSA, value);

          try {
            MyDHO.ExtraMEDFSA = value;
          }
          finally {
            PostPropertySet("ExtraMEDFSA", value);
          }
        }
      }
    }

    public decimal ExtraR401k {
      [DebuggerStepThrough]
      get {
        return MyDHO.ExtraR401k;
      }
      set {
        if (ExtraR401k != value) {
          PrePropertySet("ExtraR401k", ExtraR401k, value);

          try {
            MyDHO.ExtraR401k = value;
          }
          finally {
            PostPropertySet("ExtraR401k", value);
          }
        }
      }
    }

    public decimal ExtraR403b {
      [DebuggerStepThrough]
      get {
        return MyDHO.ExtraR403b;
      }
      set {
        if (ExtraR403b != value) {
          PrePropertySet("ExtraR403b", ExtraR403b, value);

          try {
            MyDHO.ExtraR403b = value;
          }
          finally {
            PostPropertySet("ExtraR403b", value);
          }
        }
      }
    }

    public decimal ExtraRIRA {
      [DebuggerStepThrough]
      get {
        return MyDHO.ExtraRIRA;
      }
      set {
        if (ExtraRIRA != value) {
          PrePropertySet("ExtraRIRA", ExtraRIRA, value);

          try {
            MyDHO.ExtraRIRA = value;
          }
          finally {
            PostPropertySet("ExtraRIRA", value);
          }
        }
      }
    }

    public int ExtraSickTimeAccrualMethod {
      [DebuggerStepThrough]
      get {
        return MyDHO.ExtraSickTimeAccrualMethod;
      }
      set {
        if (ExtraSickTimeAccrualMethod != value) {
          PrePropertySet("ExtraSickTimeAccrualMethod", ExtraSickTimeAccrualMethod, value);

          try {
            MyDHO.ExtraSickTimeAccrualMethod = value;
          }
          finally {
            PostPropertySet("ExtraSickTimeAccrualMethod", value);
          }
        }
      }
    }

    public decimal ExtraSimple {
      [DebuggerStepThrough]
      get {
        return MyDHO.ExtraSimple;
      }
      set {
        if (ExtraSimple != value) {
          PrePropertySet("ExtraSimple", ExtraSimple, value);

          try {
            MyDHO.ExtraSimple = value;
          }
          finally {
            PostPropertySet("ExtraSimple", value);
          }
        }
      }
    }

    public decimal ExtraSIT {
      [DebuggerStepThrough]
      get {
        return MyDHO.ExtraSIT;
      }
      set {
        if (ExtraSIT != value) {
          PrePropertySet("ExtraSIT", ExtraSIT, value);

          try {
            MyDHO.ExtraSIT = value;
          }
          finally {
            PostPropertySet("ExtraSIT", value);
          }
        }
      }
    }

    public string UnusedBuffer2 {
      [DebuggerStepThrough]
      get {
        return MyDHO.UnusedBuffer2;
      }
      set {
        if (UnusedBuffer2 != value) {
          PrePropertySet("UnusedBuffer2", UnusedBuffer2, value);

          try {
            MyDHO.UnusedBuffer2 = value;
          }
          finally {
            PostPropertySet("UnusedBuffer2", value);
          }
        }
      }
    }

    public int ExtraVacationAccrualMethod {
      [DebuggerStepThrough]
      get {
        return MyDHO.ExtraVacationAccrualMethod;
      }
      set {
        if (ExtraVacationAccrualMethod != value) {
          PrePropertySet("ExtraVacationAccrualMethod", ExtraVacationAccrualMethod, value);

          try {
            MyDHO.ExtraVacationAccrualMethod = value;
          }
          finally {
            PostPropertySet("ExtraVacationAccrualMethod", value);
          }
        }
      }
    }

    public ushort FedAllowances {
      [DebuggerStepThrough]
      get {
        return MyDHO.FedAllowances;
      }
      set {
        if (FedAllowances != value) {
          PrePropertySet("FedAllowances", FedAllowances, value);

          try {
            MyDHO.FedAllowances = value;
          }
          finally {
            PostPropertySet("FedAllowances", value);
          }
        }
      }
    }

    public ushort FedfilingStatus {
      [DebuggerStepThrough]
      get {
        return MyDHO.FedfilingStatus;
      }
      set {
        if (FedfilingStatus != value) {
          PrePropertySet("FedfilingStatus", FedfilingStatus, value);

          try {
            MyDHO.FedfilingStatus = value;
          }
          finally {
            PostPropertySet("FedfilingStatus", value);
          }
        }
      }
    }

    public string FirstName {
      [DebuggerStepThrough]
      get {
        return MyDHO.FirstName;
      }
      set {
        if (FirstName != value) {
          PrePropertySet("FirstName", FirstName, value);

          try {
            MyDHO.FirstName = value;
          }
          finally {
            PostPropertySet("FirstName", value);
          }
        }
      }
    }

    public Sage.Zenvato.DataTypes.GenderType Gender {
      [DebuggerStepThrough]
      get {
        return MyDHO.Gender;
      }
      set {
        if (Gender != value) {
          PrePropertySet("Gender", Gender, value);

          try {
            MyDHO.Gender = value;
          }
          finally {
            PostPropertySet("Gender", value);
          }
        }
      }
    }

    public override System.Guid Guid {
      [DebuggerStepThrough]
      get {
        return MyDHO.Guid;
      }
      set {
        if (Guid != value) {
          PrePropertySet("Guid", Guid, value);

          try {
            MyDHO.Guid = value;
          }
          finally {
            PostPropertySet("Guid", value);
          }
        }
      }
    }

    public System.Nullable<System.DateTime> HireDate {
      [DebuggerStepThrough]
      get {
        return MyDHO.HireDate;
      }
      set {
        if (HireDate != value) {
          PrePropertySet("HireDate", HireDate, value);

          try {
            MyDHO.HireDate = value;
          }
          finally {
            PostPropertySet("HireDate", value);
          }
        }
      }
    }

    public Sage.Zenvato.DataTypes.HourlyPayTypes HourlyEmpType {
      [DebuggerStepThrough]
      get {
        return MyDHO.HourlyEmpType;
      }
      set {
        if (HourlyEmpType != value) {
          PrePropertySet("HourlyEmpType", HourlyEmpType, value);

          try {
            MyDHO.HourlyEmpType = value;
          }
          finally {
            PostPropertySet("HourlyEmpType", value);
          }
        }
      }
    }

    public System.Nullable<System.DateTime> I9ReverificationDate {
      [DebuggerStepThrough]
      get {
        return MyDHO.I9ReverificationDate;
      }
      set {
        if (I9ReverificationDate != value) {
          PrePropertySet("I9ReverificationDate", I9ReverificationDate, value);

          try {
            MyDHO.I9ReverificationDate = value;
          }
          finally {
            PostPropertySet("I9ReverificationDate", value);
          }
        }
      }
    }

    public short I9VerificationStatus {
      [DebuggerStepThrough]
      get {
        return MyDHO.I9VerificationStatus;
      }
      set {
        if (I9VerificationStatus != value) {
          PrePropertySet("I9VerificationStatus", I9VerificationStatus, value);

          try {
            MyDHO.I9VerificationStatus = value;
          }
          finally {
            PostPropertySet("I9VerificationStatus", value);
          }
        }
      }
    }

    public override string ID {
      [DebuggerStepThrough]
      get {
        return MyDHO.ID;
      }
      set {
        if (ID != value) {
          PrePropertySet("ID", ID, value);

          try {
            MyDHO.ID = value;
          }
          finally {
            PostPropertySet("ID", value);
          }
        }
      }
    }

    public bool Inactive {
      [DebuggerStepThrough]
      get {
        return MyDHO.Inactive;
      }
      set {
        if (Inactive != value) {
          PrePropertySet("Inactive", Inactive, value);

          try {
            MyDHO.Inactive = value;
          }
          finally {
            PostPropertySet("Inactive", value);
          }
        }
      }
    }

    public bool IsEmployee {
      [DebuggerStepThrough]
      get {
        return MyDHO.IsEmployee;
      }
      set {
        if (IsEmployee != value) {
          PrePropertySet("IsEmployee", IsEmployee, value);

          try {
            MyDHO.IsEmployee = value;
          }
          finally {
            PostPropertySet("IsEmployee", value);
          }
        }
      }
    }

    public bool IsMedInsAvail {
      [DebuggerStepThrough]
      get {
        return MyDHO.IsMedInsAvail;
      }
      set {
        if (IsMedInsAvail != value) {
          PrePropertySet("IsMedInsAvail", IsMedInsAvail, value);

          try {
            MyDHO.IsMedInsAvail = value;
          }
          finally {
            PostPropertySet("IsMedInsAvail", value);
          }
        }
      }
    }

    public bool IsSalesRep {
      [DebuggerStepThrough]
      get {
        return MyDHO.IsSalesRep;
      }
      set {
        if (IsSalesRep != value) {
          PrePropertySet("IsSalesRep", IsSalesRep, value);

          try {
            MyDHO.IsSalesRep = value;
          }
          finally {
            PostPropertySet("IsSalesRep", value);
          }
        }
      }
    }

    public bool IsW2viaEmail {
      [DebuggerStepThrough]
      get {
        return MyDHO.IsW2viaEmail;
      }
      set {
        if (IsW2viaEmail != value) {
          PrePropertySet("IsW2viaEmail", IsW2viaEmail, value);

          try {
            MyDHO.IsW2viaEmail = value;
          }
          finally {
            PostPropertySet("IsW2viaEmail", value);
          }
        }
      }
    }

    public string JobCode {
      [DebuggerStepThrough]
      get {
        return MyDHO.JobCode;
      }
      set {
        if (JobCode != value) {
          PrePropertySet("JobCode", JobCode, value);

          try {
            MyDHO.JobCode = value;
          }
          finally {
            PostPropertySet("JobCode", value);
          }
        }
      }
    }

    public string JobTitle {
      [DebuggerStepThrough]
      get {
        return MyDHO.JobTitle;
      }
      set {
        if (JobTitle != value) {
          PrePropertySet("JobTitle", JobTitle, value);

          try {
            MyDHO.JobTitle = value;
          }
          finally {
            PostPropertySet("JobTitle", value);
          }
        }
      }
    }

    public string LastName {
      [DebuggerStepThrough]
      get {
        return MyDHO.LastName;
      }
      set {
        if (LastName != value) {
          PrePropertySet("LastName", LastName, value);

          try {
            MyDHO.LastName = value;
          }
          finally {
            PostPropertySet("LastName", value);
          }
        }
      }
    }

    public System.Nullable<System.DateTime> LastSickAccrualDate {
      [DebuggerStepThrough]
      get {
        return MyDHO.LastSickAccrualDate;
      }
      set {
        if (LastSickAccrualDate != value) {
          PrePropertySet("LastSickAccrualDate", LastSickAccrualDate, value);

          try {
            MyDHO.LastSickAccrualDate = value;
          }
          finally {
            PostPropertySet("LastSickAccrualDate", value);
          }
        }
      }
    }

    public System.Nullable<System.DateTime> LastVacationAccrualDate {
      [DebuggerStepThrough]
      get {
        return MyDHO.LastVacationAccrualDate;
      }
      set {
        if (LastVacationAccrualDate != value) {
          PrePropertySet("LastVacationAccrualDate", LastVacationAccrualDate, value);

          try {
            MyDHO.LastVacationAccrualDate = value;
          }
          finally {
            PostPropertySet("LastVacationAccrualDate", value);
          }
        }
      }
    }

    public ushort LocalAllowances {
      [DebuggerStepThrough]
      get {
        return MyDHO.LocalAllowances;
      }
      set {
        if (LocalAllowances != value) {
          PrePropertySet("LocalAllowances", LocalAllowances, value);

          try {
            MyDHO.LocalAllowances = value;
          }
          finally {
            PostPropertySet("LocalAllowances", value);
          }
        }
      }
    }

    public ushort LocalFilingStatus {
      [DebuggerStepThrough]
      get {
        return MyDHO.LocalFilingStatus;
      }
      set {
        if (LocalFilingStatus != value) {
          PrePropertySet("LocalFilingStatus", LocalFilingStatus, value);

          try {
            MyDHO.LocalFilingStatus = value;
          }
          finally {
            PostPropertySet("LocalFilingStatus", value);
          }
        }
      }
    }

    public string Location {
      [DebuggerStepThrough]
      get {
        return MyDHO.Location;
      }
      set {
        if (Location != value) {
          PrePropertySet("Location", Location, value);

          try {
            MyDHO.Location = value;
          }
          finally {
            PostPropertySet("Location", value);
          }
        }
      }
    }

    public short MaritalStatus {
      [DebuggerStepThrough]
      get {
        return MyDHO.MaritalStatus;
      }
      set {
        if (MaritalStatus != value) {
          PrePropertySet("MaritalStatus", MaritalStatus, value);

          try {
            MyDHO.MaritalStatus = value;
          }
          finally {
            PostPropertySet("MaritalStatus", value);
          }
        }
      }
    }

    public string MI {
      [DebuggerStepThrough]
      get {
        return MyDHO.MI;
      }
      set {
        if (MI != value) {
          PrePropertySet("MI", MI, value);

          try {
            MyDHO.MI = value;
          }
          finally {
            PostPropertySet("MI", value);
          }
        }
      }
    }

    public System.Nullable<System.DateTime> NextReviewDate {
      [DebuggerStepThrough]
      get {
        return MyDHO.NextReviewDate;
      }
      set {
        if (NextReviewDate != value) {
          PrePropertySet("NextReviewDate", NextReviewDate, value);

          try {
            MyDHO.NextReviewDate = value;
          }
          finally {
            PostPropertySet("NextReviewDate", value);
          }
        }
      }
    }

    public string NickName {
      [DebuggerStepThrough]
      get {
        return MyDHO.NickName;
      }
      set {
        if (NickName != value) {
          PrePropertySet("NickName", NickName, value);

          try {
            MyDHO.NickName = value;
          }
          finally {
            PostPropertySet("NickName", value);
          }
        }
      }
    }

    public Sage.Zenvato.DataTypes.PayFrequencyType PayFrequency {
      [DebuggerStepThrough]
      get {
        return MyDHO.PayFrequency;
      }
      set {
        if (PayFrequency != value) {
          PrePropertySet("PayFrequency", PayFrequency, value);

          try {
            MyDHO.PayFrequency = value;
          }
          finally {
            PostPropertySet("PayFrequency", value);
          }
        }
      }
    }

    public Sage.Zenvato.DataTypes.WageTypes PayStatus {
      [DebuggerStepThrough]
      get {
        return MyDHO.PayStatus;
      }
      set {
        if (PayStatus != value) {
          PrePropertySet("PayStatus", PayStatus, value);

          try {
            MyDHO.PayStatus = value;
          }
          finally {
            PostPropertySet("PayStatus", value);
          }
        }
      }
    }

    public string PhoneMobile {
      [DebuggerStepThrough]
      get {
        return MyDHO.PhoneMobile;
      }
      set {
        if (PhoneMobile != value) {
          PrePropertySet("PhoneMobile", PhoneMobile, value);

          try {
            MyDHO.PhoneMobile = value;
          }
          finally {
            PostPropertySet("PhoneMobile", value);
          }
        }
      }
    }

    public string PhoneNumber {
      [DebuggerStepThrough]
      get {
        return MyDHO.PhoneNumber;
      }
      set {
        if (PhoneNumber != value) {
          PrePropertySet("PhoneNumber", PhoneNumber, value);

          try {
            MyDHO.PhoneNumber = value;
          }
          finally {
            PostPropertySet("PhoneNumber", value);
          }
        }
      }
    }

    public string PhoneWork {
      [DebuggerStepThrough]
      get {
        return MyDHO.PhoneWork;
      }
      set {
        if (PhoneWork != value) {
          PrePropertySet("PhoneWork", PhoneWork, value);

          try {
            MyDHO.PhoneWork = value;
          }
          finally {
            PostPropertySet("PhoneWork", value);
          }
        }
      }
    }

    public System.Guid PhotoGuid {
      [DebuggerStepThrough]
      get {
        return MyDHO.PhotoGuid;
      }
      set {
        if (PhotoGuid != value) {
          PrePropertySet("PhotoGuid", PhotoGuid, value);

          try {
            MyDHO.PhotoGuid = value;
          }
          finally {
            PostPropertySet("PhotoGuid", value);
          }
        }
      }
    }

    public System.Nullable<System.DateTime> RehireDate {
      [DebuggerStepThrough]
      get {
        return MyDHO.RehireDate;
      }
      set {
        if (RehireDate != value) {
          PrePropertySet("RehireDate", RehireDate, value);

          try {
            MyDHO.RehireDate = value;
          }
          finally {
            PostPropertySet("RehireDate", value);
          }
        }
      }
    }

    public bool Retirement {
      [DebuggerStepThrough]
      get {
        return MyDHO.Retirement;
      }
      set {
        if (Retirement != value) {
          PrePropertySet("Retirement", Retirement, value);

          try {
            MyDHO.Retirement = value;
          }
          finally {
            PostPropertySet("Retirement", value);
          }
        }
      }
    }

    public string Suffix {
      [DebuggerStepThrough]
      get {
        return MyDHO.Suffix;
      }
      set {
        if (Suffix != value) {
          PrePropertySet("Suffix", Suffix, value);

          try {
            MyDHO.Suffix = value;
          }
          finally {
            PostPropertySet("Suffix", value);
          }
        }
      }
    }
  }
}
