using System;
using System.Windows.Forms;
using System.ComponentModel;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// a column for editing signed 16-bit integers
    /// </summary>
    [ToolboxItem(true)]
    public class SageInt16EditGridColumn : SageSignedIntegerEditGridColumn<System.Int16, SageInt16EditGridCell, SageInt16Parser>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SageInt16EditGridColumn"/> class.
        /// </summary>
        public SageInt16EditGridColumn() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="SageInt16EditGridColumn"/> class.
        /// </summary>
        /// <param name="newCellTemplate">The new cell template.</param>
        protected SageInt16EditGridColumn(DataGridViewCell newCellTemplate)
            : base(newCellTemplate) { }
    }

    /// <summary>
    /// a column for editing signed 32-bit integers
    /// </summary>
    [ToolboxItem(true)]
    public class SageInt32EditGridColumn : SageSignedIntegerEditGridColumn<System.Int32, SageInt32EditGridCell, SageInt32Parser>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SageInt32EditGridColumn"/> class.
        /// </summary>
        public SageInt32EditGridColumn() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="SageInt32EditGridColumn"/> class.
        /// </summary>
        /// <param name="newCellTemplate">The new cell template.</param>
        protected SageInt32EditGridColumn(DataGridViewCell newCellTemplate)
            : base(newCellTemplate) { }
    }

    /// <summary>
    /// a column for editing signed 64-bit integers
    /// </summary>
    [ToolboxItem(true)]
    public class SageInt64EditGridColumn : SageSignedIntegerEditGridColumn<System.Int64, SageInt64EditGridCell, SageInt64Parser>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SageInt64EditGridColumn"/> class.
        /// </summary>
        public SageInt64EditGridColumn() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="SageInt64EditGridColumn"/> class.
        /// </summary>
        /// <param name="newCellTemplate">The new cell template.</param>
        protected SageInt64EditGridColumn(DataGridViewCell newCellTemplate)
            : base(newCellTemplate) { }
    }
}
