/*
 * Wraps a web-service SanMeterData record as a collect-data model that counts journal entries by
 * type for one company, along with that company's identity and address. Every public property
 * reads and writes straight through the Data record, so the model keeps no fields of its own. A
 * model is built either from the open company's instance data, which fills identity and address
 * and marks it Active, or from a stored record copied field by field. Counts grow one at a time
 * through AddUsageMeterCount or in bulk through AddDataModelCount, and ValidateModelData checks
 * the record before it is used.
 */
using System;
using Sage.Zenvato.CollectData.Common;
using Data = Sage.Zenvato.CollectData.WebService.Data;

namespace Sage.Zenvato.CollectData
{
    public class SanMeterDataModel : CollectDataModel
    {
        /// <summary>
        /// Builds a model for the open company: after the base constructor, Initialize fills
        /// identity and address from inst, sets DataStatus to Active and stamps CreateDate with the
        /// current local time.
        /// </summary>
        public SanMeterDataModel(Sage50InstanceData inst)
            : base(inst)
        {
            Initialize(inst);
        }

        /// <summary>
        /// Rebuilds a model from a stored record by copying every field, counts and dates included,
        /// through the setters below, which write into this.Data.
        /// </summary>
        public SanMeterDataModel(Data.SanMeterData data, Sage50InstanceData inst)
            : base(data, inst)
        {
            CompanyGuid = data.CompanyGuid;
            OrigGuid = data.OrigGuid;
            CompanyName = data.CompanyName;
            Street1 = data.Street1;
            Street2 = data.Street2;
            City = data.City;
            ProvState = data.ProvState;
            Country = data.Country;
            PostZip = data.PostZip;
            BusinessNumber = data.BusinessNumber;
            ProcessDate = data.ProcessDate;
            CreateDate = data.CreateDate;
            GeneralCount = data.GeneralCount;
            BankRecCount = data.BankRecCount;
            CreditMemoCount = data.CreditMemoCount;
            PurchaseCount = data.PurchaseCount;
            PaymentsCount = data.PaymentsCount;
            SalesCount = data.SalesCount;
            ReceiptCount = data.ReceiptCount;
            PayrollCount = data.PayrollCount;
            AssembliesCount = data.AssembliesCount;
            InventAdjustCount = data.InventAdjustCount;
            DataStatus = data.DataStatus;
        }

        /// <summary>
        /// Stored in DataStatus as its int value, so Active is 0 and ReadyToUpload is 1; reordering
        /// the members changes what stored numbers mean.
        /// </summary>
        public enum DataStatusType
        {
            Active,
            ReadyToUpload
        }

        /// <summary>
        /// Selects the counter that AddUsageMeterCount increments; OpenDatabase has no counter of
        /// its own.
        /// </summary>
        public enum MeterJournalType
        {
            General,
            BankRec,
            CreditMemos,
            Purchase,
            Payments,
            Sales,
            Receipt,
            Payroll,
            Assemblies,
            InventAdj,
            OpenDatabase
        }

        /// <summary>
        /// Length of the hyphenated text of a Guid: Guid.ToString() uses the "D" format, 32 hex
        /// digits plus 4 hyphens, giving 36. ValidateCompanyGuid uses it as the upper limit.
        /// </summary>
        public static int CompanyGuidLength
        {
            get
            {
                Guid g = Guid.Empty;
                return g.ToString().Length;
            }
        }

        /// <summary>
        /// The validators in this class check length only for the guid and the address fields;
        /// CompanyName and BusinessNumber are checked for null alone.
        /// </summary>
        public static int CompanyNameLength
        {
            get { return 39; }
        }

        public static int BusinessNumberLength
        {
            get { return 11; }
        }

        public static int Street1Length
        {
            get { return 30; }
        }

        public static int Street2Length
        {
            get { return 30; }
        }

        public static int CityLength
        {
            get { return 20; }
        }

        public static int ProvinceStateLength
        {
            get { return 2; }
        }

        public static int CountryLength
        {
            get { return 15; }
        }

        public static int PostalZipLength
        {
            get { return 12; }
        }

        /// <summary>
        /// Each property from here to DataStatus passes straight through to the same-named member
        /// of Data, so the model keeps no copy and a change shows at once in the record.
        /// </summary>
        public string CompanyGuid
        {
            get { return this.Data.CompanyGuid; }
            set
            {
                this.Data.CompanyGuid = value;
            }
        }

        /// <summary>
        /// Initialize sets this to the same company guid as CompanyGuid, while the stored-record
        /// constructor copies it unchanged.
        /// </summary>
        public string OrigGuid
        {
            get { return this.Data.OrigGuid; }
            set
            {
                this.Data.OrigGuid = value;
            }
        }

