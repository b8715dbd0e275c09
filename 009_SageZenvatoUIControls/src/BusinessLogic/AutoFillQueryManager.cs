using System;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The query behind the auto-fill boxes and auto-fill grid columns: for a source type it
    /// reads the distinct values of one column of the company (IDs, names, descriptions, cities,
    /// ...) in order, through 050's AutoFillQueryExecutor. The "Active" sources leave out inactive
    /// records. Cities, states, zip codes, countries, address lines, contacts, phone and fax
    /// numbers and tax locations come from the locations typed before (AutoFillLocation). A
    /// source with no table in the company gives an empty list.
    /// </summary>
    public class AutoFillQueryManager : Sage.DALRONO.RALNONO.Framework.BusinessLogic.QueryManager
    {
        public enum AutoFillSourceType
        {
            UnKnown,
            None,
            Customer, CustomerActive, CustomerName, CustomerNameActive, CustomerNameStartsWith,
            Vendor, VendorActive, VendorName, VendorNameActive, VendorNameStartsWith,
            Employee, EmployeeActive, EmployeeName, EmployeeNameActive, EmployeeNameStartsWith, EmployeeType,
            Job, JobActive, JobDescription, JobDescriptionActive, JobDescriptionStartsWith,
            InventoryItem, InventoryItemActive, InventoryItemDescription, InventoryItemDescriptionActive, InventoryItemDescriptionStartsWith,
            City, State, Zip, Country,
            ShipMethodName,
            LocationsAddress, LocationsContact, LocationsFax, LocationsPhoneNumber1,
            TaxLocation1, TaxLocation2, TaxLocation3, TaxLocation4,
            Daily,
            ACCOUNT, CUSTOMER, CUSTOMERTO, VENDOR, VENDORTO, EMPLOYEE, EMPLOYEETO,
            COSTCODE, INVENTORY, JOB, PHASE, SUB, WORKCODE, ACTIVITY, CHARGE, STATEMENT,
            COMPANY_TAX_ITEM, EMPLOYEE_TAX_ITEM, EMPLOYEE_PMT_ADJUST_ITEM, EMPLOYEE_DEPOSIT_ITEM, RETIREMENT_ITEM,
            ZZZ_UNKNOWN_SOURCE
        }

        private readonly AutoFillSourceType m_source;
        private readonly string m_table;
        private readonly string m_column;

        public AutoFillQueryManager(AutoFillSourceType source)
            : base(null)
        {
            m_source = source;
            string condition;
            Map(source, out m_table, out m_column, out condition);
            if (m_table != null)
            {
                string where = "WHERE " + DbManager.Instance.FormatIdentifier(m_column) + " <> ''";
                if (m_table == "AutoFillLocation")
                {
                    // The record type is a number this class makes, not user text.
                    where += " AND " + DbManager.Instance.FormatIdentifier("RecType") + " = " + condition;
                }
                else if (condition != null)
                {
                    where += " AND " + DbManager.Instance.FormatIdentifier(condition) + " = 0";
                }
                this.Settings = new AutoFillQuerySettings(m_table, m_column, true, where);
            }
        }

        public AutoFillSourceType Source
        {
            get { return m_source; }
        }

        /// <summary>The column of the result the boxes show.</summary>
        public string DisplayMember
        {
            get { return m_column ?? string.Empty; }
        }

        protected override QueryExecutor Executor
        {
            get { return new AutoFillQueryExecutor(); }
        }

        /// <summary>Runs the query on the open company; the values are in the first table.</summary>
        public override DataSet Execute()
        {
            if (this.Settings == null)
            {
                DataSet empty = new DataSet();
                empty.Tables.Add().Columns.Add(this.DisplayMember, typeof(string));
                return empty;
            }
            using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true))
            {
                return Execute(dbOperation);
            }
        }

        /// <summary>The values as one table.</summary>
        public DataTable AutoFill()
        {
            return Execute().Tables[0];
        }

        /// <summary>
        /// Locations typed before (cities, states, tax locations, ...) are kept in the
        /// AutoFillLocation table by record type; ZenvatoAutoFillComboBox.Save adds them.
        /// </summary>
        private static void Location(AutoFillLocationType type, out string table, out string column, out string recType)
        {
            table = "AutoFillLocation";
            column = "LocationText";
            recType = ((int)type).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private static void Map(AutoFillSourceType source, out string table, out string column, out string inactive)
        {
            table = null; column = null; inactive = null;
            switch (source)
            {
                case AutoFillSourceType.Customer: case AutoFillSourceType.CUSTOMER: case AutoFillSourceType.CUSTOMERTO:
                    table = "Customers"; column = "CustomerID"; break;
                case AutoFillSourceType.CustomerActive:
                    table = "Customers"; column = "CustomerID"; inactive = "CustomerIsInactive"; break;
                case AutoFillSourceType.CustomerName: case AutoFillSourceType.CustomerNameStartsWith:
                    table = "Customers"; column = "Customer_Bill_Name"; break;
                case AutoFillSourceType.CustomerNameActive:
                    table = "Customers"; column = "Customer_Bill_Name"; inactive = "CustomerIsInactive"; break;
                case AutoFillSourceType.Vendor: case AutoFillSourceType.VENDOR: case AutoFillSourceType.VENDORTO:
                    table = "Vendors"; column = "VendorID"; break;
                case AutoFillSourceType.VendorActive:
                    table = "Vendors"; column = "VendorID"; inactive = "IsInactive"; break;
                case AutoFillSourceType.VendorName: case AutoFillSourceType.VendorNameStartsWith:
                    table = "Vendors"; column = "Name"; break;
                case AutoFillSourceType.VendorNameActive:
                    table = "Vendors"; column = "Name"; inactive = "IsInactive"; break;
                case AutoFillSourceType.Employee: case AutoFillSourceType.EMPLOYEE: case AutoFillSourceType.EMPLOYEETO:
                    table = "Employee"; column = "EmployeeID"; break;
                case AutoFillSourceType.EmployeeActive:
                    table = "Employee"; column = "EmployeeID"; inactive = "EmployeeIsInactive"; break;
                case AutoFillSourceType.EmployeeName: case AutoFillSourceType.EmployeeNameStartsWith:
                    table = "Employee"; column = "EmployeeName"; break;
                case AutoFillSourceType.EmployeeNameActive:
                    table = "Employee"; column = "EmployeeName"; inactive = "EmployeeIsInactive"; break;
                case AutoFillSourceType.EmployeeType:
                    table = "Employee"; column = "Type"; break;
                case AutoFillSourceType.Job: case AutoFillSourceType.JOB:
                    table = "Jobs"; column = "JobID"; break;
                case AutoFillSourceType.JobActive:
                    table = "Jobs"; column = "JobID"; inactive = "JobIsInactive"; break;
                case AutoFillSourceType.JobDescription: case AutoFillSourceType.JobDescriptionStartsWith:
                    table = "Jobs"; column = "JobDescription"; break;
                case AutoFillSourceType.JobDescriptionActive:
                    table = "Jobs"; column = "JobDescription"; inactive = "JobIsInactive"; break;
                case AutoFillSourceType.InventoryItem: case AutoFillSourceType.INVENTORY:
                    table = "LineItem"; column = "ItemID"; break;
                case AutoFillSourceType.InventoryItemActive:
                    table = "LineItem"; column = "ItemID"; inactive = "ItemIsInactive"; break;
                case AutoFillSourceType.InventoryItemDescription: case AutoFillSourceType.InventoryItemDescriptionStartsWith:
                    table = "LineItem"; column = "ItemDescription"; break;
                case AutoFillSourceType.InventoryItemDescriptionActive:
                    table = "LineItem"; column = "ItemDescription"; inactive = "ItemIsInactive"; break;
                case AutoFillSourceType.ACCOUNT:
                    table = "Chart"; column = "AccountID"; break;
                case AutoFillSourceType.City: Location(AutoFillLocationType.ByCity, out table, out column, out inactive); break;
                case AutoFillSourceType.State: Location(AutoFillLocationType.ByState, out table, out column, out inactive); break;
                case AutoFillSourceType.Zip: Location(AutoFillLocationType.ByZip, out table, out column, out inactive); break;
                case AutoFillSourceType.Country: Location(AutoFillLocationType.ByCountry, out table, out column, out inactive); break;
                case AutoFillSourceType.LocationsAddress: Location(AutoFillLocationType.Address, out table, out column, out inactive); break;
                case AutoFillSourceType.LocationsContact: Location(AutoFillLocationType.Contact, out table, out column, out inactive); break;
                case AutoFillSourceType.LocationsFax: Location(AutoFillLocationType.Fax, out table, out column, out inactive); break;
                case AutoFillSourceType.LocationsPhoneNumber1: Location(AutoFillLocationType.Phone, out table, out column, out inactive); break;
                case AutoFillSourceType.TaxLocation1: Location(AutoFillLocationType.TaxLocation1, out table, out column, out inactive); break;
                case AutoFillSourceType.TaxLocation2: Location(AutoFillLocationType.TaxLocation2, out table, out column, out inactive); break;
                case AutoFillSourceType.TaxLocation3: Location(AutoFillLocationType.TaxLocation3, out table, out column, out inactive); break;
                case AutoFillSourceType.TaxLocation4: Location(AutoFillLocationType.TaxLocation4, out table, out column, out inactive); break;
                default:
                    column = source.ToString();
                    break;
            }
        }
    }
}
