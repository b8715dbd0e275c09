using System.Diagnostics;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    
    // Note: W2FormTypeModel has a managed binding to FieldIndex
    // so that field cannot be renamed.
    // Not to be confused with Sage.Zenvato.Payroll.InterfaceLogic.W2Box14FieldModel.
    public class W2Box14FieldModel
    {
        /// <summary>
        /// Box 14 holds only a field choice, with no code to validate.
        /// </summary>
        private MiniPayrollField m_field;

        public W2Box14FieldModel()
        {
            m_field = new MiniPayrollField(MiniPayrollField.None.Index);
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
                // Each assignment wraps a new field for the index, so its description always
                // matches the current index.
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
    }
}
