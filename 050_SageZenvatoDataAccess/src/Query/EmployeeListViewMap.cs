/*
 * Maps the employee list view onto the single Employee table aliased E. FromField returns only
 * that table, so every schema expression reads only E columns. Several aliases come from CASE
 * expressions that turn stored codes into display text. AddStandardFilters adds an
 * EmployeeIsInactive = 0 condition when the active-only preference is set.
 */
using System;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Keeps the alias used for E.EmployeeSSN in one field, so it can be referred to here instead
    /// of through a repeated literal.
    /// </summary>
    public static class EmployeeViewColumns
    {
        public static readonly string SocialSecurityNumber = "SocialSecurityNumber";
    }

    public class EmployeeListViewMap : ListViewBaseMapper
    {
        #region Construction

        public EmployeeListViewMap()
        {
            ViewName = "Employee";
        }

        #endregion Construction

        #region ListViewBaseMapper Overrides

        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // Reads ShowOnlyActiveCustomers from the Customers group, the same preference the
            // customer view falls back to, with false as the default. No runtime data is consulted
            // here.
            bool showActivesOnly = MachineUserPreferences.GetValue(PreferenceGroup.Customers, Preference.ShowOnlyActiveCustomers, false);
            if (showActivesOnly)
            {
                ListViewQueryFilterSettings newFilter = new ListViewQueryFilterSettings();
                newFilter.FieldName = "EmployeeIsInactive";
                newFilter.Condition = " = 0";
                filter.Add(newFilter);
            }
        }

        /// <summary>
        /// The text is fixed, with no placeholders, so it depends on neither complexity levels nor
        /// runtime data.
        /// </summary>
        public override string FromField
        {
            get { return "Employee as E "; }
        }

        /// <summary>
        ///  This method is used to initialize the mapper and specify all aliases
        /// </summary>
        protected override void BuildSchemaMap()
        {
            AddSchemaMap("E.EmployeeGUID", "GUID", UNUSED_FLAG);
            AddSchemaMap("E.EmployeeID", "EmployeeID", UNUSED_FLAG);
            AddSchemaMap("E.Employee_LastName", "LastName", 0);
            AddSchemaMap("E.Employee_FirstName", "FirstName", 0);
            AddSchemaMap("E.PhoneNumber", "Telephone1", 0);
            AddSchemaMap("E.Type", "Type", 0);
            // There is no ELSE, so a row with both IsSalesRep and IsEmployee at 0 yields NULL.
            AddSchemaMap(@"CASE
                               WHEN E.IsSalesRep = 1 and E.IsEmployee = 1 THEN 'Both'
                               WHEN E.IsSalesRep = 1 and E.IsEmployee = 0 THEN 'Sales Rep'
                               WHEN E.IsSalesRep = 0 and E.IsEmployee = 1 THEN 'Employee'
                           END           
                          ", "SalesRepOrEmployee", 0);
            AddSchemaMap("E.Address1", "Address1", 0);
            AddSchemaMap("E.Address2", "Address2", 0);
            AddSchemaMap("E.City", "City", 0);
            AddSchemaMap("E.State", "State", 0);
            AddSchemaMap("E.ZIP", "Zip", 0);
            AddSchemaMap("E.Country", "Country", 0);
            AddSchemaMap("E.Email", "Email", 0);
            AddSchemaMap("E.HireDate", "Hired", 0);
            AddSchemaMap("E.TerminationDate", "TerminatedDate", 0);
            AddSchemaMap("E.EmployeeSSN", EmployeeViewColumns.SocialSecurityNumber, 0);
            AddSchemaMap("E.Employee_MiddleInit", "MiddleInitial", 0);
            // PayStatus 1 with HourlyEmpType other than 1 or 2, and any other PayStatus, yield
            // NULL.
            AddSchemaMap(@"CASE 
							   WHEN E.PayStatus = 0 THEN 'Salary'
                               WHEN E.PayStatus = 1 and E.HourlyEmpType = 1 THEN 'Hourly - Hours per Pay Period'
                               WHEN E.PayStatus = 1 and E.HourlyEmpType = 2 THEN 'Hourly - Time Ticket Hours'
                           END
                          ", "PayMethod", 0);
            AddSchemaMap("E.BillingRate", "BillingRate", 0);
            // PayFrequency 4, 5, 6 and any other unlisted value yield NULL.
            AddSchemaMap(@"CASE E.PayFrequency
                               WHEN 0 THEN 'Weekly'
                               WHEN 1 THEN 'Bi-Weekly'
                               WHEN 2 THEN 'Semi-Monthly'
                               WHEN 3 THEN 'Monthly'
                               WHEN 7 THEN 'Annually'
                           END
                          ", "PayFrequency", 0);
            AddSchemaMap("E.DefaultHour", "HoursPerPayPeriod", 0);
            AddSchemaMap("E.Retirement", "RetirementPlan", 0);
            AddSchemaMap("E.Statutory", "StatutoryEmployee", 0);
            AddSchemaMap("E.CustomField1", "CustomField1", 0);
            AddSchemaMap("E.CustomField2", "CustomField2", 0);
            AddSchemaMap("E.CustomField3", "CustomField3", 0);
            AddSchemaMap("E.CustomField4", "CustomField4", 0);
            AddSchemaMap("E.CustomField5", "CustomField5", 0);
            // The filter in AddStandardFilters names this same EmployeeIsInactive field.
            AddSchemaMap("E.EmployeeIsInactive", "EmployeeIsInactive", UNUSED_FLAG);
            AddSchemaMap("E.BirthDate", "BirthDate", 0);
            // Gender 0 maps to an empty string rather than NULL; unlisted values give NULL.
            AddSchemaMap(@"CASE E.Gender
                               WHEN 0 THEN ''
                               WHEN 1 THEN 'Male'
                               WHEN 2 THEN 'Female'
                           END
                          ", "Gender", 0);
            AddSchemaMap("E.IsMedInsAvail", "IsMedInsAvail", 0);
            AddSchemaMap("E.RehireDate", "RehireDate", 0);
            AddSchemaMap("E.IsW2viaEmail", "IsW2viaEmail", 0);
            AddSchemaMap("E.Employee_Suffix", "Suffix", 0);

            // These use the AddSchemaMap overload that takes no level argument.
            AddSchemaMap("E.NickName", "Nickname");
            AddSchemaMap("E.PhoneWork", "PhoneWork");
            AddSchemaMap("E.PhoneMobile", "PhoneMobile");
            AddSchemaMap("E.EmailHome", "EmailHome");
            AddSchemaMap("E.Division", "Division");
            AddSchemaMap("E.Location", "Location");
            AddSchemaMap("E.Department", "Department");
            AddSchemaMap("E.NextReviewDate", "NextReviewDate");
        }

        #endregion ListViewBaseMapper Overrides
    }
}
