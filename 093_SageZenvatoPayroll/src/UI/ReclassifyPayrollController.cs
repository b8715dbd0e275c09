using System;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>
    /// Runs the reclassify utility (ReclassifyPayrollFactory): holds the payroll area for one user while
    /// it is open, builds its dialog on the model of the payroll fields, and saves the payroll defaults
    /// the model changed to the company.
    /// </summary>
    public class ReclassifyPayrollController : IDisposable
    {
        private readonly SingleUserAccess m_payrollArea = new SingleUserAccess(SingleUserAccess.Area.PayrollGeneral);
        private bool m_hasAccess;

        public ReclassifyPayrollController()
        {
            UIModel = new ReclassifyPayrollUIModel();
        }

        public ReclassifyPayrollUIModel UIModel { get; private set; }

        /// <summary>Named payroll fields that have no category yet.</summary>
        public static int UnassignedPayrollFieldCount
        {
            get
            {
                int count = 0;
                DefaultPayrollFieldList fields = PRDefaults.Instance.Fields;
                for (int i = PRDefaults.FirstEmployeeField; i <= PRDefaults.LastCompanyField && i < fields.Count; i++)
                {
                    PayrollFieldCategory category = (PayrollFieldCategory)fields[i].Category;
                    if (!string.IsNullOrEmpty(fields[i].Description) && (category == PayrollFieldCategory.Undefined
                        || category == PayrollFieldCategory.NotAssigned || category == PayrollFieldCategory.Unknown))
                        count++;
                }
                return count;
            }
        }

        /// <summary>Whether the model wrote changes that the company has not saved yet.</summary>
        public bool NeedToSaveToDB
        {
            get { return UIModel.PRFieldsChanged; }
        }

        public bool GetSUAAccess()
        {
            m_hasAccess = m_payrollArea.Start();
            return m_hasAccess;
        }

        public void EndSUAAccess()
        {
            if (m_hasAccess)
            {
                m_payrollArea.End();
                m_hasAccess = false;
            }
        }

        /// <summary>The dialog showing the control on the payroll fields read now; null when there are none.</summary>
        public PayrollSetupDialogView Initialize(PayrollSetupDialogBaseControl control)
        {
            if (!UIModel.Load())
                return null;
            return new PayrollSetupDialogView(control);
        }

        public void Save()
        {
            PRDefaults.Instance.Save();
            UIModel.PRFieldsChanged = false;
        }

        /// <summary>The window the user asked for on closing the dialog.</summary>
        public static ReclassifyPayrollDialogControl.CloseAndShowWindows WindowShowOnClose(PayrollSetupDialogView view)
        {
            ReclassifyPayrollDialogControl control = view.DialogControl as ReclassifyPayrollDialogControl;
            return control == null ? ReclassifyPayrollDialogControl.CloseAndShowWindows.None : control.ShowOnClose;
        }

        public void Dispose()
        {
            EndSUAAccess();
            m_payrollArea.Dispose();
        }
    }
}