        public string CompanyName
        {
            get { return this.Data.CompanyName; }
            set
            {
                this.Data.CompanyName = value;
            }
        }

        public string Street1
        {
            get { return this.Data.Street1; }
            set
            {
                this.Data.Street1 = value;
            }
        }

        public string Street2
        {
            get { return this.Data.Street2; }
            set
            {
                this.Data.Street2 = value;
            }
        }

        public string City
        {
            get { return this.Data.City; }
            set
            {
                this.Data.City = value;
            }
        }

        public string ProvState
        {
            get { return this.Data.ProvState; }
            set
            {
                this.Data.ProvState = value;
            }
        }

        public string Country
        {
            get { return this.Data.Country; }
            set
            {
                this.Data.Country = value;
            }
        }

        public string PostZip
        {
            get { return this.Data.PostZip; }
            set
            {
                this.Data.PostZip = value;
            }
        }

        public string BusinessNumber
        {
            get { return this.Data.BusinessNumber; }
            set
            {
                this.Data.BusinessNumber = value;
            }
        }

        /// <summary>
        /// Set to the current local time by AddUsageMeterCount, and raised to the later date when
        /// counts are merged in AddDataCount.
        /// </summary>
        public DateTime ProcessDate
        {
            get { return this.Data.ProcessDate; }
            set
            {
                this.Data.ProcessDate = value;
            }
        }

        /// <summary>
        /// Set in Initialize; AddDataCount can only move it earlier.
        /// </summary>
        public DateTime CreateDate
        {
            get { return this.Data.CreateDate; }
            set
            {
                this.Data.CreateDate = value;
            }
        }

        /// <summary>
        /// Per-journal counters: ValidateCounts rejects any negative value and IsEmpty sums all
        /// ten.
        /// </summary>
        public int GeneralCount
        {
            get { return this.Data.GeneralCount; }
            set
            {
                this.Data.GeneralCount = value;
            }
        }

        public int BankRecCount
        {
            get { return this.Data.BankRecCount; }
            set
            {
                this.Data.BankRecCount = value;
            }
        }

        public int CreditMemoCount
        {
            get { return this.Data.CreditMemoCount; }
            set
            {
                this.Data.CreditMemoCount = value;
            }
        }

        public int PurchaseCount
        {
            get { return this.Data.PurchaseCount; }
            set
            {
                this.Data.PurchaseCount = value;
            }
        }

        public int PaymentsCount
        {
            get { return this.Data.PaymentsCount; }
            set
            {
                this.Data.PaymentsCount = value;
            }
        }

        public int SalesCount
        {
            get { return this.Data.SalesCount; }
            set
            {
                this.Data.SalesCount = value;
            }
        }

        public int ReceiptCount
        {
            get { return this.Data.ReceiptCount; }
            set
            {
                this.Data.ReceiptCount = value;
            }
        }

        public int PayrollCount
        {
            get { return this.Data.PayrollCount; }
            set
            {
                this.Data.PayrollCount = value;
            }
        }

        public int AssembliesCount
        {
            get { return this.Data.AssembliesCount; }
            set
            {
                this.Data.AssembliesCount = value;
            }
        }

        public int InventAdjustCount
        {
            get { return this.Data.InventAdjustCount; }
            set 
            {
                this.Data.InventAdjustCount = value;
            }
        }

        /// <summary>
        /// Holds a DataStatusType as an int; Initialize sets Active (0).
        /// </summary>
        public int DataStatus
        {
            get { return this.Data.DataStatus; }
            set
            {
                this.Data.DataStatus = value;
            }
        }

        /// <summary>
        /// Hides the base Data with a typed view. The as-cast yields null if the base record is not
        /// a SanMeterData, and every pass-through property above would then throw a
        /// NullReferenceException.
        /// </summary>
        public new Data.SanMeterData Data
        {
            get { return base.Data as Data.SanMeterData; }
            set { base.Data = value; }
        }

        /// <summary>
        /// True only when the stored status equals Active (0); any other number, including
        /// ReadyToUpload (1), gives false.
        /// </summary>
        public bool IsDataStatusActive
        {
            get { return this.Data.DataStatus == (int)DataStatusType.Active; }
        }

