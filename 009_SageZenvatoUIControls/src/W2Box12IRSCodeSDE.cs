namespace Sage.Zenvato.UI.Controls
{
    using System.ComponentModel;
    using Sage.Zenvato.BusinessLogic;
    using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
    using Sage.DALRONO.RALNONO.Framework.UI;

    /// <summary>
    /// Underlying SDE that displays a list of W-2 Box 12 IRS Codes and their descriptions 
    /// and prevents the user from typing text into the SDE.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    public class W2Box12IRSCodeSDE : VirtualSDE
    {
        /// <summary>
        /// Constructor for W2Box12IRSCodeSDE.
        /// </summary>
        public W2Box12IRSCodeSDE() : base()
        {
            // Set up only at run time, so the designer does not build the code list.
            if (!BaseUserControl.IsDesignMode)
            {
                // Sorting is off, so the codes stay in the order the list supplies.
                this.SortEnabled = false;
                this.AddColumn("IRSCode", "IRSCode", false, 20);
                this.AddColumn("Description", "Description", false, 111);
                // With editing off and a selection required, the value can only come from the
                // list.
                this.EditEnabled = false;
                this.ListSelectionRequired = true;
                // 036's W2Box12IRSCodeList is a plain List; its codes are bound through 086's BasicList.
                Sage.DALRONO.RALNONO.Framework.Common.Collections.BasicList<Sage.Zenvato.BusinessLogic.Collections.W2Box12IRSCode> codes = new Sage.DALRONO.RALNONO.Framework.Common.Collections.BasicList<Sage.Zenvato.BusinessLogic.Collections.W2Box12IRSCode>();
                TaxInfoDefaults.CreateW2Box12IRSCodeList().ForEach(codes.Add);
                this.DataSource = codes;
            }
        }
    }
}
