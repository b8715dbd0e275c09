using System;
using System.Data;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>
    /// The categories a payroll field can be given in the reclassify utility, each a category with its
    /// benefit or tax type under one UniqueValue (the value the grids' Category columns hold): the benefit
    /// list (standard, for employee fields), its alternate (company fields) and the tax list. A pair found
    /// on a field and missing here is added, so reading and saving a field keeps it.
    /// </summary>
    public class ReclassifyBenefitTypeList
    {
        public const int NotAssignedBenefit = 0, NotAssignedTax = 1;

        private readonly DataTable m_table = new DataTable("BenefitTypes");

        public ReclassifyBenefitTypeList()
        {
            m_table.Columns.Add("Name", typeof(string));
            m_table.Columns.Add("UniqueValue", typeof(int));
            m_table.Columns.Add("Category", typeof(int));
            m_table.Columns.Add("Subcategory", typeof(int));
            m_table.Columns.Add("IsTax", typeof(bool));
            m_table.Columns.Add("Standard", typeof(bool));
            m_table.Columns.Add("Alt", typeof(bool));
            m_table.Columns.Add("Single", typeof(bool));

            Benefit("Not assigned", PayrollFieldCategory.Unknown, PayrollBenefitType.Unknown, true, true, false);
            Tax("Not assigned", PayrollFieldCategory.Unknown, PayrollTaxType.Unknown, false);
            Benefit("Employee Compensation", PayrollFieldCategory.EmployeeCompensation, PayrollBenefitType.Undefined, true, false, true);
            Benefit("Medical Insurance", PayrollFieldCategory.PayrollBenefits, PayrollBenefitType.MedicalAccount, true, true, true);
            Benefit("Dental Insurance", PayrollFieldCategory.PayrollBenefits, PayrollBenefitType.DentalAccount, true, true, true);
            Benefit("Vision Insurance", PayrollFieldCategory.PayrollBenefits, PayrollBenefitType.VisionInsurance, true, true, true);
            Benefit("401(k)", PayrollFieldCategory.RetirementPlansAndContributions, PayrollBenefitType.RetirementPlan401K, true, true, true);
            Benefit("Roth 401(k)", PayrollFieldCategory.RetirementPlansAndContributions, PayrollBenefitType.RetirementRoth401K, true, true, true);
            Benefit("SIMPLE IRA", PayrollFieldCategory.RetirementPlansAndContributions, PayrollBenefitType.RetirementSIMPLE, true, true, true);
            Benefit("Medical FSA", PayrollFieldCategory.GlobalFSA, PayrollBenefitType.FSAMedicalCare, true, false, true);
            Benefit("Dependent Care FSA", PayrollFieldCategory.GlobalFSA, PayrollBenefitType.FSADependentCare, true, false, true);
            Benefit("Health Savings Account", PayrollFieldCategory.GlobalFSA, PayrollBenefitType.FSAHealthSavingsAccount, true, true, true);
            Benefit("Vacation Time", PayrollFieldCategory.EmployeeAccrual, PayrollBenefitType.Vacation, true, false, true);
            Benefit("Sick Time", PayrollFieldCategory.EmployeeAccrual, PayrollBenefitType.Sick36, true, false, true);
            Benefit("Other Sick Time", PayrollFieldCategory.EmployeeAccrual, PayrollBenefitType.SickOther, true, false, true);
            Benefit("Other", PayrollFieldCategory.Other, PayrollBenefitType.Generic, true, true, false);
            Tax("Federal Income Tax", PayrollFieldCategory.TaxFederal, PayrollTaxType.FederalIncome, true);
            Tax("Social Security", PayrollFieldCategory.TaxFederal, PayrollTaxType.SocialSecurity, true);
            Tax("Medicare", PayrollFieldCategory.TaxFederal, PayrollTaxType.Medicare, true);
            Tax("Federal Unemployment", PayrollFieldCategory.TaxCompany, PayrollTaxType.FederalUnemployment, true);
            Tax("State Income Tax", PayrollFieldCategory.TaxState, PayrollTaxType.StateIncome, true);
            Tax("State Disability Insurance", PayrollFieldCategory.TaxState, PayrollTaxType.StateDisabilityInsurance, true);
            Tax("State Unemployment", PayrollFieldCategory.TaxState, PayrollTaxType.StateUnemploymentInsurance, true);
            Tax("Local Income Tax", PayrollFieldCategory.TaxLocal, PayrollTaxType.LocalIncome, true);
            Tax("User-Defined Tax", PayrollFieldCategory.UserDefinedTax, PayrollTaxType.UserDefined, false);
        }

        /// <summary>The categories held by the taxes grid.</summary>
        public static bool IsTaxCategory(PayrollFieldCategory category)
        {
            switch (category)
            {
                case PayrollFieldCategory.FederalTax: case PayrollFieldCategory.StateTax: case PayrollFieldCategory.LocalTax:
                case PayrollFieldCategory.UserDefinedTax: case PayrollFieldCategory.AssignedTax: case PayrollFieldCategory.ExtendedTax:
                case PayrollFieldCategory.FITWithheld: case PayrollFieldCategory.FUTA: case PayrollFieldCategory.LITWithheld:
                case PayrollFieldCategory.LocalAssignedTax: case PayrollFieldCategory.SITWithheld: case PayrollFieldCategory.SUIWithheld:
                case PayrollFieldCategory.StateAssignedTax: case PayrollFieldCategory.TaxCompany: case PayrollFieldCategory.TaxFederal:
                case PayrollFieldCategory.TaxGeneric: case PayrollFieldCategory.TaxLocal: case PayrollFieldCategory.TaxState:
                case PayrollFieldCategory.UnassignedTax:
                    return true;
            }
            return false;
        }

        public DataView GetStandardView()
        {
            return new DataView(m_table, "IsTax = false AND Standard = true", "UniqueValue", DataViewRowState.CurrentRows);
        }

        public DataView GetAltView()
        {
            return new DataView(m_table, "IsTax = false AND Alt = true", "UniqueValue", DataViewRowState.CurrentRows);
        }

        public DataView GetTaxView()
        {
            return new DataView(m_table, "IsTax = true", "UniqueValue", DataViewRowState.CurrentRows);
        }

        /// <summary>The entry of a field's category and subcategory (added when missing).</summary>
        public int GetUniqueValue(PayrollFieldCategory category, int subcategory, bool isTax, bool isCompany)
        {
            if (category == PayrollFieldCategory.Undefined || category == PayrollFieldCategory.Unknown
                || category == PayrollFieldCategory.NotAssigned || category == PayrollFieldCategory.UnassignedTax)
                return isTax ? NotAssignedTax : NotAssignedBenefit;
            foreach (DataRow row in m_table.Rows)
            {
                if ((int)row["Category"] == (int)category && (int)row["Subcategory"] == subcategory && (bool)row["IsTax"] == isTax)
                {
                    if (!isTax && !(bool)(isCompany ? row["Alt"] : row["Standard"]))
                        row[isCompany ? "Alt" : "Standard"] = true;
                    return (int)row["UniqueValue"];
                }
            }
            string name = isTax ? ((PayrollTaxType)subcategory).ToString() : ((PayrollBenefitType)subcategory).ToString();
            return Add(category + " " + name, (int)category, subcategory, isTax, !isCompany, isCompany, false);
        }

        public PayrollBenefitType GetBenefitTypeForUniqueValue(int uniqueValue)
        {
            DataRow row = Find(uniqueValue);
            return row == null || (bool)row["IsTax"] ? PayrollBenefitType.Unknown : (PayrollBenefitType)(int)row["Subcategory"];
        }

        public PayrollTaxType GetTaxTypeForUniqueValue(int uniqueValue)
        {
            DataRow row = Find(uniqueValue);
            return row == null || !(bool)row["IsTax"] ? PayrollTaxType.Unknown : (PayrollTaxType)(int)row["Subcategory"];
        }

        public PayrollFieldCategory GetBenefitCategoryForUniqueValue(int uniqueValue)
        {
            DataRow row = Find(uniqueValue);
            return row == null ? PayrollFieldCategory.Unknown : (PayrollFieldCategory)(int)row["Category"];
        }

        public int GetSubcategoryForUniqueValue(int uniqueValue)
        {
            DataRow row = Find(uniqueValue);
            return row == null ? 0 : (int)row["Subcategory"];
        }

        public string GetDisplayNameForUniqueValue(int uniqueValue)
        {
            DataRow row = Find(uniqueValue);
            return row == null ? string.Empty : (string)row["Name"];
        }

        /// <summary>Whether only one field of a payer may have the category.</summary>
        public bool IsUniqueValueSingle(int uniqueValue)
        {
            DataRow row = Find(uniqueValue);
            return row != null && (bool)row["Single"];
        }

        private DataRow Find(int uniqueValue)
        {
            foreach (DataRow row in m_table.Rows)
            {
                if ((int)row["UniqueValue"] == uniqueValue)
                    return row;
            }
            return null;
        }

        private void Benefit(string name, PayrollFieldCategory category, PayrollBenefitType type, bool standard, bool alt, bool single)
        {
            Add(name, (int)category, (int)type, false, standard, alt, single);
        }

        private void Tax(string name, PayrollFieldCategory category, PayrollTaxType type, bool single)
        {
            Add(name, (int)category, (int)type, true, true, true, single);
        }

        private int Add(string name, int category, int subcategory, bool isTax, bool standard, bool alt, bool single)
        {
            int value = m_table.Rows.Count;
            m_table.Rows.Add(name, value, category, subcategory, isTax, standard, alt, single);
            return value;
        }
    }
}
