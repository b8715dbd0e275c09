using System;
using System.Data;

namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>
    /// The reclassify utility's data: the payroll fields in two tables, Benefits and Taxes (the two grids),
    /// each row a field with its name, its category (BenefitType, the UniqueValue of an entry of
    /// ReclassifyBenefitTypeList), its index, whether employee or company pays it, and its related field.
    /// A category given to a second field of the same payer is refused (ValidationErrorDupBenefit).
    /// </summary>
    public class ReclassifyPayrollUI : DataSet
    {
        public const string BenefitsTableName = "Benefits", TaxesTableName = "Taxes";

        /// <summary>Who pays a payroll field.</summary>
        public enum PRFieldContributor
        {
            Unknown = 0,
            Employee = 1,
            Company = 2,
        }

        /// <summary>A category given to two fields of the same payer.</summary>
        public class ValidationErrorDupBenefit : Exception
        {
            public ValidationErrorDupBenefit(int duplicateUniqueBenefitValue)
                : base("Duplicate payroll field category")
            {
                DuplicateUniqueBenefitValue = duplicateUniqueBenefitValue;
            }

            public int DuplicateUniqueBenefitValue { get; private set; }
        }

        /// <summary>A field put in a vacation or sick category that has no accrual set up.</summary>
        public class VacationSickAccureMissing : Exception
        {
            public VacationSickAccureMissing(int prFieldIdxInError, int uniqueBenefitValue)
                : base("Vacation or sick accrual not defined")
            {
                PRFieldIdxInError = prFieldIdxInError;
                UniqueBenefitValue = uniqueBenefitValue;
            }

            public int PRFieldIdxInError { get; private set; }
            public int UniqueBenefitValue { get; private set; }
        }

        public ReclassifyPayrollUI()
        {
            DataSetName = "ReclassifyPayrollUI";
            Tables.Add(NewTable(BenefitsTableName, "RelatedIdx"));
            Tables.Add(NewTable(TaxesTableName, "RelatedFieldIdx"));
        }

        /// <summary>The categories the BenefitType columns hold; set by the UI model.</summary>
        public ReclassifyBenefitTypeList BenefitTypes { get; set; }

        public DataTable Benefits
        {
            get { return Tables[BenefitsTableName]; }
        }

        public DataTable Taxes
        {
            get { return Tables[TaxesTableName]; }
        }

        /// <summary>Company fields take the alternate list of benefit categories.</summary>
        public bool UsesAltBenefitCatagoryList(int prFieldIdx)
        {
            DataRow row = FindRow(prFieldIdx);
            return row != null && (int)row["PRFieldContributor"] == (int)PRFieldContributor.Company;
        }

        /// <summary>The row of a payroll field, in either table.</summary>
        public DataRow FindRow(int prFieldIdx)
        {
            foreach (DataTable table in Tables)
            {
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState != DataRowState.Deleted && (int)row["PRFieldIdx"] == prFieldIdx)
                        return row;
                }
            }
            return null;
        }

        private DataTable NewTable(string name, string relatedColumn)
        {
            DataTable table = new DataTable(name);
            table.Columns.Add("PRFieldName", typeof(string));
            table.Columns.Add("BenefitType", typeof(int));
            table.Columns.Add("sort_BenefitType", typeof(string));
            table.Columns.Add("PRFieldIdx", typeof(int));
            table.Columns.Add("PRFieldContributor", typeof(int));
            table.Columns.Add(relatedColumn, typeof(int));
            table.ColumnChanging += OnColumnChanging;
            table.ColumnChanged += OnColumnChanged;
            return table;
        }

        private void OnColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName != "BenefitType" || BenefitTypes == null || !(e.ProposedValue is int))
                return;
            int value = (int)e.ProposedValue;
            if (!BenefitTypes.IsUniqueValueSingle(value))
                return;
            int contributor = (int)e.Row["PRFieldContributor"];
            foreach (DataTable table in Tables)
            {
                foreach (DataRow other in table.Rows)
                {
                    if (other != e.Row && other.RowState != DataRowState.Deleted
                        && (int)other["BenefitType"] == value && (int)other["PRFieldContributor"] == contributor)
                        throw new ValidationErrorDupBenefit(value);
                }
            }
        }

        private void OnColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName == "BenefitType" && BenefitTypes != null && e.Row["BenefitType"] is int)
                e.Row["sort_BenefitType"] = BenefitTypes.GetDisplayNameForUniqueValue((int)e.Row["BenefitType"]);
        }
    }
}
