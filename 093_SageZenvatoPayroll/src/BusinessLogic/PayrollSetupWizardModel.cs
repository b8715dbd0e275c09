/*
 * Holds the state behind a multi-page payroll setup wizard. It keeps lazily created objects for
 * company policy, pay types, vacation and sick accruals, insurance, retirement and FSA plans, GL
 * benefit lists and tax setup, plus one BindingSource that the pages bind to. SetCurrentDataSource
 * points that BindingSource at the object a page edits and records which one it chose;
 * MarkBenefitComplete, RemoveDuplicateBenefit and CreateNewBenefit later branch on that record.
 * Load refreshes the shared defaults singletons and then loads each object. SaveForLater and
 * Finish first run a plan validation pass that can cancel the save, then persist each object and
 * the singletons.
 */
namespace Sage.Zenvato.Payroll.BusinessLogic
{
	using Sage.Zenvato.Common;
	using Sage.Zenvato.BusinessLogic;
	using Sage.Zenvato.BusinessLogic.Collections;
	using PayTypes = Sage.Zenvato.BusinessLogic.PayTypes;
	using Sage.Zenvato.DataTypes;
	using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
	using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
	using Sage.DALRONO.RALNONO.Framework.Common;
	using Sage.DALRONO.RALNONO.Framework.Common.Collections;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;
	using Sage.DALRONO.RALNONO.Framework.UI;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Windows.Forms;

	public class PayrollSetupWizardModel : IPayrollSetupWizard
	{
        /// <summary>
        /// Created once in the constructor and never replaced; only its DataSource changes, so
        /// controls bound to it keep working as pages switch.
        /// </summary>
        private BindingSource m_BindingAgentSource;
        /// <summary>
        /// Holds the enum's default value until the first SetCurrentDataSource call, so the
        /// FSA-only branches elsewhere do nothing before then.
        /// </summary>
        private PayrollWizardDataSource m_currentDataSource;


		/// <summary>
		/// Per-plan selections kept for the wizard pages; each is a plain stored flag with no side
		/// effects.
		/// </summary>
		private bool m_vacationTimeSelected;
		private bool m_sickTimeSelected;
		private bool m_retirementPlanSelected;
		private bool m_insurancePlanSelected;
		private bool m_fsaPlanSelected;

		/// <summary>
		/// Pay type lists are filled on first read by wage type and can be replaced through their
		/// setters, as ReloadSingletons does.
		/// </summary>
		private PayTypesList m_hourlyPayTypeList;
		private CompanyPolicy m_companyPolicy;
		private PayTypesList m_salaryPayTypeList;
		private VacationTimeAccrual m_vacationTimeAccrual;
		private SickTimeAccrual m_sickTimeAccrual;
		private InsurancePlanList m_insurancePlanList;
		private RetirementBenefitList m_retirementPlanList;
		private FSAPlanList m_fsaPlanList;
		private GLCompanyBenefitList m_gLCompanyBenefitList;
		private GLEmployeeBenefitList m_gLEmployeeBenefitList;
		private PayrollBenefitList m_benefitSummaryList;
		private SetupPayrollTaxes m_payTaxSetup;

		/// <summary>
		/// Volatile so that a reader outside the lock sees the latest rules object that
		/// TaxabilityRulesInstance assigned.
		/// </summary>
		private volatile TaxabilityRules m_taxabilityRulesInstance;
		/// <summary>
		/// Instance-level lock object, so it serializes only callers that share this model
		/// instance.
		/// </summary>
		private Object s_taxabilitySyncRoot = new Object();

		#region Constructor
		public PayrollSetupWizardModel()
		{
			this.m_BindingAgentSource = new BindingSource();
        }
		#endregion

		private PayrollWizardDataSource CurrentDataSource
		{
			[DebuggerStepThrough]
			get { return this.m_currentDataSource; }
			[DebuggerStepThrough]
			set { this.m_currentDataSource = value; }
		}

		public BindingSource BindingAgentSource
		{
			[DebuggerStepThrough]
			get { return this.m_BindingAgentSource; }
		}

		/// <summary>
		/// Tracks the position in whatever object BindingAgentSource currently binds, so it changes
		/// meaning each time SetCurrentDataSource runs.
		/// </summary>
		public CurrencyManager CurrencyManager
		{
			[DebuggerStepThrough]
			get { return this.BindingAgentSource.CurrencyManager; }
		}

		public bool VacationTimeSelected
		{
			[DebuggerStepThrough]
			get { return this.m_vacationTimeSelected; }
			[DebuggerStepThrough]
			set { this.m_vacationTimeSelected = value; }
		}


