/*
 * Wraps up to two payroll fields, one paid by the company and one withheld from the employee, into
 * a single tax item for the payroll setup wizard. One constructor creates new fields from a
 * category, tax type and contributor type and cross-links their indexes. The other reopens
 * existing fields by index, checks that they point at each other, then calls Load to derive the
 * name, category, tax type, calculation types and contributor type from whichever fields exist.
 * SaveForLater, Finish and Delete forward to each field that is present, employee side first.
 */
using System;
using System.Diagnostics;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;


namespace Sage.Zenvato.Payroll.BusinessLogic
{
	public class PayrollTax : ValidatingComponent, IPayrollSetupWizard
	{
		/// <summary>
		/// Starts empty, which Load's fallback to the company field name relies on.
		/// </summary>
		private string m_name = string.Empty;
		private PayrollFieldCategory m_payrollFieldCategory;
		private PayrollTaxType m_payrollTaxType;
		private TaxContributorType m_taxContributorType;
		
		/// <summary>
		/// Kept so that Clone can hand the same model to the new instance.
		/// </summary>
		PayrollSetupWizardModel		m_payrollSetupWizardModel;
		bool						m_isCompleted;
		// Payroll fields
		CompanyPayrollTax			m_companyPayrollTax;
		/// <summary>
		/// Set only by Load, to None or UserDefined depending on the company field's formula name.
		/// </summary>
		PayrollTaxCalculationType	m_companyTaxCalculationType;
		EmployeePayrollTax			m_employeePayrollTax;
		PayrollTaxCalculationType	m_employeeTaxCalculationType;


		/// <summary>
		/// Builds a field for each side that taxContributorType includes, so None creates neither
		/// field.
		/// </summary>
		public PayrollTax( PayrollSetupWizardModel payrollSetupWizardModel,
						   PayrollFieldCategory payrollFieldCategory, 
						   PayrollTaxType payrollTaxType, 
						   TaxContributorType taxContributorType,
						   string empTaxName,
						   string compTaxName)
		{
			m_payrollSetupWizardModel = payrollSetupWizardModel;

			if( taxContributorType == TaxContributorType.CompanyAndEmployee ||
				taxContributorType == TaxContributorType.EmployeeOnly )
			{
				m_employeePayrollTax = new EmployeePayrollTax( payrollFieldCategory, payrollTaxType, empTaxName );
			}
			if( taxContributorType == TaxContributorType.CompanyAndEmployee ||
				taxContributorType == TaxContributorType.CompanyOnly )
			{
				m_companyPayrollTax = new CompanyPayrollTax( payrollFieldCategory, payrollTaxType, compTaxName );
			}
			// Only when both sides exist, each field's RelatedField is set to the other's Index,
			// which is the pairing the index-based constructor later checks.
			if( taxContributorType == TaxContributorType.CompanyAndEmployee )
			{
				m_employeePayrollTax.RelatedField = m_companyPayrollTax.Index;
				m_companyPayrollTax.RelatedField = m_employeePayrollTax.Index;
			}
		}

		public PayrollTax( PayrollSetupWizardModel payrollSetupWizardModel,
						   int companyPayrollFieldIndex, 
						   int employeePayrollFieldIndex)
		{
			m_payrollSetupWizardModel = payrollSetupWizardModel;

			// An index of zero or less means that side is absent, which is why Clone passes 0 for
			// a missing field.
			if( companyPayrollFieldIndex > 0 )
			{
				m_companyPayrollTax = new CompanyPayrollTax( companyPayrollFieldIndex );
			}
			if( employeePayrollFieldIndex > 0 )
			{
				m_employeePayrollTax = new EmployeePayrollTax( employeePayrollFieldIndex );
			}
			if( m_companyPayrollTax != null &&
				m_employeePayrollTax != null )
			{
				// The link must hold in both directions; for example, company 12 and employee 13
				// need employee.RelatedField == 12 and company.RelatedField == 13, or the
				// constructor throws.
				if( m_companyPayrollTax.Index != m_employeePayrollTax.RelatedField ||
					m_employeePayrollTax.Index != m_companyPayrollTax.RelatedField )
				{
					throw new InvalidPayrollTaxException( "Payroll taxes are not internally linked!" );
				}
			}
			// Load throws InvalidOperationException when both indexes were zero or less, so such
			// an object is never returned.
			Load();
		}

        /// <summary>
        /// Name of the Payroll Tax
        /// </summary>
        public virtual string Name
        {
            [DebuggerStepThrough]
            get { return this.m_name; }
            [DebuggerStepThrough]
            set
            {
                // Routes the change through PrePropertySet and PostPropertySet with the old and
                // new values, so the base component is notified around the assignment.
                PrePropertySet( "Name", this.Name, value );
                this.m_name = value;
                PostPropertySet( "Name", value );
            }
        }

