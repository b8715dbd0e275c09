/*
 * Pairs a W2 box 12 code with a payroll field and checks that the two are filled in together. The
 * field is held as a MiniPayrollField rebuilt from the index whenever FieldIndex is set, so
 * FieldDescription always follows the index. A new model starts with an empty code and the None
 * field.
 */
using System;
using System.Diagnostics;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    
    // Not to be confused with Sage.Zenvato.Payroll.InterfaceLogic.W2Box12FieldModel.
    public class W2Box12FieldModel
    {
        private MiniPayrollField m_field;
        private string m_code;

        // Note: W2FormTypeModel has a managed binding to FieldIndex
        // so that field cannot be renamed.
        public W2Box12FieldModel()
        {
            m_code = string.Empty;
            m_field = new MiniPayrollField(MiniPayrollField.None.Index);
        }

        public string Code
        {
            [DebuggerStepThrough]
            get
            {
                return m_code;
            }
        
            [DebuggerStepThrough]
            set
            {
                m_code = value;
            }
        }

        public int FieldIndex
        {
            [DebuggerStepThrough]
            get
            {
                return m_field.Index;
            }
        
            [DebuggerStepThrough]
            set
            {
                // Replacing the wrapper rather than editing it keeps FieldDescription in step with
                // the new index.
                m_field = new MiniPayrollField(value);
            }
        }

        public string FieldDescription
        {
            [DebuggerStepThrough]
            get
            {
                return m_field.Description;
            }
        }
        /// <summary>
        /// Returns null when code and field agree. A code without a field gives
        /// BlankBox12FieldHasCode, carrying the code. A field without a code gives
        /// Box12FieldMissingCode, carrying the field description. For example, field None with an
        /// empty code is valid, while field None with a code set is a problem.
        /// </summary>
        public W2FieldProblem Validate()
        {
            W2FieldProblem problem = null;
            if (ValidateNonBlankCodeHasField())
            {
                if (!ValidateNonBlankFieldHasCode())
                {
                    problem = new W2FieldProblem(W2FieldProblemType.Box12FieldMissingCode, 0, FieldIndex,
                        FieldDescription);
                }
            }
            else
            {
                problem = new W2FieldProblem(W2FieldProblemType.BlankBox12FieldHasCode, 0, FieldIndex, Code);
            }
            return problem;
        }
        private bool ValidateNonBlankFieldHasCode()
        {
            bool result = true;
            if (FieldIndex != MiniPayrollField.None.Index)
            {
                result = !String.IsNullOrEmpty(Code);
            }
            return result;
        }
        private bool ValidateNonBlankCodeHasField()
        {
            bool result = true;
            if (FieldIndex == MiniPayrollField.None.Index)
            {
                result = String.IsNullOrEmpty(Code);
            }
            return result;
        }
    }
}