		public bool SickTimeSelected
		{
			[DebuggerStepThrough]
			get { return this.m_sickTimeSelected; }
			[DebuggerStepThrough]
			set { this.m_sickTimeSelected = value; }
		}


		public bool RetirementPlanSelected
		{
			[DebuggerStepThrough]
			get { return this.m_retirementPlanSelected; }
			[DebuggerStepThrough]
			set { this.m_retirementPlanSelected = value; }
		}


		public bool InsurancePlanSelected
		{
			[DebuggerStepThrough]
			get { return this.m_insurancePlanSelected; }
			[DebuggerStepThrough]
			set { this.m_insurancePlanSelected = value; }
		}


		public bool FSAPlanSelected
		{
			[DebuggerStepThrough]
			get { return this.m_fsaPlanSelected; }
			[DebuggerStepThrough]
			set { this.m_fsaPlanSelected = value; }
		}

		/// <summary>
		/// Stored in the PRDefaults singleton rather than on this model, so it survives as long as
		/// that singleton is saved and is read by IsCompleted.
		/// </summary>
		public int HighestPageReachedBookmark
		{
			[DebuggerStepThrough]
			get { return PRDefaults.Instance.PRWizHighBookmark; }
			[DebuggerStepThrough]
			set { PRDefaults.Instance.PRWizHighBookmark = value; }
		}
	
		/// <summary>
		/// Also lives in PRDefaults, so it is persisted with the other defaults when SaveForLater
		/// or Finish saves that singleton.
		/// </summary>
		public int LastCurrentPageBookmark
		{
			[DebuggerStepThrough]
			get { return PRDefaults.Instance.PRWizBookmark; }
			[DebuggerStepThrough]
			set { PRDefaults.Instance.PRWizBookmark = value; }
		}
 
		/// <summary>
		/// Rebuilds the rules inside the lock when none exist yet or when the company state has
		/// changed, and otherwise returns the cached object. The completed flag is read only when a
		/// new object is built, so a change in IsCompleted alone does not trigger a rebuild.
		/// </summary>
		public TaxabilityRules TaxabilityRulesInstance
		{
			get
			{
				// This snapshot serves only the null test; the value returned is re-read inside
				// the lock after any rebuild.
				TaxabilityRules instance = this.m_taxabilityRulesInstance;
				lock (this.s_taxabilitySyncRoot)
				{
					bool completed = false;
					if (PayrollSetupWizardModel.IsCompleted)
					{
						completed = true;
					}
					if (instance == null)
					{
						this.m_taxabilityRulesInstance = new TaxabilityRules(CompanyPolicy.StateAbbreviation, completed);
					}
					else if (this.m_taxabilityRulesInstance.StateAbbreviation != CompanyPolicy.StateAbbreviation.Trim().ToUpper())
					{
						// The comparison trims and upper-cases the policy value. For example, a
						// policy value of " ny" is compared as "NY", and a cached object whose
						// StateAbbreviation is "CA" is then replaced.
						this.m_taxabilityRulesInstance = new TaxabilityRules(CompanyPolicy.StateAbbreviation, completed);
					}
					instance = this.m_taxabilityRulesInstance;
				}
				return instance;
			}
		}


		/// <summary>
		/// The first get fetches stored hourly pay types. Even the Count check in ReloadSingletons
		/// triggers this load.
		/// </summary>
		public PayTypesList HourlyPayTypeList
		{
			[DebuggerStepThrough]
			get
			{
				if (m_hourlyPayTypeList == null)
				{
					m_hourlyPayTypeList = PayTypes.GetPayTypeByWageType(WageTypes.HOURLY);
				}
				return m_hourlyPayTypeList;
			}
			[DebuggerStepThrough]
			set
			{
				m_hourlyPayTypeList = value;
			}
		}

		public PayTypesList SalaryPayTypeList
		{
			[DebuggerStepThrough]
			get
			{
				if (m_salaryPayTypeList == null)
				{
					m_salaryPayTypeList = PayTypes.GetPayTypeByWageType(WageTypes.SALARY);
				}
				return m_salaryPayTypeList;
			}
			[DebuggerStepThrough]
			set
			{
				m_salaryPayTypeList = value;
			}
		}

		/// <summary>
		/// Built with a reference to this model, so the policy can reach other wizard state through
		/// it.
		/// </summary>
		public CompanyPolicy CompanyPolicy
		{
			[DebuggerStepThrough]
			get
			{
				if (this.m_companyPolicy == null)
				{
					this.m_companyPolicy = new CompanyPolicy(this);
				}
				return this.m_companyPolicy;
			}

			[DebuggerStepThrough]
			protected set
			{
				this.m_companyPolicy = value;
			}
		}

