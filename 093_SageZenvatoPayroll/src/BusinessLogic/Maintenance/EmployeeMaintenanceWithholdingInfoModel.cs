/*
 * Adapts one Employee record to rows of three maintenance grids, using one integer position in
 * three ways. It is read as a RowName for retirement and FSA rows, as a W4RowName for federal,
 * state and local withholding rows, and as an index into the employee's SpecialFields for special
 * field rows. The retirement and W4 properties switch on that position and map it to the matching
 * employee field, returning null or empty text where a column does not apply to a row. Most
 * setters unwrap the nullable value only for applicable rows, so a null written there throws
 * InvalidOperationException. Filing statuses are stored as positions in
 * TaxInfoDefaults.FilingStatusArray, with 9999 meaning not set.
 */
using System;
using System.Collections;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Payroll.Properties;

namespace Sage.Zenvato.Payroll.BusinessLogic.Maintenance
{
    /// <summary>
    /// Model class for retirement withholding and FSA payments.
    /// </summary>
    internal class EmployeeMaintenanceWithholdingInfoModel
    {
        /// <summary>
        /// Row order of the retirement and FSA grid. The position is cast straight to this enum, so
        /// reordering members changes which employee field each row edits. Count (12) is the number
        /// of rows, not a row.
        /// </summary>
        public enum RowName
        {
            k401,
            b403,
            k408,
            b457,
            IRA,
            Roth401k,
            Roth403b,
            RothIRA,
            SIMPLE,
            AdoptionFSA,
            DependentCareFSA,
            MedicalFSA,
            Count
        }

        /// <summary>
        /// Row position, whose meaning depends on which group of properties the grid binds to:
        /// RowName, W4RowName or a SpecialFields index.
        /// </summary>
        private int m_index;
        private Employee m_employee;

        /// <summary>
        /// Nothing is checked here; with a null employee, any property that reaches an employee
        /// field throws.
        /// </summary>
        public EmployeeMaintenanceWithholdingInfoModel(Employee employee, int index)
        {
            m_index = index;
            m_employee = employee;
        }

        //**************************************
        //
        // Retirement Withholding - Additional
        //
        // - Payroll Field Names
        // - Filing Status
        // - Amount (fixed amount or percentage)
        // - Catch Up
        //
        //**************************************
        public string PayrollFieldName
        {
            get
            {
                // Positions outside the twelve rows, including Count, give empty text.
                switch ((RowName)m_index)
                {
                    case RowName.k401:
                        return Sage.Zenvato.Payroll.Properties.Resources.EmployeeMaintenanceView_401kName;
                    case RowName.b403:
                        return Sage.Zenvato.Payroll.Properties.Resources.EmployeeMaintenanceView_403bName;
                    case RowName.k408:
                        return Sage.Zenvato.Payroll.Properties.Resources.EmployeeMaintenanceView_408kName;
                    case RowName.b457:
                        return Sage.Zenvato.Payroll.Properties.Resources.EmployeeMaintenanceView_457bName;
                    case RowName.IRA:
                        return Sage.Zenvato.Payroll.Properties.Resources.EmployeeMaintenanceView_IRAName;
                    case RowName.Roth401k:
                        return Sage.Zenvato.Payroll.Properties.Resources.EmployeeMaintenanceView_Roth401kName;
                    case RowName.Roth403b:
                        return Sage.Zenvato.Payroll.Properties.Resources.EmployeeMaintenanceView_Roth403bName;
                    case RowName.RothIRA:
                        return Sage.Zenvato.Payroll.Properties.Resources.EmployeeMaintenanceView_RothIRAName;
                    case RowName.SIMPLE:
                        return Sage.Zenvato.Payroll.Properties.Resources.EmployeeMaintenanceView_SimpleName;
                    case RowName.AdoptionFSA:
                        return Sage.Zenvato.Payroll.Properties.Resources.EmployeeMaintenanceView_AdoptionFSAName;
                    case RowName.DependentCareFSA:
                        return Sage.Zenvato.Payroll.Properties.Resources.EmployeeMaintenanceView_DependentCareFSAName;
                    case RowName.MedicalFSA:
                        return Sage.Zenvato.Payroll.Properties.Resources.EmployeeMaintenanceView_MedicalFSAName;
                    default:
                        return string.Empty;
                }
            }
        }