        // <summary>
        // PayrollFieldCategory of the Payroll Tax
        // </summary>
        public virtual PayrollFieldCategory PayrollFieldCategory
        {
            [DebuggerStepThrough]
            get { return this.m_payrollFieldCategory; }
            
            [DebuggerStepThrough]
            protected set {this.m_payrollFieldCategory = value;}
        }

        /// <summary>
        /// PayrollTaxType of the Payroll Tax
        /// </summary>
        public virtual PayrollTaxType PayrollTaxType
        {
            [DebuggerStepThrough]
            get { return this.m_payrollTaxType; }

            [DebuggerStepThrough]
            protected set { this.m_payrollTaxType = value; }
        }

        /// <summary>
        /// TaxContributorType of the Payroll Tax
        /// </summary>
        public virtual TaxContributorType TaxContributorType
        {
            [DebuggerStepThrough]
            get { return this.m_taxContributorType; }
            [DebuggerStepThrough]
            set
            {
                PrePropertySet( "TaxContributorType", this.TaxContributorType, value );
                this.m_taxContributorType = value;
                PostPropertySet( "TaxContributorType", value );
            }
        }

        public virtual bool IsCompleted
        {
            [DebuggerStepThrough]
            get { return m_isCompleted; }
            [DebuggerStepThrough]
            set
            {
                PrePropertySet( "IsCompleted", this.IsCompleted, value );
                m_isCompleted = value;
                PostPropertySet( "IsCompleted", value );
            }
        }

        public virtual CompanyPayrollTax CompanyPayrollTax
        {
            [DebuggerStepThrough]
            get { return m_companyPayrollTax; }
        }

        /// <summary>
        /// The entry method for the Company Payroll Tax
        /// </summary>
        public virtual PayrollTaxCalculationType CompanyTaxCalculationType
        {
			[DebuggerStepThrough]
			get { return m_companyTaxCalculationType; }
        }

        public virtual EmployeePayrollTax EmployeePayrollTax
        {
            [DebuggerStepThrough]
            get { return m_employeePayrollTax; }
        }

        /// <summary>
        /// The entry method for the EmployeePayrollTax
        /// </summary>
        public virtual PayrollTaxCalculationType EmployeeTaxCalculationType
        {
            [DebuggerStepThrough]
            get { return m_employeeTaxCalculationType; }
        }

		/// <summary>
		/// Compares name, contributor type, tax type and both calculation types; category and field
		/// indexes are not part of equality.
		/// </summary>
		public override bool Equals( Object obj )
		{
			PayrollTax pt = obj as PayrollTax;
			if( pt == null ||
				m_name != pt.m_name ||
				m_taxContributorType != pt.m_taxContributorType ||
				m_payrollTaxType != pt.m_payrollTaxType ||
				m_companyTaxCalculationType != pt.CompanyTaxCalculationType ||
				m_employeeTaxCalculationType != pt.EmployeeTaxCalculationType )
				return false;
			else
				return true;
		}

		public override Int32 GetHashCode()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// Rebuilds the tax from its field indexes through the second constructor, so the copy
		/// reloads its values with Load rather than copying fields. A tax with no fields passes 0
		/// and 0, and Load then throws.
		/// </summary>
		public override object Clone()
		{
			int companyIdx = 0;
			int employeeIdx = 0;
			if( m_companyPayrollTax != null )
				companyIdx = m_companyPayrollTax.Index;
			if( m_employeePayrollTax != null )
				employeeIdx = m_employeePayrollTax.Index;

			return new PayrollTax( m_payrollSetupWizardModel, companyIdx, employeeIdx );
		}

		public virtual bool Create()
		{
			return true;
		}

		/// <summary>
		/// Fills in the derived state in a fixed order: calculation types first, then name,
		/// category and tax type taken from the employee field, and finally the contributor type.
		/// </summary>
		public virtual bool Load()
		{
			if( m_companyPayrollTax == null && m_employeePayrollTax == null )
			{
				throw new InvalidOperationException("This Payroll Tax does not have payroll fields!");
			}

			if( m_companyPayrollTax != null )
			{
				m_companyTaxCalculationType = PayrollTaxCalculationType.None;
				// Any non-blank formula name makes the side UserDefined; a blank or
				// whitespace-only name leaves it None.
				if( m_companyPayrollTax.FormulaName.Trim() != String.Empty )
					m_companyTaxCalculationType = PayrollTaxCalculationType.UserDefined;
			}

			if( m_employeePayrollTax != null )
			{
				// The employee field takes priority for name, category and tax type when it
				// exists.
				Name = m_employeePayrollTax.PayrollFieldName.Trim();

				m_payrollFieldCategory = m_employeePayrollTax.PayrollFieldCategory;
				m_payrollTaxType = m_employeePayrollTax.PayrollTaxType;

				m_employeeTaxCalculationType = PayrollTaxCalculationType.None;
				if( m_employeePayrollTax.FormulaName.Trim() != String.Empty )
					m_employeeTaxCalculationType = PayrollTaxCalculationType.UserDefined;
			}

			// The company field name is used only while Name is still empty, either because there
			// is no employee field or because its name trimmed to nothing.
			if( Name == String.Empty && m_companyPayrollTax != null )
			{
				Name = m_companyPayrollTax.PayrollFieldName.Trim();
			}

			// EmployeeOnly is the default, which covers the case with only an employee field. For
			// example, company index 5 and employee index 0 reach the CompanyOnly branch, which
			// also takes category and tax type from the company field.
			TaxContributorType = TaxContributorType.EmployeeOnly;
			if( m_companyPayrollTax != null && m_employeePayrollTax != null )
			{
				TaxContributorType = TaxContributorType.CompanyAndEmployee;
			}
			else if( m_companyPayrollTax != null )
			{
				TaxContributorType = TaxContributorType.CompanyOnly;
				m_payrollFieldCategory = m_companyPayrollTax.PayrollFieldCategory;
				m_payrollTaxType = m_companyPayrollTax.PayrollTaxType;
			}

			IsCompleted = true;

			return true;
		}

