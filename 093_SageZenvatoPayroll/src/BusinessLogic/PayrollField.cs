using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using System.Resources;
using System.Text.RegularExpressions;
using System.ComponentModel;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
	public class PayrollField : ValidatingComponent, IPayrollSetupWizard
	{
		private static Dictionary<string, ReservedName> m_ReservedNames;

		/// <summary>
		/// PayrolField Constructor - provide the index of the field to construct
		/// </summary>
		/// <param name="index">Index of the field in PRDefaults </param>
		public PayrollField(int index)
		{
			Index = index;
			Load();
		}

		/// <summary>
		/// PayrollField Constructor 
		/// It not only provide the index of the field to construct, but find for an existing tax field.
		/// In case not found, find for the first empty field.
		/// </summary>
		/// <param name="payrollFieldCategory">Payroll field category</param>
		/// <param name="payrollTaxType">Payroll tax type</param>
		/// <param name="taxName">Payroll tax name</param>
		/// <param name="isCompanyTax">Company or employee taxes</param>
		public PayrollField
			(PayrollFieldCategory payrollFieldCategory, PayrollTaxType payrollTaxType, string taxName, bool isCompanyTax)
		{
			// Zero is the "not found" value used by every Find method. If no matching and no empty
			// field exists, Index is set to 0, and the Index setter throws
			// IndexOutOfRangeException unless 0 is a valid field index.
			int foundIndex = 0;

			if (isCompanyTax)
			{
				foundIndex = FindExistingOrEmptyCompanyPayrollFieldIndex(payrollFieldCategory, payrollTaxType, taxName);
			}
			else
			{
				foundIndex = FindExistingOrEmptyEmployeePayrollFieldIndex(payrollFieldCategory, payrollTaxType, taxName);
			}

			Index = foundIndex;
			// The description is written straight into the shared PRDefaults singleton, so
			// constructing the object already renames the field. This constructor does not call
			// Load, so no W2 box event is hooked; the W2 box is read directly instead.
			ShowPayrollFieldInW2Box = W2Defaults.GetW2ForPayrollFieldIndex(Index);
			PRDefaults.Instance.Fields[Index].Description = taxName;
			PayrollFieldCategory = payrollFieldCategory;
			PayrollTaxType = payrollTaxType;
		}

		/// <summary>
		/// PayrollField Constructor 
		/// It not only provide the index of the field to construct, but find for an existing field of the category.
		/// In case not found, find for the first empty field.
		/// </summary>
		/// <param name="payrollFieldCategory">Payroll field category</param>
		/// <param name="fieldName">Payroll field name</param>
		/// <param name="isCompanyField">Company or employee fields</param>
		public PayrollField(PayrollFieldCategory payrollFieldCategory, string fieldName, bool isCompanyField)
		{
			int foundIndex = 0;

			if (isCompanyField)
			{
				foundIndex = FindExistingOrEmptyCompanyPayrollFieldIndex(payrollFieldCategory);
			}
			else
			{
				foundIndex = FindExistingOrEmptyEmployeePayrollFieldIndex(payrollFieldCategory);
			}

			// Any existing field of the category is reused, whatever its name; fieldName then
			// overwrites that field's description. Load is not called here either.
			Index = foundIndex;
			ShowPayrollFieldInW2Box = W2Defaults.GetW2ForPayrollFieldIndex(Index);
			PRDefaults.Instance.Fields[Index].Description = fieldName;
			PayrollFieldCategory = payrollFieldCategory;
			PayrollTaxType = PayrollTaxType.Unassigned;
		}

		/// <summary>
		/// PayrollField Constructor 
		/// Finds the payroll field index for the given name amongst employee or company payroll fields list
		/// </summary>
		/// <param name="fieldNameEnabled">Payroll field enabled name</param>
		/// <param name="fieldNameDisabled">Payroll field disabled name</param>
		/// <param name="isCompanyCode">Company or employee payroll field code</param>
		public PayrollField(string fieldNameEnabled, string fieldNameDisabled, bool isCompanyCode)
		{
			int foundIndex = 0;

			if (isCompanyCode)
			{
				foundIndex = FindNamedOrEmptyCompanyPayrollFieldIndex(fieldNameEnabled, fieldNameDisabled);
			}
			else
			{
				foundIndex = FindNamedOrEmptyEmployeePayrollFieldIndex(fieldNameEnabled, fieldNameDisabled);
			}

			Index = foundIndex;
			// The stored description is always replaced by the enabled name, even when the match
			// was found under the disabled name.
			PRDefaults.Instance.Fields[Index].Description = fieldNameEnabled;
			Load();
		}

		/// <summary>
		/// Event handler for when the payroll field does not belong any more in W2Box
		/// It could had been removed or add to a different W2Box 
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments</param>
		private void W2Box_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The property name is expected to be "Box" followed by the box number; Substring(4)
			// drops that prefix, so "Box12" gives 12. Any other name format makes int.Parse throw.
			int oldW2BoxIndex = int.Parse(e.PropertyName.Substring(4));
			int newW2Box = W2Defaults.Instance.W2Box[oldW2BoxIndex];
			// Raised when this field's box is the one that changed (it may have been removed from
			// it) or when the changed box now points at this field.
			if ((oldW2BoxIndex == ShowPayrollFieldInW2Box) || (newW2Box == Index))
			{
				FireW2BoxUpdatedPayrollFieldUsed(new W2BoxUpdatedPayrollFieldUsedArguments(oldW2BoxIndex, newW2Box));
			}
		}

#region Public Properties

		/// <summary>
		/// Payroll field name
		/// </summary>
		public string PayrollFieldName
		{
			get { return PRDefaults.Instance.Fields[Index].Description; }
			set { PRDefaults.Instance.Fields[Index].Description = value; }
		}

		/// <summary>
		/// Field position
		/// 0 - 65534
		/// </summary>
		public int Sequence
		{
			get { return PRDefaults.Instance.Fields[Index].Sequence; }
			set { PRDefaults.Instance.Fields[Index].Sequence = value; }
		}

		/// <summary>
		/// Memo field status
		/// bit 1 set to false indicates field will effect pay
		/// bit 1 set to true indicates that the field is a memo
		/// bit 2 is used by E-Banking Only, and is not considered part of
		/// the History Information 
		/// </summary>
		public bool Memo
		{
			get { return PRDefaults.Instance.Fields[Index].Memo; }
			set { PRDefaults.Instance.Fields[Index].Memo = value; }
		}

		/// <summary>
		/// Category to which this payroll field belongs to
		/// </summary>
		public PayrollFieldCategory PayrollFieldCategory
		{
			get { return ((PayrollFieldCategory) PRDefaults.Instance.Fields[Index].Category); }
			set { PRDefaults.Instance.Fields[Index].Category = ((int) value); }
		}

		/// <summary>
		/// Subcategory for benefit fields (A type defined for the benifit)
		/// </summary>
		public virtual PayrollBenefitType BenefitType
		{
			get { return ((PayrollBenefitType) PRDefaults.Instance.Fields[Index].Subcategory); }
			set { PRDefaults.Instance.Fields[Index].Subcategory = ((int) value); }
		}

		/// <summary>
		/// Subcategory for tax fields (A type defined for the tax)
		/// </summary>
		public virtual PayrollTaxType PayrollTaxType
		{
			get { return ((PayrollTaxType) PRDefaults.Instance.Fields[Index].Subcategory); }
			set { PRDefaults.Instance.Fields[Index].Subcategory = ((int) value); }
		}

		/// <summary>
		/// GL account corresponding with the payroll field
		/// </summary>
		public int Account
		{
			get { return PRDefaults.Instance.Fields[Index].AccountRecordNumber; }
			set { PRDefaults.Instance.Fields[Index].AccountRecordNumber = value; }
		}

		/// <summary>
		/// GL Contra account corresponding with the payroll field
		/// </summary>
		public int ContraAccount
		{
			get { return PRDefaults.Instance.Fields[Index].ContraAccountRecordNumber; }
			set { PRDefaults.Instance.Fields[Index].ContraAccountRecordNumber = value; }
		}

		/// <summary>
		/// Is the payroll field calculatable
		/// </summary>
		public bool Calculateable
		{
			get { return PRDefaults.Instance.Fields[Index].Calculateable; }
			set { PRDefaults.Instance.Fields[Index].Calculateable = value; }
		}

		/// <summary>
		/// Formula associated with the payroll field, if the payroll field is calculatable
		/// </summary>
		public string FormulaName
		{
			get { return PRDefaults.Instance.Fields[Index].CalculationName; }
			set { PRDefaults.Instance.Fields[Index].CalculationName = value; }
		}

		/// <summary>
		/// Default amount for the payroll field
		/// </summary>
		public Currency DefaultAmount
		{
			get { return ((Currency) PRDefaults.Instance.Fields[Index].DefaultAmount); }
			set { PRDefaults.Instance.Fields[Index].DefaultAmount = ((Decimal) value); }
		}

		/// <summary>
		/// - Mask of fields to adjust for gross pay.
		/// 
		/// - Applies to tax calculations, expecially those that are calculated by user-defined tables. 
		/// By setting the Adjust For Gross mask you tell Zenvato Business Accounting that the employee's 
		/// paycheck for this period should include the gross wages plus the value of this payroll field.
		/// For example, if you are using a table to calculate an income tax deduction and you want it to be 
		/// based on the employee's wages plus, for example, the value of a bonus payroll field that is being 
		/// processed for the same pay check, then you must set the Adjust For Gross flag on the bonus tax to 
		/// reference the bonus field in this table. In addition, all fields on which the reference field 
		/// depends, such as Hours and Rate, will be included in the "Adjusted" gross amount used to calculate 
		/// the tax.
		/// </summary>
		public BitSet<PRFieldSetData> FieldsForGross
		{
			get { return PRDefaults.Instance.Fields[Index].FieldsForGross; }
			set { PRDefaults.Instance.Fields[Index].FieldsForGross = value; }
		}

		/// <summary>
		/// Company tax flag
		/// Indicating whether the payroll field relates to company paid federal, state, or local tax
		/// </summary>
		public bool CompanyTax
		{
			get { return PRDefaults.Instance.Fields[Index].Employer; }
			set { PRDefaults.Instance.Fields[Index].Employer = value; }
		}

		/// <summary>
		/// Related employee or employer tax
		/// </summary>
		public int RelatedField
		{
			get { return PRDefaults.Instance.Fields[Index].RelatedField; }
			set { PRDefaults.Instance.Fields[Index].RelatedField = value; }
		}

		/// <summary>
		/// Running balance flag
		/// </summary>
		public bool RunningBalance
		{
			get { return PRDefaults.Instance.Fields[Index].RunningBalance; }
			set { PRDefaults.Instance.Fields[Index].RunningBalance = value; }
		}

		/// <summary>
		/// Field status
		/// </summary>
		public PRStatusTracking Status
		{
			get { return PRDefaults.Instance.Fields[Index].Status; }
			set { PRDefaults.Instance.Fields[Index].Status = value; }
		}

		/// <summary>
		/// Used W2 box index
		/// </summary>
		public int ShowPayrollFieldInW2Box
		{
			get { return m_w2BoxIndex; }
			set { m_w2BoxIndex = value; }
		}

		/// <summary>
		/// The payroll field index (position in PRDefaults.Fields
		/// </summary>
		public int Index
		{
			get { return m_index; }
			protected set
			{
				// Only indexes inside the employee or company ranges are accepted. This guards
				// every property that indexes PRDefaults.Instance.Fields.
				if (!IsValidPayrollFieldIndex(value))
				{
					throw new IndexOutOfRangeException();
				}
				m_index = value;
			}
		}

		/// <summary>
		/// Accessing PRDefaults singleton object
		/// </summary>
		public static PRDefaults PRDefaults
		{
			get { return PRDefaults.Instance; }
		}

		/// <summary>
		/// Accessing W2Defaults singleton object
		/// </summary>
		public static W2Defaults W2Defaults
		{
			get { return W2Defaults.Instance; }
		}

		/// <summary>
		/// Accessing UserTaxTable member variable
		/// </summary>
		public UserTaxTable UserTaxTable
		{
			get
			{
				if (m_userTaxTable == null)
				{
					m_userTaxTable = new Zenvato.BusinessLogic.UserTaxTable();
				}
				return m_userTaxTable;
			}
            set
            {
                m_userTaxTable = value;
            }
		}

		public BindingList<AdjustedGrossItem> AGIListEmployee
		{
			get
			{
				if (m_AGIListEmployee == null)
				{
					m_AGIListEmployee = new BindingList<AdjustedGrossItem>();
				}
				// The getter clears and rebuilds the list from PRDefaults on every read, so items
				// added through the returned list are lost on the next read.
				LoadAdjustedGrossItemList(PayrollSetupWizardUtils.PayrollFieldsEntityType.Employee);
				return m_AGIListEmployee;
			}
			set
			{
				m_AGIListEmployee = value;
			}
		}

		public BindingList<AdjustedGrossItem> AGIListCompany
		{
			get
			{
				if (m_AGIListCompany == null)
				{
					m_AGIListCompany = new BindingList<AdjustedGrossItem>();
				}
				// Rebuilt on every read, the same way as the employee list.
				LoadAdjustedGrossItemList(PayrollSetupWizardUtils.PayrollFieldsEntityType.Company);
				return m_AGIListCompany;
			}
			set
			{
				m_AGIListCompany = value;
			}
		}			

		/// <summary>
		/// In general this property returns the number of custom (user-defined) payroll fields
		/// </summary>
		public static int UsedPayrollFieldCount
		{
			get
			{
				int fieldCount = 0;
				// Counts both the employee and the company ranges in one loop, so it assumes the
				// company range follows the employee range with no gap.
				for (int i = PRDefaults.FirstEmployeeField; i <= PRDefaults.LastCompanyField; i++)
				{
					// An ignore-case compare against String.Empty only matches "" or null.
					// Whitespace-only descriptions are counted as used.
					if (String.Compare(PRDefaults.Instance.Fields[i].Description, String.Empty, true) != 0)
					{
						fieldCount++;
					}
				}
				return fieldCount;
			}
		}
