/*
 * Describes the Phase table for the query layer: a single shared instance exposes the
 * PhaseQueryProperty enum, the Phase table name and its PHASE alias. It registers eight simple
 * columns in the alias dictionary and resolves column names from that dictionary. It adds no join
 * clause, so phase queries read the Phase table alone.
 */
using System;
using System.Text;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes.QueryEnums;
using Sage.Zenvato.Common.Query;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
    internal class PhaseQLO : BaseQLO
    {
        static PhaseQLO s_instance = null;
        public const string PHASE_TABLE = "Phase";
        public const string PHASE_ALIAS = "PHASE";

        protected PhaseQLO()
        {
        }

        /// <summary>
        /// The instance is created on the first read and reused afterwards. The protected
        /// constructor leaves this property as the only way to obtain one from outside subclasses.
        /// </summary>
        public static PhaseQLO Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new PhaseQLO();
                }
                return s_instance;
            }
        }

        public override Type ListViewEnumType
        {
            get { return typeof(PhaseQueryProperty); }
        }

        internal override string ColumnNameFromEnum(Enum value)
        {
            string columnName = string.Empty;

            // Unboxing to PhaseQueryProperty throws InvalidCastException for an enum of any other
            // type. The name itself comes from ResultColumnNameFromEnum.
            PhaseQueryProperty propertyId = (PhaseQueryProperty)value;
            columnName = this.ResultColumnNameFromEnum(value);

            return columnName;
        }

        public override string FullColumnNameFromEnum(Enum value)
        {
            string fullColumnName = null;

            PhaseQueryProperty propertyId = (PhaseQueryProperty)value;

            // A property that is not in the dictionary yields null instead of an exception, so
            // callers must handle null.
            try
            {
                fullColumnName = this.AliasDictionary[propertyId];
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
            }

            return fullColumnName;
        }

        protected override void FillAliasDictionary()
        {
            this.AddSimpleColumnToAliasDictionary(PhaseQueryProperty.PhaseID);
            this.AddSimpleColumnToAliasDictionary(PhaseQueryProperty.Name);
            this.AddSimpleColumnToAliasDictionary(PhaseQueryProperty.CanPostBudget);
            this.AddSimpleColumnToAliasDictionary(PhaseQueryProperty.CanPostEarnedRevenue);
            this.AddSimpleColumnToAliasDictionary(PhaseQueryProperty.Type );
            this.AddSimpleColumnToAliasDictionary(PhaseQueryProperty.BudgetItemType);
            this.AddSimpleColumnToAliasDictionary(PhaseQueryProperty.IsActive);
            this.AddSimpleColumnToAliasDictionary(PhaseQueryProperty.SequencePhaseType);
        }

        /// <summary>
        /// Left empty on purpose: Phase is queried without joins to other tables.
        /// </summary>
        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
        {
        }
        public override string TableName
        {
            // The raw table name passes through DbManager formatting, while RawResultTableName
            // returns the unformatted alias.
            get { return DbManager.Instance.FormatTableName(PHASE_TABLE); }
        }
        public override string RawResultTableName
        {
            get { return PHASE_ALIAS; }
        }
    }
}