		/// <summary>
		/// Returns true when at least one field was present and had SaveForLater called on it;
		/// false means the tax had no fields.
		/// </summary>
		public virtual bool SaveForLater( bool singletonsSavedByParent )
		{
			bool success = false;

			if( m_employeePayrollTax != null )
			{
				m_employeePayrollTax.SaveForLater( singletonsSavedByParent );
				success = true;
			}

			if( m_companyPayrollTax != null )
			{
				m_companyPayrollTax.SaveForLater( singletonsSavedByParent );
				success = true;
			}

			return success;
		}

		public virtual void PrepareForSaveForLater(
			TaxInfoDefaults taxinfo,
			ref Boolean stopSave )
		{
		}

		/// <summary>
		/// Same pattern as SaveForLater: employee field first, then company field, returning true
		/// if either existed.
		/// </summary>
		public virtual bool Finish( bool singletonsSavedByParent )
		{
			bool success = false;

			if( m_employeePayrollTax != null )
			{
				m_employeePayrollTax.Finish( singletonsSavedByParent );
				success = true;
			}

			if( m_companyPayrollTax != null )
			{
				m_companyPayrollTax.Finish( singletonsSavedByParent );
				success = true;
			}

			return success;
		}

		/// <summary>
		/// Remove the Payroll fields that are part of this tax
		/// </summary>
		public virtual void Delete( bool singletonsUpdatedByParent )
		{
			// Each field reference is cleared after deletion, so a second call to Delete does
			// nothing.
			if( m_employeePayrollTax != null )
			{
				m_employeePayrollTax.Delete( singletonsUpdatedByParent );
				m_employeePayrollTax = null;
			}
			if( m_companyPayrollTax != null )
			{
				m_companyPayrollTax.Delete( singletonsUpdatedByParent );
				m_companyPayrollTax = null;
			}
		}

		/// <summary>
		/// Produces display text for the contributor type; any value outside the four listed cases
		/// yields an empty string.
		/// </summary>
		public static string TaxContributorTypeToString(TaxContributorType type)
		{
			string s = String.Empty;
			switch( type )
			{
				case TaxContributorType.None:
					s = "N/A";
					break;
				case TaxContributorType.CompanyOnly:
					s = "Company only";
					break;
				case TaxContributorType.EmployeeOnly:
					s = "Employee only";
					break;
				case TaxContributorType.CompanyAndEmployee:
					s = "Company and employee";
					break;
				default:
					break;
			}
			return s;
		}

		public void SetUpDefaultGLAccountForCompletedPayrollTax()
		{
		}

		public void ReservePRFieldForCompletedPayrollTax()
		{
		}

		public void FreePRFieldsForCompletedPayrollTax()
		{
		}

		/// <summary>
		/// Decides which sides carry a secondary SUI tax. The employee flag alone decides the
		/// employee side. The company side counts only when the state is supported and the company
		/// flag is set.
		/// </summary>
		public static TaxContributorType GetSecondarySUIContributor( TaxInfoDefaults taxInfoDefaults )
		{
			TaxContributorType type = TaxContributorType.None;
			// For example, employee true, supported state and company true give
			// CompanyAndEmployee; employee true with an unsupported state gives EmployeeOnly.
			if( taxInfoDefaults.EmployeeTaxInfo.HasSecondarySUI == true )
			{
				if( TaxInfoDefaults.IsStateSupported( taxInfoDefaults.State ) == true &&
					taxInfoDefaults.CompanyTaxInfo.HasSecondarySUI == true )
					type = TaxContributorType.CompanyAndEmployee;
				else
					type = TaxContributorType.EmployeeOnly;
			}
			else
			{
				// Without the employee flag, the result is CompanyOnly when the company side
				// qualifies and otherwise stays None.
				if( TaxInfoDefaults.IsStateSupported( taxInfoDefaults.State ) == true &&
					taxInfoDefaults.CompanyTaxInfo.HasSecondarySUI == true )
					type = TaxContributorType.CompanyOnly;
			}
			return type;
		}
	}
}