        /// <summary>
        /// Compares only identity fields: account, serial number, version, company guid, name and
        /// business number. Counts, dates and address are ignored. Strings compare ordinally and
        /// case-sensitively, so "Acme" and "ACME" differ, and a null argument gives false.
        /// </summary>
        public bool CompatibleTo(SanMeterDataModel model)
        {
            if (model == null)
            {
                return false;
            }

            return (this.AccountId == model.AccountId &&
                    this.SerialNumber == model.SerialNumber &&
                    this.Version == model.Version &&
                    this.CompanyGuid == model.CompanyGuid &&
                    this.CompanyName == model.CompanyName &&
                    this.BusinessNumber == model.BusinessNumber);
        }

        /// <summary>
        /// True when the ten counters sum to zero. ValidateCounts allows only non-negative counts,
        /// so a valid model is empty only when every counter is 0.
        /// </summary>
        public bool IsEmpty()
        {
            return (BankRecCount + AssembliesCount + CreditMemoCount + GeneralCount + InventAdjustCount + PaymentsCount +
                    PayrollCount + PurchaseCount + ReceiptCount + SalesCount == 0);
        }

        /// <summary>
        /// Runs the base checks first, then each field check in the order written. &amp;&amp; stops
        /// at the first failure, so no later check runs once one returns false.
        /// </summary>
        public override bool ValidateModelData()
        {
            Boolean valid =
                base.ValidateModelData() && ValidateCompanyGuid() && ValidateCompanyName() && ValidateBusinessNumber() &&
                ValidateProcessDate() && ValidateCreateDate() && ValidateCounts() && ValidateStreet1() &&
                ValidateStreet2() && ValidateCity() && ValidateProvState() && ValidateCountry() && ValidatePostZip();

            return valid;
        }

        /// <summary>
        /// Merges another model's counts and dates into this one through AddDataCount. A null
        /// model, or one whose Data is null, leaves this model unchanged; identity fields are not
        /// compared.
        /// </summary>
        public void AddDataModelCount(SanMeterDataModel dataModel)
        {
            if (dataModel == null || dataModel.Data == null)
            {
                return;
            }

            AddDataCount(dataModel.Data);
        }

        /// <summary>
        /// Increments one counter, then stamps ProcessDate with the current local time.
        /// </summary>
        public void AddUsageMeterCount(MeterJournalType journalType)
        {
            switch (journalType)
            {
                case MeterJournalType.General:
                    this.GeneralCount++;
                    break;
                case MeterJournalType.BankRec:
                    this.BankRecCount++;
                    break;
                case MeterJournalType.CreditMemos:
                    this.CreditMemoCount++;
                    break;
                case MeterJournalType.Purchase:
                    this.PurchaseCount++;
                    break;
                case MeterJournalType.Payments:
                    this.PaymentsCount++;
                    break;
                case MeterJournalType.Sales:
                    this.SalesCount++;
                    break;
                case MeterJournalType.Receipt:
                    this.ReceiptCount++;
                    break;
                case MeterJournalType.Payroll:
                    this.PayrollCount++;
                    break;
                case MeterJournalType.Assemblies:
                    this.AssembliesCount++;
                    break;
                case MeterJournalType.InventAdj:
                    this.InventAdjustCount++;
                    break;
                // OpenDatabase changes no counter but still reaches the ProcessDate update below.
                case MeterJournalType.OpenDatabase:
                    break;
                // A value outside the enum, such as (MeterJournalType)99, returns without touching
                // ProcessDate.
                default:
                    return;
            }

            // Also set the ProcessDate of the data.
            ProcessDate = DateTime.Now;
        }

        /// <summary>
        /// Delegates to the base hash; the Data record is not mixed in.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Equal only when the base Equals holds and obj has exactly this runtime type, so a
        /// subclass does not match. The two Data records must also be equal by their own Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!base.Equals(obj))
            {
                return false;
            }

            if (obj == null)
            {
                return false;
            }

            // If this and obj refer to the same object, then the objects are equal.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // If this and obj do not refer to instances of the same type, then they can't be equal.
            if (GetType() != obj.GetType())
            {
                return false;
            }

            // Two SanMeterDataModel objects are equal if the internal SanMeterData objects are equal.
            SanMeterDataModel objAsSanMeterDataModel = obj as SanMeterDataModel;
            return Data.Equals(objAsSanMeterDataModel.Data);
        }

        /// <summary>
        /// Fills the record from the open company's instance data after the base fields.
        /// BusinessNumber comes from CompanyFEIN, and OrigGuid starts as the current company guid.
        /// </summary>
        protected override void Initialize(Sage50InstanceData inst)
        {
            base.Initialize(inst);

            CompanyGuid = inst.CompanyGuid;
            OrigGuid = inst.CompanyGuid;
            CompanyName = inst.CompanyName;
            BusinessNumber = inst.CompanyFEIN;
            Street1 = inst.CompanyStreet1;
            Street2 = inst.CompanyStreet2;
            City = inst.CompanyCity;
            ProvState = inst.CompanyProvState;
            Country = inst.CompanyCountry;
            PostZip = inst.CompanyPostalZip;
            DataStatus = (int)DataStatusType.Active;
            CreateDate = DateTime.Now;
        }

