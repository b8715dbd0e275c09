/*
 * Turns QuickBooks employee rows into Zenvato Employee objects, saves them, and publishes them for
 * later adapters. ImportRecords first asks GenerateUniqueIDs for a case-insensitive sorted list of
 * ID-to-row pairs. It writes each ID back into the row, then copies and truncates the row's fields
 * into a new Employee. It flags sales reps using the CustomerJob and SalesRep tables, and disables
 * payroll fields that belong to other states, using the "Payroll" defaults another adapter placed
 * in EntityListHash. The ID list is static and is reused until InitializeStaticValues resets it,
 * so each new import needs that call first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
	/// <summary>
	/// Converts QuickBooks employee rows into Zenvato employees, assigning each a unique ID, then
	/// saves them and publishes the key mapping and list for later adapters.
	/// </summary>
	public class EmployeeAdapter : ZenvatoEntityAdapter
	{
		private bool m_shouldProcessPayroll = true;
		/// <summary>
		/// Suffix counter for colliding IDs; it is shared by all employees in one call and never
		/// reset, so the numbers passed to AddSuffix keep rising across different base IDs.
		/// </summary>
		private int m_employeeIDCount = 1;
		/// <summary>
		/// Holds unique ID to EmployeeRow pairs; it is static, so a second adapter instance reuses
		/// the first one's IDs until InitializeStaticValues replaces it.
		/// </summary>
		private static SortedList s_EmployeeIDSortedList;
		/// <summary>
		/// Maps each QuickBooks employee Key to the Employee built from it; it is published as
		/// EntityKeyMappings["Employee"].
		/// </summary>
		private Dictionary<int, Employee> m_employeeObjectHash;

		//PAW constants
		private const int PAW_LENGTH_CALCNAME = 15;
		private const int PAW_MAXIMUM_TAX_ALLOWANCES = 99;
		private const int PAW_NUMBER_OF_PR_FIELDS = 80;

		public EmployeeAdapter()
			: base()
		{
			m_employeeObjectHash = new Dictionary<int, Employee>();
		}

		static EmployeeAdapter()
		{
			InitializeStaticValues();
		}

		/// <summary>
		/// Gets or sets a flag to determine if payroll records shoould be processed
		/// </summary>
		public bool ShouldProcessPayroll
			{
			get { return m_shouldProcessPayroll; }
			set { m_shouldProcessPayroll = value; }
			}

		public override string ProgressName
			{
			get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.Employee.ProgressText"); }
			}

		/// <summary>
		/// Built lazily on first read, then the same list is returned on every later read.
		/// </summary>
		public override List<QuickBooksEntities> Dependencies
			{
			get
				{
				if (m_dependencies == null)
					{
					m_dependencies = new List<QuickBooksEntities>();
					m_dependencies.Add(QuickBooksEntities.Employee);
					m_dependencies.Add(QuickBooksEntities.Payroll);
					m_dependencies.Add(QuickBooksEntities.CustomerType);
					m_dependencies.Add(QuickBooksEntities.CustomerJob);
					m_dependencies.Add(QuickBooksEntities.PayType);
					m_dependencies.Add(QuickBooksEntities.SalesReps);
					}

				return m_dependencies;
				}
			}

		/// <summary>
		/// associatedData is read by position: index 2 must be the CustomerJob table and index 4
		/// the SalesRep table, or the casts throw into the outer catch.
		/// </summary>
		public override void ImportRecords(DataSet employeeDataSet, params DataTable[] associatedData)
		{
			EmployeeDataSet quickBooksEmployees = (EmployeeDataSet)employeeDataSet;
			EmployeeList zenvatoEmployees = new EmployeeList();
			EmployeeDataSet.EmployeeDataTable quickBooksEmployeeTable = quickBooksEmployees.Employee;

			// Start the progress window
			this.StartProgress(quickBooksEmployeeTable.Rows.Count);

			try
				{
				Employee zenvatoEmployee;
				SalesRepDataSet.SalesRepDataTable salesRepTable = (SalesRepDataSet.SalesRepDataTable)associatedData[4];

				//Generate the unique initials
				SortedList employeeIDList = this.GenerateUniqueIDs(quickBooksEmployeeTable, salesRepTable);
				// Storing the chosen ID in Initials lets the conversion loop and its error log use
				// it.
				foreach (string initials in employeeIDList.Keys)
					((EmployeeDataSet.EmployeeRow)employeeIDList[initials]).Initials = initials;

				// DateTime(0) is tick zero, which marks an unset date; hire and release dates
				// equal to it leave the Zenvato dates at their defaults.
				DateTime unassignedDateTime = new DateTime(0);
				// Rows are visited in the SortedList's case-insensitive key order, so employees
				// are created in ID order, not in QuickBooks order.
				foreach (EmployeeDataSet.EmployeeRow quickBooksEmployee in employeeIDList.Values)
					{
					try
						{
						zenvatoEmployee = new Employee();

						zenvatoEmployee.SkipPropertyLevelValidation = true;
						zenvatoEmployee.LoadDefaults();

						zenvatoEmployee.State = quickBooksEmployee.State;
						zenvatoEmployee.ID = quickBooksEmployee.Initials;
						// Only the exact value "T" marks an employee inactive; any other value
						// leaves it active.
						zenvatoEmployee.Inactive = quickBooksEmployee.InActive == "T";
						zenvatoEmployee.FirstName = StringUtilities.Head(quickBooksEmployee.FirstName.Trim(), PAW_LENGTH_CALCNAME).Trim();
						zenvatoEmployee.MI = StringUtilities.Head(quickBooksEmployee.MiddleName.Trim(), 1).Trim();
						zenvatoEmployee.LastName = StringUtilities.Head(quickBooksEmployee.LastName.Trim(), 20).Trim();

						string phone = quickBooksEmployee.Phone.Trim();

						// Remove dashes from phone number
						if (phone.Length > 20)
							{
							// Dashes are stripped only from numbers over 20 characters, then the
							// result is cut to 20; for example, "555-555-5555 ext 12345" (22
							// chars) becomes "5555555555 ext 12345".
							phone = phone.Replace("-", string.Empty);
							phone = StringUtilities.Head(phone, 20).Trim();
							}

						zenvatoEmployee.PhoneNumber = phone;

						SetAddresses(zenvatoEmployee, quickBooksEmployee.Address1, quickBooksEmployee.Address2,
							quickBooksEmployee.City, quickBooksEmployee.State, quickBooksEmployee.PostalCode);

						string email = quickBooksEmployee.Email.Trim();

						if (email.Length > 64)
							{
							email = StringUtilities.Head(email, 64).Trim();
							}

						zenvatoEmployee.Email = email;

						if (quickBooksEmployee.Hired != unassignedDateTime)
							{
							zenvatoEmployee.HireDate = quickBooksEmployee.Hired;
							}

						if (quickBooksEmployee.Released != unassignedDateTime)
							{
							zenvatoEmployee.TerminationDate = quickBooksEmployee.Released;
							}

						zenvatoEmployee.SSN = quickBooksEmployee.SocialSecurityNumber;

						for (int fieldCount = 1; fieldCount <= 5; fieldCount++)
							{
							string text = "CustomField" + fieldCount.ToString();

							// QuickBooks columns CustomField1 to CustomField5 fill CustomFields[0]
							// to [4], each cut to 40 characters.
							zenvatoEmployee.CustomFields[fieldCount - 1] = StringUtilities.Head(quickBooksEmployee[text].ToString().Trim(), 40).Trim();
							}

						zenvatoEmployee.Retirement = false;
						zenvatoEmployee.Statutory = false;

						foreach (EmployeePayInfo employeePayInfo in zenvatoEmployee.PayInfos)
							{
							employeePayInfo.UseDefault = true;
							}

						zenvatoEmployee.IsEmployee = true;

						// Verify Sales Rep
						CustomerJobDataSet.CustomerJobDataTable customerJobDataTable = (CustomerJobDataSet.CustomerJobDataTable)associatedData[2];
						// This scans every job row for each employee and stops at the first job
						// whose SalesRepKey equals the employee's Key.
						int numberOfRows = customerJobDataTable.Rows.Count;
						for (int i = 0; i < numberOfRows; i++)
							{
							CustomerJobDataSet.CustomerJobRow customerJobDataRow = (CustomerJobDataSet.CustomerJobRow)customerJobDataTable.Rows[i];
							if (quickBooksEmployee.Key == (long)customerJobDataRow.SalesRepKey)
								{
								zenvatoEmployee.IsSalesRep = true;
								break;
								}
							}

						// Verify SalesRepEmployee
						foreach (SalesRepDataSet.SalesRepRow salesRepRow in salesRepTable.Rows)
							{
							// An employee who also has a SalesRep row is flagged as both.
							if ((long)salesRepRow.Entity == quickBooksEmployee.Key)
								{
								zenvatoEmployee.EmployeeAndSalesRep = true;
								break;
								}
							}

						// Turn off fields that are not from the employee's state.
						TurnOffFieldsFromOtherStates(zenvatoEmployee);

						zenvatoEmployees.Add(zenvatoEmployee);

						m_employeeObjectHash.Add(quickBooksEmployee.Key, zenvatoEmployee);
						}
					catch(Exception exception)
						{
						// A failed employee is logged under its ID and skipped, and the loop goes
						// on; InProgress below still advances the progress count.
						QuickBooksConversionLogFile.Instance.DebugFormat(LogFile.LogCategory.Error,
							ResourceManager.Instance.GetString("Conversion.QuickBooks.Employee.SingleEmployee.LogErrorText"),
							quickBooksEmployee.Initials, exception.Message);
						}

					InProgress();
					}

				// Truncate all of the required string columns defined by Zenvato
				foreach (Employee employee in zenvatoEmployees)
					{
					ZenvatoEntityAdapter.TruncateStringProperties(employee);
					}

				// Commit the employees to the database
				zenvatoEmployees.Save();

				// These run only after Save returns; if Save throws, the outer catch logs the
				// error and nothing is published for later adapters.
				ZenvatoEntityAdapter.EntityKeyMappings.Add("Employee", m_employeeObjectHash);
				ZenvatoEntityAdapter.EntityListHash.Add("Employee", zenvatoEmployees);
				}
			catch (Exception exception)
				{
				// Covers the casts, ID generation and Save; CompleteProgress below runs whether or
				// not this is reached.
				QuickBooksConversionLogFile.Instance.DebugFormat(LogFile.LogCategory.Error,
					ResourceManager.Instance.GetString("Conversion.QuickBooks.Employee.AllEmployees.LogErrorText"),
					exception.Message);
				}

			// Close the progress window
			CompleteProgress();
			}

		/// <summary>
		/// IDs are tried in this order: the sales rep's initials, then the first letters of the
		/// first, middle and last names, then the full Name, then "QBConverted". For example, Jane
		/// Q Smith with no sales rep gets "JQS"; if "JQS" is already taken, AddSuffix builds one
		/// from "JQS", "-" and the counter, limited to 20.
		/// </summary>
		public SortedList GenerateUniqueIDs(DataTable employeeData, DataTable salesRepData)
			{
			// Once the list is filled, the arguments are ignored and the cached list is returned.
			if (s_EmployeeIDSortedList.Count > 0)
				return s_EmployeeIDSortedList;

			foreach (EmployeeDataSet.EmployeeRow employeeRow in employeeData.Rows)
				{
				StringBuilder tempInitials = new StringBuilder();
				string id = string.Empty;

				// Verify SalesRepEmployee
				foreach (SalesRepDataSet.SalesRepRow salesRepRow in salesRepData.Rows)
					{
					if ((long)salesRepRow.Entity == employeeRow.Key)
						{
						id = RemoveInvalidCharacter(salesRepRow.Initials).Trim();
						break;
						}
					}

				// Default back to original way of generating IDs.
				if (id == string.Empty)
					{
					if (employeeRow.FirstName.Length > 0)
						tempInitials.Append(employeeRow.FirstName[0]);
					if (employeeRow.MiddleName.Length > 0)
						tempInitials.Append(employeeRow.MiddleName[0]);
					if (employeeRow.LastName.Length > 0)
						tempInitials.Append(employeeRow.LastName[0]);

					id = RemoveInvalidCharacter(tempInitials.ToString()).Trim();
					}

				// Fall back to the employee name when no initials are available
				if (id.Equals(string.Empty))
					{
					id = RemoveInvalidCharacter(employeeRow.Name).Trim();

					// Make sure there is a valid place holder
					if (id.Equals(string.Empty))
						id = "QBConverted";
					}

				string tempID = id;

				// "QBConverted" is never used on its own; it always gets a numbered suffix, as any
				// ID already in the list does.
				while (tempID.Equals("QBConverted") || s_EmployeeIDSortedList.ContainsKey(tempID))
					{
					tempID = StringUtilities.AddSuffix(id, "-", m_employeeIDCount, 20);
					m_employeeIDCount++;
					}

				s_EmployeeIDSortedList.Add(tempID, employeeRow);
				}

			return s_EmployeeIDSortedList;
			}

		public static void InitializeStaticValues()
			{
			// OrdinalIgnoreCase makes "jqs" and "JQS" the same ID, so they are treated as a
			// collision.
			s_EmployeeIDSortedList = new SortedList(StringComparer.OrdinalIgnoreCase);
			}

		/// <summary>
		/// addresses is read by position: Address1, Address2, City, State, PostalCode. Fewer than
		/// five values throws an IndexOutOfRangeException.
		/// </summary>
		private void SetAddresses(Employee employee, params string[] addresses)
			{
			/* addresses is an array of strings with a length of 5:
				* 1st - Address1
				* 2nd - Address2
				* 3rd - City
				* 4th - Region
				* 5th - PostalCode */
			employee.Address1 = StringUtilities.Head(addresses[0].Trim(), 50).Trim();
			employee.Address2 = StringUtilities.Head(addresses[1].Trim(), 50).Trim();
			employee.City = StringUtilities.Head(addresses[2].Trim(), 20).Trim();
			employee.State = StringUtilities.Head(addresses[3].Trim(), 2).Trim();
			employee.ZIP = StringUtilities.Head(addresses[4].Trim(), 12).Trim();
			}

		private void TurnOffFieldsFromOtherStates(Employee employee)
			{
			// If the "Payroll" entry is not a Dictionary<int, PRDefaults>, the as cast gives null
			// and no fields are changed.
			Dictionary<int, PRDefaults> defaultDictionary = ZenvatoEntityAdapter.EntityListHash["Payroll"] as Dictionary<int, PRDefaults>;

			if (defaultDictionary != null)
				{
				foreach (KeyValuePair<int, PRDefaults> pair in defaultDictionary)
					{
					PRDefaults payrollDefault = pair.Value;
					// Payroll fields are indexed 1 through 80 inclusive, not from zero.
					for (int fieldCounter = 1; fieldCounter < PAW_NUMBER_OF_PR_FIELDS + 1; fieldCounter++)
						{
						// Only calculable fields whose calculation name starts with "**" are
						// checked. The first two characters of the matching default's Description
						// are compared with the employee's state, so a "CA" employee has a field
						// turned off when any default describes it as, for example, "NY".
						if (employee.PayrollFields[fieldCounter].Calculateable &&
								(StringUtilities.Head(employee.PayrollFields[fieldCounter].CalculationName.Trim(), 2).Trim() == "**"))
							{
							string state = StringUtilities.Head(employee.State.Trim(), 2).Trim();
							string prState = StringUtilities.Head(payrollDefault.Fields[fieldCounter].Description.Trim(), 2).Trim();

							if (state != prState)
								{
								// Set the UseCustom flag to true...
								employee.PayrollFields[fieldCounter].UseCustom = true;
								// ...and set the Calculateable flag to false.
								employee.PayrollFields[fieldCounter].Calculateable = false;
								// ...and zero out the default amount.
								employee.PayrollFields[fieldCounter].DefaultAmount = 0;
								}
							}
						}
					}
				}
			}
		}
	}
