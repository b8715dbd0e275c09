/*
 * Models a time-accrual benefit plan backed by up to three payroll fields (accrued, remaining and
 * taken time). It also holds the settings decoded from them: yearly hours, how hours are received,
 * the carry-over flag and cap, and how remaining hours are estimated. LoadData builds the fields
 * from their indexes and fills the settings, first from the accrued field's formula or lump-sum
 * default, then from the remaining field's formula. The decode helpers parse numbers out of the
 * formula text between fixed markers. Each editable setting keeps an Original copy so
 * ValuesChanged and ShouldSaveAccrualFormula can tell whether the formula needs saving. Delete
 * refuses when any field has been used on a transaction; otherwise it clears everything and raises
 * PlanDeleted.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class TimeAccrual : PayrollBenefit
    {
        #region Members

        private bool m_completed;
        private PayrollField m_accruedTimePayrollField;
        private PayrollField m_remainTimePayrollField;
        private PayrollField m_takenTimePayrollField;
        private decimal? m_yearlyHoursGiven;
        /// <summary>
        /// The Original values hold what was loaded or constructed; comparing them with the current
        /// values drives ValuesChanged and ShouldSaveAccrualFormula.
        /// </summary>
        private decimal? m_originalYearlyHoursGiven;
        private TimeAccrualFrequencyType m_frequencyOfHoursReceived;
        private TimeAccrualFrequencyType m_originalFrequencyOfHoursReceived;
        private TimeAccrualRemainingType m_remainingHoursType;
        private bool m_hoursCarryOverNextYear;
        private decimal? m_maxHoursToCarryOverNextYear;
        private decimal? m_originalMaxHoursToCarryOverNextYear;
        /// <summary>
        /// Set only by the wizard constructor; GetAdjustedGrossItemList needs it when asked for
        /// taxes only.
        /// </summary>
        private PayrollSetupWizardModel m_payrollSetupWizard;
        /// <summary>
        /// Set when the accrued field had no formula and its values came from the default amount.
        /// While set, ShouldSaveAccrualFormula is true unless the frequency is AsReceived.
        /// </summary>
        private bool m_lumpSumConversionRequired;
        #endregion

        #region Events

        public delegate void PlanDeletedHandler();
        /// <summary>
        /// Invoked at the end of Delete, after all fields and settings have been reset.
        /// </summary>
        public PlanDeletedHandler PlanDeleted;

        #endregion

        /// <summary>
        /// These are exactly the values IsEmpty treats as empty: not completed, no yearly hours or
        /// cap, BeginningOfYear frequency, no carry-over and no fields.
        /// </summary>
        public TimeAccrual()
        {
            m_completed = false;
            m_yearlyHoursGiven = null;
            m_originalYearlyHoursGiven = null;
            m_frequencyOfHoursReceived = TimeAccrualFrequencyType.BeginningOfYear;
            m_originalFrequencyOfHoursReceived = TimeAccrualFrequencyType.BeginningOfYear;
            m_hoursCarryOverNextYear = false;
            m_maxHoursToCarryOverNextYear = null;
            m_originalMaxHoursToCarryOverNextYear = null;
            PlanContributorType = PlanContributorType.None;
            PayrollBenefitType = PayrollBenefitType.None;
        }
        
        public TimeAccrual(PayrollSetupWizardModel payrollSetupWizard)
            : this()
        {
            m_payrollSetupWizard = payrollSetupWizard;
        }

        /// <summary>
        /// Builds an already completed plan whose originals equal the given values, so
        /// ValuesChanged starts out false. It does not chain to the parameterless constructor, so
        /// the wizard model stays null and RemainingHoursType keeps its default enum value.
        /// </summary>
        public TimeAccrual(decimal? yearlyHoursGiven, TimeAccrualFrequencyType frequencyOfHoursReceived, bool hoursCarryOverNextYear, decimal? maxHoursToCarryOverNextYear)
        {
            m_completed = true;
            m_yearlyHoursGiven = yearlyHoursGiven;
            m_originalYearlyHoursGiven = yearlyHoursGiven;
            m_frequencyOfHoursReceived = frequencyOfHoursReceived;
            m_originalFrequencyOfHoursReceived = frequencyOfHoursReceived;
            m_hoursCarryOverNextYear = hoursCarryOverNextYear;
            m_maxHoursToCarryOverNextYear = maxHoursToCarryOverNextYear;
            m_originalMaxHoursToCarryOverNextYear = maxHoursToCarryOverNextYear;
            PlanContributorType = PlanContributorType.None;
            PayrollBenefitType = PayrollBenefitType.None;
        }

        #region Properties

        // This is for the "New" plan - to set the default selection in the outline window drop down
        public new virtual PayrollBenefitType PayrollBenefitType
        {
            get
            {
                return base.PayrollBenefitType;
            }
            protected set
            {
                base.PayrollBenefitType = value;
            }
        }

        // This is for the "New" plan - to set the default selection in the outline window drop down
        public new virtual PlanContributorType PlanContributorType
        {
            get
            {
                return base.PlanContributorType;
            }
            protected set
            {
                base.PlanContributorType = value;
            } 
        }

        /// <summary>
        /// The four formula-name properties throw here. LoadDataForRemain reads
        /// ProrateCompanyFormulaName for every plan that has a remaining field, so a subclass must
        /// override it before that load runs.
        /// </summary>
        protected virtual string ProrateFormulaName
        {
            get
            {
                throw new InvalidOperationException("Method not implemented");
            }
        }

        protected virtual string BeginOfYearFormulaName
        {
            get
            {
                throw new InvalidOperationException("Method not implemented");
            }
        }

        protected virtual string HireDateFormulaName
        {
            get
            {
                throw new InvalidOperationException("Method not implemented");
            }
        }

        protected virtual string ProrateCompanyFormulaName
        {
            get
            {
                throw new InvalidOperationException("Method not implemented");
            }
        }

        public bool IsCompleted
        {
            get
            {
                return m_completed;
            }
            set
            {
                m_completed = value;
            }
        }

        public decimal? YearlyHoursGiven
        {
            get
            {
                return m_yearlyHoursGiven;
            }
            set
            {
                // The old and new values go through PrePropertySet and PostPropertySet around the
                // store; the Original setters skip both calls.
                PrePropertySet("YearlyHoursGiven", YearlyHoursGiven, value);
                m_yearlyHoursGiven = value;
                PostPropertySet("YearlyHoursGiven", value);
            }
        }

        protected decimal? OriginalYearlyHoursGiven
        {
            get
            {
                return m_originalYearlyHoursGiven;
            }
            set
            {
                m_originalYearlyHoursGiven = value;
            }
        }

        public TimeAccrualFrequencyType FrequencyOfHoursReceived
        {
            get
            {
                return m_frequencyOfHoursReceived;
            }
            set
            {
                PrePropertySet("FrequencyOfHoursReceived", FrequencyOfHoursReceived, value);

                m_frequencyOfHoursReceived = value;

                PostPropertySet("FrequencyOfHoursReceived", value);
            }
        }

        protected TimeAccrualFrequencyType OriginalFrequencyOfHoursReceived
        {
            get
            {
                return m_originalFrequencyOfHoursReceived;
            }
            set
            {
                m_originalFrequencyOfHoursReceived = value;
            }
        }

        public TimeAccrualRemainingType RemainingHoursType
        {
            get
            {
                return m_remainingHoursType;
            }
            set
            {
                PrePropertySet("RemainingHoursType", RemainingHoursType, value);

                m_remainingHoursType = value;

                PostPropertySet("RemainingHoursType", value);
            }
        }

        public bool HoursCarryOverNextYear
        {
            get
            {
                return m_hoursCarryOverNextYear;
            }
            set
            {
                PrePropertySet("HoursCarryOverNextYear", HoursCarryOverNextYear, value);

                m_hoursCarryOverNextYear = value;

                PostPropertySet("HoursCarryOverNextYear", value);
            }
        }

        public decimal? MaxHoursToCarryOverNextYear
        {
            get
            {
                return m_maxHoursToCarryOverNextYear;
            }
            set
            {
                PrePropertySet("MaxHoursToCarryOverNextYear", MaxHoursToCarryOverNextYear, value);

                m_maxHoursToCarryOverNextYear = value;

                PostPropertySet("MaxHoursToCarryOverNextYear", value);
            }
        }

        protected decimal? OriginalMaxHoursToCarryOverNextYear
        {
            get
            {
                return m_originalMaxHoursToCarryOverNextYear;
            }
            set
            {
                m_originalMaxHoursToCarryOverNextYear = value;
            }
        }

        public PayrollField AccruedTimePayrollField
        {
            get
            {
                return m_accruedTimePayrollField;
            }
            protected set
            {
                m_accruedTimePayrollField = value;
            }
        }

        public PayrollField RemainTimePayrollField
        {
            get
            {
                return m_remainTimePayrollField;
            }
            protected set
            {
                m_remainTimePayrollField = value;
            }
        }

        public PayrollField TakenTimePayrollField
        {
            get
            {
                return m_takenTimePayrollField;
            }
            protected set
            {
                m_takenTimePayrollField = value;
            }
        }

        protected virtual bool ShouldSaveAccrualFormula
        {
            get
            {
                // True when the wizard isn't finished, the frequency changed, the yearly hours or
                // cap changed, or a lump-sum conversion is pending; it is never true when the
                // frequency is AsReceived. Example: a loaded lump-sum plan is Prorated with
                // LumpSumConversionRequired set, so this is true even with no edits.
                return (!PayrollSetupWizardModel.IsCompleted || OriginalFrequencyOfHoursReceived != FrequencyOfHoursReceived || ValuesChanged || LumpSumConversionRequired) &&
                        !(FrequencyOfHoursReceived == TimeAccrualFrequencyType.AsReceived); // We don't save if this is True
            }
        }

        protected virtual bool ValuesChanged
        {
            get
            {
                // Only Prorated and BeginningOfYear plans compare the cap and yearly hours with
                // their originals. For AnniversaryDate or AsReceived, an edit from 40 to 80 hours
                // still yields false. Under the nullable compare, null against 0 counts as a
                // change.
                if ((FrequencyOfHoursReceived == TimeAccrualFrequencyType.Prorated ||
                    FrequencyOfHoursReceived == TimeAccrualFrequencyType.BeginningOfYear) &&
                    (OriginalMaxHoursToCarryOverNextYear != MaxHoursToCarryOverNextYear ||
                     OriginalYearlyHoursGiven != YearlyHoursGiven))
                {
                    return true;
                }
                else
                    return false;
            }
        }

        public bool LumpSumConversionRequired
        {
            get { return m_lumpSumConversionRequired; }
            set { m_lumpSumConversionRequired = value; }
        }
        #endregion

        #region Methods
        public override object Clone()
        {
            // Clone the accruedTimeField so it won't be saved into the database, this is a totally new field
            TimeAccrual timeAccrual = new TimeAccrual(m_yearlyHoursGiven, m_frequencyOfHoursReceived, m_hoursCarryOverNextYear, m_maxHoursToCarryOverNextYear);

            // clone all the fields
            if (AccruedTimePayrollField != null)
                timeAccrual.AccruedTimePayrollField = AccruedTimePayrollField.Clone() as PayrollField;

            if (RemainTimePayrollField != null)
                timeAccrual.RemainTimePayrollField = RemainTimePayrollField.Clone() as PayrollField;

            if (TakenTimePayrollField != null)
                timeAccrual.TakenTimePayrollField = TakenTimePayrollField.Clone() as PayrollField;

            return timeAccrual;
        }

        public override bool Equals(object obj)
        {
            TimeAccrual otherTimeAccrual = obj as TimeAccrual;

            // Compares the plan settings and the three fields with ==, but not the Original
            // values, RemainingHoursType or LumpSumConversionRequired.
            if (otherTimeAccrual != null &&
                m_completed == otherTimeAccrual.m_completed &&
                m_yearlyHoursGiven == otherTimeAccrual.m_yearlyHoursGiven &&
                m_hoursCarryOverNextYear == otherTimeAccrual.m_hoursCarryOverNextYear &&
                m_frequencyOfHoursReceived == otherTimeAccrual.m_frequencyOfHoursReceived &&
                m_maxHoursToCarryOverNextYear == otherTimeAccrual.m_maxHoursToCarryOverNextYear &&
                m_accruedTimePayrollField == otherTimeAccrual.m_accruedTimePayrollField &&
                m_remainTimePayrollField == otherTimeAccrual.m_remainTimePayrollField &&
                m_takenTimePayrollField == otherTimeAccrual.m_takenTimePayrollField)
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override BindingList<AdjustedGrossItem> GetAdjustedGrossItemList(PlanContributorType planContributor, bool employeeList, bool showTaxesOnly)
        {
            // First we figure out if we want the employee or company list
            BindingList<AdjustedGrossItem> returnList = null;

            // AccruedTimePayrollField must be non-null here, and planContributor is not used.
            if (employeeList)
                returnList = this.AccruedTimePayrollField.AGIListEmployee;
            else
                returnList = this.AccruedTimePayrollField.AGIListCompany;

            // Second we make the list contain only taxes, if requested
            if (showTaxesOnly)
                returnList = m_payrollSetupWizard.SetupPayrollTaxes.FilterAGIList(returnList);

            return returnList;
        }


        public virtual bool IsEmpty
        {
            get
            {
                // Empty means every checked member still holds its parameterless-constructor
                // value; RemainingHoursType and the Original values are not checked.
                if (m_yearlyHoursGiven != null || m_completed != false ||
                    m_frequencyOfHoursReceived != TimeAccrualFrequencyType.BeginningOfYear ||
                    m_hoursCarryOverNextYear != false || m_maxHoursToCarryOverNextYear != null ||
                    m_accruedTimePayrollField != null || m_remainTimePayrollField != null ||
                    m_takenTimePayrollField != null)
                    return false;

                return true;
            }
        }

        public override bool Load()
        {
            return true;
        }

        public bool Validation()
        {
            bool returnValue = false;

            // Create runs and the plan is marked completed only when enough free payroll fields
            // exist; otherwise nothing changes and false is returned.
            if (EnoughPayrollFields())
            {
                Create();
                IsCompleted = true;
                returnValue = true;
            }

            return returnValue;
        }
        public override bool SaveForLater(bool singletonsSavedByParent)
        {
            return true;
        }

        public override bool Finish(bool singletonsSavedByParent)
        {
            return true;
        }

        public override void Delete(bool singletonsUpdatedByParent)
        {
            // If it's already been used on a transaction we can't delete.
            if (AccruedTimePayrollField != null && AccruedTimePayrollField.IsPRFieldUsed())
                throw new BenefitUsedOnTransactionException();

            if (RemainTimePayrollField != null && RemainTimePayrollField.IsPRFieldUsed())
                throw new BenefitUsedOnTransactionException();

            if (TakenTimePayrollField != null && TakenTimePayrollField.IsPRFieldUsed())
                throw new BenefitUsedOnTransactionException();

            // Clear is called on each field before its reference is dropped.
            if (AccruedTimePayrollField != null)
            {
                AccruedTimePayrollField.Clear();
                AccruedTimePayrollField = null;
            }

            if (RemainTimePayrollField != null)
            {
                RemainTimePayrollField.Clear();
                RemainTimePayrollField = null;
            }

            if (TakenTimePayrollField != null)
            {
                TakenTimePayrollField.Clear();
                TakenTimePayrollField = null;
            }

            // Cleanup PayrollBenefit
            m_completed = false;
            // Resets the settings to their parameterless-constructor values; the Original values
            // and RemainingHoursType are left as they were.
            m_yearlyHoursGiven = null;
            m_frequencyOfHoursReceived = TimeAccrualFrequencyType.BeginningOfYear;
            m_hoursCarryOverNextYear = false;
            m_maxHoursToCarryOverNextYear = null;
            PlanContributorType = PlanContributorType.None;
            PayrollBenefitType = PayrollBenefitType.None;
            
            OnPlanDeleted();
        }
        
        /*
         * Validates the following:
         *  . The formula uses one of the keywords BEGINNING, ANNIVERSARY, PRORATE or REMAINING
         */
        protected bool ValidateFormulaSignature(PayrollField payrollField, string formula)
        {
            bool returnValue = false;

            // Unanchored search for optional spaces, a double quote, optional spaces, a word
            // captured as ContribType, then spaces and the word formula in any case followed by a
            // space. Example: text beginning "PRORATE Formula captures PRORATE. The switch below
            // compares the keyword case-sensitively.
            Match match = Regex.Match(formula, "(?: *)(?:\")(?: *)(?<ContribType>\\w*)(?i: +formula )(?:.*)");

            if (match.Success && match.Groups.Count > 0)
            {
                string columnKeyword = match.Groups["ContribType"].Value;
                // Vacation fields map the keyword to a frequency, and sick-time fields accept only
                // REMAINING. Any other benefit type returns false with nothing set.
                if (payrollField.BenefitType == PayrollBenefitType.VacationTime 
                    || payrollField.BenefitType == PayrollBenefitType.VacationTimeExt)
                {
                    // Check whether it is beginning of year, prorated or anniversary
                    switch (columnKeyword)
                    {
                        case "BEGINNING":
                            FrequencyOfHoursReceived = TimeAccrualFrequencyType.BeginningOfYear;
                            returnValue = true;
                            break;
                        case "ANNIVERSARY":
                            FrequencyOfHoursReceived = TimeAccrualFrequencyType.AnniversaryDate;
                            returnValue = true;
                            break;
                        case "PRORATE":
                            FrequencyOfHoursReceived = TimeAccrualFrequencyType.Prorated;
                            returnValue = true;
                            break;
                    }
                    // Runs even when no keyword matched, so the original frequency is reset to the
                    // current one while false is returned.
                    OriginalFrequencyOfHoursReceived = FrequencyOfHoursReceived;
                }
                else if (payrollField.BenefitType == PayrollBenefitType.SickTime
                    || payrollField.BenefitType == PayrollBenefitType.SickTimeExt)
                {
                    if (columnKeyword == "REMAINING")
                    {
                        RemainingHoursType = TimeAccrualRemainingType.EstimateAnnualHours;
                        returnValue = true;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Loads the plan from three payroll field indexes, where zero means no field. A zero
        /// accrued index marks the plan incomplete and returns at once. Otherwise the frequency
        /// starts as AsReceived and the accrued load may decode a real one. A zero remaining or
        /// taken index then forces it back to AsReceived, so a decoded frequency survives only when
        /// all three indexes are nonzero. The Original frequency keeps what the accrued load set.
        /// Example: indexes 5, 6, 0 end as AsReceived but completed.
        /// </summary>
        protected void LoadData(int accrueIndex, int remainIndex, int takenIndex)
        {
            // If we don't have an index accrued we don't have index for any other payroll fields
            if (accrueIndex == 0 || (accrueIndex == 0 && remainIndex == 0 && takenIndex == 0))
            {
                IsCompleted = false;
                return;
            }

            this.FrequencyOfHoursReceived = TimeAccrualFrequencyType.AsReceived;
            this.OriginalFrequencyOfHoursReceived = TimeAccrualFrequencyType.AsReceived;
            this.RemainingHoursType = TimeAccrualRemainingType.None;

            // We have time for all, or atleast one of these payroll fields
            if (accrueIndex != 0)
            {
                AccruedTimePayrollField = new PayrollField(accrueIndex);
                LoadDataForAccrual();
            }

            if (remainIndex != 0)
            {
                RemainTimePayrollField = new PayrollField(remainIndex); 
                LoadDataForRemain();
            }
            else
            {
                this.FrequencyOfHoursReceived = TimeAccrualFrequencyType.AsReceived;
            }

            if (takenIndex != 0)
            {
                TakenTimePayrollField = new PayrollField(takenIndex); 
            }
            else
            {
                this.FrequencyOfHoursReceived = TimeAccrualFrequencyType.AsReceived;
            }

            IsCompleted = true;
        }


        // LoadForAccrual  - This method pulls out all the relevant fields for accrued time inside the payroll field
        protected void LoadDataForAccrual()
        {
            // A non-calculated field is treated as a lump sum: yearly hours come from the default
            // amount, the cap is zero, the frequency is Prorated and LumpSumConversionRequired is
            // set.
            if (AccruedTimePayrollField.Calculateable == true)
                LoadFormulaDataForAccrual();
            else
            {
                this.MaxHoursToCarryOverNextYear = 0.00M;
                this.OriginalMaxHoursToCarryOverNextYear = 0.00M;
                this.YearlyHoursGiven = (decimal)AccruedTimePayrollField.DefaultAmount;
                this.OriginalYearlyHoursGiven = (decimal)AccruedTimePayrollField.DefaultAmount;
                this.FrequencyOfHoursReceived = TimeAccrualFrequencyType.Prorated;
                this.OriginalFrequencyOfHoursReceived = TimeAccrualFrequencyType.Prorated;
                this.HoursCarryOverNextYear = AccruedTimePayrollField.RunningBalance;
                LumpSumConversionRequired = true;
            }
            // Runs after both branches, so the carry-over flag follows the accrued field's running
            // balance, overriding the false written when formula decoding fails.
            this.HoursCarryOverNextYear = AccruedTimePayrollField.RunningBalance;
        }

        protected void LoadFormulaDataForAccrual()
        {
            string newFormula = null;

            if (AccruedTimePayrollField.Calculateable &&
                !String.IsNullOrEmpty(AccruedTimePayrollField.FormulaName))
            {
                newFormula = AccruedTimePayrollField.LoadFormula();
            }

            // The short-circuit order matters: ValidateFormulaSignature sets
            // FrequencyOfHoursReceived, which DecodeYearlyHoursGiven needs to pick its marker. Any
            // failure wipes values an earlier step already decoded, such as the cap.
            if (newFormula == null || // Can't find the formula
                ValidateFormulaSignature(AccruedTimePayrollField, newFormula) == false
                || DecodeMaxNumberOfHours(newFormula) == false  // Can't find LIMIT= inside the formula
                || DecodeYearlyHoursGiven(newFormula) == false) // Can't find C=(.00) or C=PRORATE(.00); or whatever the value is in ANNIVERSARYDATE inside the formula
            {
                this.MaxHoursToCarryOverNextYear = null;
                this.OriginalMaxHoursToCarryOverNextYear = null;
                this.YearlyHoursGiven = null;
                this.OriginalYearlyHoursGiven = null;
                this.HoursCarryOverNextYear = false;
                this.FrequencyOfHoursReceived = TimeAccrualFrequencyType.AsReceived;
                this.OriginalFrequencyOfHoursReceived = TimeAccrualFrequencyType.AsReceived;
            }
        }

        protected void LoadDataForRemain()
        {
            // Read first, so a subclass that doesn't override it throws before anything is
            // changed.
            string remainsCompanyFormula = this.ProrateCompanyFormulaName;

            // Defaults to history-based unless the remaining field uses the prorate company
            // formula, compared case-insensitively.
            this.RemainingHoursType = TimeAccrualRemainingType.EstimateBasedOnHistory;

            if (String.Compare(RemainTimePayrollField.FormulaName, remainsCompanyFormula, true) == 0)
            {
                this.RemainingHoursType = TimeAccrualRemainingType.EstimateAnnualHours;
            }

            if (RemainTimePayrollField.Calculateable == true)
                LoadFormulaDataForRemain();

            // Runs after the accrued load, so when a remaining field exists, its running balance
            // decides the carry-over flag.
            this.HoursCarryOverNextYear = RemainTimePayrollField.RunningBalance;
        }

        protected void LoadFormulaDataForRemain()
        {
            // No formula means annual-hours estimation, and a formula whose signature fails means
            // history-based estimation. A passing sick-time formula sets annual hours inside
            // ValidateFormulaSignature. For a vacation-type field, a passing signature also
            // rewrites FrequencyOfHoursReceived and its original.
            string newFormula = RemainTimePayrollField.LoadFormula();

            if (newFormula == null)
            {
                this.RemainingHoursType = TimeAccrualRemainingType.EstimateAnnualHours;
                return;
            }

            if (ValidateFormulaSignature(RemainTimePayrollField, newFormula) == false)
                this.RemainingHoursType = TimeAccrualRemainingType.EstimateBasedOnHistory;
        }

        protected void SaveLumpSumData()
        {
            // A null YearlyHoursGiven clears the default amount; otherwise the hours are stored as
            // a Currency value.
            AccruedTimePayrollField.DefaultAmount = YearlyHoursGiven.HasValue ? (Currency)YearlyHoursGiven.Value : null;
            AccruedTimePayrollField.RunningBalance = HoursCarryOverNextYear;
        }

        protected bool DecodeMaxNumberOfHours(string formulaString)
        {
            string str = "LIMIT=(";
            string end = "); \"Maximum";
            // Example: for text containing LIMIT=(40.00); "Maximum the number between the markers
            // is 40.00, which becomes both the current and the original cap.
            int start = (formulaString.IndexOf(str) + str.Length);
            int length = formulaString.IndexOf(end) - start;

            if (start >= 0 && length >= 0)
            {
                // Both catch blocks swallow the error, so a bad number or an out-of-range
                // substring just yields false and leaves the cap unchanged.
                try
                {
                    MaxHoursToCarryOverNextYear = Decimal.Parse(formulaString.Substring(start, length));
                    OriginalMaxHoursToCarryOverNextYear = MaxHoursToCarryOverNextYear;
                    return true;
                }
                catch (FormatException)
                {
                }
                catch (Exception)
                {
                }
            }

            return false;
        }

        protected bool EncodeMaxNumberOfHours(ref string formulaString)
        {
            // Returns true without changing the formula.
            return true;
        }

        protected bool DecodeYearlyHoursGiven(string formulaString)
        {
            bool returnValue = false;
            string str = string.Empty;
            string end = string.Empty;

            // Picks the start marker from the frequency that ValidateFormulaSignature already set.
            // AsReceived or any other frequency leaves the marker empty, and the method returns
            // false. Example: Prorated with C=PRORATE(80.00); "Annual yields 80.00.
            switch (FrequencyOfHoursReceived)
            {
                case TimeAccrualFrequencyType.Prorated:
                    str = "C=PRORATE(";
                    end = "); \"Annual";
                    break;
                case TimeAccrualFrequencyType.BeginningOfYear:
                case TimeAccrualFrequencyType.AnniversaryDate:
                    str = "C=(";
                    end = "); \"Annual";
                    break;
            }

            if (String.Compare(str, string.Empty) != 0)
            {
                // Both markers are searched from the start of the string, so their first
                // occurrences bound the number.
                int start = (formulaString.IndexOf(str) + str.Length);
                int length = formulaString.IndexOf(end) - start;

                if (start >= 0 && length >= 0)
                {
                    try
                    {
                        YearlyHoursGiven = Decimal.Parse(formulaString.Substring(start, length));
                        OriginalYearlyHoursGiven = YearlyHoursGiven;
                        returnValue = true;
                    }
                    catch (FormatException)
                    {
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return returnValue;
        }

        protected bool EncodeYearlyHoursGiven(ref string formulaString)
        {
            // Returns true without changing the formula.
            return true;
        }

        /*
         * Evaluates whether the company has enough PR fields available for the next PR field
         * to be created.
         * If there are enough fields available, it returns true, otherwise, it returns false.
         */
        public bool EnoughPayrollFields()
        {
            // Counts how many of the three fields still need creating (0 to 3) and compares that
            // with the free employee fields. Example: with only the accrued field present, 2 are
            // missing, so with 1 available this returns false.
            int fieldsMissing = 0;
            if (AccruedTimePayrollField == null)
                fieldsMissing++;
            if (RemainTimePayrollField == null)
                fieldsMissing++;
            if (TakenTimePayrollField == null)
                fieldsMissing++;

            if (fieldsMissing > PRDefaults.Instance.AvailableEmployeeFields)
            {
                return false;
            }

            return true;
        }

        private void OnPlanDeleted()
        {
            // Copied to a local so the null check and the call use the same delegate even if a
            // handler is removed in between.
            PlanDeletedHandler handler = PlanDeleted;
            if (handler != null)
                handler();
        }
        #endregion
    }
}
