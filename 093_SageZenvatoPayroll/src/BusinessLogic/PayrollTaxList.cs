/*
 * Holds the payroll taxes edited by the payroll setup wizard as a bindable list and tracks which
 * one is current through a shared index. Taxes enter the list in three ways: fresh through
 * CreateStandardTaxes, fresh through Create, or from stored fields through Load.
 * CreateStandardTaxes adds the federal taxes every time, then adds state, local, secondary SUI and
 * generic taxes according to the tax defaults and the extended tax tables. Each Add makes the new
 * tax current through OnListChanged. While the wizard runs, callers select a tax by name, mark it
 * complete after a same-name check, and prune incomplete ones. SaveForLater,
 * UpdateTaxParyollFields and Finish then push each tax, or each of its employee and company sides,
 * to storage.
 */
namespace Sage.Zenvato.Payroll.BusinessLogic
{
    using System;
    using System.ComponentModel;
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.Payroll.BusinessLogic.ExtendedTaxInfo;
    using Sage.Zenvato.Payroll.Properties;
    using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;

    /// <summary>
    /// Deriving from BindingList means every Add, Remove and Clear raises ListChanged, which this
    /// class also hooks to move the current index.
    /// </summary>
    public class PayrollTaxList : BindingList<PayrollTax>, IPayrollSetupWizard, IPayrollSetupWizardCollection
    {
        /// <summary>
        /// The wizard model shared with every PayrollTax this list builds. It also supplies the
        /// taxability rules, the wizard's completion state and the liability and expense account
        /// numbers read further down.
        /// </summary>
        private PayrollSetupWizardModel m_payrollSetupWizardModel;
        /// <summary>
        /// Starts at -1, which is the value of both TaxesNotFound and NoCurrentTax. OnListChanged
        /// moves it to each newly added item, some removals shift it down, and AccessThisPayrollTax
        /// sets it from a name search.
        /// </summary>
        private int m_currentIndex = TaxesNotFound;

        /// <summary>
        /// The list starts empty and with no current tax; Load or CreateStandardTaxes fills it.
        /// </summary>
        public PayrollTaxList(PayrollSetupWizardModel payrollSetupWizardModel)
        {
            m_payrollSetupWizardModel = payrollSetupWizardModel;
        }

        #region Properties
        /// <summary>
        /// Gets the payroll wizard model in which this list is stored.
        /// </summary>
        /// <value>The payroll wizard model.</value>
        public PayrollSetupWizardModel PayrollSetupWizardModel
        {
            get
            {
                return m_payrollSetupWizardModel;
            }
        }

        /// <summary>
        /// Any value is accepted without a range check. CurrentPayrollTax indexes the list with it,
        /// so it must be -1 or within 0..Count-1 whenever that property is read.
        /// </summary>
        public int CurrentIndex
        {
            get
            {
                return m_currentIndex;
            }

            set
            {
                m_currentIndex = value;
            }
        }

        /// <summary>
        /// Tests whether there is a current (selected) tax in this collection.
        /// </summary>
        /// <value>True if this component has a current tax; otherwise false.</value>
        public bool IsSetToACurrentTax
        {
            get
            {
                // Only the -1 sentinel is tested, not whether the index is still below Count.
                if (CurrentIndex == NoCurrentTax)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Indicates whether any Payroll taxes were found
        /// </summary>
        public bool AreTaxesSet
        {
            get
            {
                return Count > 0;
            }
        }

        /// <summary>
        /// Gets the current payroll tax.
        /// </summary>
        /// <value>The currently selected (added/edited/reviewed) <see cref="PayrollTax"/>.</value>
        public PayrollTax CurrentPayrollTax
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // With no current tax this indexes at -1, which the BindingList indexer rejects
                // with ArgumentOutOfRangeException. Callers therefore test IsSetToACurrentTax
                // first, as MarkPayrollTaxComplete does.
                return this[CurrentIndex];
            }
        }
        #endregion

        /// <summary>
        /// Determines whether the specified Object is equal to the current <see cref="Object"/>.
        /// </summary>
        /// <param name="obj">The Object to compare with the current Object.</param>
        /// <returns>True if the specified Object is equal to the current Object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Two lists are equal only when the models compare equal with !=, the current index
            // and count match, and each tax is Equals to the one at the same position. The same
            // taxes in a different order are therefore unequal.
            PayrollTaxList payrollTaxes = obj as PayrollTaxList;
            if (payrollTaxes == null
                || payrollTaxes.m_currentIndex != m_currentIndex
                || payrollTaxes.m_payrollSetupWizardModel != m_payrollSetupWizardModel
                || payrollTaxes.Count != Count)
            {
                return false;
            }

