using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Maintenance.Phase
{
    /// <summary>Change Phase ID strategy. Its title and labels are the ChangeID.Phase strings.</summary>
    public class ChangePhaseIDStrategy : BaseCaptureIDStrategy
    {
        public ChangePhaseIDStrategy()
        {
            m_title = ResourceManager.Instance.GetString("ChangeID.Phase.Title", false);
            m_currentIDLabelText = ResourceManager.Instance.GetString("ChangeID.Phase.CurrentIDLabel", false);
            m_newIDLabelText = ResourceManager.Instance.GetString("ChangeID.Phase.NewIDLabel", false);
        }
    }

}
