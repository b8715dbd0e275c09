/*
 * Handles the payroll step of a company conversion by offering to run the payroll reclassification
 * window through a one-time message. CompanyConversionPayrollUpdate ignores both version strings
 * and returns the result of ShowOneTimeMessage. That result is true unless the user answers Yes
 * and the reclassification window then reports it was not canceled.
 */
using System.Xml.Serialization;
using Sage.Zenvato.Payroll.DataLayer;
using Sage.Zenvato.Payroll.DataAccess.PayrollDatabaseAccess;
using Sage.Zenvato.Payroll.DataAccess;
using Sage.Zenvato.Common.Log;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess.Business;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Payroll.DataAccess.Business;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework;
using Sage.Zenvato.Payroll.Common; 
using System.Windows.Forms;
using Sage.Zenvato.Payroll.UI;
using Sage.Zenvato.UI;
using Sage.DALRONO.RALNONO.Framework.UI.Controls; 
using Sage.Zenvato.Payroll.Properties;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class PayrollUpdate
    {
        /// <summary>
        /// Key passed to OneTimeMessage.Show to identify this particular message.
        /// </summary>
        private const string m_oneTimeMessageKey = "Payroll_Conversion_Notification";

        
        public PayrollUpdate()
        {
        }

        public bool CompanyConversionPayrollUpdate(string fromVersion, string toVersion)
        {
            return ShowOneTimeMessage();
        }       

        #region Events

        /// <summary>
        /// Empty: hot-spot clicks in the message box do nothing.
        /// </summary>
        private void HotSpotHandler(object sender, Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotMouseEventArgs e)
        {
        }

        #endregion

        #region Privates

        // Returns true if canceled
        private bool ShowOneTimeMessage()
        {
            // Starts as canceled, so the result is true when the user lacks full access to either
            // permission, when the company has one or no used payroll field, or when the user
            // answers No.
            bool bCanceled = true;

            if (PayrollField.UsedPayrollFieldCount > 1 
                && CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.Payroll_Admin) == AccessLevel.Full
                && CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.Payroll_Employee) == AccessLevel.Full)
            {
                if (OneTimeMessage.Show(null, m_oneTimeMessageKey, 
                    Resources.Payroll_Conversion_Notification_Text, 
				    17722, MessageBoxIcon.Information, OneTimeMessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1,
                    "Example Accounting", new HotSpotEventHandler(HotSpotHandler)) == DialogResult.Yes)
                    bCanceled = ReclassifyPayrollFactory.StartWindow(ApplicationSession.MainWindow);
            }
            return bCanceled;
        }


        #endregion
    }
}
