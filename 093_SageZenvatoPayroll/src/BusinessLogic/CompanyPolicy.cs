/*
 * Keeps the company identity, state and unemployment settings edited in the payroll setup wizard,
 * and moves them between the Company and W2Defaults singletons and the wizard's SetupPayrollTaxes
 * object. Load fills the properties from those sources. SaveForLater writes the identity and state
 * back, saves both singletons and then hands the rates to SetupPayrollTaxes, and Finish saves
 * PRDefaults. Each public setter passes the old value to PrePropertySet before the assignment and
 * the new value to PostPropertySet after it. The Propagate methods push single changes on to
 * SetupPayrollTaxes as they happen.
 */
using System;
using System.Diagnostics;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	/// <summary>
	/// Holds the company tax ID information and unemployment rates used by the payroll setup wizard.
	/// </summary>
	public class CompanyPolicy: PayrollBenefit
	{
	#region *** Properties ***

	#region *** Private properties ***

		private string m_companyName = "";
		private PayrollSetupWizardModel m_payrollSetupWizard;
		private PayrollOptionType m_payrollOption;
		private PayrollInHouseOptionType m_inHouseDIYOption;

		//these are stored in the DB
		private string m_federalEmployerID = "";
		private string m_stateEmployerID = "";
        /// <summary>
        /// The IDs and the abbreviation start as empty strings. The StateAbbreviation setter never
        /// stores null, so this field is never null, and SaveForLater relies on that when it calls
        /// ToUpper.
        /// </summary>
        private string m_stateAbbreviation = "";
		private string m_stateUnemploymentID = "";

        /// <summary>
        /// The rates are nullable and are copied to and from SetupPayrollTaxes as they are, so null
        /// passes through in both directions unchanged.
        /// </summary>
        private decimal? m_stateUnemploymentRate;
        private decimal? m_secondaryEmployeeUnemployementRate;
        private decimal? m_secondaryCompanyUnemployementRate;
		private bool m_haveTaxUpdateService;
        private bool m_recordMealsTips;
	#endregion
	#endregion

	#region *** Constructors ***

		/// <summary>
		/// Every member that reaches SetupPayrollTaxes needs the wizard model given here, including
		/// Load, SaveForLater, the Propagate methods and the Parsed properties.
		/// </summary>
		public CompanyPolicy(PayrollSetupWizardModel payrollSetupWizard)
		{
			m_payrollSetupWizard = payrollSetupWizard; 
		}

        // this is needed for PropertyGridHelper in order to inflate the tree view.
        private CompanyPolicy()
        {
        }

	#endregion

	#region *** Accessors/Mutators ***

        public PayrollSetupWizardModel PayrollSetupWizard
        {
            [DebuggerStepThrough]
            get
            {
                return m_payrollSetupWizard;
            }
        }

		public string CompanyName
		{
			[DebuggerStepThrough]
			get { return m_companyName; }
			set
			{
				PrePropertySet("CompanyName", CompanyName, value);
				m_companyName = value;
				PostPropertySet("CompanyName", value);
			}
		}

		public PayrollOptionType PayrollOption
		{
			[DebuggerStepThrough]
			get { return m_payrollOption; }
			set
			{
				PrePropertySet("PayrollOption", PayrollOption, value);
				m_payrollOption = value;
				PostPropertySet("PayrollOption", value);
			}
		}

		public PayrollInHouseOptionType PayrollInHouseOption 
		{
			[DebuggerStepThrough]
			get { return m_inHouseDIYOption; }
			set
			{
				PrePropertySet("PayrollInHouseOption", PayrollInHouseOption, value);
				m_inHouseDIYOption = value;
				PostPropertySet("PayrollInHouseOption", value);
			}
		}

		public string FederalEmployerID
		{
			[DebuggerStepThrough]
			get { return m_federalEmployerID; }
			set
			{
				PrePropertySet("FederalEmployerID", FederalEmployerID, value);
				m_federalEmployerID = value;
				PostPropertySet("FederalEmployerID", value);
			}
		}
	
		public string StateEmployerID
		{
			[DebuggerStepThrough]
			get { return m_stateEmployerID; }
			set
			{
				PrePropertySet("StateEmployerID", StateEmployerID, value);
				m_stateEmployerID = value;
				PostPropertySet("StateEmployerID", value);
			}
		}

		public string StateAbbreviation
		{
			[DebuggerStepThrough]
			get { return m_stateAbbreviation;}
			set
			{
				// PrePropertySet and PostPropertySet fire on every call, but the field changes
				// only when the value is non-null, not blank after trimming, and different from
				// the stored one. For example, with "OH" stored, setting " " leaves "OH", while "
				// oh" is stored untrimmed.
				PrePropertySet("StateAbbreviation", StateAbbreviation, value);
                if (value != null && value.Trim() != string.Empty && value != m_stateAbbreviation)
                {
                    // Save new state abbreviation
					m_stateAbbreviation = value;
                }
				PostPropertySet("StateAbbreviation", value);
			}
		}
		
		public string StateUnemploymentID
		{
            [DebuggerStepThrough]
            get { 
                return m_stateUnemploymentID; 
            }
			set 
			{ 
				PrePropertySet("StateUnemploymentID", StateUnemploymentID, value);
				m_stateUnemploymentID = value;
				PostPropertySet("StateUnemploymentID", value);
			}
		}
	
        public decimal? StateUnemploymentRate
		{
			[DebuggerStepThrough]
			get 
			{
				return m_stateUnemploymentRate; 
			}
            set
            {
				PrePropertySet("StateUnemploymentRate", StateUnemploymentRate, value);
				m_stateUnemploymentRate = value;
				PostPropertySet("StateUnemploymentRate", value);
			}
		}

        public decimal? SecondaryEmployeeUnemployementRate
        {
            [DebuggerStepThrough]
            get
            {
                return m_secondaryEmployeeUnemployementRate;
            }
            set
            {
                PrePropertySet("SecondaryEmployeeUnemployementRate", SecondaryEmployeeUnemployementRate, value);
                m_secondaryEmployeeUnemployementRate = value;
                PostPropertySet("SecondaryEmployeeUnemployementRate", value);
            }
        }
        public decimal? SecondaryCompanyUnemployementRate
        {
            [DebuggerStepThrough]
            get
            {
                return m_secondaryCompanyUnemployementRate;
            }
            set
            {
                PrePropertySet("SecondaryCompanyUnemployementRate", SecondaryCompanyUnemployementRate, value);
                m_secondaryCompanyUnemployementRate = value;
                PostPropertySet("SecondaryCompanyUnemployementRate", value);
            }
        }

		public bool HaveTaxUpdateService
		{
			[DebuggerStepThrough]
			get { return m_haveTaxUpdateService; }
			set 
			{ 
				this.PrePropertySet("HaveTaxUpdateService", this.HaveTaxUpdateService, value);
				m_haveTaxUpdateService = value;
                this.PostPropertySet("HaveTaxUpdateService", value);
			}
        }
        public bool RecordMealsTips
        {
            [DebuggerStepThrough]
            get { return m_recordMealsTips; }
            set
            {
                this.PrePropertySet("RecordMealsTips", this.RecordMealsTips, value);
                m_recordMealsTips = value;
                this.PostPropertySet("RecordMealsTips", value);
            }
        }

        /// <summary>
        /// The three Parsed properties keep no state of their own and read straight through to
        /// SetupPayrollTaxes.
        /// </summary>
        public  Boolean PrimarySUIRateParsed
        {
            [DebuggerStepThrough]
            get
            {
                return this.PayrollSetupWizard.SetupPayrollTaxes.PrimarySUIRateParsed;
            }
        }
        public Boolean SecondarySUICompanyRateParsed
        {
            [DebuggerStepThrough]
            get
            {
                return this.PayrollSetupWizard.SetupPayrollTaxes.SecondarySUICompanyRateParsed;
            }
        }
        public Boolean SecondarySUIEmployeeRateParsed
        {
            [DebuggerStepThrough]
            get
            {
                return this.PayrollSetupWizard.SetupPayrollTaxes.SecondarySUIEmployeeRateParsed;
            }
        }
	#endregion
	#region *** Methods ***

		//This method updates the tax list wioth the new state info
		public void PropagateStateChange(string stateToPropagate)
		{
            // Passes the state on without storing it in StateAbbreviation, so the property has to
            // be set separately.
            this.PayrollSetupWizard.SetupPayrollTaxes.SetStateAbbreviation(stateToPropagate);
		}

		// This methods is called when the list of taxes is in edit mode and we need to update the parameters
        // that the initial SUI created
        // Also called when the advanced dialog box changes
		public void PropagateSUIInEditMode(string stateToPropagate)
		{
			this.PayrollSetupWizard.SetupPayrollTaxes.HandleSUIChangeInEditMode(stateToPropagate);
        }
        // This methods is called when the list of taxes is in edit mode and we need to update the parameters
        // that the initial SUI created
        // Also called when the advanced dialog box changes
        public void PropagateSUI2InEditMode(string stateToPropagate)
        {
            this.PayrollSetupWizard.SetupPayrollTaxes.HandleSecondarySUIChangeInEditMode(stateToPropagate);
        }

		// This method updates the setup wizard with respect to tips and meals
		public void PropagateMealsTipsChange()
		{
			// Reads the field, so RecordMealsTips must be set before this call for the new value
			// to reach SetupPayrollTaxes.
			this.PayrollSetupWizard.SetupPayrollTaxes.MealsAndTips = m_recordMealsTips;
		}

		public void RefreshSUIRates()
		{
            // Assigns through the setters, so each of the three rates raises PrePropertySet and
            // PostPropertySet.
            StateUnemploymentRate = this.PayrollSetupWizard.SetupPayrollTaxes.UnemploymentRate;
            SecondaryEmployeeUnemployementRate = this.PayrollSetupWizard.SetupPayrollTaxes.SecondaryEmployeeUnemploymentRate;
            SecondaryCompanyUnemployementRate = this.PayrollSetupWizard.SetupPayrollTaxes.SecondaryCompanyUnemploymentRate;
		}

		#region *** Public methods ***
		
        //Create() method doesn't do anything now, because it is called at every single instantiation of US Version, wasteful.
		public override bool Create()
		{
			// Reports success without doing any work.
			return true;
		}

		// This method loads CompanyPolicy information from global CompanyPolicy class.
		public override bool Load()
		{
			// The in-house option is forced on every load and replaces whatever was set before.
			PayrollInHouseOption = PayrollInHouseOptionType.InHouseWithTaxUpdateService;

			// The name is read from Company.Instance.CompanyName, while SaveForLater writes it to
			// Company.Instance.Name.Name.
			CompanyName = Sage.Zenvato.BusinessLogic.Company.Instance.CompanyName;
			FederalEmployerID = Sage.Zenvato.BusinessLogic.Company.Instance.FederalEIN;
			StateEmployerID = Sage.Zenvato.BusinessLogic.Company.Instance.StateEmployerID;
			StateUnemploymentID = Sage.Zenvato.BusinessLogic.Company.Instance.StateUnemployementID;
                // The trimmed W2 residence state wins; the company address state is used only when
                // the residence state is blank.
                if (string.IsNullOrEmpty(Sage.Zenvato.BusinessLogic.W2Defaults.Instance.Residence.State.Trim()))
                {
                    StateAbbreviation = Sage.Zenvato.BusinessLogic.Company.Instance.Name.State;
                }
                else
                {
                    StateAbbreviation = Sage.Zenvato.BusinessLogic.W2Defaults.Instance.Residence.State.Trim();
                }
            // The state goes to SetupPayrollTaxes before the rates are read below, so
            // RefreshSUIRates sees whatever SetStateAbbreviation leaves in place.
            if (StateAbbreviation != null && StateAbbreviation.Trim() != string.Empty)
            {                
                PayrollSetupWizard.SetupPayrollTaxes.SetStateAbbreviation(StateAbbreviation);                
            }
            // Set on the field directly, so no PrePropertySet or PostPropertySet fires for meals
            // and tips during a load.
            m_recordMealsTips = this.PayrollSetupWizard.SetupPayrollTaxes.MealsAndTips;

            this.RefreshSUIRates();

			return true;
		}

		// This method Saves CompanyPolicy information to the database.
		public override bool SaveForLater(bool singletonsSavedByParent)
		{         
            Sage.Zenvato.BusinessLogic.Company.Instance.Name.Name = CompanyName;
            Sage.Zenvato.BusinessLogic.Company.Instance.FederalEIN = FederalEmployerID;
            Sage.Zenvato.BusinessLogic.Company.Instance.StateEmployerID = StateEmployerID;
            Sage.Zenvato.BusinessLogic.Company.Instance.StateUnemployementID = StateUnemploymentID; 
        	// Company values are saved before the W2 state is written, and the two singletons are
        	// saved separately.
        	Sage.Zenvato.BusinessLogic.Company.Instance.Save();

            // For example, a StateAbbreviation of "oh" is stored as "OH".
            Sage.Zenvato.BusinessLogic.W2Defaults.Instance.Residence.State = StateAbbreviation.ToUpper(); // This State has to be Upper case!
            // Until the wizard is completed, the original residence state is kept equal to the
            // current one; after that it is left as it is.
            if (PayrollSetupWizardModel.IsCompleted == false)
            {
                // This Original Residence State should be Upper Case as well, when saving original data.
                Sage.Zenvato.BusinessLogic.W2Defaults.Instance.OriginalResidence.State = Sage.Zenvato.BusinessLogic.W2Defaults.Instance.Residence.State;
            }            
            Sage.Zenvato.BusinessLogic.W2Defaults.Instance.Save();

			// The rates are only handed to SetupPayrollTaxes here and are not saved by this
			// method. singletonsSavedByParent is ignored, and the result is always true.
			this.PayrollSetupWizard.SetupPayrollTaxes.UnemploymentRate = m_stateUnemploymentRate;
            this.PayrollSetupWizard.SetupPayrollTaxes.SecondaryEmployeeUnemploymentRate= m_secondaryEmployeeUnemployementRate;
            this.PayrollSetupWizard.SetupPayrollTaxes.SecondaryCompanyUnemploymentRate = m_secondaryCompanyUnemployementRate;
            return true;
		}

		// This method saves the payroll defaults.
		public override bool Finish(bool singletonsSavedByParent)
		{
			// Saves only PRDefaults; the flag is not used and the result is always true.
			PRDefaults.Instance.Save();
			return true;
		}

		// This method does nothing
        public override void Delete(bool singletonsUpdatedByParent)
        {
        }

		// This method returns an empty object
		public override object Clone()
		{
			// A plain object, not a CompanyPolicy, is returned, so casting the clone to
			// CompanyPolicy throws InvalidCastException, and using as gives null.
			return new object();
		}

    #endregion

    #endregion
		}
}
