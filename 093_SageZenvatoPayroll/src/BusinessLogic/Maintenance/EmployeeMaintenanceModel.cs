using System;
using System.Collections.Generic;
using System.Collections;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.Maintenance;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using PayTypes = Sage.Zenvato.BusinessLogic.PayTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic.Maintenance
{
	/// <summary>
	/// Backs the employee record screens and builds the list data sources that their grids and
	/// combo boxes bind to.
	/// </summary>
	public class EmployeeMaintenanceModel : MaintenanceModel<Employee>
	{
		public enum PayMethod
		{
			Salary,
			Hourly
		}

		#region Constructors
		public EmployeeMaintenanceModel()
		{ }
		#endregion

		#region Overrides
		protected override Employee CreateEntity()
		{
			return new Employee(Employee.DefaultDHO);
		}

		public override Enum IDPropertyEnum
		{
			get { return EmployeeProperty.ID; }
		}

		public override PermissionType LettersPermission
		{
			get { return PermissionType.PRLetters; }
		}

		#endregion
		#region Entity specific methods

		public override bool EntityExists(string id)
		{
			return Employee.DoesEmployeeExist(id);
		}

		/// <summary>
		/// Attachment keys are gathered before the base delete because the photo and review list
		/// are read from the current entity. The bundles are removed only after the record delete
		/// returns, so a failed delete leaves them in place.
		/// </summary>
		public override void DeleteEntity(string windowText)
		{
			List<Guid> attachmentGuids = new List<Guid>();
			attachmentGuids.Add(this.CurrentEntity.PhotoGuid);

			Employee employee = this.CurrentEntity;
			foreach (EmployeeReview review in employee.EmployeeReviewList)
			{
				attachmentGuids.Add(review.Guid);
			}

			base.DeleteEntity(windowText);

			// Every collected key is passed on, including the photo key, whether or not a photo
			// was ever set.
			attachmentGuids.ForEach(delegate(Guid p)
			{
				AddAttachmentModel.DeleteAttachmentBundle(p);
			});
		}

		#region Business / DataSources

		/// <summary>
		/// Each entry keeps its position in the defaults array, not its position in this list.
		/// Blank descriptions are skipped, so with descriptions "Full", "", "Part" the entries
		/// carry indexes 0 and 2.
		/// </summary>
		public List<EmployeeEmploymentStatusModel> GetEmploymentStatusDataSource()
		{
			List<EmployeeEmploymentStatusModel> employmentStatusList = new List<EmployeeEmploymentStatusModel>();
			PrimitiveOwnedArray<string> employmentStatusDescriptions = PRDefaults.Instance.EmployeeStatusDescriptions;
			for (int index = 0; index < employmentStatusDescriptions.Count; ++index)
			{
				// Trim first, so a description of spaces alone counts as blank.
				string name = employmentStatusDescriptions[index].Trim();
				if (name.Length > 0)
				{
					EmployeeEmploymentStatusModel emp = new EmployeeEmploymentStatusModel(name, index);
					employmentStatusList.Add(emp);
				}
			}
			return employmentStatusList;
		}

		public string[] GetEthnicOriginDataSource()
		{
			return EthnicOriginTypeObjects.EthnicOriginList;
		}

		public string[] GetI9VerificationStatusDataSource()
		{
			return I9VerificationStatusTypeObjects.I9VerificationStatusList;
		}

		public string[] GetMaritalStatusDataSource()
		{
			return MaritalStatusTypeObjects.MaritalStatusList;
		}

		public string[] GetGenderDataSource()
		{
			return GenderTypeObjects.TypeOfGendersList;
		}

		/// <summary>
		/// Supervisor choices come from the inactive-aware filter, sorted by employee ID ascending.
		/// Employees with an empty name are left out.
		/// </summary>
		public ArrayList GetSupervisorNameDataSource()
		{
			ArrayList superVisorNames = new ArrayList();

			// Prepare to sort employees by ID
			EmployeeList employeeList = new EmployeeList();
			InActiveFilter filter = new InActiveFilter();
			PropertySortOrder propertySortOrder = new PropertySortOrder(EmployeeProperty.EmployeeID, PropertySortDirection.Ascending);
			filter.SortOrders.Add(propertySortOrder);
			employeeList.Filter = filter;

			// Entry 0 is always the blank choice, so a supervisor can be cleared and list
			// positions start at 1 for real employees.
			superVisorNames.Add(new EmployeeMaintenanceSupervisorModel()); // For blank

			for (int index = 0; index < employeeList.Count; ++index)
			{
				if (employeeList[index].EmployeeName.Length > 0)
				{
					superVisorNames.Add(new EmployeeMaintenanceSupervisorModel(employeeList[index].EmployeeName, employeeList[index].Guid));
				}
			}

			return superVisorNames;
		}

		/// <summary>
		/// Same rule as the employment status list: the stored index is the position in the
		/// defaults array, so skipped blanks leave gaps.
		/// </summary>
		public List<EmployeePerformanceRatingModel> GetPerformanceRatingDataSource()
		{
			List<EmployeePerformanceRatingModel> performanceRatingList = new List<EmployeePerformanceRatingModel>();
			PrimitiveOwnedArray<string> performanceRatingDescriptions = PRDefaults.Instance.ReviewRatingDescriptions;
			for (int index = 0; index < performanceRatingDescriptions.Count; ++index)
			{
				string name = performanceRatingDescriptions[index].Trim();
				if (name.Length > 0)
				{
					EmployeePerformanceRatingModel emp = new EmployeePerformanceRatingModel(name, index);
					performanceRatingList.Add(emp);
				}
			}
			return performanceRatingList;
		}

		/// <summary>
		/// One row per pay type returned for the entity's wage type. Each row is keyed by that pay
		/// type's rate number.
		/// </summary>
		public ArrayList GetPayInfoDataSource(PayMethod payMethod)
		{
			Employee employee = this.Entity;
			ArrayList payInfoList = new ArrayList();
			PayTypesList payTypes = PayTypes.GetPayTypeByWageType(this.Entity.PayStatus);
			foreach (PayTypes payType in payTypes) {
				payInfoList.Add(new EmployeeMaintenancePayInfoModel(
					employee, payType.RateNumber, payMethod));
			}
			return payInfoList;
		}

		public ArrayList GetWithholdingInfoDataSource()
		{
			Employee employee = this.Entity;
			ArrayList withholdingInfoList = new ArrayList();
			// The withholding grid always has exactly 12 rows, whether or not the employee uses
			// them.
			for (int index = 0; index < 12; index++)
			{
				withholdingInfoList.Add(new EmployeeMaintenanceWithholdingInfoModel(employee, index));
			}
			return withholdingInfoList;
		}

		public ArrayList GetPRSpecialFieldsDataSource()
		{
			Employee employee = this.Entity;
			ArrayList withholdingInfoList = new ArrayList();
			var payrollFieldsMaxRangeLimit = TaxInfoDefaults.SpecialFieldsMaxRangeLimit;
			// Row count follows the configured special-field limit, not the fixed 12 used by the
			// plain withholding grid.
			for (int index = 0; index < payrollFieldsMaxRangeLimit; index++)
			{
				withholdingInfoList.Add(new EmployeeMaintenanceWithholdingInfoModel(employee, index));
			}
			return withholdingInfoList;
		}

		public ArrayList W4GetWithholdingInfoDataSource()
		{
			Employee employee = this.Entity;
			ArrayList withholdingInfoList = new ArrayList();
			// The W-4 variant shows only the first three withholding rows.
			for (int index = 0; index < 3; index++)
			{
				withholdingInfoList.Add(new EmployeeMaintenanceWithholdingInfoModel(employee, index));
			}
			return withholdingInfoList;
		}

		/// <summary>
		/// Field numbers run from 2 through NumberOfEmployeeFields inclusive, so field 1 never gets
		/// a row.
		/// </summary>
		public ArrayList GetEmployeeInfoDataSource()
		{
			Employee employee = this.Entity;
			ArrayList employeeInfoList = new ArrayList();
			for (int index = 2; index <= PRDefaults.NumberOfEmployeeFields; index++)
			{
				DefaultPayrollField payrollField = PRDefaults.Instance.Fields[index];
				// Category 400 fields of the listed benefit types get no row. Category 400 fields
				// of any other subtype, and all other categories, are kept.
				if(payrollField.Category == 400)
				{
					PayrollBenefitType payrollBenefitType = (PayrollBenefitType) payrollField.Subcategory;
					if (payrollBenefitType == PayrollBenefitType.DeductionPostTax ||	// exclude all except before or after tax calc and added
                        payrollBenefitType == PayrollBenefitType.DeductionPreTaxFederal ||
                        payrollBenefitType == PayrollBenefitType.DeductionPreTaxState ||
                        payrollBenefitType == PayrollBenefitType.AddedEarning ||
                        payrollBenefitType == PayrollBenefitType.AddedTax ||
						payrollBenefitType == PayrollBenefitType.EmployerPaidDeduction)
						continue;
				}
				// Because rows can be skipped, list position and field index can differ. Use the
				// model's PayrollFieldIdx, not the row position.
				employeeInfoList.Add(new EmployeeMaintenanceEmployeeInfoModel(employee, index));
			}
			return employeeInfoList;
		}

		public ArrayList GetEmployerInfoDataSource()
		{
			Employee employee = this.Entity;
			ArrayList employerInfoList = new ArrayList();
			// Company fields are numbered from 1 through NumberOfCompanyFields inclusive.
			for (int index = 1; index <= PRDefaults.NumberOfCompanyFields; index++)
			{
				employerInfoList.Add(new EmployeeMaintenanceEmployerInfoModel(employee, index));
			}
			return employerInfoList;
		}

		public ArrayList GetDirectDepositInfoDataSource()
		{
			Employee employee = this.Entity;
			ArrayList directDepositInfoList = new ArrayList();
			// One row per direct deposit slot. An employee with no slots gives an empty list.
			for (int index = 0; index < employee.CDirectDepositAccount.Length; index++)
				directDepositInfoList.Add(new EmployeeMaintenanceDirectDepositInfoModel(employee, index));
			return directDepositInfoList;
		}

		internal EmployeeMaintenancePerfReviewModel GetPerformanceReviewDataSource()
		{
			return new EmployeeMaintenancePerfReviewModel(Entity);
		}

		public ArrayList GetEmployeeCalculatedAdjustedGrossInfoDataSource(int cagIndex)
		{
			Employee employee = this.Entity;
			ArrayList empCAGInfoList = new ArrayList();

			// The employee-side list is 0-based, one row per employee field, for the given CAG
			// index.
			for (int index = 0; index < PRDefaults.NumberOfEmployeeFields; ++index)
			{
				empCAGInfoList.Add(new EmployeeCalculatedAdjustedGrossModel(employee, cagIndex, index));
			}

			return empCAGInfoList;
		}

		public ArrayList GetCompanyCalculatedAdjustedGrossInfoDataSource(int cagIndex)
		{
			Employee employee = this.Entity;
			ArrayList compCAGInfoList = new ArrayList();

			for (int index = 0; index < PRDefaults.NumberOfCompanyFields; ++index)
			{
				compCAGInfoList.Add(new CompanyCalculatedAdjustedGrossModel(employee, cagIndex, index));
			}

			return compCAGInfoList;
		}

		public ArrayList GetTaxNames()
		{
			// User tax names come first, and bundled names are added only when absent. IndexOf is
			// a case-sensitive equality test, so names differing only in case both stay. The
			// merged list is then sorted.
			ArrayList userTaxNames = UserTaxTable.GetUniqueTaxNames();
			ArrayList pegaTaxNames = new ArrayList(ZenvatoTaxTable.GetUniqueTaxNames());

			foreach (string pegaTaxName in pegaTaxNames)
			{
				if (userTaxNames.IndexOf(pegaTaxName) == -1)
					userTaxNames.Add(pegaTaxName);
			}
	
			userTaxNames.Sort();
	
			return userTaxNames;
		}

		public bool IsUsedOn(RelatedRecordType type)
		{
			return this.Entity.IsUsedOn(type);
		}

		public void ResetEmployeePRFields(Object DataSource, int index)
		{
			// The row's own field index is used, because rows and field numbers need not line up.
			EmployeeMaintenanceEmployeeInfoModel empModel = ((ArrayList) DataSource)[index] as EmployeeMaintenanceEmployeeInfoModel;
			(this.MaintenanceEntity as Employee).ResetCustomPRFields(empModel.PayrollFieldIdx);
		}

		public void ResetEmployerPRFields(Object DataSource, int index)
		{
			EmployeeMaintenanceEmployerInfoModel empModel = ((ArrayList) DataSource)[index] as EmployeeMaintenanceEmployerInfoModel;
			(this.MaintenanceEntity as Employee).ResetCustomPRFields(empModel.PayrollFieldIdx);
		}
		#endregion
		#region Report Support

		/// <summary>
		/// One account is returned only when every non-empty pay row account matches the first
		/// row's account. Blank rows are ignored for the comparison.
		/// </summary>
		public string GetGrossGLAccount()
		{
			// Inside of Payroll the gross account is the same for all pay types.
			Employee empExport = this.Entity;
			ArrayList modelList = GetPayInfoDataSource((PayMethod)empExport.PayStatus);
			string firstAccount, currentAccount;

			// Prime the pump with the first (at least index 0) item
			firstAccount = ((EmployeeMaintenancePayInfoModel)modelList[0]).GLAccount;
			foreach (EmployeeMaintenancePayInfoModel model in modelList)
			{
				currentAccount = model.GLAccount;
				// Any non-empty account that differs from the first means there is more than one
				// gross account, and empty is returned.
				if (!string.IsNullOrEmpty(currentAccount) && firstAccount.CompareTo(currentAccount) != 0)
				{
					// multiple gross accounts.  Return empty.
					return string.Empty;
				}
			}

			// if got here all account numbers are the same and not empty.  Return the GL account.
			return firstAccount;
		}

		#endregion
		#endregion

		/// <summary>
		/// Looks at each of the Emp. payinfo accounts to see if any are new (air = -1)
		/// and if so will attempt to repopulate them in case a new account
		/// was created from a blank new record.
		/// </summary>
		/// <param name="payInfoList">payInfoList contains the userinterface
		/// representation of this entity's payinfo accounts</param>
		public void RetryLoadOfNewPayInfoAccounts(ArrayList payInfoList)
		{
			// A null list means the grid was never bound, so there is nothing to refresh.
			if (null == payInfoList) return;

			foreach (EmployeePayInfo payInfo in Entity.PayInfos)
			{
				// -1 marks a row whose account lookup failed. The grid is indexed by rate number
				// here.
				if (-1 == payInfo.AccountRecordNumber)
				{
					((EmployeeMaintenancePayInfoModel)payInfoList[payInfo.RateNumber]).ResetGLAccount();
				}
			}
		}

		/// <summary>
		/// Looks at each of the Emp. employee accounts to see if any are new (air = -1)
		/// and if so will attempt to repopulate them in case a new account
		/// was created from a blank new record.
		/// </summary>
		/// <param name="employeeList">employeeList contains the userinterface
		/// representation of this entity's employee list</param>
		public void RetryLoadOfNewEmployeeAccounts(ArrayList employeeList)
		{
			// Only fields within the employee field number range are considered, and the grid row
			// is found by its field index.
			if (null == employeeList) return;

			foreach (EmployeePayrollField employee in Entity.PayrollFields)
			{
				// Extract record whose FieldNumber in is employee range
				if ((employee.FieldNumber >= PRDefaults.FirstEmployeeField) &&
					(employee.FieldNumber <= PRDefaults.LastEmployeeField))
				{
					// If the GL is -1 it may mean that the previous attempt to load from the 
					// database failed because the account hadn't been saved yet.
					// Give it a second chance.
					if (-1 == employee.AccountRecordNumber)
					{
						foreach (EmployeeMaintenanceEmployeeInfoModel infoModel in employeeList)
						{
							if (infoModel.PayrollFieldIdx == employee.FieldNumber)
							{
								infoModel.ResetGLAccount();
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Looks at each of the Emp. employer accounts to see if any are new (air = -1)
		/// and if so will attempt to repopulate them in case a new account
		/// was created from a blank new record.
		/// </summary>
		/// <param name="employerList">employerList contains the userinterface
		/// representation of this entity's employer list</param>
		public void RetryLoadOfNewEmployerAccounts(ArrayList employerList)
		{
			// Only fields within the company field number range are considered, and the grid row
			// is found by its field index.
			if (null == employerList) return;

			foreach (EmployeePayrollField employer in Entity.PayrollFields)
			{
				// Extract record whose FieldNumber in is employer range
				if ((employer.FieldNumber >= PRDefaults.FirstCompanyField) &&
					(employer.FieldNumber <= PRDefaults.LastCompanyField))
				{

					// If the GL is -1 it may mean that the previous attempt to load from the 
					// database failed because the account hadn't been saved yet.
					// Give it a second chance.
					if (-1 == employer.AccountRecordNumber)
					{
						foreach (EmployeeMaintenanceEmployerInfoModel infoModel in employerList)
						{
							if (infoModel.PayrollFieldIdx == employer.FieldNumber)
							{
								infoModel.ResetGLAccount();
								break;
							}
						}
					}
					// The contra account is retried independently of the main account, so either
					// one or both may be refreshed.
					if (-1 == employer.ContraAccountRecordNumber)
					{
						foreach (EmployeeMaintenanceEmployerInfoModel infoModel in employerList)
						{
							if (infoModel.PayrollFieldIdx == employer.FieldNumber)
							{
								infoModel.ResetGLContraAccount();
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Check if all direct deposit accounts are set to 'false'.
		/// If all accounts are set to 'false' and this is a New employee, returns false, otherwise true.
		/// If this is an existing employee and active is uncheck, returns false, otherwise true.
		/// </summary>
		/// <returns>Boolean</returns>
		public bool ValidateDirectDepositPreStep()
		{
			// Saving is allowed unless direct deposit is inactive and the deposit data is not at
			// its defaults.
			bool isSave = true;
			Employee employee = this.Entity;
			if (!employee.DirectdepositActive)
			{
				if (employee.IsAdded)
				{
					// A new employee counts as untouched only if every slot has amount 0, empty
					// routing and account numbers, Checking as the account type and Percent as the
					// allocation method. The first differing slot blocks the save.
					for (int i = 0; i < employee.CDirectDepositAccount.Length; ++i) 
					{
						if ((employee.CDirectDepositAccount[i].AmountPercentToDistribute       != Decimal.Zero) ||
							(employee.CDirectDepositAccount[i].RoutingNumber					!= string.Empty) ||
							(employee.CDirectDepositAccount[i].AccountNumber					!= string.Empty) ||
							(employee.CDirectDepositAccount[i].AccountType						!= EmployeeDirectDepositAccount.AccountTypeType.Checking) ||
							(employee.CDirectDepositAccount[i].AllocationMethod					!= EmployeeDirectDepositAccount.AllocationMethodType.Percent)
							)
						{
							isSave = false;
							break;
						}
					}
				}
				else	// check for changes made when not activated.
				{
					// An existing record is checked by change tracking instead, because its stored
					// values need not match the defaults.
					if (employee.HasPropertyChanged("CDirectDepositAccount"))
						isSave = false;
				}
			}
			return isSave;
		}
	}
}