		public VacationTimeAccrual VacationTimeAccrual
		{
			[DebuggerStepThrough]
			get
			{
				if (this.m_vacationTimeAccrual == null)
				{
					m_vacationTimeAccrual = new VacationTimeAccrual();
				}

				return this.m_vacationTimeAccrual;
			}

			[DebuggerStepThrough]
			protected set
			{
				this.m_vacationTimeAccrual = value;
			}
		}

		public SickTimeAccrual SickTimeAccrual
		{
			[DebuggerStepThrough]
			get
			{
				if (this.m_sickTimeAccrual == null)
				{
					m_sickTimeAccrual = new SickTimeAccrual();
				}

				return this.m_sickTimeAccrual;
			}

			[DebuggerStepThrough]
			protected set
			{
				this.m_sickTimeAccrual = value;
			}
		}

		/// <summary>
		/// Like the retirement, FSA and tax setup objects, this list is constructed with this model
		/// instance.
		/// </summary>
		public InsurancePlanList InsurancePlanList
		{
			[DebuggerStepThrough]
			get
			{
				if (this.m_insurancePlanList == null)
				{
					this.m_insurancePlanList = new InsurancePlanList(this);
				}
				return this.m_insurancePlanList;
			}

			[DebuggerStepThrough]
			protected set
			{
				this.m_insurancePlanList = value;
			}
		}

		public RetirementBenefitList RetirementPlanList
		{
			[DebuggerStepThrough]
			get
			{
				if (this.m_retirementPlanList == null)
				{
					this.m_retirementPlanList = new RetirementBenefitList(this);
				}
				return this.m_retirementPlanList;
			}

			[DebuggerStepThrough]
			protected set
			{
				this.m_retirementPlanList = value;
			}
		}

		public FSAPlanList FSAPlanList
		{
			[DebuggerStepThrough]
			get
			{
				if (this.m_fsaPlanList == null)
				{
					this.m_fsaPlanList = new FSAPlanList(this);
				}
				return this.m_fsaPlanList;
			}

			[DebuggerStepThrough]
			protected set
			{
				this.m_fsaPlanList = value;
			}
		}


		/// <summary>
		/// The GL lists are created empty and are filled only by
		/// LoadBenefitListContributedByCompany and LoadBenefitListContributedByEmployee.
		/// </summary>
		public GLCompanyBenefitList GLCompanyBenefitsList
		{
			[DebuggerStepThrough]
			get
			{
				if (this.m_gLCompanyBenefitList == null)
				{
					this.m_gLCompanyBenefitList = new GLCompanyBenefitList();
				}

				return this.m_gLCompanyBenefitList;
			}

			[DebuggerStepThrough]
			protected set
			{
				this.m_gLCompanyBenefitList = value;
			}
		}

		public GLEmployeeBenefitList GLEmployeeBenefitsList
		{
			[DebuggerStepThrough]
			get
			{
				if (this.m_gLEmployeeBenefitList == null)
				{
					this.m_gLEmployeeBenefitList = new GLEmployeeBenefitList();
				}

				return this.m_gLEmployeeBenefitList;
			}

			[DebuggerStepThrough]
			protected set
			{
				this.m_gLEmployeeBenefitList = value;
			}
		}

		public SetupPayrollTaxes SetupPayrollTaxes
		{
			[DebuggerStepThrough]
			get
			{
				if (this.m_payTaxSetup == null)
				{
					this.m_payTaxSetup = new SetupPayrollTaxes(this);
				}
				return this.m_payTaxSetup;
			}

			[DebuggerStepThrough]
			protected set
			{
				this.m_payTaxSetup = value;
			}
		}

		/// <summary>
		/// Filled by LoadAllPayrollBenefitLists; SetCurrentDataSource binds its inner List, not
		/// this wrapper.
		/// </summary>
		public PayrollBenefitList BenefitsSummaryList
		{
			[DebuggerStepThrough]
			get
			{
				if (this.m_benefitSummaryList == null)
				{
					this.m_benefitSummaryList = new PayrollBenefitList();
				}

				return this.m_benefitSummaryList;
			}

			[DebuggerStepThrough]
			protected set
			{
				this.m_benefitSummaryList = value;
			}
		}

		/// <summary>
		/// Static, because it reads only the PRDefaults singleton. It is true only when the highest
		/// bookmark equals 27 exactly.
		/// </summary>
		public static bool IsCompleted
		{
			[DebuggerStepThrough]
			get { return (PRDefaults.Instance.PRWizHighBookmark == 27); }
		}