        public string FilingStatus
        {
            get
            {
                // Only the DependentCareFSA row carries a filing status; every other row keeps the
                // 9999 not-set marker and shows empty text.
                string[] lookup = TaxInfoDefaults.FilingStatusArray;
                // 9999 is the marker because 0 is a real position in FilingStatusArray and would
                // display its first entry.
                uint status = 9999u; // indicates not set
                switch ((RowName)m_index)
                {
                    case RowName.DependentCareFSA:
                        status = (uint)m_employee.DEPFSAStatus;
                        break;
                    default:
                        break;
                }
                if (status != 9999u)
                {
                    // The stored number is used directly as a position in FilingStatusArray, so it
                    // must be either 9999 or below the array length.
                    return lookup[(int)status];
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                // Reverse lookup, where the text's position in FilingStatusArray becomes the
                // stored value. Example: text found at position 2 stores 2, while text not in the
                // array stores the 9999 marker, which fits in a ushort and reads back as empty
                // text.
                ArrayList lookup = new ArrayList(TaxInfoDefaults.FilingStatusArray);
                int status = lookup.IndexOf(value);
                if (status == -1)
                {
                    status = 9999;
                }
                switch ((RowName)m_index)
                {
                    case RowName.DependentCareFSA:
                        // Other rows ignore the value.
                        m_employee.DEPFSAStatus = (ushort)status;
                        break;
                    default:
                        break;
                }
            }
        }

        public decimal? Percentage
        {
            get
            {
                // The nine retirement rows map to the employee's Extra* amounts. The three FSA
                // rows and out-of-range positions return null, because their amount lives in
                // FSAAmount.
                switch ((RowName)m_index)
                {
                    case RowName.k401:
                        return m_employee.Extra401k;
                    case RowName.b403:
                        return m_employee.Extra403b;
                    case RowName.k408:
                        return m_employee.Extra408k;
                    case RowName.b457:
                        return m_employee.Extra457b;
                    case RowName.IRA:
                        return m_employee.ExtraIRA;
                    case RowName.Roth401k:
                        return m_employee.ExtraR401k;
                    case RowName.Roth403b:
                        return m_employee.ExtraR403b;
                    case RowName.RothIRA:
                        return m_employee.ExtraRIRA;
                    case RowName.SIMPLE:
                        return m_employee.ExtraSimple;
                    default:
                        return null;
                }
            }
            set
            {
                // Value is read only inside the matching case, so writing null to an FSA row does
                // nothing, while null on a retirement row throws.
                switch ((RowName)m_index)
                {
                    case RowName.k401:
                        m_employee.Extra401k = value.Value;
                        break;
                    case RowName.b403:
                        m_employee.Extra403b = value.Value;
                        break;
                    case RowName.k408:
                        m_employee.Extra408k = value.Value;
                        break;
                    case RowName.b457:
                        m_employee.Extra457b = value.Value;
                        break;
                    case RowName.IRA:
                        m_employee.ExtraIRA = value.Value;
                        break;
                    case RowName.Roth401k:
                        m_employee.ExtraR401k = value.Value;
                        break;
                    case RowName.Roth403b:
                        m_employee.ExtraR403b = value.Value;
                        break;
                    case RowName.RothIRA:
                        m_employee.ExtraRIRA = value.Value;
                        break;
                    case RowName.SIMPLE:
                        m_employee.ExtraSimple = value.Value;
                        break;
                    default:
                        break;
                }
            }
        }

        public byte? CatchUp
        {
            get
            {
                // Covers the same nine retirement rows as Percentage, reading the employee's Uses*
                // byte for each plan; FSA rows give null.
                switch ((RowName)m_index)
                {
                    case RowName.k401:
                        return m_employee.Uses401k;
                    case RowName.b403:
                        return m_employee.Uses403b;
                    case RowName.k408:
                        return m_employee.Uses408k;
                    case RowName.b457:
                        return m_employee.Uses457b;
                    case RowName.IRA:
                        return m_employee.UsesIRA;
                    case RowName.Roth401k:
                        return m_employee.UsesR401k;
                    case RowName.Roth403b:
                        return m_employee.UsesR403b;
                    case RowName.RothIRA:
                        return m_employee.UsesRIRA;
                    case RowName.SIMPLE:
                        return m_employee.UsesSimple;
                    default:
                        return null;

                }
            }
            set
            {
                switch ((RowName)m_index)
                {
                    case RowName.k401:
                        m_employee.Uses401k = value.Value;
                        break;
                    case RowName.b403:
                        m_employee.Uses403b = value.Value;
                        break;
                    case RowName.k408:
                        m_employee.Uses408k = value.Value;
                        break;
                    case RowName.b457:
                        m_employee.Uses457b = value.Value;
                        break;
                    case RowName.IRA:
                        m_employee.UsesIRA = value.Value;
                        break;
                    case RowName.Roth401k:
                        m_employee.UsesR401k = value.Value;
                        break;
                    case RowName.Roth403b:
                        m_employee.UsesR403b = value.Value;
                        break;
                    case RowName.RothIRA:
                        m_employee.UsesRIRA = value.Value;
                        break;
                    case RowName.SIMPLE:
                        m_employee.UsesSimple = value.Value;
                        break;
                    default:
                        break;
                }
            }
        }

        //**************************************
        //
        // Section 125 Cafeteria Plan - Additional
        //
        // - Payroll Field Names
        // - Amount (fixed amount only)
        //
        //**************************************		

        public decimal? FSAAmount
        {
            get
            {
                // Mirror of Percentage for the three FSA rows; retirement rows return null and
                // ignore writes.
                switch ((RowName)m_index)
                {
                    case RowName.AdoptionFSA:
                        return m_employee.ExtraADOPTFSA;
                    case RowName.DependentCareFSA:
                        return m_employee.ExtraDEPFSA;
                    case RowName.MedicalFSA:
                        return m_employee.ExtraMEDFSA;
                    default:
                        return null;
                }
            }
            set
            {
                switch ((RowName)m_index)
                {
                    case RowName.AdoptionFSA:
                        m_employee.ExtraADOPTFSA = value.Value;
                        break;
                    case RowName.DependentCareFSA:
                        m_employee.ExtraDEPFSA = value.Value;
                        break;
                    case RowName.MedicalFSA:
                        m_employee.ExtraMEDFSA = value.Value;
                        break;
                    default:
                        break;
                }
            }
        }

        //**************************************
        //
        // W4 Settings 
        //
        // - Payroll Field Names
        // - Filing Status
        // - Number of Allowances
        // - Dependents
        // - Additional Withholding
        // - State and Locality (State/Local only)
        //
        //**************************************
        public enum W4RowName
        {
            /// <summary>
            /// W4 grid rows in order are Federal (0), State (1) and Local (2); Count (3) is the row
            /// count. Deductions and OtherIncome test the raw position 0, which is Federal here.
            /// </summary>
            Federal,
            State,
            Local,
            Count
        }

        public string W4PayrollFieldName
        {
            get
            {
                switch ((W4RowName)m_index)
                {
                    case W4RowName.Federal:
                        return Sage.Zenvato.Payroll.Properties.Resources.EmployeeMaintenanceView_FederalName;
                    case W4RowName.State:
                        return Sage.Zenvato.Payroll.Properties.Resources.EmployeeMaintenanceView_StateName;
                    case W4RowName.Local:
                        return Sage.Zenvato.Payroll.Properties.Resources.EmployeeMaintenanceView_LocalName;
                    default:
                        return string.Empty;
                }
            }
        }

        public string W4FilingStatus
        {
            get
            {
                // Each row reads its own employee filing status. These same three values are
                // passed to IsCAGCalcFieldAdd and IsCAGCalcFieldDeduction when a calculated
                // adjusted gross model is constructed, and those models keep the results. Models
                // created before a change here therefore still hold the old Add and Deduct flags.
                string[] lookup = TaxInfoDefaults.FilingStatusArray;
                uint status = 9999u;
                string statusName = string.Empty;
                switch ((W4RowName)m_index)
                {
                    case W4RowName.Federal:
                        status = m_employee.FedfilingStatus;
                        break;
                    case W4RowName.State:
                        status = m_employee.StateFilingstatus;
                        break;
                    case W4RowName.Local:
                        status = m_employee.LocalFilingStatus;
                        break;
                    default:
                        break;
                }
                // A stored 9999, or a position past Local, leaves the text empty.
                if (status != 9999u)
                {
                    statusName = lookup[(int)status];
                }
                return statusName;
            }
            set
            {
                // Same reverse lookup as FilingStatus: unknown text stores 9999 in whichever of
                // the three statuses the row selects.
                ArrayList lookup = new ArrayList(TaxInfoDefaults.FilingStatusArray);
                int status = lookup.IndexOf(value);
                if (status == -1)
                {
                    status = 9999;
                }
                switch ((W4RowName)m_index)
                {
                    case W4RowName.Federal:
                        m_employee.FedfilingStatus = (ushort)status;
                        break;
                    case W4RowName.State:
                        m_employee.StateFilingstatus = (ushort)status;
                        break;
                    case W4RowName.Local:
                        m_employee.LocalFilingStatus = (ushort)status;
                        break;
                    default:
                        break;
                }
            }
        }

        public ushort? W4Allowance
        {
            get
            {
                // Allowance counts per jurisdiction; null only for positions past Local.
                switch ((W4RowName)m_index)
                {
                    case W4RowName.Federal:
                        return m_employee.FedAllowances;
                    case W4RowName.State:
                        return m_employee.StateAllowances;
                    case W4RowName.Local:
                        return m_employee.LocalAllowances;
                    default:
                        return null;
                }
            }
            set
            {
                switch ((W4RowName)m_index)
                {
                    case W4RowName.Federal:
                        m_employee.FedAllowances = value.Value;
                        break;
                    case W4RowName.State:
                        m_employee.StateAllowances = value.Value;
                        break;
                    case W4RowName.Local:
                        m_employee.LocalAllowances = value.Value;
                        break;
                    default:
                        break;
                }
            }
        }

        public decimal? Dependents
        {
            get
            {
                // Federal keeps a decimal amount and always shows it. State and local keep
                // whole-number counts, where 0 is shown as a blank (null).
                decimal? value = null;
                switch ((W4RowName)m_index)
                {
                    case W4RowName.Federal:
                        value = m_employee.FedDependentAmt;
                        break;
                    case W4RowName.State:
                        if (m_employee.StateDependents != 0)
                        {
                            value = m_employee.StateDependents;
                        }
                        break;
                    case W4RowName.Local:
                        if (m_employee.LocalDependents != 0)
                        {
                            value = m_employee.LocalDependents;
                        }
                        break;
                    default:
                        break;
                }
                return value;
            }
            set
            {
                switch ((W4RowName)m_index)
                {
                    case W4RowName.Federal:
                        // Unlike the state and local rows, the federal row needs a value, and null
                        // throws here.
                        m_employee.FedDependentAmt = value.Value;;
                        break;
                    case W4RowName.State:
                        if (value.HasValue)
                        {
                            // The cast drops any fraction toward zero, so 2.7 stores 2 and -1.5
                            // stores -1.
                            m_employee.StateDependents = (int)value.Value;
                            break;
                        }
                        // A cleared cell (null) is stored as 0, which the getter shows as blank
                        // again.
                        m_employee.StateDependents = 0;
                        break;
                    case W4RowName.Local:
                        if (value.HasValue)
                        {
                            m_employee.LocalDependents = (int)value.Value;
                            break;
                        }
                        m_employee.LocalDependents = 0;
                        break;
                    default:
                        break;
                }
            }
        }

        public decimal? W4AdditionalWithholding
        {
            get
            {
                // Extra income tax amounts for federal, state and local, chosen by row; null only
                // past Local.
                switch ((W4RowName)m_index)
                {
                    case W4RowName.Federal:
                        return m_employee.ExtraFIT;
                    case W4RowName.State:
                        return m_employee.ExtraSIT;
                    case W4RowName.Local:
                        return m_employee.ExtraLIT;
                    default:
                        return null;
                }
            }
            set
            {
                switch ((W4RowName)m_index)
                {
                    case W4RowName.Federal:
                        m_employee.ExtraFIT = value.Value;
                        break;
                    case W4RowName.State:
                        m_employee.ExtraSIT = value.Value;
                        break;
                    case W4RowName.Local:
                        m_employee.ExtraLIT = value.Value;
                        break;
                    default:
                        break;
                }
            }
        }

        public string State_Locality
        {
            get
            {
                // The federal row has no jurisdiction, so it shows empty text and ignores writes.
                switch ((W4RowName)m_index)
                {
                    case W4RowName.State:
                        return m_employee.TaxState;
                    case W4RowName.Local:
                        return m_employee.TaxLocality;
                    default:
                        return string.Empty;
                }
            }
            set
            {
                switch ((W4RowName)m_index)
                {
                    case W4RowName.State:
                        // Null is turned into empty text, so this setter never stores null in the
                        // employee.
                        m_employee.TaxState = (value == null) ? string.Empty : value;
                        break;
                    case W4RowName.Local:
                        m_employee.TaxLocality = (value == null) ? string.Empty : value;
                        break;
                    default:
                        break;
                }
            }
        }


        public decimal? Deductions //0 is the Top row
        {
            get
            {
                // Position 0 is the Federal row of the W4 grid; every other row returns null and
                // ignores writes, so nulls there are harmless.
                if (m_index == 0)
                {
                    return m_employee.FedDeductionAmt;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (m_index == 0)
                {
                    m_employee.FedDeductionAmt = value.Value;
                }
            }
        }

        public decimal? OtherIncome //0 is the Top row
        {
            get
            {
                // Same rule as Deductions: only the Federal row carries other income.
                if (m_index == 0)
                {
                    return m_employee.FedOtherIncomeAmt;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (m_index == 0)
                {
                    m_employee.FedOtherIncomeAmt = value.Value;

                }
            }
        }


        //**************************************
        //
        // Special Fields
        //
        // - Names
        // - Allowances	
        // - Additional Withholding
        //
        //**************************************

        public string SpecialFieldName
        {
            get
            {
                // The label is the special-field resource text, a space, then the field's
                // PRSpecialFieldNum. m_index must be a valid position in SpecialFields.
                return string.Format("{0} {1}", Sage.Zenvato.Payroll.Properties.Resources.EmployeeMaintenanceView_SpecialName, m_employee.SpecialFields[m_index].PRSpecialFieldNum);
            }
        }

        public ushort? AllowanceSF
        {
            get
            {
                // Never returns null, unlike the W4 allowance column.
                return (ushort)m_employee.SpecialFields[m_index].Allowances;
            }
            set
            {
                // Value is read with no row check, so writing null throws.
                m_employee.SpecialFields[m_index].Allowances = value.Value;
            }
        }

        public decimal? AdditionalWithholdingSF
        {
            get
            {
                // Read and written with no row check, since every special field row has this
                // column; a null write throws.
                return m_employee.SpecialFields[m_index].AddlWithholding;
            }
            set
            {
                m_employee.SpecialFields[m_index].AddlWithholding = value.Value;
            }
        }
    }
}