#endregion

#region .Net Object Overrides
		/// <summary>
		/// Compares the current PayrollField to the given object
		/// </summary>
		/// <param name="obj">The object to compare</param>
		/// <returns>Indicates whether the objects are equal</returns>
		public override bool Equals(object obj)
		{
			PayrollField field = obj as PayrollField;

			// Two fields are equal only if they share the same index and W2 box, so comparing the
			// shared PRDefaults record with itself adds nothing once the indexes match.
			if (field == null || Index != field.Index || ShowPayrollFieldInW2Box != field.ShowPayrollFieldInW2Box ||
				!PRDefaults.Instance.Fields[Index].Equals(PRDefaults.Instance.Fields[field.Index]))
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Overridden GetHashCode method
		/// </summary>
		/// <returns>The hash code for this instance.</returns>
		public override int GetHashCode()
		{
			// Returns the base hash, so instances that Equals reports equal can hash differently.
			// Do not use this type as a dictionary key on the strength of Equals.
			return base.GetHashCode();
		}
#endregion

#region Cloneable Interface Methods
		public override object Clone()
		{
			// The clone points at the same shared PRDefaults record, not a copy. Only the W2 box
			// index is per instance. The clone's Load also subscribes to W2Box events again.
			PayrollField clone = new PayrollField(Index);
			clone.ShowPayrollFieldInW2Box = ShowPayrollFieldInW2Box;

			return clone;
		}
#endregion // Cloneable Interface Methods

		/// <summary>
		/// Determine if the payroll field has been used in any employee paychecks
		/// </summary>
		/// <returns>bool</returns>
		public bool IsPRFieldUsed()
		{
			EarnSummPRFldList pdata = new EarnSummPRFldList();
			PropertyFilterGroup filter = new PropertyFilterGroup();
			filter.Combination = PropertyFilterGroup.CombinationOperator.And;

			filter.Operands.Add(new PropertyFilter(PropertyEnums.EarnSummPRFldProperty.PRFldRecNum,
				PropertyFilter.ComparisonOperator.EqualTo, Index));
			// A field counts as used only when some earning summary row for it has a non-zero
			// period amount. Rows holding zero are ignored.
			filter.Operands.Add(new NotEqualFilter(PropertyEnums.EarnSummPRFldProperty.AmountForPeriod, decimal.Zero));

			pdata.Filter = filter;
			return (pdata.Count > 0);
		}

		/// <summary>
		/// Determines if any of the employees have non-zero values the PRField for the current calendar year.
		/// </summary>
		/// <returns>True if one or more employees have a non-zero value for this field in the current calendar year.
		/// Otherwise, returns false.</returns>
		public bool EmployeesHaveNonZeroPRFieldForCurrentYear()
		{
			bool nonZeroPRFieldEmployeesExist = false;
			EmployeeList employees = new EmployeeList();
			// Loads every employee and checks them one by one, stopping at the first hit. The cost
			// grows with the number of employees.
			employees.LoadAll();
			foreach (Employee e in employees)
			{
				if (e.EmployeeHasNonZeroPRFieldForCurrentYear(Index))
				{
					nonZeroPRFieldEmployeesExist = true;
					break;
				}
			}
			return nonZeroPRFieldEmployeesExist;
		}

#region Static functions

#region IndexValues

		/// <summary>
		/// Determine if the Index is a valid employee payroll field Index
		/// </summary>
		/// <returns>bool</returns>
		public static bool IsValidEmployeePayrollFieldIndex(int index)
		{
			return (index >= PRDefaults.FirstEmployeeField && index <= PRDefaults.LastEmployeeField);
		}

		/// <summary>
		/// Determine if the Index is a valid company payroll field Index
		/// </summary>
		/// <returns>bool</returns>
		public static bool IsValidCompanyPayrollFieldIndex(int index)
		{
			return (index >= PRDefaults.FirstCompanyField && index <= PRDefaults.LastCompanyField);
		}

		/// <summary>
		/// Determine if the Index is a valid payroll field index
		/// </summary>
		/// <returns>bool</returns>
		public static bool IsValidPayrollFieldIndex(int index)
		{
			return IsValidEmployeePayrollFieldIndex(index) || IsValidCompanyPayrollFieldIndex(index);
		}
#endregion // IndexValues

#region PayrollFieldProperties
		/// <summary>
		/// Determine whether the payroll field with the given index is populated
		/// </summary>
		/// <param name="index">index of field to check</param>
		/// <returns>True if the field is populated with a name; otherwise, false</returns>
		public static bool IsNamedPayrollField(int index)
		{
			// Throws for any index outside both ranges instead of returning false.
			if (!IsValidPayrollFieldIndex(index))
			{
				throw new IndexOutOfRangeException();
			}
			// This compare is case-sensitive and does not trim, so a description made of spaces
			// counts as named. A null description compares unequal to "" and also counts as named.
			return (String.Compare(PRDefaults.Instance.Fields[index].Description, String.Empty) != 0);
		}

		/// <summary>
		/// Disables the payroll field with the given index
		/// </summary>
		/// <param name="index">index of field to disable</param>
		/// <param name="fieldNameDisabled">name given to the disabled field</param>
		public static void DisablePayrollField(int index, string fieldNameDisabled)
		{
			// No range check is made here. The other settings, such as category and accounts, are
			// left unchanged, so a disabled field keeps its type.
			PRDefaults.Instance.Fields[index].Description = fieldNameDisabled;
			PRDefaults.Instance.Fields[index].Calculateable = false;
			PRDefaults.Instance.Fields[index].CalculationName = String.Empty;
			PRDefaults.Instance.Fields[index].DefaultAmount = decimal.Zero;
		}
#endregion // PayrollFieldProperties

#region TaxFieldUtilities
		/// <summary>
		/// Returns the IW4 index of a user-defined employee payroll field tax by name or an empty employee payroll field.
		/// </summary>
		public static int FindNamedOrEmptyEmployeePayrollFieldIndex(string fieldNameEnabled, string fieldNameDisabled)
		{
			// Order of search: the enabled name, then the disabled name (only if one is given),
			// then the first empty slot. Returns 0 only when every step fails.
			int payrollFieldIndex = FindEmployeePayrollFieldIndex(fieldNameEnabled);
			if (payrollFieldIndex == 0)
			{
				if (!String.IsNullOrEmpty(fieldNameDisabled))
				{
					payrollFieldIndex = FindEmployeePayrollFieldIndex(fieldNameDisabled);
					if (payrollFieldIndex == 0)
					{
						payrollFieldIndex = FindEmptyEmployeePayrollField();
					}
				}
				else
				{
					payrollFieldIndex = FindEmptyEmployeePayrollField();
				}
			}
			return payrollFieldIndex;
		}

		/// <summary>
		/// Returns the index of a 'named' user-defined employee payroll field for the given PayrollFieldCategory, PayrollTaxType, and Tax Name.
		///     Given a PayrollFieldCategory of UnassignedTax or UserDefined only finds the payroll field, if it is named the same as the given Tax Name.
		/// </summary>
		public static int FindExistingEmployeePayrollTaxFieldIndex
			(PayrollFieldCategory payrollFieldCategory, PayrollTaxType payrollTaxType, string taxName)
		{
			for (int i = PRDefaults.FirstEmployeeField; i <= PRDefaults.LastEmployeeField; i++)
			{
				// Both category and subcategory must match. Subcategory holds the tax type here,
				// and the benefit type in other lookups.
				if (PRDefaults.Instance.Fields[i].Category == (int)payrollFieldCategory &&
					PRDefaults.Instance.Fields[i].Subcategory == (int)payrollTaxType)
				{
					// In the case of an unassigned tax or a userdefined tax, we must find a field
					// who has the tax name, and not just one with a type of UserDefined or UnassignedTax.
					if (payrollFieldCategory == PayrollFieldCategory.UnassignedTax
						|| payrollFieldCategory == PayrollFieldCategory.UserDefined)
					{
						// For these two categories many fields can share the category and subtype,
						// so the name must also match. The match trims both names and ignores
						// case, and a null name never matches.
						if (taxName != null && PRDefaults.Instance.Fields[i].Description != null
							&& String.Compare(taxName.Trim(), PRDefaults.Instance.Fields[i].Description.Trim(), true) == 0)
						{
							return i;
						}
					}
					else
					{
						return i;
					}
				}
			}
			// Zero means "not found". Callers rely on 0 never being a valid employee field index.
			return 0;
		}

		/// <summary>
		/// Returns the index of a 'named' user-defined employee payroll field or an empty employee payroll field for the given PayrollFieldCategory, PayrollTaxType, and Tax Name.
		///     Given a PayrollFieldCategory of UnassignedTax or UserDefined only finds the payroll field, if it is named the same as the given Tax Name.
		///		If not, an empty payroll field is returned. 
		/// </summary>
		public static int FindExistingOrEmptyEmployeePayrollFieldIndex
			(PayrollFieldCategory payrollFieldCategory, PayrollTaxType payrollTaxType, string taxName)
		{
			int payrollFieldIndex = FindExistingEmployeePayrollTaxFieldIndex(payrollFieldCategory, payrollTaxType, taxName);
			if (payrollFieldIndex == 0)
			{
				payrollFieldIndex = FindEmptyEmployeePayrollField();
			}
			return payrollFieldIndex;
		}

		/// <summary>
		/// Returns the index of a user-defined employee payroll field or an empty employee payroll field for the given PayrollFieldCategory, PayrollBenefitType
		///	</summary>
		/// <param name="payrollFieldCategory">Payroll Field Category</param>
		/// <param name="benefitType">Payroll Benefit Type</param>
		/// <returns>Index of Employee Payroll Field</returns>
		public static int FindExistingOrEmptyEmployeePayrollFieldIndex
			(PayrollFieldCategory payrollFieldCategory, PayrollBenefitType benefitType)
		{
			int payrollFieldIndex = FindEmployeePayrollFieldIndex(payrollFieldCategory, benefitType);
			if (payrollFieldIndex == 0)
			{
				payrollFieldIndex = FindEmptyEmployeePayrollField();
			}
			return payrollFieldIndex;
		}


		/// <summary>
		/// Returns the user-defined employee payroll field for the given PayrollFieldCategory, PayrollBenefitType
		/// </summary>
		/// <param name="payrollFieldCategory"></param>
		/// <param name="benefitType"></param>
		/// <returns></returns>
		public static PayrollField FindExistingOrEmptyEmployeePayrollField
			(PayrollFieldCategory payrollFieldCategory, PayrollBenefitType benefitType)
		{
			int payrollFieldIndex = PayrollField.FindExistingOrEmptyEmployeePayrollFieldIndex(payrollFieldCategory, benefitType);
			if (payrollFieldIndex != 0)
			{
				return new PayrollField(payrollFieldIndex);
			}
			return null;
		}

		/// <summary>
		/// Finds the index of the employee payroll field associated with the given PayrollFieldCategory if such an
		/// employee payroll field exists
		/// </summary>
		public static int FindExistingEmployeePayrollTaxFieldIndex(PayrollFieldCategory payrollFieldCategory)
		{
			for (int i = PRDefaults.FirstEmployeeField; i <= PRDefaults.LastEmployeeField; i++)
			{
				// Returns the first field of the category, whatever its subcategory or name.
				if (PRDefaults.Instance.Fields[i].Category == (int) payrollFieldCategory)
                {
                    return i;
                }
            }
            return 0;
		}

        /// <summary>
		/// Returns the index of an employee payroll field or an empty employee payroll field for the given PayrollFieldCategory.
		///		If no field of the category exists, an empty payroll field is returned. 
        /// </summary>
        public static int FindExistingOrEmptyEmployeePayrollFieldIndex
			(PayrollFieldCategory payrollFieldCategory)
        {
			int payrollFieldIndex = FindExistingEmployeePayrollTaxFieldIndex(payrollFieldCategory);
			if (payrollFieldIndex == 0)
			{
				payrollFieldIndex = FindEmptyEmployeePayrollField();
			}
            return payrollFieldIndex;
        }

#endregion // EmployeeFieldUtilities

        /// <summary>
        /// Returns the user-defined employee payroll field which has the given enabled or disabled name or an empty employee payroll field.
        /// </summary>
        /// <param name="fieldNameEnabled">The default enabled name for the field.</param>
        /// <param name="fieldNameDisabled">The default disabled name for the field.</param>
        /// <returns>A payroll field whose name is the given enabled name, or the given disabled name, or empty.</returns>
        public static PayrollField FindNamedOrEmptyEmployeePayrollField(string fieldNameEnabled, string fieldNameDisabled)
        {
            int namedOrEmptyFieldIndex = FindNamedOrEmptyEmployeePayrollFieldIndex(fieldNameEnabled, fieldNameDisabled);
            if (namedOrEmptyFieldIndex != 0)
            {
                PayrollField namedOrEmptyField = new PayrollField(namedOrEmptyFieldIndex);
                // Only a freshly taken empty slot has no name. A field found by name keeps its
                // stored description and is not renamed.
                if (String.IsNullOrEmpty(namedOrEmptyField.PayrollFieldName))
                {
                    if (!String.IsNullOrEmpty(fieldNameEnabled))
                    {
                        namedOrEmptyField.PayrollFieldName = fieldNameEnabled;
                    }
                    else if (!String.IsNullOrEmpty(fieldNameDisabled))
                    {
                        namedOrEmptyField.PayrollFieldName = fieldNameDisabled;
                    }
                }
                return namedOrEmptyField;
            }
            return null;
        }

        /// <summary>
        /// Returns the user-defined employee payroll field which has the given name, or an empty employee payroll field.
        /// </summary>
        /// <param name="fieldName">The default name for the field.</param>
        /// <returns>A payroll field whose name is the given name or empty.</returns>
        public static PayrollField FindNamedOrEmptyEmployeePayrollField(string fieldName)
        {
            return FindNamedOrEmptyEmployeePayrollField(fieldName, null);
        }


		/// <summary>
		/// Checks if the given payroll field name is valid. The following rules apply:
		///     * A 2-11 chars long
		///     * The 1st char has to be a letter
		///     * The rest of the chars must be either letters, digits or "_"
		/// </summary>
		public static bool ValidPayrollFieldName(string name)
		{
			bool result = true;
			// Match.Empty is the shared failed-match instance, so this compare is the same as
			// checking Success. The name must be 2 to 11 characters. A null name makes Regex throw
			// ArgumentNullException.
			if (Regex.Match(name,"^[A-Za-z][A-Za-z0-9_]{1,10}$") == Match.Empty)
			{
				result = false;
			}
			return result;
		}
#endregion // Static functions

#region Payroll Field methods
		/// <summary>
		/// This method clears all the listed below properties of PRDefaultFields, for the given 
		/// payroll field index
		///		Description
		///		Calculateable flag
		///		Calculation name
		///		Default Employee Amount
		///		RelatedField
		///		RunningBalance
		///		CompanyTax
		///		Category/Subcategory to NotAssigned
		///		GL accounts
		///		Memo flag
		///		W2 box index
		///		(Calls DisablePayrollField)
		///		PayrollFieldName
		///		Calls ClearAdjustBitMap method
		///	Finally it calls the PRDefaults to reorder the fields
		/// </summary>
		public void Clear()
		{
			// Passing an empty name blanks the description and the calculation fields first. The
			// steps below then reset the rest.
			DisablePayrollField(Index, string.Empty);
			PayrollFieldName = string.Empty;
			Account = 0;
			ContraAccount = 0;
			Memo = false;
			RunningBalance = false;
			CompanyTax = false;
			BenefitType = PayrollBenefitType.Unassigned;
			FormulaName = string.Empty;
			PayrollFieldCategory = PayrollFieldCategory.NotAssigned;
			BenefitType = PayrollBenefitType.Unassigned;
			Status = PRStatusTracking.Ready;
			RelatedField = 0;
			// This only clears this field's own adjust-for-gross mask. Other fields that include
			// this one keep their bits; ClearAndRemoveFromAllCalculations removes those.
			ClearAdjustBitMap();
			// The W2 box link is dropped in W2Defaults itself, and ShowPayrollFieldInW2Box on this
			// object is reset too, so a later SaveForLater does not restore it.
			W2Defaults.ResetW2ForPayrollFieldIndex(Index);
			ShowPayrollFieldInW2Box = -1;
			// Run last. It may reorder the sequences, so do not rely on Sequence values read
			// before Clear.
			PRDefaults.Instance.CompactFieldOrder();
		}

		/// <summary>
		/// This method call the Clear method (previous method)
		/// and calls the private member function ClearThisFieldFromAllOtherFieldsBitMap 
		/// </summary>
		public void ClearAndRemoveFromAllCalculations()
		{
			// The other fields' masks are cleared while Index still refers to this field. Clear
			// comes second so the clearing is fully done before the field is reset.
			ClearThisFieldFromAllOtherFieldsBitMap();
			Clear();
		}

		/// <summary>
		/// This methods just clears the FieldsForGross bitmap, setting everything to false
		/// </summary>
		public void ClearAdjustBitMap()
		{
			PRDefaults.Instance.Fields[Index].FieldsForGross.ClearAll();
		}

		/// <summary>
		/// Iterates over all the payroll fields and for each one
		/// calls SetAdjustedBitForPayrollField which clears the element 
		/// in the adjusted bit map corresponding to current object 
		/// </summary>
		public void ClearThisFieldFromAllOtherFieldsBitMap()
		{
			DefaultPayrollFieldList fields = PRDefaults.Instance.Fields;
			// Starts at 1 and runs to fields.Count - 1, covering every record, including ones
			// outside the employee and company ranges.
			for (int otherPayrollFieldIndex = 1; otherPayrollFieldIndex < fields.Count; otherPayrollFieldIndex++)
			{
				PRDefaults.Instance.SetAdjustedBitForPayrollField(otherPayrollFieldIndex, Index, false);
			}
		}

		/// <summary>
		/// This methods search in both company and employee fields a payroll field with the same 
		/// name, and once found sets the SetAdjustedBitForPayrollField with true
		/// </summary>
		/// <param name="includeInThisFieldsCalc">Property FieldsForGross to include the calculatable field</param>
		public void IncludeInAdjustBitMap(string includeInThisFieldsCalc)
		{
			// Employee fields are searched before company fields, so if the same name exists in
			// both, the employee field wins.
			int otherFieldIndex = FindEmployeePayrollFieldIndex(includeInThisFieldsCalc);
			if (otherFieldIndex == 0)
			{
				otherFieldIndex = FindCompanyPayrollFieldIndex(includeInThisFieldsCalc);
			}
			if (otherFieldIndex > 0)
			{
				// Argument order: the first index is the field whose mask changes, the second is
				// the bit set in it. Here the named field is added to this field's mask.
				PRDefaults.Instance.SetAdjustedBitForPayrollField(Index, otherFieldIndex, true);
			}
		}

		/// <summary>
		/// This methods search in both company and employee fields a payroll field of the same given type 
		/// (PayrollFieldCategory payrollFieldCategory, PayrollTaxType payrollTaxType, and tax name),
		/// and once found sets SetAdjustedBitForPayrollField with true
		/// </summary>
		/// <param name="payrollFieldCategory">FieldsForGross property where the tax is added for calculations</param>
		public void IncludeInAdjustBitMap
			(PayrollFieldCategory payrollFieldCategory, PayrollTaxType payrollTaxType, string taxName)
		{
			int otherFieldIndex = FindExistingEmployeePayrollTaxFieldIndex(payrollFieldCategory, payrollTaxType, taxName);
			if (otherFieldIndex == 0)
			{
				otherFieldIndex = FindExistingCompanyPayrollTaxFieldIndex(payrollFieldCategory, payrollTaxType, taxName);
			}
			if (otherFieldIndex > 0)
			{
				PRDefaults.Instance.SetAdjustedBitForPayrollField(Index, otherFieldIndex, true);
			}
		}

		/// <summary>
		/// In contrast to the previous methods that starts with the other payroll field name's,
		/// starts with the current object name, searching in both company and employee fields,
		/// searching by the given name till it finds a payroll field with the same name, and when
		/// it gets the index calls the SetAdjustedBitForPayrollField with the include parameter
		/// </summary>
		/// <param name="payrollFiedlName">FieldsForGross property where the current object is
		/// going to be added/excluded for the calculations of the other payroll fields name's</param>
		/// <param name="include">Boolean parameter that tells if the current object should be 
		/// included or excluded of the FieldsForGross property of the other payroll field</param>
		public void IncludeCurrentFieldinAdjustBitMapOf(string payrollFiedlName, bool include)
		{
			int otherFieldIndex = FindEmployeePayrollFieldIndex(payrollFiedlName);
			if (otherFieldIndex == 0)
			{
				otherFieldIndex = FindCompanyPayrollFieldIndex(payrollFiedlName);
			}
			if (otherFieldIndex > 0)
			{
				// The order is reversed from IncludeInAdjustBitMap: this field's bit is changed
				// inside the other field's mask.
				PRDefaults.Instance.SetAdjustedBitForPayrollField(otherFieldIndex, Index, include);
			}
		}

		/// <summary>
		/// In contrast with the previous one method, make the search by the given 
		/// category and subcategory
		/// </summary>
		/// <param name="employee">if the payroll field is employee</param>
		/// <param name="category">Payroll field category</param>
		/// <param name="subcategory">Payroll field subcategory</param>
		/// <param name="include">if the payroll field should be included</param>
		public void IncludeCurrentFieldinAdjustBitMapOf
			(bool employee, int category, int subcategory, bool include)
		{
			int otherFieldIndex = 0;
			if (employee)
			{
				// The subcategory int is cast to PayrollBenefitType even for tax fields. Only the
				// numeric value is compared, so the cast does not change the match.
				otherFieldIndex = FindEmployeePayrollFieldIndex
					((PayrollFieldCategory) category, (PayrollBenefitType) subcategory);
			}
			else
			{
				otherFieldIndex = FindCompanyPayrollFieldIndex
					((PayrollFieldCategory) category, (PayrollBenefitType) subcategory);
			}
			if (otherFieldIndex > 0)
			{
				PRDefaults.Instance.SetAdjustedBitForPayrollField(otherFieldIndex, Index, include);
			}
		}

		/// <summary>
		/// Same than the IncludeInAdjustBitMap method, only with a "false" include flag.
		/// </summary>
		/// <param name="excludeFromThisFieldsCalc"></param>
		public void ExcludeAdjustBitMap(string excludeFromThisFieldsCalc)
		{
			int otherFieldIndex = FindEmployeePayrollFieldIndex(excludeFromThisFieldsCalc);
			if (otherFieldIndex == 0)
			{
				otherFieldIndex = FindCompanyPayrollFieldIndex(excludeFromThisFieldsCalc);
			}
			if (otherFieldIndex > 0)
			{
				PRDefaults.Instance.SetAdjustedBitForPayrollField(Index, otherFieldIndex, false);
			}
		}

		/// <summary>
		/// This method load the employee or company AGI list depending on the parameter given
		/// </summary>
		/// <param name="payrollFieldType">Determines what kind of AGI list should be load</param>
		private void LoadAdjustedGrossItemList(PayrollSetupWizardUtils.PayrollFieldsEntityType payrollFieldType)
		{
			int iBegin = 0;
			int iEnd = 0;
			BindingList<AdjustedGrossItem> aGIList = new BindingList<AdjustedGrossItem>();
			switch (payrollFieldType)
			{
				case PayrollSetupWizardUtils.PayrollFieldsEntityType.Employee:
					// Uses the backing field directly. It must already be created, so only call
					// this after the property getter has done so. An entity type other than the
					// two listed leaves aGIList as a new empty list with an empty range.
					aGIList = m_AGIListEmployee;
					iBegin = PRDefaults.FirstEmployeeField;
					iEnd = PRDefaults.LastEmployeeField;
					break;
				case PayrollSetupWizardUtils.PayrollFieldsEntityType.Company:
					aGIList = m_AGIListCompany;
					iBegin = PRDefaults.FirstCompanyField;
					iEnd = PRDefaults.LastCompanyField;
					break;
			}

			aGIList.Clear();
			for (; iBegin <= iEnd; iBegin++)
			{
				AdjustedGrossItem newItem = new AdjustedGrossItem(iBegin, this);
				// Empty slots and this field itself are left out. Other fields that share this
				// field's name are also left out.
				if ((newItem.PayrollFieldName != String.Empty) && (newItem.PayrollFieldName != this.PayrollFieldName))
				{
					aGIList.Add(newItem);
				}
			}
		}

#endregion // Payroll Field methods

#region Payroll Field Indexes utilities

		/// <summary>
		/// Find the index of the field in the current employee category list
		/// </summary>
		public static int FindEmployeePayrollFieldIndex(string fieldName)
		{
			for (int i = PRDefaults.FirstEmployeeField; i <= PRDefaults.LastEmployeeField; i++)
			{
				// Ignores case and does not trim. A null fieldName matches only a null
				// description, and "" matches an empty slot.
				if (string.Compare(PRDefaults.Instance.Fields[i].Description, fieldName, true) == 0)
				{
					return i;
				}
			}
			return 0;
		}

		/// <summary>
		/// Find the index of the payroll field with the given category and subcategory
		/// </summary>
		public static int FindEmployeePayrollFieldIndex(PayrollFieldCategory category, PayrollBenefitType subcategory)
		{
			for (int i = PRDefaults.FirstEmployeeField; i <= PRDefaults.LastEmployeeField; i++)
			{
				if (PRDefaults.Instance.Fields[i].Category == (int) category &&
					PRDefaults.Instance.Fields[i].Subcategory == (int) subcategory)
				{
					return i;
				}
			}
			return 0;
		}

		/// <summary>
		/// Find a Payroll Field object by name in the current employee category list.
		/// </summary>
		public static PayrollField FindEmployeePayrollField(string fieldName)
		{
			PayrollField field = null;
			int fieldIndex = FindEmployeePayrollFieldIndex(fieldName);
			if (fieldIndex != 0)
			{
				field = new PayrollField(fieldIndex);
			}
			return field;
		}

		/// <summary>
		/// Find a Payroll Field object by name in the current company category list.
		/// </summary>
		public static PayrollField FindCompanyPayrollField(string fieldName)
		{
			PayrollField field = null;
			int fieldIndex = FindCompanyPayrollFieldIndex(fieldName);
			if (fieldIndex != 0)
			{
				field = new PayrollField(fieldIndex);
			}
			return field;
		}

		/// <summary>
		/// Find a Payroll Field object by name in the current employee category list.
		/// </summary>
		public static bool EmployeePayrollFieldExists(string fieldName)
		{
			for (int i = PRDefaults.FirstEmployeeField; i <= PRDefaults.LastEmployeeField; i++)
			{
				if (string.Compare(PRDefaults.Instance.Fields[i].Description, fieldName, true) == 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Find a Payroll Field object by name in the current company category list.
		/// </summary>
		public static bool CompanyPayrollFieldExists(string fieldName)
		{
			for (int i = PRDefaults.FirstCompanyField; i <= PRDefaults.LastCompanyField; i++)
			{
				if (string.Compare(PRDefaults.Instance.Fields[i].Description, fieldName, true) == 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Looks up the employee payroll field and company payroll field which correspond to the given
		/// field name, taking into account the SUUI/FUTA dual fields. Also determines whether the payroll
		/// field information exists.
		/// </summary>
		/// <param name="unqualifiedFieldName">The unqualified field name, i.e. SUI not SUIC</param>
		/// <param name="planContrType">Payroll field deduction type (paid by employee or company)</param>
		/// <param name="compIndex">Index of the company payroll field found</param>
		/// <param name="empIndex">Index of the employee payroll field found</param>
		/// <returns>True if everything checks out, i.e. the fields exist;otherwise, false</returns>
		public static bool UnqualifiedPayrollFieldExists
			(string unqualifiedFieldName, ref PlanContributorType planContrType, ref int compIndex, ref int empIndex)
		{
			// A null name passes this check; it compares as not equal to "". Whitespace passes
			// too.
			if (String.Compare(unqualifiedFieldName, String.Empty) == 0)
			{
				throw new InvalidOperationException("Invalid name! Field should not be empty!");
			}

			bool found = false;
			// The suffixed company name is searched only when the plain name finds no company
			// field. The employee search always uses the plain name.
			string qualifiedFieldName = PayrollSetupWizardUtils.AddCompanySuffix(unqualifiedFieldName);

			// Is there a company field with this name? (plan supplies the contribution)
			compIndex = FindCompanyPayrollFieldIndex(unqualifiedFieldName);
			if (compIndex == 0)
			{
				compIndex = FindCompanyPayrollFieldIndex(qualifiedFieldName);
			}
				
			// Is there an employee field with this name? (employee contributes a deduction)
			empIndex = FindEmployeePayrollFieldIndex(unqualifiedFieldName);

			// Is there both a company field and an employee field? (dual)
			if (empIndex > 0 && PRDefaults.Instance.Fields[empIndex].Status == PRStatusTracking.Defined
			&& compIndex > 0 && PRDefaults.Instance.Fields[compIndex].Status == PRStatusTracking.Defined)
			{
				found = true;
				planContrType = PlanContributorType.Dual;
			}
			// Only a company field exists?
			else if (compIndex > 0 && PRDefaults.Instance.Fields[compIndex].Status == PRStatusTracking.Defined)
			{
				found = true;
				planContrType = PlanContributorType.Plan;
			}
			// Only an employee field exists?
			else if (empIndex > 0 && PRDefaults.Instance.Fields[empIndex].Status == PRStatusTracking.Defined)
			{
				found = true;
				planContrType = PlanContributorType.Employee;
			}

			return found;
		}

		/// <summary>
		/// Looks up the employee payroll field and company payroll field which correspond to the given
		/// category/subcategory values, taking into account the SUUI/FUTA dual fields. Also
		/// determines whether the payroll field information exists.
		/// </summary>
		/// <param name="category">The PayrollFieldCategory of the unqualified field</param>
		/// <param name="subcategory">The PayrollBenefitType of the unqualified field</param>
		/// <param name="planContrType">Payroll field deduction type (paid by employee or company)</param>
		/// <param name="compIndex">Index of the company payroll field found</param>
		/// <param name="empIndex">Index of the employee payroll field found</param>
		/// <returns>True if everything checks out, i.e. the fields exist; otherwise, false</returns>
		public static bool UnqualifiedPayrollFieldExists(PayrollFieldCategory category, PayrollBenefitType subcategory,
			ref PlanContributorType planContrType, ref int compIndex, ref int empIndex)
		{
			bool found = false;

			// Is there a company field with this name? (plan supplies the contribution)
			compIndex = FindCompanyPayrollFieldIndex(category, subcategory);

			// Is there an employee field with this name? (employee contributes a deduction)
			empIndex = FindEmployeePayrollFieldIndex(category, subcategory);

			// Is there both a company field and an employee field? (dual)
			if (empIndex > 0 && PRDefaults.Instance.Fields[empIndex].Status == PRStatusTracking.Defined
			&& compIndex > 0 && PRDefaults.Instance.Fields[compIndex].Status == PRStatusTracking.Defined)
			{
				found = true;
				planContrType = PlanContributorType.Dual;
			}
			// Only a company field exists?
			else if (compIndex > 0 && PRDefaults.Instance.Fields[compIndex].Status == PRStatusTracking.Defined)
			{
				found = true;
				planContrType = PlanContributorType.Plan;
			}
			// Only an employee field exists?
			else if (empIndex > 0 && PRDefaults.Instance.Fields[empIndex].Status == PRStatusTracking.Defined)
			{
				found = true;
				planContrType = PlanContributorType.Employee;
			}

			return found;
		}

		/// <summary>
		/// Looks up the employee payroll field and company payroll field which correspond to the given
		/// field name, taking into account the SUUI/FUTA dual fields. Also determines whether the payroll
		/// field information exists.
		/// </summary>
		/// <param name="unqualifiedFieldName">The unqualified field name, i.e. SUI not SUIC</param>
		/// <param name="planContrType">Payroll field deduction type (paid by employee or company)</param>
		/// <param name="compPayField">PayrollField object for company payroll field found</param>
		/// <param name="empPayField">PayrollField object for employee payroll field found</param>
		/// <returns>True if everything checks out, i.e. the fields exist;otherwise, false</returns>
		public static bool GetPayrollFieldsFromUnqualifiedName(string unqualifiedFieldName,
			ref PlanContributorType planContrType, ref PayrollField compPayField, ref PayrollField empPayField)
		{
			int compIndex = 0;
			int empIndex = 0;

			bool found = UnqualifiedPayrollFieldExists
				(unqualifiedFieldName, ref planContrType, ref compIndex, ref empIndex);

			// Fields are built from any found index, even when found is false because their Status
			// is not Defined.
			if (compIndex > 0)
			{
				compPayField = new PayrollField(compIndex);
			}
			if (empIndex > 0)
			{
				empPayField = new PayrollField(empIndex);
			}

			return found;
		}

		/// <summary>
		/// Looks up the employee payroll field and company payroll field which correspond to the given
		/// field name, taking into account the SUUI/FUTA dual fields. Also determines whether the payroll
		/// field information exists.
		/// </summary>
		/// <param name="category">PayrollFieldCategory of the field</param>
		/// <param name="subcategory">PayrollBenefitType of the field</param>
		/// <param name="planContrType">Payroll field deduction type (paid by employee or company)</param>
		/// <param name="compPayField">PayrollField object for company payroll field found</param>
		/// <param name="empPayField">PayrollField object for employee payroll field found</param>
		/// <returns>True if everything checks out, i.e. the fields exist; otherwise, false</returns>
		public static bool GetPayrollFieldsFromCatSubcat(PayrollFieldCategory category, PayrollBenefitType subcategory,
			ref PlanContributorType planContrType, ref PayrollField compPayField, ref PayrollField empPayField)
		{
			int compIndex = 0;
			int empIndex = 0;

			bool found = UnqualifiedPayrollFieldExists(category, subcategory, ref planContrType, 
				ref compIndex, ref empIndex);

			if (compIndex > 0)
			{
				compPayField = new PayrollField(compIndex);
			}
			if (empIndex > 0)
			{
				empPayField = new PayrollField(empIndex);
			}

			return found;
		}

		/// <summary>
		/// Find the first user-defined employee payroll field that is empty
		/// </summary>
		public static int FindEmptyEmployeePayrollField()
		{
			for (int i = PRDefaults.FirstEmployeeField; i <= PRDefaults.LastEmployeeField; i++)
			{
				// Only a description of "" or null counts as empty. Disabled fields keep their
				// disabled name and are never reused here.
				if (string.Compare(PRDefaults.Instance.Fields[i].Description, String.Empty, true) == 0)
				{
					return i;
				}
			}
			return 0;
		}

		/// <summary>
		/// Returns the user-defined company payroll field which has the given enabled or disabled name or an empty company payroll field.
		/// </summary>
		/// <param name="fieldNameEnabled">The default enabled name for the field.</param>
		/// <param name="fieldNameDisabled">The default disabled name for the field.</param>
		/// <returns>A payroll field whose name is the given enabled name, or the given disabled name or empty.</returns>
		public static int FindNamedOrEmptyCompanyPayrollFieldIndex(string fieldNameEnabled, string fieldNameDisabled)
		{
			int payrollFieldIndex = FindCompanyPayrollFieldIndex(fieldNameEnabled);
			if (payrollFieldIndex == 0)
			{
				if (!String.IsNullOrEmpty(fieldNameDisabled))
				{
					payrollFieldIndex = FindCompanyPayrollFieldIndex(fieldNameDisabled);
					if (payrollFieldIndex == 0)
					{
						payrollFieldIndex = FindEmptyCompanyPayrollField();
					}
				}
				else
				{
					payrollFieldIndex = FindEmptyCompanyPayrollField();
				}
			}
			return payrollFieldIndex;
		}

		/// <summary>
		/// Returns the index of a 'named' user-defined company payroll field for the given PayrollFieldCategory, PayrollTaxType, and Tax Name.
		///     Given a PayrollFieldCategory of UnassignedTax or UserDefined only finds the payroll field, if it is named the same as the given Tax Name.
		/// </summary>
		public static int FindExistingCompanyPayrollTaxFieldIndex
			(PayrollFieldCategory payrollFieldCategory, PayrollTaxType payrollTaxType, string taxName)
		{
			for (int i = PRDefaults.FirstCompanyField; i <= PRDefaults.LastCompanyField; i++)
			{
				if (PRDefaults.Instance.Fields[i].Category == (int)payrollFieldCategory &&
					PRDefaults.Instance.Fields[i].Subcategory == (int)payrollTaxType)
				{
					// In the case of an unassigned tax or a userdefined tax, we must find a field
					// who has the tax name, and not just one with a type of UserDefined or UnassignedTax.
					if (payrollFieldCategory == PayrollFieldCategory.UnassignedTax
						|| payrollFieldCategory == PayrollFieldCategory.UserDefined)
					{
						if (taxName != null && PRDefaults.Instance.Fields[i].Description != null
							&& String.Compare(taxName.Trim(), PRDefaults.Instance.Fields[i].Description.Trim(), true) == 0)
						{
							return i;
						}
					}
					else
					{
						return i;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Returns the index of a 'named' user-defined company payroll field or an empty company payroll field for the given PayrollFieldCategory, PayrollTaxType, and Tax Name.
		///     Given a PayrollFieldCategory of UnassignedTax or UserDefined only finds the payroll field, if it is named the same as the given Tax Name.
		///		If not, an empty payroll field is returned. 
		/// </summary>
		public static int FindExistingOrEmptyCompanyPayrollFieldIndex
			(PayrollFieldCategory payrollFieldCategory, PayrollTaxType payrollTaxType, string taxName)
		{
			int payrollFieldIndex = FindExistingCompanyPayrollTaxFieldIndex(payrollFieldCategory, payrollTaxType, taxName);
			if (payrollFieldIndex == 0)
			{
				payrollFieldIndex = FindEmptyCompanyPayrollField();
			}
			return payrollFieldIndex;
		}

		/// <summary>
		/// Returns the user-defined company payroll field for the given PayrollFieldCategory, PayrollBenefitType
		/// </summary>
		/// <param name="payrollFieldCategory"></param>
		/// <param name="benefitType"></param>
		/// <returns></returns>
		public static PayrollField FindExistingOrEmptyCompanyPayrollField
			(PayrollFieldCategory payrollFieldCategory, PayrollBenefitType benefitType)
		{
			// The benefit-type search runs directly here, while the employee version goes through
			// FindExistingOrEmptyEmployeePayrollFieldIndex. Both follow the same search order.
			int payrollFieldIndex = PayrollField.FindCompanyPayrollFieldIndex(payrollFieldCategory, benefitType);
			if (payrollFieldIndex == 0)
			{
				payrollFieldIndex = FindEmptyCompanyPayrollField();
			}

			if (payrollFieldIndex != 0)
			{
				return new PayrollField(payrollFieldIndex);
			}

			return null;
		}

		/// <summary>
		/// Find the index of the payroll field in the company list with the given category;
		/// in case none is found returns zero.
		/// </summary>
		public static int FindExistingCompanyPayrollTaxFieldIndex(PayrollFieldCategory payrollFieldCategory)
		{
			for (int i = PRDefaults.FirstCompanyField; i <= PRDefaults.LastCompanyField; i++)
			{
				if (PRDefaults.Instance.Fields[i].Category == (int) payrollFieldCategory)
                {
                    return i;
                }
            }
            return 0;
		}

        /// <summary>
		/// Returns the index of a company payroll field or an empty company payroll field for the given PayrollFieldCategory.
		///		If no field of the category exists, an empty payroll field is returned. 
        /// </summary>
        public static int FindExistingOrEmptyCompanyPayrollFieldIndex
			(PayrollFieldCategory payrollFieldCategory)
        {
			int payrollFieldIndex = FindExistingCompanyPayrollTaxFieldIndex(payrollFieldCategory);
			if (payrollFieldIndex == 0)
			{
				payrollFieldIndex = FindEmptyCompanyPayrollField();
			}
            return payrollFieldIndex;
        }

		/// <summary>
		/// Returns the user-defined company payroll field which has the given name, or an empty company payroll field.
		/// </summary>
		/// <param name="fieldNameEnabled">The field's default enabled name.</param>
		/// <param name="fieldNameDisabled">The field's default disabled name.</param>
		/// <returns>A payroll field whose default name is the given or empty.</returns>
		public static PayrollField FindNamedOrEmptyCompanyPayrollField(string fieldNameEnabled, string fieldNameDisabled)
		{
			int namedOrEmptyFieldIndex = FindNamedOrEmptyCompanyPayrollFieldIndex(fieldNameEnabled, fieldNameDisabled);
			if (namedOrEmptyFieldIndex != 0)
			{
				PayrollField namedOrEmptyField =  new PayrollField(namedOrEmptyFieldIndex);
				if (String.IsNullOrEmpty(namedOrEmptyField.PayrollFieldName))
				{
					if (!String.IsNullOrEmpty(fieldNameEnabled))
					{
						namedOrEmptyField.PayrollFieldName = fieldNameEnabled;
					}
					else if (!String.IsNullOrEmpty(fieldNameDisabled))
					{
						namedOrEmptyField.PayrollFieldName = fieldNameDisabled;
					}
				}
				return namedOrEmptyField;
			}
			return null;
		}

		/// <summary>
		/// Find the first user-defined company payroll field that is empty.
		/// </summary>
		public static int FindEmptyCompanyPayrollField()
		{
			for (int i = PRDefaults.FirstCompanyField; i <= PRDefaults.LastCompanyField; i++)
			{
				if ((String.Compare(PRDefaults.Instance.Fields[i].Description, String.Empty, true) == 0))
				{
					return i;
				}
			}
			return 0;
		}

		public static int FindCompanyPayrollFieldIndex(string fieldName)
		{
			for (int i = PRDefaults.FirstCompanyField; i <= PRDefaults.LastCompanyField; i++)
			{
				if (string.Compare(PRDefaults.Instance.Fields[i].Description, fieldName, true) == 0)
				{
					return i;
				}
			}
			return 0;
		}

		public static int FindCompanyPayrollFieldIndex(PayrollFieldCategory category, PayrollBenefitType subcategory)
		{
			for (int i = PRDefaults.FirstCompanyField; i <= PRDefaults.LastCompanyField; i++)
			{
				if (PRDefaults.Instance.Fields[i].Category == (int) category && 
					PRDefaults.Instance.Fields[i].Subcategory == (int) subcategory)
				{
					return i;
				}
			}
			return 0;
		}

#endregion // PayrollFieldIndexUtilities

#region ExtendOrCustomizeClassMethods

		public virtual bool Create()
		{
			return true;
		}

		public virtual bool Load()
		{
			ShowPayrollFieldInW2Box = W2Defaults.GetW2ForPayrollFieldIndex(Index);
			// Every Load subscribes to the W2Box singleton's PropertyChanged and nothing shown
			// unsubscribes. Calling Load twice on one instance fires the handler twice, and each
			// instance stays reachable from the singleton.
			W2Defaults.Instance.W2Box.PropertyChanged += new PropertyChangedEventHandler(W2Box_PropertyChanged);
			return true;            
		}

		/// <summary>
		/// Stores the W2 box of the field and, unless the parent saves them, saves PRDefaults and W2Defaults
		/// (a simple save, not a full save/end of changes)
		/// </summary>
		/// <param name="singletonsSavedByParent"></param>
		/// <returns></returns>
		public virtual bool SaveForLater(bool singletonsSavedByParent)
		{
			// Writes this object's cached box index back to W2Defaults. A value of -1 means no
			// box, as set by the field's default.
			W2Defaults.SetW2ForPayrollFieldIndex(ShowPayrollFieldInW2Box, Index);
			// When a parent saves both singletons, it must do so after this call, or the change
			// stays only in memory.
			if (!singletonsSavedByParent)
			{
				PRDefaults.Instance.Save();
				W2Defaults.Instance.Save();
			}
			return true;
		}

		public virtual bool Finish(bool singletonsSavedByParent)
		{
			return SaveForLater(singletonsSavedByParent);
		}

		public virtual void Delete(bool singletonsUpdatedByParent)
		{
			// The field's data stays in PRDefaults; only its W2 box link is removed. Clear empties
			// the field itself.
			W2Defaults.ResetW2ForPayrollFieldIndex(Index);
			if (!singletonsUpdatedByParent)
			{
				PRDefaults.Instance.Save();
				W2Defaults.Instance.Save();
			}
		}

		public virtual void UpdatePayrollField
			(string payrollFieldName, PayrollFieldCategory payrollFieldCategory, UInt32 glAccount,
			bool calculateable, string formulaName, Currency defaultAmount, bool memo,
			bool runningBalance, bool isCompanyTax, UInt32 glContraAccout, W2BoxIndex W2Box, PRStatusTracking status)
		{
			PayrollFieldName = payrollFieldName;
			PayrollFieldCategory = payrollFieldCategory;
			BenefitType = PayrollBenefitType.Unassigned;
			Account = (int) glAccount;
			Calculateable = calculateable;
			// A formula name is stored only when the field is calculated, so a stale name never
			// sits on a field that is not calculated.
			if (calculateable)
			{
				FormulaName = formulaName;
			}
			else
			{
				FormulaName = string.Empty;
			}
			DefaultAmount = defaultAmount;
			Memo = memo;
			RunningBalance = runningBalance;
			CompanyTax = isCompanyTax;
			ContraAccount = (int) glContraAccout;
			// This only updates the cached index. W2Defaults changes on SaveForLater or Finish.
			ShowPayrollFieldInW2Box = (int) W2Box;
			Status = status;
		}

		public virtual void PrepareForSaveForLater(TaxInfoDefaults taxinfo, ref bool stopSave)
		{
		}
		public virtual string LoadFormula(string defaultFormulaName, string stateAbbreviation)
		{
			string stringFormula = null;
			// Years are UInt32. If the current year were 0, currentYear - 1 would wrap to
			// UInt32.MaxValue instead of going negative.
			UInt32 currentYear = GLPeriods.Instance.YearOfCurrentPeriod;
			string baseFormulaName = defaultFormulaName;
			// The field's own formula name takes priority over the default; the default is used
			// only when the stored name is blank. A null stored name makes Trim throw.
			if (FormulaName.Trim() != String.Empty)
			{
				baseFormulaName = FormulaName.Trim();
			}

			// Find current year's formula for the field:
			string stateFormulaName = baseFormulaName;
			if (!String.IsNullOrEmpty(stateAbbreviation))
			{
				// The state prefix applies to every lookup below. Names without the prefix are
				// never tried as a fallback.
				stateFormulaName = PayrollSetupWizardUtils.PrefixStringWithState(stateAbbreviation, baseFormulaName);
			}

			// User-Defined
			stringFormula = UserTaxTable.GetFormulaStringByName(stateFormulaName, currentYear);

			// Zenvato Tax Tables (current year)
			if (stringFormula == null)
			{
				stringFormula = ZenvatoTaxTable.GetFormulaStringByName(stateFormulaName, currentYear);
			}

			// User-Defined (previous year)
			if (stringFormula == null)
			{
				stringFormula = UserTaxTable.GetFormulaStringByName(stateFormulaName, currentYear - 1);
			}

			// Zenvato Tax Tables (previous year)
			if (stringFormula == null)
			{
				stringFormula = ZenvatoTaxTable.GetFormulaStringByName(stateFormulaName, currentYear - 1);
			}

			return stringFormula;
		}

		public virtual string LoadFormula(string defaultFormulaName)
		{
			return LoadFormula(defaultFormulaName, String.Empty);
		}

		public virtual string LoadFormula()
		{
			return LoadFormula(FormulaName, String.Empty);
		}
#endregion // ExtendOrCustomizeClassMethods

#region Duplicate Payroll Fields Checks

		/// <summary>
		/// Holds the details of the first conflicting field. Every member is private and nothing
		/// reads them, so callers can only test for null.
		/// </summary>
		public class DuplicatePayrollFieldInfo
		{
			private string Name;
			private int DuplicateFieldIdx;
			private int DuplicateBenefitTypeValue;
			private bool DuplicateIsTaxType;
			private bool DuplicateIsCompanyContribution;

			public DuplicatePayrollFieldInfo(string name, int duplicateFldIdx, int benefitTypeValue, bool isTax,
				bool isCoContrib)
			{
				Name = name;
				DuplicateFieldIdx = duplicateFldIdx;
				DuplicateBenefitTypeValue = benefitTypeValue;
				DuplicateIsTaxType = isTax;
				DuplicateIsCompanyContribution = isCoContrib;
			}
		}


		public static bool IsTaxType(PayrollFieldCategory category)
		{
			switch (category)
			{
				case PayrollFieldCategory.AssignedTax:
				case PayrollFieldCategory.StateAssignedTax:
				case PayrollFieldCategory.LocalAssignedTax:
				case PayrollFieldCategory.UnassignedTax:
				case PayrollFieldCategory.UserDefined:
					return true;
			}
			return false;
		}
		/// <summary>
		/// Checks if the given name is used by any of the currently default payroll fields (discounting the given current Payroll Field Index).
		/// </summary>
		public static DuplicatePayrollFieldInfo IsFieldNameUsed(string name, int currentFieldIdx)
		{
			// A null name throws here. Only the stored description is uppercased; the compare
			// already ignores case, so this has no effect on the result.
			string fieldName = name.Trim();
			if (String.IsNullOrEmpty(fieldName))
			{
				return null;
			}

			for (int fldIdx = PRDefaults.FirstEmployeeField; fldIdx <= PRDefaults.LastCompanyField; fldIdx++)
			{
				// Fields in Ready status, which Clear resets to, are skipped, so cleared slots
				// never count as duplicates. The stored description is not trimmed, so a trailing
				// space stops a match.
				if (PRDefaults.Instance.Fields[fldIdx].Status != PRStatusTracking.Ready &&
					fldIdx != currentFieldIdx && String.Compare(PRDefaults.Instance.Fields[fldIdx].Description.ToUpper(), fieldName, true) == 0)
				{
					bool isTaxType = IsTaxType((PayrollFieldCategory)PRDefaults.Instance.Fields[fldIdx].Category);
					// The subcategory is reported as a benefit-type value even for tax fields. A
					// field is a company contribution when its index is in the company range.
					return new DuplicatePayrollFieldInfo(name, fldIdx, PRDefaults.Instance.Fields[fldIdx].Subcategory, isTaxType, (fldIdx >= PRDefaults.FirstCompanyField) ? true : false);
				}
			}
			return null;
		}
#endregion // Duplicate Payroll Fields Checks

#region ReservedPayrollFieldNames

		public class ReservedName
		{
			public String Name;
			public int BenefitTypeValue;
			public PayrollFieldCategory CategoryValue;
			public bool IsTaxType;

			public ReservedName(string name, int benefitTypeValue, PayrollFieldCategory categoryValue)
			{
				Name = name;
				BenefitTypeValue = benefitTypeValue;
				CategoryValue = categoryValue;
				IsTaxType = PayrollField.IsTaxType(categoryValue);
			}
		}

		/// <summary>
		/// Only tells callers which reserved entry conflicts. Its members are private.
		/// </summary>
		public class ReservedPayrollFieldError
		{
			String Name;
			private int ReservedForBenefitTypeValue;
			private PayrollFieldCategory ReservedForCategoryValue;
			private bool ReservedForIsTaxType;

			public ReservedPayrollFieldError(string name, int benefitTypeValue, PayrollFieldCategory categoryValue)
			{
				Name = name;
				ReservedForBenefitTypeValue = benefitTypeValue;
				ReservedForCategoryValue = categoryValue;
				ReservedForIsTaxType = PayrollField.IsTaxType(categoryValue);
			}
		}

		/// <summary>
		/// Returns if the given name has been identified as reserved, regardless of whether it is reserved for this field or a different field.
		/// </summary>
		public static bool NameIsReserved(string name)
		{
			// Filled lazily with no lock. Two threads entering at once may each build the table;
			// the last one stored wins, and the contents are the same.
			if (m_ReservedNames == null)
			{
				m_ReservedNames = LoadReservedNames();
			}
			// Suffixes are removed before lookup, so a name such as SUI with a company suffix
			// matches the SUI entry. The keys are stored in upper case, so the lookup is done on
			// the uppercased name.
			string noSuffix = PayrollSetupWizardUtils.RemoveAllPayrollFieldSuffix(name);

			ReservedName reservedName = null;
			m_ReservedNames.TryGetValue(noSuffix.ToUpper(), out reservedName);
			   
			if (reservedName != null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns if the given name has been identified as reserved for this current field, or a different type of field.
		/// </summary>
		/// <param name="name">Name of field</param>
		/// <param name="benefitTypeValue">Benefit Type of field</param>
		/// <param name="category">Category of field</param>
		public static ReservedPayrollFieldError NameIsReservedFor(string name, int benefitTypeValue, PayrollFieldCategory category)
		{
			if (m_ReservedNames == null)
			{
				m_ReservedNames = LoadReservedNames();
			}

			ReservedName reservedName = null;
			m_ReservedNames.TryGetValue(PayrollSetupWizardUtils.RemoveAllPayrollFieldSuffix(name).ToUpper(), out reservedName);
			   
			if (reservedName != null)
			{
				// A name is rejected only when it is reserved for a different benefit or tax type
				// or category. Using a reserved name for its own type is allowed.
				if (!(reservedName.BenefitTypeValue == benefitTypeValue && reservedName.CategoryValue == category))
				{
					return new ReservedPayrollFieldError(reservedName.Name, reservedName.BenefitTypeValue, reservedName.CategoryValue);
				}
			}
			return null;
		}

		/// <summary>
		/// Check to see if the name passed is reserved for certain types
		/// </summary>
		/// <param name="name">Name of payroll field</param>
		/// <param name="benefitType">Benefit Type of field</param>
		/// <param name="category">Category of field</param>
		/// <returns></returns>
		public static bool CheckForReservedName(string name, PayrollBenefitType benefitType, PayrollFieldCategory category)
		{
			bool reserved = false;
			if (NameIsReservedFor(name, (int)benefitType, category) != null)
			{
				reserved = true;
			}

			return reserved;
		}


		/// <summary>
		/// Keys must be uppercase, because lookups uppercase the name. The ContainsKey checks keep
		/// a repeated name from throwing, and the first entry for that name wins.
		/// </summary>
		public static Dictionary<string, ReservedName> LoadReservedNames()
		{
			Dictionary<string, ReservedName> reservedNames = new Dictionary<string, ReservedName>();
			ReservedName reservedName = null;
			//			ADOPT"
			reservedName = new ReservedName("ADOPT", (int) PayrollBenefitType.Adoption, PayrollFieldCategory.Retirement);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			DEPENDENT_FSA"
			reservedName = new ReservedName("DEPFSA", (int) PayrollBenefitType.DependentCareReimbursementPlan, PayrollFieldCategory.Retirement);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			EMP_TRAIN"
			reservedName = new ReservedName("EMP_TRAIN", (int) PayrollTaxType.StateEducationTrainingTax, PayrollFieldCategory.StateAssignedTax);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			FED_INCOME"
			reservedName = new ReservedName("FED_INCOME", (int) PayrollTaxType.FedIncomeTax, PayrollFieldCategory.AssignedTax);			
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			FED_UNEMP"
			reservedName = new ReservedName("FED_UNEMP", (int) PayrollTaxType.FedUi, PayrollFieldCategory.AssignedTax);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			FUTA"
			reservedName = new ReservedName("FUTA", (int) PayrollTaxType.FedUi, PayrollFieldCategory.AssignedTax);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			GROSS"
			reservedName = new ReservedName("GROSS", (int) PayrollBenefitType.Unassigned, PayrollFieldCategory.GrossWage);
			// This is the only entry added without a ContainsKey check. Adding GROSS again earlier
			// in the list would make Dictionary.Add throw ArgumentException.
			reservedNames.Add(reservedName.Name, reservedName);

			//			HEALTH_SAVINGS"
			reservedName = new ReservedName("HEALTHSAV", (int) PayrollBenefitType.HealthSavingsAccount, PayrollFieldCategory.Retirement);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			IRA"
			reservedName = new ReservedName("IRA", (int) PayrollBenefitType.TraditionalIras, PayrollFieldCategory.Retirement);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			K401"
			reservedName = new ReservedName("K401", (int) PayrollBenefitType.TraditionalU401k, PayrollFieldCategory.Retirement);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			LIT"
			reservedName = new ReservedName("LIT", (int) PayrollTaxType.LocalIncomeTax, PayrollFieldCategory.LocalAssignedTax);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			LOC_INCOME"
			reservedName = new ReservedName("LOC_INCOME", (int) PayrollTaxType.LocalIncomeTax, PayrollFieldCategory.LocalAssignedTax);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			LOC_INCOMEC"
			reservedName = new ReservedName("LOC_INCOMEC", (int) PayrollTaxType.LocalIncomeTax, PayrollFieldCategory.LocalAssignedTax);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			LOCAL"
			reservedName = new ReservedName("LOCAL", (int) PayrollTaxType.LocalIncomeTax, PayrollFieldCategory.LocalAssignedTax);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			LT_DISABILITY"
			reservedName = new ReservedName("LT_DIS", (int) PayrollBenefitType.LongTermDisabilityInsurance, PayrollFieldCategory.Retirement);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			MEALS"
			reservedName = new ReservedName("MEALS", (int) PayrollBenefitType.Unassigned, PayrollFieldCategory.Taxable);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			MED_FSA"
			reservedName = new ReservedName("MEDFSA", (int) PayrollBenefitType.MedicalReimbursementPlan, PayrollFieldCategory.Retirement);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			MEDICARE"
			reservedName = new ReservedName("MEDICARE", (int) PayrollTaxType.MedicareWithholdings, PayrollFieldCategory.AssignedTax);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			RET_403B"
			reservedName = new ReservedName("RET_403B", (int) PayrollBenefitType.Section403bTaxDeferredAnnuity, PayrollFieldCategory.Retirement);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			RET_457b"
			reservedName = new ReservedName("RET_457B", (int) PayrollBenefitType.Section457DeferredCompensationPlans, PayrollFieldCategory.Retirement);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			ROTH_401K"
			reservedName = new ReservedName("ROTH_401K", (int) PayrollBenefitType.ROTH401k, PayrollFieldCategory.Retirement);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			ROTH_403B"
			reservedName = new ReservedName("ROTH_403B", (int) PayrollBenefitType.Roth403b, PayrollFieldCategory.Retirement);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			ROTH_IRA"
			reservedName = new ReservedName("ROTH_IRA", (int) PayrollBenefitType.Rothira, PayrollFieldCategory.Retirement);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			SDI"
			reservedName = new ReservedName("SDI", (int) PayrollTaxType.StateDisabilityInsurance, PayrollFieldCategory.StateAssignedTax);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			SEP"
			reservedName = new ReservedName("SEP", (int) PayrollBenefitType.SepIras, PayrollFieldCategory.Retirement);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			SETT"
			reservedName = new ReservedName("SETT", (int) PayrollTaxType.StateEducationTrainingTax, PayrollFieldCategory.StateAssignedTax);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			SICK_ACCRUE"
			reservedName = new ReservedName("SICK_ACCRUE", (int) PayrollBenefitType.SickHourable, PayrollFieldCategory.Accrual);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			SICK_REMAIN"
			reservedName = new ReservedName("SICK_REMAIN", (int) PayrollBenefitType.SickRemaining, PayrollFieldCategory.Accrual);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			SICK_TAKEN"
			reservedName = new ReservedName("SICK_TAKEN", (int) PayrollBenefitType.SickTaken, PayrollFieldCategory.Accrual);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
            		reservedNames.Add(reservedName.Name, reservedName);
			}
			//			SIMPLE_IRA"
			reservedName = new ReservedName("SIMPLE", (int) PayrollBenefitType.SimpleIras, PayrollFieldCategory.Retirement);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			SOC_SEC"
			reservedName = new ReservedName("SOC_SEC", (int) PayrollTaxType.SocialSecurityTax, PayrollFieldCategory.AssignedTax);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			ST_DISABILITY"
			reservedName = new ReservedName("ST_DIS", (int) PayrollBenefitType.StateDisabilityInsurance, PayrollFieldCategory.Retirement);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			ST_DISABILITIES_INSURANCE"
			reservedName = new ReservedName("ST_DIS_INS", (int) PayrollTaxType.StateDisabilityInsurance, PayrollFieldCategory.StateAssignedTax);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			ST_DISINSC"
			reservedName = new ReservedName("ST_DISINSC", (int) PayrollBenefitType.StateDisabilityInsurance, PayrollFieldCategory.Retirement);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			ST_INCOME"
			reservedName = new ReservedName("ST_INCOME", (int) PayrollTaxType.StateIncomeTax, PayrollFieldCategory.StateAssignedTax);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			ST_UNEMP"
			reservedName = new ReservedName("ST_UNEMP", (int) PayrollTaxType.StateUnemploymentInsurance, PayrollFieldCategory.StateAssignedTax);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			ST2_UNEMP"
			reservedName = new ReservedName("ST2_UNEMP", (int) PayrollTaxType.SecondStateUnemploymentInsurance, PayrollFieldCategory.StateAssignedTax);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			STATE"
			reservedName = new ReservedName("STATE", (int) PayrollTaxType.StateIncomeTax, PayrollFieldCategory.StateAssignedTax);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			TIPS"
			reservedName = new ReservedName("TIPS", (int) PayrollBenefitType.Unassigned, PayrollFieldCategory.Tips);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			SUI"
			reservedName = new ReservedName("SUI", (int) PayrollTaxType.StateUnemploymentInsurance, PayrollFieldCategory.StateAssignedTax);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			VAC_ACCRUE"
			reservedName = new ReservedName("VAC_ACCRUE", (int) PayrollBenefitType.VacationHourable, PayrollFieldCategory.Accrual);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			VAC_REMAIN"
			reservedName = new ReservedName("VAC_REMAIN", (int) PayrollBenefitType.VacationRemaining, PayrollFieldCategory.Accrual);
			if (!reservedNames.ContainsKey(reservedName.Name))
			{
                reservedNames.Add(reservedName.Name, reservedName);
			}
			//			VAC_TAKEN"
			reservedName = new ReservedName("VAC_TAKEN", (int) PayrollBenefitType.VacationTaken, PayrollFieldCategory.Accrual);
			if (!reservedNames.ContainsKey(reservedName.Name))
            {
                reservedNames.Add(reservedName.Name, reservedName);
            }
			return reservedNames;
		}
		#endregion //ReservedPayrollFieldNames

		private void FireW2BoxUpdatedPayrollFieldUsed(W2BoxUpdatedPayrollFieldUsedArguments args)
		{
			// The check on the event delegate is not thread-safe: a handler removed on another
			// thread between the check and the call could leave it null.
			if (W2BoxUpdatedPayrollFieldUsed != null)
			{
				W2BoxUpdatedPayrollFieldUsed(this, args);
			}
		}

#region Private Members
		public event W2BoxUpdatedPayrollFieldUsedHandler W2BoxUpdatedPayrollFieldUsed;

		// Default value of -1 indicates that this field does not belong to a W2 Box yet.
		private int m_w2BoxIndex = -1;
		private UserTaxTable m_userTaxTable;
		private int m_index;
		private BindingList<AdjustedGrossItem> m_AGIListEmployee;
		private BindingList<AdjustedGrossItem> m_AGIListCompany;

		#endregion
	}
}