		public bool HasHourlyFieldOrderChanged
		{
			get;
			set;
		}

		public bool HasSalaryFieldOrderChanged
		{
			get;
			set;
		}

		/// <summary>
		/// Gates whether SaveForLater writes pay types at all; Finish saves them whatever this
		/// value is.
		/// </summary>
		public bool IsPayTypeCompleted
		{
			get;
			set;
		}

		/// <summary>
		/// Only the Retirements case reads payrollBenefitName; no case reads payrollBenefitType or
		/// payrollBenefitMode. An enum value not listed leaves DataSource unchanged but is still
		/// recorded as CurrentDataSource.
		/// </summary>
		public virtual void SetCurrentDataSource(PayrollWizardDataSource payrollDataSource, PayrollBenefitType payrollBenefitType, string payrollBenefitName, PayrollBenefitMode payrollBenefitMode)
		{
			switch (payrollDataSource)
			{
				case PayrollWizardDataSource.BenefitSummary:
					BindingAgentSource.DataSource = this.BenefitsSummaryList.List;
					break;
				case PayrollWizardDataSource.CompanyPolicy:
					BindingAgentSource.DataSource = this.CompanyPolicy;
					break;
				case PayrollWizardDataSource.FSAPlans:
					// Binds the single current FSA plan, not the whole list; the Insurance case
					// does the same.
					BindingAgentSource.DataSource = this.FSAPlanList.CurrentFSAPlan;
					break;
				case PayrollWizardDataSource.GLAccountCompany:
					BindingAgentSource.DataSource = GLCompanyBenefitsList;
					break;
				case PayrollWizardDataSource.GLAccountEmployee:
					BindingAgentSource.DataSource = this.GLEmployeeBenefitsList;
					break;
				case PayrollWizardDataSource.HourlyPayTypes:
					BindingAgentSource.DataSource = this.HourlyPayTypeList;
					break;
				case PayrollWizardDataSource.Insurance:
					BindingAgentSource.DataSource = this.InsurancePlanList.CurrentInsurancePlan;
					break;
				case PayrollWizardDataSource.Retirements:
					// The named plan must be selected first, because the next line reads
					// CurrentPlan.
					this.RetirementPlanList.SetCurrentDataSource(PayrollWizardDataSource.Retirements, payrollBenefitName);
					BindingAgentSource.DataSource = this.RetirementPlanList.CurrentPlan;
					break;
				case PayrollWizardDataSource.SalaryPayTypes:
					BindingAgentSource.DataSource = this.SalaryPayTypeList;
					break;
				case PayrollWizardDataSource.SickTime:
					BindingAgentSource.DataSource = this.SickTimeAccrual;
					break;
				case PayrollWizardDataSource.TaxSetup:
					BindingAgentSource.DataSource = this.SetupPayrollTaxes;
					break;
				case PayrollWizardDataSource.Vacation:
					BindingAgentSource.DataSource = this.VacationTimeAccrual;
					break;
			}
			// Recorded after binding; the FSA and insurance branches in the methods below depend
			// on this value.
			this.CurrentDataSource = payrollDataSource;
		}

		public virtual void SetCurrentDataSource(PayrollWizardDataSource payrollDataSource, string payrollFieldName)
		{
			// Passes 0 as the benefit type and Edit as the mode. The main overload reads neither,
			// so only the source and the name matter.
			this.SetCurrentDataSource(payrollDataSource, 0, payrollFieldName, PayrollBenefitMode.Edit);
		}

		/// <summary>
		/// Acts only when FSA plans are the current source; for every other source it does nothing.
		/// </summary>
		public virtual void MarkBenefitComplete()
		{
			if (this.CurrentDataSource == PayrollWizardDataSource.FSAPlans)
			{
				this.FSAPlanList.MarkFSAPlanComplete();
			}
		}

		public virtual void TestCurrentBenefitForDuplicate()
		{
			if (this.CurrentDataSource == PayrollWizardDataSource.FSAPlans)
			{
				this.FSAPlanList.TestCurrentFSAPlanForDuplicate();
			}
		}

		/// <summary>
		/// Returns the page to show next: the first FSA page, the insurance intro, or Home for any
		/// other source.
		/// </summary>
		public virtual PayrollWizardPageIDs RemoveDuplicateBenefit(int currentPageID)
		{
			PayrollWizardPageIDs pageID = PayrollWizardPageIDs.Home;
			switch (this.CurrentDataSource)
			{
				case PayrollWizardDataSource.FSAPlans:
					this.FSAPlanList.RemoveDuplicateBenefit(currentPageID);
					pageID = PayrollWizardPageIDs.FlexibleSpendingAccount1;
					break;
				case PayrollWizardDataSource.Insurance:
					this.InsurancePlanList.RemoveDuplicateBenefit(currentPageID);
					pageID = PayrollWizardPageIDs.InsurancePlansIntro;
					break;
			}

			return pageID;

		}