            for (int index = 0; index < payrollTaxes.Count; index++)
            {
                if (!payrollTaxes[index].Equals(this[index]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="Object"/>.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns>The cloned <see cref="Object"/>.</returns>
        public virtual object Clone()
        {
            // The copy shares the same wizard model but holds clones of each tax. Each Add into
            // the copy moves the copy's current index through OnListChanged, so the source's index
            // is copied only after the loop.
            PayrollTaxList payrollTaxList = new PayrollTaxList(PayrollSetupWizardModel);

            // For each element in list
            for (int i = 0; i < Count; i++)
            {
                PayrollTax payrollTax = (PayrollTax)(this[i].Clone());
                // A tax whose Clone returns null is left out of the copy, so later taxes move up
                // one position in it.
                if (payrollTax != null)
                {
                    payrollTaxList.Add(payrollTax);
                }
            }

            payrollTaxList.m_currentIndex = m_currentIndex;

            return payrollTaxList;
        }

        /// <summary>
        /// Access this payroll field so it becomes the current item.
        /// </summary>
        /// <param name="payrollFieldName"> Payroll tax with this field name.</param>
        public void AccessThisPayrollTax(string payrollFieldName)
        {
            // If no tax has this name the search returns TaxesNotFound. Since that equals
            // NoCurrentTax, the list is then left with no current tax.
            CurrentIndex = FindPayrollTaxIndex(payrollFieldName);
        }

        /// <summary>
        /// Drops every tax not yet marked complete, letting each one delete itself with
        /// Delete(false) first. The loop advances i only past kept taxes, because RemoveAt shifts
        /// the next tax into slot i. Example: [A done, B open, C done] with C current at 2. B is
        /// removed at i=1; since 1 &lt; 2 the index becomes 1 and still points at C.
        /// </summary>
        public void RemoveIncompletePayrollTaxes()
        {
            int i = 0;

            while (i < Count)
            {
                if (this[i].IsCompleted)
                {
                    i++;
                }
                else
                {
                    this[i].Delete(false);
                    // IsSetToACurrentTax is tested first so this[CurrentIndex] is never read at
                    // -1. When the removed tax is the current one, the list is set to no current
                    // tax. The later shift test (i < -1) then fails, so the index does not land on
                    // a neighbour.
                    if (IsSetToACurrentTax && this[i] == this[CurrentIndex])
                    {
                        SetToNoCurrentTax();
                    }
                    // RemoveAt raises ItemDeleted, which OnListChanged ignores, so the index is
                    // corrected by hand just after.
                    RemoveAt(i);
                    if (i < CurrentIndex)
                    {
                        CurrentIndex--;
                    }
                }
            }
        }

        /// <summary>
        /// Find a tax in the list given a payroll field name.
        /// </summary>
        /// <param name="payrollFieldName"> Payroll tax with this field name.</param>
        /// <returns>The tax index if found, otherwise -1. </returns>
        protected int FindPayrollTaxIndex(string payrollFieldName)
        {
            // An exact match also matches ignoring case. The loop therefore returns the first
            // index whose Name equals the argument ignoring case, whether that tax is complete or
            // not. With no match it returns TaxesNotFound (-1).
            for (int i = 0; i < Count; i++)
            {
                // Look for the first incomplete tax
                if (this[i].Name == payrollFieldName && !this[i].IsCompleted)
                {
                    return i;
                }

                if (string.Compare(this[i].Name, payrollFieldName, true) == 0)
                {
                    return i;
                }
            }

            return TaxesNotFound;
        }

        /// <summary>
        /// Finds a payroll tax in the list given a payroll field name.
        /// </summary>
        /// <param name="payrollFieldName"> Payroll tax with this field name.</param>
        /// <returns>The Payroll Tax. </returns>
        public PayrollTax FindPayrollTax(string payrollFieldName)
        {
            // Stays null when FindPayrollTaxIndex finds no name match, case ignored.
            PayrollTax payrollTax = null;
            int index = FindPayrollTaxIndex(payrollFieldName);
            if (index != TaxesNotFound)
            {
                payrollTax = this[index];
            }

            return payrollTax;
        }

        /// <summary>
        /// Mark the Current tax as complete.
        /// </summary>
        public virtual void MarkPayrollTaxComplete()
        {
            // Mark this tax complete
            if (IsSetToACurrentTax && CurrentPayrollTax.TaxContributorType != TaxContributorType.Undefined)
            {
                // Make sure this tax is there once.
                TestCurrentPayrollTaxForDuplicate();

                // Reached only when a current tax exists and its contributor type is not
                // Undefined. A same-named earlier tax makes the duplicate test throw
                // DuplicatePayrollTaxException before anything here runs. Only after that do the
                // completion flag, the default GL account and the PR field reservation get set.
                CurrentPayrollTax.IsCompleted = true;
                CurrentPayrollTax.SetUpDefaultGLAccountForCompletedPayrollTax();
                CurrentPayrollTax.ReservePRFieldForCompletedPayrollTax();
            }
        }

        /// <summary>
        /// Throws DuplicatePayrollTaxException when the first tax matching the current tax's name,
        /// case ignored, sits at another index. The search returns the first match, so only a
        /// same-named tax placed before the current one is caught. With no current tax nothing is
        /// checked.
        /// </summary>
        public void TestCurrentPayrollTaxForDuplicate()
        {
            if (IsSetToACurrentTax)
            {
                int index = FindPayrollTaxIndex(CurrentPayrollTax.Name);
                if (index != TaxesNotFound && index != CurrentIndex)
                {
                    throw new DuplicatePayrollTaxException();
                }
            }
        }

        /// <summary>
        /// Removes a PayrollTax that already exists in the payroll taxes collection.
        /// </summary>
        /// <param name="excludePageId">The page to exclude.</param>
        public virtual void RemoveDuplicateTax(int excludePageId)
        {
            // Expects a current tax whose name is in the list; the first tax with that name, case
            // ignored, is the one removed. Its PR fields are freed before RemoveAt takes it out. A
            // removed index below the current one moves the current index down so it keeps
            // pointing at the same tax.
            int index = FindPayrollTaxIndex(CurrentPayrollTax.Name);

            this[index].FreePRFieldsForCompletedPayrollTax();

            RemoveAt(index);

            if (index < CurrentIndex)
            {
                CurrentIndex--;
            }
        }

        /// <summary>
        /// False both when no tax has the name and when the tax found is not complete.
        /// </summary>
        public bool PayrollTaxIsComplete(string payrollFieldName)
        {
            PayrollTax payrollTax = FindPayrollTax(payrollFieldName);
            return payrollTax != null && payrollTax.IsCompleted;
        }

        /// <summary>
        /// Set this object to reference no current tax.
        /// </summary>
        public void SetToNoCurrentTax()
        {
            CurrentIndex = NoCurrentTax;
        }

        /// <summary>
        /// Create an empty payroll tax.
        /// </summary>
        /// <returns>True if tax was successfully created with empty values; otherwise, false.</returns>
        public virtual bool Create()
        {
            // The new tax uses the company category, the Other type and both contributor sides,
            // with fixed field names. Adding it makes it the current tax through OnListChanged.
            PayrollTax payrollTax = new PayrollTax(PayrollSetupWizardModel, PayrollFieldCategory.TaxCompany, PayrollTaxType.Other, TaxContributorType.Both, "UserTax", "UserTax_C");
            if (payrollTax != null)
            {
                this.Add(payrollTax);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Create the standard taxes.
        /// </summary>
        /// <param name="taxInfoDefaults">The tax info defaults.</param>
        /// <param name="glAccount">The payroll liability account.</param>
        /// <param name="glContraAccount">The payroll expense account.</param>
        /// <returns>True if taxes where created.</returns>
        public virtual bool CreateStandardTaxes(TaxInfoDefaults taxInfoDefaults, uint glAccount, uint glContraAccount)
        {
            // Rebuilds from scratch. Clear empties the list but leaves CurrentIndex alone, and
            // each Add below makes the added tax current, so the last tax added ends up current.
            Clear();

            // Always add Federal Income Tax
            PayrollTax payrollTax = new PayrollTax(
                PayrollSetupWizardModel,
                PayrollFieldCategory.TaxFederal,
                PayrollTaxType.FederalIncome,
                TaxContributorType.EmployeeOnly,
                Resources.PayrollSetup_SetupPayrollTaxes_Employee_FedIncome_PayrollFieldName, null);
            // Pattern for every tax below. Employee sides get the liability account with false and
            // a zero contra account; company sides get true plus glContraAccount. Each side names
            // its W2BoxIndex and PR statement tracking, and Load runs before Add.
            payrollTax.EmployeePayrollTax.UpdateNewPayrollTaxField(glAccount, Resources.PayrollSetup_SetupPayrollTaxes_Employee_FedIncome_FormulaName, false, 0, W2BoxIndex.FederalIncome, PRStatusTracking.PRStatement);
            payrollTax.Load();
            Add(payrollTax);

            // Always add Social Security Tax
            payrollTax = new PayrollTax(
                PayrollSetupWizardModel,
                PayrollFieldCategory.TaxFederal,
                PayrollTaxType.SocialSecurity,
                TaxContributorType.Both,
                Resources.PayrollSetup_SetupPayrollTaxes_Employee_SocSec_PayrollFieldName,
                Resources.PayrollSetup_SetupPayrollTaxes_Company_SocSec_PayrollFieldName);
            payrollTax.EmployeePayrollTax.UpdateNewPayrollTaxField(glAccount, Resources.PayrollSetup_SetupPayrollTaxes_Employee_SocSec_FormulaName, false, 0, W2BoxIndex.FicaOasi, PRStatusTracking.PRStatement);
            payrollTax.CompanyPayrollTax.UpdateNewPayrollTaxField(glAccount, Resources.PayrollSetup_SetupPayrollTaxes_Company_SocSec_FormulaName, true, glContraAccount, W2BoxIndex.NotOnW2, PRStatusTracking.PRStatement);
            payrollTax.Load();
            Add(payrollTax);

            // Always add Medicare Tax
            payrollTax = new PayrollTax(
                PayrollSetupWizardModel,
                PayrollFieldCategory.TaxFederal,
                PayrollTaxType.Medicare,
                TaxContributorType.Both,
                Resources.PayrollSetup_SetupPayrollTaxes_Employee_Medicare_PayrollFieldName,
                Resources.PayrollSetup_SetupPayrollTaxes_Company_Medicare_PayrollFieldName);
            payrollTax.EmployeePayrollTax.UpdateNewPayrollTaxField(glAccount, Resources.PayrollSetup_SetupPayrollTaxes_Employee_Medicare_FormulaName, false, 0, W2BoxIndex.FicaMedicareTax, PRStatusTracking.PRStatement);
            payrollTax.CompanyPayrollTax.UpdateNewPayrollTaxField(glAccount, Resources.PayrollSetup_SetupPayrollTaxes_Company_Medicare_FormulaName, true, glContraAccount, W2BoxIndex.NotOnW2, PRStatusTracking.PRStatement);
            payrollTax.Load();
            Add(payrollTax);

            // Always add Federal Unemployment Tax
            payrollTax = new PayrollTax(
                PayrollSetupWizardModel,
                PayrollFieldCategory.TaxFederal,
                PayrollTaxType.FederalUnemployment,
                TaxContributorType.CompanyOnly,
                null,
                Resources.PayrollSetup_SetupPayrollTaxes_Company_FedUnemp_PayrollFieldName);
            // Federal unemployment has only a company side, hence the null employee field name
            // passed to its constructor.
            payrollTax.CompanyPayrollTax.UpdateNewPayrollTaxField(glAccount, Resources.PayrollSetup_SetupPayrollTaxes_Company_FedUnemp_FormulaName, true, glContraAccount, W2BoxIndex.FederalUnemploymentCompany, PRStatusTracking.PRStatement);
            payrollTax.Load();
            Add(payrollTax);

            // Optionally add State Income Tax
            if (taxInfoDefaults.HasSIT)
            {
                payrollTax = new PayrollTax(
                    PayrollSetupWizardModel,
                    PayrollFieldCategory.TaxState,
                    PayrollTaxType.StateIncome,
                    TaxContributorType.EmployeeOnly,
                    Resources.PayrollSetup_SetupPayrollTaxes_Employee_StateIncome_PayrollFieldName, null);
                payrollTax.EmployeePayrollTax.UpdateNewPayrollTaxField(glAccount, Resources.PayrollSetup_SetupPayrollTaxes_Employee_StateIncome_FormulaName, false, 0, W2BoxIndex.StateIncomeTax, PRStatusTracking.PRStatement);
                payrollTax.Load();
                Add(payrollTax);
            }

            // Optionally add Local Income Tax
            TaxContributorType taxContributorType = TaxContributorType.Undefined;
            // Local income contributor: an employee side exists when the defaults carry a local
            // amount or percent, a company side when CompanyTaxInfo.HasLIT is set. Both present
            // gives Both, and one alone gives EmployeeOnly or CompanyOnly. Neither leaves
            // Undefined, and no local tax is added.
            if (taxInfoDefaults.HasLITAmount || taxInfoDefaults.HasLITPercent)
            {
                if (taxInfoDefaults.CompanyTaxInfo.HasLIT)
                {
                    taxContributorType = TaxContributorType.Both;
                }
                else
                {
                    taxContributorType = TaxContributorType.EmployeeOnly;
                }
            }
            else if (taxInfoDefaults.CompanyTaxInfo.HasLIT)
            {
                taxContributorType = TaxContributorType.CompanyOnly;
            }

            if (taxContributorType != TaxContributorType.Undefined)
            {
                payrollTax = new PayrollTax(
                    PayrollSetupWizardModel,
                    PayrollFieldCategory.TaxLocal,
                    PayrollTaxType.LocalIncome,
                    taxContributorType,
                    Resources.PayrollSetup_SetupPayrollTaxes_Employee_LocalIncome_PayrollFieldName,
                    Resources.PayrollSetup_SetupPayrollTaxes_Company_LocalIncome_PayrollFieldName);
                // Only the sides present for the chosen contributor type are set up, though the
                // constructor still receives both field names.
                if (taxContributorType == TaxContributorType.EmployeeOnly || taxContributorType == TaxContributorType.Both)
                {
                    payrollTax.EmployeePayrollTax.UpdateNewPayrollTaxField(glAccount, Resources.PayrollSetup_SetupPayrollTaxes_Employee_LocalIncome_FormulaName, false, 0, W2BoxIndex.LocalityIncomeTax, PRStatusTracking.PRStatement);
                }

                if (taxContributorType == TaxContributorType.CompanyOnly || taxContributorType == TaxContributorType.Both)
                {
                    payrollTax.CompanyPayrollTax.UpdateNewPayrollTaxField(glAccount, Resources.PayrollSetup_SetupPayrollTaxes_Company_LocalIncome_FormulaName, true, glContraAccount, W2BoxIndex.LocalityIncomeTaxCompany, PRStatusTracking.PRStatement);
                }

                payrollTax.Load();
                Add(payrollTax);
            }

            // Optionally add State Disability Insurance Tax
            taxContributorType = TaxContributorType.Undefined;
            // Same rule as local tax: EmployeeTaxInfo.HasSDI gives the employee side and
            // CompanyTaxInfo.HasSDI the company side.
            if (taxInfoDefaults.EmployeeTaxInfo.HasSDI)
            {
                if (taxInfoDefaults.CompanyTaxInfo.HasSDI)
                {
                    taxContributorType = TaxContributorType.Both;
                }
                else
                {
                    taxContributorType = TaxContributorType.EmployeeOnly;
                }
            }
            else if (taxInfoDefaults.CompanyTaxInfo.HasSDI)
            {
                taxContributorType = TaxContributorType.CompanyOnly;
            }

            if (taxContributorType != TaxContributorType.Undefined)
            {
                payrollTax = new PayrollTax(
                    PayrollSetupWizardModel,
                    PayrollFieldCategory.TaxState,
                    PayrollTaxType.StateDisabilityInsurance,
                    taxContributorType,
                    Resources.PayrollSetup_SetupPayrollTaxes_Employee_StateDisIns_PayrollFieldName,
                    Resources.PayrollSetup_SetupPayrollTaxes_Company_StateDisIns_PayrollFieldName);
                if (taxContributorType == TaxContributorType.EmployeeOnly || taxContributorType == TaxContributorType.Both)
                {
                    payrollTax.EmployeePayrollTax.UpdateNewPayrollTaxField(glAccount, Resources.PayrollSetup_SetupPayrollTaxes_Employee_StateDisIns_FormulaName, false, 0, W2BoxIndex.StateDisabilityInsurance, PRStatusTracking.PRStatement);
                }

                if (taxContributorType == TaxContributorType.CompanyOnly || taxContributorType == TaxContributorType.Both)
                {
                    payrollTax.CompanyPayrollTax.UpdateNewPayrollTaxField(glAccount, Resources.PayrollSetup_SetupPayrollTaxes_Company_StateDisIns_FormulaName, true, glContraAccount, W2BoxIndex.EmployersStateTaxDeductedFromWages, PRStatusTracking.PRStatement);
                }

                payrollTax.Load();
                Add(payrollTax);
            }

            // Optionally add State Unemployment Insurance
            taxContributorType = TaxContributorType.Undefined;
            // State unemployment differs: the company side depends on
            // TaxInfoDefaults.IsStateSupported for the defaults' state, not on a company flag.
            // Example: employee SUI set and state supported gives Both. Employee SUI unset and
            // state unsupported adds no SUI tax.
            if (taxInfoDefaults.EmployeeTaxInfo.HasSUI)
            {
                if (TaxInfoDefaults.IsStateSupported(taxInfoDefaults.State))
                {
                    taxContributorType = TaxContributorType.Both;
                }
                else
                {
                    taxContributorType = TaxContributorType.EmployeeOnly;
                }
            }
            else if (TaxInfoDefaults.IsStateSupported(taxInfoDefaults.State))
            {
                taxContributorType = TaxContributorType.CompanyOnly;
            }

            if (taxContributorType != TaxContributorType.Undefined)
            {
                payrollTax = new PayrollTax(
                    PayrollSetupWizardModel,
                    PayrollFieldCategory.TaxState,
                    PayrollTaxType.StateUnemploymentInsurance,
                    taxContributorType,
                    Resources.PayrollSetup_SetupPayrollTaxes_Employee_StateUnempIns_PayrollFieldName,
                    Resources.PayrollSetup_SetupPayrollTaxes_Company_StateUnempIns_PayrollFieldName);
                if (taxContributorType == TaxContributorType.EmployeeOnly || taxContributorType == TaxContributorType.Both)
                {
                    payrollTax.EmployeePayrollTax.UpdateNewPayrollTaxField(glAccount, Resources.PayrollSetup_SetupPayrollTaxes_Employee_StateUnempIns_FormulaName, false, 0, W2BoxIndex.StateUnemploymentEmployee, PRStatusTracking.PRStatement);
                }

                if (taxContributorType == TaxContributorType.CompanyOnly || taxContributorType == TaxContributorType.Both)
                {
                    payrollTax.CompanyPayrollTax.UpdateNewPayrollTaxField(glAccount, Resources.PayrollSetup_SetupPayrollTaxes_Company_StateUnempIns_FormulaName, true, glContraAccount, W2BoxIndex.StateUnemploymentCompany, PRStatusTracking.PRStatement);
                }

                payrollTax.Load();
                Add(payrollTax);
            }

            // optionally add secondary SUI
            TaxContributorType secondarySUIContributorType = PayrollTax.GetSecondarySUIContributor(taxInfoDefaults);
            // PayrollTax.GetSecondarySUIContributor picks the contributor type, and
            // CreateSecondarySUI adds nothing when it is Undefined.
            CreateSecondarySUI(secondarySUIContributorType, taxInfoDefaults, glAccount, glContraAccount);

            // Only the first special field is checked, with a case-sensitive compare against the
            // education and training field name. The && stops before SpecialFields[0] is read when
            // HasSpecialFields is false.
            if (taxInfoDefaults.HasSpecialFields && string.Compare(taxInfoDefaults.SpecialFields[0], Resources.PayrollSetup_SetupPayrollTaxes_Company_StateEdTrainTax_PayrollFieldName) == 0)
            {
                payrollTax = new PayrollTax(
                    PayrollSetupWizardModel,
                    PayrollFieldCategory.TaxState,
                    PayrollTaxType.StateEducationTraining,
                    TaxContributorType.CompanyOnly,
                    null,
                    Resources.PayrollSetup_SetupPayrollTaxes_Company_StateEdTrainTax_PayrollFieldName);
                payrollTax.CompanyPayrollTax.UpdateNewPayrollTaxField(glAccount, Resources.PayrollSetup_SetupPayrollTaxes_Company_StateEdTrainTax_FormulaName, true, glContraAccount, W2BoxIndex.WorkersCompUnemployment, PRStatusTracking.PRStatement);
                payrollTax.Load();
                Add(payrollTax);
            }

            // Generic taxes come from the extended tax tables, first for the fixed authority
            // "Federal" and then for the defaults' state. This method continues whatever those
            // calls return.
            BuildGenericTaxes("Federal", glAccount, glContraAccount);       // add the federal generic taxes
            BuildGenericTaxes(taxInfoDefaults.State, glAccount, glContraAccount);

            // Taxability rules run over every tax, generic or not, once all taxes have been added.
            UpdateTaxability();

            // The four federal taxes are always added, so this is true whenever the method
            // completes.
            return Count > 0;
        }

        /// <summary>
        /// Build the collection of generic payroll taxes.
        /// </summary>
        /// <param name="taxAuthority">the tax Authority we are interested in.</param>
        /// <param name="glAccount">The gl account.</param>
        /// <param name="glContraAccount">The GL contra account.</param>
        /// <returns>True if built</returns>
        public virtual bool BuildGenericTaxes(string taxAuthority, uint glAccount, uint glContraAccount)
        {
            // Walks the generic tax fields for one authority and adds a PayrollTax for each used
            // field not already in the list. An employee field and its company partner, linked
            // through RelatedFieldIndex, become a single tax with both sides. Any failed check
            // sets the result false and ends the walk; taxes added before that stay in the list.
            bool succeeded = true;
            try
            {
                ExtendedTaxInfoController extendedTaxController = new ExtendedTaxInfoController();
                GenericTaxFieldInfo[] infos = extendedTaxController.GetGenericTaxesForTaxAuthority(taxAuthority);
                // Exactly GenericFieldW2Indexes.Length entries of infos are read, both here and in
                // the partner search.
                for (int i = 0; i < ExtendedTaxField.GenericFieldW2Indexes.Length; i++)
                {
                    GenericTaxFieldInfo taxInfo = infos[i];
                    if (taxInfo.FieldUsed)
                    {
                        // Looks for an existing generic tax whose employee or company field name
                        // matches, case ignored. This keeps the second member of a pair from being
                        // created a second time.
                        PayrollTax matchingTax = FindPayrollTax(PayrollFieldCategory.TaxGeneric, PayrollTaxType.GenericTax, taxInfo.FieldName);
                        GenericTaxFieldInfo companyInfo = null;
                        GenericTaxFieldInfo employeeInfo = null;
                        // Each used field starts as one side only, chosen by its CompanyTax flag.
                        if (taxInfo.CompanyTax)
                        {
                            companyInfo = taxInfo;
                        }
                        else
                        {
                            employeeInfo = taxInfo;
                        }

                        GenericTaxFieldInfo matchingFieldInfo = null;
                        int matchingIndex = taxInfo.RelatedFieldIndex;
                        // RelatedFieldIndex 0 means no partner, 1..Length names the partner by its
                        // GenericIndex, and any other value fails the walk. Example: field with
                        // GenericIndex 3 is an employee field related to 5, and field 5 is a
                        // company field related to 3. Visiting 3 creates one Both tax with 3 as
                        // the employee side and 5 as the company side. Visiting 5 later finds that
                        // tax by its company name and creates nothing.
                        if ((matchingIndex > 0) && (matchingIndex <= ExtendedTaxField.GenericFieldW2Indexes.Length))
                        {
                            for (int j = 0; j < ExtendedTaxField.GenericFieldW2Indexes.Length; j++)
                            {
                                if (infos[j].FieldUsed && (infos[j].GenericIndex == matchingIndex))
                                {
                                    matchingFieldInfo = infos[j];
                                    // The first used field carrying that GenericIndex is taken as
                                    // the partner.
                                    break;
                                }
                            }

                            // The partner must itself be a used field, or the walk fails.
                            if (matchingFieldInfo == null)
                            {
                                succeeded = false;
                                break;
                            }

                            PayrollTax matchingFieldsTax = FindPayrollTax(PayrollFieldCategory.TaxGeneric, PayrollTaxType.GenericTax, matchingFieldInfo.FieldName);
                            // A pair must be wholly in the list or wholly absent; one member
                            // present without the other fails the walk.
                            if ((matchingTax == null) && (matchingFieldsTax != null))
                            {
                                succeeded = false;
                                break;
                            }

                            if ((matchingTax != null) && (matchingFieldsTax == null))
                            {
                                succeeded = false;
                                break;
                            }

                            if (matchingFieldInfo.RelatedFieldIndex != taxInfo.GenericIndex)    // check reciprocal
                            {
                                succeeded = false;
                                break;
                            }

                            // The partner must sit on the opposite side, so two employee fields or
                            // two company fields cannot pair.
                            if (taxInfo.CompanyTax == matchingFieldInfo.CompanyTax)
                            {
                                succeeded = false;
                                break;
                            }

                            // The partner fills whichever side it belongs to, so employeeInfo and
                            // companyInfo both end up set.
                            if (matchingFieldInfo.CompanyTax)
                            {
                                companyInfo = matchingFieldInfo;
                            }
                            else
                            {
                                employeeInfo = matchingFieldInfo;
                            }
                        }
                        else
                        {
                            if (matchingIndex != 0)
                            {
                                succeeded = false;
                                break;
                            }
                        }

                        // Once the wizard model reports completion, only fields flagged AutoCreate
                        // are still added. A failed Load in CreateAGenericTax stops the walk,
                        // though that tax has already been added.
                        if (matchingTax == null)
                        {
                            // Only create tax if we are inside the setup wizard or if the tax is marked auto-create
                            if (taxInfo.AutoCreate || !PayrollSetupWizardModel.IsCompleted)
                            {
                                // Arguments dependent on whether this is a company tax only, employee tax only, or a combined tax
                                if (!CreateAGenericTax(glAccount, glContraAccount, employeeInfo, companyInfo))
                                {
                                    succeeded = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }

            // Any exception in the walk is swallowed, and the result keeps the value it had when
            // the exception was thrown. An exception before any failed check therefore still
            // returns true.
            return succeeded;
        }

        /// <summary>
        /// Create a generic payroll tax.
        /// </summary>
        /// <param name="glAccount">The gl account.</param>
        /// <param name="glContraAccount">The gl contra account.</param>
        /// <param name="employeeField">The employee generic field.</param>
        /// <param name="companyField">The company generic field.</param>
        /// <returns>True if created.</returns>
        public virtual bool CreateAGenericTax(uint glAccount, uint glContraAccount, GenericTaxFieldInfo employeeField, GenericTaxFieldInfo companyField)
        {
            // The contributor type follows which fields are given: both gives Both, only
            // companyField gives CompanyOnly, otherwise EmployeeOnly. At least one field must be
            // non-null, since with both null the last branch reads employeeField.FieldName and
            // throws NullReferenceException.
            TaxContributorType contributorType;
            string employeeFieldName = null;
            string companyFieldName = null;

            if ((employeeField != null) && (companyField != null))
            {
                contributorType = TaxContributorType.Both;
                companyFieldName = companyField.FieldName;
                employeeFieldName = employeeField.FieldName;
            }
            else if (companyField != null)
            {
                contributorType = TaxContributorType.CompanyOnly;
                companyFieldName = companyField.FieldName;
            }
            else
            {
                contributorType = TaxContributorType.EmployeeOnly;
                employeeFieldName = employeeField.FieldName;
            }

            PayrollTax genericTax = new PayrollTax(
                    PayrollSetupWizardModel,
                    PayrollFieldCategory.TaxGeneric,
                    PayrollTaxType.GenericTax,
                    contributorType,
                    employeeFieldName,
                    companyFieldName);

            // Each present side takes its own field's settings: calculable flag, formula, default
            // amount converted to Currency, memo, running balance, W2 index and tracking status.
            // Only the company side receives glContraAccount.
            if (employeeField != null)
            {
                genericTax.EmployeePayrollTax.UpdateNewPayrollTaxFieldExt(glAccount, employeeField.CalculateableCheckBox, employeeField.Formula, (Currency)employeeField.DefaultAmount, employeeField.Memo, employeeField.RunningBalance, false, 0, employeeField.W2Index, employeeField.TrackingStatus);
            }

            if (companyField != null)
            {
                genericTax.CompanyPayrollTax.UpdateNewPayrollTaxFieldExt(glAccount, companyField.CalculateableCheckBox, companyField.Formula, (Currency)companyField.DefaultAmount, companyField.Memo, companyField.RunningBalance, true, glContraAccount, companyField.W2Index, companyField.TrackingStatus);
            }

            // The tax is added even when Load reports failure; the caller learns of it through the
            // return value.
            bool succeeded = genericTax.Load();
            Add(genericTax);
            return succeeded;
        }

        /// <summary>
        /// Deletes the generic tax.
        /// </summary>
        /// <param name="catagory">The catagory.</param>
        /// <param name="payrolltype">The payrolltype.</param>
        /// <returns>True if successful.</returns>
        public virtual bool DeleteGenericTax(PayrollFieldCategory catagory, PayrollTaxType payrolltype)
        {
            // Deletes with Delete(true) and removes only the first tax with the given category and
            // type. No name is compared, so with several generic taxes the earliest one goes. The
            // break right after Remove matters: the foreach enumerator would throw on its next
            // step over the changed list. Remove raises ItemDeleted, which OnListChanged ignores,
            // so CurrentIndex keeps its value.
            bool succeeded = false;
            if (Count > 0)
            {
                foreach (PayrollTax payrollTax in this)
                {
                    if (payrollTax.PayrollFieldCategory == catagory && payrollTax.PayrollTaxType == payrolltype)
                    {
                        payrollTax.Delete(true);
                        this.Remove(payrollTax);
                        succeeded = true;
                        break;
                    }
                }
            }

            return succeeded;
        }

        /// <summary>
        /// Check to see if a secondary SUI tax already exists
        /// </summary>
        /// <param name="contributor">contributor type</param>
        public virtual void CheckSecondarySUIFields(TaxContributorType contributor)
        {
            // For each side the contributor type includes, the secondary SUI field name is looked
            // up in both the employee and the company field tables. A hit throws
            // DuplicatePayrollTaxNameException carrying that name in Source. Undefined checks
            // nothing.
            if (contributor == TaxContributorType.EmployeeOnly || contributor == TaxContributorType.Both)
            {
                if (PayrollField.EmployeePayrollFieldExists(Resources.PayrollSetup_SetupPayrollTaxes_Employee_SecondaryStateUnempIns_PayrollFieldName) || PayrollField.CompanyPayrollFieldExists(Resources.PayrollSetup_SetupPayrollTaxes_Employee_SecondaryStateUnempIns_PayrollFieldName))
                {
                    throw new DuplicatePayrollTaxNameException { Source = Resources.PayrollSetup_SetupPayrollTaxes_Employee_SecondaryStateUnempIns_PayrollFieldName };
                }
            }

            if (contributor == TaxContributorType.CompanyOnly || contributor == TaxContributorType.Both)
            {
                if (PayrollField.CompanyPayrollFieldExists(Resources.PayrollSetup_SetupPayrollTaxes_Company_SecondaryStateUnempIns_PayrollFieldName) || PayrollField.EmployeePayrollFieldExists(Resources.PayrollSetup_SetupPayrollTaxes_Company_SecondaryStateUnempIns_PayrollFieldName))
                {
                    throw new DuplicatePayrollTaxNameException { Source = Resources.PayrollSetup_SetupPayrollTaxes_Company_SecondaryStateUnempIns_PayrollFieldName };
                }
            }
        }

        /// <summary>
        /// Create a secondary SUI payroll field
        /// </summary>
        /// <param name="contributor">contributor type</param>
        /// <param name="taxInfoDefaults">The tax info defaults.</param>
        /// <param name="glAccount">The payroll liability account.</param>
        /// <param name="glContraAccount">The payroll expense account.</param>
        /// <returns>true if tax created</returns>
        public virtual bool CreateSecondarySUI(TaxContributorType contributor, TaxInfoDefaults taxInfoDefaults, uint glAccount, uint glContraAccount)
        {
            // Undefined means no secondary SUI applies: nothing is added and false is returned.
            if (contributor == TaxContributorType.Undefined)
            {
                return false;
            }

            // Otherwise the tax is always added and becomes current, and true is returned
            // regardless of what Load reports.
            PayrollTax payrollField = new PayrollTax(
                PayrollSetupWizardModel,
                PayrollFieldCategory.TaxState,
                PayrollTaxType.StateUnemploymentInsuranceAdditional,
                contributor,
                Resources.PayrollSetup_SetupPayrollTaxes_Employee_SecondaryStateUnempIns_PayrollFieldName,
                Resources.PayrollSetup_SetupPayrollTaxes_Company_SecondaryStateUnempIns_PayrollFieldName);
            if (contributor == TaxContributorType.EmployeeOnly || contributor == TaxContributorType.Both)
            {
                payrollField.EmployeePayrollTax.UpdateNewPayrollTaxField(glAccount, Resources.PayrollSetup_SetupPayrollTaxes_Employee_SecondaryStateUnempIns_FormulaName, false, 0, W2BoxIndex.StateUnemploymentEmployeeAdditionalTax, PRStatusTracking.PRStatement);
            }

            if (contributor == TaxContributorType.CompanyOnly || contributor == TaxContributorType.Both)
            {
                payrollField.CompanyPayrollTax.UpdateNewPayrollTaxField(glAccount, Resources.PayrollSetup_SetupPayrollTaxes_Company_SecondaryStateUnempIns_FormulaName, true, glContraAccount, W2BoxIndex.StateUnemploymentCompanyAdditionalTax, PRStatusTracking.PRStatement);
            }

            payrollField.Load();
            Add(payrollField);

            return true;
        }

        /// <summary>
        /// Load the taxes for this PayrollTaxList.
        /// </summary>
        /// <returns>True if taxes where loaded.</returns>
        public virtual bool LoadStandardTaxes()
        {
            // Rebuilds taxes from stored related field pairs in a fixed order: the four federal
            // taxes, state income, SDI, SUI, secondary SUI, local income, then education and
            // training. Each category and type with a stored list adds one tax from its first
            // entry's company and employee indexes; a null list skips it. Nothing is cleared here,
            // which is why Load clears first.
            RelatedPayrollFieldList list = null;
            list = RelatedPayrollFieldList.Load(PayrollFieldCategory.TaxFederal, PayrollTaxType.FederalIncome);
            if (list != null)
            {
                Add(new PayrollTax(PayrollSetupWizardModel, list[0].CompanyIndex, list[0].EmployeeIndex));
            }

            list = RelatedPayrollFieldList.Load(PayrollFieldCategory.TaxFederal, PayrollTaxType.SocialSecurity);
            if (list != null)
            {
                Add(new PayrollTax(PayrollSetupWizardModel, list[0].CompanyIndex, list[0].EmployeeIndex));
            }

            list = RelatedPayrollFieldList.Load(PayrollFieldCategory.TaxFederal, PayrollTaxType.Medicare);
            if (list != null)
            {
                Add(new PayrollTax(PayrollSetupWizardModel, list[0].CompanyIndex, list[0].EmployeeIndex));
            }

            list = RelatedPayrollFieldList.Load(PayrollFieldCategory.TaxFederal, PayrollTaxType.FederalUnemployment);
            if (list != null)
            {
                Add(new PayrollTax(PayrollSetupWizardModel, list[0].CompanyIndex, list[0].EmployeeIndex));
            }

            list = RelatedPayrollFieldList.Load(PayrollFieldCategory.TaxState, PayrollTaxType.StateIncome);
            if (list != null)
            {
                Add(new PayrollTax(PayrollSetupWizardModel, list[0].CompanyIndex, list[0].EmployeeIndex));
            }

            list = RelatedPayrollFieldList.Load(PayrollFieldCategory.TaxState, PayrollTaxType.StateDisabilityInsurance);
            if (list != null)
            {
                Add(new PayrollTax(PayrollSetupWizardModel, list[0].CompanyIndex, list[0].EmployeeIndex));
            }

            list = RelatedPayrollFieldList.Load(PayrollFieldCategory.TaxState, PayrollTaxType.StateUnemploymentInsurance);
            if (list != null)
            {
                Add(new PayrollTax(PayrollSetupWizardModel, list[0].CompanyIndex, list[0].EmployeeIndex));
            }

            list = RelatedPayrollFieldList.Load(PayrollFieldCategory.TaxState, PayrollTaxType.StateUnemploymentInsuranceAdditional);
            if (list != null)
            {
                Add(new PayrollTax(PayrollSetupWizardModel, list[0].CompanyIndex, list[0].EmployeeIndex));
            }

            list = RelatedPayrollFieldList.Load(PayrollFieldCategory.TaxLocal, PayrollTaxType.LocalIncome);
            if (list != null)
            {
                Add(new PayrollTax(PayrollSetupWizardModel, list[0].CompanyIndex, list[0].EmployeeIndex));
            }

            list = RelatedPayrollFieldList.Load(PayrollFieldCategory.TaxState, PayrollTaxType.StateEducationTraining);
            if (list != null)
            {
                Add(new PayrollTax(PayrollSetupWizardModel, list[0].CompanyIndex, list[0].EmployeeIndex));
            }

            // The return reflects only whether the list holds any tax. A generic load failure
            // still returns true when other taxes were loaded.
            LoadGenericTaxes();         // load the generic taxes as well

            return AreTaxesSet;
        }

        /// <summary>
        /// Load the taxes.
        /// </summary>
        /// <returns>True if taxes where loaded.</returns>
        public virtual bool Load()
        {
            // Clear leaves CurrentIndex untouched, but every Add during loading moves it, so after
            // a non-empty load the last loaded tax is current.
            Clear();
            return LoadStandardTaxes();
        }

        /// <summary>
        /// Load the generic taxes.
        /// </summary>
        /// <returns>True if taxes where loaded.</returns>
        public virtual bool LoadGenericTaxes()
        {
            bool result = true;
            RelatedPayrollFieldList list = null;

            try
            {
                // Unlike the standard taxes, every stored generic pair adds a tax, not just the
                // first.
                list = RelatedPayrollFieldList.Load(PayrollFieldCategory.TaxGeneric, PayrollTaxType.GenericTax);
                if (list != null)
                {
                    foreach (RelatedPayrollField field in list)
                    {
                        Add(new PayrollTax(PayrollSetupWizardModel, field.CompanyIndex, field.EmployeeIndex));
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (ex.InnerException != null)      // must check to see if this is a bona fide error, or if it's just a DB error meaning the new fields aren't there (yet)
                {
                    // An exception without an inner exception leaves the result true. Taxes added
                    // before the exception stay in the list either way.
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Save the payroll field records to the database for later recall.
        /// </summary>
        /// <returns>True if the <see cref="PayrollTax"/> record was saved.</returns>
        public virtual bool SaveForLater(bool singletonsSavedByParent)
        {
            // Marking the current tax complete runs first and may throw
            // DuplicatePayrollTaxException, in which case nothing is saved. Saving then stops at
            // the first tax that fails, leaving earlier taxes saved and later ones untouched.
            MarkPayrollTaxComplete();

            foreach (PayrollTax payrollTax in this)
            {
                if (!payrollTax.SaveForLater(singletonsSavedByParent))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// updates taxability information for each employee field associated with a federal tax field
        /// </summary>
        /// <param name="b_genericFieldsOnly">if true, then only generic fields are to be looked at and updated.</param>
        public virtual void UpdateTaxability(bool b_genericFieldsOnly = false)
        {
            // Each side included by the tax's contributor type has its adjust bitmap cleared, then
            // gets the model's taxability rules applied. With b_genericFieldsOnly, a side whose
            // own category is not TaxGeneric is skipped. The employee and company branches write
            // that same filter in opposite forms.
            foreach (PayrollTax field in this)
            {
                if ((TaxContributorType.EmployeeOnly == field.TaxContributorType) ||
                    (TaxContributorType.Both == field.TaxContributorType))
                {
                    if (b_genericFieldsOnly && field.EmployeePayrollTax.PayrollFieldCategory != PayrollFieldCategory.TaxGeneric)
                    {
                        continue;
                    }
                    field.EmployeePayrollTax.ClearAdjustBitMap();
                    PayrollSetupWizardModel.TaxabilityRulesInstance.ApplyAdjustedGrossTaxabilityRulesForTax(field.EmployeePayrollTax, b_genericFieldsOnly);
                }

                if ((TaxContributorType.CompanyOnly == field.TaxContributorType) ||
                    (TaxContributorType.Both == field.TaxContributorType))
                {
                    if (!b_genericFieldsOnly || field.CompanyPayrollTax.PayrollFieldCategory == PayrollFieldCategory.TaxGeneric)
                    {
                        field.CompanyPayrollTax.ClearAdjustBitMap();
                        this.PayrollSetupWizardModel.TaxabilityRulesInstance.ApplyAdjustedGrossTaxabilityRulesForTax(field.CompanyPayrollTax, b_genericFieldsOnly);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the tax payroll fields.
        /// </summary>
        /// <param name="singletonsSavedByParent">true if singletons were updated by their container.</param>
        /// <param name="updateAccounts">True if accounts should just be assigned the contact's account.</param>
        public virtual void UpdateTaxParyollFields(bool singletonsSavedByParent, bool updateAccounts)
        {
            // Marking the current tax complete comes first and may throw on a duplicate name
            // before anything is saved. The account numbers are read once from the model as uint
            // and cast to int where assigned.
            MarkPayrollTaxComplete();

            uint glAccount = PayrollSetupWizardModel.SetupPayrollTaxes.LiabilityAccountRecNum;
            uint glContraAccount = PayrollSetupWizardModel.SetupPayrollTaxes.ExpenseAccountRecNum;

            foreach (PayrollTax payrollTax in this)
            {
                if (TaxContributorType.EmployeeOnly == payrollTax.TaxContributorType || TaxContributorType.Both == payrollTax.TaxContributorType)
                {
                    // With updateAccounts, employee sides get the liability account and a zero
                    // contra account. Company sides get the liability account plus the expense
                    // account as contra. Without it, each side keeps its own accounts. A failing
                    // SaveForLater on one side does not stop the rest.
                    if (updateAccounts)
                    {
                        payrollTax.EmployeePayrollTax.Account = (int)glAccount;
                        payrollTax.EmployeePayrollTax.ContraAccount = 0;
                    }

                    payrollTax.EmployeePayrollTax.SaveForLater(singletonsSavedByParent);
                }

                if (TaxContributorType.CompanyOnly == payrollTax.TaxContributorType || TaxContributorType.Both == payrollTax.TaxContributorType)
                {
                    if (updateAccounts)
                    {
                        payrollTax.CompanyPayrollTax.Account = (int)glAccount;
                        payrollTax.CompanyPayrollTax.ContraAccount = (int)glContraAccount;
                    }

                    payrollTax.CompanyPayrollTax.SaveForLater(singletonsSavedByParent);
                }
            }
        }

        /// <summary>
        /// Find the specified tax
        /// </summary>
        /// <param name="payrollFieldCategory">Category of payroll field.</param>
        /// <param name="payrollTaxType">Type of payroll tax.</param>
        /// <param name="taxName">Name of the tax.</param>
        /// <returns>The tax.</returns>
        public PayrollTax FindPayrollTax(PayrollFieldCategory payrollFieldCategory, PayrollTaxType payrollTaxType, string taxName = null)
        {
            // For categories other than TaxCompany and TaxGeneric, the first tax with that
            // category and type is returned and taxName plays no part. For those two categories,
            // the trimmed taxName must equal the company field name, or else the employee field
            // name, case ignored. A null taxName never matches them, so the result is null.
            // Example: (TaxGeneric, GenericTax, " Fee ") finds a generic tax whose company field
            // is named "fee".
            foreach (PayrollTax payrollTax in this)
            {
                if (payrollTax.PayrollFieldCategory == payrollFieldCategory && payrollTax.PayrollTaxType == payrollTaxType)
                {
                    if (payrollFieldCategory != PayrollFieldCategory.TaxCompany && payrollFieldCategory != PayrollFieldCategory.TaxGeneric)
                    {
                        return payrollTax;
                    }

                    if (payrollTax.CompanyPayrollTax != null && payrollTax.CompanyPayrollTax.PayrollFieldName != null
                        && taxName != null && string.Compare(taxName.Trim(), payrollTax.CompanyPayrollTax.PayrollFieldName, true) == 0)
                    {
                        return payrollTax;
                    }

                    if (payrollTax.EmployeePayrollTax != null && payrollTax.EmployeePayrollTax.PayrollFieldName != null
                        && taxName != null && string.Compare(taxName.Trim(), payrollTax.EmployeePayrollTax.PayrollFieldName, true) == 0)
                    {
                        return payrollTax;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Get the payroll fields list.
        /// </summary>
        /// <returns>the payroll field list.</returns>
        public BindingList<PayrollField> GetPayrollFieldList()
        {
            // Each tax contributes its employee side, then its company side, as its contributor
            // type allows. A tax with Undefined contributes nothing, so the result can be shorter
            // or longer than this list.
            BindingList<PayrollField> payrollFieldList = new BindingList<PayrollField>();

            foreach (PayrollTax payrollTax in this)
            {
                if (TaxContributorType.EmployeeOnly == payrollTax.TaxContributorType || TaxContributorType.Both == payrollTax.TaxContributorType)
                {
                    payrollFieldList.Add(payrollTax.EmployeePayrollTax);
                }

                if (TaxContributorType.CompanyOnly == payrollTax.TaxContributorType || TaxContributorType.Both == payrollTax.TaxContributorType)
                {
                    payrollFieldList.Add(payrollTax.CompanyPayrollTax);
                }
            }

            return payrollFieldList;
        }

        /// <summary>
        /// Mark the Current tax as complete and save it to the DB
        /// </summary>
        /// <param name="singletonsSavedByParent">true if singletons were updated by their container.</param>
        /// <returns>True if successful execution.</returns>
        public virtual bool Finish(bool singletonsSavedByParent)
        {
            // Stops at the first tax whose Finish fails; taxes before it are already finished and
            // those after are not touched.
            foreach (PayrollTax tax in this)
            {
                if (!tax.Finish(singletonsSavedByParent))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Remove all taxes.
        /// </summary>
        /// <param name="singletonsUpdatedByParent">True if singletons where updated by their parent.</param>
        public virtual void Delete(bool singletonsUpdatedByParent)
        {
            // Each tax deletes itself before Clear empties the list. Clear raises a Reset change,
            // which OnListChanged ignores, so CurrentIndex keeps its old value.
            if (Count > 0)
            {
                // Remove tax one at a time
                foreach (PayrollTax payrollTax in this)
                {
                    payrollTax.Delete(singletonsUpdatedByParent);
                }

                Clear();
            }
        }

        public virtual bool DeleteSecondarySUI()
        {
            // Same pattern as DeleteGenericTax, applied to the secondary SUI tax. Only the first
            // match is deleted with Delete(true) and removed, and the loop breaks at once because
            // the list just changed under the foreach.
            bool succeeded = false;
            if (Count > 0)
            {
                foreach (PayrollTax payrollTax in this)
                {
                    if (payrollTax.PayrollFieldCategory == PayrollFieldCategory.TaxState && payrollTax.PayrollTaxType == PayrollTaxType.StateUnemploymentInsuranceAdditional)
                    {
                        payrollTax.Delete(true);
                        this.Remove(payrollTax);
                        succeeded = true;
                        break;
                    }
                }
            }

            return succeeded;
        }

        public virtual void PrepareForSaveForLater(TaxInfoDefaults taxinfo, ref bool stopSave)
        {
            // Before a save for later, only incomplete taxes are dropped.
            RemoveIncompletePayrollTaxes();
        }

        /// <summary>
        /// Respond to <see cref="BindingList{T}.ListChanged"/> events raised by the list container.
        /// </summary>
        /// <param name="e">A <see cref="ListChangedEventArgs"/> that contains the event data. </param>
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            // The base call raises ListChanged first, so listeners still see the old CurrentIndex
            // while handling an add. Only ItemAdded moves the index; deletes, resets and item
            // changes leave it as it is.
            base.OnListChanged(e);

            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    CurrentIndex = e.NewIndex;
                    break;
            }
        }

        /// <summary>
        /// Both sentinels are -1, which lets a failed FindPayrollTaxIndex result be stored directly
        /// as no current tax.
        /// </summary>
        private const int TaxesNotFound = -1;

        private const int NoCurrentTax = -1;

        #region IPayrollSetupWizardCollection Members

        public bool PayrollFieldExists(string payrollFieldName)
        {
            // True when some tax's name matches ignoring case, whether that tax is complete or
            // not.
            return FindPayrollTaxIndex(payrollFieldName) >= 0;
        }

        public ValidatingComponent Current
        {
            get
            {
                // Goes through CurrentPayrollTax, so reading it with no current tax throws.
                return CurrentPayrollTax;
            }
        }

        public void SetCurrentDataSource(PayrollWizardDataSource payrollDataSource, String payrollFieldName)
        {
        }

        #endregion
    }
}
