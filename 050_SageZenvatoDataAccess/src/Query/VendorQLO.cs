/*
 * Maps vendor query properties to database column names and builds the FROM and JOIN text of a
 * vendor query over the Vendors, Address and Employee tables. ColumnNameFromEnum gives the bare
 * column name for a property. AliasDictionary pairs each property with that name qualified by the
 * alias of the table it belongs to, and builds the map once and caches it. FullColumnNameFromEnum
 * reads from that map, and the join helpers use it for their ON conditions, so the aliases must
 * match the ones AppendFromClause and the joins declare. The join helpers belong after
 * AppendFromClause, since their conditions refer to the VEND alias it introduces.
 */
namespace Sage.Zenvato.DataAccess.Query
{
    using System.Collections.Generic;
    using System.Text;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.Zenvato.DataTypes;
    using Sage.Zenvato.Common.Query;
    using VendorQueryProperty = Sage.Zenvato.DataTypes.QueryEnums.VendorQueryProperty;

    /// <summary>
    /// Subclasses share the table names and aliases below. A table name is passed through
    /// DbManager.Instance.FormatTableName, while an alias is written as is and is also the prefix
    /// handed to BuildColumnName for that table's columns.
    /// </summary>
    public abstract class VendorQLO : BaseQLO
    {
        protected const string VENDOR_TABLE = "Vendors";
        protected const string ADDRESS_TABLE = "Address";
        protected const string EMPLOYEE_TABLE = "Employee";

        /// <summary>
        /// Changing an alias here changes both the alias declared in the FROM or JOIN text and
        /// every qualified column built from it, so the two stay in step.
        /// </summary>
        protected const string VENDOR_ALIAS = "VEND";
        protected const string ADDRESS_ALIAS = "ADDR";
        protected const string EMPLOYEE_ALIAS = "EMP";

        /// <summary>
        /// Names VendorQueryProperty as the enum this class works with; ColumnNameFromEnum and
        /// FullColumnNameFromEnum cast every value they receive to that type.
        /// </summary>
        public override System.Type ListViewEnumType
        {
            get
            {
                return typeof(VendorQueryProperty);
            }
        }