		/// <summary>
		/// Reads Current before and after creation so the caller can move its bindings from the old
		/// item to the new one. Only FSA creates an item, so for other collections both outputs
		/// hold the same object. Both stay null when the bound object is not an
		/// IPayrollSetupWizardCollection.
		/// </summary>
		public virtual void CreateNewBenefit(out ValidatingComponent oldBoundObject, out ValidatingComponent newBoundObject)
		{
			oldBoundObject = null;
			newBoundObject = null;

			IPayrollSetupWizardCollection currentBenefitList =
				this.BindingAgentSource.DataSource as IPayrollSetupWizardCollection;
			if (currentBenefitList != null)
			{
				oldBoundObject = currentBenefitList.Current;

				if (this.CurrentDataSource == PayrollWizardDataSource.FSAPlans)
				{
					this.FSAPlanList.Create();
				}

				newBoundObject = currentBenefitList.Current;
			}
		}

		/// <summary>
		/// Returns false in this class; it is virtual so that subclasses can supply a real lookup.
		/// </summary>
		public virtual bool PayrollFieldExists(string payrollFieldName)
		{
			return false;
		}
		
		protected virtual void LoadRetirementPlanList()
		{
			this.RetirementPlanList.Load();
		}

		protected virtual void LoadFSAPlanList()
		{
			this.FSAPlanList.Load();
		}

		public void LoadBenefitListContributedByEmployee()
		{
			// Builds the employee GL list from the three plan lists, so those lists should be
			// loaded first.
			this.GLEmployeeBenefitsList.Load(this.InsurancePlanList, this.RetirementPlanList, this.FSAPlanList);
		}

		public void LoadBenefitListContributedByCompany()
		{
			this.GLCompanyBenefitsList.Load(this.InsurancePlanList, this.RetirementPlanList, this.FSAPlanList);
		}

		public void LoadAllPayrollBenefitLists()
		{
			// Cleared first so that repeated calls rebuild the summary instead of appending
			// duplicates.
			BenefitsSummaryList.List.Clear();
			this.BenefitsSummaryList.Load(this.VacationTimeAccrual, this.SickTimeAccrual, this.InsurancePlanList, this.RetirementPlanList, this.FSAPlanList);
		}

		public virtual bool Create()
		{
			return true;
		}

		/// <summary>
		/// ReloadSingletons runs first so each object loads against freshly read defaults.
		/// Retirement and FSA plans load through virtual hooks. Generic tax fields are built only
		/// after the wizard is completed, using the state the policy has just loaded.
		/// </summary>
		public virtual bool Load()
		{
			this.ReloadSingletons();
			this.CompanyPolicy.Load();
			this.VacationTimeAccrual.Load();
			this.SickTimeAccrual.Load();
			this.InsurancePlanList.Load();

			this.LoadRetirementPlanList();
			this.LoadFSAPlanList();
			if (IsCompleted)
			{
				this.SetupPayrollTaxes.BuildGenericFieldsIfNeeded(this.CompanyPolicy.StateAbbreviation);
			}
			return true;
		}

