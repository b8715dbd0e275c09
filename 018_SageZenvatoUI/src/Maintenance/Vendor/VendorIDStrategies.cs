using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Maintenance.Vendor
{
    /// <summary>Change Vendor ID strategy. Its title and labels are the ChangeID.Vendor strings.</summary>
    public class ChangeVendorIDStrategy : BaseCaptureIDStrategy
    {
        public ChangeVendorIDStrategy()
        {
            m_title = ResourceManager.Instance.GetString("ChangeID.Vendor.Title", false);
            m_currentIDLabelText = ResourceManager.Instance.GetString("ChangeID.Vendor.CurrentIDLabel", false);
            m_newIDLabelText = ResourceManager.Instance.GetString("ChangeID.Vendor.NewIDLabel", false);
        }
    }

    /// <summary>Copy Vendor ID strategy: the ID of the copy. Its title and labels are the CopyID.Vendor strings.</summary>
    public class CopyVendorIDStrategy : BaseCaptureIDStrategy
    {
        public CopyVendorIDStrategy()
        {
            m_title = ResourceManager.Instance.GetString("CopyID.Vendor.Title", false);
            m_currentIDLabelText = ResourceManager.Instance.GetString("CopyID.Vendor.CurrentIDLabel", false);
            m_newIDLabelText = ResourceManager.Instance.GetString("CopyID.Vendor.NewIDLabel", false);
        }
    }

}
