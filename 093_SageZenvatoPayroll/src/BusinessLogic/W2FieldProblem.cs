namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// Defines types of problems when validating the W2 Box 12 and Box 14 fields.
    /// </summary>
    public class W2FieldProblem
    {
        #region Members

        /// <summary>
        /// Type, row and field index together locate the offending grid cell, and the description
        /// gives the text to show for it.
        /// </summary>
        private W2FieldProblemType m_type;
        private int m_rowNumber;
        private int m_fieldIndex;
        private string m_fieldDescription;

        #endregion Members

        #region Contruction

        /// <summary>
        /// RowNumber is zero based; IsValid passes the validator's problem with a placeholder row
        /// and then overwrites it with the grid row index.
        /// </summary>
        public W2FieldProblem(W2FieldProblemType type, int rowNumber, int fieldIndex, string fieldDescription)
        {
            m_type = type;
            m_rowNumber = rowNumber;
            m_fieldIndex = fieldIndex;
            m_fieldDescription = fieldDescription;
        }

        #endregion Construction

        #region Properties

        /// <summary>
        /// Setters stay public because IsValid fills in the row number after Validate creates the
        /// problem.
        /// </summary>
        public W2FieldProblemType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        /// <remarks>
        /// Indicates a zero based index for a row number in the W2 Box 12 or Box 14 grid.
        /// </remarks>
        public int RowNumber
        {
            get { return m_rowNumber; }
            set { m_rowNumber = value; }
        }

        /// <remarks>
        /// Indicates the payroll field index that the problem was discovered for.
        /// </remarks>
        public int FieldIndex
        {
            get { return m_fieldIndex; }
            set { m_fieldIndex = value; }
        }

        /// <remarks>
        /// Indicates the payroll field name that the problem was discovered for.
        /// </remarks>
        public string FieldDescription
        {
            get { return m_fieldDescription; }
            set { m_fieldDescription = value; }
        }

        #endregion Properties
    }
}
