using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Maintenance.CostCode
{
    /// <summary>Change Cost Code ID strategy. Its title and labels are the ChangeID.CostCode strings.</summary>
    public class ChangeCostCodeIDStrategy : BaseCaptureIDStrategy
    {
        public ChangeCostCodeIDStrategy()
        {
            m_title = ResourceManager.Instance.GetString("ChangeID.CostCode.Title", false);
            m_currentIDLabelText = ResourceManager.Instance.GetString("ChangeID.CostCode.CurrentIDLabel", false);
            m_newIDLabelText = ResourceManager.Instance.GetString("ChangeID.CostCode.NewIDLabel", false);
        }
    }

}
