/*
 * Variant of SeveralInOneFilter whose constructor only turns off the employee options; all other
 * behaviour comes from the base class.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Sage.Zenvato;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.FilterOptions;
using Sage.Zenvato.UI.Controls.FilterOptions;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
    [DesignTimeVisible(true)]
    public partial class TwoInOneFilter : SeveralInOneFilter
    {        
        public TwoInOneFilter()
        {
            // This should not show employee options
            this.ShowEmployeeOptions = false;
        }

    }
}
