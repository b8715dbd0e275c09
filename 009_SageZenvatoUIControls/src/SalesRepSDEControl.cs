/*
 * Employee selector that narrows the drop-down list to sales reps by putting a filter on the
 * employee list built by EmployeeSDEControl.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.UI;
using Peach = Sage.Zenvato;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.Filter;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// Summary description for SalesRepSDEControl.
    /// TEAM: AR
    /// LAYER: Presentation - Custom Control
    /// 
	/// </summary>
    [DesignTimeVisible(true)]
    public class SalesRepSDEControl : EmployeeSDEControl
    {

		public SalesRepSDEControl() : base()
		{
		}
        #region Protected Methods

        protected override EntityList CreateDataSource()
        {
            // If the base list is not a MiniEmployeeList, the cast yields null and null is
            // returned.
            MiniEmployeeList sdeSource = base.CreateDataSource() as MiniEmployeeList;
            if (sdeSource != null)
            {
                sdeSource.Filter = new AMNotificationAwareSalesRepFilter();
            }

            return sdeSource;
        }
        #endregion
    }
}
