/*
 * Query-layer object for the Employee table, built like the cost code version: a lazily created
 * shared instance, the EmployeeQueryProperty enum type, alias-dictionary lookups that return null
 * on a miss, and an empty join step. It differs in FillAliasDictionary, which registers properties
 * by walking a range of integer values instead of naming them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Query;
using Sage.Zenvato.DataTypes.QueryEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
    internal class EmployeeQLO : BaseQLO
    {
        /// <summary>
        /// Created on the first read of Instance and reused by every later caller.
        /// </summary>
        private static EmployeeQLO s_instance = null;
        public const string EMPLOYEE_TABLE = "Employee";
        public const string EMPLOYEE_ALIAS = "EMPL";
        
        protected EmployeeQLO() : base() { }

        public static EmployeeQLO Instance
        {
            get
            {
                if (null == s_instance)
                {
                    s_instance = new EmployeeQLO();
                }

                return s_instance;
            }
        }

        public override Type ListViewEnumType
        {
            get
            {
                return typeof(EmployeeQueryProperty);
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException when value is not an EmployeeQueryProperty; the
        /// name comes from ResultColumnNameFromEnum.
        /// </summary>
        internal override string ColumnNameFromEnum(Enum value)
        {
            string propertyName = string.Empty;

            EmployeeQueryProperty castValue = (EmployeeQueryProperty)value;

            propertyName = ResultColumnNameFromEnum(value);

            return propertyName;
        }

        /// <summary>
        /// Returns null instead of throwing for any value not registered by FillAliasDictionary.
        /// </summary>
        public override string FullColumnNameFromEnum(Enum value)
        {
            string columnName = null;
            EmployeeQueryProperty castValue = (EmployeeQueryProperty)value;
            try
            {
                columnName = this.AliasDictionary[castValue];
            }
            catch (KeyNotFoundException){}

            return columnName;
        }

        protected override void FillAliasDictionary()
        {
            // Registers each integer value from 0 through 1278, 1279 entries, cast to the enum;
            // the range, not the enum's named members, decides what gets registered.
            for (EmployeeQueryProperty property = 0; (int)property < 1279; property++)
                this.AddSimpleColumnToAliasDictionary(property);
        }

        /// <summary>
        /// Adds nothing: employee queries read only the Employee table.
        /// </summary>
        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
        {
        }

        public override string TableName
        {
            get
            {
                return DbManager.Instance.FormatTableName(EMPLOYEE_TABLE);
            }
        }

        public override string RawResultTableName
        {
            get
            {
                return EMPLOYEE_ALIAS;
            }
        }
    }
}
