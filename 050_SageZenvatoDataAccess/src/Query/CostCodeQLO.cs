/*
 * Query-layer object for the CostCode table: it supplies the table name, its result alias, the
 * enum of queryable properties and the mapping from those properties to column names used by
 * BaseQLO. One shared instance is handed out through Instance. FillAliasDictionary registers seven
 * properties, and FullColumnNameFromEnum reads from that dictionary.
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
    internal class CostCodeQLO : BaseQLO
    {
        /// <summary>
        /// Created on the first read of Instance and reused by every later caller.
        /// </summary>
        private static CostCodeQLO s_instance = null;
        public const string COSTCODE_TABLE = "CostCode";
        public const string COSTCODE_ALIAS = "COST";
        
        /// <summary>
        /// Protected, so callers outside the class hierarchy obtain the object through Instance.
        /// </summary>
        protected CostCodeQLO() : base() { }

        public static CostCodeQLO Instance
        {
            get
            {
                if (null == s_instance)
                {
                    s_instance = new CostCodeQLO();
                }

                return s_instance;
            }
        }

        public override Type ListViewEnumType
        {
            get
            {
                return typeof(CostCodeQueryProperty);
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException when value is not a CostCodeQueryProperty; the
        /// returned name comes from ResultColumnNameFromEnum.
        /// </summary>
        internal override string ColumnNameFromEnum(Enum value)
        {
            string propertyName = string.Empty;

            CostCodeQueryProperty castValue = (CostCodeQueryProperty)value;

            propertyName = ResultColumnNameFromEnum(value);

            return propertyName;
        }

        /// <summary>
        /// Returns null instead of throwing for any property that FillAliasDictionary did not
        /// register.
        /// </summary>
        public override string FullColumnNameFromEnum(Enum value)
        {
            string columnName = null;
            CostCodeQueryProperty castValue = (CostCodeQueryProperty)value;
            try
            {
                columnName = this.AliasDictionary[castValue];
            }
            catch (KeyNotFoundException){}

            return columnName;
        }

        protected override void FillAliasDictionary()
        {
            this.AddSimpleColumnToAliasDictionary(CostCodeQueryProperty.CostCodeId);
            this.AddSimpleColumnToAliasDictionary(CostCodeQueryProperty.CostCodeRecordNo);
            this.AddSimpleColumnToAliasDictionary(CostCodeQueryProperty.Description);
            this.AddSimpleColumnToAliasDictionary(CostCodeQueryProperty.Inactive);
            this.AddSimpleColumnToAliasDictionary(CostCodeQueryProperty.DateLastMaintained);
            this.AddSimpleColumnToAliasDictionary(CostCodeQueryProperty.DateCreated);
            this.AddSimpleColumnToAliasDictionary(CostCodeQueryProperty.GUID);
        }

        /// <summary>
        /// Adds nothing: cost code queries read only the CostCode table.
        /// </summary>
        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
        {
        }

        public override string TableName
        {
            get
            {
                // The table name goes through DbManager formatting, whereas RawResultTableName
                // returns the COST alias as is.
                return DbManager.Instance.FormatTableName(COSTCODE_TABLE);
            }
        }

        public override string RawResultTableName
        {
            get
            {
                return COSTCODE_ALIAS;
            }
        }
    }
}
