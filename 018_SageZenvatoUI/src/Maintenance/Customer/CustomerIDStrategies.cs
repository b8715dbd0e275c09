using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Maintenance.Customer
{
    /// <summary>Change Customer ID strategy. Its title and labels are the ChangeID.Customer strings.</summary>
    public class ChangeCustomerIDStrategy : BaseCaptureIDStrategy
    {
        public ChangeCustomerIDStrategy()
        {
            m_title = ResourceManager.Instance.GetString("ChangeID.Customer.Title", false);
            m_currentIDLabelText = ResourceManager.Instance.GetString("ChangeID.Customer.CurrentIDLabel", false);
            m_newIDLabelText = ResourceManager.Instance.GetString("ChangeID.Customer.NewIDLabel", false);
        }
    }

    /// <summary>Copy Customer ID strategy: the ID of the copy. Its title and labels are the CopyID.Customer strings.</summary>
    public class CopyCustomerIDStrategy : BaseCaptureIDStrategy
    {
        public CopyCustomerIDStrategy()
        {
            m_title = ResourceManager.Instance.GetString("CopyID.Customer.Title", false);
            m_currentIDLabelText = ResourceManager.Instance.GetString("CopyID.Customer.CurrentIDLabel", false);
            m_newIDLabelText = ResourceManager.Instance.GetString("CopyID.Customer.NewIDLabel", false);
        }
    }

}
