using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The W-2 set-up as the payroll setup (093) uses it: the box 12 entries (field and IRS code),
    /// the box 14 entries, the company's state and locality. W2Box holds a payroll field number per
    /// W-2 index; 0 is "no field".
    /// </summary>
    public partial class W2Defaults
    {
        public const int FirstW2Box12Index = W2DefaultsDHO.FIRST_W2_BOX_12_FIELD;
        public const int NumberOfW2Box12Fields = W2DefaultsDHO.NUMBER_OF_W2_BOX_12_FIELDS;
        public const int FirstW2Box14Index = W2DefaultsDHO.FIRST_W2_BOX_14_FIELD;
        public const int NumberOfW2Box14Fields = W2DefaultsDHO.NUMBER_OF_W2_BOX_14_FIELDS;

        private const ushort NoField = 0;

        private PrimitiveOwnedArray<string> m_box12Code;
        private ResidenceCodeData m_residenceAsLoaded;
        private ResidenceCodeData m_originalResidenceAsLoaded;

        /// <summary>Whether the record may be refreshed from the company on its own (the wizard turns it off).</summary>
        public bool AutoRefreshEnabled { get; set; } = true;

        /// <summary>The company's state and locality for the W-2.</summary>
        public ResidenceCodeData Residence
        {
            get
            {
                if (m_residenceAsLoaded == null)
                {
                    m_residenceAsLoaded = (ResidenceCodeData)MyDHO.Residence.Clone();
                }
                return MyDHO.Residence;
            }
        }

        /// <summary>The state and locality the payroll setup started from.</summary>
        public ResidenceCodeData OriginalResidence
        {
            get
            {
                if (m_originalResidenceAsLoaded == null)
                {
                    m_originalResidenceAsLoaded = (ResidenceCodeData)MyDHO.OriginalResidence.Clone();
                }
                return MyDHO.OriginalResidence;
            }
        }

        /// <summary>The stored IRS code of each box 12 entry (one character, see DecodeCode).</summary>
        public PrimitiveOwnedArray<string> Box12Code
        {
            get
            {
                if (m_box12Code == null || m_box12Code.Data != MyDHO.Box12Code)
                {
                    m_box12Code = new PrimitiveOwnedArray<string>(this, "Box12Code", MyDHO.Box12Code);
                }
                return m_box12Code;
            }
        }

        /// <summary>
        /// The IRS code a stored box 12 character stands for: single-letter codes are kept as the
        /// letter, the doubled codes (AA, BB, DD...) as the letter in lower case.
        /// </summary>
        public static string DecodeCode(char code)
        {
            return char.IsLower(code) ? new string(char.ToUpperInvariant(code), 2) : code.ToString();
        }

        /// <summary>The stored character of an IRS code (the reverse of DecodeCode).</summary>
        public static string EncodeCode(string code)
        {
            code = (code ?? string.Empty).Trim();
            if (code.Length == 2 && code[0] == code[1])
            {
                return char.ToLowerInvariant(code[0]).ToString();
            }
            return code.ToUpperInvariant();
        }

        /// <summary>Sets the IRS code of a box 12 entry (encode false stores the text as given).</summary>
        public void SetBox12Code(int box12Entry, string code, bool encode = true)
        {
            Box12Code[box12Entry] = encode ? EncodeCode(code) : (code ?? string.Empty);
        }

        /// <summary>The box 12 entry of a W-2 index, -1 when the index is not a box 12 one.</summary>
        public int GetBox12EntryForW2Index(int w2Index)
        {
            return (w2Index >= FirstW2Box12Index && w2Index < FirstW2Box12Index + NumberOfW2Box12Fields)
                ? w2Index - FirstW2Box12Index : -1;
        }

        /// <summary>The W-2 index of a box 12 entry, -1 for an entry out of range.</summary>
        public int GetW2IndexForBox12Entry(int box12Entry)
        {
            return (box12Entry >= 0 && box12Entry < NumberOfW2Box12Fields) ? FirstW2Box12Index + box12Entry : -1;
        }

        /// <summary>The first box 12 entry with no field, -1 when all are taken.</summary>
        public int GetNextBox12Entry()
        {
            for (int i = 0; i < NumberOfW2Box12Fields; i++)
            {
                if (W2Box[FirstW2Box12Index + i] == NoField)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>The W-2 index (box 12) holding the payroll field, -1 when it is in none.</summary>
        public int GetW2Box12FieldUsingPayrollFieldIndex(int payrollFieldIndex)
        {
            return FindField(payrollFieldIndex, FirstW2Box12Index, NumberOfW2Box12Fields);
        }

        /// <summary>The W-2 index (box 14) holding the payroll field, -1 when it is in none.</summary>
        public int GetW2Box14FieldUsingPayrollFieldIndex(int payrollFieldIndex)
        {
            return FindField(payrollFieldIndex, FirstW2Box14Index, NumberOfW2Box14Fields);
        }

        /// <summary>The W-2 index of the first box 14 entry with no field, -1 when all are taken.</summary>
        public int FindFirstUnusedW2Box14Field()
        {
            return FindField(NoField, FirstW2Box14Index, NumberOfW2Box14Fields);
        }

        /// <summary>Puts the payroll field in the next free box 12 entry with the code (unless it is in box 12 already).</summary>
        public void AddPayrollFieldIndexToBox12(int payrollFieldIndex, string code)
        {
            if (GetW2Box12FieldUsingPayrollFieldIndex(payrollFieldIndex) != -1)
            {
                return;
            }
            int entry = GetNextBox12Entry();
            if (entry == -1)
            {
                return;
            }
            W2Box[FirstW2Box12Index + entry] = (ushort)payrollFieldIndex;
            SetBox12Code(entry, code);
        }

        /// <summary>Takes the payroll field out of box 12 (its entries and codes are emptied).</summary>
        public void RemovePayrollFieldIndexFromBox12(int payrollFieldIndex)
        {
            int w2Index;
            while ((w2Index = GetW2Box12FieldUsingPayrollFieldIndex(payrollFieldIndex)) != -1)
            {
                ClearBox12EntryForPayrollFieldIdx(payrollFieldIndex, w2Index);
            }
        }

        /// <summary>Empties the box 12 entry at the W-2 index when it holds the payroll field.</summary>
        public void ClearBox12EntryForPayrollFieldIdx(int payrollFieldIndex, int w2Index)
        {
            int entry = GetBox12EntryForW2Index(w2Index);
            if (entry != -1 && W2Box[w2Index] == payrollFieldIndex)
            {
                W2Box[w2Index] = NoField;
                SetBox12Code(entry, string.Empty, false);
            }
        }

        /// <summary>The W-2 index the payroll field is shown in, -1 when it is in none.</summary>
        public int GetW2ForPayrollFieldIndex(int payrollFieldIndex)
        {
            if (payrollFieldIndex == NoField)
            {
                return -1;
            }
            return FindField(payrollFieldIndex, 0, W2Box.Length);
        }

        /// <summary>
        /// Shows the payroll field in the W-2 index (-1: in none); the index it was shown in before is emptied.
        /// </summary>
        public void SetW2ForPayrollFieldIndex(int w2Index, int payrollFieldIndex)
        {
            int current = GetW2ForPayrollFieldIndex(payrollFieldIndex);
            if (current == w2Index)
            {
                return;
            }
            if (current != -1)
            {
                W2Box[current] = NoField;
            }
            if (w2Index >= 0 && w2Index < W2Box.Length)
            {
                W2Box[w2Index] = (ushort)payrollFieldIndex;
            }
        }

        /// <summary>Takes the payroll field out of every W-2 index (box 12 codes of its entries too).</summary>
        public void ResetW2ForPayrollFieldIndex(int payrollFieldIndex)
        {
            if (payrollFieldIndex == NoField)
            {
                return;
            }
            for (int i = 0; i < W2Box.Length; i++)
            {
                if (W2Box[i] == payrollFieldIndex)
                {
                    W2Box[i] = NoField;
                    int entry = GetBox12EntryForW2Index(i);
                    if (entry != -1)
                    {
                        SetBox12Code(entry, string.Empty, false);
                    }
                }
            }
        }

        private int FindField(int payrollFieldIndex, int first, int count)
        {
            for (int i = first; i < first + count && i < W2Box.Length; i++)
            {
                if (W2Box[i] == payrollFieldIndex)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>Reads the record again from the company.</summary>
        public void Load()
        {
            Load(Key);
            m_box12Code = null;
            m_w2Box = null;
            m_residenceAsLoaded = null;
            m_originalResidenceAsLoaded = null;
        }

        public override void Save()
        {
            // The state and locality are set on the residence objects themselves; a change there
            // makes the record one to write.
            if ((m_residenceAsLoaded != null && !m_residenceAsLoaded.Equals(MyDHO.Residence)) ||
                (m_originalResidenceAsLoaded != null && !m_originalResidenceAsLoaded.Equals(MyDHO.OriginalResidence)))
            {
                MarkAsDirty();
            }
            base.Save();
            m_residenceAsLoaded = null;
            m_originalResidenceAsLoaded = null;
        }
    }
}
