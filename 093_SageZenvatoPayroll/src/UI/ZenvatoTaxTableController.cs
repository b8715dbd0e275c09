/*
 * Plugs tax table maintenance into the shared maintenance controller by supplying a
 * ZenvatoTaxTableModel from CreateModel, which the Model property casts back to for typed access
 * such as the tax bracket list. No reports are offered, as BuildReportList returns an empty list
 * and RunReport does nothing.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Payroll.BusinessLogic;
using Sage.Zenvato.Payroll.DataAccess;
using Sage.Zenvato.Payroll.UI.Client;
using Sage.Zenvato.BusinessLogic.Maintenance;
using Sage.Zenvato.BusinessLogic.Reports;
using Sage.Zenvato.UI.Maintenance;
using System.Collections;
using System.Collections.Generic;
using Ent = Sage.Zenvato.Payroll.BusinessLogic;

namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>
    /// Handles Tax Table Maintenance
    /// </summary>
    public class ZenvatoTaxTableController : BaseController
    {
        public ZenvatoTaxTableController(BaseMaintenanceView forForm)
            : base(forForm) { }

        protected override IBaseMaintenanceModel CreateModel()
        {
            return new ZenvatoTaxTableModel();
        }

        public override ArrayList BuildReportList()
        {
            ArrayList retList = new ArrayList();
            return retList;
        }

        public override void RunReport(ReportID reportId)
        {
        }

        public override bool DoesEntityExist()
        {
            // Asks the model whether an entity with the current maintenance entity's ID exists.
            return this.m_Model.EntityExists(this.m_Model.MaintenanceEntity.ID);
        }

        /// <summary>
        /// Yields null if the model built by the base class is not a ZenvatoTaxTableModel.
        /// </summary>
        public ZenvatoTaxTableModel Model
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_Model as ZenvatoTaxTableModel; }
        }

        /// <summary>
        /// Depends on Model being a ZenvatoTaxTableModel; otherwise Model is null and this access
        /// throws a NullReferenceException.
        /// </summary>
        public virtual List<TaxBracketModel> TaxBracketModelList => Model.ZenvatoTaxBracketModelList;
    }
}