        /// <summary>
        /// Supplies the typed record that the Data property casts to; any other record type would
        /// make that cast return null.
        /// </summary>
        protected override void CreateModel()
        {
            Data = new Data.SanMeterData();
        }

        /// <summary>
        /// Rejects null and any text longer than 36 characters. Shorter or empty strings pass,
        /// because only length is checked and not the guid format.
        /// </summary>
        protected Boolean ValidateCompanyGuid()
        {
            if (CompanyGuid == null)
            {
                return false;
            }

            if (CompanyGuid.Length > CompanyGuidLength)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only null fails; empty text passes.
        /// </summary>
        protected Boolean ValidateCompanyName()
        {
            if (CompanyName == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only null fails; the BusinessNumberLength limit of 11 is not applied here.
        /// </summary>
        protected Boolean ValidateBusinessNumber()
        {
            if (BusinessNumber == null)
            {
                return false;
            }

            return true;
        }

        protected Boolean ValidateProcessDate()
        {
            if (ProcessDate == null)
            {
                return false;
            }

            return true;
        }

        protected Boolean ValidateCreateDate()
        {
            if (CreateDate == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fails if any counter is below zero; zero counts are valid.
        /// </summary>
        protected Boolean ValidateCounts()
        {
            if (GeneralCount < 0 ||
                BankRecCount < 0 ||
                CreditMemoCount < 0 ||
                PurchaseCount < 0 ||
                PaymentsCount < 0 ||
                SalesCount < 0 ||
                ReceiptCount < 0 ||
                PayrollCount < 0 ||
                AssembliesCount < 0 ||
                InventAdjustCount < 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The address checks share one pattern: null fails, and text longer than the limit fails,
        /// so an empty string is the value for a missing line. For example, a 31-character Street1
        /// fails against the limit of 30.
        /// </summary>
        protected Boolean ValidateStreet1()
        {
            if (Street1 == null)
            {
                return false;
            }

            if (Street1.Length > Street1Length)
            {
                return false;
            }

            return true;
        }

        protected Boolean ValidateStreet2()
        {
            if (Street2 == null)
            {
                return false;
            }

            if (Street2.Length > Street2Length)
            {
                return false;
            }

            return true;
        }

        protected Boolean ValidateCity()
        {
            if (City == null)
            {
                return false;
            }

            if (City.Length > CityLength)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// With a limit of 2, "ON" passes and "Ont" fails.
        /// </summary>
        protected Boolean ValidateProvState()
        {
            if (ProvState == null)
            {
                return false;
            }

            if (ProvState.Length > ProvinceStateLength)
            {
                return false;
            }

            return true;
        }

        protected Boolean ValidateCountry()
        {
            if (Country == null)
            {
                return false;
            }

            if (Country.Length > CountryLength)
            {
                return false;
            }

            return true;
        }

        protected Boolean ValidatePostZip()
        {
            if (PostZip == null)
            {
                return false;
            }

            if (PostZip.Length > PostalZipLength)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds each of the ten counters, keeps the later ProcessDate and keeps the earlier
        /// CreateDate. For example, this CreateDate 10:00 and data CreateDate 09:00 gives 09:00. A
        /// data CreateDate of DateTime.MinValue is treated as unset and skipped, so it cannot pull
        /// the date back to year 1.
        /// </summary>
        protected void AddDataCount(Data.SanMeterData data)
        {
            this.GeneralCount += data.GeneralCount;
            this.BankRecCount += data.BankRecCount;
            this.CreditMemoCount += data.CreditMemoCount;
            this.PurchaseCount += data.PurchaseCount;
            this.PaymentsCount += data.PaymentsCount;
            this.SalesCount += data.SalesCount;
            this.ReceiptCount += data.ReceiptCount;
            this.PayrollCount += data.PayrollCount;
            this.AssembliesCount += data.AssembliesCount;
            this.InventAdjustCount += data.InventAdjustCount;

            if (data.ProcessDate > this.ProcessDate)
            {
                this.ProcessDate = data.ProcessDate;
            }

            if (data.CreateDate != DateTime.MinValue && data.CreateDate < this.CreateDate)
            {
                this.CreateDate = data.CreateDate;
            }
        }
    }
}
