/*
 * Defines fixed index bounds for the W-2 box fields. It also defines an event argument that
 * reports which W-2 box index now points at which payroll field index.
 */
using System;
using System.Diagnostics;

namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// A class for defining constants. Use of this class is discouraged as the actual numeric definitions should be 
    /// encapsulated within the appropriate access method in DBA.
    /// </summary>
    public static class W2BoxConstants
    {
        #region Public Constants/Properties

        public const int NumberW2Definitions = 50;

        public const int NumberBox12Fields = 80;
        public const int NumberBox14Fields = 80;
        public const int NumberFields = 211;
        
        public const int FirstBox12Index = 50;
        /// <summary>
        /// Derived from the box 14 start: 130 - 1 = 129, so box 12 spans indexes 50 to 129, exactly
        /// NumberBox12Fields (80) entries.
        /// </summary>
        public static int LastBox12Index { [DebuggerStepThrough] get { return FirstBox14Index - 1; } }

        public const int FirstBox14Index = 130;
        /// <summary>
        /// 130 + 80 - 1 = 209, the last index of the box 14 block.
        /// </summary>
        public static int LastBox14Index { [DebuggerStepThrough] get { return FirstBox14Index + NumberBox14Fields - 1; } }

        #endregion
    }

    public class W2BoxUpdatedPayrollFieldUsedArguments : EventArgs
    {
        private int m_W2BoxIndexChanged;
        private int m_newPayrollFieldIndex;

        /// <summary>
        /// Both indexes default to -1.
        /// </summary>
        public W2BoxUpdatedPayrollFieldUsedArguments() : this( -1, -1 )
        {
        }

        public W2BoxUpdatedPayrollFieldUsedArguments(int w2BoxIndexChanged, int newPayrollFieldIndex)
        {
            m_W2BoxIndexChanged = w2BoxIndexChanged;
            m_newPayrollFieldIndex = newPayrollFieldIndex;
        }

        public int W2BoxIndexChanged
        {
            [DebuggerStepThrough]
            get { return m_W2BoxIndexChanged; }
            [DebuggerStepThrough]
            set { m_W2BoxIndexChanged = value; }
        }

        public int NewPayrollFieldIndex
        {
            [DebuggerStepThrough]
            get { return m_newPayrollFieldIndex; }
            [DebuggerStepThrough]
            set { m_newPayrollFieldIndex = value; }
        }

    }
}