		/// <summary>
		/// doSave is always true here, so every object is told to save and the singleton block at
		/// the end always runs. The method returns false only when validation sets stopSave.
		/// </summary>
		public virtual bool SaveForLater(bool singletonsSavedByParent)
		{
			bool doSave = true;
			this.CompanyPolicy.SaveForLater(doSave);
			// Built after the policy's SaveForLater call, so it reflects the state value that call
			// leaves in place.
			TaxInfoDefaults taxinfo = new TaxInfoDefaults(this.CompanyPolicy.StateAbbreviation);
			bool stopSave = false;

			// Runs before any pay types or plans are written. Note that the company policy has
			// already been saved by the time a stop can occur.
			this.PrepareForSaveForLater(taxinfo, ref stopSave);
			if (stopSave)
			{
				return false;
			}

			// When a list was edited, its stored rows are replaced wholesale. For example, if only
			// hourly was modified, the stored hourly types are fetched, deleted and saved, then
			// copies of the edited hourly list are added and saved. If both were modified, every
			// stored type is loaded and replaced.
			if (this.HourlyPayTypeList.IsModified || this.SalaryPayTypeList.IsModified)
			{
				if (this.IsPayTypeCompleted)
				{
					PayTypesList payTypes = new PayTypesList();
					if (HourlyPayTypeList.IsModified && SalaryPayTypeList.IsModified)
					{
						payTypes.LoadAll();
					}
					else if (HourlyPayTypeList.IsModified)
					{
						payTypes = PayTypes.GetPayTypeByWageType(WageTypes.HOURLY);
					}
					else
					{
						payTypes = PayTypes.GetPayTypeByWageType(WageTypes.SALARY);
					}

					// The deletions are saved before Clear empties the in-memory list; only then
					// is it refilled with new copies.
					payTypes.DeleteAll();
					payTypes.Save();
					payTypes.Clear();
					if (HourlyPayTypeList.IsModified)
					{
						this.AddPayTypes(payTypes, this.HourlyPayTypeList);
					}
					if (SalaryPayTypeList.IsModified)
					{
						this.AddPayTypes(payTypes, this.SalaryPayTypeList);
					}

					payTypes.Save();
				}
			}
			else if (this.IsPayTypeCompleted)
			{
				// Unmodified lists are saved in place, and only when pay type setup is marked
				// complete.
				this.HourlyPayTypeList.Save();
				this.SalaryPayTypeList.Save();
			}

			this.VacationTimeAccrual.SaveForLater(doSave);
			this.SickTimeAccrual.SaveForLater(doSave);
			this.SetupPayrollTaxes.SaveForLater(doSave);
			this.InsurancePlanList.SaveForLater(doSave, taxinfo);
			this.RetirementPlanList.SaveForLater(doSave, taxinfo);
			this.FSAPlanList.SaveForLater(doSave, taxinfo);
			// Field order is compacted before PRDefaults is saved so that the compacted order is
			// what gets persisted.
			PRDefaults.Instance.CompactFieldOrder();
			if (doSave)
			{
				PRDefaults.Instance.Save();
				W2Defaults.Instance.Save();
				// Turns back on the auto refresh that ReloadSingletons switched off during Load.
				PRDefaults.Instance.AutoRefreshEnabled = true;
				W2Defaults.Instance.AutoRefreshEnabled = true;
			}

			return true;
		}

		/// <summary>
		/// Follows the same order as SaveForLater, but saves both pay type lists directly, whatever
		/// their modified state or IsPayTypeCompleted, and calls Finish on each object.
		/// </summary>
		public virtual bool Finish(bool singletonsSavedByParent)
		{
			bool doSave = true;
			this.CompanyPolicy.Finish(doSave);
			TaxInfoDefaults taxinfo = new TaxInfoDefaults(this.CompanyPolicy.StateAbbreviation);
			bool stopSave = false;
			// Uses the same validation pass as SaveForLater; a stop returns false after the
			// company policy's Finish has already run.
			this.PrepareForSaveForLater(taxinfo, ref stopSave);
			if (stopSave)
			{
				return false;
			}

			this.HourlyPayTypeList.Save();
			this.SalaryPayTypeList.Save();
			this.VacationTimeAccrual.Finish(doSave);
			this.SickTimeAccrual.Finish(doSave);
			this.SetupPayrollTaxes.Finish(doSave);
			this.InsurancePlanList.Finish(doSave, taxinfo);
			this.RetirementPlanList.Finish(doSave, taxinfo);
			this.FSAPlanList.Finish(doSave, taxinfo);
			PRDefaults.Instance.CompactFieldOrder();
			if (doSave)
			{
				PRDefaults.Instance.Save();
				W2Defaults.Instance.Save();
				PRDefaults.Instance.AutoRefreshEnabled = true;
				W2Defaults.Instance.AutoRefreshEnabled = true;
			}
			return true;
		}

		public virtual void Delete(bool singletonsUpdatedByParent)
		{ }

		/// <summary>
		/// Validates insurance, then retirement, then FSA plans. The first list that sets stopSave
		/// prevents the later lists from being checked.
		/// </summary>
		public virtual void PrepareForSaveForLater(TaxInfoDefaults taxinfo, ref bool stopSave)
		{
			this.InsurancePlanList.PrepareForSaveForLater(taxinfo, ref stopSave);
			if (stopSave)
			{
				return;
			}

			this.RetirementPlanList.PrepareForSaveForLater(taxinfo, ref stopSave);
			if (stopSave)
			{
				return;
			}

			this.FSAPlanList.PrepareForSaveForLater(taxinfo, ref stopSave);
			if (stopSave)
			{
				return;
			}
		}

