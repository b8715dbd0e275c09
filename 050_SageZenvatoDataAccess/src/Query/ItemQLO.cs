/*
 * Maps item query properties to SQL expressions over the LineItem table and builds FROM and JOIN
 * text that left-joins the preferred vendor and the preferred collector employee. One shared
 * instance, created on first use of Instance, holds an alias dictionary built once from every
 * ItemQueryProperty value. FullColumnNameFromEnum reads that dictionary, and the join builder uses
 * the qualified names it returns. The ItemClass property is exposed as a CASE expression that
 * turns the stored number into the text ItemClassTypes gives for each InventoryItemType.
 */
#region Namespace Imports

using System;
using System.Collections.Generic;
using System.Text;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Query;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.DataTypes.QueryEnums;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

#endregion

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// This class overs being able to
    /// query for Items
    /// </summary>
    public class ItemQLO : BaseQLO
    {
        private const string ITEM_TABLE = "LineItem";
        private const string VENDOR_TABLE = "Vendors";
        private const string EMPLOYEE_TABLE = "Employee";
        private const string ITEM_ALIAS = "ITEM";
        private const string VENDOR_ALIAS = "VEND";
        private const string EMPLOYEE_ALIAS = "EMP";
        /// <summary>
        /// These are the templates for the ItemClass expression. The qualified ItemClass column
        /// fills the CASE, and BuildItemClassWhenClause supplies one WHEN line per inventory item
        /// type, with the type's text written as a quoted SQL string literal.
        /// </summary>
        private const string ITEM_CLASS_SQL = @"
                           CASE {0} {1}
                           END";
        private const string WHEN_STR_SQL = "WHEN {0} THEN '{1}'";
        private static ItemQLO s_instance;

        private ItemQLO()
        {
        }

        /// <summary>
        /// This property returns the singleton instance
        /// of the ItemQLO class
        /// </summary>
        public static ItemQLO Instance
        {
            get
            {
                // The instance is created on the first read. The constructor is private, so this
                // property is the only way to obtain an instance, and all callers then share one
                // cached alias dictionary.
                if (s_instance == null)
                {
                    s_instance = new ItemQLO();
                }

                return s_instance;
            }
        }

        /// <summary>
        /// This properties returns the relevant ListView
        /// enum type
        /// </summary>
        public override Type ListViewEnumType
        {
            get { return typeof (ItemQueryProperty); }
        }

        public override Dictionary<Enum, string> AliasDictionary
        {
            get
            {
                if (m_aliasDictionary == null)
                {
                    m_aliasDictionary = new Dictionary<Enum, string>();
                    // Iterates every value of ItemQueryProperty, so a new enum member gets an
                    // entry under the ITEM alias unless a case below routes it elsewhere. A member
                    // with no case in ColumnNameFromEnum is passed on with a null column name.
                    // Dictionary.Add throws ArgumentException on a repeated key, so enum members
                    // must not share a value.
                    foreach (ItemQueryProperty prop in Enum.GetValues(typeof (ItemQueryProperty)))
                    {
                        switch (prop)
                        {
                            case ItemQueryProperty.VendorRecordNumber:
                            case ItemQueryProperty.VendorID:
                                m_aliasDictionary.Add(prop,
                                                      BuildColumnName(VENDOR_ALIAS, ColumnNameFromEnum(prop)));
                                break;
                            case ItemQueryProperty.EmployeeRecordNumber:
                            case ItemQueryProperty.CollectorsID:
                                m_aliasDictionary.Add(prop,
                                                      BuildColumnName(EMPLOYEE_ALIAS, ColumnNameFromEnum(prop)));
                                break;
                            case ItemQueryProperty.ItemClass:
                                m_aliasDictionary.Add(prop,
                                                      string.Format(ITEM_CLASS_SQL,
                                                                    BuildColumnName(ITEM_ALIAS, ColumnNameFromEnum(prop)),
                                                                    BuildItemClassWhenClause()));
                                break;
                            // PreferredVendorRecordNumber and PreferredCollectorRecordNumber fall
                            // through to this default case. They therefore read the item's own
                            // VendorRecordNumber and EmpRecordNumber under ITEM.
                            // VendorRecordNumber and EmployeeRecordNumber read the same column
                            // names under VEND and EMP, and AppendJoinClause compares each of
                            // these pairs.
                            default:
                                m_aliasDictionary.Add(prop,
                                                      BuildColumnName(ITEM_ALIAS, ColumnNameFromEnum(prop)));
                                break;
                        }
                    }
                }

                return m_aliasDictionary;
            }
        }

        /// <summary>
        /// Returns the bare column name for a property, or null for a value with no case.
        /// </summary>
        internal override string ColumnNameFromEnum(Enum value)
        {
            string columnName = null;

            switch ((ItemQueryProperty) value)
            {
                case ItemQueryProperty.ItemID:
                    columnName = "ItemID";
                    break;
                case ItemQueryProperty.ItemDescription:
                    columnName = "ItemDescription";
                    break;
                case ItemQueryProperty.Category:
                    columnName = "Category";
                    break;
                case ItemQueryProperty.CustomCol1:
                    columnName = "CustomField1";
                    break;
                case ItemQueryProperty.CustomCol2:
                    columnName = "CustomField2";
                    break;
                case ItemQueryProperty.CustomCol3:
                    columnName = "CustomField3";
                    break;
                case ItemQueryProperty.CustomCol4:
                    columnName = "CustomField4";
                    break;
                case ItemQueryProperty.CustomCol5:
                    columnName = "CustomField5";
                    break;
                case ItemQueryProperty.ItemIsInactive:
                    columnName = "ItemIsInactive";
                    break;
                case ItemQueryProperty.SalesDescription:
                    columnName = "SalesDescription";
                    break;
                case ItemQueryProperty.PurchaseDescription:
                    columnName = "PurchaseDescription";
                    break;
                case ItemQueryProperty.Note:
                    columnName = "Note";
                    break;
                case ItemQueryProperty.Location:
                    columnName = "Location";
                    break;
                case ItemQueryProperty.ItemClass:
                    columnName = "ItemClass";
                    break;
                case ItemQueryProperty.VendorID:
                    columnName = "VendorID";
                    break;
                case ItemQueryProperty.PreferredVendorRecordNumber:
                case ItemQueryProperty.VendorRecordNumber:
                    columnName = "VendorRecordNumber";
                    break;
                // CollectorsID reads the employee's EmployeeID column; AliasDictionary qualifies
                // it with EMP, which the employee left join provides.
                case ItemQueryProperty.CollectorsID:
                    columnName = "EmployeeID";
                    break;
                case ItemQueryProperty.PreferredCollectorRecordNumber:
                case ItemQueryProperty.EmployeeRecordNumber:
                    columnName = "EmpRecordNumber";
                    break;
                // The cost and markup properties take their column names from InventoryItemDLO's
                // own mapping, so they always match whatever that mapping returns.
                case ItemQueryProperty.MaximumUnitCost:
                    columnName = InventoryItemDLO.Instance.ColumnNameFromEnum(InventoryItemProperty.MaximumUnitCost);
                    break;
                case ItemQueryProperty.MarkupPercent:
                    columnName = InventoryItemDLO.Instance.ColumnNameFromEnum(InventoryItemProperty.MarkupPercent);
                    break;
                case ItemQueryProperty.PurchaseUnitCost:
                    columnName = InventoryItemDLO.Instance.ColumnNameFromEnum(
                        InventoryItemProperty.PurchaseCost);
                    break;
            }

            return columnName;
        }

        /// <summary>
        /// Looks up the qualified expression in AliasDictionary and returns null instead of
        /// throwing when the property has no entry. For ItemClass the result is the whole CASE
        /// expression, not a plain column.
        /// </summary>
        public override string FullColumnNameFromEnum(Enum value)
        {
            string str = null;
            ItemQueryProperty prop = (ItemQueryProperty) value;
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
        /// This method appends the From clause to the Sql
        /// </summary>
        /// <param name="sql">The sql string</param>
        protected override void AppendFromClause(StringBuilder sql)
        {
            sql.Append(string.Format(SQL_FROM_ALIAS,
                                        DbManager.Instance.FormatTableName(ITEM_TABLE),
                                        ITEM_ALIAS));
        }

        /// <summary>
        /// This method appends the join clause to the Sql
        /// </summary>
        /// <param name="sql">The sql string</param>
        /// <param name="settings">The query spec</param>
        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
        {
            // As left joins, these keep items that have no preferred vendor or collector, with the
            // VEND and EMP columns null for them. The vendor join matches VendorRecordNumber under
            // VEND to VendorRecordNumber under ITEM. The employee join matches EmpRecordNumber
            // under EMP to EmpRecordNumber under ITEM.
            sql.Append(string.Format(LEFT_JOIN_STATEMENT,
                                        DbManager.Instance.FormatTableName(VENDOR_TABLE),
                                        VENDOR_ALIAS,
                                        FullColumnNameFromEnum(ItemQueryProperty.VendorRecordNumber),
                                        FullColumnNameFromEnum(ItemQueryProperty.PreferredVendorRecordNumber)));
            sql.Append(string.Format(LEFT_JOIN_STATEMENT,
                                        DbManager.Instance.FormatTableName(EMPLOYEE_TABLE),
                                        EMPLOYEE_ALIAS,
                                        FullColumnNameFromEnum(ItemQueryProperty.EmployeeRecordNumber),
                                        FullColumnNameFromEnum(ItemQueryProperty.PreferredCollectorRecordNumber)));

        }

        /// <summary>
        /// Builds the WHEN list by walking InventoryItemType. For each type it starts a new line
        /// and writes the type's integer value and its ItemClassTypes text in quotes. For example,
        /// a type whose value is 2 gives WHEN 2 THEN followed by that type's quoted text. A stored
        /// number that matches no type gets no WHEN, and since the CASE has no ELSE, it yields SQL
        /// NULL.
        /// </summary>
        protected string BuildItemClassWhenClause()
        {
            StringBuilder sb = new StringBuilder();
            foreach (InventoryItemType t in Enum.GetValues(typeof(InventoryItemType)))
            {
                sb.AppendLine();
                sb.Append(string.Format(WHEN_STR_SQL,
                                        (int) t, 
                                        ItemClassTypes.GetString(t)));
            }
            return sb.ToString();
        }
    }
}
