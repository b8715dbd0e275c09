using System;
using System.Windows.Forms;
using System.ComponentModel;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// a column for editing positive 16-bit integers
    /// </summary>
    [ToolboxItem(true)]
    public class SageUInt16EditGridColumn : SageUnsignedIntegerEditGridColumn<System.UInt16, SageUInt16EditGridCell, SageUInt16Parser>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SageUInt16EditGridColumn"/> class.
        /// </summary>
        public SageUInt16EditGridColumn() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SageUInt16EditGridColumn"/> class.
        /// </summary>
        /// <param name="newCellTemplate">The new cell template.</param>
        protected SageUInt16EditGridColumn(DataGridViewCell newCellTemplate)
            : base(newCellTemplate) { }
    }
}
