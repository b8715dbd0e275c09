using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>
    /// The reclassify utility's model: reads the named payroll fields of the payroll defaults into the
    /// Benefits and Taxes tables, moves a field between them, and writes the categories and names changed
    /// back into the payroll defaults (the controller saves them to the company).
    /// </summary>
    public class ReclassifyPayrollUIModel
    {
        private readonly Dictionary<int, int> m_loadedValues = new Dictionary<int, int>();
        private readonly Dictionary<int, string> m_loadedNames = new Dictionary<int, string>();

        public ReclassifyPayrollUIModel()
        {
            BenefitTypeList = new ReclassifyBenefitTypeList();
            BenefitFields = new ReclassifyPayrollUI();
            BenefitFields.BenefitTypes = BenefitTypeList;
        }

        public ReclassifyBenefitTypeList BenefitTypeList { get; private set; }

        /// <summary>The fields the two grids show.</summary>
        public ReclassifyPayrollUI BenefitFields { get; private set; }

        /// <summary>Set when fields were written into the payroll defaults and not yet saved.</summary>
        public bool PRFieldsChanged { get; set; }

        /// <summary>Reads the named fields; false when the company has none.</summary>
        public bool Load()
        {
            BenefitFields.Benefits.Clear();
            BenefitFields.Taxes.Clear();
            m_loadedValues.Clear();
            m_loadedNames.Clear();
            DefaultPayrollFieldList fields = PRDefaults.Instance.Fields;
            for (int i = PRDefaults.FirstEmployeeField; i <= PRDefaults.LastCompanyField && i < fields.Count; i++)
            {
                DefaultPayrollField field = fields[i];
                if (string.IsNullOrEmpty(field.Description))
                    continue;
                bool isCompany = i >= PRDefaults.FirstCompanyField;
                bool isTax = ReclassifyBenefitTypeList.IsTaxCategory((PayrollFieldCategory)field.Category);
                int value = BenefitTypeList.GetUniqueValue((PayrollFieldCategory)field.Category, field.Subcategory, isTax, isCompany);
                DataTable table = isTax ? BenefitFields.Taxes : BenefitFields.Benefits;
                table.Rows.Add(field.Description, value, BenefitTypeList.GetDisplayNameForUniqueValue(value), i,
                    (int)(isCompany ? ReclassifyPayrollUI.PRFieldContributor.Company : ReclassifyPayrollUI.PRFieldContributor.Employee),
                    field.RelatedField);
                m_loadedValues[i] = value;
                m_loadedNames[i] = field.Description;
            }
            BenefitFields.AcceptChanges();
            return m_loadedValues.Count > 0;
        }

        /// <summary>Whether the grids hold changes not written yet.</summary>
        public bool PRDefaultsNeedSave()
        {
            return BenefitFields.HasChanges();
        }

        public BindingSource GetBindingSourceForBenefitsTable()
        {
            return new BindingSource(BenefitFields, ReclassifyPayrollUI.BenefitsTableName);
        }

        public BindingSource GetBindingSourceForTaxTable()
        {
            return new BindingSource(BenefitFields, ReclassifyPayrollUI.TaxesTableName);
        }

        public void MoveRowFromBenefitTableToTaxTable(int prFieldIdx, PayrollFieldCategory category, PayrollTaxType taxType)
        {
            MoveRow(prFieldIdx, BenefitFields.Benefits, BenefitFields.Taxes, category, (int)taxType, true);
        }

        public void MoveRowFromTaxTableToBenefitTable(int prFieldIdx, PayrollFieldCategory category, PayrollBenefitType benefitType)
        {
            MoveRow(prFieldIdx, BenefitFields.Taxes, BenefitFields.Benefits, category, (int)benefitType, false);
        }

        private void MoveRow(int prFieldIdx, DataTable from, DataTable to, PayrollFieldCategory category, int subcategory, bool isTax)
        {
            DataRow row = BenefitFields.FindRow(prFieldIdx);
            if (row == null || row.Table != from)
                return;
            int contributor = (int)row["PRFieldContributor"];
            int value = BenefitTypeList.GetUniqueValue(category, subcategory, isTax, contributor == (int)ReclassifyPayrollUI.PRFieldContributor.Company);
            to.Rows.Add(row["PRFieldName"], value, BenefitTypeList.GetDisplayNameForUniqueValue(value), prFieldIdx, contributor, row[from.Columns[5]]);
            row.Delete();
        }

        /// <summary>
        /// Checks the fields and writes those whose category or name changed into the payroll defaults. A
        /// field put in a vacation or sick category needs its accrual (the field's calculation) set up
        /// first: else VacationSickAccureMissing, and nothing is written.
        /// </summary>
        public void SavePRFields()
        {
            DefaultPayrollFieldList fields = PRDefaults.Instance.Fields;
            List<DataRow> rows = new List<DataRow>();
            foreach (DataTable table in BenefitFields.Tables)
            {
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                        continue;
                    int idx = (int)row["PRFieldIdx"], value = (int)row["BenefitType"];
                    if (value == m_loadedValues[idx] && (string)row["PRFieldName"] == m_loadedNames[idx])
                        continue;
                    PayrollBenefitType benefit = BenefitTypeList.GetBenefitTypeForUniqueValue(value);
                    if ((benefit == PayrollBenefitType.Vacation || benefit == PayrollBenefitType.Sick36 || benefit == PayrollBenefitType.SickOther)
                        && value != m_loadedValues[idx] && !(fields[idx].Calculateable && !string.IsNullOrEmpty(fields[idx].CalculationName)))
                        throw new ReclassifyPayrollUI.VacationSickAccureMissing(idx, value);
                    rows.Add(row);
                }
            }
            foreach (DataRow row in rows)
            {
                int idx = (int)row["PRFieldIdx"], value = (int)row["BenefitType"];
                DefaultPayrollField field = fields[idx];
                if (value != m_loadedValues[idx])
                {
                    field.Category = (int)BenefitTypeList.GetBenefitCategoryForUniqueValue(value);
                    field.Subcategory = BenefitTypeList.GetSubcategoryForUniqueValue(value);
                    m_loadedValues[idx] = value;
                }
                string name = (string)row["PRFieldName"];
                if (name != m_loadedNames[idx])
                {
                    field.Description = name;
                    m_loadedNames[idx] = name;
                }
                PRFieldsChanged = true;
            }
            BenefitFields.AcceptChanges();
        }
    }
}