		/// <summary>
		/// Routes each benefit type to the object that owns it. Every insurance subtype goes to the
		/// current insurance plan, every FSA subtype to the current FSA plan, and every retirement
		/// plan type to the current retirement plan. Any other type returns null.
		/// </summary>
		public BindingList<AdjustedGrossItem> GetAdjustedGrossItemList(PayrollBenefitType benefitType, PlanContributorType planContributor, bool employeeList, bool showTaxesOnly)
		{
			BindingList<AdjustedGrossItem> returnValue = null;
			switch (benefitType)
			{
				case PayrollBenefitType.Vacation:
					returnValue = this.VacationTimeAccrual.GetAdjustedGrossItemList(planContributor, employeeList, showTaxesOnly);
					break;
				case PayrollBenefitType.Sick:
					returnValue = this.SickTimeAccrual.GetAdjustedGrossItemList(planContributor, employeeList, showTaxesOnly);
					break;
				case PayrollBenefitType.Insurance:
				case PayrollBenefitType.Health:
				case PayrollBenefitType.Dental:
				case PayrollBenefitType.Vision:
				case PayrollBenefitType.Life:
					returnValue = this.InsurancePlanList.CurrentInsurancePlan.GetAdjustedGrossItemList(planContributor, employeeList, showTaxesOnly);
					break;
				case PayrollBenefitType.FSA:
				case PayrollBenefitType.CAFSA:
				case PayrollBenefitType.DCFSA:
				case PayrollBenefitType.OtherFSA:
					returnValue = this.FSAPlanList.CurrentFSAPlan.GetAdjustedGrossItemList(planContributor, employeeList, showTaxesOnly);
					break;
				case PayrollBenefitType.SARSEPPlan:
				case PayrollBenefitType.Traditional401Plan:
				case PayrollBenefitType.SafeHarborNonElectiveContributionPlan:
				case PayrollBenefitType.SafeHarborMatchPlan:
				case PayrollBenefitType.Traditional403bPlan:
				case PayrollBenefitType.Roth401Plan:
				case PayrollBenefitType.Roth403bPlan:
				case PayrollBenefitType.PayrollDeductionIRAPlan:
				case PayrollBenefitType.SIMPLEIRAPlan:
					returnValue = this.RetirementPlanList.CurrentPlan.GetAdjustedGrossItemList(planContributor, employeeList, showTaxesOnly);
					break;
			}
			return returnValue;
		}

		public bool AccessThisRetirementPlan(PayrollBenefitType planType)
		{
			return this.RetirementPlanList.AccessThisRetirementPlan(planType);
		}

		public bool CreateNewRetirementPlan(PayrollBenefitType planType, bool setFieldsToDefault)
		{
			return this.RetirementPlanList.AccessNewPlan(planType, setFieldsToDefault);
		}

		public bool RetirementPlanIsComplete(PayrollBenefitType planType)
		{
			return this.RetirementPlanList.RetirementPlanIsComplete(planType);
		}

		public bool IsFSAPlanCompleted(string payrollFieldName)
		{
			return this.FSAPlanList.FSAPlanIsComplete(payrollFieldName);
		}

		/// <summary>
		/// A new TaxInfoDefaults is built for the current company state on every call, as
		/// SaveForLater and Finish also do.
		/// </summary>
		public RetirementPlan.ValidationError MoveCurrentRetirementPlanToPayrollFlds()
		{
			TaxInfoDefaults taxinfo = new TaxInfoDefaults(this.CompanyPolicy.StateAbbreviation);
			return this.RetirementPlanList.MoveCurrentPlanToPayrollFlds(taxinfo);
		}

		public void MarkCurrentInsuranceAsCompleted()
		{
			this.InsurancePlanList.MarkCurrentInsurancePlanAsCompleted();
		}

		public void SetCurrentInsurancePlanTo(string InsurancePlanName)
		{
			this.InsurancePlanList.SetCurrentInsurancePlanTo(InsurancePlanName);
		}

		public bool CurrentInsurancePlanCompleted()
		{
			return this.InsurancePlanList.CurrentInsurancePlan.IsCompleted;
		}

		public void RemoveIncompletedInsurancePlan(bool OnlyPlanWithEmptyName)
		{
			this.InsurancePlanList.RemoveIncompleteInsurancePlans(OnlyPlanWithEmptyName);
		}

		/// <summary>
		/// Clears the current plan after removal, so later calls that read CurrentFSAPlan see no
		/// selection.
		/// </summary>
		public void RemoveFSAPlanFromList(FSAPlan fsaPlan)
		{
			this.FSAPlanList.Remove(fsaPlan);
			this.FSAPlanList.SetToNoCurrentPlan();
		}

