/*
 * Maps customer query properties to SQL column expressions and builds the FROM and JOIN text for
 * customer list queries over the Customers, Address and Contacts tables. ColumnNameFromEnum gives
 * bare column names. The AliasDictionary property qualifies each name with a table alias on first
 * read and caches the result, and FullColumnNameFromEnum looks expressions up there. The FROM and
 * JOIN builders use those qualified names, so the aliases in the dictionary must match the aliases
 * the FROM and JOIN text gives the tables. Being abstract, the class leaves the other parts of the
 * query to BaseQLO and to concrete subclasses.
 */
#region Namespace Imports

using System;
using System.Collections.Generic;
using System.Text;
using Sage.Zenvato.Common.Query;
using Sage.Zenvato.DataTypes.QueryEnums;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

#endregion

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// This class is the base class for Customer queries.
    /// </summary>
    public abstract class CustomerQLO : BaseQLO
    {
        /// <summary>
        /// Physical table names go through DbManager.FormatTableName before they appear in SQL. The
        /// alias constants below are the short names that the qualified columns in AliasDictionary
        /// refer to.
        /// </summary>
        protected const string CUSTOMER_TABLE = "Customers";
        protected const string ADDRESS_TABLE = "Address";
        protected const string CONTACT_TABLE = "Contacts";
        protected const string EMPLOYEE_TABLE = "Employee";
        protected const string CUSTOMER_ALIAS = "CUST";
        protected const string ADDRESS_ALIAS = "ADDR";
        protected const string CONTACT_ALIAS = "CONT";
        protected const string EMPLOYEE_ALIAS = "EMP";

        /// <summary>
        /// This property returns the List View Enum Type of the QLO
        /// </summary>
        public override Type ListViewEnumType
        {
            // Names the enum type that values passed to ColumnNameFromEnum and
            // FullColumnNameFromEnum are cast to.
            get { return typeof(CustomerQueryProperty); }
        }

        #region BaseQLO overrides

        /// <summary>
        /// Returns the bare column name for a property, without an alias, and string.Empty for a
        /// value with no case. Several properties share a column name and differ only by the alias
        /// AliasDictionary adds. RecordNumber and CustomerRecordNumber both give
        /// CustomerRecordNumber, read under ADDR and under CUST. AddressRecordNumber and
        /// ContactAddressRecordNumber both give AddressRecordNumber, read under ADDR and under
        /// CONT.
        /// </summary>
        internal override string ColumnNameFromEnum(Enum value)
        {
            string columnName = string.Empty;

            switch ((CustomerQueryProperty) value)
            {
                case CustomerQueryProperty.CustomerID:
                    columnName = "CustomerID";
                    break;
                case CustomerQueryProperty.CustomerType:
                    columnName = "Customer_Type";
                    break;
                case CustomerQueryProperty.CompanyName:
                    columnName = "Customer_Bill_Name";
                    break;
                case CustomerQueryProperty.AddressRecordNumber:
                    columnName = "AddressRecordNumber";
                    break;
                case CustomerQueryProperty.AddressTypeNumber:
                    columnName = "AddressTypeNumber";
                    break;
                case CustomerQueryProperty.ContactAddressRecordNumber:
                    columnName = "AddressRecordNumber";
                    break;
                case CustomerQueryProperty.CustomerRecordNumber:
                    columnName = "CustomerRecordNumber";
                    break;
                // The contact row's link back to its customer is the CustomerRecord column, not
                // CustomerRecordNumber; AppendPrimaryContactJoinClause joins on it.
                case CustomerQueryProperty.ContactCustomerRecordNumber:
                    columnName = "CustomerRecord";
                    break;
                case CustomerQueryProperty.ContactIsPrimary:
                    columnName = "IsPrimaryContact";
                    break;
                case CustomerQueryProperty.RecordNumber:
                    columnName = "CustomerRecordNumber";
                    break;
                case CustomerQueryProperty.AddressCity:
                    columnName = "City";
                    break;
                case CustomerQueryProperty.AddressState:
                    columnName = "State";
                    break;
                case CustomerQueryProperty.AddressZip:
                    columnName = "Zip";
                    break;
                case CustomerQueryProperty.ContactFirstName:
                    columnName = "FirstName";
                    break;
                case CustomerQueryProperty.ContactLastName:
                    columnName = "LastName";
                    break;
                case CustomerQueryProperty.Phone1Number:
                    columnName = "Phone_Number";
                    break;
                case CustomerQueryProperty.Phone2Number:
                    columnName = "PhoneNumber2";
                    break;
                case CustomerQueryProperty.FaxNumber:
                    columnName = "FAX_Number";
                    break;
                case CustomerQueryProperty.PrimaryContactName:
                    columnName = "";
                    break;
                case CustomerQueryProperty.ContactPhone1Number:
                    columnName = "Telephone1";
                    break;
                case CustomerQueryProperty.ContactPhone2Number:
                    columnName = "Telephone2";
                    break;
                case CustomerQueryProperty.ContactFaxNumber:
                    columnName = "Fax";
                    break;
                case CustomerQueryProperty.IsInactive:
                    columnName = "CustomerIsInactive";
                    break;

                // Both properties resolve to EmpRecordNumber. AliasDictionary qualifies
                // EmployeeRecordNumber with the CUST alias and ContactRecordNumber with the EMP
                // alias, so the two read the same column name from different tables.
                case CustomerQueryProperty.EmployeeRecordNumber:
                case CustomerQueryProperty.ContactRecordNumber:
                    columnName = "EmpRecordNumber";
                    break;
                case CustomerQueryProperty.EmployeeID:
                    columnName = "EmployeeID";
                    break;
                case CustomerQueryProperty.CustomCol1:
                    columnName = "CustomField1";
                    break;
                case CustomerQueryProperty.CustomCol2:
                    columnName = "CustomField2";
                    break;
                case CustomerQueryProperty.CustomCol3:
                    columnName = "CustomField3";
                    break;
                case CustomerQueryProperty.CustomCol4:
                    columnName = "CustomField4";
                    break;
                case CustomerQueryProperty.CustomCol5:
                    columnName = "CustomField5";
                    break;
            }

            return columnName;
        }

        /// <summary>
        /// Returns the alias-qualified expression for a property from AliasDictionary. Catching
        /// KeyNotFoundException turns a property with no entry into a null result instead of an
        /// exception. Reading AliasDictionary here also builds the cache on the first call.
        /// </summary>
        public override string FullColumnNameFromEnum(Enum value)
        {
            string str = null;
            CustomerQueryProperty prop = (CustomerQueryProperty)value;
            try
            {
                str = AliasDictionary[prop];
            }
            catch (KeyNotFoundException)
            {
            }

            return str;
        }

        /// <summary>
        /// The dictionary is built on first read and kept in m_aliasDictionary, so later reads
        /// return the same instance. Each entry is produced by ColumnNameFromEnum, so renaming a
        /// column there changes the qualified expression here too. Dictionary.Add throws
        /// ArgumentException on a repeated key, so each property may be entered only once.
        /// </summary>
        public override Dictionary<Enum, string> AliasDictionary
        {
            get
            {
                if (m_aliasDictionary == null)
                {
                    m_aliasDictionary = new Dictionary<Enum, string>();

                    // Customers table
                    m_aliasDictionary.Add(CustomerQueryProperty.CustomerRecordNumber,
                                          BuildColumnName(CUSTOMER_ALIAS,
                                                          ColumnNameFromEnum(
                                                              CustomerQueryProperty.CustomerRecordNumber)));
                    m_aliasDictionary.Add(CustomerQueryProperty.CustomerID,
                                          BuildColumnName(CUSTOMER_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.CustomerID)));
                    m_aliasDictionary.Add(CustomerQueryProperty.CustomerType,
                                          BuildColumnName(CUSTOMER_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.CustomerType)));
                    m_aliasDictionary.Add(CustomerQueryProperty.CompanyName,
                                          BuildColumnName(CUSTOMER_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.CompanyName)));
                    m_aliasDictionary.Add(CustomerQueryProperty.IsInactive,
                                          BuildColumnName(CUSTOMER_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.IsInactive)));

                    // Phone columns
                    m_aliasDictionary.Add(CustomerQueryProperty.Phone1Number,
                                          BuildColumnName(CUSTOMER_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.Phone1Number)));
                    m_aliasDictionary.Add(CustomerQueryProperty.Phone2Number,
                                          BuildColumnName(CUSTOMER_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.Phone2Number)));
                    m_aliasDictionary.Add(CustomerQueryProperty.FaxNumber,
                                          BuildColumnName(CUSTOMER_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.FaxNumber)));
                    m_aliasDictionary.Add(CustomerQueryProperty.PrimaryContactName,
                                          BuildColumnName(null,
                                                          ColumnNameFromEnum(CustomerQueryProperty.PrimaryContactName)));


                    // CustCustomCol  
                    m_aliasDictionary.Add(CustomerQueryProperty.CustomCol1,
                                          BuildColumnName(CUSTOMER_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.CustomCol1)));
                    m_aliasDictionary.Add(CustomerQueryProperty.CustomCol2,
                                          BuildColumnName(CUSTOMER_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.CustomCol2)));
                    m_aliasDictionary.Add(CustomerQueryProperty.CustomCol3,
                                          BuildColumnName(CUSTOMER_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.CustomCol3)));
                    m_aliasDictionary.Add(CustomerQueryProperty.CustomCol4,
                                          BuildColumnName(CUSTOMER_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.CustomCol4)));
                    m_aliasDictionary.Add(CustomerQueryProperty.CustomCol5,
                                          BuildColumnName(CUSTOMER_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.CustomCol5)));


                    // Employee table
                    m_aliasDictionary.Add(CustomerQueryProperty.EmployeeRecordNumber,
                                          BuildColumnName(CUSTOMER_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.EmployeeRecordNumber)));
                    // EmployeeID and ContactRecordNumber are qualified with EMP, while the entry
                    // just above reads EmployeeRecordNumber from the customer row under CUST.
                    // AppendJoinClause in this class joins only Address and Contacts. An
                    // EMP-qualified column therefore needs the Employee table under alias EMP
                    // somewhere in the query's FROM or JOIN text.
                    m_aliasDictionary.Add(CustomerQueryProperty.EmployeeID,
                                          BuildColumnName(EMPLOYEE_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.EmployeeID)));
                    m_aliasDictionary.Add(CustomerQueryProperty.ContactRecordNumber,
                                          BuildColumnName(EMPLOYEE_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.ContactRecordNumber)));


                    // Address table
                    m_aliasDictionary.Add(CustomerQueryProperty.RecordNumber,
                                          BuildColumnName(ADDRESS_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.RecordNumber)));
                    // The RecordNumber entry just above is the address row's CustomerRecordNumber
                    // under ADDR. AppendAddressJoinClause compares it with the customer's own
                    // CustomerRecordNumber under CUST.
                    m_aliasDictionary.Add(CustomerQueryProperty.AddressTypeNumber,
                                          BuildColumnName(ADDRESS_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.AddressTypeNumber)));
                    m_aliasDictionary.Add(CustomerQueryProperty.AddressRecordNumber,
                                          BuildColumnName(ADDRESS_ALIAS,
                                                          ColumnNameFromEnum(
                                                              CustomerQueryProperty.AddressRecordNumber)));
                    m_aliasDictionary.Add(CustomerQueryProperty.AddressCity,
                                          BuildColumnName(ADDRESS_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.AddressCity)));
                    m_aliasDictionary.Add(CustomerQueryProperty.AddressState,
                                          BuildColumnName(ADDRESS_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.AddressState)));
                    m_aliasDictionary.Add(CustomerQueryProperty.AddressZip,
                                          BuildColumnName(ADDRESS_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.AddressZip)));

                    // Contact table
                    m_aliasDictionary.Add(CustomerQueryProperty.ContactIsPrimary,
                                          BuildColumnName(CONTACT_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.ContactIsPrimary)));
                    // This entry and ContactIsPrimary just above are the two contact columns
                    // AppendPrimaryContactJoinClause uses. One ties a contact to its customer, and
                    // the other keeps only the contact flagged as primary.
                    m_aliasDictionary.Add(CustomerQueryProperty.ContactCustomerRecordNumber,
                                          BuildColumnName(CONTACT_ALIAS,
                                                          ColumnNameFromEnum(
                                                              CustomerQueryProperty.ContactCustomerRecordNumber)));
                    m_aliasDictionary.Add(CustomerQueryProperty.ContactAddressRecordNumber,
                                          BuildColumnName(CONTACT_ALIAS,
                                                          ColumnNameFromEnum(
                                                              CustomerQueryProperty.ContactAddressRecordNumber)));
                    m_aliasDictionary.Add(CustomerQueryProperty.ContactFirstName,
                                          BuildColumnName(CONTACT_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.ContactFirstName)));
                    m_aliasDictionary.Add(CustomerQueryProperty.ContactLastName,
                                          BuildColumnName(CONTACT_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.ContactLastName)));
                    m_aliasDictionary.Add(CustomerQueryProperty.ContactPhone1Number,
                                          BuildColumnName(CONTACT_ALIAS,
                                                          ColumnNameFromEnum(
                                                              CustomerQueryProperty.ContactPhone1Number)));
                    m_aliasDictionary.Add(CustomerQueryProperty.ContactPhone2Number,
                                          BuildColumnName(CONTACT_ALIAS,
                                                          ColumnNameFromEnum(
                                                              CustomerQueryProperty.ContactPhone2Number)));
                    m_aliasDictionary.Add(CustomerQueryProperty.ContactFaxNumber,
                                          BuildColumnName(CONTACT_ALIAS,
                                                          ColumnNameFromEnum(CustomerQueryProperty.ContactFaxNumber)));


                    // The full-name entries produce "last first" and "first last" text: for example,
                    // FirstName "Ann" and LastName "Lee" give "Lee Ann" and "Ann Lee". The nested CONCAT joins
                    // three parts where the database's CONCAT takes only two arguments.
                    m_aliasDictionary.Add(CustomerQueryProperty.PrimaryContactFullNameLastFirst,
                                          string.Format("CONCAT({1}, CONCAT(' ', {0}))",
                                                        BuildColumnName(CONTACT_ALIAS,
                                                                        ColumnNameFromEnum(CustomerQueryProperty.ContactFirstName)),
                                                        BuildColumnName(CONTACT_ALIAS,
                                                                        ColumnNameFromEnum(CustomerQueryProperty.ContactLastName))));

                    m_aliasDictionary.Add(CustomerQueryProperty.PrimaryContactFullNameFirstLast,
                                          string.Format("CONCAT({0}, CONCAT(' ', {1}))",
                                                        BuildColumnName(CONTACT_ALIAS,
                                                                        ColumnNameFromEnum(CustomerQueryProperty.ContactFirstName)),
                                                        BuildColumnName(CONTACT_ALIAS,
                                                                        ColumnNameFromEnum(CustomerQueryProperty.ContactLastName))));
                }

                return m_aliasDictionary;
            }
        }

        #endregion

        /// <summary>
        /// Starts the FROM text with the Customers table under the CUST alias, which the
        /// CUST-qualified entries in AliasDictionary refer to. SQL_FROM_ALIAS is filled with the
        /// formatted table name and then the alias.
        /// </summary>
        protected override void AppendFromClause(System.Text.StringBuilder sql)
        {
            sql.Append(string.Format(SQL_FROM_ALIAS,
                                        DbManager.Instance.FormatTableName(CUSTOMER_TABLE),
                                        CUSTOMER_ALIAS));
        }

        /// <summary>
        /// Joins the address and then the primary contact onto the customer row. Both joins compare
        /// against the customer's CustomerRecordNumber under CUST, so they must follow the FROM
        /// text that AppendFromClause writes.
        /// </summary>
        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
        {
            AppendAddressJoinClause(sql, settings);

            AppendPrimaryContactJoinClause(sql, settings);

        }

        /// <summary>
        /// Joins Address under ADDR by matching the customer's CustomerRecordNumber to the address
        /// row's CustomerRecordNumber, which is the RecordNumber property. INNER_JOIN_STATEMENT
        /// receives the table, the alias, the customer column and then the address column.
        /// </summary>
        protected void AppendAddressJoinClause(StringBuilder sql, QuerySpecification settings)
        {

            sql.Append(string.Format(INNER_JOIN_STATEMENT,
                                        DbManager.Instance.FormatTableName(ADDRESS_TABLE),
                                        ADDRESS_ALIAS,
                                        FullColumnNameFromEnum(
                                            CustomerQueryProperty.CustomerRecordNumber),
                                        FullColumnNameFromEnum(CustomerQueryProperty.RecordNumber)));
        }

        /// <summary>
        /// Joins Contacts under CONT, matching the customer's CustomerRecordNumber to the contact's
        /// CustomerRecord column. It then appends a test that IsPrimaryContact equals 1, so only
        /// contacts flagged primary are joined. The extra condition is appended directly after the
        /// join text, so it relies on INNER_JOIN_STATEMENT ending with its join condition.
        /// </summary>
        protected void AppendPrimaryContactJoinClause(StringBuilder sql, QuerySpecification settings)
        {
            sql.Append(string.Format(INNER_JOIN_STATEMENT,
                DbManager.Instance.FormatTableName(CONTACT_TABLE),
                CONTACT_ALIAS,
                FullColumnNameFromEnum(CustomerQueryProperty.CustomerRecordNumber),
                FullColumnNameFromEnum(CustomerQueryProperty.ContactCustomerRecordNumber)));
            sql.Append(string.Format(" AND {0} = {1}",
                FullColumnNameFromEnum(CustomerQueryProperty.ContactIsPrimary),
                "1"));
        }
    }
}
