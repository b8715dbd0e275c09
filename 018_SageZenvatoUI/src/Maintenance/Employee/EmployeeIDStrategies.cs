using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Maintenance.Employee
{
    /// <summary>Change Employee ID strategy. Its title and labels are the ChangeID.Employee strings.</summary>
    public class ChangeEmployeeIDStrategy : BaseCaptureIDStrategy
    {
        public ChangeEmployeeIDStrategy()
        {
            m_title = ResourceManager.Instance.GetString("ChangeID.Employee.Title", false);
            m_currentIDLabelText = ResourceManager.Instance.GetString("ChangeID.Employee.CurrentIDLabel", false);
            m_newIDLabelText = ResourceManager.Instance.GetString("ChangeID.Employee.NewIDLabel", false);
        }
    }

}