		/// <summary>
		/// Seeds default pay types only when no pay types are stored at all; otherwise it returns
		/// the loaded list unchanged. All three seeded types point at the default employee
		/// compensation GL account.
		/// </summary>
		public PayTypesList InitializePayTypes()
		{
			Sage.Zenvato.BusinessLogic.Account defaultGLAccount = new Sage.Zenvato.BusinessLogic.Account();
			PayTypesList payTypesList = new PayTypesList();
			payTypesList.LoadAll();
			if (payTypesList.Count == 0)
			{
				defaultGLAccount.Load((int)PayrollSetupWizardUtils.GetDefaultGLAcccount(PayrollSetupWizardUtils.DefaultAcntTypes.EmployeeCompensation));
				// The loop makes Regular (hourly) at i=0, Overtime (hourly) at i=1 and Salary at
				// i=2.
				for (int i = 0; i < 3; i++)
				{
					Sage.Zenvato.BusinessLogic.PayTypes payType = new Sage.Zenvato.BusinessLogic.PayTypes();
					if (i == 0)
					{
						payType.Name = "Regular";
						payType.WageType = (int)WageTypes.HOURLY;
					}
					else if (i == 1)
					{
						payType.Name = "Overtime";
						payType.WageType = (int)WageTypes.HOURLY;
					}
					else
					{
						payType.Name = "Salary";
						payType.WageType = (int)WageTypes.SALARY;
					}
					payType.AccountRecordNumber = defaultGLAccount.RecordNumber;

					// For salary pay rate name and rate number should be zero by default, other wise save will fail.
					if (payType.Name == "Salary")
					{
						payType.RateNumber = 0;
						payType.RateOrderNumber = 0;
					}
					else
					{
						// Hourly rates take the loop index, so Regular gets 0 and Overtime gets 1.
						payType.RateNumber = i;
						payType.RateOrderNumber = i;
					}

					payTypesList.Add(payType);
				}

				// The seeded types are saved here, so a second call finds a count of 3 and skips
				// seeding.
				payTypesList.Save();
			}

			return payTypesList;
		}

		/// <summary>
		/// Fills a new PayTypes object from each source item through SaveAsCopy and appends it to
		/// destList. SaveForLater uses this after it has deleted and cleared the destination list.
		/// </summary>
		private void AddPayTypes(PayTypesList destList, PayTypesList srcList)
		{
			foreach (Sage.Zenvato.BusinessLogic.PayTypes sourcePayType in srcList)
			{
				Sage.Zenvato.BusinessLogic.PayTypes destPayType = new Sage.Zenvato.BusinessLogic.PayTypes();
				destPayType.SaveAsCopy(sourcePayType);
				destList.Add(destPayType);
			}
		}

		/// <summary>
		/// Auto refresh on PRDefaults and W2Defaults stays off after this runs, until SaveForLater,
		/// Finish or RevertSingletons turns it back on. A pay type list is refetched only when
		/// non-empty, and its Count getter may itself load the list first.
		/// </summary>
		internal void ReloadSingletons()
		{

			PRDefaults.Instance.AutoRefreshEnabled = false;
			PRDefaults.Instance.Load();
			if (this.HourlyPayTypeList.Count != 0)
			{
				this.HourlyPayTypeList = Sage.Zenvato.BusinessLogic.PayTypes.GetPayTypeByWageType(WageTypes.HOURLY);
			}
			if (this.SalaryPayTypeList.Count != 0)
			{
				this.SalaryPayTypeList = Sage.Zenvato.BusinessLogic.PayTypes.GetPayTypeByWageType(WageTypes.SALARY);
			}

			Sage.Zenvato.BusinessLogic.Company.Instance.Load();
			W2Defaults.Instance.AutoRefreshEnabled = false;
			W2Defaults.Instance.Load();
		}

		/// <summary>
		/// Reloads the same singletons and pay type lists as ReloadSingletons, but turns auto
		/// refresh on for PRDefaults and W2Defaults after each has been reloaded.
		/// </summary>
		internal void RevertSingletons()
		{

			PRDefaults.Instance.Load();
			PRDefaults.Instance.AutoRefreshEnabled = true;
			if (this.HourlyPayTypeList.Count != 0)
			{
				this.HourlyPayTypeList = Sage.Zenvato.BusinessLogic.PayTypes.GetPayTypeByWageType(WageTypes.HOURLY);
			}
			if (this.SalaryPayTypeList.Count != 0)
			{
				this.SalaryPayTypeList = Sage.Zenvato.BusinessLogic.PayTypes.GetPayTypeByWageType(WageTypes.SALARY);
			}

			Sage.Zenvato.BusinessLogic.Company.Instance.Load();
			W2Defaults.Instance.Load();

			W2Defaults.Instance.AutoRefreshEnabled = true;
		}
	}
}