		/// <summary>
		/// Returns the bare column name for a property, with no table alias, and an empty string
		/// for any value without a case below. Some properties share a column name because the same
		/// column exists on two tables. VendorRecordNumber and VendorRecordNumberForAddress both
		/// give VendorRecordNumber, and the two employee record properties both give
		/// EmpRecordNumber. Only the alias added in AliasDictionary tells them apart.
		/// </summary>
		internal override string ColumnNameFromEnum(System.Enum value)
		{
            string result = string.Empty;
            switch ((VendorQueryProperty)value)
            {
                case VendorQueryProperty.ID:
                    result = "VendorID";
                    break;
                case VendorQueryProperty.VendorType:
                    result = "VendorType";
                    break;
                case VendorQueryProperty.Name:
                    result = "Name";
                    break;
                case VendorQueryProperty.AddressRecordNumber:
                    result = "AddressRecordNumber";
                    break;
                case VendorQueryProperty.AddressTypeNumber:
                    result = "AddressTypeNumber";
                    break;
                case VendorQueryProperty.VendorRecordNumber:
                    result = "VendorRecordNumber";
                    break;
                // Same column name as VendorRecordNumber above; AliasDictionary qualifies this one
                // with the Address alias so it names the Address side of the join.
                case VendorQueryProperty.VendorRecordNumberForAddress:
                    result = "VendorRecordNumber";
                    break;
                case VendorQueryProperty.BillingCity:
                    result = "City";
                    break;
                case VendorQueryProperty.BillingState:
                    result = "State";
                    break;
                case VendorQueryProperty.BillingZip:
                    result = "Zip";
                    break;
                case VendorQueryProperty.PhoneNumber:
                    result = "PhoneNumber";
                    break;
                case VendorQueryProperty.PhoneNumber2:
                    result = "PhoneNumber2";
                    break;
                case VendorQueryProperty.FAXNumber:
                    result = "FAXNumber";
                    break;
                case VendorQueryProperty.Contact:
                    result = "Contact";
                    break;
                case VendorQueryProperty.IsInactive:
                    result = "IsInactive";
                    break;
                // Both properties fall through to one column name. AliasDictionary puts the first
                // under the vendor alias and the second under the employee alias, which gives
                // AppendEmployeeJoinClause both sides of its condition.
                case VendorQueryProperty.VendorEmpRecordNumber:
                case VendorQueryProperty.VendorEmpRecordNumberForAddress:
                    result = "EmpRecordNumber";
                    break;
                case VendorQueryProperty.EmployeeID:
                    result = "EmployeeID";
                    break;
                case VendorQueryProperty.CustomField0:
                    result = "CustomField0";
                    break;
                case VendorQueryProperty.CustomField1:
                    result = "CustomField1";
                    break;
                case VendorQueryProperty.CustomField2:
                    result = "CustomField2";
                    break;
                case VendorQueryProperty.CustomField3:
                    result = "CustomField3";
                    break;
                case VendorQueryProperty.CustomField4:
                    result = "CustomField4";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns the alias-qualified column for a property. The KeyNotFoundException from the
        /// lookup is caught, so a VendorQueryProperty value with no entry in AliasDictionary gives
        /// null rather than an exception.
        /// </summary>
        public override string FullColumnNameFromEnum(System.Enum value)
        {
            string result = null;
            VendorQueryProperty type = (VendorQueryProperty)value;

            try
            {
                result = AliasDictionary[type];
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                // return null
            }
            return result;
        }

        /// <summary>
        /// Builds the property-to-qualified-column map on first read and keeps it in the cached
        /// field, so later reads return the same instance. Each entry is BuildColumnName applied to
        /// a table alias and the bare name from ColumnNameFromEnum, and the alias chosen decides
        /// which table the property reads from. Dictionary.Add throws on a duplicate key, so each
        /// property may be added only once here.
        /// </summary>
        public override Dictionary<System.Enum, string> AliasDictionary
        {
            get
            {
                if (m_aliasDictionary == null)
                {
                    m_aliasDictionary = new Dictionary<System.Enum, string>();

                    // vendor table columns alias
                    m_aliasDictionary.Add(VendorQueryProperty.VendorRecordNumber, BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(VendorQueryProperty.VendorRecordNumber)));
                    m_aliasDictionary.Add(VendorQueryProperty.ID, BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(VendorQueryProperty.ID)));
                    m_aliasDictionary.Add(VendorQueryProperty.VendorType, BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(VendorQueryProperty.VendorType)));
                    m_aliasDictionary.Add(VendorQueryProperty.Name, BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(VendorQueryProperty.Name)));
                    m_aliasDictionary.Add(VendorQueryProperty.IsInactive, BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(VendorQueryProperty.IsInactive)));
                    m_aliasDictionary.Add(VendorQueryProperty.PhoneNumber, BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(VendorQueryProperty.PhoneNumber)));
                    m_aliasDictionary.Add(VendorQueryProperty.PhoneNumber2, BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(VendorQueryProperty.PhoneNumber2)));
                    m_aliasDictionary.Add(VendorQueryProperty.FAXNumber, BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(VendorQueryProperty.FAXNumber)));
                    m_aliasDictionary.Add(VendorQueryProperty.Contact, BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(VendorQueryProperty.Contact)));
                    m_aliasDictionary.Add(VendorQueryProperty.VendorEmpRecordNumber, BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(VendorQueryProperty.VendorEmpRecordNumber)));
                    m_aliasDictionary.Add(VendorQueryProperty.CustomField0, BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(VendorQueryProperty.CustomField0)));
                    m_aliasDictionary.Add(VendorQueryProperty.CustomField1, BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(VendorQueryProperty.CustomField1)));
                    m_aliasDictionary.Add(VendorQueryProperty.CustomField2, BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(VendorQueryProperty.CustomField2)));
                    m_aliasDictionary.Add(VendorQueryProperty.CustomField3, BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(VendorQueryProperty.CustomField3)));
                    m_aliasDictionary.Add(VendorQueryProperty.CustomField4, BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(VendorQueryProperty.CustomField4)));

                    // address table columns alias
                    m_aliasDictionary.Add(VendorQueryProperty.VendorRecordNumberForAddress, BuildColumnName(ADDRESS_ALIAS, ColumnNameFromEnum(VendorQueryProperty.VendorRecordNumberForAddress)));
                    m_aliasDictionary.Add(VendorQueryProperty.AddressTypeNumber, BuildColumnName(ADDRESS_ALIAS, ColumnNameFromEnum(VendorQueryProperty.AddressTypeNumber)));
                    m_aliasDictionary.Add(VendorQueryProperty.AddressRecordNumber, BuildColumnName(ADDRESS_ALIAS, ColumnNameFromEnum(VendorQueryProperty.AddressRecordNumber)));
                    m_aliasDictionary.Add(VendorQueryProperty.BillingCity, BuildColumnName(ADDRESS_ALIAS, ColumnNameFromEnum(VendorQueryProperty.BillingCity)));
                    m_aliasDictionary.Add(VendorQueryProperty.BillingState, BuildColumnName(ADDRESS_ALIAS, ColumnNameFromEnum(VendorQueryProperty.BillingState)));
                    m_aliasDictionary.Add(VendorQueryProperty.BillingZip, BuildColumnName(ADDRESS_ALIAS, ColumnNameFromEnum(VendorQueryProperty.BillingZip)));

                    // employee table columns alias
                    m_aliasDictionary.Add(VendorQueryProperty.VendorEmpRecordNumberForAddress, BuildColumnName(EMPLOYEE_ALIAS, ColumnNameFromEnum(VendorQueryProperty.VendorEmpRecordNumberForAddress)));
                    m_aliasDictionary.Add(VendorQueryProperty.EmployeeID, BuildColumnName(EMPLOYEE_ALIAS, ColumnNameFromEnum(VendorQueryProperty.EmployeeID)));
                }

                return m_aliasDictionary;
            }
        }

        /// <summary>
        /// Writes the FROM clause naming the Vendors table under the VEND alias, which qualifies
        /// every vendor-column entry in AliasDictionary.
        /// </summary>
        protected override void AppendFromClause(StringBuilder sql)
        {
            sql.Append(string.Format(BaseQLO.SQL_FROM_ALIAS, DbManager.Instance.FormatTableName(VENDOR_TABLE), VENDOR_ALIAS));
        }

        /// <summary>
        /// Appends a LEFT JOIN to Address on matching vendor record numbers, then ANDs on an
        /// address type of zero. Vendors with no type-zero address stay in the result with null
        /// address columns. Because the type test sits in the join condition rather than in a WHERE
        /// clause, it narrows which address rows are joined without filtering out vendors.
        /// </summary>
        protected void AppendAddressJoinClause(StringBuilder sql, QuerySpecification settings)
        {
            // vendor and address
            sql.Append(string.Format(BaseQLO.LEFT_JOIN_STATEMENT, DbManager.Instance.FormatTableName(ADDRESS_TABLE), ADDRESS_ALIAS,
                FullColumnNameFromEnum(VendorQueryProperty.VendorRecordNumber),
                FullColumnNameFromEnum(VendorQueryProperty.VendorRecordNumberForAddress)));
            // more join criteria - searching against the primary address only (type 0)
            sql.Append(BaseQLO.SQL_AND_OPERATOR);
            sql.Append(string.Format(SQL_EQUAL_OPERATOR, FullColumnNameFromEnum(VendorQueryProperty.AddressTypeNumber), (ushort)0));
        }

        /// <summary>
        /// Joins Employee where the vendor's EmpRecordNumber equals the employee's EmpRecordNumber.
        /// Because this is an inner join, any vendor whose EmpRecordNumber has no matching Employee
        /// row is left out of the result.
        /// </summary>
        protected void AppendEmployeeJoinClause(StringBuilder sql, QuerySpecification settings)
        {
            // vendor and employee
            // NOTE: Vendor join is always an inner join
            sql.Append(string.Format(BaseQLO.INNER_JOIN_STATEMENT, DbManager.Instance.FormatTableName(EMPLOYEE_TABLE), EMPLOYEE_ALIAS, 
                FullColumnNameFromEnum(VendorQueryProperty.VendorEmpRecordNumber), 
                FullColumnNameFromEnum(VendorQueryProperty.VendorEmpRecordNumberForAddress)));
        }
    }
}
